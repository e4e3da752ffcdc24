using System.Data;
using System.Data.Common;
using NHibernate.Driver;
using NHibernate.SqlTypes;
using Npgsql;
using NpgsqlTypes;

namespace JalvaTor.Framework.manager
{
    /// <summary>
    /// NHibernate's Npgsql driver, binding unsigned 32-bit values as PostgreSQL's oid (Npgsql
    /// refuses DbType.UInt32); the schema keeps such columns as oid.
    /// </summary>
    public class PostgreSqlDriver : NpgsqlDriver
    {
        protected override void InitializeParameter(DbParameter dbParam, string name, SqlType sqlType)
        {
            if (sqlType.DbType != DbType.UInt32)
            {
                base.InitializeParameter(dbParam, name, sqlType);
                return;
            }
            dbParam.ParameterName = FormatNameForParameter(name);
            ((NpgsqlParameter)dbParam).NpgsqlDbType = NpgsqlDbType.Oid;
        }
    }
}
