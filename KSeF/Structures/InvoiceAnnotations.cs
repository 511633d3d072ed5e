/*
 * Holds an invoice's annotation settings and gives each a default in the constructor. The five
 * sbyte flags start at 2. The three nested KsefXml objects start with their N-suffixed member set
 * to TWybor1.Item1.
 */
using KsefXml;

namespace GALBEVIA.KSeF.Structures
{
    public class InvoiceAnnotations
    {
        public sbyte P_16 { get; set; }
        public sbyte Samofakturowanie { get; set; }
        public sbyte P_18 { get; set; }
        public sbyte P_18A { get; set; }
        public FakturaFaAdnotacjeZwolnienie Zwolnienie { get; set; }
        public FakturaFaAdnotacjeNoweSrodkiTransportu NoweSrodkiTransportu { get; set; }
        public sbyte P_23 { get; set; }
        public FakturaFaAdnotacjePMarzy PMarzy { get; set; }
        //===========================================================
        public InvoiceAnnotations()
        {
            // Callers change individual flags after construction; any flag left alone keeps 2.
            P_16 = 2;
            Samofakturowanie = 2;
            P_18 = 2;
            P_18A = 2;
            // The value and its matching Specified flag are set together in each nested object;
            // with the flag left false the value would be marked absent.
            Zwolnienie = new FakturaFaAdnotacjeZwolnienie()
            {
                P_19N = TWybor1.Item1,
                P_19NSpecified = true
            };
            NoweSrodkiTransportu = new FakturaFaAdnotacjeNoweSrodkiTransportu()
            {
                P_22N = TWybor1.Item1,
                P_22NSpecified = true
            };
            P_23 = 2;
            PMarzy = new FakturaFaAdnotacjePMarzy()
            {
                P_PMarzyN = TWybor1.Item1,
                P_PMarzyNSpecified = true
            };
        }
    }
}
