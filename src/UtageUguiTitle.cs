/*
 * Drives the title screen view: opening it hides the download button, plays an intro animation and
 * points the system exit action at the exit-game dialog. The animation scales the background from
 * 1.3 down to normal over two seconds, then ShowTitleButton slides the buttons and the optional
 * Google panel in from offset positions. Tap handlers either close this view or pass it as the
 * caller when opening the main game, load, config, gallery or download screens. Awake stores the
 * assigned mainGame as the static instance, so that field must be set before Awake runs.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Utage;

[AddComponentMenu("Utage/TemplateUI/Title")]
public class UtageUguiTitle : UguiView
{
    [SerializeField]
    AdvEngineStarter starter;
    public AdvEngineStarter Starter
    {
        // If no starter is set in the inspector, the first one found in the scene is cached in the
        // field.
        get { return starter ?? (starter = FindObjectOfType<AdvEngineStarter>()); }
    }

    [SerializeField]
    AdvEngine engine;
    public AdvEngine Engine
    {
        // Same lazy lookup as Starter; OnTapContinue reads the save manager through it.
        get { return engine ?? (engine = FindObjectOfType<AdvEngine>()); }
    }

    public UtageUguiMainGame mainGame;
    public UtageUguiConfig config;
    public UtageUguiSaveLoad load;
    public UtageUguiGallery gallery;
    public UtageUguiLoadWait download;
    public GameObject downloadButton;

    void OnOpen()
    {
        if (downloadButton != null)
        {
            downloadButton.SetActive(false);
        }
        ShowAnim();
        SystemUi.GetInstance().OnExit = SystemUi.GetInstance().OnOpenDialogExitGame;
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public void Awake()
    {
        UtageUguiMainGame.instance = mainGame;
        UtageUguiMainGame.instance.CheckGameType(UtageUguiMainGame.GameType.Default);
    }

    public void ShowAnim()
    {
        Vector3 scale = new Vector3(1.3f, 1.3f, 1.0f);
        // Moves the buttons 150 units down so that the later move toward zero shows as a slide up.
        transform.Find("TitleButtons").localPosition = new Vector3(0, -150, 0);
        if(transform.Find("Google") != null)
        {
            transform.Find("Google").localPosition = new Vector3(-200, 0f, 0f);
        }
        // ShowTitleButton is named here only as a string, so renaming that method breaks this
        // link.
        iTween.ScaleFromTo(transform.Find("bg").gameObject, scale, Vector3.one, 2f, "ShowTitleButton", gameObject, 1);
    }

    public void ShowTitleButton(float time)
    {
        iTween.MoveTo(transform.Find("TitleButtons").gameObject, Vector3.zero, time);
        if (transform.Find("Google") != null)
        {
            // The panel's offset is set again before the move so that it always slides from the
            // left.
            transform.Find("Google").localPosition = new Vector3(-200, 0f, 0f);
            iTween.MoveTo(transform.Find("Google").gameObject, Vector3.zero, time);
        }
    }

    /// <summary>
    /// 終了リクエスト
    /// </summary>
    public void OnClose()
    {
        CloseComplete();
    }

    /// <summary>
    /// 終了した
    /// </summary>
    public void CloseComplete()
    {
        Close();
    }

    /// <summary>
    /// ゲーム開始ボタンを押した
    /// </summary>
    public void OnTapStart()
    {
        Close();
        mainGame.OpenStartGame(this);
        GoogleSdk.instance.StartGameUnlockAnAchieve();
    }

    /// <summary>
    /// ロードを押した
    /// </summary>
    public void OnTapLoad()
    {
        load.OpenLoad(this);
    }

    /// <summary>
    /// Configを押した
    /// </summary>
    public void OnTapConfig()
    {
        config.Open(this);
    }

    /// <summary>
    /// ギャラリーを押した
    /// </summary>
    public void OnTapGallery()
    {
        gallery.Open(this);
    }

    /// <summary>
    /// ダウンロードを押した
    /// </summary>
    public void OnTapDownLoad()
    {
        OnClose();
        download.Open(this);
    }

    /// <summary>
    /// 選択肢で指定したラベルを開始するボタン
    /// </summary>
    /// <param name="label">開始するラベル</param>
    public void OnTapStartLabel(string label)
    {
        mainGame.OpenStartLabel(label);
    }

    /// <summary>
    /// 続きからボタンを押した
    /// </summary>
    public void OnTapContinue()
    {
        // If the auto-save cannot be read, a one-button error dialog is shown and the title stays
        // open; the empty callback means Yes only dismisses the dialog.
        if (!this.Engine.SaveManager.ReadAutoSaveData())
        {
            SystemUi.GetInstance().OpenDialog1Button(LanguageSystemText.LocalizeText(SystemText.LoadErrorTips), LanguageSystemText.LocalizeText(SystemText.Yes), ()=>{
            });
            return;
        }
        OnClose();
        mainGame.OpenContinue(this);
    }

    void OnCloseLoadChapter(string startLabel)
    {
        // Removes every listener on the download view's close event before this view closes and
        // the chosen label starts.
        download.onClose.RemoveAllListeners();
        OnClose();
        mainGame.OpenStartLabel(startLabel);
    }

    public void ChangeLive2d()
    {
        LAppLive2DManager.Instance.ChangeModel();
    }
}
