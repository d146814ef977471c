/*
 * An asset created from the StaticVR/Data menu holding the feet-pressure weight range, 20 to 500
 * by default, and a step.
 */
using UnityEngine;
using QlmLicenseLib;

[CreateAssetMenu(fileName = "New StaticVR Data", menuName = "StaticVR/Data", order = 1)]
public class StaticVRData : ScriptableObject
{
    [Header("Feet Pressure Detection")]
    public float MinWeight = 20f;

    public float MaxWeight = 500f;

    public float Step = 0.005f;
}
