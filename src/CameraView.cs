using UnityEngine;

/// <summary>
/// Camera view.
/// </summary>
public class CameraView : MonoBehaviour
{
    /// <summary>
    /// The instance.
    /// </summary>
    public static CameraView Instance;
    /// <summary>
    /// The main camera.
    /// </summary>
    public static Camera mainCamera;
    /// <summary>
    /// The target.
    /// </summary>
    public Transform target;
    /// <summary>
    /// The cam parent.
    /// </summary>
    public GameObject camParent;

    /// <summary>
    /// Awake this instance.
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            // The main camera is cached only by the instance that is kept.
            mainCamera = Camera.main;
        }
    }

    private void Update()
    {
        // Controling Camera y axis movement
        Vector3 targetPos = target.position;
        // Only height is followed; x stays at 0 so the view never drifts sideways.
        targetPos.x = 0f;

        if (!GlobalData.isGameOver)
        {
            // The factor deltaTime/0.2 closes about 8% of the gap per frame at 60 fps, so the
            // follow is smooth; after game over the camera holds still.
            transform.position = Vector3.Lerp(transform.position, targetPos, Time.deltaTime / 0.2f);

        }
    }
}
