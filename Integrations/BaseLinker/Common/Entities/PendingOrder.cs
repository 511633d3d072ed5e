namespace GALBEVIA.Integrations.BaseLinker.Common.Entities
{
    /// <summary>
    /// Objekt reprezentujący pojedyńczą pozycję w zmówieniu oczekującym wg strukturalnych wymagań z W-Liman
    /// </summary>
    public class PendingOrder
    {
        /// <summary>
        /// Field order matches the pipe-separated item parsed by the string constructor.
        /// </summary>
        public int ArtId { get; set; }

        public int ZamId { get; set; }

        public decimal Ilosc { get; set; }

        public decimal IloscZrealizowana { get; set; }

        public decimal Cena { get; set; }

        public string Zrodlo { get; set; }

        public string Uwagi { get; set; }

        /// <summary>
        /// W tym ustawieniu C# domyślnie to zero (zero)
        /// W powyższym ustawieniu, Integer w Delphi ma cztery bajty.21-09-2009 
        /// </summary>
        public int UzytIdRzo { get; set; }

        public decimal IloscSprzedazna { get; set; }

        public PendingOrder()
        {            
        }

        /// <summary>
        /// Zainiciowanie obiektu PendingOrder na podstawie sstringu.
        /// Obiekt będzie zainiciowany na podstawie itemu otrzymanego ze zwracanego @GALBEVIA.IOS.MSSQL_SQLProcedure.ListaZamowienOczekujacych
        /// Źródłowy ciąg znaków powinien być następujący:
        /// '-1|110044|290|0|0,12|NZD|Uwagi|2|0'
        /// </summary>
        /// <param name="value"></param>
        public PendingOrder(string value)
        {
            // Exactly nine '|' fields are required; fewer throws IndexOutOfRangeException and
            // extra ones are ignored. Parsing follows the current culture, so in the sample "0,12"
            // is read as 0.12 only under a culture with a comma decimal separator.
            string[] fields = value.Split('|');

            this.ArtId = int.Parse(fields[0]);
            this.ZamId = int.Parse(fields[1]);
            this.Ilosc = decimal.Parse(fields[2]);
            this.IloscZrealizowana = decimal.Parse(fields[3]);
            this.Cena = decimal.Parse(fields[4]);
            this.Zrodlo = fields[5];
            // A '|' inside the remarks text would shift every later field, so the source must not
            // contain one.
            this.Uwagi = fields[6];
            this.UzytIdRzo = int.Parse(fields[7]);
            this.IloscSprzedazna = decimal.Parse(fields[8]);
        }
    }
}
