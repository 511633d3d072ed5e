// Stand-in for the ERP's integration gateway (SelroTro.Zwrotnica.ZWIntegrations), BaseLinker order
// members: the ERP's own contractor and reservation functions, working on its tables, and the
// document numbers, forwarded to 026 SaleDocumentNumbersDBCommands.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Dapper;
using GALBEVIA.Integrations.BaseLinker.Common.Entities;
using GALBEVIA.Integrations.BaseLinker.Common.Enums;
using GALBEVIA.Integrations.BaseLinker.DB.Cmd;
using SelroTro.MotoCls.Models.Contractor;
using SelroTro.MotoCls.Models.Entities;
using SelroTro.MotoDB;

namespace SelroTro.Zwrotnica
{
    public partial class ZWIntegrations
    {
        public OrderProcessingDocumentNumbers[] GetDocumentNumbersWithExternalId(string[] externalIds) =>
            new SaleDocumentNumbersDBCommands().GetDocumentNumbersWithExternalId(externalIds);

        public OrderProcessingDocumentNumbers[] GetDocumentNumbersWithWZNumber(string[] wzNumbers) =>
            new SaleDocumentNumbersDBCommands().GetDocumentNumbersWithWZNumber(wzNumbers);

        public OrderProcessingDocumentNumbers UpdateDocumentXExternalReservation(OrderProcessingDocumentNumbers processingNumbers) =>
            new SaleDocumentNumbersDBCommands().UpdateDocumentXExternalReservation(processingNumbers);

        public OrderProcessingDocumentNumbers UpdateDocumentXExternal(OrderProcessingDocumentNumbers processingNumbers) =>
            new SaleDocumentNumbersDBCommands().UpdateDocumentXExternal(processingNumbers);

        public int GetLatestDocumentId(OrderProcessingDocumentNumbers dokNumbers) =>
            new SaleDocumentNumbersDBCommands().GetLatestDocumentId(dokNumbers);

        /// <summary>Contractors whose NIP, without dashes and spaces, is the given one.</summary>
        public int[] GetContractorIdsByNip(string nip)
        {
            using (var conn = SVDBManager.OpenConnection())
                return conn.Query<int>("select kontr_id from kontrahent where translate(nip, '- ', '') = translate(:nip, '- ', '') order by kontr_id", new { nip }).ToArray();
        }

        public int[] GetContractorIdsByShortName(string shortName)
        {
            using (var conn = SVDBManager.OpenConnection())
                return conn.Query<int>("select kontr_id from kontrahent where skrot = :shortName order by kontr_id", new { shortName }).ToArray();
        }

        /// <summary>The reasons the contractor cannot be created, one a line; empty when it can.</summary>
        public string ValidateForCreate(Contractor contractor)
        {
            var errors = new List<string>();
            if (string.IsNullOrWhiteSpace(contractor.ShortName))
                errors.Add("Nazwa skrócona kontrahenta jest wymagana.");
            else if (GetContractorIdsByShortName(contractor.ShortName).Any())
                errors.Add($"Kontrahent o nazwie skróconej {contractor.ShortName} już istnieje.");
            var nipDigits = new string((contractor.NIP ?? "").Where(char.IsLetterOrDigit).ToArray());
            if (nipDigits != "" && contractor.CommonAddress?.CountryCode == "PL" && (nipDigits.Length != 10 || !nipDigits.All(char.IsDigit)))
                errors.Add($"Niepoprawny NIP: {contractor.NIP}.");
            var address = contractor.CommonAddress;
            if (address == null || string.IsNullOrWhiteSpace(address.City) || string.IsNullOrWhiteSpace(address.PostCode) || string.IsNullOrWhiteSpace(address.StreetName))
                errors.Add("Adres kontrahenta musi zawierać ulicę, kod pocztowy i miejscowość.");
            return string.Join(Environment.NewLine, errors);
        }

        /// <summary>Creates the contractor with its main address, and its delivery (D) and invoice (F) addresses; returns it with its id.</summary>
        public Contractor CreateNewContractorExtended(Contractor contractor)
        {
            using (var conn = SVDBManager.OpenConnection())
            using (var tx = conn.BeginTransaction())
            {
                var a = contractor.CommonAddress ?? new AddressBase();
                contractor.Id = conn.ExecuteScalar<int>(@"insert into mbiz.kontrahent (kontr_id, skrot, nazwa, nip, email, telefon, dokument, ulica, kod_pocztowy, miejscowosc)
                    select coalesce(max(kontr_id), 0) + 1, :ShortName, :name, :NIP, :Email, :MainPhoneNumber, :Document, :street, :postCode, :city from mbiz.kontrahent
                    returning kontr_id",
                    new { contractor.ShortName, name = a.Name?.Trim(), contractor.NIP, contractor.Email, contractor.MainPhoneNumber, contractor.Document, street = a.StreetName, postCode = a.PostCode, city = a.City }, tx);
                foreach (var (kind, address) in new[] { ("D", contractor.DeliveryAddress), ("F", contractor.InvoiceAddress) }.Where(x => x.Item2 != null))
                    conn.Execute(@"insert into mbiz.kontrahent_adres (kontr_id, rodzaj, nazwa, ulica, kod_pocztowy, miejscowosc, kraj, kod_kraju, telefon)
                        values (:id, :kind, :Name, :StreetName, :PostCode, :City, :Country, :CountryCode, :PhoneNumber)",
                        new { id = contractor.Id, kind, Name = address.Name?.Trim(), address.StreetName, address.PostCode, address.City, address.Country, address.CountryCode, address.PhoneNumber }, tx);
                tx.Commit();
            }
            return contractor;
        }

        public Contractor GetContractorExtended(int contractorId) =>
            Contractors("kontr_id = :contractorId", new { contractorId }).Single();

        public Contractor[] GetContractorsByDocumentNumbers(string[] documentNumbers) =>
            Contractors("kontr_id in (select kontr_id from dokument_sp where numer in :documentNumbers union select kontr_id from dokument_mag where numer in :documentNumbers)",
                new { documentNumbers });

        static Contractor[] Contractors(string where, object param)
        {
            using (var conn = SVDBManager.OpenConnection())
            {
                var contractors = conn.Query(@"select kontr_id, skrot, nazwa, nip, email, telefon, dokument, ulica, kod_pocztowy, miejscowosc from kontrahent where " + where + " order by kontr_id", param)
                    .Select(k => new Contractor
                    {
                        Id = k.kontr_id, ShortName = k.skrot, NIP = k.nip, Email = k.email, MainPhoneNumber = k.telefon, Document = k.dokument,
                        CommonAddress = new AddressBase { Name = k.nazwa, StreetName = k.ulica, PostCode = k.kod_pocztowy, City = k.miejscowosc },
                    }).ToArray();
                foreach (var contractor in contractors)
                    foreach (var a in conn.Query("select * from kontrahent_adres where kontr_id = :Id and rodzaj in ('D', 'F')", new { contractor.Id }))
                    {
                        var address = new AddressBase { Name = a.nazwa, StreetName = a.ulica, PostCode = a.kod_pocztowy, City = a.miejscowosc, Country = a.kraj, CountryCode = a.kod_kraju, PhoneNumber = a.telefon };
                        if (a.rodzaj == "D") contractor.DeliveryAddress = address; else contractor.InvoiceAddress = address;
                    }
                return contractors;
            }
        }

        /// <summary>
        /// Creates the reservation (RZ) for the contractor with the order's lines (their articles, quantities
        /// and gross prices), numbered RZ/n/year, its external id the BaseLinker order id.
        /// </summary>
        public OrderProcessingDetails CreateNewReservationFromBaselinkerOrder(Contractor contractor, Order order)
        {
            var date = DateTime.Now;
            var details = new OrderProcessingDetails { ContratorShortName = contractor.ShortName, Comments = order.AdminComments, LastModificationDateTime = date };
            details.SetBaseLinkerOrderId(order.OrderId);
            details.ProcessingNumbers = new OrderProcessingDocumentNumbers(order.OrderId.ToString());
            using (var conn = SVDBManager.OpenConnection())
            using (var tx = conn.BeginTransaction())
            {
                conn.Execute("lock table mbiz.dokument_mag in exclusive mode", transaction: tx);
                var number = "RZ/" + (conn.ExecuteScalar<int>("select count(*) from dokument_mag where rodzaj = 'RZ' and extract(year from data_wystawienia) = :year", new { year = date.Year }, tx) + 1) + "/" + date.Year;
                details.LatestDocumentId = conn.ExecuteScalar<int>(@"insert into mbiz.dokument_mag (dokmag_id, numer, rodzaj, kontr_id, data_wystawienia, external_id, uwagi)
                    select coalesce(max(dokmag_id), 0) + 1, :number, 'RZ', :Id, :date, :externalId, :comments from mbiz.dokument_mag returning dokmag_id",
                    new { number, contractor.Id, date, externalId = order.OrderId.ToString(), comments = order.AdminComments }, tx);
                foreach (var product in order.Products)
                    conn.Execute(@"insert into mbiz.dokument_mag_poz (dokmag_id, art_id, ilosc, cena_brutto, stawka_vat) values (:dokmagId, :artId, :Quantity, :PriceBrutto, :TaxRate)",
                        new { dokmagId = details.LatestDocumentId, artId = product.ArticleId.Value, product.Quantity, product.PriceBrutto, product.TaxRate }, tx);
                tx.Commit();
                details.ProcessingNumbers.RZNumber = number;
                details.ProcessingNumbers.RZNumberCreationDate = date;
            }
            details.OrderState = OrderProcessingState.Reservation;
            return details;
        }

        /// <summary>The reservations (RZ) with these ids or external ids, with the numbers stored for their orders.</summary>
        public OrderProcessingDetails[] GetReservationDetails(int[] dokmagIds, string[] externalIds)
        {
            var where = new List<string>();
            if (dokmagIds != null && dokmagIds.Length > 0) where.Add("d.dokmag_id in :dokmagIds");
            if (externalIds != null && externalIds.Length > 0) where.Add("d.external_id in :externalIds");
            if (where.Count == 0)
                return new OrderProcessingDetails[0];
            using (var conn = SVDBManager.OpenConnection())
                return conn.Query(@"select d.dokmag_id, d.numer, d.data_wystawienia, d.external_id, d.uwagi, k.skrot, x.id, x.number_wz, x.number_receipe, x.number_invoice,
                                           x.date_number_wz, x.date_number_receipe, x.date_number_invoice
                                    from dokument_mag d left join kontrahent k on k.kontr_id = d.kontr_id left join document_x_external x on x.external_id = d.external_id
                                    where d.rodzaj = 'RZ' and (" + string.Join(" or ", where) + ") order by d.dokmag_id", new { dokmagIds, externalIds })
                    .Select(r =>
                    {
                        var details = new OrderProcessingDetails
                        {
                            LatestDocumentId = r.dokmag_id, ContratorShortName = r.skrot, Comments = r.uwagi, LastModificationDateTime = r.data_wystawienia, OrderState = OrderProcessingState.Reservation,
                            ProcessingNumbers = new OrderProcessingDocumentNumbers(r.external_id)
                            {
                                Id = r.id ?? 0, RZNumber = r.numer, RZNumberCreationDate = r.data_wystawienia, WZNumber = r.number_wz, WZNumberCreationDate = r.date_number_wz,
                                ReceipeNumber = r.number_receipe, ReceipeNumberCreationDate = r.date_number_receipe, InvoiceNumber = r.number_invoice, InvoiceNumberCreationDate = r.date_number_invoice,
                            },
                        };
                        return details;
                    }).ToArray();
        }
    }
}
