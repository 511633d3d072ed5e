using System.Windows.Forms;
using GALBEVIA.Articles.AttributesAndCategories.GUI.Controls;
using GALBEVIA.Articles.AttributesAndCategories.GUI.Forms;
using GALBEVIA.Articles.AttributesAndCategories.Service.Serialization;

namespace GALBEVIA.Start
{
    static partial class Program
    {
        static int Attributes(string[] args)
        {
            Application.Run(new FrmAttributesAndCategories());
            return 0;
        }

        static int ImportAttributesUi(string[] args)
        {
            Application.Run(ImportAttributesForm());
            return 0;
        }

        /// <summary>The import control on a plain form, with the format its sample file is written from.</summary>
        static Form ImportAttributesForm()
        {
            var import = new UcImportAttributes { Dock = DockStyle.Fill };
            import.SetImportSchema(new ImportCsvFormatFactory().Create());
            var form = new Form { Text = "Import atrybutów", Width = 800, Height = 560 };
            form.Controls.Add(import);
            return form;
        }
    }
}
