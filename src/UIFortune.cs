using System;
using System.Collections;
using UnityEngine;
using com.ralvetro.services.Analytics;

/// <summary>
/// The fortune wheel: each spin gives the rubies of the amount it lands on.
/// </summary>
public class UIFortune : MonoBehaviour
{
    public static UIFortune Instance;

    public Transform wheel;
    public int[] amounts = { 5, 10, 15, 20, 25, 30, 40, 50 };
    public float spinDuration = 2f;

    private bool isSpinning;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    /// <summary>
    /// Spins the wheel and calls back with the amount won; ignored while the wheel spins.
    /// </summary>
    public void Rotate(Action<int> wonAmount)
    {
        if (!isSpinning)
        {
            StartCoroutine(Spinning(wonAmount));
        }
    }

    private IEnumerator Spinning(Action<int> wonAmount)
    {
        isSpinning = true;
        int index = UnityEngine.Random.Range(0, amounts.Length);
        // Three whole turns, then on to the won amount's slice.
        float angle = 3 * 360f + index * 360f / amounts.Length;
        for (float t = 0f; t < 1; t += Time.deltaTime / spinDuration)
        {
            wheel.localRotation = Quaternion.Euler(0, 0, -Mathf.Lerp(0, angle, t));
            yield return null;
        }
        wheel.localRotation = Quaternion.Euler(0, 0, -angle);
        Store.Give("vc", amounts[index]);
        AnalyticsService.ReportFortuneWheelWon(amounts[index]);
        isSpinning = false;
        wonAmount(amounts[index]);
    }
}
