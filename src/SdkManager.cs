/*
 * Bridges the game to a native Android SDK and to iOS purchase results: it waits for a network,
 * calls methods on the current Android activity, and turns result codes that come back as strings
 * into dialogs, tips, stored flags and scene actions. StartSDK waits for connectivity and then
 * calls Init. A successful init leads to a game-state query or straight to Login, and a successful
 * login sends role info. Payments and restores end in SetInheritanceCode and the PayObject success
 * callback. A busy indicator shown while waiting on the SDK is stopped by onJavaResult and by the
 * iOS callbacks. PlayerPrefs keeps GameState, roleID, roleName and InheritanceCode across runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.UI;

using Utage;

public class SdkManager : MonoBehaviour
{
    public bool LoadSDK = false;
    public string GetLogoUrlForIOS;

    private AndroidJavaObject _jo;
    /// <summary>
    /// Fetched lazily on first use and then cached, so every SDK call goes to the same activity
    /// object; this works only in an Android player.
    /// </summary>
    AndroidJavaObject jo
    {
        get
        {
            if (_jo == null)
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                _jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
            return _jo;
        }
    }

    public static SdkManager instance;
    /// <summary>
    /// The last instance to run Awake becomes the static reference.
    /// </summary>
    private void Awake()
    {
        instance = this;
    }

    public string productId;
    [HideInInspector]
    public string uid;
    [HideInInspector]
    public bool hasVersionLogo = false;
    [HideInInspector]
    public bool GetLogoIng = false;

    public void StartSDK()
    {
        StartCoroutine(CheckNetWork());
    }

    /// <summary>
    /// Starts as LocalAreaNetwork so the first offline frame differs from it; the loading panel and
    /// tip are then shown once, not on every frame.
    /// </summary>
    NetworkReachability CurNetworkState = NetworkReachability.ReachableViaLocalAreaNetwork;
    /// <summary>
    /// Polls reachability once per frame until it is anything but NotReachable, hides the loading
    /// panel, then starts the indicator and calls Init; the result arrives later in onJavaResult.
    /// </summary>
    IEnumerator  CheckNetWork()
    {
        while (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("无网登陆");
           
            if (CurNetworkState != Application.internetReachability)
            {
                CurNetworkState = Application.internetReachability;
                SystemUi.GetInstance().Loading.SetActive(true);
                SystemUi.GetInstance().ShowTips(LanguageSystemText.LocalizeText(Utage.SystemText.NoNetWorkForLogin), 999f);
            }

            yield return null;
        }
        SystemUi.GetInstance().Loading.SetActive(false);
        SystemUi.GetInstance().ShowTips("网络校验成功", 2f);
        Debug.Log("有网登陆");

        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
               SystemUi.GetInstance().StartIndicator(this);
               jo.Call("Init");
        }
    }
    
    public void PayCharacer()
    {
        // Fixed purchase: price 6, order id "0" and no extension data.
        Pay(6, "0", string.Empty , productId, "完整版游戏", "6元购买解锁所有章节");
    }
    
    public  void Pay(int price,string id, string extens,string productId, string productName, string productDesc)
    {
        // The indicator stays up until onJavaResult stops it.
        SystemUi.GetInstance().StartIndicator(this);
        jo.Call("Pay", price, id, extens,productId, productName, productDesc);
    }
    /// <summary>
    /// Resolved against native code linked into the iOS player; results come back through
    /// OnPurchaseEndCallback and OnRestoreEndCallback.
    /// </summary>
    [DllImport("__Internal")]
    public static extern void beginPurchase(string msg);

    [DllImport("__Internal")]
    public static extern void beginRestore(string msg);

    public void QuitGame()
    {
        jo.Call("Exit");
    }

    #region 回调
    /// <summary>
    /// Maps an SDK code to the text shown in dialogs and tips; any unlisted code becomes the
    /// unknown-result prefix plus the raw code, e.g. "7".
    /// </summary>
    public string ResultForCode(string code)
    {
        string result = string.Empty;
        switch (code)
        {
            case "1": result = "初始化成功"; break;
            case "2": result = "初始化失败"; break;
            case "4": result = "登录成功"; break;
            case "5": result = "登录失败"; break;
            case "10": result = "支付成功"; break;
            case "11": result = "支付失败"; break;
            case "33": result = "支付取消"; break;
            case "34": result = "未知错误"; break;
            case "36": result = "退出游戏"; break;
            default:result = "未知返回:" + code; break;
        }
        return result;
    }

    public void onGetGameState(string state)
    {
        Debug.Log("gameState:" + state);
        // State "0" blocks play and offers only quit; any other state is stored so the next init
        // skips the query and calls Login directly.
        if (state == "0")
        {
            SystemUi.GetInstance().OpenDialog1Button(LanguageSystemText.LocalizeText(SystemText.NoLoginGameState), new ButtonEventInfo(LanguageSystemText.LocalizeText(SystemText.Quit), () => { Application.Quit(); }));
        }
        else
        {
            PlayerPrefs.SetString("GameState", state);
            jo.Call("Login");
        }
    }

    public void onGetLogoState(string state)
    {
        GetLogoIng = false;
        Debug.Log("hasVersionLogo:" + state);
        // Only "1" turns the logo on; any other string, empty included, means no logo.
        hasVersionLogo = state == "1";
    }

    public void GetHasVersionLogo()
    {
        GetLogoIng = true;
        // Answers at once with "0", so GetLogoIng is already false again when this returns.
        onGetLogoState("0");
    }

    public IEnumerator GetGameLogoForIOS()
    {
        WWW www = new WWW(GetLogoUrlForIOS);
        // Yields a frame at a time until the request finishes, without a timeout of its own.
        while (!www.isDone)
        {
            yield return null;
        }
        //请求超时或失败
        if (www.error != null)
        {
            SystemUi.GetInstance().ShowTips("获取游戏Logo失败", 2f);
            Application.Quit();
        }
        else
        {
            GameState gameState = JsonUtility.FromJson <GameState>(www.text);
            // Example: {"param":{"IS_HAVE_LOGO":1}} shows the logo; a 0, or no param object, hides
            // it.
            if (gameState.param != null && gameState.param.IS_HAVE_LOGO == 1)
            {//是否展示游戏内部LOGO 1 : 展示 0 : 不展示
                onGetLogoState("1");
            }
            else
            {
                onGetLogoState("0");
            }
        }
        www.Dispose();
    }

       /// <summary>
       /// Every code first stops the indicator. Codes 1, 2 and 5 lead to new SDK calls that restart
       /// it, and 1 and 4 continue the init, then login, then role-info chain.
       /// </summary>
       public void onJavaResult(string code)
    {
        Debug.Log("code:"+code);
        SystemUi.GetInstance().StopIndicator(this);
        string codeString = ResultForCode(code);
        switch (code)
        {
            case "1":
                {
                    // A missing key reads as "0", so on a first run the game state is queried
                    // before login.
                    if (PlayerPrefs.GetString("GameState", "0") == "0")
                    {
                        jo.Call("GetGameState" , "0");
                    }
                    else
                    {
                        jo.Call("Login");
                    }
                    SystemUi.GetInstance().StartIndicator(this);
                }
                break;
            case "2":
                {
                    string netString = string.Empty;
                    // Picks the message by the current connection type; an unlisted type leaves it
                    // empty. The dialog button retries Init.
                    switch (Application.internetReachability)
                    {
                        case NetworkReachability.NotReachable: netString = "初始化失败,当前无网络"; break;
                        case NetworkReachability.ReachableViaCarrierDataNetwork: netString = "初始化失败,4G网无网络连接，请检查网络"; break;
                        case NetworkReachability.ReachableViaLocalAreaNetwork: netString = "初始化失败,wifi无网络连接，请检查网络"; break;
                        default:
                            break;
                    }
                    SystemUi.GetInstance().OpenDialog1Button(codeString, new ButtonEventInfo
                        (netString,
                                                      delegate { SystemUi.GetInstance().StartIndicator(this); jo.Call("Init"); })
                        );
                }
                break;
            case "4":
                SendRoleInfo();
                break;
            case "5":

                SystemUi.GetInstance().OpenDialog1Button(codeString, new ButtonEventInfo("再试一次", () => { SystemUi.GetInstance().StartIndicator(this); jo.Call("Login"); }));

                break;
            case "10"://支付成功
                SetInheritanceCode();
                Debug.Log("支付成功 ，生成返回继承码");

                SystemUi.GetInstance().ShowTips(codeString, 2f);
                FindObjectOfType<PayObject>().PaySuccessCallBack();
                break;
            case "11"://支付失败
            case "33"://支付取消
            case "34":// 未知错误
                SystemUi.GetInstance().ShowTips(codeString, 2f);
                // A failed, cancelled or unknown payment also returns the player to the title
                // screen.
                FindObjectOfType<AdvEngine>().UiManager.GetComponent<AdvUguiManager>().config.OnTapBackTitle();
                break;
            case "36":
                Application.Quit();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 发送角色信息
    /// </summary>
    private void SendRoleInfo()
    {
        // "2" marks a newly created role ID, "3" a role already stored from an earlier run.
        string sessionType = "3";
        if (!PlayerPrefs.HasKey("roleID"))
        {
            // The int overload's upper bound is exclusive, so IDs run from 0 to 99998.
            PlayerPrefs.SetInt("roleID", UnityEngine.Random.Range(0, 99999));
            sessionType = "2";
        }
        if (!PlayerPrefs.HasKey("roleName"))
        {
            // Six characters drawn from digits and both letter cases, 62 symbols in all.
            PlayerPrefs.SetString("roleName", GetRandomString(6, true, true, true, false, string.Empty));
        }

        jo.Call("SendRoleInfo",
            PlayerPrefs.GetInt("roleID").ToString(),
            PlayerPrefs.GetString("roleName"),
            "1",
            "三色绘恋",
            sessionType);
    }

    public static string GetRandomString(int length, bool useNum, bool useLow, bool useUpp, bool useSpe,
                string custom)
    {
        // The System.Random seed comes from four cryptographic random bytes, so seeds differ
        // between calls made close in time.
        byte[] b = new byte[4];
        new System.Security.Cryptography.RNGCryptoServiceProvider().GetBytes(b);
        System.Random r = new System.Random(BitConverter.ToInt32(b, 0));
        // The custom characters are the start of the pool, and each enabled set is appended. A
        // length of 0 returns null. The pool must be non-empty, since Substring cannot take one
        // character from an empty string.
        string s = null, str = custom;
        if (useNum == true) { str += "0123456789"; }
        if (useLow == true) { str += "abcdefghijklmnopqrstuvwxyz"; }
        if (useUpp == true) { str += "ABCDEFGHIJKLMNOPQRSTUVWXYZ"; }
        if (useSpe == true) { str += "!\"#$%&'()*+,-./:;<=>?@[\\]^_`{|}~"; }
        for (int i = 0; i < length; i++)
        {
            s += str.Substring(r.Next(0, str.Length), 1);
        }
        return s;
    }
    public void SetInheritanceCode()
    {

        PlayerPrefs.SetInt("InheritanceCode", 1);
        // Saves at once so the purchase flag is on disk even if the app quits right after.
        PlayerPrefs.Save();
    }

    #endregion

    #region  ios 支付回调

    public void OnPurchaseEndCallback(string id)
    {
        SystemUi.GetInstance().StopIndicator(this);
        // Yes serves as a "nothing to show" value. Code "2", which is still in progress, and
        // unknown codes keep it, so they get no dialog.
        SystemText systemText = SystemText.Yes;
        switch (id)
        {
            case "0"://成功
                systemText = SystemText.BuySuccess;
                SetInheritanceCode();
                Debug.Log("支付成功 ，生成返回继承码");
                FindObjectOfType<PayObject>().PaySuccessCallBack();
                break;
            case "1"://失败
                systemText = SystemText.BuyFail;
                break;
            case "-2"://失败
                systemText = SystemText.NetWorkNoWork;
                break;
            case "2"://处理中(不处理)
                break;
            case "3":
                systemText = SystemText.NoEnablePay;
                break;
            case "4"://支付取消
                systemText = SystemText.PayClose;
                break;
            case "5":
                systemText = SystemText.GetProduceFail;
                break;
            case "6":
                systemText = SystemText.NoProduce;
                break;
            default:
                break;
        }
        if (systemText != SystemText.Yes)
        {
            // Success also sets a non-Yes text but is not in this list, so only failures open a
            // dialog, and its button returns to the title.
            if (id == "-2" || id == "1" || id == "3" || id == "4" || id == "5" || id == "6")
            {
                SystemUi.GetInstance().OpenDialog1Button(LanguageSystemText.LocalizeText(systemText), new ButtonEventInfo("确定", delegate { FindObjectOfType<AdvEngine>().UiManager.GetComponent<AdvUguiManager>().config.OnTapBackTitle(); }));
            }
        }
    }
    /// <summary>
    /// 恢复购买
    /// </summary>
    /// <param name="id"></param>
    public void OnRestoreEndCallback(string id)
    {
        SystemUi.GetInstance().StopIndicator(this);
        SystemText systemText = SystemText.Yes;
        switch (id)
        {
            case "0"://成功
                systemText = SystemText.RestoreSuccess;
                SetInheritanceCode();
                Debug.Log("支付成功 ，生成返回继承码");
                FindObjectOfType<PayObject>().PaySuccessCallBack();
                break;
            case "1"://失败
                systemText = SystemText.BuyFail;
                break;
            case "-2"://失败
                systemText = SystemText.NetWorkNoWork;
                break;
            case "3":
                systemText = SystemText.NoEnablePay;
                break;
            case "4"://支付取消
                systemText = SystemText.PayClose;
                break;
            case "5":
                systemText = SystemText.GetProduceFail;
                break;
            case "6":
                systemText = SystemText.NoProduce;
                break;
            // Code "10" stores the flag like "0" but does not call the PayObject success callback.
            case "10"://成功
                systemText = SystemText.RestoreSuccess;
                SetInheritanceCode();
                Debug.Log("支付成功 ，生成返回继承码");
                break;
            case "11"://失败
                systemText = SystemText.RestoreFail;
                break;
            case "12"://无产品
                systemText = SystemText.NoProduceForRestore;
                break;
            default:
                break;
        }
        if (systemText != SystemText.Yes)
        {
            // Only failures get a dialog here, and its button just closes it.
            if (id == "1" || id == "-2" || id == "3" || id == "4" || id == "5" || id == "6" || id == "11" || id == "12")
            {
                SystemUi.GetInstance().OpenDialog1Button(LanguageSystemText.LocalizeText(systemText),
                    new ButtonEventInfo("确定", delegate {  }));
            }
        }
    }
    #endregion

}

/// <summary>
/// Target of JsonUtility.FromJson, so its field names must match the JSON keys exactly.
/// </summary>
[Serializable]
public class GameState
{
    public Param param;
    public int state;
}
[Serializable]
public class Param
{
    /// <summary>
    /// 1 means show the in-game logo; any other value hides it.
    /// </summary>
    public int IS_HAVE_LOGO;
}
