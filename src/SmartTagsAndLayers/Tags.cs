/*
 * Names the project's tags as string constants and gathers them, in the same order, into a List.
 */
using System.Collections.Generic;

namespace SmartTagsAndLayers {

    public static class Tags {

        /// <summary>
        /// Constants are compiled into their callers, so renaming one requires rebuilding them.
        /// Each value has to match a tag defined in the project for comparisons with it to succeed.
        /// </summary>
        public const string
            Untagged = "Untagged",
            Respawn = "Respawn",
            Finish = "Finish",
            EditorOnly = "EditorOnly",
            MainCamera = "MainCamera",
            Player = "Player",
            GameController = "GameController",
            PropsTrigger = "PropsTrigger",
            TailTrigger = "TailTrigger",
            FoodTrigger = "FoodTrigger",
            Egg = "Egg",
            WaterTrigger = "WaterTrigger",
            FxTemporaire = "FxTemporaire";

            /// <summary>
            /// List is a public, mutable static: adding or removing entries changes it for every
            /// reader, while the constants stay fixed.
            /// </summary>
            public static List<string> List = new List<string>() {

                Untagged,
                Respawn,
                Finish,
                EditorOnly,
                MainCamera,
                Player,
                GameController,
                PropsTrigger,
                TailTrigger,
                FoodTrigger,
                Egg,
                WaterTrigger,
                FxTemporaire

            };
            
    }

}
