public enum FootDirection
{
    LEFT,
    RIGHT
}

/// <summary>
/// The active foot: LEFT at the start, switched on each successful hold.
/// </summary>
public class FootDirectionManager
{
    public FootDirection CurrentFootDirection { get; private set; } = FootDirection.LEFT;

    public void Switch()
    {
        CurrentFootDirection = CurrentFootDirection == FootDirection.LEFT ? FootDirection.RIGHT : FootDirection.LEFT;
    }
}
