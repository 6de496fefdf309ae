using System;
using UnityEngine;

/// <summary>
/// User interface page.
/// </summary>
public class UIPage : MonoBehaviour
{

    /// <summary>
    /// Start this instance.
    /// </summary>
    private void Start()
    { 
        // OnUIEnable goes to every component on this object; a missing receiver is not an error.
        SendMessage("OnUIEnable", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Hide the specified isFinished.
    /// </summary>
    /// <param name="isFinished">Is finished.</param>
    public void Hide(Action<bool> isFinished = null)
    {
        // The callback is passed to OnUIDisabling; with no receiver it is never called.
        SendMessage("OnUIDisabling", isFinished, SendMessageOptions.DontRequireReceiver);
    }
}
