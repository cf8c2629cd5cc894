/*
 * Unloads the loaded menu of type T and lets the caller register a callback for when it is gone.
 * If no such menu is loaded, the callback runs at once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace MenuBuilders
{
	public class Unloader<T> where T : MenuAbstract
    {
		private Data data;
		private Manager manager;
		private MenuAbstract.UnloadedDeleguate unloadedDeleguate;

		public Unloader(Manager _manager)
		{
			this.data = _manager.GetDataByType( typeof( T ) );
			this.manager = _manager;
			this.unloadedDeleguate = new MenuAbstract.UnloadedDeleguate( this.defaultUnloadedDeleguate );
		}

        private void defaultUnloadedDeleguate( )
        {
            
        }

        public Unloader<T> UnloadedDeleguate( MenuAbstract.UnloadedDeleguate _unloadedDeleguate )
        {
            this.unloadedDeleguate = _unloadedDeleguate;
            return this;
        }

        public void Unload( )
        {
            MenuAbstract menu = this.manager.GetLoadedMenu<T>( );

            if( menu != null )
            {
                // Subscribed before Unload so MenuUnloaded calls it after unloadingTime, before
                // the menu deregisters and is destroyed.
                menu.MenuUnloaded += this.unloadedDeleguate;

                menu.Unload( );
            }
            else
            {
                // Nothing to unload, so the callback runs synchronously here.
                this.unloadedDeleguate( );
            }
        }
	}
}
