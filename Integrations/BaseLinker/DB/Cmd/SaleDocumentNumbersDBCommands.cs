/*
 * Maintains document_x_external, which links an external identifier to RZ, WZ, receipe and invoice
 * numbers, each with a creation date, and turns such numbers into document ids. Rows are read by
 * external id or by WZ number. Both write methods match rows on external_id and then re-read the
 * row through GetDocumentNumbersWithExternalId, so the caller gets the stored state back.
 * UpdateDocumentXExternalReservation writes only the RZ part and can insert.
 * UpdateDocumentXExternal only updates, writing each number that arrives with its date.
 * GetLatestDocumentId picks one number by priority and returns the newest matching id from
 * dokument_sp or dokument_mag.
 */
using SelroTro.MotoDB;
using GALBEVIA.Integrations.BaseLinker.Common.Entities;
using System;
using System.Data;
using Dapper;
using System.Linq;
using System.Text;

namespace GALBEVIA.Integrations.BaseLinker.DB.Cmd
{
    public class SaleDocumentNumbersDBCommands
    {
        /// <summary>
        /// Get processing document numbers from external identifier
        /// </summary>
        /// <param name="externalIds">External identifiers</param>
        /// <returns>Found processing numbers, null when no identifiers were given</returns>
        public OrderProcessingDocumentNumbers[] GetDocumentNumbersWithExternalId(string[] externalIds)
        {
            // A null array returns null rather than an empty array, so callers have to handle both
            // results.
            if (externalIds == null)
            {
                return null;
            }

            #region sql_query
            StringBuilder sql = new StringBuilder();
            sql.AppendLine("SELECT ");
            sql.AppendLine(" id AS Id, ");
            sql.AppendLine(" external_id AS ExternalId, ");
            sql.AppendLine(" number_rz AS RZNumber,");
            sql.AppendLine(" number_wz AS WZNumber,");
            sql.AppendLine(" number_receipe AS ReceipeNumber,");
            sql.AppendLine(" number_invoice AS InvoiceNumber,");
            sql.AppendLine(" date_number_rz AS RZNumberCreationDate,");
            sql.AppendLine(" date_number_wz AS WZNumberCreationDate,");
            sql.AppendLine(" date_number_receipe AS ReceipeNumberCreationDate,");
            sql.AppendLine(" date_number_invoice AS InvoiceNumberCreationDate");
            sql.AppendLine("FROM document_x_external");
            // Dapper expands the ext_ids array into one parameter per element for the IN list. An
            // empty array yields no rows instead of invalid SQL.
            sql.AppendLine("WHERE external_id IN :ext_ids ");
            #endregion
            #region queryExec
            var parms = new
            {
                ext_ids = externalIds
            };

            try
            {
                using (IDbConnection dbConnection = SVDBManager.OpenConnection())
                {
                    // When nothing matches, this path returns an empty array and never null.
                    return dbConnection.Query<OrderProcessingDocumentNumbers>(sql.ToString(), parms).ToArray();
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            #endregion
        }

        /// <summary>
        /// Get processing document numbers based on WZ number
        /// </summary>
        /// <param name="wzNumbers">WZ numbers</param>
        /// <returns>Found processing numbers, null when no numbers were given</returns>
        public OrderProcessingDocumentNumbers[] GetDocumentNumbersWithWZNumber(string[] wzNumbers)
        {
            // Uses the same contract as the external-id lookup: null input gives null, and
            // otherwise every row whose number_wz is in the list is returned, possibly none.
            if (wzNumbers == null)
            {
                return null;
            }

            #region sql_query
            StringBuilder sql = new StringBuilder();
            sql.AppendLine("SELECT ");
            sql.AppendLine(" id AS Id, ");
            sql.AppendLine(" external_id AS ExternalId, ");
            sql.AppendLine(" number_rz AS RZNumber,");
            sql.AppendLine(" number_wz AS WZNumber,");
            sql.AppendLine(" number_receipe AS ReceipeNumber,");
            sql.AppendLine(" number_invoice AS InvoiceNumber,");
            sql.AppendLine(" date_number_rz AS RZNumberCreationDate,");
            sql.AppendLine(" date_number_wz AS WZNumberCreationDate,");
            sql.AppendLine(" date_number_receipe AS ReceipeNumberCreationDate,");
            sql.AppendLine(" date_number_invoice AS InvoiceNumberCreationDate");
            sql.AppendLine("FROM document_x_external");
            // Dapper expands wzNumbers into the IN list in the same way as ext_ids above.
            sql.AppendLine("WHERE number_wz IN :wzNumbers ");
            #endregion

            #region query_exec
            var parms = new
            {
                wzNumbers = wzNumbers
            };

            try
            {
                using (IDbConnection dbConnection = SVDBManager.OpenConnection())
                {
                    return dbConnection.Query<OrderProcessingDocumentNumbers>(sql.ToString(), parms).ToArray();
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            #endregion
        }
        /// <summary>
        /// When Id is 0, a new link row is inserted. Otherwise the RZ number and date are updated
        /// on the row with the same ExternalId, and Id itself plays no part in the UPDATE. Only the
        /// RZ columns are ever written, whatever else the object carries.
        /// </summary>
        public OrderProcessingDocumentNumbers UpdateDocumentXExternalReservation(OrderProcessingDocumentNumbers processingNumbers)
        {
            #region sql_query
            StringBuilder sqlQUERY = new StringBuilder();           

            if (processingNumbers.Id == 0)
            {
                sqlQUERY.AppendLine("INSERT INTO document_x_external ");
                sqlQUERY.AppendLine("    (external_id, number_rz, date_number_rz )");
                sqlQUERY.AppendLine("VALUES (:ExternalId, :RZNumber, :RZNumberCreationDate)");
            }
            else
            {
                sqlQUERY.AppendLine("UPDATE document_x_external ");
                sqlQUERY.AppendLine("SET ");
                sqlQUERY.AppendLine("    number_rz =:RZNumber, ");
                sqlQUERY.AppendLine("    date_number_rz =:RZNumberCreationDate ");
                sqlQUERY.AppendLine("WHERE");
                sqlQUERY.AppendLine(" external_id =:ExternalId ");
            } 
            #endregion
            #region query_ex
            try
            {
                using (IDbConnection dbConnection = SVDBManager.OpenConnection())
                {
                    // Dapper binds :ExternalId, :RZNumber and :RZNumberCreationDate from the
                    // properties of processingNumbers with the same names.
                    dbConnection.Execute(sqlQUERY.ToString(), processingNumbers);
                }

                // The INSERT does not set Id, so a new row's Id comes only from this re-read.
                // First throws if no row has that ExternalId, for example after an UPDATE for an
                // external id that was never inserted.
                return
                   GetDocumentNumbersWithExternalId(new string[] { processingNumbers.ExternalId }).First();
            }
            catch (Exception e)
            {
                throw e;
            }

            #endregion
        }
        /// <summary>
        /// Update existing processing number with provided data
        /// </summary>
        /// <param name="processingNumbers">Processing numbers. External identifier used to identify existing record. </param>
        /// <returns>Updated processing numbers</returns>
        public OrderProcessingDocumentNumbers UpdateDocumentXExternal(OrderProcessingDocumentNumbers processingNumbers)
        {
            #region sql_query
            StringBuilder sqlQUERY = new StringBuilder();         
            sqlQUERY.AppendLine("UPDATE document_x_external ");
            sqlQUERY.AppendLine("SET ");
            // This item gives every generated statement at least one SET entry, so the comma trim
            // further down always leaves a valid list.
            sqlQUERY.AppendLine("    external_id =:ExternalId,");

            // A number is written only together with its date; a number without a date is left out
            // instead of being stored undated (with none, only external_id is set to itself).
            if (!string.IsNullOrEmpty(processingNumbers.RZNumber))
            {
                // Empty strings are skipped just like null, so this method can never clear a
                // stored number or date. It can only add values or overwrite them.
                if (processingNumbers.RZNumberCreationDate.HasValue)
                {
                    sqlQUERY.AppendLine("    number_rz =:RZNumber,");
                    sqlQUERY.AppendLine("    date_number_rz =:RZNumberCreationDate,");
                }
            }
            if (!string.IsNullOrEmpty(processingNumbers.WZNumber))
            {
                if (processingNumbers.WZNumberCreationDate.HasValue)
                {
                    sqlQUERY.AppendLine("    number_wz =:WZNumber,");
                    sqlQUERY.AppendLine("    date_number_wz =:WZNumberCreationDate,");
                }
            }
            if (!string.IsNullOrEmpty(processingNumbers.ReceipeNumber))
            {
                if (processingNumbers.ReceipeNumberCreationDate.HasValue)
                {
                    sqlQUERY.AppendLine("    number_receipe =:ReceipeNumber,");
                    sqlQUERY.AppendLine("    date_number_receipe =:ReceipeNumberCreationDate,");
                }
            }       
            if (!string.IsNullOrEmpty(processingNumbers.InvoiceNumber))
            {
                if (processingNumbers.InvoiceNumberCreationDate.HasValue)
                {
                    sqlQUERY.AppendLine("    number_invoice =:InvoiceNumber,");
                    sqlQUERY.AppendLine("    date_number_invoice =:InvoiceNumberCreationDate,");
                }
            }
            //remuve unnecessary comma
            sqlQUERY = new StringBuilder(sqlQUERY.ToString().Trim().TrimEnd(',') + Environment.NewLine)
                                     .AppendLine("WHERE");
            // Example: with only WZNumber and its date set, the text ends "number_wz =:WZNumber,\n
            // date_number_wz =:WZNumberCreationDate,\n". Trim drops the final newline so that
            // TrimEnd can remove the last comma, and a newline is added back before WHERE.
            sqlQUERY.AppendLine(" external_id =:ExternalId ");
            #endregion
            #region query_ex
            try
            {
                using (IDbConnection dbConnection = SVDBManager.OpenConnection())
                {
                    // When no row has this ExternalId, zero rows are affected and no error is
                    // raised. FirstOrDefault below then returns null, whereas the reservation
                    // method's First throws.
                    dbConnection.Execute(sqlQUERY.ToString(), processingNumbers);
                }

                //Get updated element
                return
                    GetDocumentNumbersWithExternalId(new string[] { processingNumbers.ExternalId }).FirstOrDefault();
            }
            catch (Exception e)
            {
                throw e;
            }
            #endregion
        }
        /// <summary>
        /// Get newest dokument id based on provided document numbers.
        /// </summary>
        /// <param name="dokNumbers">Document numbers</param>
        /// <returns>ID of newest dokument</returns>
        public int GetLatestDocumentId(OrderProcessingDocumentNumbers dokNumbers)
        {
            #region data_validate
            // Both a null argument and an IsEmpty() result raise ArgumentNullException, which is
            // created without a parameter name.
            if (dokNumbers == null || dokNumbers.IsEmpty())
            {
                throw new ArgumentNullException();
            }
            #endregion

            #region sql_query
            StringBuilder sql = new StringBuilder();
            string numberPattern = null;

            // Only one number is used, checked in the order InvoiceNumber, ReceipeNumber,
            // WZNumber, RZNumber. Invoice and receipe numbers are searched in dokument_sp, while
            // WZ and RZ numbers are searched in dokument_mag. Example: when both WZNumber and
            // InvoiceNumber are set, only the invoice number is looked up.
            if (!string.IsNullOrEmpty(dokNumbers.InvoiceNumber))
            {
                // Whole-number match, so for example "FV/12" does not match "FV/123"; the highest
                // id among the matches is taken as the newest.
                numberPattern = dokNumbers.InvoiceNumber;
                sql.AppendLine("SELECT doksp_id FROM dokument_sp WHERE numer = :numberPattern ORDER BY doksp_id DESC");
            }
            else if (!string.IsNullOrEmpty(dokNumbers.ReceipeNumber))
            {   
                numberPattern = dokNumbers.ReceipeNumber;
                sql.AppendLine("SELECT doksp_id FROM dokument_sp WHERE numer = :numberPattern ORDER BY doksp_id DESC");
            }
            else if (!string.IsNullOrEmpty(dokNumbers.WZNumber))
            {   
                numberPattern = dokNumbers.WZNumber;
                sql.AppendLine("SELECT dokmag_id FROM dokument_mag WHERE numer = :numberPattern ORDER BY dokmag_id DESC");
            }
            else if (!string.IsNullOrEmpty(dokNumbers.RZNumber))
            {   
                numberPattern = dokNumbers.RZNumber;
                sql.AppendLine("SELECT dokmag_id FROM dokument_mag WHERE numer = :numberPattern ORDER BY dokmag_id DESC");
            } 
            #endregion

            #region query_ex
            var parms = new
            {
                numberPattern = numberPattern
            };

            try
            {
                using (IDbConnection dbConnection = SVDBManager.OpenConnection())
                {
                    // ExecuteScalar reads the first column of the first row, which the descending
                    // order makes the highest id. When no document matches, Dapper returns 0.
                    return dbConnection.ExecuteScalar<int>(sql.ToString(), parms);
                }
            }
            catch (Exception e)
            {
                throw e;
            } 
            #endregion
        }
    }
}
