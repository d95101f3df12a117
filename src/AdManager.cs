/*
 * Keeps one persistent scene object that starts the ad SDK and receives its JSON replies. Start
 * hands this object's name to SuperSDK.initAd. The init reply sets the static displayStatus, which
 * SuperSDK reads to decide whether interstitial and video ads may be requested. The video reply
 * records success in RewardeVal, and the interstitial reply only logs.
 */
using UnityEngine;
using UnityEngine.UI;
using com.brirevio.ad;
using LitJson;
public class AdManager : MonoBehaviour {

    public int interVal = 0;	    //插屏广告播放的时间间隔
    public int BannerVal = 0;		//banner广告播放的时间间隔
    public int RewardeVal = 0;		//激励视频广告播放的时间间隔

    public static int displayStatus;
    public static int loadMainCount;			//调用主菜单次数
    public static int selcetLevelCount;			//选择关卡界面的次数
    public static bool isReturn = false;

    public static AdManager instance = null;

    void Awake()
    {
        //防止销毁自己
        DontDestroyOnLoad(gameObject);

        if (instance == null)
        {
            instance = this;
        }
    }

    void Start () {
        //调用super初始化接口
        SuperSDK.getInstance().initAd(transform.name);
  
    }

    void Update () {

    }

    //init初始化回调函数
    void FzInitResult(string json)
    {
        JsonData jBack = JsonMapper.ToObject(json);

        string result = (string)jBack["result"];

        // A result other than exactly "success" leaves displayStatus unchanged.
        if (!result.Equals("success"))
        {
            Debug.Log("init fail");
            return;
        }
        string type = (string)jBack["type"];
        // A type that does not parse as an int leaves displayStatus at 0, because TryParse writes
        // 0 on failure, and 0 blocks both interstitial and video requests in SuperSDK.
        if (int.TryParse(type, out displayStatus))
        {
            Debug.Log("displayStatus = " + displayStatus);
        }
    }

    //激励视频回调函数
    void FzVideoADResult(string json)
    {
        JsonData jBack = JsonMapper.ToObject(json);

        //result： 0失败 1成功
        bool result = (bool)jBack["result"];
        // RewardeVal becomes 1 on a successful reply and 0 otherwise, even when the success only
        // reports the state "playing".
        RewardeVal = result ? 1 : 0;
        if (!result)
        {
            Debug.Log("show video fail");
            return;
        }
        //state：  "playing"表示视频正在播放中.  "over"表示视频已播放完毕
        string state = (string)jBack["state"];
        Debug.Log("show video :" + state);
    }

    //插屏广告回调函数
    void FzInertADResult(string json)
    {
        JsonData jBack = JsonMapper.ToObject(json);

        //result： 0加载失败 1加载成功
        bool result = (bool)jBack["result"];
        if (!result)
        {
            Debug.Log("show inert fail");
            return;
        }
        Debug.Log("show inert success");
    }

}
