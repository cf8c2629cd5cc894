/*
 * A concrete menu using MenuAbstract's behaviour unchanged.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using MenuBuilders;

namespace MenuBuilders
{
    public class Menu : MenuAbstract
    {

    }
}
