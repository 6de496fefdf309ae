using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Brings obstacles from its pool into the run and moves them each frame.
/// </summary>
public class ObstacleController : MonoBehaviour
{
    public static ObstacleController Instance;

    public Pool pool;
    public List<Obstacle> obstacleList = new List<Obstacle>();
    public int currentActiveObstacles;
    /// <summary>
    /// Obstacles in play at once.
    /// </summary>
    public int maxObstacles = 3;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    private void Update()
    {
        if (!GlobalData.isInGamePlay || GlobalData.isGameOver)
        {
            return;
        }
        foreach (GameObject obstacle in pool.objects)
        {
            if (currentActiveObstacles < maxObstacles && !pool.ActiveSelfInScope(obstacle))
            {
                pool.SetActiveInScope(obstacle, true);
                obstacleList.Add(obstacle.GetComponent<Obstacle>());
                currentActiveObstacles++;
            }
        }
        foreach (Obstacle obstacle in obstacleList.ToArray())
        {
            obstacle.UpdateFrame();
        }
    }

    /// <summary>
    /// A point on the stairs just above the camera's view; hopping obstacles get a random lane.
    /// </summary>
    public Vector3 GetSpawnPosition(bool isJumping)
    {
        float height = CameraView.mainCamera.transform.position.y + CameraView.mainCamera.orthographicSize + 1f;
        return new Vector3(isJumping ? Random.Range(-2, 2) : 0, height, height);
    }

    /// <summary>
    /// One more obstacle at once for every 25 points, up to the pool's size.
    /// </summary>
    public void UpdateObstacleCount()
    {
        maxObstacles = Mathf.Min(3 + ScoreManager.score / 25, pool.objects.Count);
    }
}
