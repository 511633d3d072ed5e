// Stand-in for the FA(3) schema classes (KsefXml, an outside library that is not served): the
// schema's enumerations, with the values the project names (XmlEnum gives the value written).
using System.Xml.Serialization;

namespace KsefXml
{
    [XmlType(Namespace = Faktura.Ns)]
    public enum TWybor1 { [XmlEnum("1")] Item1 }

    [XmlType(Namespace = Faktura.Ns)]
    public enum TWybor1_2 { [XmlEnum("1")] Item1, [XmlEnum("2")] Item2 }

    [XmlType(Namespace = Faktura.Ns)]
    public enum TRodzajFaktury { VAT, KOR }

    [XmlType(Namespace = Faktura.Ns)]
    public enum TTypKorekty { [XmlEnum("1")] Item1, [XmlEnum("2")] Item2 }

    [XmlType(Namespace = Faktura.Ns)]
    public enum TStawkaPodatku
    {
        [XmlEnum("23")] Item23, [XmlEnum("22")] Item22, [XmlEnum("8")] Item8, [XmlEnum("7")] Item7,
        [XmlEnum("5")] Item5, [XmlEnum("0 KR")] Item0_KR, [XmlEnum("0 WDT")] Item0_WDT, [XmlEnum("0 EX")] Item0_EX
    }

    [XmlType(Namespace = Faktura.Ns)]
    public enum TGTU { GTU_01, GTU_02, GTU_03, GTU_04, GTU_05, GTU_06, GTU_07, GTU_08, GTU_09, GTU_10, GTU_11, GTU_12, GTU_13 }

    [XmlType(Namespace = Faktura.Ns)]
    public enum TKodWaluty { PLN, EUR, CZK, USD, JPY, AUD, SEK, GBP }

    /// <summary>Member states' codes in the form the EU VAT numbers carry (Greece is EL).</summary>
    [XmlType(Namespace = Faktura.Ns)]
    public enum TKodyKrajowUE { AT, BE, BG, CY, CZ, DE, DK, EE, EL, ES, FI, FR, HR, HU, IE, IT, LT, LU, LV, MT, NL, PL, PT, RO, SE, SI, SK, XI }
}
