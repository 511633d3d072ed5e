namespace GALBEVIA.Articles.AttributesAndCategories.GUI.Controls
{
    partial class UcImportAttributes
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
            this.panelImportAttributeFilePath = new System.Windows.Forms.Panel();
            this.GenerateShowImportSchema = new System.Windows.Forms.LinkLabel();
            this.btnGetImportPath = new System.Windows.Forms.Button();
            this.btnImportAttributes = new System.Windows.Forms.Button();
            this.lblAttributeImportFilePath = new System.Windows.Forms.Label();
            this.tbxAttributeImportFilePath = new System.Windows.Forms.TextBox();
            this.panelImportAttributeOptions = new System.Windows.Forms.Panel();
            this.btnShowImportSchema = new System.Windows.Forms.Button();
            this.pbImportProgress = new System.Windows.Forms.ProgressBar();
            this.btnAbortImport = new System.Windows.Forms.Button();
            this.panelImportAttributeRaport = new System.Windows.Forms.Panel();
            this.gbxAttributeImportRaport = new System.Windows.Forms.GroupBox();
            this.rtbArributeImportLog = new System.Windows.Forms.RichTextBox();
            this.bgWorkerImportAttribute = new System.ComponentModel.BackgroundWorker();
            this.panelImportAttributeFilePath.SuspendLayout();
            this.panelImportAttributeOptions.SuspendLayout();
            this.panelImportAttributeRaport.SuspendLayout();
            this.gbxAttributeImportRaport.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelImportAttributeFilePath
            // 
            this.panelImportAttributeFilePath.Controls.Add(this.GenerateShowImportSchema);
            this.panelImportAttributeFilePath.Controls.Add(this.btnGetImportPath);
            this.panelImportAttributeFilePath.Controls.Add(this.btnImportAttributes);
            this.panelImportAttributeFilePath.Controls.Add(this.lblAttributeImportFilePath);
            this.panelImportAttributeFilePath.Controls.Add(this.tbxAttributeImportFilePath);
            this.panelImportAttributeFilePath.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelImportAttributeFilePath.Location = new System.Drawing.Point(0, 0);
            this.panelImportAttributeFilePath.Name = "panelImportAttributeFilePath";
            this.panelImportAttributeFilePath.Size = new System.Drawing.Size(900, 59);
            this.panelImportAttributeFilePath.TabIndex = 1;
            // 
            // GenerateShowImportSchema
            // 
            this.GenerateShowImportSchema.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.GenerateShowImportSchema.AutoSize = true;
            this.GenerateShowImportSchema.Location = new System.Drawing.Point(820, 30);
            this.GenerateShowImportSchema.Name = "GenerateShowImportSchema";
            this.GenerateShowImportSchema.Size = new System.Drawing.Size(77, 13);
            this.GenerateShowImportSchema.TabIndex = 4;
            this.GenerateShowImportSchema.TabStop = true;
            this.GenerateShowImportSchema.Text = "Plik Wzorcowy";
            this.GenerateShowImportSchema.Click += new System.EventHandler(this.GenerateShowImportSchema_Click);
            // 
            // btnGetImportPath
            // 
            this.btnGetImportPath.Location = new System.Drawing.Point(452, 25);
            this.btnGetImportPath.MaximumSize = new System.Drawing.Size(25, 23);
            this.btnGetImportPath.Name = "btnGetImportPath";
            this.btnGetImportPath.Size = new System.Drawing.Size(25, 23);
            this.btnGetImportPath.TabIndex = 3;
            this.btnGetImportPath.Text = "...";
            this.btnGetImportPath.UseVisualStyleBackColor = true;
            this.btnGetImportPath.Click += new System.EventHandler(this.btnGetImportPath_Click);
            // 
            // btnImportAttributes
            // 
            this.btnImportAttributes.Location = new System.Drawing.Point(483, 24);
            this.btnImportAttributes.Name = "btnImportAttributes";
            this.btnImportAttributes.Size = new System.Drawing.Size(75, 23);
            this.btnImportAttributes.TabIndex = 2;
            this.btnImportAttributes.Text = "Importuj";
            this.btnImportAttributes.UseVisualStyleBackColor = true;
            this.btnImportAttributes.Click += new System.EventHandler(this.btnImportAttributes_Click);
            // 
            // lblAttributeImportFilePath
            // 
            this.lblAttributeImportFilePath.AutoSize = true;
            this.lblAttributeImportFilePath.Location = new System.Drawing.Point(3, 11);
            this.lblAttributeImportFilePath.Name = "lblAttributeImportFilePath";
            this.lblAttributeImportFilePath.Size = new System.Drawing.Size(163, 13);
            this.lblAttributeImportFilePath.TabIndex = 1;
            this.lblAttributeImportFilePath.Text = "Ścieżka do importowanego pliku:";
            // 
            // tbxAttributeImportFilePath
            // 
            this.tbxAttributeImportFilePath.Location = new System.Drawing.Point(6, 27);
            this.tbxAttributeImportFilePath.Name = "tbxAttributeImportFilePath";
            this.tbxAttributeImportFilePath.Size = new System.Drawing.Size(440, 20);
            this.tbxAttributeImportFilePath.TabIndex = 0;
            this.tbxAttributeImportFilePath.TextChanged += new System.EventHandler(this.tbxAttributeImportFilePath_TextChanged);
            // 
            // panelImportAttributeOptions
            // 
            this.panelImportAttributeOptions.Controls.Add(this.btnShowImportSchema);
            this.panelImportAttributeOptions.Controls.Add(this.pbImportProgress);
            this.panelImportAttributeOptions.Controls.Add(this.btnAbortImport);
            this.panelImportAttributeOptions.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelImportAttributeOptions.Location = new System.Drawing.Point(699, 59);
            this.panelImportAttributeOptions.Name = "panelImportAttributeOptions";
            this.panelImportAttributeOptions.Size = new System.Drawing.Size(201, 441);
            this.panelImportAttributeOptions.TabIndex = 5;
            // 
            // btnShowImportSchema
            // 
            this.btnShowImportSchema.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnShowImportSchema.Location = new System.Drawing.Point(6, 411);
            this.btnShowImportSchema.Name = "btnShowImportSchema";
            this.btnShowImportSchema.Size = new System.Drawing.Size(141, 27);
            this.btnShowImportSchema.TabIndex = 7;
            this.btnShowImportSchema.Text = "Pokaż Schemat Importu";
            this.btnShowImportSchema.UseVisualStyleBackColor = true;
            this.btnShowImportSchema.Visible = false;
            this.btnShowImportSchema.Click += new System.EventHandler(this.btnShowImportSchema_Click);
            // 
            // pbImportProgress
            // 
            this.pbImportProgress.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pbImportProgress.Location = new System.Drawing.Point(0, 426);
            this.pbImportProgress.Name = "pbImportProgress";
            this.pbImportProgress.Size = new System.Drawing.Size(201, 15);
            this.pbImportProgress.TabIndex = 6;
            // 
            // btnAbortImport
            // 
            this.btnAbortImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAbortImport.Enabled = false;
            this.btnAbortImport.Location = new System.Drawing.Point(6, 397);
            this.btnAbortImport.Name = "btnAbortImport";
            this.btnAbortImport.Size = new System.Drawing.Size(75, 23);
            this.btnAbortImport.TabIndex = 0;
            this.btnAbortImport.Text = "Przerwij";
            this.btnAbortImport.UseVisualStyleBackColor = true;
            this.btnAbortImport.Click += new System.EventHandler(this.btnAbortImport_Click);
            // 
            // panelImportAttributeRaport
            // 
            this.panelImportAttributeRaport.Controls.Add(this.gbxAttributeImportRaport);
            this.panelImportAttributeRaport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelImportAttributeRaport.Location = new System.Drawing.Point(0, 59);
            this.panelImportAttributeRaport.Name = "panelImportAttributeRaport";
            this.panelImportAttributeRaport.Size = new System.Drawing.Size(699, 441);
            this.panelImportAttributeRaport.TabIndex = 6;
            // 
            // gbxAttributeImportRaport
            // 
            this.gbxAttributeImportRaport.Controls.Add(this.rtbArributeImportLog);
            this.gbxAttributeImportRaport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbxAttributeImportRaport.Location = new System.Drawing.Point(0, 0);
            this.gbxAttributeImportRaport.Name = "gbxAttributeImportRaport";
            this.gbxAttributeImportRaport.Size = new System.Drawing.Size(699, 441);
            this.gbxAttributeImportRaport.TabIndex = 1;
            this.gbxAttributeImportRaport.TabStop = false;
            this.gbxAttributeImportRaport.Text = "Raport Importu Attrybutów";
            // 
            // rtbArributeImportLog
            // 
            this.rtbArributeImportLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbArributeImportLog.Location = new System.Drawing.Point(3, 16);
            this.rtbArributeImportLog.Name = "rtbArributeImportLog";
            this.rtbArributeImportLog.Size = new System.Drawing.Size(693, 422);
            this.rtbArributeImportLog.TabIndex = 0;
            this.rtbArributeImportLog.Text = "";
            // 
            // UcImportAttributes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelImportAttributeRaport);
            this.Controls.Add(this.panelImportAttributeOptions);
            this.Controls.Add(this.panelImportAttributeFilePath);
            this.Name = "UcImportAttributes";
            this.Size = new System.Drawing.Size(900, 500);
            this.panelImportAttributeFilePath.ResumeLayout(false);
            this.panelImportAttributeFilePath.PerformLayout();
            this.panelImportAttributeOptions.ResumeLayout(false);
            this.panelImportAttributeRaport.ResumeLayout(false);
            this.gbxAttributeImportRaport.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panelImportAttributeFilePath;
        private System.Windows.Forms.Button btnImportAttributes;
        private System.Windows.Forms.Label lblAttributeImportFilePath;
        private System.Windows.Forms.TextBox tbxAttributeImportFilePath;
        private System.Windows.Forms.Panel panelImportAttributeOptions;
        private System.Windows.Forms.Button btnAbortImport;
        private System.Windows.Forms.Panel panelImportAttributeRaport;
        private System.Windows.Forms.GroupBox gbxAttributeImportRaport;
        private System.Windows.Forms.RichTextBox rtbArributeImportLog;
        private System.Windows.Forms.Button btnGetImportPath;
        private System.ComponentModel.BackgroundWorker bgWorkerImportAttribute;
        private System.Windows.Forms.ProgressBar pbImportProgress;
        private System.Windows.Forms.Button btnShowImportSchema;
        private System.Windows.Forms.LinkLabel GenerateShowImportSchema;
    }
}
