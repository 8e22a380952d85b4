/*
 * Holds Android Java handles for the current Unity activity and a utility class, created once in
 * Start and kept across scene loads. On other platforms the handles stay null, and Misc calls them
 * only after checking for Android.
 */
using UnityEngine;

public class JcManager : MonoBehaviour
{
    public static JcManager Instance;
    public AndroidJavaObject U3dActivity;
    public AndroidJavaClass JcUtils;
    private AndroidJavaClass jcUnityPlayer;

    private void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            jcUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            // The current activity is read from UnityPlayer's static field and later passed as the
            // context argument to the utility's static calls.
            U3dActivity = jcUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            JcUtils = new AndroidJavaClass("cn.calviria.jordan.avatarmaker.utilitylibrary.Utils");
        }
    }
}
