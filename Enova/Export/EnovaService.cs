/*
 * Links the local database with eNova in three directions. Contractors and warehouse documents are
 * announced on the "Kontrahenci" and "Dokumenty" queues through EnovaRabbitService, as small JSON
 * items that hold a FIKS or document ID and a relative WSEnova.asmx URL. Other public methods turn
 * a FIKS or document number into a full JSON record: they load a DTO from the SV services and pass
 * it to EnovaFactory, and DocumentConversionType picks net or gross where the model needs it.
 * EnovaPaymentsService reads the "Zaplaty" queue, asks the REST API for each payment and stores
 * it. Connection settings come from CLOgolne, except in FetchContractorFiks, whose caller passes
 * them in.
 */
using SelroTro.MotoDB;
using SelroTro.Ogolne;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using GALBEVIA.Enova.Repository.DTOs;
using GALBEVIA.Enova.Repository.Models;
using GALBEVIA.Enova.Repository.RabbitModels;
using GALBEVIA.Enova.Service;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GALBEVIA.Enova.Export
{
    public class EnovaService
    {
        /// <summary>
        /// The constructor creates all these collaborators and they live as long as the service.
        /// EnovaRabbitService is instead built anew inside each method that sends or receives.
        /// </summary>
        private readonly EnovaRestClient _enovaRestClient;
        private readonly EnovaFactory _enovaFactory;
        private readonly SVKontrahent _svKontrahent;
        private readonly SVDokument _svDokument;
        private readonly SVWierzytelnosc _svWierzytelnosci;
        private readonly SVInne _svInne;
        private readonly SVLog _svLog;

        public EnovaService()
        {
            _enovaRestClient = new EnovaRestClient();
            _enovaFactory = new EnovaFactory();
            _svKontrahent = new SVKontrahent();
            _svDokument = new SVDokument();
            _svWierzytelnosci = new SVWierzytelnosc();
            _svInne = new SVInne();
            _svLog = new SVLog();
        }

        /// <summary>
        /// Pobiera i przypasywuje fiks do kontrahenta w bazie
        /// </summary>
        public string FetchContractorFiks(int contractorId, string getFiksAddress, string url, int port, string virtualHost, string username, string password)
        {
            try
            {
                // Progress is written through ZapiszBlad with a fresh Exception that is never
                // thrown, which gives a step-by-step trace next to real errors. The other methods
                // follow the same pattern.
                _svLog.ZapiszBlad("FetchContractorFiks", $"Pobieranie numeru FIKS dla kontrahenta o ID {contractorId}", new Exception());
                string fiks = _enovaRestClient.FetchContractorFiks(getFiksAddress);

                // Order matters here: the FIKS is stored on the contractor before the queue
                // message goes out, and a null FIKS stops both steps.
                if (fiks is null)
                {
                    _svLog.ZapiszBlad("FetchContractorFiks", $"Nie udało się pobrać numeru FIKS dla kontrahenta o ID {contractorId}", new Exception());
                    return "";
                }

                _svLog.ZapiszBlad("FetchContractorFiks", $"Przypisanie numeru FIKS dla kontrahenta o ID {contractorId}", new Exception());
                _svKontrahent.AssignContractorFiks(contractorId, fiks);

                _svLog.ZapiszBlad("FetchContractorFiks", $"Wysyłanie kontrahenta do kolejki eNova", new Exception());
                // The private overload logs and passes on its exceptions. A failed send therefore
                // makes this method return "", though the FIKS stays assigned.
                SendContractorToQueueEnova(fiks, url, port, virtualHost, username, password);

                _svLog.ZapiszBlad("FetchContractorFiks", $"Zakończono proces pobierania numeru FIKS dla kontrahenta o ID {contractorId}", new Exception());
                return fiks;
            }
            catch (Exception exception)
            {
                _svLog.ZapiszBlad("FetchContractorFiks", $"Wystąpił błąd podczas próby pobrania numeru fiks dla kontrahenta o ID {contractorId}", exception);
                return "";
            }
        }

        /// <summary>
        /// Wysyła kontrahenta do systemu eNova za pomocą kolejki Rabbit
        /// </summary>
        public void SendContractorToQueueEnova(int contractorId)
        {
            // Unlike the other public senders this one has no catch, so a missing FIKS, or any
            // failure from the private overload, reaches the caller as an exception. The stored
            // value "00000" is rejected just like null or empty.
            string fiks = _svKontrahent.GetContractorFiks(contractorId);

            if (string.IsNullOrEmpty(fiks) || fiks == "00000")
            {
                throw new Exception($"Nie znaleziono numeru FIKS dla kontrahenta o ID {contractorId}");
            }

            SendContractorToQueueEnova(fiks, CLOgolne.EnovaRabbitAddress, CLOgolne.EnovaRabbitPort, CLOgolne.EnovaRabbitVHost, CLOgolne.EnovaRabbitUsername, CLOgolne.EnovaRabbitPassword);
        }

        /// <summary>
        /// Wysyła kontrahentów utworzonych w danym dniu
        /// </summary>
        public void SendContractorsToQueueEnova(DateTime dayDate)
        {
            try
            {
                _svLog.ZapiszBlad("SendContractorsToQueueEnova", $"Pobieranie numerów fiks kontrahentów utworzonych dnia {dayDate.ToString()}", new Exception());
                // A null list is turned into an exception, which the catch below only logs. An
                // empty list returns quietly without opening a queue connection.
                List<string> fiksNumbers = _svKontrahent.GetContractorsToExport(dayDate) ?? throw new Exception("Nie znaleziono kontrahentów do eksportu");

                if (fiksNumbers.Count == 0) { return; }
                _svLog.ZapiszBlad("SendContractorsToQueueEnova", $"Serializacja kontrahentów", new Exception());
                List<string> serializedContractors = new List<string>();

                // Each item carries only the FIKS and a relative URL built from it. For example,
                // FIKS 12345 gives "WSEnova.asmx/ReturnContractor?fiks=12345", the same shape the
                // private single-contractor overload builds.
                foreach (string fiks in fiksNumbers)
                {
                    string contractorData = JsonConvert.SerializeObject(new ContractorData
                    {
                        Fiks = fiks,
                        Url = $"WSEnova.asmx/ReturnContractor?fiks={fiks}"
                    });
                    serializedContractors.Add(contractorData);
                }

                _svLog.ZapiszBlad("SendContractorsToQueueEnova", $"Wysyłanie kontrahentów do systemu eNova. Ilość kontrahentów: {serializedContractors.Count}", new Exception());
                // The whole batch goes to one SendMessage call on the "Kontrahenci" queue. A
                // failure there is logged and not rethrown, so the caller gets no sign that
                // nothing was sent.
                EnovaRabbitService enovaRabbitService = new EnovaRabbitService(CLOgolne.EnovaRabbitAddress, CLOgolne.EnovaRabbitPort, CLOgolne.EnovaRabbitVHost);
                enovaRabbitService.SendMessage(CLOgolne.EnovaRabbitUsername, CLOgolne.EnovaRabbitPassword, "Kontrahenci", serializedContractors.ToArray());

                _svLog.ZapiszBlad("SendContractorsToQueueEnova", $"Zakończono proces wysyłania kontrahentów do systemu eNova", new Exception());
            }
            catch (Exception exception)
            {
                _svLog.ZapiszBlad("SendContractorsToQueueEnova", $"Wystąpił błąd podczas wysyłania kontrahentów do systemu eNova", exception);
            }
        }

        /// <summary>
        /// Wysyła kontrahenta do systemu eNova za pomocą kolejki Rabbit
        /// </summary>
        private void SendContractorToQueueEnova(string fiks, string url, int port, string virtualHost, string username, string password)
        {
            // Exceptions are logged and passed on, so callers learn that the message was not sent.
            try
            {
                _svLog.ZapiszBlad("SendContractorToQueueEnova", $"Serializacja kontrahenta o numerze FIKS: {fiks}", new Exception());
                string contractorData = JsonConvert.SerializeObject(new ContractorData
                {
                    Fiks = fiks,
                    Url = $"WSEnova.asmx/ReturnContractor?fiks={fiks}"
                });

                _svLog.ZapiszBlad("SendContractorToQueueEnova", $"Przygotowanie do wysłania kontrahenta o numerze FIKS: {fiks}", new Exception());
                // Connection details come from the parameters rather than CLOgolne. This lets
                // FetchContractorFiks use the queue its caller chooses, while the public int
                // overload passes the configured one.
                EnovaRabbitService enovaRabbitService = new EnovaRabbitService(url, port, virtualHost);
                enovaRabbitService.SendMessage(username, password, "Kontrahenci", contractorData);
            }
            catch (Exception exception)
            {
                _svLog.ZapiszBlad("SendContractorToQueueEnova", $"Wystąpił błąd podczas próby pobrania numeru fiks dla kontrahenta o numerze FIKS: {fiks}", exception);
                throw;
            }
        }

        /// <summary>
        /// Serwis wykorzystywany w WSEnova - pobiera kontrahenta
        /// </summary>
        public string GetEnovaContractor(string fiks)
        {
            try
            {
                // There are three outcomes: the contractor as JSON, an empty string if the factory
                // returns null, or null after a logged error. An unknown FIKS counts as an error
                // because it is turned into an exception here.
                EnovaContractorDTO contractorDTO = _svKontrahent.GetEnovaContractor(fiks) ?? throw new Exception("Nie znaleziono kontrahenta o podanym numerze FIKS");
                // VATLiczonyOd depends on the conversion method, which is requested from SVInne on
                // every call.
                EnovaContractor contractor = _enovaFactory.CreateEnovaContractor(contractorDTO, DocumentConversionType());

                if (contractor is null) { return string.Empty; }
                return JsonConvert.SerializeObject(contractor);
            }
            catch (Exception exception)
            {
                _svLog.ZapiszBlad("GetEnovaContractor", "Wystąpił błąd podczas próby wysłania kontrahenta do systemu eNova", exception);
                return null;
            }
        }

        /// <summary>
        /// Serwis wykorzystywany w WSEnova - pobiera dokument PZ
        /// </summary>
        public string EnovaPZ(string docNumber)
        {
            try
            {
                // PZ needs no conversion setting. An unknown number becomes an exception, so the
                // method returns null rather than an empty string.
                EnovaPZDTO enovaPZDTO = _svDokument.GetEnovaPZ(docNumber) ?? throw new Exception($"Nie znaleziono dokumentu PZ o podanym numerze: {docNumber}");
                EnovaPZ enovaPZ = _enovaFactory.CreateEnovaPZ(enovaPZDTO);

                if (enovaPZ is null) { return string.Empty; }
                return JsonConvert.SerializeObject(enovaPZ);
            }
            catch (Exception exception)
            {
                _svLog.ZapiszBlad("EnovaPZ", $"Wystąpił błąd podczas próby pobrania PZ o numerze {docNumber}", exception);
                return null;
            }
        }

        /// <summary>
        /// Serwis wykorzystywany w WSEnova - pobiera dokument magazynowy
        /// </summary>
        public string EnovaWarehouseDocument(string docNumber, bool isDocMag = false)
        {
            try
            {
                EnovaWarehouseDocumentDTO enovaWarehouseDocumentDTO;

                // isDocMag chooses which lookup serves the number. Only the default branch checks
                // for null. On the other branch a null DTO makes the factory throw when it reads
                // its first field, which also ends in the catch and a null return.
                if (!isDocMag)
                {
                    enovaWarehouseDocumentDTO = _svDokument.GetEnovaWarehouseDocumentSp(docNumber) ?? throw new Exception($"Nie znaleziono dokumentu o podanym numerze: {docNumber}");
                } else
                {
                    enovaWarehouseDocumentDTO = _svDokument.GetEnovaWarehouseDocumentMag(docNumber);
                }
                

                EnovaWarehouseDocument warehouseDocument = _enovaFactory.CreateEnovaWarehouseDocument(enovaWarehouseDocumentDTO, DocumentConversionType());

                if (warehouseDocument is null) { return string.Empty; }
                // Ignoring nulls leaves out the fields the factory sets to null, such as
                // ObliczonyOdNetto for kind "Z", a SprzedazDokId of 0 or an empty NumerDostawcy.
                return JsonConvert.SerializeObject(warehouseDocument, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
            }
            catch (Exception exception)
            {
                _svLog.ZapiszBlad("EnovaWarehouseDocument", $"Wystąpił błąd podczas próby pobrania dokumentu o numerze {docNumber}", exception);
                return null;
            }
        }

        /// <summary>
        /// Serwis wykorzystywany w WSEnova - pobiera dokument magazynowy
        /// </summary>
        public string EnovaWarehouseCorrectionDocument(string docNumber)
        {
            try
            {
                // Same flow as the default branch of EnovaWarehouseDocument, only with the
                // correction lookup.
                EnovaWarehouseDocumentDTO enovaWarehouseDocumentDTO = _svDokument.GetEnovaWarehouseCorrectionDocument(docNumber) ?? throw new Exception($"Nie znaleziono dokumentu o podanym numerze: {docNumber}");

                EnovaWarehouseDocument warehouseDocument = _enovaFactory.CreateEnovaWarehouseDocument(enovaWarehouseDocumentDTO, DocumentConversionType());

                if (warehouseDocument is null) { return string.Empty; }
                return JsonConvert.SerializeObject(warehouseDocument, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
            }
            catch (Exception exception)
            {
                _svLog.ZapiszBlad("EnovaWarehouseDocument", $"Wystąpił błąd podczas próby pobrania dokumentu o numerze {docNumber}", exception);
                return null;
            }
        }

        /// <summary>
        /// Wysyła dokumenty Magazynowe do systemu eNova za pomocą kolejki Rabbit
        /// </summary>
        public void EnovaWarehouseDocumentsService(DateTime? dayDate, bool modificationDate)
        {
            try
            {
                // The keys are document numbers and the values are their IDs, as the loop below
                // uses them. The date and flag are passed straight to the lookup, which alone
                // decides what they select. A null result is logged as an error.
                Dictionary<string, int> documentsToExport = _svDokument.GetEnovaWarehouseDocumentsToExport(dayDate, modificationDate) ?? throw new Exception("Nie znaleziono dokumentów do eksportu");
                List<string> serializedWarehouseDocuments = new List<string>();

                foreach (var item in documentsToExport)
                {
                    // The type is the text before the first space, e.g. "FA" from "FA 12/05". A
                    // number without a space becomes its own type.
                    string docType = item.Key.Split(' ')[0];
                    string docNumber = item.Key;

                    switch (docType)
                    {
                        case "FA":
                            // Only the prefix is changed. Example: "FA 12/05" becomes "WzF 12/05",
                            // and the URL becomes "WSEnova.asmx/ReturnWz?docNumber=WzF 12/05".
                            docNumber = "WzF" + docNumber.Substring(2);
                            docType = "Wz";
                            break;
                        // Example: "PG 3/05" becomes "WzP 3/05" with type "Wz". Substring(2) keeps
                        // the space after the prefix. These four mappings match the ones
                        // CreateEnovaWarehouseDocument applies by Rodzaj.
                        case "PG":
                            docNumber = "WzP" + docNumber.Substring(2);
                            docType = "Wz";
                            break;
                        // Example: "FK 7/05" becomes "WzKF 7/05" with type "WzK", so its URL ends
                        // in "ReturnWzK?docNumber=WzKF 7/05".
                        case "FK":
                            docNumber = "WzKF" + docNumber.Substring(2);
                            docType = "WzK";
                            break;
                        case "CS":
                            docNumber = "WzKP" + docNumber.Substring(2);
                            docType = "WzK";
                            break;
                    }

                    // Types not listed keep their prefix and name the endpoint directly. For
                    // example, "PZ 4/05" gives "WSEnova.asmx/ReturnPZ?docNumber=PZ 4/05".
                    string data = JsonConvert.SerializeObject(new WarehouseDocumentData
                    {
                        DokumentId = item.Value,
                        TypDokumentu = docType,
                        Url = "WSEnova.asmx/Return" + docType + "?docNumber=" + docNumber
                    });

                    serializedWarehouseDocuments.Add(data);
                }

                // An empty dictionary ends here without a connection. Otherwise every item goes in
                // one SendMessage call on "Dokumenty", and failures are only logged.
                if (serializedWarehouseDocuments.Count == 0) { return; }
                EnovaRabbitService enovaRabbitService = new EnovaRabbitService(CLOgolne.EnovaRabbitAddress, CLOgolne.EnovaRabbitPort, CLOgolne.EnovaRabbitVHost);
                enovaRabbitService.SendMessage(CLOgolne.EnovaRabbitUsername, CLOgolne.EnovaRabbitPassword, "Dokumenty", serializedWarehouseDocuments.ToArray());
            }
            catch (Exception exception)
            {
                _svLog.ZapiszBlad("EnovaWarehouseDocumentsService", $"Wystąpił błąd podczas wysyłania dokumentów magazynowych do kolejki rabbit", exception);
            }
        }

        /// <summary>
        /// Pobiera rozliczenia dokumentów z eNovy i wprowadza je do systemu 
        /// </summary>
        public void EnovaPaymentsService()
        {
            // Declared outside the try so that the catch knows whether there is a session to log
            // out of.
            bool loginSucced = false;

            try
            {
                loginSucced = _enovaRestClient.LoginApiEnovaPayments(CLOgolne.EnovaAPIAddress, CLOgolne.EnovaAPIToken);

                // The loop has no count limit. It ends when FetchEnovaPaymentData returns null (an
                // empty queue, an empty "message" or any read error) or when a call inside throws.
                // A null payment from the API skips that item, and the next one is read.
                while (loginSucced)
                {
                    PaymentData paymentData = FetchEnovaPaymentData();

                    if (paymentData is null) { break; }
                    EnovaPayment enovaPayment = _enovaRestClient.FetchEnovaDocumentPayments(CLOgolne.EnovaAPIAddress, paymentData);

                    if (enovaPayment is not null)
                    {
                        _svWierzytelnosci.UpdatePaymentEnova(enovaPayment);
                    }
                }

                // Logout runs on both the normal path and the error path, but only after a
                // successful login. If the logout inside the catch throws, that exception leaves
                // this method.
                if (loginSucced) { _enovaRestClient.LogoutApiEnovaPayments(CLOgolne.EnovaAPIAddress); }
            }
            catch (Exception exception) 
            {
                _svLog.ZapiszBlad("EnovaPaymentsService", $"Wystąpił błąd podczas aktualizacji rozliczeń z systemu eNova", exception);

                if (loginSucced) { _enovaRestClient.LogoutApiEnovaPayments(CLOgolne.EnovaAPIAddress); }
            }  
        }

        private PaymentData FetchEnovaPaymentData()
        {
            try
            {
                EnovaRabbitService enovaRabbitService = new EnovaRabbitService(CLOgolne.EnovaRabbitAddress, CLOgolne.EnovaRabbitPort, CLOgolne.EnovaRabbitVHost);

                // Each call reads one message, so EnovaPaymentsService opens a new
                // EnovaRabbitService for every payment.
                string jsonData = enovaRabbitService.ReceiveMessage(CLOgolne.EnovaRabbitUsername, CLOgolne.EnovaRabbitPassword, "Zaplaty");

                if (string.IsNullOrEmpty(jsonData)) { return null; }

                // The queue text is an envelope whose "message" property holds the payment as
                // JSON, e.g. {"message":"{...}"}. ToString returns the value of a string property,
                // or the JSON text if the property is an object, so both forms deserialize. Text
                // that is not a JSON object throws and ends in null.
                string message = JObject.Parse(jsonData)["message"]?.ToString();

                if (string.IsNullOrEmpty(message)) { return null; }

                return JsonConvert.DeserializeObject<PaymentData>(message);
            }
            catch (Exception exception)
            {
                // The inner exception is added to the message text as well. Returning null here
                // also stops the loop in EnovaPaymentsService, so one bad message ends the whole
                // run.
                _svLog.ZapiszBlad("FetchEnovaPaymentData", "Wystąpił błąd podczas próby pobrania rozliczeń eNova z kolejki Rabbit \n" + exception.InnerException, exception);
                return null;
            }
        }

        /// <summary>
        /// Only the setting "G" selects Brutto; any other value, including null or empty, gives
        /// Netto. Nothing is cached here.
        /// </summary>
        private PrzeliczanieDok DocumentConversionType()
        {
            string conversionType = _svInne.GetDocumentConversionMethod();
            
            if (conversionType == "G") { return PrzeliczanieDok.Brutto; }
            return PrzeliczanieDok.Netto;
        }
    }
}
