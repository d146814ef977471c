/*
 * Keeps one box per side in step with the player's active foot. On the first Update a box spawns
 * on the current side. Once the game has started, a change of foot sends the old side's box to its
 * end position and spawns one on the new side if missing. While playing, the idle side is
 * restocked once its freight elevator is down, and the active box advances while the pressure
 * checks pass and is cancelled otherwise. When not playing, the active box is cancelled.
 */
using DG.Tweening;
using System.Collections.Generic;
using System.Runtime.Remoting;
using UnityEngine;

public class BoxesMovesManager : MonoBehaviour
{
    private BoxesMovesBehaviours leftFreightElevatorObject;
    private BoxesMovesBehaviours rightFreightElevatorObject;
    [SerializeField] private GameObject objectPrefab;
    private FootDirection oldFootDirection;
    private bool isInstanciated;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Runs once, even before the game has started, and seeds oldFootDirection from the current
        // foot.
        if (!this.isInstanciated)
        {
            oldFootDirection = Singleton<GameManager>.Instance.FootDirection.CurrentFootDirection;
            if(Singleton<GameManager>.Instance.FootDirection.CurrentFootDirection == FootDirection.LEFT)
            {
                this.SpawnLeftFreightElevatorObject();
            }
            else
            {
                this.SpawnRightFreightElevatorObject();
            }
            this.isInstanciated = true;
        }


        
        // Until the game has first started, only that initial box exists.
        if (!Singleton<GameManager>.Instance.GameState.HasStartedOnce)
        {
            return;
        }
        
        if (oldFootDirection != Singleton<GameManager>.Instance.FootDirection.CurrentFootDirection)
        {
            
            if (oldFootDirection == FootDirection.LEFT)
            {
                // The outgoing box finishes its path and destroys itself. Clearing its reference
                // stops this manager from driving it again.
                this.leftFreightElevatorObject.MoveToEndPosition();
                this.leftFreightElevatorObject = null;
                // The null check avoids a second box if the idle-side restock already created one.
                if (this.rightFreightElevatorObject == null)
                {
                    this.SpawnRightFreightElevatorObject();
                }
            }
            else
            {
                this.rightFreightElevatorObject.MoveToEndPosition();
                this.rightFreightElevatorObject = null;
                if (this.leftFreightElevatorObject == null)
                {
                    this.SpawnLeftFreightElevatorObject();
                }
            }

            oldFootDirection = Singleton<GameManager>.Instance.FootDirection.CurrentFootDirection;
            
        }

        if(Singleton<GameManager>.Instance.GameState.IsPlaying)
        {
            if(Singleton<GameManager>.Instance.FootDirection.CurrentFootDirection == FootDirection.LEFT)
            {
                // An elevator below y 0.01 counts as lowered, and only then is the idle side given
                // a box.
                if (Singleton<LevelDatas>.Instance.RightFreightElevator.transform.position.y< 0.01f)
                {
                    if (this.rightFreightElevatorObject == null)
                    {
                        this.SpawnRightFreightElevatorObject();
                    }
                }

                // Both checks must pass. Otherwise CancelWayToPlatform is called every frame,
                // killing tweens and restarting the short return move.
                if (Singleton<GameManager>.Instance.FeetPressure.CurrentLeftPressureIsInConfidenceInterval() 
                    && Singleton<GameManager>.Instance.FeetPressure.IsInMinMaxWeightInterval())
                {
                    // Repeated calls are harmless because MoveToPlatform ignores them while a trip
                    // is active.
                    this.leftFreightElevatorObject.MoveToPlatform();
                }
                else
                {
                    this.leftFreightElevatorObject.CancelWayToPlatform();
                }
            }
            else
            {
                if (Singleton<LevelDatas>.Instance.LeftFreightElevator.transform.position.y < 0.01f)
                {
                    if (this.leftFreightElevatorObject == null)
                    {
                        this.SpawnLeftFreightElevatorObject();
                    }
                }

                if (Singleton<GameManager>.Instance.FeetPressure.CurrentRightPressureIsInConfidenceInterval()
                    && Singleton<GameManager>.Instance.FeetPressure.IsInMinMaxWeightInterval())
                {
                    this.rightFreightElevatorObject.MoveToPlatform();
                }
                else
                {
                    this.rightFreightElevatorObject.CancelWayToPlatform();
                }
            }
        }
        else
        {
            // When not playing, the active side's box is pulled back to its elevator.
            if (Singleton<GameManager>.Instance.FootDirection.CurrentFootDirection == FootDirection.LEFT)
            {
                this.leftFreightElevatorObject.CancelWayToPlatform();
            }
            else
            {
                this.rightFreightElevatorObject.CancelWayToPlatform();
            }
        }
    }


    private void SpawnLeftFreightElevatorObject()
    {
        SpawnFreightElevatorObject(ref this.leftFreightElevatorObject, Singleton<LevelDatas>.Instance.LeftWay);
    }

    private void SpawnRightFreightElevatorObject()
    {
        SpawnFreightElevatorObject(ref this.rightFreightElevatorObject, Singleton<LevelDatas>.Instance.RightWay);
    }

    /// <summary>
    /// ref lets one helper fill whichever side's field is passed. The box is parented to
    /// wayPoints[0] and centred there, and that parent is the one BoxesMovesBehaviours records in
    /// Awake.
    /// </summary>
    private void SpawnFreightElevatorObject(ref BoxesMovesBehaviours recorder, List<Transform> wayPoints)
    {
        recorder = Instantiate(this.objectPrefab, wayPoints[0]).GetComponent<BoxesMovesBehaviours>();
        recorder.transform.localPosition = Vector3.zero;
        recorder.WayPoints = wayPoints;
    }
}
