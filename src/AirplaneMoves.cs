/*
 * Moves a spawned airplane along X only, from its first waypoint to its second, at the shared
 * static speed, then destroys it. WayPoints must hold at least two entries before Start runs.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class AirplaneMoves : MonoBehaviour
{
    public static float speed = 100;
    public GameObject Prefab;
    public List<Transform> WayPoints;

    private void Start()
    {
        transform.position = WayPoints[0].transform.position;
        MoveToEndPosition();
    }

    public void MoveToEndPosition()
    {
        var time = Vector3.Distance(WayPoints[0].position, WayPoints[1].position) / AirplaneMoves.speed;
        transform.DOKill();
        transform.DOMoveX(WayPoints[1].transform.position.x, time).OnComplete(()=>Destroy(gameObject));
    }
}
