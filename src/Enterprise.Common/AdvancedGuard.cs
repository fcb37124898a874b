using System.Reflection;

namespace Enterprise.Common
{
    /// <summary>
    /// Checks every property of an anonymous object, so that the failure names the value.
    /// </summary>
    public static class AdvancedGuard
    {
        public static void CheckValuesNotNull(object values)
        {
            foreach (PropertyInfo property in values.GetType().GetProperties())
            {
                Guard.CheckNotNull(property.GetValue(values), property.Name);
            }
        }
    }
}
