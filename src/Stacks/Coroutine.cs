/*
 * Static wrappers over Timing for starting and stopping float-yielding coroutines, so tasks manage
 * their waiting through one class.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MovementEffects;
using DesignPatterns;

namespace Stacks
{
    [SingletonAttribute(true)]
    public class Coroutine : Singleton<Coroutine>
    {
        public static CoroutineHandle Start(IEnumerator<float> _iEnumerator)
        {
            return Timing.RunCoroutine(_iEnumerator);
        }

        public static void Stop(CoroutineHandle _coroutineHandle)
        {
            Timing.KillCoroutines(_coroutineHandle);
        }

        public static void StopAll()
        {
            // Kills every coroutine run by Timing, including ones not started through this class.
            Timing.KillCoroutines();
        }        
    }
}
