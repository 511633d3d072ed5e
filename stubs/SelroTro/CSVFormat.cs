// Stand-in for the ERP's description of a CSV file layout (SelroTro.ImportEksport.CSVFormat): the
// fields of the attributes import file, one line per field, read from the import's own reader setup.
using System.Collections.Generic;
using System.Linq;
using GALBEVIA.Articles.AttributesAndCategories.API.DTOs;
using GALBEVIA.Articles.AttributesAndCategories.Service.Serialization;

namespace SelroTro.ImportEksport
{
    public class CSVFormat
    {
        /// <summary>The lines of a sample file: the name of each field the import reads.</summary>
        public List<string> ZwrocInfoOPolach() =>
            new ImportCsvConfigurationFactory().Create().Maps[typeof(ImportAttributeDto)].MemberMaps.Select(m => m.Data.Names[0]).ToList();
    }
}
