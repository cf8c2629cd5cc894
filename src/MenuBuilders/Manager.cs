using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System;
using MenuBuilders.DesignPatterns;
using Utils;

#if ADS
using UnityEngine.Advertisements;
#endif

namespace MenuBuilders
{
    [Singleton( true )]
    public class Manager : Singleton<Manager>
    {
#region Private variables

        private List<MenuAbstract> loadedMenus = new List<MenuAbstract>( );
        private List<System.Type> inLoadMenus = new List<System.Type>( );

#endregion

#region Public method

        public void Awake( )
        {
            base.Awake( );

            _ = EventSystemManager.Instance;
        }

        public Loader<T> Loader<T>( ) where T : MenuAbstract
        {
            return new Loader<T>( this );
        }

        public Unloader<T> Unloader<T>( ) where T : MenuAbstract
        {
            return new Unloader<T>( this );
        }

        /// <summary>
        /// Force the unload of every menu. The process is done immediately and it cannot be interrupted.
        /// </summary>
        public void ForceUnloadAll( )
        {
            while( this.loadedMenus.Count > 0 )
            {
                this.loadedMenus[ 0 ].ForceUnload( );
                this.RemoveMenuUnloaded( this.loadedMenus[ 0 ] );
            }
        }

        public void AddMenuLoaded( MenuAbstract _menu )
        {
            this.loadedMenus.Add( _menu );
        }

        public void RemoveMenuUnloaded( MenuAbstract _menu )
        {
            this.loadedMenus.Remove( _menu );
        }

        public void AddMenuInLoad( System.Type _type )
        {
            inLoadMenus.AddIfNotContains( _type );
        }

        public void RemoveMenuInLoad( System.Type _type )
        {
            inLoadMenus.Remove( _type );
        }

        /// <summary>
        /// Check if a specific menu is alredy loaded.
        /// </summary>
        public bool MenuIsLoaded<T>( ) where T : MenuAbstract
        {
            foreach( MenuAbstract menu in this.loadedMenus )
            {
                if( menu.GetType( ) == typeof( T ) )
                {
                    return true;
                }
            }

            return false;
        }

        public bool MenuIsLoaded( System.Type _type )
        {
            foreach( MenuAbstract menu in this.loadedMenus )
            {
                if( menu.GetType( ) == _type )
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Check if a specific menu is alredy loaded or in load.
        /// </summary>
        public bool MenuIsLoadedOrInLoad( System.Type _type )
        {
            foreach( MenuAbstract menu in this.loadedMenus )
            {
                if( menu.GetType( ) == _type )
                {
                    return true;
                }
            }

            foreach( System.Type type in this.inLoadMenus )
            {
                if( type == _type )
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Return the load menu of specified tips.
        /// </summary>
        public T GetLoadedMenu<T>( ) where T : MenuAbstract
        {
            foreach( MenuAbstract menu in this.loadedMenus )
            {
                if( menu.GetType( ) == typeof( T ) )
                {
                    return menu as T;
                }
            }

            return null;
        }

        public Data GetDataByType( System.Type _type )
        {
            foreach( Data data in MenuBuilders.Type.List )
            {
                if( data.Type == _type )
                {
                    return data;
                }
            }

            return null;
        }
		#endregion
	}
}
