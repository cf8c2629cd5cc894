/*
 * Fixed locations used by the menu builder: absolute paths under Application.dataPath for file
 * access, plus a project-relative Assets path for scenes.
 */
using UnityEngine;

namespace MenuBuilders
{
    public static class Statics
    {
        public static string SceneFolderPathAbsolute
        {
            get { return Application.dataPath + "/Scenes/Menus/"; }
        }

        /// <summary>
        /// Relative to the project root, unlike the absolute variants, as Unity asset paths are.
        /// </summary>
        public static string SceneFolderPath
        {
            get { return "Assets/Scenes/Menus/"; }
        }

        public static string ListFolderPathAbsolute
        {
            get { return Application.dataPath + "/Extensions/MenuBuilder/Scripts/Menus/"; }
        }

        public static string ListFilePathAbsolute
        {
            get { return ListFolderPathAbsolute + "Type.cs"; }
        }

        public static string MenuFolderPathAbsolute
        {
            get { return Application.dataPath + "/Scripts/Menus/"; }
        }
    }
}
