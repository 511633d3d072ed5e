/*
 * Reads every delivery from s_dostawa, with column aliases matching DeliveryDBO property names so
 * Dapper can map them, over a connection from the inherited GetConnectionPostG that is disposed
 * after the read.
 */
using System.Linq;
using Dapper;
using SelroTro.MotoDB;
using GALBEVIA.Dostawy.Repository.Dbos;

namespace GALBEVIA.Dostawy.Repository.Repositories;

public class DeliveryRepository : SVDBManager
{
	public DeliveryDBO[] GetAllDeliveries()
	{
		string sql = @"SELECT   s_d.dost_id as Id, 
                                    s_d.nazwa as Name, 
                                    s_d.godzina as Hour, 
                                    s_d.opis as Description 
                        FROM s_dostawa s_d";

		using (var conn = GetConnectionPostG())
		{
			return conn.Query<DeliveryDBO>(sql).ToArray();
		}
	}
}
