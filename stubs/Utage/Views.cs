// Stand-in for Utage's template UI views: each opens and closes its object, and the main game logs where its scenario starts.
using UnityEngine;
using UnityEngine.Events;

public class UguiView : MonoBehaviour
{
    /// <summary>
    /// prevView is ignored here. Utage's UguiView keeps it as the view to go back to.
    /// </summary>
    public void Open(UguiView prevView)
    {
        gameObject.SetActive(true);
        gameObject.SendMessage("OnOpen", null, SendMessageOptions.DontRequireReceiver);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}

public class UtageUguiMainGame : UguiView
{
    public enum GameType { Default }

    public static UtageUguiMainGame instance;
    public GameType gameType;

    public void CheckGameType(GameType type)
    {
        gameType = type;
    }

    public void OpenStartGame(UguiView prevView)
    {
        Open(prevView);
        Debug.Log("Scenario starts from the beginning");
    }

    public void OpenStartLabel(string label)
    {
        Open(null);
        Debug.Log("Scenario starts at label " + label);
    }

    public void OpenContinue(UguiView prevView)
    {
        Open(prevView);
        Debug.Log("Scenario continues from the autosave");
    }
}

public class UtageUguiConfig : UguiView
{
    public UtageUguiTitle title;

    public void OnTapBackTitle()
    {
        UtageUguiMainGame.instance.Close();
        Close();
        title.Open(this);
    }
}

public class UtageUguiSaveLoad : UguiView
{
    public void OpenLoad(UguiView prevView)
    {
        Open(prevView);
    }
}

public class UtageUguiGallery : UguiView
{
}

public class UtageUguiLoadWait : UguiView
{
    public UnityEvent onClose = new UnityEvent();
}
