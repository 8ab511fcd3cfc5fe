using System.Data.Common;
using IBM.Data.Tools.Provider.DB2.Informix2;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.Informix
{
    /// <summary>
    /// VS1170 connection implementation for Informix. 
    /// Procedure provider needs to be changed because the API used to 
    /// get information on bufferpools and tablespaces are different for Informix.
    /// </summary>
    public class VSConnectionIfx1170 : VSConnectionIfx
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public VSConnectionIfx1170()
        {
        }

        #region Initialization methods
        /// <summary>
        /// Initializes this connection
        /// </summary>
        /// <param name="vsProvider"></param>
        /// <param name="dbConnection"></param> 
        public override void
        InitializeConnection(VSProvider vsProvider, DbConnection dbConnection)
        {
#if TRACE
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.IBMDB2).TraceInfo);
#endif 
            VsaiDB2Trace.FncEntry((int)VSDB2FuncTrace.VSDB2TraceVSConnIfx1170InitializeConnection);

            base.InitializeConnection(vsProvider, dbConnection);

            // here we are using 1170 specific procedure provider
            procFolderProvider =
                new ProcedureIfx1170(this);

            VsaiDB2Trace.FncRetcode((int)VSDB2FuncTrace.VSDB2TraceVSConnIfx1170InitializeConnection, VSDB2Trace.RetCodeNotAvailable);

#if TRACE
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.IBMDB2).TraceInfo);
#endif 

        }

        /// <summary>
        /// Initializes the feature list
        /// </summary>
        protected override void
        InitializeFeatureList()
        {
#if TRACE
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DB2).TraceInfo);
#endif
            VsaiDB2Trace.FncEntry((int)VSDB2FuncTrace.VSDB2TraceVSConnIfx1170InitializeFeatureList);

            base.InitializeFeatureList();

            VsaiDB2Trace.FncRetcode((int)VSDB2FuncTrace.VSDB2TraceVSConnIfx1170InitializeFeatureList, VSDB2Trace.RetCodeNotAvailable);
#if TRACE
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DB2).TraceInfo);
#endif
        }

        /// <summary>
        /// Signs up for the optional feature list.
        /// </summary>
        public override void SignUpFeatureList()
        {
            // Adding the base feature list.
            base.SignUpFeatureList();

            // Override supported phase 4.0 to Not supported
            base.ListOfFeatures.SetFeature(ProviderFeature.SupportsTypeMethods, SupportEnum.NotSupported);
            base.ListOfFeatures.SetFeature(ProviderFeature.SupportsCreateModifyTypeMappings, SupportEnum.NotSupported);
        }

        /// <summary>
        /// (1170 only) builds an instance of debugger command builder
        /// for the connection.
        /// </summary>
        /// <returns></returns>
        public override DebuggerCommandBuilder GetDebuggerCommandBuilder()
        {
            return (new DB2UnifiedDebuggerCommandBuilder(this));
        }


        #endregion
    }
}
