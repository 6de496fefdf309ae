using UnityEngine;

public class NativeActivity : MonoBehaviour
{
    private const string UNITY_PACKAGE_NAME = "com.ralvetro.unitynative";

    // Singleton instance
    public static NativeActivity Instance;

    // Delegates and events about permissions
    public delegate void Permission(string permission);
    public static event Permission OnPermissionGranted;
    public static event Permission OnPermissionDenied;
    public static event Permission OnPermissionDeniedForever;

    void Awake()
    {
        // Proper singleton
        if (Instance == null)
        {
            Instance = this;
            // The Java side sends results to this object by name, so renaming it here is what lets
            // the _On... callbacks arrive; a second copy keeps its own name and gets none.
            gameObject.name = "NativeActivity";
        }
    }

    public static bool IsPermitted(AndroidPermission permission)
    {
        // The Java class must be named Permission inside this package, or the call fails at
        // runtime.
        using AndroidJavaClass ajc = new AndroidJavaClass(UNITY_PACKAGE_NAME + ".Permission");
        // hasPermission method is static
        return ajc.CallStatic<bool>("hasPermission", GetPermissionString(permission));
    }

    /// <summary>
    /// Returns at once; the outcome comes later through one of the three events.
    /// </summary>
    public static void RequestPermission(AndroidPermission permission)
    {
        using AndroidJavaClass ajc = new AndroidJavaClass(UNITY_PACKAGE_NAME + ".Permission");
        // requestPermission method is static
        ajc.CallStatic("requestPermission", GetPermissionString(permission));
    }

    private static string GetPermissionString(AndroidPermission permission)
    {
        // The enum member name must match the Android constant exactly, e.g. CAMERA gives
        // "android.permission.CAMERA".
        return "android.permission." + permission.ToString();
    }

    // Called by Java side when permission is granted
    private void _OnPermissionGranted(string permission)
    {
        // Skips raising the event when no handler is subscribed.
        if (OnPermissionGranted != null)
            OnPermissionGranted(permission);
    }

    // Called by Java side when permission is denied
    private void _OnPermissionDenied(string permission)
    {
        if (OnPermissionDenied != null)
            OnPermissionDenied(permission);
    }

    // Called by Java side when permission is denied forever
    private void _OnPermissionDeniedForever(string permission)
    {
        if (OnPermissionDeniedForever != null)
            OnPermissionDeniedForever(permission);
    }
}
