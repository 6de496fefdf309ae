/*
 * Moves a pooled obstacle down and toward the camera in hops until it leaves the screen. Enable
 * takes a spawn point from ObstacleController and resets the hop state. A zig-zag obstacle places
 * itself and starts a coroutine in which ob1 and ob2 take turns jumping. UpdateFrame is called
 * from elsewhere: jumping and random-rotation types hop along dir, and an obstacle below the
 * screen is deactivated in the pool. Disable removes it from the controller's list, lowers the
 * active count and stops its coroutines.
 */
using UnityEngine;
using System.Collections;

public class Obstacle : MonoBehaviour {
	public ObstacleType type;
	public Color destroyParticleColor;
	public GameObject ob1;
	public GameObject ob2;
	public float jumpDuration = 1f;
	public float jumpHeight = 1f;
	public Vector3 initObPos1;
	public Vector3 initObPos2;
    public int step;
    public GameObject mesh;
    

    private float jumpTime;
    private Vector3 targetPosition;
	private Vector3 startPosition;
    private Vector3 dir;
    private Quaternion currentRotation;
    private Quaternion targetRotation;

    void Start() {
        // Each hop moves the obstacle down and back by step units. For example, step 2 gives (0,
        // -2, -2).
        this.dir = new Vector3(0, -this.step, -this.step);
	}

    public void Enable()
    {
        startPosition = ObstacleController.Instance.GetSpawnPosition(type != ObstacleType.ZIG_ZAG);
        // Start and target are equal, so the first hop lands on the same spot and only arcs
        // upward.
        targetPosition = startPosition; 
        jumpTime = 0;
        // Equal rotations mean the mesh keeps its rotation during that first hop.
        currentRotation = targetRotation = mesh.transform.localRotation;
        if (type == ObstacleType.ZIG_ZAG)
        {
            transform.position = startPosition;
            ob1.transform.localPosition = initObPos1;
            ob2.transform.localPosition = initObPos2;
            StartCoroutine(MoveZigZag());
        }
    }
    public void Disable()
	{
        if (ObstacleController.Instance!=null)
        {
			ObstacleController.Instance.obstacleList.Remove(this);
			ObstacleController.Instance.UpdateObstacleCount();
			// This check stops the active count from going below zero.
			if (ObstacleController.Instance.currentActiveObstacles > 0)
			{
				ObstacleController.Instance.currentActiveObstacles--;
			}
            this.StopAllCoroutines();

        }
		
	}
	public void UpdateFrame()
    {
         if (ObstacleController.Instance.pool.ActiveSelfInScope(this.gameObject))
        {
            if (this.type == ObstacleType.JUMPING || this.type == ObstacleType.RANDOM_ROTATION)
            {
                this.Jump();
            }
            if (this.IsOutOfScreen())
            {
                ObstacleController.Instance.pool.SetActiveInScope(this.gameObject, false);
            }
        }
    }

    bool IsOutOfScreen()
    {
        // A screen y below zero means the mesh has gone past the bottom edge of the main camera's
        // view.
        return CameraView.mainCamera.WorldToScreenPoint(this.mesh.transform.position).y < 0;
    }
    public void Jump() {
        if (this.jumpTime<1f)
        {
            // jumpTime goes from 0 to 1 over jumpDuration seconds. For example, a duration of 0.5
            // at 60 fps adds about 0.033 each frame.
            this.jumpTime += Time.deltaTime / this.jumpDuration;
            Vector3 v = Vector3.up * Mathf.Sin(Mathf.PI * jumpTime);
            // The sine arc peaks at jumpTime 0.5 and turns negative once jumpTime overshoots 1, so
            // clamping keeps the last frame from dipping below the path.
            v.y = v.y < 0 ? 0 : v.y;
            transform.position = Vector3.Lerp(this.startPosition, this.targetPosition, jumpTime ) + v* jumpHeight;
            mesh.transform.localRotation = Quaternion.Slerp(this.currentRotation, this.targetRotation, jumpTime);
        }
        else
        {
            this.jumpTime = 0;
            // The next hop starts from where the obstacle actually is and aims one dir step past
            // the previous target.
            this.startPosition = transform.position;
            this.targetPosition = this.targetPosition + this.dir;
            this.currentRotation = this.mesh.transform.localRotation;
            if (this.type == ObstacleType.JUMPING)
            {
                   // A jumping obstacle flips its mesh half a turn about x on each hop.
                   this.targetRotation = this.mesh.transform.localRotation * Quaternion.Euler(new Vector3(180f, 0, 0));
            }
            else
            {
                // A random-rotation obstacle picks a new x between -2 and 2, then adds an integer
                // rotation from -180 to 119 degrees on each axis.
                targetPosition.x = Random.Range(-2f, 2f);

                this.targetRotation = this.mesh.transform.localRotation * Quaternion.Euler(new Vector3(Random.Range(-180, 120), Random.Range(-180, 120), Random.Range(-180, 120)));
            }

        }
    }

    /// <summary>
    /// ob1 jumps to ob2's height and depth plus dir, keeping its own x, and the loop waits until it
    /// lands; then ob2 does the same relative to ob1, so the pair leapfrog.
    /// </summary>
    IEnumerator MoveZigZag() {
		while (true) {
            if (ObstacleController.Instance.pool.ActiveSelfInScope(this.gameObject))
            {
                Vector3 startPosition_1 = ob1.transform.localPosition;
                Vector3 targetPosition_1 = ob2.transform.localPosition;
                targetPosition_1.x = startPosition_1.x;
                targetPosition_1 = targetPosition_1 + this.dir;

                yield return StartCoroutine(Actions.JumpTo(ob1.transform, startPosition_1, targetPosition_1, jumpDuration, jumpHeight));
                Vector3 startPosition_2 = ob2.transform.localPosition;
                Vector3 targetPosition_2 = ob1.transform.localPosition;
                targetPosition_2.x = startPosition_2.x;
                targetPosition_2 = targetPosition_2 + this.dir;

                yield return StartCoroutine(Actions.JumpTo(ob2.transform, startPosition_2, targetPosition_2, jumpDuration, jumpHeight));
            } 
			// Without this yield, an inactive obstacle would spin the loop forever within one
			// frame.
			yield return null;
		}
	}
}
