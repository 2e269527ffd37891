using UnityEngine;
public class share : MonoBehaviour
{
    [SerializeField]
    public static share Instance;
    private void Awake()
    {
        // Each Awake overwrites this, so the latest awakened share wins.
        Instance = this;
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// 分享
    /// </summary>
    /// <param name="path"></param>
    public void OnClickShare(string path)
    {
        Debug.Log("分享:" + path);
        // Title and text are fixed; only the attached file varies.
        new NativeShare().SetTitle("三色绘恋")
           .SetText("图片分享")
            .AddFile(path)
             .Share();
    }
}
