// Stand-in for the FA(3) schema classes (KsefXml, an outside library that is not served): the
// invoice root, its header, the parties and the footer, with the schema's XML names and element
// order, optional values written only when their ...Specified flag is set. Only the members the
// project fills are here.
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using KsefXml.Xml.Schematy.Dziedzinowe.Mf.Ed.DefinicjeTypy;

namespace KsefXml
{
    [XmlType(AnonymousType = true, Namespace = Faktura.Ns)]
    [XmlRoot(Namespace = Faktura.Ns, IsNullable = false)]
    public class Faktura
    {
        public const string Ns = "http://crd.gov.pl/wzor/2025/06/25/13775/";

        public TNaglowek Naglowek { get; set; }
        public FakturaPodmiot1 Podmiot1 { get; set; }
        public FakturaPodmiot2 Podmiot2 { get; set; }
        public FakturaPodmiotUpowazniony PodmiotUpowazniony { get; set; }
        public FakturaFa Fa { get; set; }
        public FakturaStopka Stopka { get; set; }
    }

    [XmlType(Namespace = Faktura.Ns)]
    public class TNaglowek
    {
        public TNaglowekKodFormularza KodFormularza { get; set; }
        public TNaglowekWariantFormularza WariantFormularza { get; set; }
        public DateTime DataWytworzeniaFa { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = Faktura.Ns)]
    public class TNaglowekKodFormularza
    {
        [XmlAttribute("kodSystemowy")] public string KodSystemowy { get; set; } = "FA (3)";
        [XmlAttribute("wersjaSchemy")] public string WersjaSchemy { get; set; } = "1-0E";
        [XmlText] public TKodFormularza Value { get; set; } = TKodFormularza.FA;
    }

    [XmlType(Namespace = Faktura.Ns)]
    public enum TKodFormularza { FA }

    [XmlType(Namespace = Faktura.Ns)]
    public enum TNaglowekWariantFormularza { [XmlEnum("3")] Item3 }

    [XmlType(AnonymousType = true, Namespace = Faktura.Ns)]
    public class FakturaPodmiot1
    {
        public TKodyKrajowUE PrefiksPodatnika { get; set; }
        public TPodmiot1 DaneIdentyfikacyjne { get; set; }
        public TAdres Adres { get; set; }
        [XmlElement("DaneKontaktowe")] public List<FakturaPodmiot1DaneKontaktowe> DaneKontaktowe { get; } = new List<FakturaPodmiot1DaneKontaktowe>();
    }

    [XmlType(AnonymousType = true, Namespace = Faktura.Ns)]
    public class FakturaPodmiot1DaneKontaktowe
    {
        public string Email { get; set; }
        public string Telefon { get; set; }
    }

    [XmlType(Namespace = Faktura.Ns)]
    public class TPodmiot1
    {
        public string NIP { get; set; }
        public string Nazwa { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = Faktura.Ns)]
    public class FakturaPodmiot2
    {
        public TPodmiot2 DaneIdentyfikacyjne { get; set; }
        public TAdres Adres { get; set; }
        public FakturaPodmiot2JST JST { get; set; }
        public FakturaPodmiot2GV GV { get; set; }
    }

    /// <summary>The buyer's identification: NIP, or EU code and VAT number, or another id.</summary>
    [XmlType(Namespace = Faktura.Ns)]
    public class TPodmiot2
    {
        public string NIP { get; set; }
        public TKodyKrajowUE KodUE { get; set; }
        [XmlIgnore] public bool KodUESpecified { get; set; }
        public string NrVatUE { get; set; }
        public string NrID { get; set; }
        public string Nazwa { get; set; }
    }

    [XmlType(Namespace = Faktura.Ns)]
    public enum FakturaPodmiot2JST { [XmlEnum("1")] Item1, [XmlEnum("2")] Item2 }

    [XmlType(Namespace = Faktura.Ns)]
    public enum FakturaPodmiot2GV { [XmlEnum("1")] Item1, [XmlEnum("2")] Item2 }

    [XmlType(AnonymousType = true, Namespace = Faktura.Ns)]
    public class FakturaPodmiotUpowazniony
    {
    }

    [XmlType(Namespace = Faktura.Ns)]
    public class TAdres
    {
        public TKodKraju KodKraju { get; set; }
        public string AdresL1 { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = Faktura.Ns)]
    public class FakturaStopka
    {
        [XmlElement("Rejestry")] public List<FakturaStopkaRejestry> Rejestry { get; } = new List<FakturaStopkaRejestry>();
    }

    [XmlType(AnonymousType = true, Namespace = Faktura.Ns)]
    public class FakturaStopkaRejestry
    {
        public string PelnaNazwa { get; set; }
    }
}
