/*
 * Calls Java methods by name on the current Unity Android activity. The activity is fetched
 * through UnityPlayer.currentActivity on the first call and cached in jo after that. A null args
 * array calls the method without arguments.
 */
using UnityEngine;

public static class androidTools
{
    static AndroidJavaClass jc;
    static AndroidJavaObject jo; // current activity

    public static void CallAndroid(string methordName, object[] args = null)
    {
        if (jo == null)
        {
            Init();
        }
        if (args != null)
            jo.Call(methordName, args);
        else
            jo.Call(methordName);
    }

    /// <summary>
    /// A call with only a name binds to this overload rather than the one with the optional array.
    /// </summary>
    public static T CallAndroid<T>(string methordName)
    {
        if (jo == null) Init();
        return jo.Call<T>(methordName);
    }

    public static T CallAndroid<T>(string methordName, object[] args = null)
    {
        if (jo == null) Init();
        if (args != null)
            return jo.Call<T>(methordName, args);
        else
            return jo.Call<T>(methordName);
    }
    
    static void Init()
    {
        jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }
}
