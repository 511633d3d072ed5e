/*
 * Reads and writes contest data in PostgreSQL with Dapper, opening a new connection from
 * SVDBManager in every method and disposing it before returning. A contest name resolves to an id.
 * A document's lines are matched to contests through their article, and each match can be stored
 * as a row in contest_position. Those stored rows are later read back as positions, filtered by
 * contest, by issue date and optionally by article prefix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Devart.Data.PostgreSql;
using SelroTro.MotoDB;
using GALBEVIA.Contenst.Domain;
using GALBEVIA.Contenst.Domain.View;
using Dapper;

namespace GALBEVIA.Contest.Repository
{
	public class PostgressContestRepository : IContestRespository
	{
		public IEnumerable<ContrahentPositionView> GetPositions(int contestId, DateTime startDate, DateTime endDate, IEnumerable<string> prefixes)
		{
			// The aliases are the ContrahentPositionView property names that Dapper maps by.
			// Comparing date() values ignores the time of day, so equal start and end dates cover
			// that whole day. Lines without a document fail the date test and drop out despite the
			// left joins.
			var query = string.Format(@"select 
								a.prefiks as {0}, 
								a.indeks as {1}, 
								p.ilosc as {2}, 
								p.cena as {3}, 
								ds.numer as {4}, 
								ds.numer as {5}, 
								k.kontr_id as {6}, 
								k.nazwa as {7},
								k.nip as  {8},
								dm.nr_fakt_dostawcy as {9}
								from contest_position cp 
									left join pozycja p on cp.position_id  = p.poz_id 
									left join dokument_sp ds on ds.doksp_id = p.doksp_id 
									left join kontrahent k on k.kontr_id = ds.kontr_id 
									left join artykul a  on a.art_id = p.art_id 
									left join pozycja_zrodlo pzr on p.poz_id = pzr.poz_id 
									left join pozycja pozpz on pozpz.poz_id = pzr.pz_id
									left join dokument_mag dm on dm.dokmag_id = p.dokmag_id 
								where cp.contest_id = @contestId 
									and date(ds.data_wystawienia) between date(@startDate) 
									and date(@endDate)", 
				"Prefiks", "Indeks", 
				"Amount", "Price", 
				"DocumentNr", "DocumentNr", "ContrahentId", 
				"ContrahentName", "ContrahentNip", "MPDeliveryNr");

			// Null becomes an empty array, so the prefix filter is skipped and every prefix
			// passes.
			string[] prefixList = prefixes != null ? prefixes.ToArray() : new string[0];

			query = AddParticularQueryForPrefixes(query, prefixList);

			using (PgSqlConnection connection = new SVDBManager().GetConnectionPostG())
			{
				// ToArray reads every row before the connection is disposed, and Dapper expands
				// the prefixes array into an IN list.
				return connection.Query<ContrahentPositionView>(query, new { contestId, startDate, endDate, prefixes = prefixList }).ToArray();
			}
		}

		public int GetContestId(string contestName)
		{
			var query = "select c.contest_id from contest c where c.contest_name = @contestName";

			using (PgSqlConnection connection = new SVDBManager().GetConnectionPostG())
			{
				// With no matching name, this yields 0.
				return connection.Query<int>(query, new { contestName }).FirstOrDefault();
			}
		}

		private string AddParticularQueryForPrefixes(string query, IEnumerable<string> prefixes)
		{
			if (prefixes != null && prefixes.Count() > 0)
			{

				return string.Format("{0} and prefiks in @prefixes", query);
			}
			return query;
		}

		public IEnumerable<ContestPositionView> GetContestsForDocumentPositions(int documentId)
		{
			// Lines whose article has no contest are left out; an article in several contests
			// yields one row per contest.
			var query = string.Format(@"select p.poz_id as {0},
												 ca.contest_id as {1}  
												 from pozycja p 
												 join contest_article ca on ca.article_id = p.art_id 
												 where p.doksp_id = @documentId",
				"PositionId", "ContestId");

			using (PgSqlConnection connection = new SVDBManager().GetConnectionPostG())
			{
				return connection.Query<ContestPositionView>(query, new { documentId }).ToArray();
			}

		}


		public void AddContestMarkFor(int positionId, int contestId)
		{
			var query = @"INSERT INTO mbiz.contest_position
										(contest_id, position_id)
										VALUES(@contestId, @positionId)";
			using (PgSqlConnection connection = new SVDBManager().GetConnectionPostG())
			{
				connection.Execute(query, new { contestId, positionId });
			}
		}

	}
}
