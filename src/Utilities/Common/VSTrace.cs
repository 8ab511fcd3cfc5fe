using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace IBM.Data.Tools.Utilities.Common
{
    /// <summary>
    /// Component trace: one TraceSwitch per VSComponent (named after the component, so its level
    /// can also come from the application's configuration), and entry, exit and message lines
    /// written through System.Diagnostics.Trace when the caller's condition holds.
    /// </summary>
    public static class VSTrace
    {
        private static readonly Dictionary<VSComponent, TraceSwitch> switches = new Dictionary<VSComponent, TraceSwitch>();

        /// <summary>
        /// Sets the trace level of a component.
        /// </summary>
        public static void SetTraceLevel(VSComponent component, TraceLevel level)
        {
            GetTraceSwitch(component).Level = level;
        }

        /// <summary>
        /// The trace switch of a component, created on first use.
        /// </summary>
        public static TraceSwitch GetTraceSwitch(VSComponent component)
        {
            lock (switches)
            {
                TraceSwitch traceSwitch;
                if (!switches.TryGetValue(component, out traceSwitch))
                {
                    traceSwitch = new TraceSwitch(component.ToString(), "Trace level of " + component);
                    switches.Add(component, traceSwitch);
                }
                return traceSwitch;
            }
        }

        /// <summary>
        /// Writes an entry line naming the calling method when condition is true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void EnterIf(bool condition)
        {
            if (condition)
                Trace.WriteLine("Enter " + Caller());
        }

        /// <summary>
        /// Writes an exit line naming the calling method when condition is true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ExitIf(bool condition)
        {
            if (condition)
                Trace.WriteLine("Exit " + Caller());
        }

        /// <summary>
        /// Writes a message line when condition is true.
        /// </summary>
        public static void WriteLineIf(bool condition, string message)
        {
            Trace.WriteLineIf(condition, message);
        }

        // Frame 0 is this method, 1 EnterIf or ExitIf, 2 their caller.
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string Caller()
        {
            MethodBase method = new StackFrame(2).GetMethod();
            return method == null ? "?" : method.DeclaringType.FullName + "." + method.Name;
        }
    }
}
