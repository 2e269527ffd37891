/*
 * These tests check the title screen after the scene is built. They cover the link to the main
 * game, the opening animation of the background and buttons, and the back key's quit dialog. They
 * also check what each title button opens or refuses: start with its achievement, continue
 * depending on the autosave file, load, config, gallery, start at a label, download, and the
 * Live2D model switch.
 */
using System.IO;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class TitleTests : GameTest
{
    [Fact]
    public void AwakeSetsTheMainGame()
    {
        // Right after the scene is built, the static instance already points at the title's main
        // game, with the Default game type.
        Assert.Same(scene.Title.mainGame, UtageUguiMainGame.instance);
        Assert.Equal(UtageUguiMainGame.GameType.Default, UtageUguiMainGame.instance.gameType);
    }

    [Fact]
    public void OpeningAnimatesTheButtonsAndTheExitAsksToQuit()
    {
        scene.Title.Open(null);
        Transform buttons = scene.Title.transform.Find("TitleButtons");
        // On opening, the buttons start 150 below their rest position and the background at 1.3
        // scale, and the download button is hidden.
        Assert.Equal(-150, buttons.localPosition.y);
        Assert.Equal(1.3f, scene.Background.transform.localScale.x, 3);
        Assert.False(scene.Title.downloadButton.activeSelf);

        // Three seconds is long enough for every opening animation to settle: background at scale
        // 1, buttons at y 0, and the Google object at x 0.
        PlayerLoop.Run(3);
        Assert.Equal(1, scene.Background.transform.localScale.x, 3);
        Assert.Equal(0, buttons.localPosition.y, 3);
        Assert.Equal(0, scene.Title.transform.Find("Google").localPosition.x, 3);

        Send("SystemUi", "OnKeyBack");
        Assert.Equal("Quit", scene.SystemUi.DialogText);
        Send("SystemUi", "TapDialogButton");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void StartOpensTheMainGameAndReportsTheAchievement()
    {
        Send("Title", "OnTapStart");

        Assert.False(scene.Title.gameObject.activeSelf);
        Assert.True(scene.Title.mainGame.gameObject.activeSelf);
        // Starting reports the achievement with progress 100.
        Assert.Equal(100, PlayGamesPlatform.Instance.Progress[GPGSIds.achievement]);
    }

    [Fact]
    public void ContinueNeedsAnAutosave()
    {
        Send("Title", "OnTapContinue");
        // Without autosave.sav the title stays open and shows LoadErrorTips instead of continuing.
        Assert.Equal("LoadErrorTips", scene.SystemUi.DialogText);
        Assert.True(scene.Title.gameObject.activeSelf);
        Assert.False(scene.Title.mainGame.gameObject.activeSelf);

        // The persistent data folder is only a path until something creates it, so the directory
        // is made before the save file is written. Any file content is enough, since only the
        // file's existence is checked.
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "autosave.sav"), "save");
        Send("Title", "OnTapContinue");
        Assert.False(scene.Title.gameObject.activeSelf);
        Assert.True(scene.Title.mainGame.gameObject.activeSelf);
        Assert.Contains("autosave", log.ToString());
    }

    [Fact]
    public void ButtonsOpenTheirViews()
    {
        Send("Title", "OnTapLoad");
        Send("Title", "OnTapConfig");
        Send("Title", "OnTapGallery");
        Send("Title", "OnTapStartLabel", "chapter2");
        // Opening one view does not close the others: load, config, gallery and the main game are
        // all active after the four taps.
        Assert.True(scene.Title.load.gameObject.activeSelf);
        Assert.True(scene.Title.config.gameObject.activeSelf);
        Assert.True(scene.Title.gallery.gameObject.activeSelf);
        Assert.True(scene.Title.mainGame.gameObject.activeSelf);
        Assert.Contains("label chapter2", log.ToString());

        Send("Title", "OnTapDownLoad");
        // Download differs from the other buttons because it also hides the title.
        Assert.True(scene.Title.download.gameObject.activeSelf);
        Assert.False(scene.Title.gameObject.activeSelf);
    }

    [Fact]
    public void ChangeLive2dChangesTheModel()
    {
        int before = LAppLive2DManager.Instance.ModelNumber;
        Send("Title", "ChangeLive2d");
        // Only a change of model is checked, not which model comes next.
        Assert.NotEqual(before, LAppLive2DManager.Instance.ModelNumber);
    }
}
