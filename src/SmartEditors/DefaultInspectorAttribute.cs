/*
 * Class attribute that holds a DefaultInspectorDisplay choice, set to AlwaysShow when built
 * without an argument. Inherited = true lets subclasses of a marked class carry it too.
 */
using System;

namespace SmartEditors {
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class DefaultInspectorAttribute : Attribute {

        #region Fields

        protected DefaultInspectorDisplay display;

        #endregion

        #region Properties

        public DefaultInspectorDisplay Display {
            get { return display; }
        }

        #endregion

        #region Constructors & Destructors

        public DefaultInspectorAttribute() {
            display = DefaultInspectorDisplay.AlwaysShow;
        }

        /// <summary>
        /// Stores the given value as is, without any check.
        /// </summary>
        public DefaultInspectorAttribute(DefaultInspectorDisplay _display) {
            display = _display;
        }

        #endregion

    }

}
