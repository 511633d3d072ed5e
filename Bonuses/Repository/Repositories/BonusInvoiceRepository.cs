/*
 * Builds, reads and deletes bonus invoices computed from a contractor's invoiced net turnover in a
 * period. GenerateBonusInvoices splits each active threshold into periods and sums the
 * contractor's invoice lines, matched by article prefix or by discount group. It drops invoices
 * already linked to a bonus invoice. For each period whose net falls inside the threshold range,
 * it numbers, inserts and links a new bonus invoice. Generation and deletion each run on one
 * connection inside one transaction, so link rows written earlier in a run are seen by later
 * periods; the read, count and print-check methods open their own connections.
 */
using Dapper;
using SelroTro.MotoDB;
using SelroTro.MotoDB.Numeration;
using GALBEVIA.Bonuses.Common.Entities;
using GALBEVIA.Bonuses.Common.QueryResults;
using GALBEVIA.Bonuses.Repository.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace GALBEVIA.Bonuses.Repository.Repositories
{
    /// <summary>
    /// Holds no state apart from its constants; each public method opens a connection through
    /// SVDBManager and passes it to private helpers that run Dapper SQL with named ':' parameters.
    /// </summary>
    public class BonusInvoiceRepository
    {
        #region Contstant

        /// <summary>
        /// Key of the numbering counter that is read and advanced in GenerateBonusInvoices to name
        /// each new bonus invoice.
        /// </summary>
        private const string BONUS_INVOICE_NUMERATION_DOC_TYPE = "fakb";

        /// <summary>
        /// Stored as the Vat of every generated bonus invoice, whatever VAT the source lines
        /// carried.
        /// </summary>
        private const int VAT_RAT = 23;

        #endregion

        /// <summary>
        /// Returns the bonus invoices created for the given contractors; each active threshold and
        /// period yields at most one. When saveBonuses is false the transaction is disposed without
        /// commit, so the inserts and counter updates are rolled back, yet the returned objects
        /// still carry the ids and names given during the run. shapingThePriceModule chooses which
        /// discount-group query is used.
        /// </summary>
        public GenerateBonusInvoicesResult GenerateBonusInvoices(ContractorWithBonusesThresholds[] contractors, bool shapingThePriceModule, bool saveBonuses)
        {
            GenerateBonusInvoicesResult result = new GenerateBonusInvoicesResult();
            List<BonusInvoice> createdBonusInvoicesList = new List<BonusInvoice>();

            using (var sqlConnection = SVDBManager.OpenConnection())
            { 
                using (var tran = sqlConnection.BeginTransaction())
                { 
                    foreach (var contractor in contractors)
                    {
                        // Inactive thresholds are skipped here, unlike in GetBonusInvoices, which
                        // loads bonus invoices of every threshold.
                        foreach (var bonusThreshold in contractor.BonusThresholds.Where(p => p.IsActive))
                        {
                            // A threshold whose cycle matches none of the handled values yields no
                            // periods and so no bonus invoice.
                            var bonusPeriods = GetBonusPeriods(bonusThreshold);
                            
                            foreach (var bonusPeriod in bonusPeriods)
                            { 
                                // The sums are reset for each period, so no amount carries over
                                // from one period to the next.
                                double sumOfMoneyGross = 0;
                                double sumOfVat = 0;
                                double netto = 0;
                                List<InvoiceWithSumOfMoney> invoicesWithSumOfMoney = new List<InvoiceWithSumOfMoney>(); 

                                // Prefix matches and discount-group matches are gathered in one
                                // list, each entry holding that list's lines of the invoice. The
                                // discount-group lists leave out the lines the prefix list takes, so
                                // each line counts once. The entries of one invoice are then merged
                                // into one by adding their sums, so the invoice is linked once.
                                if (bonusThreshold.Prefixes.Length > 0)
                                {
                                    // Skipped when no prefixes are set, so an empty list never
                                    // reaches this query's IN clause.
                                    var invoicesWithSumOfMoneyForPrefixes = GetPositionsForBonusThresholdPrefixes(sqlConnection, contractor, bonusThreshold, bonusPeriod);
                                    invoicesWithSumOfMoney.AddRange(invoicesWithSumOfMoneyForPrefixes);
                                }

                                if (bonusThreshold.DiscountGroups.Length > 0)
                                {
                                    // Both discount-group helpers leave out lines whose prefix is
                                    // in the threshold's list; they differ in whether the group is
                                    // matched in SQL or in memory.
                                    if (shapingThePriceModule)
                                    {
                                        var invoicesWithSumOfMoneyForDiscountGroups = GetPositionsForBonusThresholdDiscountGroupsShapingThePrice(sqlConnection, contractor, bonusThreshold, bonusPeriod);
                                        invoicesWithSumOfMoney.AddRange(invoicesWithSumOfMoneyForDiscountGroups);
                                    }
                                    else 
                                    { 
                                        var invoicesWithSumOfMoneyForDiscountGroups = GetPositionsForBonusThresholdDiscountGroups(sqlConnection, contractor, bonusThreshold, bonusPeriod);
                                        invoicesWithSumOfMoney.AddRange(invoicesWithSumOfMoneyForDiscountGroups);
                                    } 
                                }
                            
                                // Example: invoice 7 returned by the prefix query with gross 123
                                // and VAT 23, and by a group query with gross 246 and VAT 46,
                                // becomes one entry with gross 369 and VAT 69; the name is the
                                // first non-null one.
                                invoicesWithSumOfMoney = invoicesWithSumOfMoney.GroupBy(p => p.InvoiceId).Select(g => new InvoiceWithSumOfMoney
                                {
                                    InvoiceId = g.Key,
                                    InvoiceName = g.Select(p => p.InvoiceName).FirstOrDefault(n => n != null),
                                    SumOfMoneyGross = g.Sum(p => p.SumOfMoneyGross),
                                    SumOfVat = g.Sum(p => p.SumOfVat)
                                }).ToList();
                                if (invoicesWithSumOfMoney.Count > 0)
                                {
                                    // Read again for each period on the shared connection, so
                                    // invoices linked earlier in this run are excluded from later
                                    // periods and thresholds as well as those linked in earlier
                                    // runs.
                                    var existingInvoices = GetAllExistingInvoicesIds(sqlConnection); 
                                    FilterOutExistingInvoices(invoicesWithSumOfMoney, existingInvoices);

                                    // Every entry may have been removed by the filter, in which
                                    // case this period produces nothing.
                                    if (invoicesWithSumOfMoney.Count != 0)
                                    { 
                                        sumOfMoneyGross += invoicesWithSumOfMoney.Sum(p => p.SumOfMoneyGross);
                                        sumOfVat += invoicesWithSumOfMoney.Sum(p => p.SumOfVat);
                                        // Net is gross minus VAT over the remaining invoices; for
                                        // example, gross 1230 and VAT 230 give a net of 1000.
                                        netto = sumOfMoneyGross - sumOfVat;

                                        // Both bounds are inclusive: with minimum 1000 and maximum
                                        // 5000, a net of exactly 1000 or 5000 qualifies, while
                                        // 999.99 does not.
                                        if (netto >= bonusThreshold.BonusThresholdMinimumAmount && netto <= bonusThreshold.BonusThresholdMaximumAmount)
                                        { 
                                            // The bonus amount is the period net times the
                                            // threshold's percentage factor, rounded to two
                                            // decimals with halves away from zero; the creation
                                            // time comes from the local clock.
                                            BonusInvoice bonusInvoiceToAdd = new BonusInvoice
                                            {
                                                BonusThreshold = bonusThreshold,
                                                Contractor = contractor,
                                                CreationDate = DateTime.Now,
                                                DiscountPeriodStartdate = bonusPeriod.StartDate,
                                                DiscountPeriodEndDate = bonusPeriod.EndDate,
                                                Netto = Math.Round(netto * bonusThreshold.GetBonusPercentageForCalculation(), 2, MidpointRounding.AwayFromZero),
                                                Vat = VAT_RAT
                                            };

                                            // The number is read, used to build the name, and
                                            // written back before the insert, all on the shared
                                            // connection, so the name stored by InsertBonusInvoice
                                            // already holds it.
                                            NumerationRepository numRep = new NumerationRepository();
                                            int numerationNumber = numRep.GetNextNumberForCreatingDocument(BONUS_INVOICE_NUMERATION_DOC_TYPE, sqlConnection);

                                            bonusInvoiceToAdd.GenerateBonusInvoiceName(numerationNumber);

                                            numRep.UpdateNumberForCreatingDocument(numerationNumber, BONUS_INVOICE_NUMERATION_DOC_TYPE, sqlConnection);

                                            // The insert hands back the new key through RETURNING;
                                            // it is copied onto the object because the link rows
                                            // below need it.
                                            int insertedBonusInvoiceId = Convert.ToInt32(InsertBonusInvoice(sqlConnection, bonusInvoiceToAdd));

                                            bonusInvoiceToAdd.BonusInvoiceId = insertedBonusInvoiceId;

                                            // One link row is written per remaining source
                                            // invoice; these rows are what
                                            // GetAllExistingInvoicesIds reads to exclude invoices
                                            // later.
                                            foreach (var invoiceWithSumOfMoney in invoicesWithSumOfMoney)
                                            {
                                                InsertBonusInvoiceWithInvoice(sqlConnection, bonusInvoiceToAdd, invoiceWithSumOfMoney); 
                                            }

                                            // Only the id and name of each source invoice are kept
                                            // on the returned object; the per-invoice sums are
                                            // dropped.
                                            bonusInvoiceToAdd.Invoices = ConvertToInvoices(invoicesWithSumOfMoney);

                                            createdBonusInvoicesList.Add(bonusInvoiceToAdd);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Without a commit, disposing the transaction discards every insert and number
                    // update made above.
                    if (saveBonuses)
                    {
                        tran.Commit();
                    }
                }
            }
            result.CreatedBonusInvoices = createdBonusInvoicesList.ToArray();
            return result;
        }

        /// <summary>
        /// Copies the id and name of each entry into a new array; an empty input gives an empty
        /// array.
        /// </summary>
        private Invoice[] ConvertToInvoices(IEnumerable<InvoiceWithSumOfMoney> invoicesWithSumOfMoney)
        {
            List<Invoice> invoices = new List<Invoice>();
            
            foreach (var invoice in invoicesWithSumOfMoney)
            {
                invoices.Add(new Invoice { InvoiceId = invoice.InvoiceId, InvoiceName = invoice.InvoiceName});
            }

            return invoices.ToArray(); 
        }

        /// <summary>
        /// Loads the stored bonus invoices for every threshold of each contractor, active or not.
        /// It fills in their linked invoices and the passed contractor and threshold objects,
        /// running one query per threshold and one more per bonus invoice found.
        /// </summary>
        public BonusInvoice[] GetBonusInvoices(ContractorWithBonusesThresholds[] contractors)
        {
            List<BonusInvoice> bonusInvoices = new List<BonusInvoice>();

            using (var sqlConnection = SVDBManager.OpenConnection())
            {
                foreach (var contractor in contractors)
                {
                    foreach (var bonusThreshold in contractor.BonusThresholds)
                    {
                        var queryResult = GetBonusInvoicesQuery(sqlConnection, bonusThreshold.BonusThresholdId);

                        // The query result is buffered, so the objects changed here are the same
                        // ones added to the list below.
                        foreach (var bonusInvoice in queryResult)
                        {
                            var invoices = GetInvoicesAssignedToBonusInvoice(sqlConnection, bonusInvoice);
                            bonusInvoice.Invoices = invoices.ToArray();
                            bonusInvoice.Contractor = contractor;
                            bonusInvoice.BonusThreshold = bonusThreshold;
                        }

                        bonusInvoices.AddRange(queryResult);
                    }
                }
            }
            return bonusInvoices.ToArray();
        }

        /// <summary>
        /// Deletes each bonus invoice that has no print record, together with its link rows, in one
        /// transaction. A printed one is left in place and makes the method return false, but the
        /// others in the array are still deleted and committed. An empty array returns true.
        /// </summary>
        public bool DeleteBonusInvoice(BonusInvoice[] bonusInvoices)
        {
            bool result = true;
            using (var sqlConnection = SVDBManager.OpenConnection())
            {
                using (var tran = sqlConnection.BeginTransaction())
                { 
                    foreach (var bonusInvoice in bonusInvoices)
                    {
                        // The print check runs on the same connection as the deletes, one query
                        // per bonus invoice.
                        if (CountBonusInvoicePrints(sqlConnection, bonusInvoice.BonusInvoiceId) == 0)
                        {
                            // Link rows are removed before the bonus invoice itself, so none
                            // remain pointing at a deleted id.
                            DeleteInvoicesWithBonusInvoices(sqlConnection, bonusInvoice);
                            DeleteBonusInvoice(sqlConnection, bonusInvoice);
                        }
                        else 
                        {
                            result = false;
                        }
                    }

                    tran.Commit();
                }
            }
            return result;
        }

        /// <summary>
        /// True when at least one print record exists for the id; opens its own connection for the
        /// check.
        /// </summary>
        public bool CheckBonusInvoicePrinted(int bonusInvoiceId)
        {
            using (var sqlConnection = SVDBManager.OpenConnection())
            { 
                return CountBonusInvoicePrints(sqlConnection , bonusInvoiceId) != 0;
            }
        }

        /// <summary>
        /// Counts print rows whose document id equals the bonus invoice id and whose document type
        /// equals the fixed character passed as :rodzaj; callers treat any non-zero count as
        /// printed.
        /// </summary>
        private int CountBonusInvoicePrints(IDbConnection conn, int bonusInvoiceId)
        {
            var query =
                @"select count(*)
                                                        from prints p 
                                                        where p.document_id = :bonusInvoiceId 
							and document_type = :rodzaj";     
            return conn.ExecuteScalar<int>(query, new { bonusInvoiceId, rodzaj = '}' });
        }

        /// <summary>
        /// Opens a connection only for the count; returns zero when the threshold has no bonus
        /// invoices.
        /// </summary>
        public int CountBonusInvoicesForThreshold(int bonusThresholdId)
        {
            using (var sqlConnection = SVDBManager.OpenConnection())
            {
                return GetBonusInvoicesCountForTresholdQuery(sqlConnection, bonusThresholdId);
            }
        }

        /// <summary>
        /// Maps faktura_bonusowa columns onto BonusInvoice by alias; Contractor, BonusThreshold and
        /// Invoices stay unset and are filled in by GetBonusInvoices.
        /// </summary>
        private IEnumerable<BonusInvoice> GetBonusInvoicesQuery(IDbConnection conn, int bonusThresholdId)
        {

            // The prog_bonusowy join is tied only to the parameter, not to f_b, so rows come back
            // only when a threshold row with that id exists.
            string query =
                @"select f_b.faktura_bonusowa_id as BonusInvoiceId, 
                                                        f_b.nazwa_faktury as BonusInvoiceName, 
                                                        f_b.data_utworzenia as CreationDate, 
                                                        f_b.rabat_okres_poczatkowy as DiscountPeriodStartdate, 
                                                        f_b.rabat_okres_koncowy as DiscountPeriodEndDate, 
                                                        f_b.wartosc_netto as Netto, 
                                                        f_b.vat as Vat 
                                                        from faktura_bonusowa f_b 
                                                        join prog_bonusowy p_b on p_b.prog_id = :bonusThresholdId 
                                                        where f_b.prog_id = :bonusThresholdId";
            return conn.Query<BonusInvoice>(query, new { bonusThresholdId }, buffered: true);
        }

        /// <summary>
        /// Uses the same from, join and where clauses as GetBonusInvoicesQuery, so it counts the
        /// rows that query would return.
        /// </summary>
        private int GetBonusInvoicesCountForTresholdQuery(IDbConnection conn, int bonusThresholdId)
        {

            string query =
                @"select count(*)
                                                        from faktura_bonusowa f_b 
                                                        join prog_bonusowy p_b on p_b.prog_id = :bonusThresholdId 
                                                        where f_b.prog_id = :bonusThresholdId";
            return conn.ExecuteScalar<int>(query, new { bonusThresholdId });
        }

        /// <summary>
        /// Writes one link between a bonus invoice and a source invoice; BonusInvoiceId must
        /// already hold the key returned by InsertBonusInvoice.
        /// </summary>
        private void InsertBonusInvoiceWithInvoice(IDbConnection conn, BonusInvoice bonusInvoiceToAdd, InvoiceWithSumOfMoney invoiceWithSumOfMoney)
        {
            string query =
                @"insert into faktura_bonusowa_faktura  
                                            (faktura_bonusowa_id, doksp_id) 
                                            VALUES (:BonusInvoiceId, :InvoiceId)";
            conn.ExecuteScalar(query, new { bonusInvoiceToAdd.BonusInvoiceId, invoiceWithSumOfMoney.InvoiceId });
        }

        /// <summary>
        /// Inserts the bonus invoice and returns the generated faktura_bonusowa_id as an object,
        /// which the caller converts with Convert.ToInt32. BonusThreshold must be set because its
        /// id is read here, and the name must already be generated.
        /// </summary>
        private object InsertBonusInvoice(IDbConnection conn, BonusInvoice bonusInvoiceToAdd)
        {
            string query = 
                @"INSERT INTO faktura_bonusowa  
                            (nazwa_faktury, data_utworzenia, rabat_okres_poczatkowy, rabat_okres_koncowy, 
                            wartosc_netto, vat, prog_id) 
                            VALUES (:BonusInvoiceName, 
                            :CreationDate, :DiscountPeriodStartdate, 
                            :DiscountPeriodEndDate, :Netto, 
                            :Vat, :BonusThresholdId) 
                            RETURNING faktura_bonusowa_id";
            return conn.ExecuteScalar(query, new 
            { 
                bonusInvoiceToAdd.BonusInvoiceName,
                bonusInvoiceToAdd.CreationDate,
                bonusInvoiceToAdd.DiscountPeriodStartdate,
                bonusInvoiceToAdd.DiscountPeriodEndDate,
                bonusInvoiceToAdd.Netto,
                bonusInvoiceToAdd.Vat,
                BonusThresholdId = bonusInvoiceToAdd.BonusThreshold.BonusThresholdId
            });
        }
        
        /// <summary>
        /// Removes in place every entry whose invoice id is among the given ids; an empty set
        /// removes nothing.
        /// </summary>
        private void FilterOutExistingInvoices(List<InvoiceWithSumOfMoney> invoicesWithSumOfMoney, IEnumerable<int> existingInvoices)
        {
            invoicesWithSumOfMoney.RemoveAll(p => existingInvoices.Any(x => x == p.InvoiceId)); 
        }

        /// <summary>
        /// Reads every linked invoice id across all bonus invoices, not only those of one
        /// contractor or threshold.
        /// </summary>
        private IEnumerable<int> GetAllExistingInvoicesIds(IDbConnection conn)
        {
            string query = 
                @"select doksp_id 
                                                            from faktura_bonusowa_faktura";
            // Buffered, so the ids are read fully into memory before FilterOutExistingInvoices
            // scans them once per entry.
            return conn.Query<int>(query, buffered: true);
        }

        /// <summary>
        /// Returns the id and document number of each invoice linked to the given bonus invoice; a
        /// link whose dokument_sp row is missing is dropped by the inner join.
        /// </summary>
        private IEnumerable<Invoice> GetInvoicesAssignedToBonusInvoice(IDbConnection conn, BonusInvoice bonusInvoice)
        {
            string query =
                @"select f_b_f.doksp_id as InvoiceId, 
                                                        dok_sp.numer as InvoiceName 
                                                        from faktura_bonusowa_faktura f_b_f 
                                                        join dokument_sp dok_sp on dok_sp.doksp_id = f_b_f.doksp_id 
                                                        where f_b_f.faktura_bonusowa_id = :bonusInvoiceId";
            return conn.Query<Invoice>(query, new { bonusInvoice.BonusInvoiceId }, buffered: true);
        }

        /// <summary>
        /// Sums gross and VAT of the contractor's invoice lines whose article prefix is in the
        /// threshold's list, giving one row per invoice. Only documents of kind 'F' count, and
        /// issue dates are compared as dates with both ends inclusive, so a document issued late on
        /// the period's last day is included. Dapper expands the prefix sequence into the IN list.
        /// </summary>
        private IEnumerable<InvoiceWithSumOfMoney> GetPositionsForBonusThresholdPrefixes(IDbConnection conn, 
            ContractorWithBonusesThresholds contractor, BonusThreshold bonusThreshold, BonusPeriod bonusPeriod)
        {
            string query =
                @"select dok_sp.doksp_id as InvoiceId, 
							dok_sp.numer as InvoiceName, 
                                                    sum(p.wartosc_brutto) as SumOfMoneyGross, 
                                                    sum(p.wartosc_vat) as SumOfVat 
                                                    from dokument_sp dok_sp 
                                                    join pozycja p on p.doksp_id = dok_sp.doksp_id  
                                                    join artykul a on p.art_id = a.art_id and a.prefiks IN :prefixesParameters 
                                                    where dok_sp.kontr_id = :contrahentId and dok_sp.rodzaj = 'F' and DATE(dok_sp.data_wystawienia) >= DATE(:startDate) 
                                                    and DATE(dok_sp.data_wystawienia) <= DATE(:endDate) 
                                                    group by dok_sp.doksp_id";

            return conn.Query<InvoiceWithSumOfMoney>(query, new 
            { 
                prefixesParameters = bonusThreshold.Prefixes.Select(p => p.PrefixName),
                contrahentId = contractor.ContractorId,
                startDate = bonusPeriod.StartDate,
                endDate = bonusPeriod.EndDate
            }, buffered: true);
        }

        /// <summary>
        /// Works like the prefix query but matches articles by discount-group number, leaving out
        /// the lines whose article prefix is in the threshold's prefix list.
        /// </summary>
        private IEnumerable<InvoiceWithSumOfMoney> GetPositionsForBonusThresholdDiscountGroups(IDbConnection conn, 
            ContractorWithBonusesThresholds contractor, BonusThreshold bonusThreshold, BonusPeriod bonusPeriod)
        {
           // coalesce turns a missing prefix into an empty string, so articles without a prefix
           // are not dropped by NOT IN, which yields unknown for null.
           string query =
                @"select dok_sp.doksp_id as InvoiceId, 
                                                    dok_sp.numer as InvoiceName, 
                                                    sum(p.wartosc_brutto) as SumOfMoneyGross, 
                                                    sum(p.wartosc_vat) as SumOfVat 
                                                    from dokument_sp dok_sp 
                                                    join pozycja p on p.doksp_id = dok_sp.doksp_id  
                                                    join artykul a on p.art_id = a.art_id and a.nr_grupy_rabatowej IN :discountGroupIds 
                                                    and coalesce(a.prefiks, '') NOT IN :prefixesParameters 
                                                    where dok_sp.kontr_id = :contrahentId and dok_sp.rodzaj = 'F' and DATE(dok_sp.data_wystawienia) >= DATE(:startDate) 
                                                    and DATE(dok_sp.data_wystawienia) <= DATE(:endDate) 
                                                    group by dok_sp.doksp_id";

            // Discount groups are matched by their ids and prefixes by name, and Dapper expands
            // both sequences into lists.
            return conn.Query<InvoiceWithSumOfMoney>(query, new 
            { 
                discountGroupIds = bonusThreshold.DiscountGroups.Select(p => p.DiscountGroupId),
                prefixesParameters = bonusThreshold.Prefixes.Select(p => p.PrefixName),
                contrahentId = contractor.ContractorId,
                startDate = bonusPeriod.StartDate,
                endDate = bonusPeriod.EndDate
            }, buffered: true);
        }

        /// <summary>
        /// The SQL does not filter by group. Rows are grouped per invoice and per group-data value,
        /// and the group is matched in memory against that text. An invoice can therefore yield
        /// several rows, which are summed per invoice below. Lines whose article prefix is in the
        /// threshold's prefix list are left out, as in the discount-group query.
        /// </summary>
        private IEnumerable<InvoiceWithSumOfMoney> GetPositionsForBonusThresholdDiscountGroupsShapingThePrice(IDbConnection conn, 
            ContractorWithBonusesThresholds contractor, BonusThreshold bonusThreshold, BonusPeriod bonusPeriod)
        {

            // Grouping also by g_a.data means an invoice whose articles carry different group data
            // returns one row per distinct value.
            string query =
              @"select dok_sp.doksp_id as InvoiceId, 
                                                    dok_sp.numer as InvoiceName, 
                                                    sum(p.wartosc_brutto) as SumOfMoneyGross, 
                                                    sum(p.wartosc_vat) as SumOfVat, 
                                                    g_a.data as DiscountGroupInfo 
                                                    from dokument_sp dok_sp 
                                                    join pozycja p on p.doksp_id = dok_sp.doksp_id  
                                                    join artykul a on p.art_id = a.art_id 
                                                    join grupa_artykul g_a on g_a.article_id = a.art_id 
                                                    where dok_sp.kontr_id = :contrahentId and dok_sp.rodzaj = 'F' and DATE(dok_sp.data_wystawienia) >= DATE(:startDate) 
                                                    and coalesce(a.prefiks, '') NOT IN :prefixesParameters 
                                                    and DATE(dok_sp.data_wystawienia) <= DATE(:endDate) 
                                                    group by dok_sp.doksp_id, g_a.data";

            List<InvoiceWithSumOfMoney> invoiceWithSumOfMoneyList = new List<InvoiceWithSumOfMoney>();
            // Runs the query with the same parameters for each selected discount group and keeps
            // only the rows whose group data names that group.
            foreach (var discountGroup in bonusThreshold.DiscountGroups)
            {
                // Regex.IsMatch throws on a null input, so each joined grupa_artykul row must
                // carry group data.
                var invoicesWithDiscountGroupInfo = conn.Query<InvoiceWithSumOfMoneyAndDiscountGroupInfo>(query, new
                {
                    prefixesParameters = bonusThreshold.Prefixes.Select(p => p.PrefixName),
                    contrahentId = contractor.ContractorId,
                    startDate = bonusPeriod.StartDate,
                    endDate = bonusPeriod.EndDate
                }, buffered: true);

                // The group data is matched as text, with the whole id: id 5 does not match 50.
                var invoicesOfDiscountGroup = invoicesWithDiscountGroupInfo.Where(p => System.Text.RegularExpressions.Regex.IsMatch(p.DiscountGroupInfo, $"DiscountGroup\": {discountGroup.DiscountGroupId}(?!\\d)")).ToArray();
                // One entry is produced per invoice for each group. An invoice in two chosen
                // groups appears twice, once with each group's sums; the caller adds them up.
                HashSet<int> uniqueValues = new HashSet<int>(invoicesOfDiscountGroup.Select(p => p.InvoiceId));

                // Sums each distinct invoice's rows for this group: rows with gross 100 and 50 for
                // invoice 3 become one entry with gross 150, and the name is taken from its first
                // row.
                foreach (int uniqueInvoiceId in uniqueValues)
                {
                    var sumOfMoneyGross = invoicesOfDiscountGroup.Where(p => p.InvoiceId == uniqueInvoiceId).Sum(p => p.SumOfMoneyGross);
                    var sumOfVat = invoicesOfDiscountGroup.Where(p => p.InvoiceId == uniqueInvoiceId).Sum(p => p.SumOfVat);

                    invoiceWithSumOfMoneyList.Add(new InvoiceWithSumOfMoney
                    {
                        InvoiceId = uniqueInvoiceId,
                        InvoiceName = invoicesOfDiscountGroup.First(p => p.InvoiceId == uniqueInvoiceId).InvoiceName,
                        SumOfMoneyGross = sumOfMoneyGross,
                        SumOfVat = sumOfVat,
                    });
                }
            }

            // Entries from different groups are not merged here; GenerateBonusInvoices merges them
            // per invoice.
            return invoiceWithSumOfMoneyList; 
        }

        /// <summary>
        /// Removes the bonus invoice row by id; its link rows must already be gone, as the public
        /// DeleteBonusInvoice ensures.
        /// </summary>
        private void DeleteBonusInvoice(IDbConnection conn, BonusInvoice bonusInvoice)
        {
            string query =
                @"delete from faktura_bonusowa 
                                                 where faktura_bonusowa_id = :bonusInvoiceId";
            conn.Execute(query, new { bonusInvoice.BonusInvoiceId });
        }

        /// <summary>
        /// Removes every link row of the given bonus invoice, which lets its source invoices be
        /// counted again by a later generation run.
        /// </summary>
        private void DeleteInvoicesWithBonusInvoices(IDbConnection conn, BonusInvoice bonusInvoice)
        {
            string query = 
                @"delete from faktura_bonusowa_faktura 
                                                 where faktura_bonusowa_id = :bonusInvoiceId";
            conn.Execute(query, new { bonusInvoice.BonusInvoiceId });
        }

        /// <summary>
        /// Splits the threshold range into bonus periods by its cycle, compared with the enum
        /// member's name. Cycled periods start on the first and end on the last day of a month, so
        /// they can reach before the threshold start and past its end. An unmatched cycle value
        /// gives an empty list, and so does an end month before the start month for the cycled
        /// kinds.
        /// </summary>
        private List<BonusPeriod> GetBonusPeriods(BonusThreshold bonusThreshold)
        {
            List<BonusPeriod> bonusPeriods = new List<BonusPeriod>();
            var startDate = bonusThreshold.StartDate;
            var endDate = bonusThreshold.EndDate;

            if (bonusThreshold.BonusThresholdCycleValue == BonusThreshold.BonusThresholdCycleEnum.Once.ToString())
            {
                // A one-off cycle is not split; the whole threshold range is one period, with its
                // dates unchanged.
                bonusPeriods.Add(new BonusPeriod { StartDate = startDate, EndDate = endDate});
            }
            if (bonusThreshold.BonusThresholdCycleValue == BonusThreshold.BonusThresholdCycleEnum.Monthly.ToString())
            {
                // Counts the calendar months touched, both ends included: a range from mid-January
                // to early March of one year gives 0 × 12 + 3 − 1 + 1 = 3 full-month periods.
                int numberOfMonths = ((endDate.Year - startDate.Year) * 12) + endDate.Month - startDate.Month + 1;

                var date = startDate;
                for (int i = 0; i < numberOfMonths; i++)
                {
                    bonusPeriods.Add(new BonusPeriod 
                    { 
                        StartDate = new DateTime(date.Year, date.Month, 1), 
                        EndDate = new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month)) 
                    });
                    // Only the year and month of date are read, so a day clamped by AddMonths,
                    // such as 31 becoming 28, has no effect.
                    date = date.AddMonths(1);             
                }
            }
            if (bonusThreshold.BonusThresholdCycleValue == BonusThreshold.BonusThresholdCycleEnum.Quarterly.ToString())
            {
                // Declared decimal so the division below is not integer division and Math.Ceiling
                // can round a partial quarter up.
                decimal numberOfMonths = ((endDate.Year - startDate.Year) * 12) + endDate.Month - startDate.Month + 1;
                int numberOfMonthsFrequency = 3;
                // Example: 5 months give ceiling(5 / 3) = 2 quarters; starting in January these
                // are January to March and April to June, the second running a month past the
                // range.
                var numberOfBonusPeriods = Math.Ceiling(numberOfMonths / numberOfMonthsFrequency);
                var date = startDate;
                for (int i = 0; i < numberOfBonusPeriods; i++)
                {
                    var bonusPeriod = new BonusPeriod
                    {
                        StartDate = new DateTime(date.Year, date.Month, 1)
                    };
                    // Steps to the quarter's third month to set its end, then one more month so
                    // the next quarter starts right after it.
                    date = date.AddMonths(numberOfMonthsFrequency - 1);
                    bonusPeriod.EndDate = new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month));
                    bonusPeriods.Add(bonusPeriod);
                    date = date.AddMonths(1);
                }
            }
            if (bonusThreshold.BonusThresholdCycleValue == BonusThreshold.BonusThresholdCycleEnum.Annually.ToString())
            {
                // Example: 14 months starting in March give ceiling(14 / 12) = 2 periods, each
                // running from March to the following February.
                decimal numberOfMonths = ((endDate.Year - startDate.Year) * 12) + endDate.Month - startDate.Month + 1;
                int numberOfMonthsFrequency = 12;
                var numberOfBonusPeriods = Math.Ceiling(numberOfMonths / numberOfMonthsFrequency);
                var date = startDate; 
                for (int i = 0; i < numberOfBonusPeriods; i++)
                {
                    var bonusPeriod = new BonusPeriod
                    {
                        StartDate = new DateTime(date.Year, date.Month, 1)
                    };
                    // Uses the same stepping as the quarterly case, with twelve months per period.
                    date = date.AddMonths(numberOfMonthsFrequency - 1);
                    bonusPeriod.EndDate = new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month));
                    bonusPeriods.Add(bonusPeriod);
                    date = date.AddMonths(1); 
                }
            }

            // Periods come out in date order, since each starts the month after the previous one
            // ends.
            return bonusPeriods; 
        }
    }
}
