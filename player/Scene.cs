/*
 * Builds the game's scene. Objects are made, their components added and fields wired while
 * everything is inactive, so no Awake or OnEnable runs before the references it may read are set.
 * The objects kept in active are switched on at the end, in creation order. Those made with
 * activate false (Loading, MainGame, Config, SaveLoad, Gallery, LoadWait and Filter) stay hidden
 * until game code shows them. Build returns the scene with its main components exposed, so Program
 * can open the title and start the SDK afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Utage;

/// <summary>
/// The game's scene, built in code as Unity loads a saved one: each object inactive, its fields wired, then activated.
/// </summary>
public class Scene
{
    public SdkManager Sdk;
    public SystemUi SystemUi;
    public AdvEngine Engine;
    public UtageUguiTitle Title;
    public AdvWallpaper Wallpaper;
    public ItweenPlay Filter;
    public ChangeLanguageUI ChangeLanguage;
    public Image Background;

    List<GameObject> active = new List<GameObject>();

    /// <summary>
    /// A new inactive object; one marked active is activated when the scene is built.
    /// </summary>
    GameObject Make(string name, Transform parent = null, bool activate = true)
    {
        GameObject gameObject = new GameObject(name);
        // Deactivating before any component is added means AddComponent does not enable the new
        // components; their Awake and OnEnable wait until Build activates the object.
        gameObject.SetActive(false);
        gameObject.transform.SetParent(parent);
        if (activate)
        {
            active.Add(gameObject);
        }
        return gameObject;
    }

    public static Scene Build(string logoUrl)
    {
        Scene scene = new Scene();
        GameObject sdk = scene.Make("SdkManager");
        scene.Sdk = sdk.AddComponent<SdkManager>();
        // With LoadSDK true, Program starts the SDK right after opening the title.
        scene.Sdk.LoadSDK = true;
        scene.Sdk.GetLogoUrlForIOS = logoUrl;

        GameObject systemUi = scene.Make("SystemUi");
        scene.SystemUi = systemUi.AddComponent<SystemUi>();
        scene.SystemUi.Loading = scene.Make("Loading", systemUi.transform, false);

        GameObject title = scene.Make("Title");
        scene.Title = title.AddComponent<UtageUguiTitle>();
        scene.Title.mainGame = scene.Make("MainGame", null, false).AddComponent<UtageUguiMainGame>();
        scene.Title.config = scene.Make("Config", null, false).AddComponent<UtageUguiConfig>();
        scene.Title.config.title = scene.Title;
        scene.Title.load = scene.Make("SaveLoad", null, false).AddComponent<UtageUguiSaveLoad>();
        scene.Title.gallery = scene.Make("Gallery", null, false).AddComponent<UtageUguiGallery>();
        scene.Title.download = scene.Make("LoadWait", null, false).AddComponent<UtageUguiLoadWait>();
        scene.Background = scene.Make("bg", title.transform).AddComponent<Image>();
        // The title image must exist as UI/title under some Resources folder, since its width and
        // height are read next.
        Texture2D titleImage = Resources.Load<Texture2D>("UI/title");
        // The sprite covers the whole texture, with its pivot at the lower-left corner.
        scene.Background.sprite = Sprite.Create(titleImage, new Rect(0, 0, titleImage.width, titleImage.height), new Vector2(0, 0));
        scene.Background.SetNativeSize();
        scene.Make("TitleButtons", title.transform);
        scene.Make("Google", title.transform);
        scene.Title.downloadButton = scene.Make("DownloadButton", title.transform);

        GameObject engine = scene.Make("AdvEngine");
        scene.Engine = engine.AddComponent<AdvEngine>();
        AdvUguiManager uiManager = engine.AddComponent<AdvUguiManager>();
        uiManager.config = scene.Title.config;
        scene.Engine.UiManager = uiManager;
        engine.AddComponent<AdvEngineStarter>();

        GameObject wallpaper = scene.Make("AdvWallpaper");
        scene.Wallpaper = wallpaper.AddComponent<AdvWallpaper>();
        scene.Wallpaper.Engine = scene.Engine;
        scene.Wallpaper.img = scene.Make("Wallpaper", wallpaper.transform).AddComponent<RawImage>();
        // Filter starts hidden. Its ItweenPlay runs the apha tween over one second on its own
        // transform, and on completion calls the wallpaper's TweenClose.
        GameObject filter = scene.Make("Filter", wallpaper.transform, false);
        filter.AddComponent<Image>();
        scene.Wallpaper.filter = scene.Filter = filter.AddComponent<ItweenPlay>();
        scene.Filter.target = filter.transform;
        scene.Filter.type = ItweenPlay.TweenType.apha;
        scene.Filter.time = 1;
        scene.Filter.completeAction = new UnityEngine.Events.UnityEvent();
        scene.Filter.completeAction.AddListener(scene.Wallpaper.TweenClose);

        scene.ChangeLanguage = scene.Make("ChangeLanguageUI").AddComponent<ChangeLanguageUI>();
        scene.ChangeLanguage.list = new List<RawImage>();
        scene.ChangeLanguage.list1 = new List<Image> { scene.Background };
        scene.ChangeLanguage.replacePaths = new List<string> { "Assets/Utage/Sample/Resources/UI/title.png" };
        scene.ChangeLanguage.filelist = new List<ChangeLanguageUI.FileInformation>();

        scene.Make("Share").AddComponent<share>();
        scene.Make("GoogleSdk").AddComponent<GoogleSdk>();
        scene.Make("PayObject").AddComponent<PayObject>();
        scene.Make("Gyration").AddComponent<Autogyration>();

        // Parents are created before their children, so a parent is switched on first. While the
        // child is still inactive it is not woken with the parent; it wakes on its own turn. For
        // example, Title gets Awake before bg, TitleButtons, Google and DownloadButton.
        scene.active.ForEach(gameObject => gameObject.SetActive(true));
        return scene;
    }
}
