namespace Shared.Utils
{
    /// <summary>
    /// Base class of the events that Events registers, casts and dispatches by runtime type.
    /// </summary>
    public class GameEvent
    {
    }
}
