/*
 * Wraps one layer name and looks up its layer index (Get) and bit mask (Mask) through LayerMask on
 * every access.
 */
using UnityEngine;

namespace SmartTagsAndLayers {
    public class Layer {

        private string name = "Default";

        public Layer(string _name) {
            name = _name;
        }

        public string Name {
            get { return name; }
        }

        /// <summary>
        /// Example: a name on layer 4 gives a mask of 1 &lt;&lt; 4 = 16.
        /// </summary>
        public int Mask {
            get { return LayerMask.GetMask(name); }
        }

        public int Get {
            // NameToLayer returns -1 when no layer has this name.
            get { return LayerMask.NameToLayer(name); }
        }

    }

}
