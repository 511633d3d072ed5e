// Stand-in for the ERP's settings reader (SelroTro.ObiektyDanych.CLConfig): the ERP's global
// settings, read by name from the konfiguracja_globalna table.
using System.Linq;
using Dapper;
using SelroTro.MotoDB;

namespace SelroTro.ObiektyDanych
{
    public partial class CLConfig
    {
        /// <summary>The value of a global setting, null when it is not set.</summary>
        public static string OdczytajWartoscGlobal(string nazwa)
        {
            using (var connection = SVDBManager.OpenConnection())
                return connection.Query<string>("select wartosc from konfiguracja_globalna where nazwa = :nazwa", new { nazwa }).FirstOrDefault();
        }
    }
}
