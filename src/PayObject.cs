using UnityEngine;

/// <summary>
/// The purchase panel.
/// </summary>
public class PayObject : MonoBehaviour
{
    /// <summary>
    /// Closes the panel once the purchase has gone through, so the game goes on.
    /// </summary>
    public void PaySuccessCallBack()
    {
        gameObject.SetActive(false);
    }
}
