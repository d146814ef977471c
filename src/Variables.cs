using UnityEngine;

/// <summary>
/// The session's settings and counters; pressures are the active foot's target share of the total
/// weight, from 0 to 1.
/// </summary>
public class Variables : MonoBehaviour
{
    [Header("Session")]
    public bool SessionTimeLimited = false;
    public float SessionTime = 300f;
    public float HoldTime = 2f;
    public float ConfidenceInterval = 0.1f;
    public float MaxLeftFootPressure = 0.7f;
    public float MaxRightFootPressure = 0.7f;
    public float AmbientVolume = 0.5f;
    public float SfxVolume = 1f;
    public float Goal = 5f;

    [Header("Counters")]
    public int HoldTimeSucceeded;
    public float Reward;
    public float SessionElapsedTime;
}
