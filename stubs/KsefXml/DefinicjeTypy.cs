// Stand-in for the FA(3) schema classes (KsefXml, an outside library that is not served): the
// country code type of the shared e-Deklaracje type definitions that the FA(3) schema imports
// (here the European countries).
using System.Xml.Serialization;

namespace KsefXml.Xml.Schematy.Dziedzinowe.Mf.Ed.DefinicjeTypy
{
    [XmlType(Namespace = "http://crd.gov.pl/xml/schematy/dziedzinowe/mf/2022/01/05/eD/DefinicjeTypy/")]
    public enum TKodKraju
    {
        AT, BE, BG, CH, CY, CZ, DE, DK, EE, ES, FI, FR, GB, GR, HR, HU, IE, IS, IT, LI, LT, LU, LV,
        MT, NL, NO, PL, PT, RO, SE, SI, SK, UA, XI
    }
}
