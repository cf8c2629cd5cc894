/*
 * Base component for a menu that lives in its own scene. On Awake it registers with the Manager
 * singleton, clears the in-load mark for its type and fetches its Data by type. Load moves the
 * object out of that scene, unloads the scene, passes the menu to the caller's data callback, and
 * raises MenuLoaded after loadingTime. Unload optionally fires the Unload trigger. After
 * unloadingTime it raises MenuUnloaded, deregisters and destroys itself. Awake must have run
 * first, since Load and Unload rely on data, manager and animator.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using MovementEffects;

namespace MenuBuilders
{
    [RequireComponent( typeof( Animator ) )]
    public abstract class MenuAbstract : MonoBehaviour
    {
#region Public delegates

        public delegate void LoadDataDeleguate<T>( T _menu ) where T : MenuAbstract;
        public delegate void LoadedDeleguate( );
        public delegate void UnloadedDeleguate( );

#endregion

#region Protected constructors, variables

        protected Manager manager;
        protected Animator animator;
        protected Data data;

        [SerializeField]
        protected float loadingTime;
        [SerializeField]
        protected float unloadingTime;
        [SerializeField]
        protected bool animationAtLoad;
        [SerializeField]
        protected bool animationAtUnload;

        protected MenuAbstract( )
        {

        }
#endregion

#region Public Properties

        public Data Data
        {
            get { return this.data; }
        }

#endregion

#region Public events

        public event LoadedDeleguate MenuLoaded;

        public event UnloadedDeleguate MenuUnloaded;
#endregion

#region Initialize

        public void Awake( )
        {
            this.manager = Manager.Instance;
            this.manager.AddMenuLoaded( this );
            this.manager.RemoveMenuInLoad( this.GetType( ) );

            this.data = this.manager.GetDataByType( this.GetType( ) );

            this.animator = this.GetComponent<Animator>( );
        }

        public void Load<T>( LoadDataDeleguate<T> _menuLoadData ) where T : MenuAbstract
        {
            // Moves the object out of its scene so the unload on the next line does not destroy
            // the menu with it.
            DontDestroyOnLoad( this.gameObject );

            SceneManager.UnloadSceneAsync( this.data.Scene );

            // The cast throws InvalidCastException if this menu is not a T.
            _menuLoadData( ( T )this );

            Timing.RunCoroutine( this.LoadEnded( ) );
        }

        public void Unload( )
        {
            if( animationAtUnload )
            {
                this.animator.SetTrigger( "Unload" );
            }

            // Cancelled with the menu, so a ForceUnload meanwhile leaves nothing to raise or destroy.
            Timing.RunCoroutine( this.UnloadEnded( ).CancelWith( this.gameObject ) );
        }

        public void ForceUnload( )
        {
            // Destroys at once without raising MenuUnloaded or deregistering, so callers such as
            // ForceUnloadAll remove it from the Manager themselves.
            Destroy( gameObject );
        }

#endregion

#region Private Methods

        private System.Collections.Generic.IEnumerator<float> LoadEnded( )
        {
            yield return Timing.WaitForSeconds( this.loadingTime );

            if( MenuLoaded != null )
            {
                MenuLoaded( );
            }
        }

        private System.Collections.Generic.IEnumerator<float> UnloadEnded( )
        {
            yield return Timing.WaitForSeconds( this.unloadingTime );

            if( MenuUnloaded != null )
            {
                MenuUnloaded( );
            }

            // Deregistering before Destroy stops GetLoadedMenu from returning this menu.
            this.manager.RemoveMenuUnloaded( this );
            Destroy( this.gameObject );
        }

#endregion
    }
}
