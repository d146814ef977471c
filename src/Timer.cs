/*
 * Tracks one countdown: Start sets its length and clears the elapsed time, TimeElapsed adds frame
 * time and stops playing once finished, and Reset returns it to never started.
 */
using System;
using UnityEngine;

/// <summary>
/// Counts the time that TimerManager hands it; it stops playing once the duration is reached.
/// </summary>
[Serializable]
public class Timer
{
    [SerializeField] private float duration;
    [SerializeField] private float elapsed;
    [SerializeField] private bool isPlaying;
    [SerializeField] private bool hasStartedOnce;

    public bool IsPlaying { get => isPlaying; }
    public bool HasStartedOnce { get => hasStartedOnce; }
    /// <summary>
    /// Requiring a start keeps a new or reset timer with duration 0 from counting as finished.
    /// </summary>
    public bool IsFinished { get => hasStartedOnce && elapsed >= duration; }

    public void Start(float duration, bool isPlaying)
    {
        this.duration = duration;
        this.elapsed = 0;
        this.isPlaying = isPlaying;
        this.hasStartedOnce = true;
    }

    public void TimeElapsed(float deltaTime)
    {
        elapsed += deltaTime;
        if (IsFinished)
        {
            isPlaying = false;
        }
    }

    public void Reset()
    {
        elapsed = 0;
        isPlaying = false;
        hasStartedOnce = false;
    }
}
