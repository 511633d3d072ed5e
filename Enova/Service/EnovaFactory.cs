/*
 * Maps database DTOs into the models that EnovaService serializes for eNova. Most fields are
 * copied as they are, and numeric kinds are cast to enums. The rest is normalized: the post code
 * becomes a number, the street line is split into street, building and apartment, warehouse
 * document numbers get a new prefix, unit names lose spaces and dots, and position amounts are
 * negated for expenditure kinds. CreateEnovaPositions and CreateEnovaDocumentContractor are shared
 * by the PZ and warehouse builders. Apart from the few fields tested below, inputs are read
 * without null checks, so a missing DTO or array throws inside the caller's try.
 */
using SelroTro.Ogolne;
using GALBEVIA.Enova.Repository.DTOs;
using GALBEVIA.Enova.Repository.Models;
using GALBEVIA.Enova.Repository.Models.PositionModels;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace GALBEVIA.Enova.Service
{
    internal class EnovaFactory
    {
        /// <summary>
        /// Kinds whose Rodzaj begins with one of these letters count as expenditure documents, and
        /// their position amounts become negative.
        /// </summary>
        char[] expenditureDocuments =  { 'Z', 'Y', 'K', 'T' };

        /// <summary>
        /// Builds the contractor model, then fills the address fields through
        /// SeparateStreetAndBuilding. A bank account number yields a single default account with
        /// the contractor's code and currency; without one, RachunkiBankowe is null.
        /// </summary>
        internal EnovaContractor CreateEnovaContractor(EnovaContractorDTO contractorDTO, PrzeliczanieDok przeliczanieDok)
        {
            // Example: " 00-950 " becomes "00950", which parses to 950, so leading zeros are lost.
            // A missing or non-numeric code (a foreign contractor's) is sent as 0.
            bool postCodeParsed = int.TryParse(contractorDTO.AdresKodPocztowy?.Trim().Replace("-", ""), out int postCode);

            // CzyPodatnikVAT is always sent as false. VATLiczonyOd carries the numeric value of
            // the conversion enum passed in by EnovaService.
            EnovaContractor contractor = new EnovaContractor
            {
                Kod = contractorDTO.Kod,
                Nazwa = contractorDTO.Nazwa,
                NIP = contractorDTO.NIP,
                CzyPodatnikVAT = false,
                KontaktTelefonKomorkowy = contractorDTO.KontaktTelefonKomorkowy,
                KontaktEmail = contractorDTO.KontaktEmail,
                SposobZaplaty = contractorDTO.SposobZaplaty,
                Termin = contractorDTO.Termin,
                RodzajPodmiotu = contractorDTO.RodzajPodmiotu,
                FormaPrawna = contractorDTO.FormaPrawna,
                VATLiczonyOd = (int)przeliczanieDok,
                BlokadaSprzedazy = contractorDTO.BlokadaSprzedazy,
                Waluta = contractorDTO.Waluta,
                REGON = contractorDTO.REGON,
                AdresKodPocztowy = postCodeParsed ? postCode : 0,
                AdresZagranicznyKodPocztowy = contractorDTO.AdresZagranicznyKodPocztowy,
                AdresPoczta = contractorDTO.AdresPoczta,
                AdresMiejscowosc = contractorDTO.AdresMiejscowosc,
                AdresKodKraju = contractorDTO.AdresKodKraju,
                RachunkiBankowe = contractorDTO.NrRachunku != null ? new BankAccount[] { new BankAccount { Kod = contractorDTO.Kod, NrRachunku = contractorDTO.NrRachunku, Domyslny = true, Waluta = contractorDTO.Waluta } } : null,
            };

            // This runs after the initializer because it writes the street, building and apartment
            // onto the built object. A blank street line leaves them unset.
            SeparateStreetAndBuilding(contractor, contractorDTO.AdresUlica);
            return contractor;
        }

        /// <summary>
        /// Worked cases: "Lipowa 5/3" gives street "Lipowa", building "5" and apartment "3"; "Polna
        /// 12 A" gives street "Polna" and building "12"; a lone "15" gives building "15" and a null
        /// street.
        /// </summary>
        internal static void SeparateStreetAndBuilding(EnovaContractor contractor, string adresUlica)
        {
            // Adres ulica - street address, nr domu - building number, nr lokalu - apartment number
            if (string.IsNullOrWhiteSpace(adresUlica)) { return; }
            string nrDomu = null;
            string nrLokalu = null;
            string adresUl = null;
            List<string> parts = new List<string>();

            foreach (string s in adresUlica.Split(' '))
            {
                if (s != "" && s != " ") { parts.Add(s); }
            }
            // Any input that passed the blank check leaves at least one token, so the last element
            // exists. It is taken as the number unless it holds no digit.
            string nr = parts[parts.Count - 1];

            // Prevent numbers from being included in the street name
            if (!nr.Any(x => char.IsNumber(x)) && parts.Count > 1)
            {
                // Only the trailing " " + token is removed, not the same characters inside the
                // street name.
                adresUl = Regex.Replace(adresUlica, " " + Regex.Escape(nr) + " *$", "");
                // The token before the last becomes the number, so in "Polna 12 A" the number is
                // "12" and the trailing letter token ends up in neither street nor number.
                nr = parts[parts.Count - 2].Trim();
                adresUl = Regex.Replace(adresUl, " " + Regex.Escape(nr) + " *$", "").Trim();
            }
            else { adresUl = Regex.Replace(adresUlica, " " + Regex.Escape(parts[parts.Count - 1]) + " *$", ""); }

            // Only the first two slash parts are used: "5/3" gives 5 and 3, "5/3/1" also gives 5
            // and 3, and "5/" gives 5 with an empty apartment.
            if (nr.Contains('/'))
            {
                nrDomu = nr.Split('/')[0];
                nrLokalu = nr.Split('/')[1];
            }
            else { nrDomu = nr; }
            // A single-token line such as "15" is not shortened by the regex, because no space
            // comes before it. Street and number therefore match, and the street is cleared.
            if (nrDomu == adresUl) { adresUl = null; }

            contractor.AdresUlica = adresUl;
            contractor.AdresNrDomu = nrDomu;
            contractor.AdresNrLokalu = nrLokalu;
        }

        internal EnovaInvoiceCorrection CreateEnovaInvoiceCorrection(EnovaInvoiceCorrectionDTO dto)
        {
            // PLN amounts are the document amounts times Kurs, and both gross values are computed
            // rather than read. For example, Netto 100, Vat 23 and Kurs 4.5 give NettoPln 450,
            // VatPln 103.5, BruttoPln 553.5 and Brutto 123.
            EnovaInvoiceCorrection enovaInvoiceCorrection = new EnovaInvoiceCorrection
            {
                DokId = dto.DokId,
                Numer = dto.Numer,
                SposobPlatnosci = dto.SposobPlatnosci,
                Waluta = dto.Waluta,
                KontrahentFiks = dto.KontrahentFiks,
                KontrSkrot = dto.KontrSkrot,
                KontrahentRodzaj = (TypKontrahentaEnova)dto.KontrahentRodzaj,
                DataTransakcji = dto.DataTransakcji,
                DataWystawienia = dto.DataWystawienia,
                TerminPlatnosci = dto.TerminPlatnosci,
                Kurs = dto.Kurs,
                NettoPln = dto.Netto * dto.Kurs,
                VatPln = dto.Vat * dto.Kurs,
                BruttoPln = (dto.Netto * dto.Kurs) + (dto.Vat * dto.Kurs),
                Netto = dto.Netto,
                Vat = dto.Vat,
                Brutto = dto.Netto + dto.Vat,
                TabelaVat = null
            };

            List<CorrectionPosition> correctionPositions = new List<CorrectionPosition>();
            // Each position is copied field by field, including the values before correction with
            // the Przed suffix. dto.Pozycje must not be null.
            foreach (CorrectionPositionDTO positionDTO in dto.Pozycje)
            {
                CorrectionPosition correctionPosition = new CorrectionPosition
                {
                    PozId = positionDTO.PozId,
                    PozIdPrzed = positionDTO.PozIdPrzed,
                    Jm = positionDTO.Jm,
                    Ilosc = positionDTO.Ilosc,
                    IloscPrzed = positionDTO.IloscPrzed,
                    Cena = positionDTO.Cena,
                    CenaPrzed = positionDTO.CenaPrzed,
                    StawkaVAT = positionDTO.StawkaVAT,
                    StawkaVATPrzed = positionDTO.StawkaVATPrzed,
                    ProcentVAT = positionDTO.ProcentVAT,
                    ProcentVATPrzed = positionDTO.ProcentVATPrzed,
                    Koszt = positionDTO.Koszt,
                    KosztPrzed = positionDTO.KosztPrzed,
                    Kurs = positionDTO.Kurs,
                    PrefiksIndeks = positionDTO.PrefiksIndeks
                };

                correctionPositions.Add(correctionPosition);
            }

            enovaInvoiceCorrection.Pozycje = correctionPositions.ToArray();
            return enovaInvoiceCorrection;
        }

        /// <summary>
        /// PZ positions are never negated. Kontrahent is mapped without a null test, so the DTO
        /// must carry one, unlike a warehouse document.
        /// </summary>
        internal EnovaPZ CreateEnovaPZ(EnovaPZDTO dto)
        {
            return new EnovaPZ
            {
                DokId = dto.DokId,
                NumerPz = dto.NumerPz,
                NumerDostawcy = dto.NumerDostawcy,
                NumerPzD = dto.NumerPzD,
                PzDDokId = dto.PzDDokId,
                Kontrahent = CreateEnovaDocumentContractor(dto.Kontrahent),
                Filia = dto.Filia,
                DataWystawienia = dto.DataWystawienia,
                DataTransakcji = dto.DataTransakcji,
                Pozycje = CreateEnovaPositions(dto.Pozycje, false),
                Atrybuty = null
            };
        }

        /// <summary>
        /// The contractor kind is a plain cast, so any integer passes through even if
        /// TypKontrahentaEnova has no member for it.
        /// </summary>
        private EnovaDocumentContractor CreateEnovaDocumentContractor(EnovaDocumentContractorDTO dto)
        {
            return new EnovaDocumentContractor
            {
                KontrId = dto.KontrId,
                KontrahentFiks = dto.KontrahentFiks,
                KontrahentSkrot = dto.KontrahentSkrot,
                KontrahentRodzaj = (TypKontrahentaEnova)dto.KontrahentRodzaj
            };
        }

        /// <summary>
        /// With isExpenditureDocument set, only the six amounts flip sign, e.g. WartoscNetto 100
        /// becomes -100. Quantity and VAT rate keep their sign.
        /// </summary>
        private EnovaPosition[] CreateEnovaPositions(EnovaPositionDTO[] dtoPositions, bool isExpenditureDocument)
        {
            List<EnovaPosition> enovaPositions = new List<EnovaPosition>();

            foreach (EnovaPositionDTO dto in dtoPositions)
            {
                // The unit loses spaces and dots, e.g. "szt." becomes "szt" and "op. zb." becomes
                // "opzb". A null ArtJm throws.
                EnovaPosition position = new EnovaPosition
                {
                    PozId = dto.PozId,
                    Artykul = new EnovaPositionArticle
                    {
                        ArtykulId = dto.ArtId,
                        Kod = dto.ArtKod,
                        Nazwa = dto.ArtNazwa,
                        Rodzaj = (TowarRodzaj)dto.ArtRodzaj,
                        Jm = dto.ArtJm.Replace(" ", "").Replace(".", ""),
                    },
                    Ilosc = dto.Ilosc,
                    Wartosc = new EnovaPositionValues
                    {
                        WartoscNetto = isExpenditureDocument ? -dto.WartoscNetto : dto.WartoscNetto,
                        WartoscVat = isExpenditureDocument ? -dto.WartoscVat : dto.WartoscVat,
                        WartoscBrutto = isExpenditureDocument ? -dto.WartoscBrutto : dto.WartoscBrutto,
                        CenaJednostkowaNetto = isExpenditureDocument ? -dto.CenaJednostkowaNetto : dto.CenaJednostkowaNetto,
                        VatJednostkowy = isExpenditureDocument ? -dto.VatJednostkowy : dto.VatJednostkowy,
                        CenaJednostkowaBrutto = isExpenditureDocument ? -dto.CenaJednostkowaBrutto : dto.CenaJednostkowaBrutto
                    },
                    Vat = new EnovaPositionVat
                    {
                        Stawka = dto.StawkaVat,
                        Procent = dto.ProcentVat
                    },
                    Atrybuty = null
                };

                enovaPositions.Add(position);
            }

            return enovaPositions.ToArray();
        }

        /// <summary>
        /// Copies the key and value pairs in input order; a null array throws.
        /// </summary>
        private EnovaAttribute[] CreateEnovaAttributes(EnovaAttributeDTO[] dtoAttributes)
        {
            List<EnovaAttribute> enovaAttributes = new List<EnovaAttribute>();

            foreach (EnovaAttributeDTO dto in dtoAttributes)
            {
                EnovaAttribute attribute = new EnovaAttribute
                {
                    Klucz = dto.Klucz,
                    Wartosc = dto.Wartosc,
                };

                enovaAttributes.Add(attribute);
            }

            return enovaAttributes.ToArray();
        }

        internal EnovaWarehouseDocument CreateEnovaWarehouseDocument(EnovaWarehouseDocumentDTO dto, PrzeliczanieDok documentConversion)
        {
            // Set proper prefix for document type
            string docNumber = dto.Numer;
            // Each pattern is anchored with ^, so only leading letters that match exactly are
            // replaced. A number of kind "F" that does not start with "FA" keeps its text. These
            // mappings match the ones EnovaService applies to document types when queuing.
            if (dto.Rodzaj != null)
            {
                switch (dto.Rodzaj)
                {
                    case "F": docNumber = Regex.Replace(dto.Numer, "^FA", "WzF"); break;
                    case "G": docNumber = Regex.Replace(dto.Numer, "^PG", "WzP"); break;
                    case "K": docNumber = Regex.Replace(dto.Numer, "^FK", "WzKF"); break;
                    case "T": docNumber = Regex.Replace(dto.Numer, "^CS", "WzKP"); break;
                    default: docNumber = dto.Numer; break;
                }
            }

            bool isExpenditureDocument = false;
            // Only the first character of Rodzaj is tested, so kinds "Z", "Y", "K" and "T", and
            // any longer kind starting with them, get negated amounts. Kinds "F" and "G" keep
            // positive ones.
            if (!string.IsNullOrEmpty(dto.Rodzaj) && expenditureDocuments.Contains(dto.Rodzaj[0]))
            {
                isExpenditureDocument = true;
            }

            // ObliczonyOdNetto is null for kind "Z" and otherwise true only under Netto
            // conversion. Empty supplier or sales numbers and a sales ID of 0 become null, and
            // EnovaService leaves such fields out of the JSON.
            EnovaWarehouseDocument warehouseDocument = new EnovaWarehouseDocument
            {
                DokId = dto.DokId,
                Numer = docNumber,
                Filia = dto.Filia,
                DataWystawienia = dto.DataWystawienia,
                DataTransakcji = dto.DataTransakcji,
                ObliczonyOdNetto = dto.Rodzaj == "Z" ? null : documentConversion == PrzeliczanieDok.Netto,
                Kontrahent = dto.Kontrahent != null ? CreateEnovaDocumentContractor(dto.Kontrahent) : null,
                Pozycje = CreateEnovaPositions(dto.Pozycje, isExpenditureDocument),
                Atrybuty = null,
                NumerDostawcy = string.IsNullOrEmpty(dto.NumerDostawcy) ? null : dto.NumerDostawcy,
                SprzedazDokId = dto.SprzedazDokId == 0 ? null : dto.SprzedazDokId,
                SprzedazNumer = string.IsNullOrEmpty(dto.SprzedazNumer) ? null : dto.SprzedazNumer
            };

            // "M" type, needs source and destination stocks
            if (dto.Rodzaj == "M")
            {
                warehouseDocument.MagazynZrodlowy = dto.MagazynZrodlowy;
                warehouseDocument.MagazynDocelowy = dto.MagazynDocelowy;
            }

            // The stock fields stay unset for every kind other than "M".
            return warehouseDocument;
        }
    }
}
