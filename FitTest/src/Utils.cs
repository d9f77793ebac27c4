using System.Linq;
using System.Reflection;

namespace FitTest
{
    /// <summary>
    /// Helpers shared by the record classes.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// True when every public instance property of T holds equal values (object.Equals) in
        /// both objects.
        /// </summary>
        public static bool PublicInstancePropertiesEqual<T>(T self, T to) where T : class
        {
            return typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .All(p => object.Equals(p.GetValue(self), p.GetValue(to)));
        }
    }
}
