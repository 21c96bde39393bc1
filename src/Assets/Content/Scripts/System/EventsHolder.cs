using Assets.Content.Scripts.System.ServerProvider;

namespace Assets.Content.Scripts.System
{
    /// <summary>
    /// Events shared across the program.
    /// </summary>
    public class EventsHolder : Singleton<EventsHolder>
    {
        public global::System.Action<ServerDataUpdateStatus> UpdateServerDataEvent;
    }
}
