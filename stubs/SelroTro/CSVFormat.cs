// Stand-in for the ERP's description of a CSV file layout (SelroTro.ImportEksport.CSVFormat): the
// separator and the field names, from which a sample file is written.
using System.Collections.Generic;
using System.Linq;

namespace SelroTro.ImportEksport
{
    public class CSVFormat
    {
        private readonly string _separator;
        private readonly List<string> _fields;

        public CSVFormat(string separator, IEnumerable<string> fields)
        {
            _separator = separator;
            _fields = fields.ToList();
        }

        /// <summary>The lines of a sample file: the header with the field names.</summary>
        public List<string> ZwrocInfoOPolach() => new List<string> { string.Join(_separator, _fields) };
    }
}
