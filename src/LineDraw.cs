/*
 * Stretches a two-point line between two transforms every frame. Enable and Disable only show or
 * hide the renderer.
 */
using UnityEngine;

public class LineDraw : MonoBehaviour
{
    public Transform transform1;
    public Transform transform2;
    public LineRenderer lineRenderer;

    public void Enable()
    {
        lineRenderer.enabled = true;
    }
    public void Disable()
    {
        lineRenderer.enabled = false;
    }
    void Update()
    {
        // Skips the update while the pool marks this object inactive or the line is hidden, so the
        // old endpoints stay in place.
        if (ObstacleController.Instance.pool.ActiveSelfInScope(this.gameObject) && this.lineRenderer.enabled)
        {
            this.lineRenderer.SetPosition(0, this.transform1.position);
            this.lineRenderer.SetPosition(1, this.transform2.position);
        }
  
    }
}
