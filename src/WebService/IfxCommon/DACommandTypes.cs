/*
 * Numeric codes naming the kind of a data-access command.
 */
using System.Data.Sql;

using System.Data.Common;

namespace IBM.Data.Tools.WebService.IfxCommon
{
    public enum DACommandTypes
    {
        /// <summary>
        /// Zero, so an unassigned value defaults to unknown.
        /// </summary>
        UNKNOWNDACOMMAND = 0,
        INSERT = 1,
        UPDATE = 2,
        DELETE = 3,
        SELECT = 4
    }
}
