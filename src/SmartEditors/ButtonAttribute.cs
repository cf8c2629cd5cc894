/*
 * Marks a method and carries no data; AttributeUsage allows it only on methods.
 */
using System;
using UnityEngine;

namespace SmartEditors {
    [AttributeUsage(AttributeTargets.Method)]
    public class ButtonAttribute : Attribute {

        #region Constructors & Destructors

        public ButtonAttribute() {

        }

        #endregion

    }
       
}
