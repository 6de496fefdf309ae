using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A fixed set of objects that are taken and given back instead of created and destroyed. A free
/// object stays active, so its own Update keeps running.
/// </summary>
[System.Serializable]
public class Pool
{
    public List<GameObject> objects = new List<GameObject>();
    private HashSet<GameObject> inScope = new HashSet<GameObject>();

    /// <summary>
    /// Whether the object is in use.
    /// </summary>
    public bool ActiveSelfInScope(GameObject gameObject)
    {
        return inScope.Contains(gameObject);
    }

    /// <summary>
    /// Marks the object in use or free, and sends it Enable or Disable.
    /// </summary>
    public void SetActiveInScope(GameObject gameObject, bool isActive)
    {
        if (isActive)
        {
            inScope.Add(gameObject);
        }
        else
        {
            inScope.Remove(gameObject);
        }
        gameObject.SendMessage(isActive ? "Enable" : "Disable", SendMessageOptions.DontRequireReceiver);
    }
}
