/*
 * Swaps Image sprites between simplified and "_ft" variants of the textures under a Resources UI
 * folder. GetResourceFilePath must run before AddChangeLanguageUI, which needs filelist.
 * AddChangeLanguageUI fills list1 and replacePaths in step, so index i in one matches index i in
 * the other. changeUI then reloads each path with a suffix and assigns a new sprite.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class ChangeLanguageUI : MonoBehaviour
{
    public static Dictionary<System.Object, string> texs;

    public List<RawImage> list;

    public List<Image> list1;

    public List<string> replacePaths;

    [HideInInspector] private SystemLanguage language;

    public List<FileInformation> filelist;

    [ContextMenu("获取替换资源")]
    public void GetResourceFilePath()
    {
        // GetAllFiles appends to this shared static list and returns it, so clearing it first
        // keeps files from earlier runs out.
        DirectoryAllFiles.FileList.Clear();
        filelist = DirectoryAllFiles
            .GetAllFiles(new DirectoryInfo(Application.dataPath + "/Utage/Sample/Resources/UI"));
    }

    public class DirectoryAllFiles
    {
        public static List<FileInformation> FileList = new List<FileInformation>();

        /// <summary>
        /// Recurses depth-first into subdirectories. Each call adds to the same FileList, so the
        /// recursive return values can be ignored.
        /// </summary>
        public static List<FileInformation> GetAllFiles(DirectoryInfo dir)
        {
            FileInfo[] allFile = dir.GetFiles();

            foreach (FileInfo fi in allFile)
            {
                if (fi.Name.EndsWith(".meta"))
                {
                    continue;
                }

                // Keeps the text before the first dot, so "btn.png" and "btn.a.png" both give
                // "btn".
                string fileName = fi.Name.Split('.')[0];
                string filePath = fi.FullName.Replace("\\", "/").Replace(Application.dataPath, "Assets");
                Debug.Log("name:" + fileName + "        path:" + filePath);
                FileList.Add(new FileInformation()
                {
                    FileName = fileName,
                    FilePath = filePath
                });
            }
            //获得dir目录中所有的子目录
            DirectoryInfo[] allDir = dir.GetDirectories();
            foreach (DirectoryInfo d in allDir)
            {
                GetAllFiles(d);
            }

            return FileList;
        }
    }

    public class FileInformation
    {
        public string FileName { get; set; }

        public string FilePath { get; set; }
    }

    [ContextMenu("寻找语言切换资源")]
    public void AddChangeLanguageUI()
    {
        list = new List<RawImage>();
        list1 = new List<Image>();
        texs = new Dictionary<object, string>();
        replacePaths = new List<string>();

        // FindObjectsOfTypeAll also returns inactive objects and loaded assets, not just active
        // scene objects.
        foreach (GameObject item in Resources.FindObjectsOfTypeAll(typeof(GameObject)))
        {
            Debug.Log("item.name:" + item.name);

            if (list1.Contains(item.GetComponent<Image>()))
            {
                continue;
            }

            Image image = item.GetComponent<Image>();
            // Matches on sprite name against the collected file names, and the first match wins.
            FileInformation file = image == null || image.sprite == null ? null : filelist.Find(f => f.FileName == image.sprite.name);
            if (file != null)
            {
                list1.Add(image);
                replacePaths.Add(file.FilePath);
            }
        }
    }

    [ContextMenu("替换资源中繁转换")]
    public void ChangeChineseTraditional()
    {
        changeUI("_ft");

        Debug.Log("转换成功");
    }

    #region 繁体资源添加

    public void ChangeLanguage(string lang)
    {
        Debug.Log("changeUI Start: " + DateTime.Now);
        // lang must equal the enum name exactly. Any other value changes nothing.
        if (lang == SystemLanguage.ChineseSimplified.ToString())
        {
            changeUI(string.Empty);
        }
        else if (lang == SystemLanguage.ChineseTraditional.ToString())
        {
            changeUI("_ft");
        }

        Debug.Log("changeUI end:" + DateTime.Now);
        Debug.Log("转换成功，当前语言：" + lang);
    }

    public void changeUI(string change)
    {
        for (int i = 0; i < list1.Count; i++)
        {
            // Resources.Load takes a path relative to a Resources folder with no extension, which
            // is what formatPath builds.
            Texture2D tex = Resources.Load<Texture2D>(formatPath(replacePaths[i], change));
            if (tex == null)
            {
                Debug.LogError("无此资源：" + (formatPath(replacePaths[i], change)));
                // A missing texture leaves that Image's current sprite in place.
                continue;
            }

            // The pivot is the bottom-left corner. SetNativeSize then resizes the Image to the
            // texture's pixel size.
            list1[i].sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0, 0));
            list1[i].SetNativeSize();
        }
    }

    private string formatPath(string path, string change)
    {
        string resourcePath = path.Replace("Assets/Utage/Sample/Resources/", string.Empty);
        // Worked example: "Assets/Utage/Sample/Resources/UI/btn_ft.png" becomes "UI/btn_ft.png",
        // then "UI/btn_ft", then "UI/btn". Adding "_ft" gives "UI/btn_ft", and adding an empty
        // string gives "UI/btn".
        string basePath = resourcePath.Split('.')[0].Replace("_ft", string.Empty);
        return basePath + change;
    }

    #endregion
}
