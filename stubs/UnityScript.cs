// Stand-in for the engine's script runtimes (not the engine): the Boo helpers the scripts call,
// and the UI Text component.
using System;
using System.Globalization;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        // UnityScript's "+" with a string: joins the two values as text.
        public static string op_Addition(object lhs, object rhs) =>
            Convert.ToString(lhs, CultureInfo.InvariantCulture) + Convert.ToString(rhs, CultureInfo.InvariantCulture);

        public static object Coerce(object value, Type toType)
        {
            if (value == null || toType.IsInstanceOfType(value)) return value;
            if (toType == typeof(string)) return Convert.ToString(value, CultureInfo.InvariantCulture);
            return Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }
}
