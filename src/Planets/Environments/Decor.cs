/*
 * Keeps a static registry of every live Decor and shows or hides their game objects together when
 * the decor setting changes. Each instance registers in Awake, hides itself at once if decor is
 * off, and unregisters in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;
using Cores.Settings;

namespace Planets.Environments
{
    public class Decor : MonoBehaviour
    {
        private static List<Decor> decors = new List<Decor>();

        public void Awake()
        {
            decors.AddIfNotContains(this);

            // Decor spawned while the setting is off starts hidden, so it matches objects already
            // switched off.
            if(!Manager.Instance.DecorEnabled)
            {
                Deactivate();
            }
        }

        public void OnDestroy()
        {
            decors.RemoveIfContains(this);
        }

        /// <summary>
        /// Applies the new setting to every registered Decor, including ones currently inactive.
        /// </summary>
        public static void SettingChange(bool _value)
        {
            if (_value)
            {
                foreach (Decor _decor in decors)
                {
                    _decor.Activate();
                }
            }
            else
            {
                foreach (Decor _decor in decors)
                {
                    _decor.Deactivate();
                }
            }
        }

        public void Activate()
        {
            gameObject.SetActive(true);
        }

        public void Deactivate()
        {
            gameObject.SetActive(false);
        }
    }
}
