// Stand-in for the Live2D model manager: the renderer is not rebuilt; it only counts and logs the model shown.
using UnityEngine;

public class LAppLive2DManager
{
    public static LAppLive2DManager Instance = new LAppLive2DManager();
    public int ModelNumber;

    public void ChangeModel()
    {
        ModelNumber++;
        Debug.Log("[Live2D] model " + ModelNumber);
    }
}
