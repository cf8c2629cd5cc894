/*
 * Shows or hides this whole game object when the cosmetic is activated or deactivated.
 */
using UnityEngine;

namespace Players.Cosmetics
{
    public class CosmeticGameObject : Cosmetic
    {
        protected override void Activate()
        {
            gameObject.SetActive(true);
        }

        protected override void Disactivate()
        {
            gameObject.SetActive(false);
        }
    }
}
