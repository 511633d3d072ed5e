using System;
using System.IO;
using System.Text;
using GALBEVIA.Articles.AttributesAndCategories.Service.Import;
using GALBEVIA.Articles.AttributesAndCategories.Service.Serialization;

namespace GALBEVIA.Start
{
    static partial class Program
    {
        /// <summary>Job 5: the CSV import of categories, attributes and article links, or its sample file.</summary>
        static int ImportAttributes(string[] args)
        {
            if (args[0] == "sample")
            {
                File.WriteAllLines(args[1], new ImportCsvFormatFactory().Create().ZwrocInfoOPolach(), Encoding.UTF8);
                Console.WriteLine(File.ReadAllText(args[1]));
                return 0;
            }
            var import = new AttributeImport();
            string completed = null;
            import.ImportProgressChanged += (s, e) => Console.WriteLine(e.Message);
            import.ImportCompleted += (s, e) => Console.WriteLine(completed = e.Message);
            import.Import(args[0]);
            return completed == "Import Zakończony sukcesem." ? 0 : 1;
        }
    }
}
