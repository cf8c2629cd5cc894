/*
 * Stack step that waits a number of seconds of game time, then ends and advances the stack. Start
 * records Time.time and launches a coroutine that checks the elapsed time each frame. End stops
 * that coroutine and calls stack.Next unless told not to.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MovementEffects;
using DesignPatterns;

namespace Stacks
{
    namespace Tasks
    {
        public class Wait : AbstractTask
        {
            private float duration;
            private float startTime;

            public Wait(Stack _stack, float _duration) : base(_stack)
            {
                stack = _stack;
                duration = _duration;
            }

            public override void Start()
            {
                inProgress = true;
                startTime = Time.time;
                coroutineHandle = Coroutine.Start(EndTask());
            }

            public override void End(bool _startNext = true)
            {
                inProgress = false;
                // Stops the timer so that ending early does not call stack.Next a second time
                // later.
                Coroutine.Stop(coroutineHandle);
                if (_startNext)
                {
                    stack.Next();
                }
            }

            IEnumerator<float> EndTask()
            {
                // Starting at 10.0 with duration 2, this loops until Time.time reaches 12.0; a
                // duration of zero or less ends without waiting a frame.
                while (startTime + duration > Time.time)
                {
                    yield return Timing.WaitForOneFrame;
                }
                End(true);
            }
        }

    }

}
