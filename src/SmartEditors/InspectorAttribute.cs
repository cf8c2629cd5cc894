/*
 * Data-free marker attribute that AttributeUsage restricts to methods.
 */
using System;

namespace SmartEditors {
    [AttributeUsage(AttributeTargets.Method)]
    public class InspectorAttribute : Attribute {

        #region Constructors & Destructors

        public InspectorAttribute() {

        }

        #endregion

    }

}
