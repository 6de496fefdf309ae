using UnityEngine;

/// <summary>
/// Predefined values, shared so that no frame allocates them.
/// </summary>
public static class PV
{
    public static Vector3 UP = Vector3.up;
    public static Vector3 V_0_0_0 = Vector3.zero;
    public static Vector3 V_1_1_1 = Vector3.one;
    public static Vector3 V_1P3_1P3_1P3 = new Vector3(1.3f, 1.3f, 1.3f);
    public static WaitForSeconds W_P2 = new WaitForSeconds(0.2f);
}
