// Stand-in for the ERP's document numbering (SelroTro.MotoDB.Numeration.NumerationRepository): the
// last number given per document type, kept in the numeracja table.
using System.Data;
using Dapper;

namespace SelroTro.MotoDB.Numeration
{
    public class NumerationRepository
    {
        public int GetNextNumberForCreatingDocument(string documentType, IDbConnection connection)
            => connection.ExecuteScalar<int?>("select numer from mbiz.numeracja where rodzaj_dokumentu = :documentType", new { documentType }).GetValueOrDefault() + 1;

        public void UpdateNumberForCreatingDocument(int number, string documentType, IDbConnection connection)
            => connection.Execute(@"insert into mbiz.numeracja (rodzaj_dokumentu, numer) values (:documentType, :number)
                                    on conflict (rodzaj_dokumentu) do update set numer = excluded.numer", new { documentType, number });
    }
}
