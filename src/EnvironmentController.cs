using UnityEngine;

/// <summary>
/// The look of the stairs; index is the environment in use.
/// </summary>
public class EnvironmentController : MonoBehaviour
{
    public static EnvironmentController Instance;

    public EnvironmentData[] environments;
    public int index;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }
}

[System.Serializable]
public class EnvironmentData
{
    public Mesh stairMesh;
}
