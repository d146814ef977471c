namespace States
{
    /// <summary>
    /// Set by the scene's start and pause buttons.
    /// </summary>
    public class GameState
    {
        public bool IsPlaying { get; private set; }
        public bool HasStartedOnce { get; private set; }

        public void Play()
        {
            IsPlaying = true;
            HasStartedOnce = true;
        }

        public void Pause()
        {
            IsPlaying = false;
        }
    }
}
