using States;
using UnityEngine;

/// <summary>
/// Holds the session's state and counts how long the active foot stays in its band with the total
/// weight in range.
/// </summary>
public class GameManager : Singleton<GameManager>
{
    [SerializeField] private StaticVRData staticVRData;
    private float holdDuration;

    public GameState GameState { get; private set; }
    public FootDirectionManager FootDirection { get; private set; }
    public FeetPressure FeetPressure { get; private set; }
    public SessionTimeLimitedManager SessionTime { get; private set; }

    private void Awake()
    {
        GameState = new GameState();
        FootDirection = new FootDirectionManager();
        FeetPressure = new FeetPressure(staticVRData);
        SessionTime = new SessionTimeLimitedManager();
    }

    private void Update()
    {
        SessionTime.Run();
        if (!GameState.IsPlaying)
        {
            holdDuration = 0;
            return;
        }
        Singleton<Variables>.Instance.SessionElapsedTime += Time.deltaTime;

        bool isInInterval = FootDirection.CurrentFootDirection == global::FootDirection.LEFT
            ? FeetPressure.CurrentLeftPressureIsInConfidenceInterval()
            : FeetPressure.CurrentRightPressureIsInConfidenceInterval();
        // A break starts the count again.
        holdDuration = isInInterval && FeetPressure.IsInMinMaxWeightInterval() ? holdDuration + Time.deltaTime : 0;

        // The box waits one transition, then slides for HoldTime, and arrives as the hold succeeds.
        if (holdDuration >= Singleton<LevelDatas>.Instance.TransitionDuration + Singleton<Variables>.Instance.HoldTime)
        {
            holdDuration = 0;
            Singleton<Variables>.Instance.HoldTimeSucceeded++;
            Singleton<Variables>.Instance.Reward++;
            FootDirection.Switch();
        }
    }
}
