using UnityEngine;
using System;
using System.Reflection;

namespace MenuBuilders.DesignPatterns
{
	/// <summary>
	/// Read only by Singleton&lt;T&gt;.Instance, and only when no T is found in the open scenes.
	/// The lookup passes inherit false, so the attribute must sit on T itself.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public class SingletonAttribute : Attribute
	{
		bool dontDestroyOnLoad = false;
		string prefabPath = string.Empty;

		public SingletonAttribute()
		{
			this.dontDestroyOnLoad = false;
			this.prefabPath = string.Empty;
		}

		public SingletonAttribute( bool _dontDestroyOnLoad )
		{
			this.dontDestroyOnLoad = _dontDestroyOnLoad;
			this.prefabPath = string.Empty;
		}

		public SingletonAttribute( string _prefabPath )
		{
			this.dontDestroyOnLoad = false;
			this.prefabPath = _prefabPath;
		}

		public SingletonAttribute( bool _dontDestroyOnLoad, string _prefabPath )
		{
			this.dontDestroyOnLoad = _dontDestroyOnLoad;
			this.prefabPath = _prefabPath;
		}

		public bool DontDestroyOnLoad
		{
			get { return this.dontDestroyOnLoad; }
		}

		public string PrefabPath
		{
			get { return this.prefabPath; }
		}
	}

	/// <summary>
	/// Static fields are separate for each closed type, so every T has its own instance, flags and
	/// GameObject.
	/// </summary>
	public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		static object locked = new object( );
		static T instance = null;
		static bool applicationIsQuittingOnPlay = false;
		static bool applicationIsQuittingEditor = false;

		static bool dontDestroyOnLoad = false;
		static string prefabPath = string.Empty;

		static GameObject singletonGameObject;

		/// <summary>
		/// dontDestroyOnLoad is set only from the attribute when Instance had to create the object.
		/// Otherwise the first Awake to run registers itself as the instance.
		/// </summary>
		public void Awake( )
		{
			if( dontDestroyOnLoad )
			{
				DontDestroyOnLoad( Instance.gameObject );
			}
			else if( instance == null )
			{
				Singleton<T>.instance = this.GetComponent<T>( );
			}
		}

		public static void CreateInstance( )
		{
			// Default binding flags skip static members inherited from base classes, so the static
			// CreateInstance below is not found and this does not call itself. A CreateInstance
			// declared on T is invoked with a null target, so it must be static.
			MethodInfo method = typeof( T ).GetMethod( "CreateInstance" );

			if( method == null )
			{
				// Relies on Instance having just set singletonGameObject.
				Singleton<T>.instance = singletonGameObject.AddComponent<T>( );
			}
			else
			{
				method.Invoke( null, null );
			}
		}

		public static T Instance
		{
			get
			{
				// Once the instance has been destroyed, this returns null for the rest of the run.
				// Nothing here clears the flag.
				if( applicationIsQuittingOnPlay )
				{
					return null;
				}

				System.Type type = typeof( T );

				if( instance == null )
				{
					lock( locked )
					{
						if( instance == null )
						{
							// try to find an instance of the class you want to create
							T[] objects = FindObjectsOfType( typeof( T ) ) as T[];

							// The first object found wins. Duplicates lose their whole GameObject,
							// together with any other components on it.
							if( objects.Length >= 1 )
							{
								instance = objects[ 0 ];

								// Destroy any duplicate singleton
								for( int i = 1; i < objects.Length; ++i )
								{
									Destroy( objects[ i ].gameObject );
								}
							}
							else
							{
								// Look if a settings is avalible to create the singleton.
								SingletonAttribute singletonAttribute = type.GetCustomAttribute<SingletonAttribute>( false );

								// Check if attributes are setted
								if( singletonAttribute != null )
								{
									// Kept in statics so that Awake on the new object sees the
									// attribute's value.
									dontDestroyOnLoad = singletonAttribute.DontDestroyOnLoad;
									prefabPath = singletonAttribute.PrefabPath;
								}

								// Try to instance the gameObject with the prefab path
								if( prefabPath != string.Empty )
								{
									// A missing prefab makes Instantiate throw, and execution
									// falls through to an empty GameObject. A prefab without T
									// returns null.
									try
									{
										singletonGameObject = Instantiate( Resources.Load( prefabPath, typeof( GameObject ) ) ) as GameObject;
										instance = singletonGameObject.GetComponent<T>( );
										return instance;
									}
									catch
									{
										Debug.LogError( "Could not instantiate prefab" );
									}
								}

								// Else create new gameObject make sure it will only have one instance of the class
								singletonGameObject = new GameObject( );
								singletonGameObject.name = typeof( T ).ToString( );

								// Verify if the class has a custom instance method to avoid the awake and start
								// and add a component to this new gameObject
								CreateInstance( );
							}
						}

						return instance;
					}
				}

				return instance;
			}
		}

		/// <summary>
		/// When Unity quits, it destroys objects in a random order.
		/// In principle, a Singleton is only destroyed when application quits.
		/// If any script calls Instance after it have been destroyed, 
		/// it will create a buggy ghost object that will stay on the Editor scene
		/// even after stopping playing the Application. Really bad!
		/// So, this was made to be sure we're not creating that buggy ghost object.
		/// </summary>

		public void OnDestroy( )
		{
			// Set only by the instance, not by duplicates removed in Instance.
			if( instance == this )
			{
				Singleton<T>.applicationIsQuittingOnPlay = true; 
			}
		}

		/// <summary>
		/// Return if a singleton exist.
		/// </summary>
		static public bool Exist( )
		{
			// Only searches loaded objects and never creates an instance.
			T[] objects = FindObjectsOfType( typeof( T ) ) as T[];

			if( objects.Length > 0 )
			{
				return true;
			}

			return false;
		}
	}
}
