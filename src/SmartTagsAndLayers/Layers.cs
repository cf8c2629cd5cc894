/*
 * Lists the project's layers as named Layer objects, plus a List holding the same objects in the
 * same order.
 */
using System.Collections.Generic;

namespace SmartTagsAndLayers {

    public static class Layers {

        /// <summary>
        /// Each name has to match a layer defined in the project's settings, or Get returns -1 for
        /// it.
        /// </summary>
        public static Layer
            Default = new Layer("Default"),
            TransparentFX = new Layer("TransparentFX"),
            IgnoreRaycast = new Layer("Ignore Raycast"),
            Water = new Layer("Water"),
            UI = new Layer("UI"),
            CollisionTrigger = new Layer("CollisionTrigger"),
            HiddenOnProjector = new Layer("HiddenOnProjector"),
            Player = new Layer("Player"),
            Egg = new Layer("Egg"),
            PowerTrigger = new Layer("PowerTrigger"),
            Buildings = new Layer("Buildings"),
            LoadingLogo = new Layer("LoadingLogo"),
            FoodTrigger = new Layer("FoodTrigger"),
            NoFoodTrigger = new Layer("NoFoodTrigger"),
            QuickBrush = new Layer("QuickBrush"),
            UpscalingRender = new Layer("UpscalingRender");

        /// <summary>
        /// Static fields initialize in textual order, so List must stay below the fields it copies;
        /// placed above them, it would fill with nulls. The list holds references, so reassigning a
        /// field later does not change its entry.
        /// </summary>
        public static List<Layer> List = new List<Layer>() {

            Default,
            TransparentFX,
            IgnoreRaycast,
            Water,
            UI,
            CollisionTrigger,
            HiddenOnProjector,
            Player,
            Egg,
            PowerTrigger,
            Buildings,
            LoadingLogo,
            FoodTrigger,
            NoFoodTrigger,
            QuickBrush,
            UpscalingRender

        };

    }

}
