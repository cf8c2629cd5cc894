/*
 * Field attribute carrying one path string, stored exactly as passed to the constructor and
 * exposed read-only through Path; nothing checks it.
 */
using System;

namespace SmartEditors {
    [AttributeUsage(AttributeTargets.Field)]
    public class RefToAttribute : Attribute {

        #region Fields

        protected string path;

        #endregion

        #region Properties

        public string Path {
            get { return path; }
        }

        #endregion

        #region Constructors & Destructors

        public RefToAttribute(string _path) {
            path = _path;
        }

        #endregion

    }

}
