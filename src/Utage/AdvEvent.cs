using UnityEngine.Events;

namespace Utage
{
    /// <summary>
    /// データ処理のイベント
    /// </summary>
    [System.Serializable]
    public class AdvEvent : UnityEvent<AdvEngine> { }
}
