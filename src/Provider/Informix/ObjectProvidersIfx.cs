using IBM.Data.Tools.Provider.Common;

// The Informix providers of the object kinds that the connection sets up but asks nothing more
// of: each keeps the connection and takes the common behaviour of VSObjectProvider.
namespace IBM.Data.Tools.Provider.Informix
{
    /// <summary>Informix provider for tables.</summary>
    public class TableIfx : VSObjectProvider
    {
        public TableIfx(VSConnection vsConnection) : base(vsConnection)
        {
        }
    }

    /// <summary>Informix provider for views.</summary>
    public class ViewIfx : VSObjectProvider
    {
        public ViewIfx(VSConnection vsConnection) : base(vsConnection)
        {
        }
    }

    /// <summary>Informix provider for primary keys.</summary>
    public class PrimaryKeyIfx : VSObjectProvider
    {
        public PrimaryKeyIfx(VSConnection vsConnection) : base(vsConnection)
        {
        }
    }

    /// <summary>Informix provider for unique keys.</summary>
    public class UniqueKeyIfx : VSObjectProvider
    {
        public UniqueKeyIfx(VSConnection vsConnection) : base(vsConnection)
        {
        }
    }

    /// <summary>Informix provider for foreign keys.</summary>
    public class ForeignKeyIfx : VSObjectProvider
    {
        public ForeignKeyIfx(VSConnection vsConnection) : base(vsConnection)
        {
        }
    }

    /// <summary>Informix provider for constraints.</summary>
    public class VSConstraintIfx : VSObjectProvider
    {
        public VSConstraintIfx(VSConnection vsConnection) : base(vsConnection)
        {
        }
    }

    /// <summary>Informix provider for triggers.</summary>
    public class TriggerIfx : VSObjectProvider
    {
        public TriggerIfx(VSConnection vsConnection) : base(vsConnection)
        {
        }
    }

    /// <summary>Informix provider for schemas.</summary>
    public class SchemaIfx : VSObjectProvider
    {
        public SchemaIfx(VSConnection vsConnection) : base(vsConnection)
        {
        }
    }

    /// <summary>Informix provider for tablespaces.</summary>
    public class TablespaceIfx : VSObjectProvider
    {
        public TablespaceIfx(VSConnection vsConnection) : base(vsConnection)
        {
        }
    }

    /// <summary>Informix provider for user privileges.</summary>
    public class PrivilegeUserIfx : VSObjectProvider
    {
        public PrivilegeUserIfx(VSConnection vsConnection) : base(vsConnection)
        {
        }
    }

    /// <summary>Informix provider for group privileges.</summary>
    public class PrivilegeGroupIfx : VSObjectProvider
    {
        public PrivilegeGroupIfx(VSConnection vsConnection) : base(vsConnection)
        {
        }
    }

    /// <summary>Informix provider for table privileges.</summary>
    public class PrivilegeTableIfx : VSObjectProvider
    {
        public PrivilegeTableIfx(VSConnection vsConnection) : base(vsConnection)
        {
        }
    }

    /// <summary>Informix provider for view privileges.</summary>
    public class PrivilegeViewIfx : VSObjectProvider
    {
        public PrivilegeViewIfx(VSConnection vsConnection) : base(vsConnection)
        {
        }
    }

    /// <summary>Informix provider for routine privileges.</summary>
    public class PrivilegeRoutineIfx : VSObjectProvider
    {
        public PrivilegeRoutineIfx(VSConnection vsConnection) : base(vsConnection)
        {
        }
    }
}
