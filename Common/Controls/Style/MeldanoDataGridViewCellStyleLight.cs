using System.Drawing;
using System.Windows.Forms;

namespace GALBEVIA.Common.Controls.Style
{
    /// <summary>
    /// Jasny styl komórek: czarny tekst na jasnym tle zaznaczenia.
    /// </summary>
    public class MeldanoDataGridViewCellStyleLight : DataGridViewCellStyle
    {
        public MeldanoDataGridViewCellStyleLight()
        {
            SelectionBackColor = Color.LightSteelBlue;
            SelectionForeColor = Color.Black;
        }
    }
}
