/*
 * Holds the timers made through CreateTimer and, each frame while the game is playing, advances
 * those that are playing by the frame's delta time.
 */
using System.Collections.Generic;
using UnityEngine;

public class TimerManager : Singleton<TimerManager>
{
    [SerializeField] private List<Timer> timers = new();

    private void Update()
    {
        // While the game is not playing, no timer advances, so all timers pause together.
        if(!Singleton<GameManager>.Instance.GameState.IsPlaying) { return; }

        foreach(Timer timer in timers)
        {
            if(timer.IsPlaying)
                timer.TimeElapsed(Time.deltaTime);
        }
    }

    public Timer CreateTimer()
    {
        Timer toReturn = new();
        timers.Add(toReturn);
        return toReturn;
    }
}
