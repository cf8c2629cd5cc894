/*
 * Calls Core.StartMenu when shown. Continue, from the button or the back key, unloads the menu
 * through a one-task stack. Only after the unload finishes does it call Core.StopMenu and complete
 * the click.
 */
using MenuBuilders;
using DesignPatterns;
using Stacks;
using Stacks.Tasks;

using Controlers;

using Cores;


using Utils;

namespace Menus
{
    public class NewLevel : Menu
    {
        public void Start()
        {
            Core.Instance.StartMenu();

            return;
        }

        public void Update()
        {
            if (
                Controler.Instance.ButtonBack()
                )
            {
                this.ButtonContinue();
            }

            return;
        }

        public void ButtonContinue()
        {
            EventSystemManager.Click((_callback) =>
            {
                Stack stack				= new Stack();

                stack.AddTask(new Task.Method(() => {
                    // The single task ends when the unload reports through stack.EndTask.
                    this.manager.Unloader<NewLevel>().UnloadedDeleguate(stack.EndTask).Unload();
                }), true);
                // StopMenu runs before the click callback, so the core has left menu mode by the
                // time the click completes.
                stack.Ended				+= () =>
                {
                    Core.Instance.StopMenu();

                    _callback();

                    return;
                };

                stack.Start();
            },
            0.2f);

            return;
        }
    }
}
