// Stand-in for the ERP's database manager (SelroTro.MotoDB.SVDBManager): opens the ERP's
// PostgreSQL connection from the "galbevia" connection string of the program's settings.
using System.Configuration;
using System.Data;
using Devart.Data.PostgreSql;

namespace SelroTro.MotoDB
{
    public class SVDBManager
    {
        public static IDbConnection OpenConnection() => Open();

        public PgSqlConnection GetConnectionPostG() => Open();

        private static PgSqlConnection Open()
        {
            var connection = new PgSqlConnection(ConfigurationManager.ConnectionStrings["galbevia"].ConnectionString);
            connection.Open();
            return connection;
        }
    }
}
