// Stand-in for the Utage ADV engine: engine, texture settings, asset files, the SendMessageByName command and save data.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Utage
{
    /// <summary>
    /// The engine as the game's scripts reach it.
    /// </summary>
    public class AdvEngine : MonoBehaviour
    {
        /// <summary>
        /// AssetFileManager.Load here loads from Resources at once and sets IsLoadEnd before
        /// returning, and it ignores user. Utage's AssetFileManager loads in the background, so its
        /// callers wait until IsLoadEnd is set.
        /// </summary>
        public AdvConfig Config = new AdvConfig();
        public AdvUiManager UiManager;
        public AdvDataManager DataManager = new AdvDataManager();
        public AdvSystemSaveData SystemSaveData = new AdvSystemSaveData();
        public AdvSaveManager SaveManager = new AdvSaveManager();
    }

    public class AdvEngineStarter : MonoBehaviour
    {
    }

    public class AdvConfig
    {
        public bool IsSkip;
    }

    public class AdvUiManager : MonoBehaviour
    {
        public bool IsShowMenuButton = true;

        public void HideMenuButton()
        {
            IsShowMenuButton = false;
            Debug.Log("Menu button hidden");
        }

        public void ShowMenuButton()
        {
            IsShowMenuButton = true;
            Debug.Log("Menu button shown");
        }
    }

    public class AdvUguiManager : AdvUiManager
    {
        public UtageUguiConfig config;
    }

    public class AdvDataManager
    {
        public AdvSettingDataManager SettingDataManager = new AdvSettingDataManager();
    }

    public class AdvSettingDataManager
    {
        public AdvTextureSetting TextureSetting = new AdvTextureSetting();
    }

    public class AdvTextureSetting
    {
        /// <summary>
        /// The setting of a texture among the game's resources (Texture/label), or null.
        /// </summary>
        public AdvTextureSettingData FindData(string label)
        {
            string path = "Texture/" + label;
            if (Resources.Load<Texture2D>(path) == null)
            {
                return null;
            }
            AdvGraphicInfoList graphic = new AdvGraphicInfoList { Main = new AdvGraphicInfo { File = new AssetFile { FileName = path } } };
            return new AdvTextureSettingData { Key = label, Graphic = graphic };
        }
    }

    public class AdvTextureSettingData
    {
        public string Key;
        public AdvGraphicInfoList Graphic;
    }

    public class AdvGraphicInfoList
    {
        public AdvGraphicInfo Main;
    }

    public class AdvGraphicInfo
    {
        public AssetFile File;
    }

    public class AssetFile
    {
        public string FileName;
        public bool IsLoadEnd;
        public Texture2D Texture;
        public List<object> Users = new List<object>();

        public void Use(object user)
        {
            Users.Add(user);
        }

        public void Unuse(object user)
        {
            Users.Remove(user);
        }
    }

    public static class AssetFileManager
    {
        public static void Load(AssetFile file, object user)
        {
            file.Texture = Resources.Load<Texture2D>(file.FileName);
            file.IsLoadEnd = true;
        }
    }

    public enum AdvColumnName { Arg1, Arg2, Arg3 }

    /// <summary>
    /// A scenario row that sends a message to a named object; the scenario waits while IsWait is set.
    /// </summary>
    public class AdvCommandSendMessageByName
    {
        string[] cells;
        public bool IsWait;
        public List<AdvGraphicInfoList> LoadGraphics = new List<AdvGraphicInfoList>();

        public AdvCommandSendMessageByName(string arg1, string arg2, string arg3)
        {
            cells = new[] { arg1, arg2, arg3 };
        }

        public T ParseCellOptional<T>(AdvColumnName column, T defaultValue)
        {
            string cell = cells[(int)column];
            return string.IsNullOrEmpty(cell) ? defaultValue : (T)Convert.ChangeType(cell, typeof(T));
        }

        public void AddLoadGraphic(AdvGraphicInfoList graphic)
        {
            LoadGraphics.Add(graphic);
        }
    }

    public static class FilePathUtil
    {
        public static string Combine(params string[] paths)
        {
            return string.Join("/", paths);
        }
    }

    public static class FileIOManagerBase
    {
        public static string SdkPersistentDataPath { get { return Application.persistentDataPath; } }
    }

    public class AdvSystemSaveData
    {
        public AdvGallerySaveData GalleryData = new AdvGallerySaveData();
    }

    /// <summary>
    /// The gallery's save data; the wallpaper labels are the game's own.
    /// </summary>
    public class AdvGallerySaveData
    {
        List<string> wallpaperLabels = new List<string>();

        public void AddWallpaperData(string label)
        {
            if (!wallpaperLabels.Contains(label))
            {
                wallpaperLabels.Add(label);
            }
        }

        public bool CheckWallpaperLabels(string label)
        {
            return wallpaperLabels.Contains(label);
        }
    }

    public class AdvSaveManager
    {
        /// <summary>
        /// Whether the autosave file (autosave.sav under persistent data) exists.
        /// </summary>
        public bool ReadAutoSaveData()
        {
            return File.Exists(Path.Combine(Application.persistentDataPath, "autosave.sav"));
        }
    }

    public class AdvMessageWindowManager
    {
    }

    public class AdvMessageWindow
    {
    }

    public class AdvCommandText
    {
    }
}
