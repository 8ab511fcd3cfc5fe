using System.Diagnostics;

namespace IBM.Data.Tools.Utilities.Common
{
    /// <summary>
    /// Function trace: numbered entry, data and return-code records for the trace facility. The
    /// records go through System.Diagnostics.Trace while the "VsaiDB2Trace" switch is at Info or
    /// above.
    /// </summary>
    public static class VsaiDB2Trace
    {
        private static readonly TraceSwitch traceSwitch = new TraceSwitch("VsaiDB2Trace", "Function trace records");

        /// <summary>
        /// Records entry to the function with the given id.
        /// </summary>
        public static void FncEntry(int functionId)
        {
            Trace.WriteLineIf(traceSwitch.TraceInfo, "FNC " + functionId + " entry");
        }

        /// <summary>
        /// Records data at a probe point of the function with the given id.
        /// </summary>
        public static void FncData(int functionId, int probe, string data)
        {
            Trace.WriteLineIf(traceSwitch.TraceInfo, "FNC " + functionId + " probe " + probe + ": " + data);
        }

        /// <summary>
        /// Records the exit of the function with the given id and its return code.
        /// </summary>
        public static void FncRetcode(int functionId, int returnCode)
        {
            if (returnCode == VSDB2Trace.RetCodeNotAvailable)
                Trace.WriteLineIf(traceSwitch.TraceInfo, "FNC " + functionId + " exit");
            else
                Trace.WriteLineIf(traceSwitch.TraceInfo, "FNC " + functionId + " exit rc=" + returnCode);
        }
    }
}
