/*
 * Builds KSeF structured e-invoices (KsefXml.Faktura) for a sales document and saves their XML.
 * UtworzFakture and UtworzKorekte drive the flow. Each loads the document, seller and buyer
 * through svs, runs the per-line calculations, and fills the header, both parties, the body, the
 * rows and the footer through the private Create and Utworz helpers. Both return null after
 * showing and logging any error, so callers must check the result. SaveInvoiceXMLToDataBase is a
 * separate step: it serializes a finished invoice and stores the text under its invoice number.
 */
using KsefXml;
using KsefXml.Xml.Schematy.Dziedzinowe.Mf.Ed.DefinicjeTypy;
using SelroTro.MotoDB;
using SelroTro.ObiektyDanych;
using SelroTro.Ogolne;
using GALBEVIA.KSeF.Structures;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;

namespace GALBEVIA.KSeF.Client
{
    /// <summary>
    /// Holds no state between calls other than the two data-access fields, so one instance can
    /// build several invoices in turn.
    /// </summary>
    public class KSeFFactory
    {
        /// <summary>
        /// Error log used by both builder methods' catch blocks; each failure is written under the
        /// label "CreateInvoice".
        /// </summary>
        private SelroTro.MotoDB.SVLog svl = new SelroTro.MotoDB.SVLog();

        /// <summary>
        /// Data access for every read of invoice data, parties, positions and VAT tables, and for
        /// the final XML save; all loads are keyed by the document id passed in.
        /// </summary>
        private SelroTro.MotoDB.SVSprzedaz svs = new SelroTro.MotoDB.SVSprzedaz();

        /// <summary>
        /// Polish user-facing messages thrown as Exception text; the builders' catch blocks show
        /// ex.Message to the user, so these are exactly what the user reads.
        /// </summary>
        private static class KSeFFactoryErrorCommunicates
        {
            public const string LoadingDataError = "Wystąpił błąd przy wczytywaniu danych";

            public const string IncorrectNIPError = "Nie można wysłać faktury do systemu KSeF dla kontrahenta nie posiadającego numeru NIP";

            public const string IncorrectInvoiceTypeError = "Nie można wysłać korekty dla faktury bez nadanego numeru KSeF";

            public const string IncorrectCityCodeError = "Kod pocztowy jest niepoprawny lub nie został podany";

            public const string BlednyKodUE = "Błędny kod kraju w numerze NIP klienta UE";
        }

        public KSeFFactory()
        {
        }

        /// <summary>
        /// Serializes the invoice to indented UTF-8 XML, stores it through svs under
        /// invoice.Fa.P_2, and returns the same text. Fa must already be filled, because its P_2 is
        /// the storage key.
        /// </summary>
        public string SaveInvoiceXMLToDataBase(KsefXml.Faktura invoice)
        {
            string xmlText = "";

            XmlSerializer serializer = new XmlSerializer(typeof(KsefXml.Faktura));

            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
            // Registers the schema namespace as the default, unprefixed one, so elements carry no
            // prefix and the serializer adds no extra xsi/xsd declarations.
            namespaces.Add("", "http://crd.gov.pl/wzor/2025/06/25/13775/");

            // UTF8Encoding(false) writes no byte-order mark, so the decoded string below does not
            // start with an invisible U+FEFF character.
            XmlWriterSettings settings = new XmlWriterSettings
            {
                Encoding = new UTF8Encoding(false),
                Indent = true
            };

            using (MemoryStream ms = new MemoryStream())
            {
                using (XmlWriter writer = XmlWriter.Create(ms, settings))
                {
                    serializer.Serialize(writer, invoice, namespaces);
                }

                // The stream is read only after the writer's using block ends; disposing the
                // writer flushes its buffer, and reading earlier could return truncated XML.
                xmlText = Encoding.UTF8.GetString(ms.ToArray());

                svs.SaveXMLInvoice(invoice.Fa.P_2, xmlText);
            }

            return xmlText;
        }

        /// <summary>
        /// Builds a regular invoice for document doksp_id. When paragonowa is true, the rows come
        /// from the linked document named by IDPowiazanego, while totals and calculations still
        /// come from doksp_id's own positions. Any exception, including parse errors in ids or GTU
        /// codes, leads to a message box, a log entry and a null return.
        /// </summary>
        public KsefXml.Faktura UtworzFakture(int doksp_id, bool paragonowa)
        {
            try
            {
                InvoiceData invoiceData = svs.LoadInvoiceDataFromDatabase(doksp_id);

                Contrahent subject = svs.LoadBranchData(doksp_id);

                Contrahent contrahent = svs.LoadContrahentData(doksp_id);

                // All three loads must succeed before anything else runs; a missing seller, buyer
                // or document aborts with the loading message.
                if (invoiceData is null || subject is null || contrahent is null)
                {
                    throw new Exception(KSeFFactoryErrorCommunicates.LoadingDataError);
                }

                InvoiceLine[] tblInvoiceLines = svs.LoadInvoicePositions(doksp_id, false);

                Dictionary<int, CLPozycjaObl> listaObl = new Dictionary<int, CLPozycjaObl>();

                foreach(InvoiceLine invoiceLine in tblInvoiceLines)
                {
                    CLPozycjaObl pozycjaObl = new CLPozycjaObl(invoiceLine.CenaNetto,
                            invoiceLine.Ilosc, invoiceLine.ProcentVat, "INNE",
                            invoiceLine.CenaNettoPrzed, invoiceLine.IloscPrzed, invoiceData.Skonto, false, false);

                    // Each calculation is keyed by PozId, under which UtworzWierszeFaktury looks it
                    // up. A duplicate PozId overwrites the earlier entry.
                    listaObl[invoiceLine.PozId] = pozycjaObl;
                }

                // The calculation object runs over all positions at once with the document's
                // exchange rate and recalculation mode. WykonajObliczenia is called before
                // PrzygotujTabeleVat and UtworzWierszeFaktury read its per-rate sums and per-line
                // discounted prices.
                CLObliczenia oblicz = new CLObliczenia(listaObl, invoiceData.Kurs, false, (PrzeliczanieDok)invoiceData.SposobPrzelicz, true);
                oblicz.WykonajObliczenia();

                // Uses the stored VAT table when it has entries and otherwise rebuilds one from
                // the calculation, so CreateInvoiceBody always gets per-rate totals.
                Dictionary<decimal, TabelaVat> vatTable = PrzygotujTabeleVat(svs.ZwrocTabeleVat(doksp_id), oblicz);

                // The buyer's NIP must reduce to exactly 10 digits after FormatNIP strips
                // everything else; for example "12-34" leaves 4 digits and is rejected.
                if (CheckIfIncorrectNIP(contrahent.NIP)) throw new Exception(KSeFFactoryErrorCommunicates.IncorrectNIPError);


                // int.Parse throws FormatException if IDPowiazanego is empty or not numeric, which
                // ends in the catch block and a null result. Each reloaded line's PozId is then
                // looked up in listaObl, which was keyed from doksp_id's own positions.
                if (paragonowa)
                {
                    // Pobranie towarów FS przy użyciu IDPowiązanego (identyfikator faktury sprzedażowej przypisanej do FVO)
                    tblInvoiceLines = svs.LoadInvoicePositions(int.Parse(invoiceData.IDPowiazanego), false);
                }

                // Utworzenie listy pozycji wchodzących w skład Faktury
                invoiceData.WierszeFa = UtworzWierszeFaktury(tblInvoiceLines, contrahent.RodzajKraj, invoiceData.Kurs, listaObl);
                // Rows and annotations are stored on invoiceData first because CreateInvoiceBody
                // copies them from there into the body.
                invoiceData.Adnotacje = CreateInvoiceAnnotations(contrahent.RodzajKraj);

                // Utworzenie struktury faktury przesyłanej do MF
                KsefXml.Faktura fakturaXML = new KsefXml.Faktura();

                fakturaXML.Naglowek = CreateInvoiceHeader();

                fakturaXML.Podmiot1 = CreateInvoiceSubject1(subject);

                fakturaXML.Podmiot2 = CreateInvoiceSubject2(contrahent);

                // No authorised third party is sent on these invoices.
                fakturaXML.PodmiotUpowazniony = null;

                fakturaXML.Fa = CreateInvoiceBody(invoiceData, vatTable, contrahent.RodzajKraj);
                // The amount to settle equals the body's gross total P_15, so Fa must be built
                // before this assignment.
                fakturaXML.Fa.Rozliczenie = new FakturaFaRozliczenie()
                {
                    DoRozliczenia = fakturaXML.Fa.P_15,
                    DoRozliczeniaSpecified = true,
                };

                // One payment term (the document's due date) and one bank account, the seller
                // branch's, are emitted.
                fakturaXML.Fa.Platnosc = UtworzPlatnosc(invoiceData.TerminPlatnosci, subject.NrKontaBankowego);

                fakturaXML.Stopka = new FakturaStopka();
                // The footer registry entry repeats the seller's full name.
                fakturaXML.Stopka.Rejestry.Add(new FakturaStopkaRejestry() { PelnaNazwa = subject.Nazwa });


                return fakturaXML;
            }
            catch (Exception ex)
            {
                // Shows the message to the user, logs the full exception and returns null instead
                // of rethrowing, so no exception reaches the caller.
                new CLKomunikaty().Informacja(ex.Message);

                svl.ZapiszBlad("CreateInvoice", "", ex);

                return null;
            }

        }

        /// <summary>
        /// Wraps a single due date and a single account number into the payment section;
        /// TerminSpecified is set so the serializer writes the date.
        /// </summary>
        private FakturaFaPlatnosc UtworzPlatnosc(DateTime terminPlatnosci, string nrKontaBankowego)
        {
            FakturaFaPlatnosc platnosci = new FakturaFaPlatnosc();
            platnosci.TerminPlatnosci.Add(new FakturaFaPlatnoscTerminPlatnosci()
            {
                Termin = terminPlatnosci,
                TerminSpecified = true
            });

            platnosci.RachunekBankowy.Add(new TRachunekBankowy()
            {
                NrRB = nrKontaBankowego
            });

            return platnosci;
        }

        /// <summary>
        /// Returns the given table unchanged if it has entries. Otherwise it builds one entry per
        /// VAT rate found in the calculation's net sums, in both document currency and PLN. Each of
        /// the six per-rate dictionaries is indexed with the same key, so they must all hold the
        /// rates present in WartoscDlaStawki_Netto.
        /// </summary>
        private Dictionary<decimal, TabelaVat> PrzygotujTabeleVat(Dictionary<decimal, TabelaVat> dictionary, CLObliczenia oblicz)
        {
            if (dictionary != null && dictionary.Count > 0) return dictionary;
            Dictionary<decimal, TabelaVat> rekonstruowanaTabela = new Dictionary<decimal, TabelaVat>();

            foreach (decimal stawkaVat in oblicz.WartoscDlaStawki_Netto.Keys)
            {
                TabelaVat tabelaVat = new TabelaVat();

                tabelaVat.netto_wal = oblicz.WartoscDlaStawki_Netto[stawkaVat];
                tabelaVat.vat_wal = oblicz.WartoscDlaStawki_Vat[stawkaVat];
                tabelaVat.brutto_wal = oblicz.WartoscDlaStawki_Brutto[stawkaVat];
                tabelaVat.netto_pln = oblicz.WartoscDlaStawki_NettoPLN[stawkaVat];
                tabelaVat.vat_pln = oblicz.WartoscDlaStawki_VatPLN[stawkaVat];
                tabelaVat.brutto_pln = oblicz.WartoscDlaStawki_BruttoPLN[stawkaVat];

                rekonstruowanaTabela[stawkaVat] = tabelaVat;
            }

            return rekonstruowanaTabela;
        }

        /// <summary>
        /// Builds a correction invoice for dokspId. The document named by IDPowiazanego is read as
        /// the corrected original, supplying its issue date, number and any KSeF number. Unlike
        /// UtworzFakture, the stored VAT table is used as is and no payment or settlement sections
        /// are added. Errors are handled the same way, with a null return.
        /// </summary>
        public KsefXml.Faktura UtworzKorekte(int dokspId)
        {
            try
            {
                InvoiceData invoiceDataKorekcji = svs.LoadInvoiceDataFromDatabase(dokspId);
                InvoiceData invoiceDataPierwotnej = null;

                Contrahent subject = svs.LoadBranchData(dokspId);

                Contrahent contrahent = svs.LoadContrahentData(dokspId);

                if (invoiceDataKorekcji is null || subject is null || contrahent is null)
                {
                    throw new Exception(KSeFFactoryErrorCommunicates.LoadingDataError);
                }

                // Positions are loaded with the flag set to true, and the calculation below also
                // gets true in the same position, so the per-line before-correction values used by
                // UtworzWierszeKorekty are available.
                InvoiceLine[] tblInvoiceLines = svs.LoadInvoicePositions(dokspId, true);

                Dictionary<int, CLPozycjaObl> listaObl = new Dictionary<int, CLPozycjaObl>();

                foreach (InvoiceLine invoiceLine in tblInvoiceLines)
                {
                    CLPozycjaObl pozycjaObl = new CLPozycjaObl(invoiceLine.CenaNetto,
                            invoiceLine.Ilosc, invoiceLine.ProcentVat, "INNE",
                            invoiceLine.CenaNettoPrzed, invoiceLine.IloscPrzed, invoiceDataKorekcji.Skonto, false, false);

                    listaObl[invoiceLine.PozId] = pozycjaObl;
                }

                CLObliczenia oblicz = new CLObliczenia(listaObl, invoiceDataKorekcji.Kurs, true, (PrzeliczanieDok)invoiceDataKorekcji.SposobPrzelicz, true);
                oblicz.WykonajObliczenia();

                // The stored table is passed straight to CreateInvoiceBody; an empty table gives
                // no rate bands and a zero P_15.
                Dictionary<decimal, TabelaVat> vatTable = svs.ZwrocTabeleVat(dokspId);


                if (CheckIfIncorrectNIP(contrahent.NIP)) throw new Exception(KSeFFactoryErrorCommunicates.IncorrectNIPError);
                // Loaded after the NIP check; a non-numeric IDPowiazanego throws here and ends in
                // the catch block.
                invoiceDataPierwotnej = svs.LoadInvoiceDataFromDatabase(int.Parse(invoiceDataKorekcji.IDPowiazanego));


                // Set before CreateInvoiceBody, which copies RodzajFaktury into the body.
                invoiceDataKorekcji.RodzajFaktury = TRodzajFaktury.KOR;

                // Utworzenie listy pozycji wchodzących w skład Korekty
                invoiceDataKorekcji.WierszeFa = UtworzWierszeKorekty(tblInvoiceLines, contrahent.RodzajKraj, invoiceDataKorekcji.Kurs, listaObl);
                invoiceDataKorekcji.Adnotacje = CreateInvoiceAnnotations(contrahent.RodzajKraj);

                // Utworzenie struktury korekty przesyłanej do MF
                KsefXml.Faktura fakturaXML = new KsefXml.Faktura();

                fakturaXML.Naglowek = CreateInvoiceHeader();

                fakturaXML.Podmiot1 = CreateInvoiceSubject1(subject);

                fakturaXML.Podmiot2 = CreateInvoiceSubject2(contrahent);

                fakturaXML.PodmiotUpowazniony = null;

                fakturaXML.Fa = CreateInvoiceBody(invoiceDataKorekcji, vatTable, contrahent.RodzajKraj);

                // Compares issue dates in days. For example, a correction issued 3 days after the
                // original (TotalDays 3 > 1) gets Item2, while one issued on the same or the next
                // day (TotalDays 0 or 1) gets Item1.
                if ((invoiceDataKorekcji.DataWystawienia - invoiceDataPierwotnej.DataWystawienia).TotalDays > 1) fakturaXML.Fa.TypKorekty = TTypKorekty.Item2;
                else fakturaXML.Fa.TypKorekty = TTypKorekty.Item1;

                fakturaXML.Fa.TypKorektySpecified = true;



                // Identifies the corrected invoice by its issue date and number. If the original
                // has a KSeF number, the NrKSeF choice is set and that number is sent; otherwise
                // only the NrKSeFN choice is set. Exactly one of the two Specified flags is
                // therefore true.
                KsefXml.FakturaFaDaneFaKorygowanej daneFaKorygowanej = new FakturaFaDaneFaKorygowanej();
                daneFaKorygowanej.DataWystFaKorygowanej = invoiceDataPierwotnej.DataWystawienia;
                daneFaKorygowanej.NrFaKorygowanej = invoiceDataPierwotnej.NumerFa;

                // Jeżeli numer KSeF jest dostępny
                if (!string.IsNullOrEmpty(invoiceDataPierwotnej.NrKSeF))
                {
                    // Wypełnienie tagu NrKSeF
                    daneFaKorygowanej.NrKSeF = TWybor1.Item1;

                    // Wypełnienie tagu NrKSeFFaKorygowanej
                    daneFaKorygowanej.NrKSeFFaKorygowanej = invoiceDataPierwotnej.NrKSeF;
                    daneFaKorygowanej.NrKSeFSpecified = true;
                }
                else
                {
                    // Wypełnienie tagu NrKSeFN
                    daneFaKorygowanej.NrKSeFN = TWybor1.Item1;
                    daneFaKorygowanej.NrKSeFNSpecified = true;
                }

                fakturaXML.Fa.DaneFaKorygowanej.Add(daneFaKorygowanej);

                fakturaXML.Stopka = new FakturaStopka();
                fakturaXML.Stopka.Rejestry.Add(new FakturaStopkaRejestry() { PelnaNazwa = subject.Nazwa });

                return fakturaXML;
            }
            catch (Exception ex)
            {
                // Same handling as in UtworzFakture, including the "CreateInvoice" log label.
                new CLKomunikaty().Informacja(ex.Message);

                svl.ZapiszBlad("CreateInvoice", "", ex);

                return null;
            }

        }

        /// <summary>
        /// The creation timestamp is local DateTime.Now at build time, not the document's issue
        /// date; the form variant is fixed at Item3 and the form code is a default instance.
        /// </summary>
        private TNaglowek CreateInvoiceHeader()
        {
            return new TNaglowek()
            {
                DataWytworzeniaFa = DateTime.Now,
                WariantFormularza = TNaglowekWariantFormularza.Item3,
                KodFormularza = new TNaglowekKodFormularza()
            };
        }

        /// <summary>
        /// Builds the seller: the tax prefix is always PL, the NIP is reduced to digits, and the
        /// address comes from the separate street and house-number fields without a flat number.
        /// Exactly one contact entry, with e-mail and phone, is added.
        /// </summary>
        private FakturaPodmiot1 CreateInvoiceSubject1(Contrahent subject)
        {
            FakturaPodmiot1 podmiot = new FakturaPodmiot1
            {
                PrefiksPodatnika = TKodyKrajowUE.PL,
                DaneIdentyfikacyjne = CreateSubject1(FormatNIP(subject.NIP), subject.Nazwa),
                Adres = CreatePolishAddressOfSubject(subject.NrDomu, subject.Miejscowosc, subject.KodPocztowy, ulica: subject.Ulica)
            };

            podmiot.DaneKontaktowe.Add(CreateContactDetailsOfSubject1(subject.EMail, subject.Telefon));
            return podmiot;
        }

        /// <summary>
        /// Builds the buyer in one of three ways. It first tries the company record returned for
        /// the buyer's NIP, then an EU buyer from the stored data, and finally a domestic or other
        /// buyer. Each path sends JST and GV as Item2. Every path formats the postal code, so a
        /// code with fewer than five digits aborts the invoice.
        /// </summary>
        private FakturaPodmiot2 CreateInvoiceSubject2(Contrahent subject)
        {
            CEIDGClass cEIDGClass = new CEIDGClass();
            Firma company = cEIDGClass.GetCompany(subject.NIP);
            // The company record is used only when its status is "AKTYWNY" and its building,
            // street and postal code are all non-null; the city is not checked. The NIP then comes
            // from the record's owner, not from the stored contractor.
            if (company != null && company.status == "AKTYWNY" && (company.adresDzialalnosci.budynek != null && company.adresDzialalnosci.ulica != null && company.adresDzialalnosci.kod != null))
            {
                return new FakturaPodmiot2
                {
                    DaneIdentyfikacyjne = CreateSubject2(FormatNIP(company.wlasciciel.nip), company.nazwa),
                    Adres = CreatePolishAddressOfSubject(company.adresDzialalnosci.budynek, company.adresDzialalnosci.miasto, company.adresDzialalnosci.kod, company.adresDzialalnosci.ulica, company.adresDzialalnosci.lokal),
                    JST = FakturaPodmiot2JST.Item2,
                    GV = FakturaPodmiot2GV.Item2
                };
            }

            // Fallback path: the street and number are split from the combined Ulica_Nr field, not
            // from separate fields as for the seller.
            TPodmiot2 tPodmiot2 = new TPodmiot2();
            string nr_domu;
            string nr_lokalu;
            string ulica;
            SeparateStreetAndBuilding(subject, out nr_domu, out nr_lokalu, out ulica);
            // For an EU buyer the first two characters of the stored NIP are the country code, for
            // example "DE" from "DE123456789".
            if (subject.RodzajKraj == "U")
            {
                string countryCode = subject.NIP.Substring(0, 2);
                TKodyKrajowUE kodUE;
                TKodKraju kodKraju;
                try
                {
                    // Both enum parses ignore case and must succeed. If either fails, for example
                    // with a code missing from one of the two lists, the bad-EU-code message is
                    // thrown.
                    kodUE = (TKodyKrajowUE)Enum.Parse(typeof(TKodyKrajowUE), countryCode, ignoreCase: true);
                    kodKraju = (TKodKraju)Enum.Parse(typeof(TKodKraju), countryCode, ignoreCase: true);
                }
                catch
                {
                    throw new Exception(KSeFFactoryErrorCommunicates.BlednyKodUE);
                }

                tPodmiot2.KodUESpecified = true;
                tPodmiot2.KodUE = kodUE;
                tPodmiot2.NrVatUE = subject.Nipx;
                tPodmiot2.Nazwa = subject.Nazwa;
                // The address is built as Polish and then its country code is replaced with the
                // parsed EU country; NrVatUE takes Nipx, not the NIP.
                TAdres tAdres = CreatePolishAddressOfSubject(nr_domu, subject.Miejscowosc, subject.KodPocztowy, ulica, nr_lokalu);
                tAdres.KodKraju = kodKraju;
                return new FakturaPodmiot2
                {
                    Adres = tAdres,
                    DaneIdentyfikacyjne = tPodmiot2,
                    JST = FakturaPodmiot2JST.Item2,
                    GV = FakturaPodmiot2GV.Item2
                };
            }

            // Reached for any country kind other than "U", including blank or unknown values.
            tPodmiot2.Nazwa = subject.Nazwa;
            // A domestic buyer's NIP goes into the NIP field; any other buyer's id into NrID.
            if (subject.RodzajKraj == "K") tPodmiot2.NIP = FormatNIP(subject.NIP);
            else tPodmiot2.NrID = subject.NIP;
            return new FakturaPodmiot2
            {
                DaneIdentyfikacyjne = tPodmiot2,
                Adres = CreatePolishAddressOfSubject(nr_domu, subject.Miejscowosc, subject.KodPocztowy, ulica, nr_lokalu),
                JST = FakturaPodmiot2JST.Item2,
                GV = FakturaPodmiot2GV.Item2
            };
        }

        /// <summary>
        /// Splits a combined "street number[/flat]" string into its parts; all three outputs stay
        /// null when the input is null or blank.
        /// </summary>
        private static void SeparateStreetAndBuilding(Contrahent subject, out string nr_domu, out string nr_lokalu, out string ulica)
        {
            nr_domu = null;
            nr_lokalu = null;
            ulica = null;
            if (string.IsNullOrWhiteSpace(subject.Ulica_Nr)) return;
            List<string> parts = new List<string>();
            string[] tokens = subject.Ulica_Nr.Split(' ');
            foreach (string item in tokens)
            {
                if (item != "" && item != " ") parts.Add(item);
            }

            // The address is split on single spaces and empty tokens are dropped. An empty or
            // blank Ulica_Nr has returned above with every part null.
            // If the last token has no digit, the token before it is taken as the number. For
            // example, "Długa 12 A" gives the number "12" and the street "Długa". "Długa 12/3"
            // gives house "12" and flat "3".
            string nr = parts[parts.Count - 1];
            // A trailing token with no digit is treated as a suffix only when at least one token
            // precedes it. A lone "Rynek" takes the else branch instead.
            if (!nr.Any((char x) => char.IsNumber(x)) && parts.Count > 1)
            {
                // Only the trailing " " + token is removed, not the same characters inside the
                // street name.
                ulica = Regex.Replace(subject.Ulica_Nr, " " + Regex.Escape(nr) + " *$", "");
                // The number is the second-to-last token, and the street is what remains after
                // both trailing tokens are cut off.
                nr = parts[parts.Count - 2].Trim();
                ulica = Regex.Replace(ulica, " " + Regex.Escape(nr) + " *$", "").Trim();
            }
            else
            {
                // Here the pattern requires a leading space, so a single-token input such as
                // "Rynek" or "12" is left unchanged as the street.
                ulica = Regex.Replace(subject.Ulica_Nr, " " + Regex.Escape(parts[parts.Count - 1]) + " *$", "");
            }

            // Only the first two '/' segments are used; "12/3/4" gives house "12" and flat "3".
            if (nr.Contains('/'))
            {
                nr_domu = nr.Split('/')[0];
                nr_lokalu = nr.Split('/')[1];
            }
            else
            {
                nr_domu = nr;
            }

            // Catches the single-token case: "Rynek" gives house "Rynek" with a null street, so
            // the street is not printed twice.
            if (nr_domu == ulica) ulica = null;
        }

        /// <summary>
        /// Maps the per-rate VAT table onto the fixed rate fields of the invoice body and copies
        /// header data, type, annotations and rows from invoice. Rates other than 23/22, 8/7, 5 and
        /// 0 get no band but still count in the gross total.
        /// </summary>
        private FakturaFa CreateInvoiceBody(InvoiceData invoice, Dictionary<decimal, TabelaVat> tabVat, string rodzajKraj)
        {
            decimal wartoscNetto_23 = 0M;
            decimal wartoscVat_23 = 0M;
            decimal wartoscVatPLN_23 = 0M;

            decimal wartoscNetto_8 = 0M;
            decimal wartoscVat_8 = 0M;
            decimal wartoscVatPLN_8 = 0M;

            decimal wartoscNetto_5 = 0M;
            decimal wartoscVat_5 = 0M;
            decimal wartoscVatPLN_5 = 0M;

            decimal wartoscNetto_0_UE = 0M;
            decimal wartoscNetto_0_Export = 0M;
            decimal wartoscNetto_0_Krajowa = 0M;

            TabelaVat tabelaVat = null;

            // The 23% band falls back to a 22% entry only when no 23% entry exists; if both exist,
            // the 22% amounts are left out of the band.
            if (!tabVat.TryGetValue(23, out tabelaVat))
            {
                tabVat.TryGetValue(22, out tabelaVat);
            }

            if (tabelaVat != null)
            {
                wartoscNetto_23 = tabelaVat.netto_wal;
                wartoscVat_23 = tabelaVat.vat_wal;
                wartoscVatPLN_23 = tabelaVat.vat_pln;
            }

            tabelaVat = null;

            // Same rule for the 8% band with 7% as the fallback.
            if (!tabVat.TryGetValue(8, out tabelaVat))
            {
                tabVat.TryGetValue(7, out tabelaVat);
            }

            if (tabelaVat != null)
            {
                wartoscNetto_8 = tabelaVat.netto_wal;
                wartoscVat_8 = tabelaVat.vat_wal;
                wartoscVatPLN_8 = tabelaVat.vat_pln;
            }

            tabelaVat = null;

            tabVat.TryGetValue(5, out tabelaVat);

            if (tabelaVat != null)
            {
                wartoscNetto_5 = tabelaVat.netto_wal;
                wartoscVat_5 = tabelaVat.vat_wal;
                wartoscVatPLN_5 = tabelaVat.vat_pln;
            }

            tabelaVat = null;

            // A 0% entry is routed by the buyer's country kind: "K" domestic, "U" EU, "N" export.
            // Any other kind leaves it out of every band.
            tabVat.TryGetValue(0, out tabelaVat);

            if (tabelaVat != null)
            {
                if (rodzajKraj == "K") wartoscNetto_0_Krajowa = tabelaVat.netto_wal;
                if (rodzajKraj == "U") wartoscNetto_0_UE = tabelaVat.netto_wal;
                if (rodzajKraj == "N") wartoscNetto_0_Export = tabelaVat.netto_wal;
            }

            FakturaFa body = new FakturaFa
            {
                KodWaluty = ReturnCurrencyCode(invoice.SymbolWaluty),
                P_1 = invoice.DataWystawienia,
                P_1M = invoice.MiejsceWystawienia,
                P_2 = invoice.NumerFa,
                P_6 = invoice.DataSprzedazy
            };

            // A band is written only when its net amount is non-zero. Its PLN VAT field is marked
            // only for a foreign rate, so at Kurs 1.00 only net and VAT are sent.
            if (wartoscNetto_23 != 0M)
            {
                body.P_13_1 = wartoscNetto_23;
                body.P_14_1 = wartoscVat_23;
                body.P_14_1W = wartoscVatPLN_23;

                body.P_13_1Specified = true;
                body.P_14_1Specified = true;
                body.P_14_1WSpecified = invoice.Kurs != 1.00M;
            }

            if (wartoscNetto_8 != 0M)
            {
                body.P_13_2 = wartoscNetto_8;
                body.P_14_2 = wartoscVat_8;
                body.P_14_2W = wartoscVatPLN_8;

                body.P_13_2Specified = true;
                body.P_14_2Specified = true;
                body.P_14_2WSpecified = invoice.Kurs != 1.00M;
            }

            if (wartoscNetto_5 != 0M)
            {
                body.P_13_3 = wartoscNetto_5;
                body.P_14_3 = wartoscVat_5;
                body.P_14_3W = wartoscVatPLN_5;

                body.P_13_3Specified = true;
                body.P_14_3Specified = true;
                body.P_14_3WSpecified = invoice.Kurs != 1.00M;
            }

            if (wartoscNetto_0_Krajowa != 0M)
            {
                body.P_13_6_1 = wartoscNetto_0_Krajowa;
                body.P_13_6_1Specified = true;
            }

            if (wartoscNetto_0_UE != 0M)
            {
                body.P_13_6_2 = wartoscNetto_0_UE;
                body.P_13_6_2Specified = true;
            }

            if (wartoscNetto_0_Export != 0M)
            {
                body.P_13_6_3 = wartoscNetto_0_Export;
                body.P_13_6_3Specified = true;
            }

            // The gross total sums brutto_wal over every entry in the table, including rates that
            // have no band.
            body.P_15 = tabVat.Values.Sum(x => x.brutto_wal);

            body.KursWalutyZ = invoice.Kurs;
            // The exchange rate is always assigned but only serialized when it differs from 1.00.
            body.KursWalutyZSpecified = invoice.Kurs != 1.00M;

            body.RodzajFaktury = invoice.RodzajFaktury;
            body.Adnotacje = invoice.Adnotacje;

            // Rows are appended in the order UtworzWierszeFaktury or UtworzWierszeKorekty produced
            // them, so their row numbers stay sequential.
            foreach (FakturaFaFaWiersz faWiersz in invoice.WierszeFa)
                body.FaWiersz.Add(faWiersz);

            return body;
        }

        /// <summary>
        /// Produces one row per line, numbered 1, 2, 3 and so on. Price and value come from the
        /// discount-adjusted calculation for that line, while quantity, name, index and unit come
        /// from the line itself.
        /// </summary>
        private List<FakturaFaFaWiersz> UtworzWierszeFaktury(InvoiceLine[] invoiceLines, string rodzajKraj, decimal kurs, Dictionary<int, CLPozycjaObl> listaPozObl)
        {
            List<FakturaFaFaWiersz> positions = new List<FakturaFaFaWiersz>();

            ulong nrPoz = 1;

            foreach(InvoiceLine invoiceLine in invoiceLines)
            {
                // Throws KeyNotFoundException if a line's PozId was not among the calculated
                // positions; this ends the build through the caller's catch.
                CLPozycjaObl pozObl = listaPozObl[invoiceLine.PozId];

                FakturaFaFaWiersz fakturaPozycja = new FakturaFaFaWiersz
                {
                    NrWierszaFa = nrPoz++,
                    UU_ID = invoiceLine.UU_ID,
                    P_7 = invoiceLine.Nazwa,
                    Indeks = invoiceLine.Indeks,
                    P_8A = invoiceLine.JednostkaMiary,
                    P_8B = invoiceLine.Ilosc,
                    P_8BSpecified = true,
                    P_9A = pozObl.CenaNettoSkonto,
                    P_9ASpecified = true,
                    P_11 = pozObl.WartoscNettoSkonto,
                    P_11Specified = true,
                    P_12 = ReturnTaxRate(invoiceLine.ProcentVat, rodzajKraj),
                    P_12Specified = true,
                    P_12_Zal_15 = TWybor1.Item1,
                    P_12_Zal_15Specified = true,
                };

                if (!string.IsNullOrEmpty(invoiceLine.GTU))
                {
                    // Enum.Parse is case-sensitive here, and an unknown GTU code throws
                    // ArgumentException, aborting the whole invoice.
                    fakturaPozycja.GTU = (TGTU)Enum.Parse(typeof(TGTU), invoiceLine.GTU);
                    fakturaPozycja.GTUSpecified = true;
                }

                // A per-row exchange rate is added only for foreign-currency documents, matching
                // the body's KursWalutyZ rule.
                if (kurs != 1.00M)
                {
                    fakturaPozycja.KursWaluty = kurs;
                    fakturaPozycja.KursWalutySpecified = true;
                }

                positions.Add(fakturaPozycja);
            }

            return positions;
        }

        /// <summary>
        /// Emits two rows per line: the state before correction and the state after. A two-line
        /// correction is therefore numbered 1 (before), 2 (after), 3 (before), 4 (after).
        /// </summary>
        private List<FakturaFaFaWiersz> UtworzWierszeKorekty(InvoiceLine[] invoiceLines, string rodzajKraj, decimal kurs, Dictionary<int, CLPozycjaObl> listaPozObl)
        {
            List<FakturaFaFaWiersz> positions = new List<FakturaFaFaWiersz>();
            ulong nrPoz = 1;

            foreach (InvoiceLine invoiceLine in invoiceLines)
            {
                CLPozycjaObl pozObl = listaPozObl[invoiceLine.PozId];

                // The before row uses the line's pre-correction UU_ID, quantity, and discounted
                // price and value, and sets StanPrzed to mark it as the prior state.
                FakturaFaFaWiersz fakturaPozycjaPrzed = new FakturaFaFaWiersz
                {
                    NrWierszaFa = nrPoz,
                    UU_ID = invoiceLine.UU_ID_Przed,

                    P_7 = invoiceLine.Nazwa,
                    P_8A = invoiceLine.JednostkaMiary,
                    P_8B = invoiceLine.IloscPrzed,
                    P_8BSpecified = true,
                    P_9A = pozObl.CenaNettoPrzedKorektaSkonto,
                    P_9ASpecified = true,
                    P_11 = pozObl.WartoscNettoPrzedKorektaSkonto,
                    P_11Specified = true,
                    P_12 = ReturnTaxRate(invoiceLine.ProcentVat, rodzajKraj),
                    P_12Specified = true,
                    P_12_Zal_15 = TWybor1.Item1,
                    P_12_Zal_15Specified = true,
                    StanPrzed = TWybor1.Item1,
                    StanPrzedSpecified = true
                };

                if (!string.IsNullOrEmpty(invoiceLine.GTU)) { fakturaPozycjaPrzed.GTU = (TGTU)Enum.Parse(typeof(TGTU), invoiceLine.GTU); fakturaPozycjaPrzed.GTUSpecified = true; }

                if (kurs != 1.00M)
                {
                    fakturaPozycjaPrzed.KursWaluty = kurs;
                    fakturaPozycjaPrzed.KursWalutySpecified = true;
                }

                positions.Add(fakturaPozycjaPrzed);

                // Advances the number between the two rows of the same line, so the after row is
                // always one higher than its before row.
                nrPoz++;

                // The after row carries the current UU_ID, quantity, price and value, and has no
                // StanPrzed flag.
                FakturaFaFaWiersz fakturaPozycjaPo = new FakturaFaFaWiersz
                {
                    NrWierszaFa = nrPoz,
                    UU_ID = invoiceLine.UU_ID,
                    P_7 = invoiceLine.Nazwa,
                    P_8A = invoiceLine.JednostkaMiary,
                    P_8B = invoiceLine.Ilosc,
                    P_8BSpecified = true,
                    P_9A = pozObl.CenaNettoSkonto,
                    P_9ASpecified = true,
                    P_11 = pozObl.WartoscNettoSkonto,
                    P_11Specified = true,
                    P_12 = ReturnTaxRate(invoiceLine.ProcentVat, rodzajKraj),
                    P_12Specified = true,
                    P_12_Zal_15 = TWybor1.Item1,
                    P_12_Zal_15Specified = true
                };

                if (!string.IsNullOrEmpty(invoiceLine.GTU)) { fakturaPozycjaPo.GTU = (TGTU)Enum.Parse(typeof(TGTU), invoiceLine.GTU); fakturaPozycjaPo.GTUSpecified = true; }

                if (kurs != 1.00M)
                {
                    fakturaPozycjaPo.KursWaluty = kurs;
                    fakturaPozycjaPo.KursWalutySpecified = true;
                }

                nrPoz++;

                positions.Add(fakturaPozycjaPo);
            }

            return positions;
        }

        /// <summary>
        /// The fixed annotations mark no exemption, no new means of transport, no margin scheme and
        /// no split payment.
        /// </summary>
        private FakturaFaAdnotacje CreateInvoiceAnnotations(string kontrRodzajKraj)
        {
            FakturaFaAdnotacje adnotacje = new FakturaFaAdnotacje
            {
                P_16 = TWybor1_2.Item2,
                P_17 = TWybor1_2.Item2,
                Zwolnienie = new FakturaFaAdnotacjeZwolnienie
                {
                    P_19N = TWybor1.Item1,
                    P_19NSpecified = true
                },
                NoweSrodkiTransportu = new FakturaFaAdnotacjeNoweSrodkiTransportu
                {
                    P_22N = TWybor1.Item1,
                    P_22NSpecified = true
                },
                P_23 = TWybor1_2.Item2,
                PMarzy = new FakturaFaAdnotacjePMarzy
                {
                    P_PMarzyN = TWybor1.Item1,
                    P_PMarzyNSpecified = true
                }
            };

            // P_18 is the only annotation that depends on the buyer: Item1 only for an EU buyer
            // ("U") and Item2 otherwise, while P_18A is always Item2.
            if (kontrRodzajKraj == "U") adnotacje.P_18 = TWybor1_2.Item1;
            else adnotacje.P_18 = TWybor1_2.Item2;

            adnotacje.P_18A = TWybor1_2.Item2;

            return adnotacje;
        }

        private static TPodmiot1 CreateSubject1(string NIP, string pelnaNazwa) => new TPodmiot1
        {
            NIP = NIP,
            Nazwa = pelnaNazwa
        };

        private static TPodmiot2 CreateSubject2(string NIP, string pelnaNazwa) => new TPodmiot2
        {
            NIP = NIP,
            Nazwa = pelnaNazwa
        };

        /// <summary>
        /// Produces a one-line Polish address, "street house[/flat] XX-XXX town". For example,
        /// ("12", "Town", "12345", "Długa", "3") gives "Długa 12/3 12-345 Town". A null street
        /// leaves a leading space. The country is always PL and callers change it for EU buyers.
        /// </summary>
        private TAdres CreatePolishAddressOfSubject(string nrDomu, string miejscowosc, string kodPocztowy, string ulica = null, string nrLokalu = null)
        {
            string nrLokaluStr = string.IsNullOrEmpty(nrLokalu) ? "" : "/" + nrLokalu;

            return new TAdres
            {
                KodKraju = TKodKraju.PL,
                AdresL1 = $"{ulica} {nrDomu}{nrLokaluStr} {FormatCityCode(kodPocztowy)} {miejscowosc}"
            };
        }

        private FakturaPodmiot1DaneKontaktowe CreateContactDetailsOfSubject1(string email, string phoneNumber) => new FakturaPodmiot1DaneKontaktowe
        {
            Email = email,
            Telefon = phoneNumber
        };

        /// <summary>
        /// Keeps only the digits and joins them, so "PL 123-456-78-90" becomes "1234567890". A null
        /// NIP makes Regex.Matches throw ArgumentNullException.
        /// </summary>
        private string FormatNIP(string NIP) => string.Join(string.Empty,
            Regex
            .Matches(NIP, "\\d+")
            .OfType<Match>()
            .Select(m => m.Value));

        /// <summary>
        /// Throws the postal-code message for blank input or fewer than five digits. Only the first
        /// five digits are used, so "12-3456" gives "12-345".
        /// </summary>
        private string FormatCityCode(string kodPocztowy)
        {
            if (string.IsNullOrWhiteSpace(kodPocztowy)) throw new Exception(KSeFFactoryErrorCommunicates.IncorrectCityCodeError);
            string codeOnlyDigits = string.Join(string.Empty, Regex.Matches(kodPocztowy, "\\d+")
                                                           .OfType<Match>()
                                                           .Select(m => m.Value));
            if (codeOnlyDigits.Length < 5) throw new Exception(KSeFFactoryErrorCommunicates.IncorrectCityCodeError);
            // Dodanie myślnika do kodu pocztowego (XX-XXX)
            return $"{codeOnlyDigits[0]}{codeOnlyDigits[1]}-{codeOnlyDigits[2]}{codeOnlyDigits[3]}{codeOnlyDigits[4]}";
        }

        /// <summary>
        /// Returns true when the NIP is invalid: blank, or not exactly 10 digits once non-digits
        /// are removed.
        /// </summary>
        private bool CheckIfIncorrectNIP(string NIP)
        {
            if (string.IsNullOrWhiteSpace(NIP)) return true;

            if (FormatNIP(NIP).Length == 10) return false;
            else return true;
        }

        /// <summary>
        /// Maps a percentage to the schema's rate value. Any rate not listed, such as 12, falls
        /// back to Item23.
        /// </summary>
        private TStawkaPodatku ReturnTaxRate(decimal vatPercentage, string rodzajKraj)
        {
            TStawkaPodatku taxRate = TStawkaPodatku.Item23;
            switch (vatPercentage)
            {
                // 23%
                case 23M:
                    taxRate = TStawkaPodatku.Item23;
                    break;

                // 22%
                case 22M:
                    taxRate = TStawkaPodatku.Item22;
                    break;

                // 8%
                case 8M:
                    taxRate = TStawkaPodatku.Item8;
                    break;

                // 7%
                case 7M:
                    taxRate = TStawkaPodatku.Item7;
                    break;

                // 5%
                case 5M:
                    taxRate = TStawkaPodatku.Item5;
                    break;
            }

            // A 0% rate is split by the buyer's country kind into domestic, intra-EU and export
            // values. An unknown kind keeps the Item23 default.
            if(vatPercentage == 0)
            {
                switch(rodzajKraj)
                {
                    // 0%
                    case "K":
                        taxRate = TStawkaPodatku.Item0_KR;
                        break;
                    case "U":
                        taxRate = TStawkaPodatku.Item0_WDT;
                        break;
                    case "N":
                        taxRate = TStawkaPodatku.Item0_EX;
                        break;
                }
            }

            return taxRate;
        }

        /// <summary>
        /// Matching is exact and case-sensitive, so "eur" or a null symbol gives the default.
        /// </summary>
        private TKodWaluty ReturnCurrencyCode(string symbolWaluty)
        {
            switch (symbolWaluty)
            {
                case "PLN":
                    return TKodWaluty.PLN;
                case "EUR":
                    return TKodWaluty.EUR;
                case "CZK":
                    return TKodWaluty.CZK;
                case "USD":
                    return TKodWaluty.USD;
                case "JPY":
                    return TKodWaluty.JPY;
                case "AUD":
                    return TKodWaluty.AUD;
                // LTL is sent as EUR, not as a currency of its own.
                case "LTL":
                    return TKodWaluty.EUR;
                case "SEK":
                    return TKodWaluty.SEK;
                case "GBP":
                    return TKodWaluty.GBP;

                // Any symbol not listed above is sent as PLN.
                default:
                    return TKodWaluty.PLN;
            }
        }
    }
}
