using DesignPatterns;
using Universes;
using UnityEngine;

namespace Players
{
    /// <summary>
    /// Base of the snake's body on the Player object: gives the subclass the player and the
    /// universe once Start has run.
    /// </summary>
    public abstract class Skin : MonoBehaviour
    {
        protected Player player;
        protected Universe universe;

        // Start
        protected void Start()
        {
            player = GetComponent<Player>();
            universe = SingleMonoBehavior<Universe>.Instance;
        }
    }
}
