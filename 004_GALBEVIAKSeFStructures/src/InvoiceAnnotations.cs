using GALBEVIA.KSeF.Schemas.KSeF_ver2;

namespace GALBEVIA.KSeF.Structures
{
    public class InvoiceAnnotations
    {
        public sbyte P_16 { get; set; }
        public sbyte Samofakturowanie { get; set; }
        public sbyte P_18 { get; set; }
        public sbyte P_18A { get; set; }
        public FakturaFAAdnotacjeZwolnienie Zwolnienie { get; set; }
        public FakturaFAAdnotacjeNoweSrodkiTransportu NoweSrodkiTransportu { get; set; }
        public sbyte P_23 { get; set; }
        public FakturaFAAdnotacjePMarzy PMarzy { get; set; }
        //===========================================================
        public InvoiceAnnotations()
        {
            // Every flag starts at 2 and each choice group starts at its "N" element set to 1, so
            // a new instance describes an invoice with none of these annotations applied.
            P_16 = 2;
            Samofakturowanie = 2;
            P_18 = 2;
            P_18A = 2;
            // Items and ItemsElementName are parallel arrays: the value at index 0 is written
            // under the element name at index 0, so both must keep the same length and order.
            Zwolnienie = new FakturaFAAdnotacjeZwolnienie()
            {
                Items = new object[] { (sbyte)1 },
                ItemsElementName = new ItemsChoiceType2[] { ItemsChoiceType2.P_19N }
            };
            NoweSrodkiTransportu = new FakturaFAAdnotacjeNoweSrodkiTransportu()
            {
                Items = new object[] { (sbyte)1 },
                ItemsElementName = new ItemsChoiceType4[] { ItemsChoiceType4.P_22N }
            };
            P_23 = 2;
            PMarzy = new FakturaFAAdnotacjePMarzy()
            {
                Items = new sbyte[] { 1 },
                ItemsElementName = new ItemsChoiceType5[] { ItemsChoiceType5.P_PMarzyN }
            };
        }
    }
}
