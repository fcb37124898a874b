namespace Enterprise.Common
{
    /// <summary>
    /// String checks used as extension methods.
    /// </summary>
    public static class StringExtensions
    {
        public static bool IsNotBlank(this string value) => !string.IsNullOrWhiteSpace(value);
    }
}
