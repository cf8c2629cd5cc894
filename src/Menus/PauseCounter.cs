using UnityEngine;

using MenuBuilders;
using DesignPatterns;
using Cores;
using Controlers;

using Utils;

namespace Menus
{
    /// <summary>
    /// Counter between the game and the pause menu.
    /// </summary>
    public class PauseCounter : Menu
    {
    }
}
