using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene's references; each way holds four waypoints: spawn, platform, exit and end.
/// </summary>
public class LevelDatas : MonoBehaviour
{
    [Header("Arrows")]
    public GameObject LeftArrow;
    public GameObject RightArrow;
    public Material DefaultColor;
    public Material IsInIntervalColor;
    public Material TooHighColor;
    public Material UnderValueColor;

    [Header("Boxes")]
    public float TransitionDuration = 1f;
    public List<Transform> LeftWay;
    public List<Transform> RightWay;
    public GameObject LeftFreightElevator;
    public GameObject RightFreightElevator;
}
