/*
 * Runs the game without a window. It builds the scene, using the first argument, if any, as the
 * iOS logo URL. It opens the title and starts the SDK when the scene asks for it. It then reads
 * commands from standard input until input ends or Application.quitRequested is set. "wait N" runs
 * frames for N seconds of game time, and "show name" prints an object's transform and graphic.
 * "SendMessageByName obj method arg" wraps arg in an AdvCommandSendMessageByName, and "obj method
 * rest" sends rest as a string. Every sent message is followed by one frame, so Start, Update and
 * due coroutines react before the next line is read.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Utage;

/// <summary>
/// The start: builds the scene, opens the title, starts the SDK, then handles each typed line in one frame.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Application.persistentDataPath = Path.GetFullPath("PersistentData");
        Scene scene = Scene.Build(args.Length > 0 ? args[0] : string.Empty);
        scene.Title.Open(null);
        if (scene.Sdk.LoadSDK)
        {
            scene.Sdk.StartSDK();
        }
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            // The limit of four keeps the rest of the line in the last word: "Obj Method a b c"
            // gives Obj, Method, a and "b c", and the message then gets "a b c" again.
            string[] words = line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length < 2)
            {
                continue;
            }
            if (words[0] == "wait")
            {
                PlayerLoop.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
                continue;
            }
            if (words[0] == "show")
            {
                Show(words[1]);
                continue;
            }
            bool byName = words[0] == "SendMessageByName";
            // GameObject.Find only matches objects active in the hierarchy, so hidden panels
            // cannot be sent messages; show reaches them.
            GameObject target = GameObject.Find(words[byName ? 1 : 0]);
            if (target == null || words.Length < (byName ? 3 : 2))
            {
                Debug.LogError("No active object or method: " + line);
                continue;
            }
            if (byName)
            {
                target.SendMessage(words[2], new AdvCommandSendMessageByName(null, null, words.Length > 3 ? words[3] : null));
            }
            else
            {
                target.SendMessage(words[1], words.Length > 2 ? string.Join(" ", words.Skip(2)) : null);
            }
            PlayerLoop.Run(0);
        }
    }

    /// <summary>
    /// Prints what the inspector shows of an object, active or not.
    /// </summary>
    static void Show(string name)
    {
        // Unlike GameObject.Find, this also finds inactive objects; when several share the name,
        // the first created wins.
        GameObject target = Resources.FindObjectsOfTypeAll(typeof(GameObject)).Cast<GameObject>().FirstOrDefault(o => o.name == name);
        if (target == null)
        {
            Debug.LogError("No object " + name);
            return;
        }
        Transform transform = target.transform;
        Console.WriteLine(name + ": active " + target.activeInHierarchy + ", position " + transform.localPosition + ", rotation " + transform.localRotation.eulerAngles + ", scale " + transform.localScale);
        Graphic graphic = target.GetComponent<Graphic>();
        if (graphic != null)
        {
            Image image = graphic as Image;
            RawImage raw = graphic as RawImage;
            string picture = image != null && image.sprite != null ? "sprite " + image.sprite.name + " " + image.size.x + "x" + image.size.y
                : raw != null && raw.texture != null ? "texture " + raw.texture.name + " " + raw.texture.width + "x" + raw.texture.height : "no picture";
            Console.WriteLine(name + ": colour " + graphic.color + ", raycast " + graphic.raycastTarget + ", " + picture);
        }
    }
}
