/*
 * Base for components that the auto-play Manager starts, pauses and speeds up. Each instance
 * registers itself in Start and unregisters on destroy, and Play and Pause set the play flag
 * before calling the subclass hook.
 */
using DesignPatterns;
using UnityEngine;

namespace Cores.Games.GameAutoPlays
{
    public abstract class GameAutoPlay : MonoBehaviour
    {
        protected Manager manager = null;

        protected bool play = false;

        public void Awake() { manager = Singleton<Manager>.Instance; }
        public void Start() { manager.AddObject(this); }
        public void OnDestroy() { if (manager != null) { manager.RemoveObject(this); } }

        public void Play() { play = true; AbstractPlay(); }
        public void Pause() { play = false; AbstractPause(); }
        public void Speed(float _speed) { AbstractSpeed(_speed); }

        protected abstract void AbstractPlay();
        protected abstract void AbstractPause();
        protected abstract void AbstractSpeed(float _speed);
    }
}
