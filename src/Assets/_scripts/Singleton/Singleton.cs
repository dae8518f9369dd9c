using UnityEngine;
using UnityEngine.Internal;

/// <summary>
/// Lazily found or created MonoBehaviour singleton. Each T has its own static fields.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    /// <summary>
    /// Our instance to allow public access to it.
    /// </summary>
    private static T _instance;

    /// <summary> 
    /// Lock used for thread safety.
    /// </summary>
    private static object _lock = new object();

    private static bool applicationIsQuitting   = false;

    /// <summary>
    /// Through this we can access the instance to our object.
    /// If our instance is null, we search for our object of 
    /// type T in our scene and assign it to _instance before 
    /// returning it.
    /// If we still haven't found it, we create a new object
    /// holding a component of type T and return that one.
    /// </summary>
    public static T Instance
    {
        get
        {
            // Once any T instance has been destroyed, Instance returns null for T from then on,
            // including after a scene change.
            if (applicationIsQuitting) 
            {
                Debug.LogWarning("[Singleton] Instance '" + typeof(T) + "' already destroyed on application quit." + " Won't create again - returning null.");
                
                return null;
            }
            
            lock(_lock)
            {
                if ( _instance == null )
                {
                    _instance                   = ( T ) FindObjectOfType( typeof( T ) );
                    int objectCount             = FindObjectsOfType( typeof (T) ).Length; 

                    // With duplicates in the scene, the first one found is returned and nothing is
                    // created.
                    if ( objectCount > 1 )
                    {
                        Debug.LogError( "Game Error: More then One singleton on scene." );

                        return _instance;
                    }
                    
                    if ( _instance == null )
                    {
                        GameObject go               = new GameObject();

                        // The new object is parented under the controllers container when it
                        // exists, otherwise it is placed at the scene root.
                        GameObject controllerParent = GameController.ReturnGameObjectFromTag( GameTagObject.ControllersContainer ); 

                        if ( controllerParent )
                        {
                            go.transform.parent = controllerParent.transform;
                        }


                        _instance                   = go.AddComponent<T>();
                        go.name                     = typeof( T ).ToString();

                        // The created object survives scene loads. Objects found in the scene are
                        // not marked this way.
                        DontDestroyOnLoad( go );
                    }
                }
                
                return _instance;
            }
        }
    }

    public void OnDestroy () 
    {
        // Runs for every T instance that is destroyed, not only on quit, and blocks any later
        // creation.
        applicationIsQuitting = true;
    }
}
