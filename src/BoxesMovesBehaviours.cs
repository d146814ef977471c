/*
 * Animates one box through its path. It scales in on Start, rides toward WayPoints[1] while
 * MoveToPlatform runs, and returns to its original parent on CancelWayToPlatform.
 * MoveToEndPosition carries it on to WayPoints[2] and WayPoints[3], after which it is destroyed. A
 * single coroutine handle prevents overlapping trips to the platform.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoxesMovesBehaviours : MonoBehaviour
{
    public List<Transform> WayPoints;
    private Coroutine MoveToPlatform_CoroutineObject;
    private Transform freightElevatorParent;

    public void Awake()
    {
        // Captured before any reparenting, so later calls can return the box to the parent it was
        // spawned under.
        this.freightElevatorParent = this.transform.parent;
    }

    void Start()
    {
        transform.localScale = Vector3.zero;
        transform.DOScale(Vector3.one, Singleton<LevelDatas>.Instance.TransitionDuration);
    }

    public void MoveToPlatform()
    {
        // Calls are ignored while a trip is pending or running. The handle clears only when the
        // tween completes or the trip is cancelled.
        if (this.MoveToPlatform_CoroutineObject == null)
        {
            this.MoveToPlatform_CoroutineObject = StartCoroutine(MoveToPlatform_Coroutine());
        }
    }

    public IEnumerator MoveToPlatform_Coroutine()
    {
        this.transform.DOKill();
        this.transform.SetParent(this.freightElevatorParent);
        yield return new WaitForSeconds(Singleton<LevelDatas>.Instance.TransitionDuration);
        this.transform.SetParent(this.WayPoints[1]);
        // The linear move over HoldTime makes arrival coincide with the hold time. The OnUpdate
        // clamp keeps the box from dropping below the elevator's height.
        this.transform.DOMoveX(this.WayPoints[1].position.x, Singleton<Variables>.Instance.HoldTime).SetEase(Ease.Linear)
            .OnUpdate(() =>
            {
                Vector3 p = this.transform.position;
                p.y = Mathf.Max(this.freightElevatorParent.position.y, p.y);
                this.transform.position = p;
            })
            .OnComplete(() =>
            {
                this.MoveToPlatform_CoroutineObject = null;
            });
    }

    public void CancelWayToPlatform()
    {
        if (this.MoveToPlatform_CoroutineObject != null)
        {
            StopCoroutine(this.MoveToPlatform_CoroutineObject);
            this.MoveToPlatform_CoroutineObject = null;
        }
        this.transform.SetParent(this.freightElevatorParent);
        this.transform.DOKill();
        // Slides back to the elevator's origin in 0.2 seconds.
        this.transform.DOLocalMove(Vector3.zero, 0.2f);
    }

    public void MoveToEndPosition()
    {
        // Speed is set so the X leg to WayPoints[1] would take HoldTime. For example, a 4-unit gap
        // with HoldTime 2 gives 2 units per second, so a 6-unit second leg takes 3 seconds.
        var speed = Mathf.Abs(WayPoints[1].position.x - WayPoints[0].position.x) / Singleton<Variables>.Instance.HoldTime;
        var timeFrom1To2 = Vector3.Distance(WayPoints[1].position, WayPoints[2].position) / speed;
        var timeFrom2To3 = Vector3.Distance(WayPoints[2].position, WayPoints[3].position) / speed;


        transform.SetParent(WayPoints[1], true);
        transform.DOKill();
        transform.DOMoveX(WayPoints[2].position.x, timeFrom1To2).SetEase(Ease.Linear)
            .OnUpdate(() =>
            {
                // Pins local height to zero relative to WayPoints[1] while moving along X.
                Vector3 p = this.transform.localPosition;
                p.y = 0f;
                this.transform.localPosition = p;
            })           
            .OnComplete(() =>
            {
                transform.DOMoveZ(WayPoints[3].position.z, timeFrom2To3).SetEase(Ease.Linear)
                .OnComplete(()=>Destroy(gameObject));
            });
    }
}
