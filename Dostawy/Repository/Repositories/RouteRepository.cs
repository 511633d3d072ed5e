/*
 * Reads every route from s_trasa, with column aliases matching RouteDBO property names so Dapper
 * maps them, and ToArray builds the result before the connection is disposed.
 */
using System.Linq;
using Dapper;
using SelroTro.MotoDB;
using GALBEVIA.Dostawy.Repository.Dbos;

namespace GALBEVIA.Dostawy.Repository.Repositories;

public class RouteRepository : SVDBManager
{
	public RouteDBO[] GetAllRoutes()
	{
		string sql = @"SELECT   s_t.tr_id as Id, 
                                s_t.symbol as Symbol, 
                                s_t.opis as Description, 
                                s_t.nazwa as Name 
                        FROM s_trasa s_t";

		using (var conn = GetConnectionPostG())
		{
			return conn.Query<RouteDBO>(sql).ToArray();
		}
	}
}
