/*
 * Collects the immediate child game objects that carry a given tag into an array.
 */
using System.Linq;
using UnityEngine;

public static class Finder
{
    public static GameObject[] FindGameObjectsWithTagInChild(GameObject parentGameObject, string tag)
    {
        // Enumerating the transform yields only direct children, so grandchildren are never
        // searched.
        var children =
            from c in parentGameObject.transform.Cast<Transform>()
            where c.gameObject.tag == tag
            select c.gameObject;
        return children.ToArray();
    }
}
