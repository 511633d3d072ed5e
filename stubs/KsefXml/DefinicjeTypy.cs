// Stand-in for the FA(3) schema classes (KsefXml, an outside library that is not served): the
// country code type of the shared e-Deklaracje type definitions that the FA(3) schema imports
// (here the EU member states, by their ISO codes).
using System.Xml.Serialization;

namespace KsefXml.Xml.Schematy.Dziedzinowe.Mf.Ed.DefinicjeTypy
{
    [XmlType(Namespace = "http://crd.gov.pl/xml/schematy/dziedzinowe/mf/2022/01/05/eD/DefinicjeTypy/")]
    public enum TKodKraju
    {
        AT, BE, BG, CY, CZ, DE, DK, EE, ES, FI, FR, GR, HR, HU, IE, IT, LT, LU, LV, MT, NL, PL, PT, RO,
        SE, SI, SK, XI
    }
}
