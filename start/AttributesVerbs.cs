using System;
using GALBEVIA.Articles.AttributesAndCategories.Service.Import;

namespace GALBEVIA.Start
{
    static partial class Program
    {
        /// <summary>Job 5: the CSV import of categories, attributes and article links.</summary>
        static int ImportAttributes(string[] args)
        {
            var import = new AttributeImport();
            string completed = null;
            import.ImportProgressChanged += (s, e) => Console.WriteLine(e.Message);
            import.ImportCompleted += (s, e) => Console.WriteLine(completed = e.Message);
            import.Import(args[0]);
            return completed == "Import Zakończony sukcesem." ? 0 : 1;
        }
    }
}
