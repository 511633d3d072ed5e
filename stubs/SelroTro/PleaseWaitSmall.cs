// Stand-in for the ERP's small "please wait" window (SelroTro.Ogolne.PleaseWaitSmall): a borderless
// window with a message, shown over a control until Close.
using System.Drawing;
using System.Windows.Forms;

namespace SelroTro.Ogolne
{
    public static class PleaseWaitSmall
    {
        private static Form _window;

        public static void Show(Control owner, string message)
        {
            Close();
            _window = new Form
            {
                FormBorderStyle = FormBorderStyle.FixedSingle,
                ControlBox = false,
                ShowInTaskbar = false,
                StartPosition = FormStartPosition.Manual,
                Size = new Size(240, 60),
            };
            _window.Controls.Add(new Label { Text = message, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            var centre = owner.PointToScreen(new Point(owner.Width / 2, owner.Height / 2));
            _window.Location = new Point(centre.X - _window.Width / 2, centre.Y - _window.Height / 2);
            _window.Show(owner.FindForm());
            _window.Refresh();
        }

        public static void Close()
        {
            _window?.Close();
            _window = null;
        }
    }
}
