/*
 * Field attribute carrying a single flag, AutoAdd. It is false unless the constructor is given
 * true, and it is fixed once built.
 */
using System;

namespace SmartEditors {
    [AttributeUsage(AttributeTargets.Field)]
    public class RefAutoAttribute : Attribute {

        #region Fields

        protected bool autoAdd;

        #endregion

        #region Properties

        public bool AutoAdd {
            get { return autoAdd; }
        }

        #endregion

        #region Constructors & Destructors

        public RefAutoAttribute(bool _autoAdd = false) {
            autoAdd = _autoAdd;
        }

        #endregion

    }

}
