/*
 * Loads remote settings after a delay. Initialize stores an optional callback and starts a
 * coroutine that waits _delay seconds, subscribes to RemoteSettings.Updated, and asks for an
 * immediate update. Each update refreshes EnableCoin and then runs the callback.
 */
using MovementEffects;
using System.Collections.Generic;
using UnityEngine;

namespace Cores.Saves
{
    public class Remote
    {
        private static System.Action updatedEventHandlerCallback;

        public static void Initialize(float _delay, System.Action _callback = null)
        {
            // A later Initialize replaces the callback stored by an earlier one.
            updatedEventHandlerCallback = _callback;

            Timing.RunCoroutine(InitializeDelay(_delay));
        }

        private static IEnumerator<float> InitializeDelay(float _delay)
        {
            yield return Timing.WaitForSeconds(_delay);

            RemoteSettings.Updated += new RemoteSettings.UpdatedEventHandler(UpdatedEventHandler);

            RemoteSettings.CallOnUpdate();
        }

        private static void UpdatedEventHandler()
        {
            enableCoin = RemoteSettings.GetBool("EnableCoin", false);

            if (updatedEventHandlerCallback != null)
            {
                updatedEventHandlerCallback.Invoke();
            }
        }

        /// <summary>
        /// Reads false until the first update arrives, and also when the key is absent.
        /// </summary>
        private static bool enableCoin = false; public static bool EnableCoin { get { return enableCoin; } }
    }
}
