// Stand-in for the ERP's CSV format description (SelroTro.ImportEksport.CSVFormat): the fields of
// the attribute import file, as the import's CSV map reads them.
using System.Collections.Generic;
using System.Linq;
using GALBEVIA.Articles.AttributesAndCategories.Service.ImportModel;

namespace SelroTro.ImportEksport
{
    public class CSVFormat
    {
        /// <summary>One line per field: its position, its header in the file and what it fills.</summary>
        public List<string> ZwrocInfoOPolach() =>
            new ImportAttributeMapping().MemberMaps
                .Select((map, i) => $"{i + 1}; {map.Data.Names.First()}; {map.Data.Member.Name}")
                .ToList();
    }
}
