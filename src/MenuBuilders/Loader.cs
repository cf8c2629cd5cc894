using UnityEngine;
using UnityEngine.SceneManagement;

namespace MenuBuilders
{
    /// <summary>
    /// Fluent builder. Data is resolved once, here. If T has no entry, data is null and
    /// LoadCoroutine throws on data.Type.
    /// </summary>
    public class Loader<T> where T : MenuAbstract
    {
        private Data data;
        private Manager manager;
        private MenuAbstract.LoadedDeleguate loadedDeleguate;
        private MenuAbstract.LoadDataDeleguate<T> loadDataDeleguate;
        private string loadOnScene;

        public Loader( Manager _manager )
        {
            this.data = _manager.GetDataByType( typeof( T ) );
            this.manager = _manager;
            // Defaults are no-ops, so the delegates can be invoked and subscribed without null
            // checks.
            this.loadedDeleguate = new MenuAbstract.LoadedDeleguate( this.defaultLoadedDeleguate );
            this.loadDataDeleguate = new MenuAbstract.LoadDataDeleguate<T>( this.defaultLoadDataDeleguate );
            this.loadOnScene = string.Empty;
        }

        private void defaultLoadedDeleguate( )
        {

        }

        private void defaultLoadDataDeleguate( MenuAbstract _menu )
        {

        }

        public Loader<T> LoadedDeleguate( MenuAbstract.LoadedDeleguate _loadedDeleguate )
        {
            this.loadedDeleguate = _loadedDeleguate;
            return this;
        }

        public Loader<T> LoadDataDeleguate( MenuAbstract.LoadDataDeleguate<T> _loadDataDeleguate )
        {
            this.loadDataDeleguate = _loadDataDeleguate;
            return this;
        }

        public Loader<T> LoadOnScene( string _scene )
        {
            this.loadOnScene = _scene;
            return this;
        }

        public void Load( )
        {
            // Returns at once; the scenes load over later frames.
            MovementEffects.Timing.RunCoroutine( this.LoadCoroutine( ) );
        }

        private System.Collections.Generic.IEnumerator<float> LoadCoroutine( )
        {
            // Check if menu is not loaded or in load.
            if( !this.manager.MenuIsLoadedOrInLoad( this.data.Type ) )
            {
                // Add menu that is loading.
                this.manager.AddMenuInLoad( typeof( T ) );

                // Load on a specific scene else load in overriding scenes (scene is switched).
                if( this.loadOnScene != string.Empty )
                {
                    // Single mode unloads every open scene first. Menus already loaded survive
                    // because Load moved them to DontDestroyOnLoad.
                    AsyncOperation asyncOperationLoadOnScene = SceneManager.LoadSceneAsync( this.loadOnScene, LoadSceneMode.Single );

                    while( asyncOperationLoadOnScene.isDone == false )
                    {
                        yield return MovementEffects.Timing.WaitForOneFrame;
                    }
                }

                // Load this scene additively.
                AsyncOperation asyncOperationLoadMenu = SceneManager.LoadSceneAsync( this.data.Scene, LoadSceneMode.Additive );

                // Activating the menu scene runs MenuAbstract.Awake, which registers the menu and
                // clears its in-load mark before isDone is seen.
                while( asyncOperationLoadMenu.isDone == false )
                {
                    yield return MovementEffects.Timing.WaitForOneFrame;
                }
            }
            else
            {
                // Another Loader's load of T may still be running: wait until its scene has
                // registered the menu.
                while( !this.manager.MenuIsLoaded( this.data.Type ) )
                {
                    yield return MovementEffects.Timing.WaitForOneFrame;
                }
            }

            // All needed scenes are loaded.

            MenuAbstract menu = this.manager.GetLoadedMenu<T>( );
            // Null if the scene holds no T. In that case this call's delegates are dropped.
            if( menu != null )
            {
                // Each handler removes itself once it has run, so a later load of the same menu
                // does not call earlier callers again.
                MenuAbstract.LoadedDeleguate loadedOnce = null;
                loadedOnce = ( ) => { menu.MenuLoaded -= loadedOnce; this.loadedDeleguate( ); };
                menu.MenuLoaded += loadedOnce;

                menu.Load( this.loadDataDeleguate );
            }
        }
    }
}
