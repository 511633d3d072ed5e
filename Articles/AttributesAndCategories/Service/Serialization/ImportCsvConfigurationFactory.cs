/*
 * Builds the CsvHelper configuration for import files: fields split on semicolons, UTF-8 encoding,
 * QuoteNoFields set, and both import class maps registered, so that reading either DTO type uses
 * its own column names. Each Create call returns a new configuration.
 */
using System.Text;
using CsvHelper.Configuration;
using GALBEVIA.Articles.AttributesAndCategories.Service.ImportModel;

namespace GALBEVIA.Articles.AttributesAndCategories.Service.Serialization
{
    public class ImportCsvConfigurationFactory
    {
        public Configuration Create()
        {
            var configuration = new Configuration
            {
                Delimiter = ";",
                QuoteNoFields = true,
                Encoding = Encoding.UTF8
            };

            configuration.RegisterClassMap(typeof(ImportAttributeMapping));
            configuration.RegisterClassMap(typeof(ImportAttributeAndCategoriesMapping));

            return configuration;
        }
    }
}
