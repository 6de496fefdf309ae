using System.Collections;
using UnityEngine;

/// <summary>
/// User interface button set toggler.
/// </summary>
public class UIButtonSetToggler : MonoBehaviour
{
    /// <summary>
    /// The set1.
    /// </summary>
    public GameObject set1, set2;
    /// <summary>
    /// The is toggling.
    /// </summary>
    private bool isToggling;

    /// <summary>
    /// The hidden position.
    /// </summary>
    private Vector3 hiddenPosition = new Vector3(0, -200, 0);
    /// <summary>
    /// The shown position.
    /// </summary>
    private Vector3 shownPosition = Vector3.zero;  

    /// <summary>
    /// Toggles the button.
    /// </summary>
    public void ToggleButton()
    {
        // The flag blocks a second toggle until both moves finish, so the sets never slide against
        // each other.
        if (!isToggling) {
           StartCoroutine(TogglingButtons());
        }
    }

    /// <summary>
    /// Move the specified g, position and duration.
    /// </summary>
    /// <param name="g">The game object to move.</param>
    /// <param name="position">Position.</param>
    /// <param name="duration">Duration.</param>
    private IEnumerator Move(GameObject g, Vector3 position, float duration)
    {
        Vector3 currentPos = g.transform.localPosition;
        float t = 0;
        while(t < 1)
        {
            // t climbs by frame time over duration, so a 0.2 s move takes about 12 frames at 60
            // fps; the last step can overshoot 1, and Lerp clamps it to the target.
            t += Time.deltaTime / duration;
            g.transform.localPosition = Vector3.Lerp(currentPos, position, t);
            yield return null;
        }
    }

    /// <summary>
    /// Togglings the buttons.
    /// </summary>
    private IEnumerator TogglingButtons()
    {

        isToggling = true;
        if (set1.activeSelf)
        {
            // The incoming set is placed at the hidden position before activation, so it slides up
            // rather than popping in at the shown position.
            set2.transform.localPosition = hiddenPosition;
            set2.SetActive(true);

            // Both moves run at the same time; only the incoming one is awaited, and the outgoing
            // set is deactivated once it finishes.
            StartCoroutine(Move(set1, hiddenPosition, 0.2f));
            yield return StartCoroutine(Move(set2, shownPosition, 0.2f));
            set1.SetActive(false);
        }
        else
        {
            set1.transform.localPosition = hiddenPosition;
            set1.SetActive(true);
            StartCoroutine(Move(set2, hiddenPosition, 0.2f));
            yield return StartCoroutine(Move(set1, shownPosition, 0.2f));
            set2.SetActive(false);
        }
        isToggling = false;
        yield return null;
    }
}
