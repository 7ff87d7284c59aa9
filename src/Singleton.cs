using UnityEngine;

/// <summary>
/// Lazy per-type singleton: finds an existing component of T in the scene, or creates a persistent
/// GameObject carrying one.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
    private static T _instance;
    private static object _lock = new object();
    private static bool applicationIsQuitting = false;

    public static T Instance
    {
        get
        {
            // Once any instance is destroyed, every later access returns null, so callers during
            // shutdown must tolerate null.
            if (applicationIsQuitting)
            {
                return null;
            }

            lock (_lock)
            {
                if (_instance == null)
                {
                    // Search for existing instance.
                    _instance = (T)FindObjectOfType(typeof(T));

                    // Search Whether there is more than one _instance is present or not
                    if (FindObjectsOfType(typeof(T)).Length > 1) {
                        return _instance;
                    }


                    // Create new instance if one doesn't already exist.
                    if (_instance == null)
                    {
                        // Need to create a new GameObject to attach the singleton to.
                        var singletonObject = new GameObject();
                        _instance = singletonObject.AddComponent<T>();
                        // The created object is named after the type so it can be spotted in the
                        // hierarchy.
                        singletonObject.name = "(singleton) " + typeof(T).ToString();

                        // Make instance persistent.
                        DontDestroyOnLoad(singletonObject);
                    }
                }

                return _instance;
            }
        }
    }
	
    /// <summary>
    /// Setting the flag on any destroy also blocks access after a scene unload that destroys a
    /// scene-placed instance, not only on quit.
    /// </summary>
    public void OnDestroy()
    {
        applicationIsQuitting = true;
    }


}
