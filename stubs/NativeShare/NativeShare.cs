// Stand-in for the NativeShare plug-in: the device's share sheet is not rebuilt; a share is logged and kept as the last one.
using System.Collections.Generic;
using UnityEngine;

public class NativeShare
{
    public static NativeShare Last;
    public string Title, Text;
    public List<string> Files = new List<string>();

    public NativeShare SetTitle(string title)
    {
        Title = title;
        return this;
    }

    public NativeShare SetText(string text)
    {
        Text = text;
        return this;
    }

    public NativeShare AddFile(string filePath)
    {
        Files.Add(filePath);
        return this;
    }

    public void Share()
    {
        Debug.Log("[Share] " + Title + " / " + Text + " / " + string.Join(", ", Files));
        Last = this;
    }
}
