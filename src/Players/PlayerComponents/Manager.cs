/*
 * Keeps every registered PlayerComponent in step with one player mode and relays eat and power
 * events to them. Each mode method acts only when the mode actually changes, and a component added
 * later is immediately given the current mode.
 */
using Cores.Games;
using DesignPatterns;

namespace Players.PlayerComponents
{
    [Singleton(true)]
    public class Manager : SingletonManager<Manager, PlayerComponent>
    {
        public enum Modes { Idle, Run, DeathDefault, DeathFallIntoWater }
        /// <summary>
        /// Starts as Idle, so components registered before any transition are set to idle.
        /// </summary>
        Modes mode = Modes.Idle;

        public override void AddObject(PlayerComponent _object)
        {
            // Add
            base.AddObject(_object);

            // Manage state
            switch (mode)
            {
                case Modes.Idle: _object.Idle();
                    break;
                case Modes.Run: _object.Run();
                    break;
                case Modes.DeathDefault: _object.DeathDefault();
                    break;
                case Modes.DeathFallIntoWater: _object.DeathFallIntoWater();
                    break;
            }
        }

        // Idle
        public void Idle()
        {
            // Repeated calls in the same mode do nothing, so each component receives a transition
            // once.
            if (mode != Modes.Idle)
            {
                mode = Modes.Idle;
                foreach (var playerComponents in objects)
                    playerComponents.Idle();
            }
        }

        // Run
        public void Run()
        {
            if (mode != Modes.Run)
            {
                mode = Modes.Run;
                foreach (var playerComponents in objects)
                    playerComponents.Run();
            }
        }

        // DeathDefault
        public void DeathDefault()
        {
            if (mode != Modes.DeathDefault)
            {
                mode = Modes.DeathDefault;
                foreach (var playerComponents in objects)
                    playerComponents.DeathDefault();
            }
        }

        // DeathFallIntoWater
        public void DeathFallIntoWater()
        {
            if (mode != Modes.DeathFallIntoWater)
            {
                mode = Modes.DeathFallIntoWater;
                foreach (var playerComponents in objects)
                    playerComponents.DeathFallIntoWater();
            }
        }

        // Events
        float lastEventAnimTime = -1;
        /// <summary>
        /// Eat and Power share lastEventAnimTime, so an event within 0.25 s of the last accepted
        /// one of either kind is dropped: Eat at 10.0 fires, Power at 10.2 is ignored, Eat at 10.3
        /// fires. The initial -1 lets the first event through once CurrentPlay passes -0.75.
        /// </summary>
        public void Eat()
        {
            if (Time.CurrentPlay - lastEventAnimTime > 0.25f)
            {
                lastEventAnimTime = Time.CurrentPlay;
                foreach (var playerComponents in objects)
                    playerComponents.Eat();
            }
        }

        public void Power()
        {
            if (Time.CurrentPlay - lastEventAnimTime > 0.25f)
            {
                lastEventAnimTime = Time.CurrentPlay;
                foreach (var playerComponents in objects)
                    playerComponents.Power();
            }
        }
    }
}
