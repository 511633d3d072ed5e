// Stand-in for the ERP's contractor picker (SelroTro.Kontrahenci.FmWyborKontr): a dialog listing
// the contractors of the kontrahent table; OK returns the chosen one.
using System.Linq;
using System.Windows.Forms;
using Dapper;
using SelroTro.MotoDB;

namespace SelroTro.Kontrahenci
{
    public class Kontrahent
    {
        public int Kontr_id { get; set; }
        public string Nazwa { get; set; }

        public override string ToString() => Nazwa;
    }

    public class FmWyborKontr : Form
    {
        private readonly ListBox _list = new ListBox { Dock = DockStyle.Fill };

        public FmWyborKontr(int kontrId)
        {
            Text = "Wybór kontrahenta";
            Width = 360;
            Height = 420;
            StartPosition = FormStartPosition.CenterParent;
            using (var connection = SVDBManager.OpenConnection())
                _list.Items.AddRange(connection.Query<Kontrahent>("select kontr_id as Kontr_id, nazwa as Nazwa from kontrahent order by nazwa").ToArray());
            if (_list.Items.Count > 0)
                _list.SelectedIndex = 0;
            var ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            _list.DoubleClick += (s, e) => { if (_list.SelectedItem != null) DialogResult = DialogResult.OK; };
            Controls.Add(_list);
            Controls.Add(ok);
            AcceptButton = ok;
        }

        public Kontrahent ZwrocWybranegoKontrahenta() => _list.SelectedItem as Kontrahent;
    }
}
