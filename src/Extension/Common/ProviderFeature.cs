namespace IBM.Data.Tools.Extension.Common
{
    /// <summary>
    /// Features that the IDE asks a provider or a connection about. The provider's and the
    /// connection's feature lists say for each one how far it is supported.
    /// </summary>
    public enum ProviderFeature
    {
        // Provider features
        ConnectionLogText,
        ConnectionChecksServerVersion,
        ObjectTracking,
        SchemaFilter,
        ConnStrExecuteStatementPanel,
        EmbeddedSQLClient,

        // Connection features
        Server,
        Schemas,
        Table,
        View,
        Index,
        Trigger,
        Procedure,
        StoredProcedure,
        ProceduresWithResultsets,
        Functions,
        DBRoutine,
        UDTObjectType,
        Tablespace,
        TablespaceData,
        TablespaceCreate,
        IdentityStartWith,
        WithGrant,
        ColumnRename,
        RunSQLStmt,
        SupportsTypeMethods,
        SupportsCreateModifyTypeMappings
    }
}
