/*
 * Draws the next category id from the PostgreSQL sequence artykul_category_category_id_seq, for
 * use as the Id when a category is inserted.
 */
using System;
using System.Data;
using System.Reflection;
using Dapper;
using SelroTro.MotoDB;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Interface;

namespace GALBEVIA.Articles.AttributesAndCategories.Repository.Infrastructure
{
    public class CategoryIdGenerator : ICategoryIdGenerator
    {

        public int GenerateId()
        {
            string sql = "SELECT nextval('artykul_category_category_id_seq') ";

            try
            {
                using (IDbConnection activeConnection = SVDBManager.OpenConnection())
                {
                    // nextval advances the sequence on every call, even if the id is never used,
                    // so ids can have gaps.
                    return activeConnection.QuerySingle<int>(sql);
                }
            }
            catch (Exception exc)
            {
                new SVLog().ZapiszBlad(MethodBase.GetCurrentMethod().Name ?? ""
                    , $"Niepowodzenie Generowania Id Kategorii w CategoryIdGenerator",
                    exc);

                throw exc;
            }
        }
    }
}
