/*
 * Shows a wallpaper image when a scenario command asks for one and holds the scenario until the
 * viewer closes. ShowWallPaper finds the texture setting named in the command's Arg3 column, turns
 * off skip, hides the menu button and makes the command wait. LoadTexture then loads the file,
 * displays it, writes a PNG copy under the persistent data path, records the wallpaper in the
 * gallery and plays the filter tween. TweenClose and Close later re-enable input, release the
 * command and restore the menu button, and Close uses the texture found earlier.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using Utage;
using System.IO;

public class AdvWallpaper : MonoBehaviour
{
    public ItweenPlay filter;
    public RawImage img;
    public bool playing { get; set; }

    public AdvEngine Engine;
    AdvCommandSendMessageByName _command;

    AdvTextureSettingData texture;

    private string path;
    void Start()
    {

    }
    public void ShowWallPaper(AdvCommandSendMessageByName command)
    {
        string fileName = command.ParseCellOptional<string>(AdvColumnName.Arg3,string.Empty);

        if (Engine.Config.IsSkip)
        {
            Engine.Config.IsSkip = false;
        }
        Engine.UiManager.HideMenuButton();
        _command = command;
        _command.IsWait = true;
        playing = true;


        texture = Engine.DataManager.SettingDataManager.TextureSetting.FindData(fileName);
        if (texture == null)
        {
            // Nothing to show: the scenario and the menu button are released at once.
            _command.IsWait = false;
            Engine.UiManager.ShowMenuButton();
            return;
        }
        StartCoroutine(LoadTexture(fileName));
    }
    /// <summary>
    /// テクスチャのロード
    /// </summary>
    IEnumerator LoadTexture(string fileName)
    {
        AdvGraphicInfoList info = texture.Graphic;
        _command.AddLoadGraphic(info);

        AssetFileManager.Load(info.Main.File, _command);

        // Polls once per frame until loading ends, and the image is assigned only after that.
        while (!info.Main.File.IsLoadEnd)
        {
            yield return null;
        }
        info.Main.File.Use(img);

        img.texture = info.Main.File.Texture;
        SaveWallpaperImage(info.Main.File,fileName);
        // Built the same way as in SaveWallpaperImage, so sharing points at the PNG just written.
        // It stays unset until a load finishes.
        path = FilePathUtil.Combine(FileIOManagerBase.SdkPersistentDataPath, "Wallpaper") + string.Format("/{0}.png", fileName);

        Engine.SystemSaveData.GalleryData.AddWallpaperData(fileName); //unlock only when open wallpaper

        filter.gameObject.SetActive(true);
        filter.gameObject.GetComponent<Image>().raycastTarget = false;
        filter.PlayItween();
    }

    public void Close()
    {
        filter.gameObject.SetActive(false);
        _command.IsWait = false;
        texture.Graphic.Main.File.Unuse(img);
        Engine.UiManager.ShowMenuButton();
    }

    public void TweenClose()
    {
        playing = false;
        // Lets the filter take clicks again once the tween ends, after raycasts were turned off
        // while it played.
        filter.gameObject.GetComponent<Image>().raycastTarget = true;

    }

    public void SaveWallpaperImage(AssetFile file,string fileName)
    {
        //file saving
        string destination = FilePathUtil.Combine(FileIOManagerBase.SdkPersistentDataPath, "Wallpaper");
        if (!Directory.Exists(destination))
        {
            Directory.CreateDirectory(destination);
        }

        byte[] bytes = file.Texture.EncodeToPNG();
        // For example, fileName "sky" gives the path Wallpaper/sky.png under the persistent data
        // path, and FileMode.Create replaces any existing file.
        var filePath = destination + string.Format("/{0}.png", fileName);

        FileStream fs = File.Open(filePath, FileMode.Create);
        BinaryWriter bw = new BinaryWriter(fs);
        bw.Write(bytes);
        fs.Dispose();
        fs.Close();
    }

    public void OnClickWallpaperShare()
    {
        share.Instance.OnClickShare(path);
    }
}
