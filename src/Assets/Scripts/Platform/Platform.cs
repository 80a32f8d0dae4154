/*
 * Gives global access to one IPlatform instance. Current uses a PCPlatform already in the scene,
 * or else creates a persistent GameObject carrying one, and caches the result statically.
 * Initialize runs a one-time start-up in a fixed order: developer check, platform init, camera
 * curtains on the platform's GameObject, then ViolettPlayerPrefs.
 */
using UnityEngine;

public class Platform : MonoBehaviour
{
    public const float MAX_ASPECT = 1.7777778f;

    public static IPlatform _platform = null;
    public static IPlatform Current
    {
        get
        {
            if (_platform == null)
            {
                // FindObjectOfType searches only active objects in loaded scenes.
                _platform = FindObjectOfType<PCPlatform>();
                if (_platform == null)
                {
                    _platform = CreatePlatform();
                }
            }
            return _platform;
        }
    }

    private static IPlatform CreatePlatform()
    {
        GameObject platform = new GameObject();
        platform.name = "Platform";
        DontDestroyOnLoad(platform);
        IPlatform _platformComponent = platform.AddComponent<PCPlatform>();
        
        return _platformComponent;
    }
    static bool _platformInitialized = false;
    public static void Initialize()
    {
        if (!_platformInitialized)
        {
            AdventureManager.CheckDeveloper();
            Platform.Current.Initialize(null);
            // The cast to MonoBehaviour reaches the platform's GameObject and holds only while the
            // platform is a component such as PCPlatform.
            CameraCourtains.Initialize(((MonoBehaviour)Current).gameObject);
            // The flag is set before ViolettPlayerPrefs.Initialize, so an exception there does not
            // cause a second run.
            _platformInitialized = true;
            ViolettPlayerPrefs.Initialize();
        }
    }

}
