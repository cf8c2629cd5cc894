/*
 * Runs a delegate as one stack step and then ends that step in one of three ways. With an IsEnded
 * delegate, Start polls it once per frame through a coroutine. With no delegate and waitEnd false,
 * the step ends at once. With waitEnd true, it stays in progress until something calls End.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MovementEffects;
using DesignPatterns;

namespace Stacks
{
    namespace Tasks
    {
        public class Task : AbstractTask
        {
            public delegate void Method();

            // End task is an IsEnded Delegate or nothing 
            public delegate bool IsEnded();

            private Method method;
            private IsEnded isEnded;
            /// <summary>
            /// When true and no IsEnded is given, the task ends only through an outside call to
            /// End.
            /// </summary>
            private bool waitEnd = false;

            public Task(Stack _stack, Method _method, IsEnded _isEnded) : base(_stack)
            {
                method = _method;
                isEnded = _isEnded;
                waitEnd = true;
            }

            public Task(Stack _stack, Method _method, bool _waitEnd) : base(_stack)
            {
                method = _method;
                isEnded = null;
                waitEnd = _waitEnd;
            }

            public override void Start()
            {
                inProgress = true;
                // Launch The Defines Method
                method();

                // Wait Endind Task
                if (isEnded != null)
                {
                    // Stored so that End can stop the polling if the task is ended early.
                    coroutineHandle = Coroutine.Start(EndTask());
                }
                else if(!waitEnd)
                {
                    End(true);
                }
            }

            public override void End(bool _startNext = true)
            {
                inProgress = false;
                // Stopping the polling coroutine prevents an early outside End from being followed
                // by a second End and a second stack.Next.
                Coroutine.Stop(coroutineHandle);
                if (_startNext)
                {
                    stack.Next();
                }
            }

            IEnumerator<float> EndTask()
            {
                // Checked before the first yield, so a condition that is already true ends the
                // task in the same frame.
                while (!isEnded())
                {
                    yield return Timing.WaitForOneFrame;
                }
                End(true);
            }
        }

    }

}
