/*
 * Reads and writes bonus thresholds held in prog_bonusowy, together with the prefixes and discount
 * groups linked to each threshold through prog_bonusowy_prefiks and prog_bonusowy_grupa_rabatowa.
 * Every statement goes through Dapper on a connection from SVDBManager.OpenConnection, with
 * colon-prefixed named parameters filled from anonymous objects or DynamicParameters. Each public
 * method opens its own connection, and CreateBonusThreshold returns the new prog_id, which the
 * prefix and discount group methods take as their threshold key. The read path opens a single
 * connection and passes it to private helpers that load contractors, then each contractor's
 * thresholds, then each threshold's prefixes and discount groups.
 */
using System;
using GALBEVIA.Bonuses.Common.Entities;
using System.Data;
using SelroTro.MotoDB;
using Dapper;
using System.Linq;

namespace GALBEVIA.Bonuses.Repository.Repositories
{
    /// <summary>
    /// Holds no state, so each call depends only on its arguments and on the connection it opens or
    /// is given.
    /// </summary>
    public class BonusThresholdRepository
    {
        /// <summary>
        /// Inserts one prog_bonusowy_prefiks row per array entry, so duplicate entries are each
        /// sent as their own INSERT. A null array throws at the Length check.
        /// </summary>
        public void AddPrefixes(int bonusThresholdId, string[] prefixes)
        {
            if (prefixes.Length == 0) return;
            var addPrefixes = @"INSERT INTO prog_bonusowy_prefiks 
                                (prefiks, prog_id) 
                                VALUES (:prefix, :bonusThresholdId)";

            try
            {
                using (var connection = SVDBManager.OpenConnection())
                {
                    // All the inserts run one after another on this single connection, and no
                    // transaction is opened here.
                    foreach (var prefix in prefixes)
                    {
                        connection.ExecuteScalar(addPrefixes, new { prefix, bonusThresholdId });
                    }
                }
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Deletes the listed prefixes of one threshold in a single DELETE; any listed prefix that
        /// is not linked to the threshold simply matches no row.
        /// </summary>
        public void RemovePrefixes(int bonusThresholdId, string[] prefixes)
        {
            // With no prefixes the list would read "IN ()", so the method returns before any SQL
            // is built.
            if (prefixes.Length == 0) return;

            var parameters = new DynamicParameters();
            parameters.Add("bonusThresholdId", bonusThresholdId);
            // Each prefix becomes its own numbered parameter rather than text in the SQL, so for
            // {"A","B"} the parameters are prefix0 and prefix1 and the list reads
            // ":prefix0,:prefix1". ToArray runs the lambda at once, which adds every parameter
            // before the list is joined.
            var prefixParameterNames = prefixes.Select((p, i) =>
            {
                parameters.Add("prefix" + i, p);
                return ":prefix" + i;
            }).ToArray();

            var removePrefixes = @"DELETE FROM prog_bonusowy_prefiks p_b_p  
                                WHERE p_b_p.prog_id = :bonusThresholdId AND p_b_p.prefiks IN (" + string.Join(",", prefixParameterNames) + ")";

            try
            {
                using (var connection = SVDBManager.OpenConnection())
                {
                    connection.ExecuteScalar(removePrefixes, parameters);
                }
            }
            catch (Exception)
            {
                
                throw;
            }
        }

        /// <summary>
        /// Works like AddPrefixes for discount group ids: one INSERT per id on one connection, and
        /// nothing happens for an empty array.
        /// </summary>
        public void AddDiscountGroups(int bonusThresholdId, int[] discountGroupsIds)
        {
            if (discountGroupsIds.Length == 0) return;

            var addDiscountGroups = @"INSERT INTO prog_bonusowy_grupa_rabatowa 
                                (grupa_rabatowa_id, prog_id) 
                                VALUES (:discountGroupId, :bonusThresholdId)";

            try
            {
                using (var connection = SVDBManager.OpenConnection())
                {
                    foreach (var discountGroupId in discountGroupsIds)
                    {
                        connection.ExecuteScalar(addDiscountGroups, new { discountGroupId, bonusThresholdId});
                    }
                }
            }
            catch (Exception)
            {
                
                throw;
            }
        }

        public void RemoveDiscountGroups(int bonusThresholdId, int[] discountGroupsIds)
        {
            // With no ids the list would read "IN ()", so the method returns first.
            if (discountGroupsIds.Length == 0) return;

            // The integer ids are joined straight into the IN list while the threshold id stays a
            // parameter, so ids {4, 9} give "IN (4,9)".
            var removeDiscountGroups = @"DELETE FROM prog_bonusowy_grupa_rabatowa p_b_g_r 
                                WHERE p_b_g_r.prog_id = :bonusThresholdId AND p_b_g_r.grupa_rabatowa_id IN (" + string.Join(",", discountGroupsIds) + ")";

            try
            {
                using (var connection = SVDBManager.OpenConnection())
                {
                    connection.ExecuteScalar(removeDiscountGroups, new { bonusThresholdId });
                }
            }
            catch (Exception)
            {
                
                throw;
            }
        }

        /// <summary>
        /// Inserts one threshold row for the contractor and reads the new prog_id back through
        /// RETURNING. The aktywny column is not listed, so the new row gets whatever the table
        /// supplies for it.
        /// </summary>
        public int CreateBonusThreshold(BonusThreshold bonusThreshold, int contractorId)
        {
            // Each colon parameter must match a property name of the anonymous object below, and
            // those names come from the BonusThreshold properties, so renaming one of them breaks
            // the binding.
            var createBonusThreshold = @"INSERT INTO prog_bonusowy 
                                (nazwa_progu, wartosc_bonusu, dolny_prog_bonusu, gorny_prog_bonusu, 
                                data_poczatkowa, data_koncowa, cykl, kontr_id) 
                                VALUES (:BonusThresholdName, 
                                :BonusPercentage, :BonusThresholdMinimumAmount, 
                                :BonusThresholdMaximumAmount, :StartDate, 
                                :EndDate, :BonusThresholdCycleValue, 
                                :contractorId) 
                                RETURNING prog_id";

            try
            {
                using (var connection = SVDBManager.OpenConnection())
                {
                    // The INSERT is given the transaction object, so the Dapper call runs in it.
                    using (var transaction = connection.BeginTransaction())
                    {
                        var result = connection.ExecuteScalar(createBonusThreshold, new
                        {
                            bonusThreshold.BonusThresholdName,
                            bonusThreshold.BonusPercentage,
                            bonusThreshold.BonusThresholdMinimumAmount,
                            bonusThreshold.BonusThresholdMaximumAmount,
                            bonusThreshold.StartDate,
                            bonusThreshold.EndDate,
                            bonusThreshold.BonusThresholdCycleValue,
                            contractorId
                        }, transaction);

                        // The commit comes before the return, so the id is only handed back after
                        // the insert is committed.
                        transaction.Commit();

                        // ExecuteScalar yields the RETURNING value as an object, and
                        // Convert.ToInt32 turns it into the id.
                        return Convert.ToInt32(result);
                    }
                }
            }
            catch (Exception)
            {
                
                throw;
            }
        }

        /// <summary>
        /// Reads only BonusThresholdId from the object. Only the prog_bonusowy row is deleted; this
        /// statement does not touch the prefix or discount group rows that point at it.
        /// </summary>
        public void RemoveBonusThreshold(BonusThreshold bonusThresholdMapped)
        {
            var removeBonusThreshold = @"DELETE FROM prog_bonusowy p_b 
                                WHERE p_b.prog_id = :BonusThresholdId";

            try
            {
                using (var connection = SVDBManager.OpenConnection())
                {
                    connection.ExecuteScalar(removeBonusThreshold, new
                    {
                        bonusThresholdMapped.BonusThresholdId
                    });
                }
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Overwrites every column of the row, including kontr_id and aktywny, so every property of
        /// bonusThreshold must hold the wanted value and not only the changed ones. A
        /// BonusThresholdId that matches no row updates nothing, and no error is raised here.
        /// </summary>
        public void UpdateBonusThreshold(BonusThreshold bonusThreshold, int contractorId)
        {
            var updateBonusThreshold = @"UPDATE prog_bonusowy 
                                    SET nazwa_progu = :BonusThresholdName, 
                                        wartosc_bonusu = :BonusPercentage, 
                                        dolny_prog_bonusu = :BonusThresholdMinimumAmount, 
                                        gorny_prog_bonusu = :BonusThresholdMaximumAmount, 
                                        data_poczatkowa = :StartDate, 
                                        data_koncowa = :EndDate, 
                                        cykl = :BonusThresholdCycleValue, 
                                        kontr_id = :contractorId, 
                                        aktywny = :IsActive 
                                    WHERE prog_id = :BonusThresholdId";

            using (var connection = SVDBManager.OpenConnection())
            {

                using (var transaction = connection.BeginTransaction())
                {
                    connection.ExecuteScalar(updateBonusThreshold, new
                    {
                        bonusThreshold.BonusThresholdName,
                        bonusThreshold.BonusPercentage,
                        bonusThreshold.BonusThresholdMinimumAmount,
                        bonusThreshold.BonusThresholdMaximumAmount,
                        bonusThreshold.StartDate,
                        bonusThreshold.EndDate,
                        bonusThreshold.BonusThresholdCycleValue,
                        contractorId,
                        bonusThreshold.BonusThresholdId,
                        bonusThreshold.IsActive
                    }, transaction);

                    transaction.Commit();
                }
            }

        }

        /// <summary>
        /// Builds the full tree of contractors, their thresholds and each threshold's prefixes and
        /// discount groups on one connection. The queries run one after another: one for the
        /// contractors, one per contractor and two per threshold, so 3 contractors with 2
        /// thresholds each take 1 + 3 + 12 = 16 queries.
        /// </summary>
        public ContractorWithBonusesThresholds[] GetContractorsWithBonusThresholdsAssigned()
        {
            using (var connection = SVDBManager.OpenConnection())
            {
                var contractors = GetContractors(connection);

                // Children are set on the objects held in the contractors array, so the returned
                // array carries everything filled in by these loops.
                foreach (var contractor in contractors)
                {
                    var contractorBonusThresholds = GetBonusThresholdsForContractor(connection, contractor);

                    foreach (var contractorBonusThreshold in contractorBonusThresholds)
                    {
                        var bonusThresholdPrefixes = GetPrefixesForBonusThreshold(connection, contractorBonusThreshold);
                        var bonusThresholdDiscountGroups = GetDiscountGroupsForBonusThreshold(connection, contractorBonusThreshold);

                        contractorBonusThreshold.Prefixes = bonusThresholdPrefixes;
                        contractorBonusThreshold.DiscountGroups = bonusThresholdDiscountGroups;
                    }

                    contractor.BonusThresholds = contractorBonusThresholds;
                }

                return contractors;
            }
        }

        /// <summary>
        /// The inner join with grupa_rabatowa drops any link row whose group id has no row there,
        /// so such links are missing from the result.
        /// </summary>
        private DiscountGroup[] GetDiscountGroupsForBonusThreshold(IDbConnection conn, BonusThreshold bonusThreshold)
        {

            var query = @"SELECT p_b_g_b.grupa_rabatowa_id as DiscountGroupId, 
                                                            g_r.nazwa_grupy  as DiscountGroupName 
                                                            FROM prog_bonusowy_grupa_rabatowa p_b_g_b 
                                                            JOIN grupa_rabatowa g_r ON g_r.gr_id = p_b_g_b.grupa_rabatowa_id 
                                                            WHERE p_b_g_b.prog_id = :bonusThresholdId";

            var discountGroups = conn.Query<DiscountGroup>(query, new { bonusThresholdId = bonusThreshold.BonusThresholdId });

            return discountGroups.ToArray();

        }

        /// <summary>
        /// All discount groups a threshold can be given, by name.
        /// </summary>
        public DiscountGroup[] GetDiscountGroups()
        {
            var query = @"SELECT g_r.gr_id as DiscountGroupId, 
                                                            g_r.nazwa_grupy as DiscountGroupName 
                                                            FROM grupa_rabatowa g_r 
                                                            ORDER BY g_r.nazwa_grupy";

            // Opens and disposes its own connection, unlike the private helpers, which use the
            // caller's connection.
            using (var connection = SVDBManager.OpenConnection())
            {
                return connection.Query<DiscountGroup>(query).ToArray();
            }
        }

        /// <summary>
        /// Fills only PrefixName on each Prefix. There is no ORDER BY, so the order is whatever the
        /// database returns.
        /// </summary>
        private Prefix[] GetPrefixesForBonusThreshold(IDbConnection conn, BonusThreshold bonusThreshold)
        {

            var query = @"SELECT p_b_p.prefiks as PrefixName 
                                                            FROM prog_bonusowy_prefiks p_b_p 
                                                            WHERE p_b_p.prog_id = :bonusThresholdId";

            var prefixes = conn.Query<Prefix>(query, new { bonusThresholdId = bonusThreshold.BonusThresholdId });

            return prefixes.ToArray();
        }

        /// <summary>
        /// The column aliases match BonusThreshold property names so that Dapper can map them.
        /// Prefixes and DiscountGroups are not selected; GetContractorsWithBonusThresholdsAssigned
        /// fills them in afterwards.
        /// </summary>
        private BonusThreshold[] GetBonusThresholdsForContractor(IDbConnection conn, ContractorWithBonusesThresholds contractor)
        {
            var query = @"SELECT p_b.prog_id as BonusThresholdId, 
                                        p_b.nazwa_progu as BonusThresholdName, 
                                        p_b.wartosc_bonusu as BonusPercentage, 
                                        p_b.dolny_prog_bonusu as BonusThresholdMinimumAmount, 
                                        p_b.gorny_prog_bonusu as BonusThresholdMaximumAmount, 
                                        p_b.data_poczatkowa as StartDate, 
                                        p_b.data_koncowa as EndDate, 
                                        p_b.cykl as BonusThresholdCycleValue, 
                                        p_b.aktywny as IsActive 
                                        FROM prog_bonusowy p_b 
                                        WHERE p_b.kontr_id = :contractorId";

            var contractorBonusThresholds = conn.Query<BonusThreshold>(query, new
            {
                contractor.ContractorId
            });


            return contractorBonusThresholds.ToArray();
        }

        /// <summary>
        /// Lists only contractors that own at least one threshold, because the query starts from
        /// prog_bonusowy and joins kontrahent, which also drops thresholds whose kontr_id has no
        /// kontrahent row. DISTINCT collapses the one-row-per-threshold result to one row per
        /// contractor id and name, so a contractor with 2 thresholds appears once.
        /// </summary>
        private ContractorWithBonusesThresholds[] GetContractors(IDbConnection conn)
        {
            var query = @"SELECT distinct(p_b.kontr_id) as ContractorId, 
                            k.nazwa as ContractorName 
                            FROM prog_bonusowy p_b 
                            JOIN kontrahent k ON k.kontr_id = p_b.kontr_id";

            var contractors = conn.Query<ContractorWithBonusesThresholds>(query);

            return contractors.ToArray();
        }
    }
}
