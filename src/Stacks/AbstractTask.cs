/*
 * Base for steps run in order by a Stack: each holds its owning stack, an in-progress flag and a
 * coroutine handle, and End may ask the stack to move to the next task.
 */
using System.Collections;
using System.Collections.Generic;
using MovementEffects;

namespace Stacks
{
    public abstract class AbstractTask
    {
        protected Stack stack;
        protected bool inProgress = false;
        protected CoroutineHandle coroutineHandle = new CoroutineHandle();

        public AbstractTask(Stack _stack)
        {
            stack = _stack;
        }

        public abstract void Start();
        public abstract void End(bool _startNext = true);

        public bool InProgress { get { return inProgress; } }
    }
}
