namespace Enterprise.Common.Mailing
{
    /// <summary>
    /// An Internet header of a message.
    /// </summary>
    public sealed class MessageHeader
    {
        public MessageHeader(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public string Value { get; }
    }
}
