/*
 * Starts a session timer once the game has started and the session is time-limited, then quits the
 * application when that timer finishes; Run only checks this when called, so it has to be called
 * repeatedly.
 */
using UnityEngine;

public class SessionTimeLimitedManager
{
    [SerializeField] private Timer timer;
    [SerializeField] private bool alreadyPlayedOnce;
    public Timer Timer { get => timer; }
    public bool AlreadyPlayedOnce { get => alreadyPlayedOnce; }

    public SessionTimeLimitedManager()
    {
        // Registered with TimerManager, which advances it only while the game is playing.
        timer = Singleton<TimerManager>.Instance.CreateTimer();
        alreadyPlayedOnce = false;
    }
    public void Reset()
    {
        timer.Reset();
        alreadyPlayedOnce = false;
    }
    public void Run()
    {
        // The timer's HasStartedOnce check stops later calls from restarting it.
        if (Singleton<GameManager>.Instance.GameState.HasStartedOnce && !timer.HasStartedOnce && Singleton<Variables>.Instance.SessionTimeLimited)
        {
            timer.Start(Singleton<Variables>.Instance.SessionTime, true);
        }

        if (timer.IsFinished && Singleton<Variables>.Instance.SessionTimeLimited)
        {
            Debug.Log("QUIT");
            Application.Quit();
        }
    }
}
