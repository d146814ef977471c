/*
 * Turns the two plate weights into each foot's share of their sum and compares that share with the
 * foot's target from Variables, allowing half of ConfidenceInterval on either side. It also checks
 * the summed weight against the range in StaticVRData. Targets and tolerance are read from
 * Singleton<Variables> on each call.
 */
using UnityEngine;

/// <summary>
/// Reads the two pressure plates; a foot's pressure is its share of the total weight, 0 where
/// nobody stands on the plates.
/// </summary>
public class FeetPressure
{
    private readonly StaticVRData staticVRData;

    public FeetPressure(StaticVRData staticVRData)
    {
        this.staticVRData = staticVRData;
    }

    private float TotalWeight => PressurePlates.LeftWeight + PressurePlates.RightWeight;
    /// <summary>
    /// With 60 kg left and 40 kg right, the left share is 0.6. Against a target of 0.7 and an
    /// interval of 0.1, that is 0.1 off, outside the ±0.05 band; it would count as too high only
    /// above 0.75.
    /// </summary>
    public float CurrentLeftFootPressure => TotalWeight > 0 ? PressurePlates.LeftWeight / TotalWeight : 0;
    public float CurrentRightFootPressure => TotalWeight > 0 ? PressurePlates.RightWeight / TotalWeight : 0;

    public bool CurrentLeftPressureIsInConfidenceInterval()
    {
        return IsInConfidenceInterval(CurrentLeftFootPressure, Singleton<Variables>.Instance.MaxLeftFootPressure);
    }

    public bool CurrentRightPressureIsInConfidenceInterval()
    {
        return IsInConfidenceInterval(CurrentRightFootPressure, Singleton<Variables>.Instance.MaxRightFootPressure);
    }

    public bool TooHighPressureCurrentLeftFootDetectionWithConfidenceInterval()
    {
        return CurrentLeftFootPressure > Singleton<Variables>.Instance.MaxLeftFootPressure + Singleton<Variables>.Instance.ConfidenceInterval / 2;
    }

    public bool TooHighPressureCurrentRightFootDetectionWithConfidenceInterval()
    {
        return CurrentRightFootPressure > Singleton<Variables>.Instance.MaxRightFootPressure + Singleton<Variables>.Instance.ConfidenceInterval / 2;
    }

    public bool IsInMinMaxWeightInterval()
    {
        return TotalWeight >= staticVRData.MinWeight && TotalWeight <= staticVRData.MaxWeight;
    }

    private static bool IsInConfidenceInterval(float pressure, float maxPressure)
    {
        return Mathf.Abs(pressure - maxPressure) <= Singleton<Variables>.Instance.ConfidenceInterval / 2;
    }
}
