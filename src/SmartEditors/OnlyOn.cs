using System;
using UnityEngine;

namespace SmartEditors {
    public class OnlyOn {

        #region Methods

        public static void Play(Action _method) {
            _method();
        }

        public static void Editor(Action _method) {
            #if UNITY_EDITOR
            _method();
            #endif
        }

        #endregion

    }
}
