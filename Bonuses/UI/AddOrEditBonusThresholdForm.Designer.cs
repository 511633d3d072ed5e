namespace GALBEVIA.Bonuses.UI
{
    partial class AddOrEditBonusThresholdForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.nameTb = new System.Windows.Forms.TextBox();
            this.percentageNud = new System.Windows.Forms.NumericUpDown();
            this.minimumNud = new System.Windows.Forms.NumericUpDown();
            this.maximumNud = new System.Windows.Forms.NumericUpDown();
            this.startDateDtp = new System.Windows.Forms.DateTimePicker();
            this.endDateDtp = new System.Windows.Forms.DateTimePicker();
            this.cycleCb = new System.Windows.Forms.ComboBox();
            this.prefixesClb = new System.Windows.Forms.CheckedListBox();
            this.discountGroupsClb = new System.Windows.Forms.CheckedListBox();
            this.saveBt = new System.Windows.Forms.Button();
            this.cancelBt = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // fields: one label and one input per row
            // 
            var labels = new[] { "Nazwa progu", "Bonus (%)", "Dolny próg", "Górny próg", "Data początkowa", "Data końcowa", "Cykl" };
            var inputs = new System.Windows.Forms.Control[] { this.nameTb, this.percentageNud, this.minimumNud, this.maximumNud, this.startDateDtp, this.endDateDtp, this.cycleCb };
            for (int i = 0; i < inputs.Length; i++)
            {
                this.Controls.Add(new System.Windows.Forms.Label { Text = labels[i], Location = new System.Drawing.Point(12, 15 + i * 28), AutoSize = true });
                inputs[i].Location = new System.Drawing.Point(140, 12 + i * 28);
                inputs[i].Size = new System.Drawing.Size(300, 20);
                inputs[i].TabIndex = i;
                this.Controls.Add(inputs[i]);
            }
            this.percentageNud.DecimalPlaces = 2;
            this.percentageNud.Maximum = 100;
            this.minimumNud.DecimalPlaces = 2;
            this.minimumNud.Maximum = 1000000000;
            this.maximumNud.DecimalPlaces = 2;
            this.maximumNud.Maximum = 1000000000;
            this.startDateDtp.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.endDateDtp.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.cycleCb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // prefixesClb, discountGroupsClb
            // 
            this.Controls.Add(new System.Windows.Forms.Label { Text = "Prefiksy", Location = new System.Drawing.Point(12, 212), AutoSize = true });
            this.Controls.Add(new System.Windows.Forms.Label { Text = "Grupy rabatowe", Location = new System.Drawing.Point(230, 212), AutoSize = true });
            this.prefixesClb.CheckOnClick = true;
            this.prefixesClb.Location = new System.Drawing.Point(12, 230);
            this.prefixesClb.Name = "prefixesClb";
            this.prefixesClb.Size = new System.Drawing.Size(210, 150);
            this.prefixesClb.TabIndex = 7;
            this.discountGroupsClb.CheckOnClick = true;
            this.discountGroupsClb.Location = new System.Drawing.Point(230, 230);
            this.discountGroupsClb.Name = "discountGroupsClb";
            this.discountGroupsClb.Size = new System.Drawing.Size(210, 150);
            this.discountGroupsClb.TabIndex = 8;
            // 
            // saveBt, cancelBt
            // 
            this.saveBt.Location = new System.Drawing.Point(284, 392);
            this.saveBt.Name = "saveBt";
            this.saveBt.Size = new System.Drawing.Size(75, 25);
            this.saveBt.TabIndex = 9;
            this.saveBt.Text = "Zapisz";
            this.saveBt.Click += new System.EventHandler(this.saveBt_Click);
            this.cancelBt.Location = new System.Drawing.Point(365, 392);
            this.cancelBt.Name = "cancelBt";
            this.cancelBt.Size = new System.Drawing.Size(75, 25);
            this.cancelBt.TabIndex = 10;
            this.cancelBt.Text = "Anuluj";
            this.cancelBt.Click += new System.EventHandler(this.cancelBt_Click);
            // 
            // AddOrEditBonusThresholdForm
            // 
            this.AcceptButton = this.saveBt;
            this.CancelButton = this.cancelBt;
            this.ClientSize = new System.Drawing.Size(452, 429);
            this.Controls.Add(this.prefixesClb);
            this.Controls.Add(this.discountGroupsClb);
            this.Controls.Add(this.saveBt);
            this.Controls.Add(this.cancelBt);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddOrEditBonusThresholdForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox nameTb;
        private System.Windows.Forms.NumericUpDown percentageNud;
        private System.Windows.Forms.NumericUpDown minimumNud;
        private System.Windows.Forms.NumericUpDown maximumNud;
        private System.Windows.Forms.DateTimePicker startDateDtp;
        private System.Windows.Forms.DateTimePicker endDateDtp;
        private System.Windows.Forms.ComboBox cycleCb;
        private System.Windows.Forms.CheckedListBox prefixesClb;
        private System.Windows.Forms.CheckedListBox discountGroupsClb;
        private System.Windows.Forms.Button saveBt;
        private System.Windows.Forms.Button cancelBt;
    }
}
