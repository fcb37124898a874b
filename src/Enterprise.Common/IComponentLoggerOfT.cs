namespace Enterprise.Common.Logging
{
    /// <summary>
    /// A component log whose entries also carry the component's own event type.
    /// </summary>
    public interface IComponentLogger<TEventType> : IComponentLogger
    {
        void Write(string message, TEventType eventType);
    }
}
