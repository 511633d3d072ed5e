/*
 * Lets the user pick a CSV file, runs an attribute import on a BackgroundWorker and shows its
 * messages in a log box and progress bar. The path flows from the text box into _importFilePath,
 * and the Import button checks it in CanImport before building a fresh AttributeImport and worker.
 * On the worker thread, ImportAttributes subscribes to the import's events, which forward each
 * message through ReportProgress to the UI thread, where it is logged. The completion handler
 * re-enables the controls. Separately, the link label writes a sample file from the CSVFormat
 * passed to SetImportSchema, which must be called before the link is used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using GALBEVIA.Articles.AttributesAndCategories.Service.Import;
using GALBEVIA.Articles.AttributesAndCategories.Service.Events.Args;
using System.IO;
using SelroTro.ImportEksport;
using System.Diagnostics;

namespace GALBEVIA.Articles.AttributesAndCategories.GUI.Controls
{
    public partial class UcImportAttributes : UserControl
    {
        /// <summary>
        /// Set only by the text box's TextChanged handler, so the browse button updates it
        /// indirectly by writing the text box.
        /// </summary>
        private string _importFilePath;
        /// <summary>
        /// Every log message is added here too. Clearing the rich text box at the start of a run
        /// does not touch this list, so it keeps growing across runs.
        /// </summary>
        private List<string> _importLog;
        private CSVFormat _exampleFormat {get;set;}
        /// <summary>
        /// Replaced on each Import click and read by the Abort button to set its Cancel flag.
        /// </summary>
        private AttributeImport _import;

        public UcImportAttributes()
        {
            InitializeComponent();
            _importLog = new List<string>();
        }

        private void tbxAttributeImportFilePath_TextChanged(object sender, EventArgs e)
        {
            TextBox tbx = sender as TextBox;
            if (tbx == null) { return; }
            this._importFilePath = tbx.Text;
        }

        private string GetImportFilePath(string initialPath)
        {
            OpenFileDialog file = new OpenFileDialog();
            // Open the dialog in the folder of the current file when it exists, otherwise fall
            // back to the executable's folder.
            if (!string.IsNullOrWhiteSpace(initialPath) && File.Exists(initialPath))
            {
                file.InitialDirectory = Path.GetDirectoryName(initialPath);
            }
            else
            {
                file.InitialDirectory = Path.GetDirectoryName(Application.ExecutablePath);
            }
            file.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
            file.FilterIndex = 1;
            file.RestoreDirectory = true;
            if (file.ShowDialog() == DialogResult.OK)
            {
                // Returns an empty string when the dialog is cancelled or the chosen file no
                // longer exists; the caller treats empty as "no choice".
                if (File.Exists(file.FileName))
                {
                    return file.FileName;
                }
            }
            return string.Empty;
        }

        private void btnGetImportPath_Click(object sender, EventArgs e)
        {
            string filePath = this.GetImportFilePath(this._importFilePath);
            if (!string.IsNullOrEmpty(filePath))
            {
                // Setting Text raises TextChanged, which is what stores the new path in
                // _importFilePath.
                this.tbxAttributeImportFilePath.Text = filePath;
            }
        }

        private void btnImportAttributes_Click(object sender, EventArgs e)
        {
            if (!CanImport()) { return; }
            btnShowImportSchema.Enabled = false;
            btnAbortImport.Enabled = true;
            panelImportAttributeFilePath.Enabled = false;
            // Only the visible log is cleared; _importLog keeps earlier runs.
            this.rtbArributeImportLog.Text = String.Empty;

            // A new worker is built per run, replacing the designer one, so handlers attach only
            // to this instance and a later run never fires them twice. The run's import is made
            // here, before the worker starts, so Abort always reaches this run's import.
            this._import = new AttributeImport();
            bgWorkerImportAttribute = new BackgroundWorker();
            bgWorkerImportAttribute.WorkerSupportsCancellation = true;
            bgWorkerImportAttribute.WorkerReportsProgress = true;
            bgWorkerImportAttribute.DoWork += new DoWorkEventHandler(ImportAttributes);
            bgWorkerImportAttribute.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BbWorkerImportAttibutesCompleted);
            bgWorkerImportAttribute.ProgressChanged += new ProgressChangedEventHandler(BgWorkerImportAttribute_ProgressChanged);
            bgWorkerImportAttribute.RunWorkerAsync();
        }

        private bool CanImport()
        {
            // File.Exists returns false for a null or empty path, so running with no file chosen
            // also shows this message.
            if (!File.Exists(this._importFilePath))
            {
                MessageBox.Show("Plik we wskazanej ścieżce nie istnieje:\n"+this._importFilePath, "Plik nie istnieje", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            if (this.bgWorkerImportAttribute != null)
            {
                if (this.bgWorkerImportAttribute.IsBusy)
                {
                    MessageBox.Show("Import w toku, poczekaj do zakończenia lub przerwij");
                    return false;
                }
            }
            return true;
        }
        void BgWorkerImportAttribute_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // BackgroundWorker raises ProgressChanged on the UI thread, so controls can be touched
            // here; the percentage must stay within the bar's 0–100 range.
            this.pbImportProgress.Value = e.ProgressPercentage;
            string msg = e.UserState as string;
            this.AddLogMessage(msg);
        }

        void BbWorkerImportAttibutesCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // RunWorkerCompleted fires after success, exception or cancellation alike, so the
            // controls are restored on every path.
            this.AddLogMessage("Operacja w tle została zakończona");
            this.panelImportAttributeFilePath.Enabled = true;
            this.btnAbortImport.Enabled = false;
            this.btnShowImportSchema.Enabled = true;
            // Forces the bar to full even when the run was aborted or failed.
            pbImportProgress.Value = 100;
        }

        private void ImportAttributes(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Subscribing here attaches the handlers once to this run's fresh import object.
                this._import.ImportProgressChanged +=_import_ImportProgressChanged;
                this._import.ImportCompleted += _import_ImportCompleted;
                bgWorkerImportAttribute.ReportProgress(0, "Rozpoczynam import Atrybutów ze ścieżki:\n "+this._importFilePath);
                this._import.Import(this._importFilePath);
            }
            catch (Exception ex)
            {
                bgWorkerImportAttribute.ReportProgress(0, "Nastąpił wyjątek podczas importu : "+ex.Message);
                // The rethrown exception reaches the completion handler in e.Error, which does not
                // read it, so the logged message is the only trace.
                throw ex;
            }
        }

        void _import_ImportProgressChanged(object sender, ImportProgressChangedEventArgs e)
        {
            // Raised on the worker thread and marshalled to the UI by ReportProgress. For example,
            // 45 percent with message "x" is logged as "<now> ,45%, :x".
            this.bgWorkerImportAttribute.ReportProgress(e.OpperationProgressPercent, string.Format("{0} ,{1}%, :{2}", DateTime.Now, e.OpperationProgressPercent, e.Message));
        }

        void _import_ImportCompleted(object sender, ImportCompletedEventArgs e)
        {
            this.bgWorkerImportAttribute.ReportProgress(100, string.Format("{0}, :{1}", DateTime.Now, e.Message));
        }
        
        private void btnAbortImport_Click(object sender, EventArgs e)
        {
            if (bgWorkerImportAttribute.IsBusy)
            {
                // This goes through ProgressChanged like any import message and sets the bar to
                // 100.
                bgWorkerImportAttribute.ReportProgress(100, "Czekaj trwa przerwanie importu Atrybutów");
                // CancelAsync only sets the worker's CancellationPending, which ImportAttributes
                // does not check; the import's own Cancel flag below is what reaches the running
                // import.
                bgWorkerImportAttribute.CancelAsync();
                this._import.Cancel = true;
            }
        }

        private void AddLogMessage(string logMessage)
        {
            this._importLog.Add(logMessage);
            // The newline goes before each message, so after a clear the log begins with an empty
            // line.
            this.rtbArributeImportLog.AppendText(Environment.NewLine+logMessage);
            this.rtbArributeImportLog.ScrollToCaret();
        }

        private void btnShowImportSchema_Click(object sender, EventArgs e)
        {
            this.AddLogMessage("Prawidłowy plik importu powinien mieć następujący schemat : ");
            this.AddLogMessage(AttributeImport.GetImportFileSchemaExample());
        }

        private void GenerateShowImportSchema_Click(object sender, EventArgs e)
        {
            // The name is a suggestion; DefaultExt adds ".csv" when the user types no extension.
            string saveFile = this.PreareImportSchemaFile("GALBEVIAAttributeAndCategoriesImport");
            if (string.IsNullOrEmpty(saveFile)) { return; }
            // Append is false, so an existing file is overwritten, written as UTF-8.
            using (StreamWriter writer = new StreamWriter(saveFile, false, Encoding.UTF8))
            {
                foreach (string schemaItem in this._exampleFormat.ZwrocInfoOPolach())
                {
                    writer.WriteLine(schemaItem);
                }
            }
            try
            {
                if (MessageBox.Show("Czy chesz otworzyć plik wzorcowy ?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Any failure to start Notepad is swallowed by the empty catch.
                    Process.Start("notepad", saveFile);
                }
            }
            catch (Exception)
            {
                //ignore
            }
        }
        /// <summary>
        /// Przekazuje do kontrolki standardowy dla biblioteki GALBEVIA.Articles.AttributesAndCategories CsvFormat, na podstawie którego tworzony jest wzorcowy plik importu
        /// </summary>
        public void SetImportSchema(CSVFormat schema)
        {
            // Read later by GenerateShowImportSchema_Click to produce the sample file's lines.
            this._exampleFormat = schema;
        }
        private string PreareImportSchemaFile(string fileName)
        {
            SaveFileDialog saveFile = new SaveFileDialog();
            saveFile.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
            saveFile.FilterIndex = 1;
            saveFile.RestoreDirectory = true;
            saveFile.DefaultExt = "csv";
            saveFile.FileName = fileName;
            // Returns an empty string when the user cancels, which makes the caller skip writing.
            if (saveFile.ShowDialog() == DialogResult.OK)
            {
                return saveFile.FileName;
            }
            else { return string.Empty; }
        }
    }
}
