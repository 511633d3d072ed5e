/*
 * Reads a semicolon-delimited CSV file into ImportAttributeDto records, checks every record
 * against a fresh set of rules, sorts them by category, attribute and prefix, and passes them to
 * an ImportClient in chunks of 10,000. Progress, validation errors and failures go out through
 * ImportProgressChanged as readable text. Once the file has been found, ImportCompleted is raised
 * exactly once per Import call, whether the run succeeds, stops on invalid data, is cancelled or
 * fails. Callers stop a run by setting Cancel, which is read only before each chunk is sent.
 */
using SelroTro.Zwrotnica.AttributesAndCategories;
using GALBEVIA.Articles.AttributesAndCategories.API.DTOs;
using GALBEVIA.Articles.AttributesAndCategories.Service.Events.Args;
using GALBEVIA.Articles.AttributesAndCategories.Service.Serialization;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using GALBEVIA.Articles.AttributesAndCategories.Service.ValidationRules;
using GALBEVIA.Articles.AttributesAndCategories.Service.ValidationRules.Exceptions;
using GALBEVIA.Articles.AttributesAndCategories.Service.ValidationRules.Interface;
using GALBEVIA.Articles.AttributesAndCategories.Service.ValidationRules.Rules;

namespace GALBEVIA.Articles.AttributesAndCategories.Service.Import
{
    public class AttributeImport
    {
        private int _operationProgresPercent = 0;
        /// <summary>
        /// One client is created per AttributeImport and reused for every chunk of every Import
        /// call.
        /// </summary>
        private ImportClient _importClient;
        /// <summary>
        /// Polled before each chunk, so a run stops only after the chunk being sent has finished.
        /// Nothing in this class resets it, so it keeps its value across later Import calls.
        /// </summary>
        public bool Cancel = false;

        public event EventHandler<ImportProgressChangedEventArgs> ImportProgressChanged;
        public event EventHandler<ImportCompletedEventArgs> ImportCompleted;

        public AttributeImport()
        {
            _importClient = new ImportClient();
        }

        /// <summary>
        /// A missing file throws FileNotFoundException before any event is raised. Invalid records
        /// end the run without throwing. CsvHelper missing-field and validation errors are reported
        /// and swallowed. Any other exception is reported and then rethrown.
        /// </summary>
        public void Import(string sourcePath)
        {
            // Set only after the last chunk is sent. Every early return and every exception leaves
            // it false, so the finally block reports failure in those cases.
            var importSuccess = false;
            if (!File.Exists(sourcePath))
            {
                throw new FileNotFoundException($"Plik importu nie istnieje! :\n{sourcePath}");
            }
            var csvConfig = new ImportCsvConfigurationFactory().Create();

            try
            {
                using (var streamReader = new StreamReader(sourcePath))
                {
                    using (var csv = new CsvHelper.CsvReader(streamReader, csvConfig))
                    {
                        // ToList reads the whole file into memory, so every record can be
                        // validated before anything is imported. CSV mapping errors surface here.
                        var records = csv.GetRecords<ImportAttributeDto>().ToList();
                        // Every record is checked, not just those up to the first bad one, so the
                        // user sees all the errors. Any failure ends the run before any data is
                        // sent.
                        if(!IsValid(records))
                        {
                            return;
                        }
                        NotifyImportProgressChanged("Zakończono walidację pliku.", 0);
                        NotifyImportProgressChanged("Przygotowanie do importu .", 0);
                        // Records are sent in category, attribute and prefix order, so chunk
                        // boundaries follow that order rather than the order of the file.
                        records = records
                                    .OrderBy(i => i.CategoryName)
                                    .ThenBy(i => i.AttributeName)
                                    .ThenBy(i=>i.Prefix)
                                    .ToList();

                        NotifyImportProgressChanged("Rozpoczynanie Importu danych.", 0);
                        var chunkLenght = 10000;
                        var recordsCount = records.Count();
                        // For example, 25,000 records give chunks starting at 0, 10,000 and
                        // 20,000, with sizes 10,000, 10,000 and 5,000.
                        for (int currentCount = 0; currentCount < recordsCount; currentCount += chunkLenght)
                        {
                            if(Cancel)
                            {
                                NotifyImportProgressChanged("Import Przerwany przez użytkownika !!!");
                                return;
                            }
                            var chunkedData = records.Skip(currentCount).Take(chunkLenght).ToList();
                            _importClient.ImportAttributes(chunkedData);
                            // Counts the records sent so far. Floats are used so the division does
                            // not truncate to zero before the multiplication. After the second
                            // chunk above, 20,000 / 25,000 * 100 = 80. The final cast truncates,
                            // so 1 of 3 records gives 33.
                            _operationProgresPercent = (int)((float)(currentCount + chunkedData.Count) / (float)recordsCount * 100);
                            NotifyImportProgressChanged($"Zaimportowano {currentCount+chunkedData.Count} z {recordsCount}", _operationProgresPercent);
                        }
                        importSuccess = true;
                    }
                }
            }
            catch(CsvHelper.CsvHelperException invalidFileExc) when (invalidFileExc is CsvHelper.MissingFieldException || invalidFileExc is CsvHelper.ValidationException)
            {
                NotifyImportProgressChanged("Nastapił wyjątek podczas przetwarzania danych, plik importu jest nieprawidłowy: " + invalidFileExc.Message);
                NotifyImportProgressChanged("Prawidłowy plik importu powinien mieć następujący schemat : \n " + GetImportFileSchemaExample());
            }
            catch (Exception exc)
            {
                NotifyImportProgressChanged("Nastapił wyjątek podczas przetwarzania pliku. " + exc.Message);
                throw exc;
            }
            finally
            {
                // Runs after every exit from the try block, including the early returns for
                // invalid data and cancellation.
                NotifyImportCompleted(importSuccess ? "Import Zakończony sukcesem." : "Import Zakończony niepowodzeniem.");
            }
        }

        /// <summary>
        /// Gives a leading blank line, then the header row with the four column names the attribute
        /// mapping expects, then three sample rows, all separated by semicolons as the reader
        /// configuration requires.
        /// </summary>
        public static string GetImportFileSchemaExample()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine();
            sb.AppendLine(@"""category_name""; ""attribute_name""; ""prefiks""; ""indeks""");
            sb.AppendLine("Akumulator; Akumulatory - Akcesoria; CEN; CB621");
            sb.AppendLine("Akumulator; Akumulatory - Akcesoria; YUS; Y50 - N18L - A");
            sb.AppendLine("Akumulator; Akumulatory - Akcesoria; CEN; CB704");
            return sb.ToString();
        }

        /// <summary>
        /// Does not stop at the first failing record, so each invalid one gets its own message. It
        /// returns true only when no record fails, and an empty list counts as valid.
        /// </summary>
        private bool IsValid(List<ImportAttributeDto> importItems)
        {
            bool importIsValid = true;
            foreach (var item in importItems)
            {
                if(!IsValid(item))
                {
                    importIsValid = false;
                };
            }
            return importIsValid;
        }

        /// <summary>
        /// A new validator is built per record because each rule captures that record's values when
        /// it is constructed. Category and attribute must be non-blank, free of control characters
        /// and at most 50 characters long. Prefix and index only need a value. All broken rules
        /// come back in one exception, which is turned into a progress message and a false result.
        /// </summary>
        private bool IsValid(ImportAttributeDto importItem)
        {
            IValidationRulesKeeper validatorRules = new RulesValidator();
            validatorRules.AddRule(new ObjectMustContainName(importItem.CategoryName, "Kategoria"));
            validatorRules.AddRule(new ObjectCannotContainInvalidCharacters(importItem.CategoryName, "Kategoria"));
            validatorRules.AddRule(new ObjectLenghtCannotBeGreaterThan(importItem.CategoryName, 50, "Kategoria"));

            validatorRules.AddRule(new ObjectMustContainName(importItem.AttributeName, "Atrybut"));
            validatorRules.AddRule(new ObjectCannotContainInvalidCharacters(importItem.AttributeName, "Atrybut"));
            validatorRules.AddRule(new ObjectLenghtCannotBeGreaterThan(importItem.AttributeName, 50, "Atrybut"));

            validatorRules.AddRule(new ObjectMustBeDefined(importItem.Prefix, "Prefiks"));
            
            validatorRules.AddRule(new ObjectMustBeDefined(importItem.Index, "Indeks"));
            try
            {
                // "Import" becomes the operation name stored on the thrown exception.
                validatorRules.CheckRules("Import");

                return true;
            }
            catch (ViewValidationRulesException valEx)
            {
                var message = new System.Text.StringBuilder();
                message.AppendLine("Wystąpił błąd walidacji obiektu podczas importu, import zostanie przerwany:");
                message.AppendLine($"category_name => " + importItem.CategoryName);
                message.AppendLine($"atribute_name => " + importItem.AttributeName);
                message.AppendLine($"prefiks => " + importItem.Prefix);
                message.AppendLine($"index => " + importItem.Index);
                message.AppendLine();
                message.AppendLine($"Wystąpiły następujące błędy :");
                message.AppendLine(valEx.Message);
                NotifyImportProgressChanged(message.ToString());
                return false;
            }
        }


        /// <summary>
        /// Events are raised on the thread that called Import. The null-conditional call skips
        /// raising when there are no subscribers.
        /// </summary>
        protected virtual void OnImportProgressChanged(ImportProgressChangedEventArgs e)
        {
            ImportProgressChanged?.Invoke(this, e);
        }

        protected virtual void OnImportCompleted(ImportCompletedEventArgs e)
        {
            ImportCompleted?.Invoke(this, e);
        }

        private void NotifyImportCompleted(string message)
        {
            OnImportCompleted(new ImportCompletedEventArgs(message));
        }

        /// <summary>
        /// Messages sent without a percentage carry 0, so subscribers cannot tell "no value" from
        /// 0%.
        /// </summary>
        private void NotifyImportProgressChanged(string message, int? operationProgress = null)
        {
            if(operationProgress!=null)
                OnImportProgressChanged(new ImportProgressChangedEventArgs(message, operationProgress.Value));
            else
                OnImportProgressChanged(new ImportProgressChangedEventArgs(message, 0));
        }
    }
}
