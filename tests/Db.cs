using Dapper;
using SelroTro.MotoDB;

namespace GALBEVIA.Tests
{
    /// <summary>The tests' own SQL, each statement on a connection of its own.</summary>
    static class Db
    {
        public static void Sql(string sql, object param = null)
        {
            using (var conn = SVDBManager.OpenConnection())
                conn.Execute(sql, param);
        }

        public static T Scalar<T>(string sql, object param = null)
        {
            using (var conn = SVDBManager.OpenConnection())
                return conn.ExecuteScalar<T>(sql, param);
        }
    }
}
