/*
 * Builds a contrahent's discount list by running five queries in order over one open connection.
 * Every group from s_grupa_rabatowa first gets a zero value and default flags. The contrahent's
 * discount profile then sets values, and RABAT rows override value, special rate and source and
 * add history entries. Finally bezpiecznik_brak turns off minimum-margin control and
 * kontr_min_marza sets a minimum margin. Each pass looks groups up in one shared dictionary, so
 * later passes overwrite earlier ones and the first query must run first.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Devart.Data.PostgreSql;
using System.Data.Common;
using SelroTro.MotoDB;
using GALBEVIA.Discounts.Repository.Models;

namespace GALBEVIA.Discounts.Repository.Repositories
{
	public class DiscountRepository : SVDBManager
	{
		/// <summary>
		/// With zerowac_ujemne set, negative values from the profile and RABAT passes are stored as
		/// 0.00; e.g. -5 becomes 0.00, while 3.5 stays 3.5.
		/// </summary>
		public DiscountDBO[] GetDiscountsForContrahent(int kontr_id, int baza, bool zerowac_ujemne)
		{
			decimal discountValue;
			using (var conn = GetConnectionPostG())
			{
                // Keyed by group number; every later pass uses the indexer, which throws if a
                // group was not returned by the first query.
                var discounts = new Dictionary<int, DiscountDBO>();

				var cmd = new PgSqlCommand("SELECT nr_grupy_rabatowej FROM s_grupa_rabatowa", conn);
				var r = cmd.ExecuteReader();
				while (r.Read())
				{
                    var discount = new DiscountDBO()
                    {
                        DiscountGroupId = r.GetInt(0),
                        DiscountValue = decimal.Zero,
                        SpecialRate = "N",
                        MinMarginControl = true,
                        Source = "P"
                    };
                    discounts[discount.DiscountGroupId] = discount;
				}
				r.Close();
				cmd = new PgSqlCommand("select nr_grupy_rabatowej,wartosc from RABAT_profil rp, kontrahent k where k.kontr_id = :kontrahent and k.nr_profilu_rabat=rp.nr_profilu", conn);
				cmd.Parameters.AddWithValue("kontrahent", kontr_id);
				r = cmd.ExecuteReader();
				while (r.Read())
				{
					discountValue = r.GetDecimal(1);
					if (zerowac_ujemne && discountValue < 0)
					{
						discountValue = 0.00m;
					}
					// The column is read as decimal and cast, dropping any fraction.
					var discountGroupId = (int)r.GetDecimal(0);
                    var discount = discounts[discountGroupId];
                    discount.DiscountValue = discountValue;
				}
				r.Close();
				// The left joins give one row per history entry, or a single row with null history
				// columns when none exist, so one group may be visited several times.
				cmd = new PgSqlCommand(@"select r.nr_grupy_rabatowej,r.rabat_procentowy,r.kurs_specjalny, 
						h_r.id, h_r.uzyt_id, u.nazwisko_imie, h_r.rabat_stan_poprzedni, h_r.data_zmiany 
						from RABAT r 
						left join historia_rabat h_r on r.kontr_id = h_r.kontr_id and r.nr_grupy_rabatowej = h_r.nr_grupy_rabatowej 
						left join uzytkownik u on u.uzyt_id = h_r.uzyt_id 
						where r.kontr_id = :kontrahent",
                    conn);
                cmd.Parameters.AddWithValue("kontrahent", kontr_id);
                r = cmd.ExecuteReader();
                while (r.Read())
                {
                    discountValue = r.GetDecimal(1);
                    if (zerowac_ujemne && discountValue < 0)
                    {
                        discountValue = 0.00m;
                    }
                    var discountGroupId = r.GetInt(0);
                    var discount = discounts[discountGroupId];
                    discount.DiscountValue = discountValue;
                    discount.SpecialRate = r.GetString(2);
                    discount.Source = "R";
                    // Column 3 is null only when no history row matched; the group then keeps its
                    // RABAT values but gains no entry.
                    if (!r.IsDBNull(3))
                    {
                        var history = new DiscountHistoryDBO()
                        {
                            Id = r.GetInt(3),
                            PreviousDiscountGroupValue = r.GetDecimal(6),
                            DateOfLastChangeToDiscountGroupValue = r.GetDateTime(7),
                            UserWhoMadeChangeToDiscountGroup = new UserDBO()
                            {
                                Id = r.GetInt(4),
                                SurnameName = r.GetString(5)
                            }
                        };
                        // The array is rebuilt to append one entry per row, in reader order.
                        var list = discount.DiscountHistory.ToList();
                        list.Add(history);
                        discount.DiscountHistory = list.ToArray();
                    }
                }
                r.Close();
				cmd = new PgSqlCommand("select nr_grupy_rabatowej from bezpiecznik_brak where kontr_id=:kontrahent", conn);
				cmd.Parameters.AddWithValue("kontrahent", kontr_id);
				r = cmd.ExecuteReader();
				while (r.Read())
				{
					var discountGroupId = (int)r.GetDecimal(0);
                    var discount = discounts[discountGroupId];
                    // Listed groups opt out of minimum-margin control, which otherwise stays true
                    // from the first pass.
                    discount.MinMarginControl = false;
				}
				r.Close();
				cmd = new PgSqlCommand("select nr_grupy_rabatowej, min_marza from kontr_min_marza where kontr_id=:kontrahent", conn);
				cmd.Parameters.AddWithValue("kontrahent", kontr_id);
				r = cmd.ExecuteReader();
				while (r.Read())
				{
					var discountGroupId = (int)r.GetDecimal(0);                    
                    var discount = discounts[discountGroupId];
					// Groups absent here keep a null MinMarginValue.
					discount.MinMarginValue = r.GetDecimal(1);
				}
				r.Close();
                // Returns every group from the first query, including ones no later pass touched.
                return discounts.Select(p => p.Value).ToArray();
			}
		}
	}
}
