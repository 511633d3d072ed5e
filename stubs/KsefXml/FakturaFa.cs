// Stand-in for the FA(3) schema classes (KsefXml, an outside library that is not served): the
// invoice body (Fa) with its per-rate amounts, annotations, rows, correction data, settlement and
// payment, in the schema's element order, optional values written only when ...Specified is set.
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace KsefXml
{
    [XmlType(AnonymousType = true, Namespace = Faktura.Ns)]
    public class FakturaFa
    {
        public TKodWaluty KodWaluty { get; set; }
        [XmlElement(DataType = "date")] public DateTime P_1 { get; set; }
        public string P_1M { get; set; }
        public string P_2 { get; set; }
        [XmlElement(DataType = "date")] public DateTime P_6 { get; set; }
        public decimal P_13_1 { get; set; }
        [XmlIgnore] public bool P_13_1Specified { get; set; }
        public decimal P_14_1 { get; set; }
        [XmlIgnore] public bool P_14_1Specified { get; set; }
        public decimal P_14_1W { get; set; }
        [XmlIgnore] public bool P_14_1WSpecified { get; set; }
        public decimal P_13_2 { get; set; }
        [XmlIgnore] public bool P_13_2Specified { get; set; }
        public decimal P_14_2 { get; set; }
        [XmlIgnore] public bool P_14_2Specified { get; set; }
        public decimal P_14_2W { get; set; }
        [XmlIgnore] public bool P_14_2WSpecified { get; set; }
        public decimal P_13_3 { get; set; }
        [XmlIgnore] public bool P_13_3Specified { get; set; }
        public decimal P_14_3 { get; set; }
        [XmlIgnore] public bool P_14_3Specified { get; set; }
        public decimal P_14_3W { get; set; }
        [XmlIgnore] public bool P_14_3WSpecified { get; set; }
        public decimal P_13_6_1 { get; set; }
        [XmlIgnore] public bool P_13_6_1Specified { get; set; }
        public decimal P_13_6_2 { get; set; }
        [XmlIgnore] public bool P_13_6_2Specified { get; set; }
        public decimal P_13_6_3 { get; set; }
        [XmlIgnore] public bool P_13_6_3Specified { get; set; }
        public decimal P_15 { get; set; }
        public decimal KursWalutyZ { get; set; }
        [XmlIgnore] public bool KursWalutyZSpecified { get; set; }
        public FakturaFaAdnotacje Adnotacje { get; set; }
        public TRodzajFaktury RodzajFaktury { get; set; }
        public TTypKorekty TypKorekty { get; set; }
        [XmlIgnore] public bool TypKorektySpecified { get; set; }
        [XmlElement("DaneFaKorygowanej")] public List<FakturaFaDaneFaKorygowanej> DaneFaKorygowanej { get; } = new List<FakturaFaDaneFaKorygowanej>();
        [XmlElement("FaWiersz")] public List<FakturaFaFaWiersz> FaWiersz { get; } = new List<FakturaFaFaWiersz>();
        public FakturaFaRozliczenie Rozliczenie { get; set; }
        public FakturaFaPlatnosc Platnosc { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = Faktura.Ns)]
    public class FakturaFaAdnotacje
    {
        public TWybor1_2 P_16 { get; set; }
        public TWybor1_2 P_17 { get; set; }
        public TWybor1_2 P_18 { get; set; }
        public TWybor1_2 P_18A { get; set; }
        public FakturaFaAdnotacjeZwolnienie Zwolnienie { get; set; }
        public FakturaFaAdnotacjeNoweSrodkiTransportu NoweSrodkiTransportu { get; set; }
        public TWybor1_2 P_23 { get; set; }
        public FakturaFaAdnotacjePMarzy PMarzy { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = Faktura.Ns)]
    public class FakturaFaAdnotacjeZwolnienie
    {
        public TWybor1 P_19N { get; set; }
        [XmlIgnore] public bool P_19NSpecified { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = Faktura.Ns)]
    public class FakturaFaAdnotacjeNoweSrodkiTransportu
    {
        public TWybor1 P_22N { get; set; }
        [XmlIgnore] public bool P_22NSpecified { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = Faktura.Ns)]
    public class FakturaFaAdnotacjePMarzy
    {
        public TWybor1 P_PMarzyN { get; set; }
        [XmlIgnore] public bool P_PMarzyNSpecified { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = Faktura.Ns)]
    public class FakturaFaDaneFaKorygowanej
    {
        [XmlElement(DataType = "date")] public DateTime DataWystFaKorygowanej { get; set; }
        public string NrFaKorygowanej { get; set; }
        public TWybor1 NrKSeF { get; set; }
        [XmlIgnore] public bool NrKSeFSpecified { get; set; }
        public string NrKSeFFaKorygowanej { get; set; }
        public TWybor1 NrKSeFN { get; set; }
        [XmlIgnore] public bool NrKSeFNSpecified { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = Faktura.Ns)]
    public class FakturaFaFaWiersz
    {
        public ulong NrWierszaFa { get; set; }
        public string UU_ID { get; set; }
        public string P_7 { get; set; }
        public string Indeks { get; set; }
        public string P_8A { get; set; }
        public decimal P_8B { get; set; }
        [XmlIgnore] public bool P_8BSpecified { get; set; }
        public decimal P_9A { get; set; }
        [XmlIgnore] public bool P_9ASpecified { get; set; }
        public decimal P_11 { get; set; }
        [XmlIgnore] public bool P_11Specified { get; set; }
        public TStawkaPodatku P_12 { get; set; }
        [XmlIgnore] public bool P_12Specified { get; set; }
        public TWybor1 P_12_Zal_15 { get; set; }
        [XmlIgnore] public bool P_12_Zal_15Specified { get; set; }
        public TGTU GTU { get; set; }
        [XmlIgnore] public bool GTUSpecified { get; set; }
        public decimal KursWaluty { get; set; }
        [XmlIgnore] public bool KursWalutySpecified { get; set; }
        public TWybor1 StanPrzed { get; set; }
        [XmlIgnore] public bool StanPrzedSpecified { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = Faktura.Ns)]
    public class FakturaFaRozliczenie
    {
        public decimal DoRozliczenia { get; set; }
        [XmlIgnore] public bool DoRozliczeniaSpecified { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = Faktura.Ns)]
    public class FakturaFaPlatnosc
    {
        [XmlElement("TerminPlatnosci")] public List<FakturaFaPlatnoscTerminPlatnosci> TerminPlatnosci { get; } = new List<FakturaFaPlatnoscTerminPlatnosci>();
        [XmlElement("RachunekBankowy")] public List<TRachunekBankowy> RachunekBankowy { get; } = new List<TRachunekBankowy>();
    }

    [XmlType(AnonymousType = true, Namespace = Faktura.Ns)]
    public class FakturaFaPlatnoscTerminPlatnosci
    {
        [XmlElement(DataType = "date")] public DateTime Termin { get; set; }
        [XmlIgnore] public bool TerminSpecified { get; set; }
    }

    [XmlType(Namespace = Faktura.Ns)]
    public class TRachunekBankowy
    {
        public string NrRB { get; set; }
    }
}
