/*
 * Hands out new attribute ids from the PostgreSQL sequence mbiz.artykul_atrybut_attribute_id_seq,
 * opening one connection per call and logging and rethrowing on failure.
 */
using System;
using System.Data;
using System.Reflection;
using Dapper;
using SelroTro.MotoDB;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Interface;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Interface.Repository;
using GALBEVIA.Articles.AttributesAndCategories.Repository.Extensions;

namespace GALBEVIA.Articles.AttributesAndCategories.Repository.Infrastructure
{
    public class AttributeIdGenerator : IAttributeIdGenerator
    {
        public AttributeIdGenerator()
        {
        }

        public int GenerateId()
        {
            // nextval advances the sequence on every call, even when the id is never used, so ids
            // are unique but can have gaps.
            string sql = "SELECT nextval('mbiz.artykul_atrybut_attribute_id_seq') ";

            try
            {
                using (IDbConnection connection = SVDBManager.OpenConnection())
                {
                    return connection.QuerySingle<int>(sql);
                }
            }
            catch (Exception ex)
            {
                new SVLog().ZapiszBlad(MethodBase.GetCurrentMethod().Name??"",
                        "Niepowodzenie generowania Id w AttributeIdGenerator", ex);
                throw ex;
            }
        }
    }
}
