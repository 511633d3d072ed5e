// Stand-in for the ERP's article prefixes (SelroTro.ObiektyDanych.Prefiksy): the prefixes of the
// articles in the database, in order.
using System.Collections.Generic;
using System.Linq;
using Dapper;
using SelroTro.MotoDB;

namespace SelroTro.ObiektyDanych
{
    public class Prefiksy
    {
        /// <summary>Prefix (Key) and its name (Value, here the prefix itself).</summary>
        public static Dictionary<string, string> ZwrocPrefiksy()
        {
            using (var conn = SVDBManager.OpenConnection())
                return conn.Query<string>("select distinct prefiks from artykul where prefiks is not null order by prefiks")
                    .ToDictionary(p => p, p => p);
        }
    }
}
