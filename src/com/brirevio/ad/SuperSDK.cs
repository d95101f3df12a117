/*
 * Wraps the Android ad plugin for Unity. Each public call fetches the current Unity activity and
 * the plugin's singleton through JNI, forwards the request, and disposes the Java handles when its
 * using block ends. On any other platform the calls do nothing. instl and video read
 * AdManager.displayStatus, which stays 0 and blocks them until the init reply sets it.
 */
using UnityEngine;

namespace com.brirevio.ad
{
    public class SuperSDK : MonoBehaviour
    {
        public const string version = "1.3";
        private static SuperSDK instance = null;


        /// <summary>
        /// Creates the singleton on first use, on a new GameObject kept across scene loads. The
        /// check uses Unity's overloaded bool, so a destroyed instance also counts as missing and
        /// is recreated.
        /// </summary>
        public static SuperSDK getInstance()
        {
            if (!instance)
            {
                GameObject go = new GameObject("SuperSDK");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<SuperSDK>();
            }

            return instance;
        }

        /// <summary>
        /// Passes the current activity and the callback object name to the plugin's init; AdManager
        /// passes its own object name here.
        /// </summary>
        public void initAd(string callbackObjectName)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                using (AndroidJavaClass jcAD = new AndroidJavaClass("com.brirevio.ad.ADManager"))
                using (AndroidJavaObject currentDevice = jcAD.CallStatic<AndroidJavaObject>("getInstance"))
                {
                   currentDevice.Call("init", jo,callbackObjectName);
                    Debug.Log("init  start");
                }
            }
        }



        //退出广告
        public void exit()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                using (AndroidJavaClass jcAD = new AndroidJavaClass("com.brirevio.ad.ADManager"))
                using (AndroidJavaObject currentDevice = jcAD.CallStatic<AndroidJavaObject>("getInstance"))
                {
                    // Unlike the other calls, onExit receives only the activity, with no callback
                    // object name.
                    currentDevice.Call("onExit", jo);

                    Debug.Log("onExit start");
                }
            }
        }

        //显示插屏广告
        public void instl(string callbackObjectName)
        {
            // A status of 0 blocks interstitials; any other value lets the request through.
            if (AdManager.displayStatus == 0)
            {
                return;
            }
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                using (AndroidJavaClass jcAD = new AndroidJavaClass("com.brirevio.ad.ADManager"))
                using (AndroidJavaObject currentDevice = jcAD.CallStatic<AndroidJavaObject>("getInstance"))
                {
                    currentDevice.Call("instl", jo, callbackObjectName);

                    Debug.Log("instl start");
                }
            }
        }



        //播放视频广告
        public void video(string callbackObjectName)
        {
            // Videos need a status other than 0 or 1, so a status of 1, for example, allows
            // interstitials but not videos.
            if (AdManager.displayStatus == 0 || AdManager.displayStatus == 1)
            {
                return;
            }

            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                using (AndroidJavaClass jcAD = new AndroidJavaClass("com.brirevio.ad.ADManager"))
                using (AndroidJavaObject currentDevice = jcAD.CallStatic<AndroidJavaObject>("getInstance"))
                {
                    currentDevice.Call("video", jo, callbackObjectName);

                    Debug.Log("video  start");
                }
            }
        }
        /// <summary>
        /// Banners are not gated by displayStatus and are requested whenever the platform is
        /// Android.
        /// </summary>
        public void banner(string callbackObjectName)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                using (AndroidJavaClass jcAD = new AndroidJavaClass("com.brirevio.ad.ADManager"))
                using (AndroidJavaObject currentDevice = jcAD.CallStatic<AndroidJavaObject>("getInstance"))
                {
                    currentDevice.Call("banner",jo, callbackObjectName);
                    Debug.Log("banner  start");
                }
            }
        }



    }
}
