/*
 * A component holding one version string, set by the example scene.
 */
using UnityEngine;

public class SoftwareInformations : MonoBehaviour
{
    public string softwareVersion;
}
