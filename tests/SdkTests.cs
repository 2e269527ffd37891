/*
 * These tests drive the SDK manager by name through Send, feeding result codes to onJavaResult as
 * the Java side would. They check what the game records in response: the AndroidJavaObject call
 * list, the SystemUi dialog text, loading object and indicator set, the paid flag kept in
 * PlayerPrefs, and the pay panel. Purchase and restore callbacks, and the iOS logo request, are
 * tested the same way. The logo request is answered by a local HTTP listener.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Utage;
using Xunit;

public class SdkTests : GameTest
{
    /// <summary>
    /// The code goes in as a string, and Send runs one frame after it, so assertions see what that
    /// frame did.
    /// </summary>
    void Result(string code)
    {
        Send("SdkManager", "onJavaResult", code);
    }

    /// <summary>
    /// Only a stored 1 counts as paid. Any other value, or no stored value, reads as unpaid.
    /// </summary>
    bool Paid
    {
        get { return PlayerPrefs.GetInt("InheritanceCode") == 1; }
    }

    /// <summary>
    /// Resources.FindObjectsOfTypeAll is used so the panel is still found after the game hides it,
    /// which GameObject.Find would not do. First throws if no PayObject exists.
    /// </summary>
    GameObject PayPanel
    {
        get { return Resources.FindObjectsOfTypeAll(typeof(GameObject)).Cast<GameObject>().First(o => o.name == "PayObject"); }
    }

    [Fact]
    public void StartWaitsForTheNetworkThenInits()
    {
        Application.internetReachability = NetworkReachability.NotReachable;
        Send("SdkManager", "StartSDK");
        // After half a second offline the loading object is still up and nothing has gone to Java,
        // so the start waits on reachability instead of failing.
        PlayerLoop.Run(0.5f);
        Assert.True(scene.SystemUi.Loading.activeSelf);
        Assert.Empty(AndroidJavaObject.Calls);

        // Carrier data counts as online. Within the next tenth of a second, Loading is hidden,
        // Init() is called once and the SDK manager is registered as an indicator user.
        Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        PlayerLoop.Run(0.1f);
        Assert.False(scene.SystemUi.Loading.activeSelf);
        Assert.Equal(new[] { "Init()" }, AndroidJavaObject.Calls);
        Assert.Contains(scene.Sdk, scene.SystemUi.Indicators);
    }

    [Fact]
    public void InitResultAsksForTheGameStateThenLogsIn()
    {
        Result("1");
        Send("SdkManager", "onGetGameState", "1");
        Result("1");
        // Taken together, the three steps leave exactly one GetGameState(0) followed by two
        // Login() calls.
        Assert.Equal(new[] { "GetGameState(0)", "Login()", "Login()" }, AndroidJavaObject.Calls);

        Send("SdkManager", "onGetGameState", "0");
        // Game state 0 opens the NoLoginGameState dialog, whose only button quits the application.
        Assert.Equal("NoLoginGameState", scene.SystemUi.DialogText);
        Send("SystemUi", "TapDialogButton");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void FailedInitAndLoginRetryFromTheirDialogs()
    {
        Result("2");
        Assert.Equal("初始化失败", scene.SystemUi.DialogText);
        Send("SystemUi", "TapDialogButton");
        Result("5");
        Assert.Equal("登录失败", scene.SystemUi.DialogText);
        Send("SystemUi", "TapDialogButton");
        // Codes 2 and 5 each show their own fixed Chinese message rather than a SystemText key.
        // After both dialogs are tapped, the only calls recorded are one Init() and one Login().
        Assert.Equal(new[] { "Init()", "Login()" }, AndroidJavaObject.Calls);
    }

    [Fact]
    public void LoginSendsANewRoleThenAReturningOne()
    {
        Result("4");
        Result("4");
        // Splitting on comma-space makes field 0 the method name joined to its first argument, and
        // field 4 the last argument with the closing parenthesis.
        string[] first = AndroidJavaObject.Calls[0].Split(", ");
        string[] second = AndroidJavaObject.Calls[1].Split(", ");
        // The first login sends 2 and the second sends 3. The leading field is the same both
        // times, and the second field is six characters long.
        Assert.Equal("2)", first[4]);
        Assert.Equal("3)", second[4]);
        Assert.Equal(first[0], second[0]);
        Assert.Equal(6, first[1].Length);
    }

    [Fact]
    public void PaymentResultsMarkPaidOrGoBackToTitle()
    {
        Send("SdkManager", "PayCharacer");
        // Paying only sends the Pay call, so nothing is marked paid until a result code arrives.
        Assert.StartsWith("Pay(6, 0, ", AndroidJavaObject.Calls[0]);
        Assert.False(Paid);

        Send("Title", "OnTapStart");
        // Code 11 returns from the main game to the title and leaves the flag unpaid. Code 10
        // stores paid and hides the pay panel.
        Result("11");
        Assert.True(scene.Title.gameObject.activeSelf);
        Assert.False(scene.Title.mainGame.gameObject.activeSelf);
        Assert.False(Paid);

        Result("10");
        Assert.True(Paid);
        Assert.False(PayPanel.activeSelf);

        Send("SdkManager", "QuitGame");
        Assert.Equal("Exit()", AndroidJavaObject.Calls.Last());
        // Exit() is sent to Java first, and the application only quits when result 36 comes back.
        Result("36");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void PurchaseAndRestoreResultsShowTheirDialogOrMarkPaid()
    {
        Send("Title", "OnTapStart");
        Send("SdkManager", "OnPurchaseEndCallback", "1");
        Assert.Equal("BuyFail", scene.SystemUi.DialogText);
        Send("SystemUi", "TapDialogButton");
        Assert.True(scene.Title.gameObject.activeSelf);

        Send("SdkManager", "OnPurchaseEndCallback", "2");
        // Code 2 opens no dialog, since TapDialogButton had already cleared DialogText.
        Assert.Null(scene.SystemUi.DialogText);
        Send("SdkManager", "OnRestoreEndCallback", "11");
        Assert.Equal("RestoreFail", scene.SystemUi.DialogText);
        Assert.False(Paid);

        Send("SdkManager", "OnPurchaseEndCallback", "0");
        Assert.True(Paid);
        Assert.False(PayPanel.activeSelf);
        // Resetting the flag and showing the panel again makes the restore's effect visible.
        // Without this, the following assertions would pass from the purchase alone.
        PlayerPrefs.SetInt("InheritanceCode", 0);
        PayPanel.SetActive(true);
        Send("SdkManager", "OnRestoreEndCallback", "0");
        Assert.True(Paid);
        Assert.False(PayPanel.activeSelf);
    }

    [Fact]
    public void LogoStateFollowsTheServer()
    {
        Send("SdkManager", "GetHasVersionLogo");
        // Without a reachable server, both the logo flag and GetLogoIng stay false.
        Assert.False(scene.Sdk.hasVersionLogo);
        Assert.False(scene.Sdk.GetLogoIng);

        // Binding to port 0 makes the system pick a free port. The listener is then stopped so
        // HttpListener can take that port.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        string url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
        free.Stop();
        using (HttpListener server = new HttpListener())
        {
            server.Prefixes.Add(url);
            server.Start();
            Assert.True(Logo(server, url, 200, "{\"param\":{\"IS_HAVE_LOGO\":1},\"state\":0}"));
            Assert.False(Logo(server, url, 200, "{\"param\":{\"IS_HAVE_LOGO\":0},\"state\":0}"));
            Assert.False(Application.quitRequested);
            // A 500 reply sets no flag and makes the application quit.
            Logo(server, url, 500, "");
            Assert.True(Application.quitRequested);
        }
    }

    /// <summary>
    /// Serves one request with the given status and body, points the SDK at the listener, and runs
    /// frames until the reply has been handled. It then returns the resulting logo flag.
    /// </summary>
    bool Logo(HttpListener server, string url, int status, string body)
    {
        Task serve = server.GetContextAsync().ContinueWith(request =>
        {
            request.Result.Response.StatusCode = status;
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            request.Result.Response.OutputStream.Write(bytes, 0, bytes.Length);
            request.Result.Response.Close();
        });
        scene.Sdk.GetLogoUrlForIOS = url;
        // Split gives one more piece than there are occurrences. For example, a log with one
        // "hasVersionLogo:" splits into 2 pieces, and into 3 once a new answer is logged.
        int answers = log.ToString().Split("hasVersionLogo:").Length;
        Send("SdkManager", "GetGameLogoForIOS");
        // The loop stops at a new answer, at a quit request, or after 500 frames spaced about 10
        // ms apart.
        for (int frame = 0; frame < 500 && log.ToString().Split("hasVersionLogo:").Length == answers && !Application.quitRequested; frame++)
        {
            Task.Delay(10).Wait();
            PlayerLoop.Run(0);
        }
        // Waiting ensures the reply was written before the listener takes the next request, and it
        // rethrows any fault from the handler.
        serve.Wait();
        return scene.Sdk.hasVersionLogo;
    }

    [Fact]
    public void RandomStringsAndResultTexts()
    {
        string digits = SdkManager.GetRandomString(50, true, false, false, false, string.Empty);
        Assert.Equal(50, digits.Length);
        Assert.True(digits.All(char.IsDigit));
        // With every flag off, only the last argument's characters are used.
        Assert.Matches("^[xy]{20}$", SdkManager.GetRandomString(20, false, false, false, false, "xy"));
        // An unknown code yields a fixed prefix followed by the code itself.
        Assert.Equal("未知返回:99", scene.Sdk.ResultForCode("99"));
    }
}
