/*
 * Builds a fixed-size window with a flow panel holding one auto-sized button per caption and
 * factory pair.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GALBEVIA.Start
{
    /// <summary>The main window: one button per module screen.</summary>
    class MainWindow : Form
    {
        public MainWindow(IEnumerable<(string Caption, Func<Form> Open)> screens)
        {
            Text = "GALBEVIA";
            Width = 420;
            Height = 240;
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, Padding = new Padding(12) };
            foreach (var screen in screens)
            {
                var button = new Button { Text = screen.Caption, AutoSize = true };
                button.Click += (s, e) =>
                {
                    // The factory is called on every click, so each click opens a new form rather
                    // than reusing an earlier one.
                    var form = screen.Open();
                    form.StartPosition = FormStartPosition.CenterScreen;
                    // Show(this) opens the form modelessly with this window as its owner, so owned
                    // forms close when the main window closes.
                    form.Show(this);
                };
                panel.Controls.Add(button);
            }
            Controls.Add(panel);
        }
    }
}
