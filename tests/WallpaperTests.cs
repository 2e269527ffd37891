/*
 * Tests that send messages by name to the AdvWallpaper object, then check engine config, the menu
 * button, gallery unlocks, the saved PNG, the filter image and the share call. Show and Saved set
 * up the shared command and expected file path, and PlayerLoop.Run advances time for the filter
 * tween.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Utage;
using Xunit;

public class WallpaperTests : GameTest
{
    /// <summary>
    /// Builds a command carrying only the label, then sends it to ShowWallPaper. The command is
    /// returned so tests can inspect IsWait and LoadGraphics afterwards.
    /// </summary>
    AdvCommandSendMessageByName Show(string label)
    {
        AdvCommandSendMessageByName command = new AdvCommandSendMessageByName(null, null, label);
        Send("AdvWallpaper", "ShowWallPaper", command);
        return command;
    }

    /// <summary>
    /// Expected save location: a Wallpaper folder under persistentDataPath, with the file named
    /// after the wallpaper01 label.
    /// </summary>
    string Saved
    {
        get { return Path.Combine(Application.persistentDataPath, "Wallpaper", "wallpaper01.png"); }
    }

    [Fact]
    public void ShowWallPaperShowsSavesUnlocksAndWaits()
    {
        // Skip is switched on first, so the later assertion shows that showing a wallpaper turns
        // it off.
        scene.Engine.Config.IsSkip = true;
        AdvCommandSendMessageByName command = Show("wallpaper01");

        Assert.False(scene.Engine.Config.IsSkip);
        Assert.False(scene.Engine.UiManager.IsShowMenuButton);
        Assert.True(command.IsWait);
        Assert.Equal("wallpaper01", scene.Wallpaper.img.texture.name);
        // The saved file must match the sample resource byte for byte.
        Assert.Equal(File.ReadAllBytes(Path.Combine(Application.dataPath, "Utage/Sample/Resources/Texture/wallpaper01.png")), File.ReadAllBytes(Saved));
        Assert.True(scene.Engine.SystemSaveData.GalleryData.CheckWallpaperLabels("wallpaper01"));
        Assert.True(scene.Filter.gameObject.activeSelf);
        Assert.False(scene.Filter.GetComponent<Image>().raycastTarget);
        Assert.True(scene.Wallpaper.playing);
    }

    [Fact]
    public void FilterTweenTurnsClicksOnAndCloseResumes()
    {
        AdvCommandSendMessageByName command = Show("wallpaper01");
        // After 0.5 seconds the tween is still running. After 0.6 more (1.1 in all) it has ended,
        // the filter is transparent and it accepts clicks.
        PlayerLoop.Run(0.5f);
        Assert.True(scene.Wallpaper.playing);

        PlayerLoop.Run(0.6f);
        Image filter = scene.Filter.GetComponent<Image>();
        Assert.Equal(0, filter.color.a);
        Assert.True(filter.raycastTarget);
        Assert.False(scene.Wallpaper.playing);

        // Close reverses the show, and the filter alpha returns to 1.
        Send("AdvWallpaper", "Close");
        Assert.False(command.IsWait);
        Assert.True(scene.Engine.UiManager.IsShowMenuButton);
        Assert.False(scene.Filter.gameObject.activeSelf);
        Assert.Equal(1, filter.color.a);
    }

    [Fact]
    public void ShareNamesTheSavedFile()
    {
        Show("wallpaper01");
        Send("AdvWallpaper", "OnClickWallpaperShare");

        // Both paths go through GetFullPath, so a relative path and an absolute one for the same
        // file still compare equal.
        Assert.Equal(Path.GetFullPath(Saved), Path.GetFullPath(NativeShare.Last.Files[0]));
        Assert.True(File.Exists(NativeShare.Last.Files[0]));
    }

    [Fact]
    public void UnknownLabelLoadsAndUnlocksNothingAndResumes()
    {
        AdvCommandSendMessageByName command = Show("nosuch");

        Assert.False(command.IsWait);
        Assert.True(scene.Engine.UiManager.IsShowMenuButton);
        Assert.Null(scene.Wallpaper.img.texture);
        Assert.Empty(command.LoadGraphics);
        Assert.False(scene.Engine.SystemSaveData.GalleryData.CheckWallpaperLabels("nosuch"));
        Assert.False(scene.Filter.gameObject.activeSelf);
    }

    [Fact]
    public void GalleryEntryIsOpenOnlyForAnUnlockedLabel()
    {
        Show("wallpaper01");
        AdvTextureSettingData texture = scene.Engine.DataManager.SettingDataManager.TextureSetting.FindData("wallpaper01");
        AdvGallerySaveData gallery = scene.Engine.SystemSaveData.GalleryData;

        Assert.True(new AdvWallpaperData(texture, gallery).isOpen);
        // isOpen is false for a fresh gallery or a null one.
        Assert.False(new AdvWallpaperData(texture, new AdvGallerySaveData()).isOpen);
        Assert.False(new AdvWallpaperData(texture, null).isOpen);
    }
}
