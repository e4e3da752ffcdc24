using System.Reflection;

namespace GZEXP.Tests
{
    /// <summary>
    /// Reaches a form's controls and handlers as the designer wired them.
    /// </summary>
    public static class Probe
    {
        private const BindingFlags Members = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, Members).GetValue(owner);
        }

        /// <summary>
        /// Runs the named handler with null arguments, as a click with no event data does.
        /// </summary>
        public static object Call(object owner, string name, params object[] args)
        {
            MethodInfo method = owner.GetType().GetMethod(name, Members);
            return method.Invoke(owner, args.Length == 0 ? new object[method.GetParameters().Length] : args);
        }
    }
}
