using System;
using System.Configuration;
using System.Data;
using Npgsql;

namespace NsCAPDAL
{
    /// <summary>ADO.NET helpers of the DAL: the connection string "CAP" of Web.config, parameters and fills.</summary>
    internal static class Db
    {
        internal static NpgsqlConnection Open()
        {
            var builder = new NpgsqlConnectionStringBuilder(ConfigurationManager.ConnectionStrings["CAP"].ConnectionString);
            // start.sh names another database in CAP_DB (the tests make one of their own)
            string database = Environment.GetEnvironmentVariable("CAP_DB");
            if (!string.IsNullOrEmpty(database))
                builder.Database = database;
            var con = new NpgsqlConnection(builder.ConnectionString);
            con.Open();
            return con;
        }

        internal static NpgsqlParameter P(string name, object value)
        {
            return new NpgsqlParameter(name, value ?? DBNull.Value);
        }

        static NpgsqlCommand Command(NpgsqlConnection con, string sql, NpgsqlParameter[] parameters)
        {
            var cmd = new NpgsqlCommand(sql, con);
            cmd.Parameters.AddRange(parameters);
            return cmd;
        }

        /// <summary>The rows of the query, or null on a database error.</summary>
        internal static DataTable Table(string sql, params NpgsqlParameter[] parameters)
        {
            DataSet ds = DataSet(sql, parameters);
            return ds == null ? null : ds.Tables[0];
        }

        /// <summary>One table a statement of the query, or null on a database error.</summary>
        internal static DataSet DataSet(string sql, params NpgsqlParameter[] parameters)
        {
            try
            {
                using (var con = Open())
                using (var adapter = new NpgsqlDataAdapter(Command(con, sql, parameters)))
                {
                    var ds = new DataSet();
                    adapter.Fill(ds);
                    return ds;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        internal static object Scalar(string sql, params NpgsqlParameter[] parameters)
        {
            using (var con = Open())
            using (var cmd = Command(con, sql, parameters))
                return cmd.ExecuteScalar();
        }

        /// <summary>Runs the statements in one transaction: "" on success, else the message to show.</summary>
        internal static string Execute(string sql, params NpgsqlParameter[] parameters)
        {
            try
            {
                using (var con = Open())
                using (var tx = con.BeginTransaction())
                using (var cmd = Command(con, sql, parameters))
                {
                    cmd.Transaction = tx;
                    cmd.ExecuteNonQuery();
                    tx.Commit();
                    return "";
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
