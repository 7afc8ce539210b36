// Stand-in for CommonService.Utils.Db: runs the caller's SQL on the SQLite file that the environment
// variable POS_DB names, read on each call. Dapper binds the parameter object.
using System;
using System.Data;
using Dapper;
using Microsoft.Data.Sqlite;

namespace CommonService.Utils.Db
{
    public static class DbHelper
    {
        private static SqliteConnection Open()
        {
            var conn = new SqliteConnection("Data Source=" + Environment.GetEnvironmentVariable("POS_DB"));
            conn.Open();
            return conn;
        }

        public static DataTable SelectAll(string sql, object param)
        {
            using (var conn = Open())
            {
                var dt = new DataTable();
                dt.Load(conn.ExecuteReader(sql, param));
                return dt;
            }
        }

        /// <summary>
        /// Runs the statement in one transaction and returns the rows changed.
        /// </summary>
        public static int InsertOrUpdateSqlWithTran(string sql, object param)
        {
            using (var conn = Open())
            using (var tran = conn.BeginTransaction())
            {
                int num = conn.Execute(sql, param, tran);
                tran.Commit();
                return num;
            }
        }
    }

    public static class DbUtils
    {
        /// <summary>
        /// A cell's text, empty for null or DBNull.
        /// </summary>
        public static string GetString(object value)
        {
            return value == null || value is DBNull ? string.Empty : value.ToString();
        }
    }
}
