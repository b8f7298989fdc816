/*
 * Opens the game's official community on Android. If a specific companion app is installed, it
 * launches that app with a VIEW intent carrying a custom-scheme deep link; otherwise it opens a
 * web page. The public static handler is the only entry point and forwards straight to the Android
 * routine.
 */
using System;
using UnityEngine;

public class LobiCommunityBridge
{
    /// <summary>
    /// Goes through Unity's Java bridge: the current activity's PackageManager is asked for the
    /// package's launch intent, and an exception or a null result counts as not installed. The
    /// returned intent only serves as a presence check and is disposed, and a new VIEW intent is
    /// started instead.
    /// </summary>
    private static void OpenOfficialCommunity_android()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject objActivity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                using (AndroidJavaObject objPackageManager = objActivity.Call<AndroidJavaObject>("getPackageManager"))
                {
                    AndroidJavaObject objIntent = null;
                    try
                    {
                        objIntent = objPackageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", "com.kayac.nakamap");
                    }
                    catch (Exception)
                    {
                    }

                    if (objIntent == null)
                    {
                        Application.OpenURL("https://web.lobi.co/special/community-lp/slam_master");
                    }
                    else
                    {
                        objIntent.Dispose();
                        using (AndroidJavaObject objIntentNew = new AndroidJavaObject("android.content.Intent"))
                        {
                            // android.net.Uri以下のクラスの使い方。
                            using (AndroidJavaClass objUri = new AndroidJavaClass("android.net.Uri"))
                            {
                                objIntentNew.Call<AndroidJavaObject>("setAction", "android.intent.action.VIEW");
                                objIntentNew.Call<AndroidJavaObject>("setData", objUri.CallStatic<AndroidJavaObject>("parse", "lobi://game_community?gameId=slam_master"));
                                objActivity.Call("startActivity", objIntentNew);
                            }
                        }
                    }
                }
            }
        }
    }

    public static void officialCommunityHandler()
    {
        OpenOfficialCommunity_android();
    }
}
