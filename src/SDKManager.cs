/*
 * Connects Unity to the current Android activity by calling named Java methods on it to show or
 * close ads, show a toast and quit the game. The ad callback methods at the end only log what they
 * receive. One persistent instance is kept: GetInstance creates it on demand, and Awake destroys
 * any later copy and keeps the first alive across scene loads. Start caches the activity in ao,
 * which showAd and ShowToast rely on. AdShowRequest_Unity and Quit_Unity look the activity up
 * again on each call, do nothing off Android, and use symbol to choose between channel-specific
 * branches.
 */
using UnityEngine;

public class SDKManager : MonoBehaviour
{
    /// <summary>
    /// symbol picks the branch in AdShowRequest_Unity type 7 and in Quit_Unity; only "OPPO" and
    /// "VIVO" are compared against it.
    /// </summary>
    private string symbol = "OPPO";
    AndroidJavaObject ao;

    string[] adnum_1 = new string[4] { "YOUR_AD_ID_1", "YOUR_AD_ID_2", "YOUR_AD_ID_3", "YOUR_AD_ID_4" };//OPPO原生插屏广告，一看点 一插屏 一视频
    string[] adnum_2 = new string[4] { "YOUR_AD_ID_5", "YOUR_AD_ID_6", "YOUR_AD_ID_7", "YOUR_AD_ID_8" };//OPPO原生插屏广告

    #region 全局定义
    private static SDKManager instance;
    /// <summary>
    /// 获取对象
    /// </summary>
    /// <returns></returns>
    public static SDKManager GetInstance()
    {
        if (instance == null)
        {
            // AddComponent runs Awake at once, which finds instance still null and registers the
            // new component before this assignment repeats it.
            instance = new GameObject("SDKManager").AddComponent<SDKManager>();

        }
        return instance;
    }
    #endregion

    private void Awake()
    {
        // The object is named SDKManager whether it came from GetInstance or was placed in a
        // scene.
        gameObject.name = "SDKManager";
        // A second SDKManager, such as one in a scene that is loaded again, is destroyed
        // immediately so only the first one survives.
        if (instance)
        {
            DestroyImmediate(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                // The activity is cached once in ao, so ShowToast and showAd need Start to have
                // run on Android before they are called.
                ao = jo.GetStatic<AndroidJavaObject>("currentActivity");
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Unity reports the Android back button as Escape, so pressing back goes through
        // Quit_Unity.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Quit_Unity();
        }
    }

    public void showAd(int ID = 0)
    {
        // The string returned by the activity's getChannel method selects the case.
        string str = ao.Call<string>("getChannel");
        switch (str)
        {
            case "oppo":
                break;
            case "vivo":
                break;
            case "4399":

                break;

        }
    }
    private void InitializeAds(string Method, AndroidJavaObject  ao,string adId, string openId, int gravity, int limit)
    {
        // The parameter ao hides the field, so the passed object receives the call and is also
        // sent as the first Java argument, followed by the ad id, openId, gravity and limit.
        ao.Call(Method, ao, adId, openId, gravity, limit);
    }
    private void InitializeAds2(string Method, AndroidJavaObject ao, string[] adId, string openId, int gravity, int limit)
    {
        // Works like InitializeAds, but the whole array of ad ids goes to Java as one argument.
        ao.Call(Method, ao, adId, openId, gravity, limit);
    }

    public void ShowToast(string msg = "")
    {
        //调用方法传值类型和方法参数文件中的类型一样
        ao.Call("showToast", msg);
    }

    #region android监听广告调用接口
    /// <summary>
    /// 广告展示请求
    /// </summary>
    /// <param name="Type">广告界面类型ID</param>
    /// <param name="ID">使用第几个广告位</param>
    public void AdShowRequest_Unity(ushort Type, int ID = 0)
    {
        Debug.Log("调用广告了     " + Type + "   " + ID);
        if (Application.platform == RuntimePlatform.Android)
        {

            // The activity is fetched here rather than taken from ao, so ad requests work even if
            // Start has not yet run.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

                if (jo != null)
                {
                    //OPPO竖版错入广告banner：
                    if (Type == 1)
                    {
                        // Types 1 and 2 take no ID, types 3 to 7 forward ID as a Java int, and a
                        // Type outside 1 to 7 calls nothing.
                        jo.Call("UShowBanner");
                    }
                    else if (Type == 2)
                    {
                        jo.Call("UCloseBanner");
                    }
                    //插屏广告
                    else if (Type == 3)
                    {
                        Debug.Log("执行插屏   " + ID);

                        jo.Call("UShowInterstitialAd", ID);
                    }
                    else if (Type == 4)
                    {
                        jo.Call("UShowInterstitialAd2", ID);
                    }
                    else if (Type == 5)
                    {
                        Debug.Log("执行激励视频：" + ID);

                        jo.Call("UShowReward", ID);
                    }
                    else if (Type == 6)
                    {
                        Debug.Log("执行原生插屏：" + ID);

                        jo.Call("UShowNativeInterstitialAd", ID);
                    }
                    else if (Type == 7)
                    {
                        // With OPPO, type 7 shows the multiple native interstitial; with VIVO it
                        // calls the same method as type 3; with any other symbol it calls nothing.
                        if (symbol == "OPPO")
                        {
                            Debug.Log("执行一对多原生插屏：" + ID);
                            jo.Call("UShowMultipleNativeInterstitialAd", ID);
                        }
                        else if (symbol == "VIVO")
                        {
                            Debug.Log("执行插屏   " + ID);
                            jo.Call("UShowInterstitialAd", ID);
                        }
                    }

                }
            }
        }



    }
    #endregion

    #region 游戏退出方法
    public void Quit_Unity()
    {
        if (Application.platform == RuntimePlatform.Android)
        {

            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

                if (jo != null)
                {
                    // On VIVO, UBackPressed decides: true returns here without quitting, and false
                    // goes on to UQuitGame; other symbols go straight to UQuitGame.
                    if (symbol == "VIVO")
                    {
                        bool isExit = jo.Call<bool>("UBackPressed", jo);
                        Debug.Log("这里是测试代码Quit_Unity中isExit的值为：" + isExit);

                        if (isExit)
                        { return; }
                    }
             
          

                    jo.Call("UQuitGame", jo);
                }
            }
        }
    }
    #endregion

    #region 广告回调
    /// <summary>
    /// 广告加载完成
    /// </summary>
    /// <param name="obj"></param>
    public void onAdReady(System.Object obj)
    {
        // Each ad callback only prints its argument with the WD_LOG prefix, and onShowMsg does
        // nothing.
        print("WD_LOG--onAdReady--obj:" + obj);


    }

    /// <summary>
    /// 广告关闭
    /// </summary>
    /// <param name="obj"></param>
    public void onAdClose(System.Object obj)
    {
        print("WD_LOG--onAdClose--obj:" + obj);


    }

    /// <summary>
    /// 广告显示
    /// </summary>
    /// <param name="obj"></param>
    public void onAdShow(System.Object obj)
    {
        print("WD_LOG--onAdShow--obj:" + obj);


    }
    /// <summary>
    /// 广告请求失败
    /// </summary>
    /// <param name="obj"></param>
    public void onAdFailed(System.Object obj)
    {
        print("WD_LOG--onAdFailed--obj:" + obj);


    }
    /// <summary>
    /// 广告被点击
    /// </summary>
    /// <param name="obj"></param>
    public void onAdClick(System.Object obj)
    {
        print("WD_LOG--onAdClick--obj:" + obj);
    }

    //--------------------------

    /// <summary>
    /// 收到消息输出给当前脚本消息
    /// </summary>
    /// <param name="obj"></param>
    public void onShowMsg(System.Object obj)
    {

    }
    #endregion

}
/// <summary>
/// The four states are declared in the order idle, moveDown, moveUp, over, so their underlying
/// values are 0 to 3.
/// </summary>
public enum destroyState
{
    idle, moveDown, moveUp, over
}
