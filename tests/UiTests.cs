/*
 * These tests cover the small UI behaviours. Autogyration turns only while its object is active.
 * ChangeLanguageUI swaps each listed Image's sprite between a base name and its _ft variant, and
 * also builds its file and image lists. ItweenPlay reaches the end value for each tween type,
 * handles reset, delays its complete action, and restores state when disabled.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UiTests : GameTest
{
    [Fact]
    public void AutogyrationSpinsOnlyWhileEnabled()
    {
        Transform gyration = GameObject.Find("Gyration").transform;
        PlayerLoop.Run(0.1f);
        // A tenth of a second turns the object 1.5 degrees.
        Assert.Equal(1.5f, gyration.localRotation.eulerAngles.z, 3);

        gyration.gameObject.SetActive(false);
        PlayerLoop.Run(0.1f);
        // While the object is inactive, the angle stays at 1.5.
        Assert.Equal(1.5f, gyration.localRotation.eulerAngles.z, 3);

        gyration.GetComponent<Autogyration>().roZ = 2;
        gyration.gameObject.SetActive(true);
        PlayerLoop.Run(0.1f);
        // With roZ set to 2, the next tenth of a second adds 10 degrees, taking 1.5 to 11.5.
        Assert.Equal(11.5f, gyration.localRotation.eulerAngles.z, 3);
    }

    [Fact]
    public void ChangeLanguageSwitchesBetweenSimplifiedAndTraditional()
    {
        Send("ChangeLanguageUI", "ChangeLanguage", "ChineseTraditional");
        Assert.Equal("title_ft", scene.Background.sprite.name);
        // The width comes from SetNativeSize using the new sprite's rect: 80 for title_ft, and 64
        // for title below.
        Assert.Equal(80, scene.Background.size.x);

        Send("ChangeLanguageUI", "ChangeLanguage", "English");
        // English leaves the traditional sprite in place.
        Assert.Equal("title_ft", scene.Background.sprite.name);

        Send("ChangeLanguageUI", "ChangeLanguage", "ChineseSimplified");
        Assert.Equal("title", scene.Background.sprite.name);
        Assert.Equal(64, scene.Background.size.x);

        Send("ChangeLanguageUI", "ChangeChineseTraditional");
        Assert.Equal("title_ft", scene.Background.sprite.name);
    }

    [Fact]
    public void ChangeLanguageLogsAMissingImageAndSwitchesTheNext()
    {
        Image missing = new GameObject("Missing").AddComponent<Image>();
        // list1 and replacePaths pair up by index, so both get the new entry at position 0.
        scene.ChangeLanguage.list1.Insert(0, missing);
        scene.ChangeLanguage.replacePaths.Insert(0, "Assets/Utage/Sample/Resources/UI/missing.png");

        Send("ChangeLanguageUI", "ChangeLanguage", "ChineseTraditional");

        // The looked-up name is the path under Resources with the extension dropped and _ft added.
        // For example, Assets/Utage/Sample/Resources/UI/missing.png becomes UI/missing_ft.
        Assert.Contains("无此资源：UI/missing_ft", log.ToString());
        Assert.Null(missing.sprite);
        // The missing entry keeps its null sprite, and the switch still goes on to the background.
        Assert.Equal("title_ft", scene.Background.sprite.name);
    }

    [Fact]
    public void EditorCommandsListTheFilesAndCollectTheImagesToSwitch()
    {
        // The .meta file and the second GetResourceFilePath call check that meta files are skipped
        // and that repeated listing does not add duplicates.
        File.WriteAllText(Path.Combine(Application.dataPath, "Utage/Sample/Resources/UI/title.png.meta"), "meta");
        new GameObject("Plain").AddComponent<Image>();
        Send("ChangeLanguageUI", "GetResourceFilePath");
        Send("ChangeLanguageUI", "GetResourceFilePath");

        List<ChangeLanguageUI.FileInformation> files = scene.ChangeLanguage.filelist;
        Assert.Equal(new[] { "title", "title_ft" }, files.ConvertAll(f => f.FileName).ToArray());
        // FilePath is relative to the project and uses forward slashes.
        Assert.Equal("Assets/Utage/Sample/Resources/UI/title.png", files.Find(f => f.FileName == "title").FilePath);

        Send("ChangeLanguageUI", "AddChangeLanguageUI");
        // The sprite-less Plain image is not collected, so only the background and its path are
        // added.
        Assert.Equal(new[] { scene.Background }, scene.ChangeLanguage.list1);
        Assert.Equal(new[] { "Assets/Utage/Sample/Resources/UI/title.png" }, scene.ChangeLanguage.replacePaths);
    }

    /// <summary>
    /// The object stays inactive until all fields are set, so ItweenPlay's Awake and OnEnable see
    /// the finished setup. Each tween lasts one second, targets its own transform and has its own
    /// complete event.
    /// </summary>
    static ItweenPlay Tween(ItweenPlay.TweenType type, bool rawImage = false)
    {
        GameObject gameObject = new GameObject("Tweened");
        gameObject.SetActive(false);
        if (rawImage)
        {
            gameObject.AddComponent<RawImage>();
        }
        else
        {
            gameObject.AddComponent<Image>();
        }
        ItweenPlay play = gameObject.AddComponent<ItweenPlay>();
        play.type = type;
        play.target = gameObject.transform;
        play.time = 1;
        play.completeAction = new UnityEngine.Events.UnityEvent();
        gameObject.SetActive(true);
        return play;
    }

    [Fact]
    public void EachTweenTypeReachesItsEndValue()
    {
        ItweenPlay pos = Tween(ItweenPlay.TweenType.pos);
        pos.position = new Vector3(10, 20, 0);
        ItweenPlay rot = Tween(ItweenPlay.TweenType.rot);
        rot.rotation = new Vector3(0, 0, 90);
        ItweenPlay scale = Tween(ItweenPlay.TweenType.scale);
        scale.scale = new Vector3(2, 2, 2);
        ItweenPlay all = Tween(ItweenPlay.TweenType.transform);
        // The transform type copies position, rotation and scale from another transform.
        all.transfrom = new GameObject("Goal").transform;
        all.transfrom.localPosition = new Vector3(5, 0, 0);
        all.transfrom.localRotation = Quaternion.Euler(0, 0, 45);
        all.transfrom.localScale = new Vector3(3, 3, 3);
        ItweenPlay color = Tween(ItweenPlay.TweenType.color, true);
        color.color = new Color(1, 0, 0, 1);
        ItweenPlay alpha = Tween(ItweenPlay.TweenType.apha);
        alpha.apha = 0.25f;
        int completed = 0;
        foreach (ItweenPlay play in new[] { pos, rot, scale, all, color, alpha })
        {
            play.completeAction.AddListener(() => completed++);
            play.PlayItween();
        }
        // 1.1 seconds covers the one-second tweens. Each complete event fires once, giving 6.
        PlayerLoop.Run(1.1f);

        Assert.Equal(20, pos.transform.localPosition.y, 3);
        Assert.Equal(90, rot.transform.localRotation.eulerAngles.z, 3);
        Assert.Equal(2, scale.transform.localScale.x, 3);
        Assert.Equal(5, all.transform.localPosition.x, 3);
        Assert.Equal(45, all.transform.localRotation.eulerAngles.z, 3);
        Assert.Equal(3, all.transform.localScale.x, 3);
        Assert.Equal(0, color.GetComponent<RawImage>().color.g, 3);
        Assert.Equal(0.25f, alpha.GetComponent<Image>().color.a, 3);
        Assert.Equal(6, completed);
    }

    [Fact]
    public void ResetIsInstantOrTweenedAndTheActionWaitsItsDelay()
    {
        ItweenPlay instant = Tween(ItweenPlay.TweenType.pos);
        instant.position = new Vector3(10, 0, 0);
        instant.needReset = true;
        ItweenPlay tweened = Tween(ItweenPlay.TweenType.pos);
        tweened.position = new Vector3(10, 0, 0);
        tweened.needReset = tweened.resetTweenType = true;
        tweened.DelayAction = 0.5f;
        bool acted = false;
        tweened.completeAction.AddListener(() => acted = true);
        instant.PlayItween();
        tweened.PlayItween();

        PlayerLoop.Run(1.2f);
        Assert.Equal(0, instant.transform.localPosition.x, 3);
        // At 1.2 seconds the tweened reset has started back from 10 but is not home yet, while the
        // instant reset already sits at 0.
        Assert.InRange(tweened.transform.localPosition.x, 7, 9.5f);
        // With a 0.5 second DelayAction, the action has not run at 1.2 seconds but has by 2.2.
        Assert.False(acted);

        PlayerLoop.Run(1);
        Assert.Equal(0, tweened.transform.localPosition.x, 3);
        Assert.True(acted);
    }

    [Fact]
    public void DisableRestoresOnlyAfterPlayAndLeavesOtherTweens()
    {
        ItweenPlay played = Tween(ItweenPlay.TweenType.scale);
        played.scale = new Vector3(2, 2, 2);
        played.PlayItween();
        ItweenPlay other = Tween(ItweenPlay.TweenType.apha);
        other.PlayItween();
        PlayerLoop.Run(0.5f);
        played.gameObject.SetActive(false);
        // Disabling during play puts the start scale back at once, and the tween does not move it
        // while inactive.
        Assert.Equal(1, played.transform.localScale.x, 3);
        PlayerLoop.Run(1);
        Assert.Equal(1, played.transform.localScale.x, 3);
        // The alpha tween with no value set goes to 0, and disabling another object does not stop
        // it.
        Assert.Equal(0, other.GetComponent<Image>().color.a, 3);

        ItweenPlay idle = Tween(ItweenPlay.TweenType.scale);
        idle.transform.localScale = new Vector3(4, 4, 4);
        idle.gameObject.SetActive(false);
        // A tween that never played leaves the scale alone when disabled.
        Assert.Equal(4, idle.transform.localScale.x, 3);
    }
}
