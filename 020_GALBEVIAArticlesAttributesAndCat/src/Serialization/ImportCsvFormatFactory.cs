using System.Linq;
using SelroTro.ImportEksport;
using GALBEVIA.Articles.AttributesAndCategories.API.DTOs;

namespace GALBEVIA.Articles.AttributesAndCategories.Service.Serialization
{
    /// <summary>
    /// Builds the standard format of the import file, from which the sample import file is written:
    /// the delimiter and header names of the reader setup.
    /// </summary>
    public class ImportCsvFormatFactory
    {
        public CSVFormat Create()
        {
            var configuration = new ImportCsvConfigurationFactory().Create();
            return new CSVFormat(configuration.Delimiter,
                configuration.Maps[typeof(ImportAttributeDto)].MemberMaps.Select(m => m.Data.Names[0]));
        }
    }
}
