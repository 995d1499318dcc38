public partial class EventsManager
{
    /// <summary>
    /// Marker for event payloads; events without a payload pass null.
    /// </summary>
    public interface IEventArg
    {
    }
}
