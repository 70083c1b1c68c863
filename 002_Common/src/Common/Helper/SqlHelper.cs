/*
 * Creates SqlConnections from Entity Framework contexts and runs SQL through them. Each
 * GetSqlConnection overload copies the store connection string into a new, unopened SqlConnection
 * that the caller owns and must dispose. ExecuteProcedure uses one to fill a DataSet. The
 * BulkInsert overloads build a SqlBulkCopy from a connection string or an existing connection and
 * pass it to InnerBulk, which turns the chosen properties of T into a DataTable and writes it to
 * the server.
 */
namespace Common.Helper
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Linq;
    using System.Data.SqlClient;
    using System.Reflection;
    using System.Data.Objects;
    using System.Data.Entity;

    public class SqlHelper
    {
        /// <summary>
        /// Takes the older System.Data.Objects context; the cast throws if its connection is not an
        /// EntityConnection.
        /// </summary>
        public static SqlConnection GetSqlConnection(ObjectContext context)
        {
            SqlConnection connection = new SqlConnection();
            var _providerConnection = ((System.Data.EntityClient.EntityConnection)context.Connection).StoreConnection;
            connection.ConnectionString = _providerConnection.ConnectionString;
            return connection;
        }

        /// <summary>
        /// Requires Database.Connection to be a SqlConnection, otherwise the cast throws
        /// InvalidCastException.
        /// </summary>
        public static SqlConnection GetSqlConnection(DbContext context)
        {
            SqlConnection connection = new SqlConnection();
            var _providerConnection = ((SqlConnection)context.Database.Connection).ConnectionString;
            connection.ConnectionString = _providerConnection;
            return connection;
        }

        /// <summary>
        /// The same copy for the Entity Framework 6 ObjectContext type in System.Data.Entity.Core.
        /// </summary>
        public static SqlConnection GetSqlConnection(System.Data.Entity.Core.Objects.ObjectContext context)
        {
            SqlConnection connection = new SqlConnection();
            var _providerConnection = ((System.Data.Entity.Core.EntityClient.EntityConnection)context.Connection).StoreConnection.ConnectionString;
            connection.ConnectionString = _providerConnection;
            return connection;
        }



        /// <summary>
        /// Parameters are joined as literal SQL text after the procedure name, so the caller must
        /// supply any quoting. For example, spName "GetReport" with "1" and "'a'" runs "GetReport
        /// 1,'a'". CommandTimeout 0 waits without limit, and the result lands in a table named
        /// "Report". The using block disposes the connection even if Fill throws.
        /// </summary>
        public static DataSet ExecuteProcedure(ObjectContext context, string spName, params string[] paramters)
        {
            using (SqlConnection connection = SqlHelper.GetSqlConnection(context))
            {
                DataSet DTSet = new DataSet();
                SqlDataAdapter SqlAdp = new SqlDataAdapter();
                SqlCommand f_cmd = new SqlCommand();
                f_cmd.CommandTimeout = 0;
                f_cmd.Connection = connection;
                f_cmd.CommandType = CommandType.Text;
                connection.Open();
                var parms = string.Join(",", paramters);
                string cmdText = string.Format(@"{0} {1}", spName, parms);

                f_cmd.CommandText = cmdText;
                SqlAdp.SelectCommand = f_cmd;
                SqlAdp.Fill(DTSet, "Report");
                connection.Close();
                return DTSet;
            }
        }



        public static System.Data.DataTable BulkInsert<T>(SqlConnection sqlConnection, string tableName, string[] properties, IList<T> list)
        {
            using (var bulkCopy = GetSqlBulkCopy(sqlConnection))
            {
                return InnerBulk(tableName, properties, list, bulkCopy);
            }
        }

        public static System.Data.DataTable BulkInsert<T>(string connection, string tableName, string[] properties, IList<T> list)
        {
            using (var bulkCopy = GetSqlBulkCopy(connection))
            {
                return InnerBulk(tableName, properties, list, bulkCopy);
            }
        }

        private static SqlBulkCopy GetSqlBulkCopy(string connection)
        {
            // With a connection string, SqlBulkCopy opens and closes its own connection.
            // CheckConstraints makes the server enforce table constraints during the copy.
            return new SqlBulkCopy(connection, SqlBulkCopyOptions.CheckConstraints);
        }

        private static SqlBulkCopy GetSqlBulkCopy(SqlConnection sqlConnection)
        {
            // Null means the copy runs without an external transaction on the caller's connection.
            return new SqlBulkCopy(sqlConnection, SqlBulkCopyOptions.CheckConstraints, null);
        }

        private static DataTable InnerBulk<T>(string tableName, string[] properties, IList<T> list, SqlBulkCopy bulkCopy)
        {
            // Allows 600 seconds per operation and sends rows in batches of 1000.
            bulkCopy.BulkCopyTimeout = 600;
            bulkCopy.BatchSize = 1000;
            bulkCopy.DestinationTableName = tableName;
            var table = new DataTable();
            // Columns follow TypeDescriptor's property order, not the order of the properties
            // array. Names with no matching property on T are skipped without error.
            var list_cols =
                TypeDescriptor.GetProperties(typeof(T)).Cast<PropertyDescriptor>()
                    .Where(f => properties.Contains(f.Name)).ToList();

            foreach (PropertyDescriptor info in list_cols)
            {
                bulkCopy.ColumnMappings.Add(info.Name, info.Name);
                // DataColumn cannot hold Nullable types, so int? becomes an int column.
                table.Columns.Add(info.Name, Nullable.GetUnderlyingType(info.PropertyType) ?? info.PropertyType);
            }

            // A single array is reused for every row; Rows.Add copies its values into a new row.
            var values = new object[list_cols.Count];
            foreach (var item in list)
            {
                for (var i = 0; i < values.Length; i++)
                {
                    values[i] = list_cols[i].GetValue(item);
                }

                table.Rows.Add(values);
            }

            bulkCopy.WriteToServer(table);
            return table;
        }


        public static System.Data.DataTable BulkInsert<T>(string connection, string tableName, IList<T> list)
        {
            // Keeps only properties whose type's namespace is exactly "System", so int, string,
            // DateTime and int? are copied, while List<T> from System.Collections.Generic and
            // custom classes are left out.
            var properties =
                TypeDescriptor.GetProperties(typeof(T))
                    .Cast<PropertyDescriptor>()
                    .Where(propertyInfo => propertyInfo.PropertyType.Namespace.Equals("System"))
                    .Select(f => f.Name)
                    .ToArray();
            return BulkInsert(connection, tableName, properties, list);
        }

        public static System.Data.DataTable BulkInsert<T>(SqlConnection sqlConnection, string tableName, IList<T> list)
        {
            var properties =
                   TypeDescriptor.GetProperties(typeof(T))
                       .Cast<PropertyDescriptor>()
                       .Where(propertyInfo => propertyInfo.PropertyType.Namespace.Equals("System"))
                       .Select(f => f.Name)
                       .ToArray();

            // Same selection as the string overload, but the copy runs on the caller's existing
            // connection.
            using (var bulkCopy = GetSqlBulkCopy(sqlConnection))
            {
                return InnerBulk(tableName, properties, list, bulkCopy);
            }
        }
    }
}
