/*
 * Shows the bonus settlements of the given contractors in a list view and, when asked at
 * construction, also generates new ones from their thresholds and appends them in green. UI models
 * are converted with AutoMapper to entities, passed to BonusInvoiceService, and the results are
 * converted back to BonusInvoiceUI, one per row, kept in each row's Tag. The toolbar handlers read
 * those Tags back from the selected rows to delete settlements, open a dialog of their invoices,
 * export them to a semicolon-separated file, or create HTML documents through ZWInne.
 * PrepareControls must run before any loading, because rows are filled by Column index and need
 * the seven columns to exist.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AutoMapper;
using SelroTro.Komponenty.TreeList;
using SelroTro.Ogolne;
using SelroTro.Zwrotnica;
using GALBEVIA.Bonuses.Common.Entities;
using GALBEVIA.Bonuses.Services.Services;
using GALBEVIA.Bonuses.UI.Models;

namespace GALBEVIA.Bonuses.UI
{
    public partial class BonusInvoicesForm : Form
    {
        private readonly BonusInvoiceService _bonusInvoiceService;

        private readonly List<ContractorWithBonusesThresholdsUI> _contractors;

        public BonusInvoicesForm(List<ContractorWithBonusesThresholdsUI> contractors,
            bool generateBonusInvoices = false)
        {
            InitializeComponent();
            _contractors = contractors;
            // The service is created per form and used by every load, generate and delete call
            // below.
            _bonusInvoiceService = new BonusInvoiceService();
            PrepareControls();
            // Existing settlements are loaded first; generated ones are then appended without
            // clearing, so they end up after the existing rows.
            LoadBonusInvoices();
            if (generateBonusInvoices)
            {
                GenerateAndLoadBonusInvoices();
            }
        }

        private void GenerateAndLoadBonusInvoices()
        {
            // Only the settlements created by this call come back, so the rows appended below are
            // just the new ones.
            var createdBonusInvoices = GenerateBonusInvoiceFromBonusesThresholds(_contractors);

            bonusesInvoicesClv.BeginUpdate();
            // The second argument is true, so these rows are coloured green and stand out from the
            // rows already loaded.
            LoadBonusInvoices(createdBonusInvoices, true);
            bonusesInvoicesClv.EndUpdate();

            // With zero created nothing is announced; with 3 created the message reports 3.
            if (createdBonusInvoices.Length > 0)
            {
                MessageBox.Show($"Pomyślnie utworzono {createdBonusInvoices.Length} rozliczenia");
            }
        }

        private void LoadBonusInvoices()
        {
            var bonusInvoices = GetBonusInvoices(_contractors);

            bonusesInvoicesClv.BeginUpdate();
            // Clearing first makes this a full reload, so after a delete the list matches the
            // service, and any green marking from generation is lost.
            bonusesInvoicesClv.Items.Clear();

            LoadBonusInvoices(bonusInvoices, false);

            bonusesInvoicesClv.EndUpdate();
        }

        private IEnumerable<BonusInvoiceUI> GetBonusInvoices(List<ContractorWithBonusesThresholdsUI> contractors)
        {
            var entities = Mapper.Map<ContractorWithBonusesThresholds[]>(contractors);
            // The maps between these types are declared in BonusesProfile; the contractor list
            // goes one way and the returned entities come back the other.
            return Mapper.Map<BonusInvoiceUI[]>(_bonusInvoiceService.GetBonusInvoices(entities));
        }

        private void PrepareControls()
        {
            bonusesInvoicesClv.BeginUpdate();
            bonusesInvoicesClv.Items.Clear();
            // Columns are rebuilt from scratch, and their order here must match the Column enum,
            // which the loaders use as SubItems indices.
            bonusesInvoicesClv.Columns.Clear();

            // columns
            bonusesInvoicesClv.Columns.Add("Kontrahent", 120, ContentAlignment.BottomLeft);
            bonusesInvoicesClv.Columns.Add("Rozliczenie", 160, ContentAlignment.MiddleLeft);
            bonusesInvoicesClv.Columns.Add("Data utworzenia", 120, ContentAlignment.MiddleLeft);
            bonusesInvoicesClv.Columns.Add("Początek okresu rabatu", 120, ContentAlignment.MiddleLeft);
            bonusesInvoicesClv.Columns.Add("Koniec okresu rabatu", 120, ContentAlignment.MiddleLeft);
            bonusesInvoicesClv.Columns.Add("Netto", 120, ContentAlignment.BottomRight);
            bonusesInvoicesClv.Columns.Add("Vat", 60, ContentAlignment.BottomRight);

            //Ustawienie przy sortowaniu
            bonusesInvoicesClv.Columns[(int)Column.CONTRACTOR_NAME].SortDataType = SortDataType.TEKST;
            // The sort type makes the list compare values as text, dates or numbers, so that, for
            // example, "10.00" sorts after "9.00" in the Netto column.
            bonusesInvoicesClv.Columns[(int)Column.INVOICE_NAME].SortDataType = SortDataType.TEKST;
            bonusesInvoicesClv.Columns[(int)Column.CREATION_DATE].SortDataType = SortDataType.DATA;
            bonusesInvoicesClv.Columns[(int)Column.DISCOUNT_START_DATE].SortDataType = SortDataType.DATA;
            bonusesInvoicesClv.Columns[(int)Column.DISCOUNT_END_DATE].SortDataType = SortDataType.DATA;
            bonusesInvoicesClv.Columns[(int)Column.NETTO].SortDataType = SortDataType.LICZBA;
            bonusesInvoicesClv.Columns[(int)Column.VAT].SortDataType = SortDataType.LICZBA;

            bonusesInvoicesClv.EndUpdate();
        }

        private BonusInvoiceUI[] GenerateBonusInvoiceFromBonusesThresholds(
            List<ContractorWithBonusesThresholdsUI> contractors)
        {
            var entities = Mapper.Map<ContractorWithBonusesThresholds[]>(contractors);
            // The price-shaping value from CLOgolne is passed through unchanged; of the service
            // result only CreatedBonusInvoices is used.
            return Mapper.Map<BonusInvoiceUI[]>(
                _bonusInvoiceService.GenerateBonusInvoices(entities,
                    CLOgolne.KsztaltowanieCenyRabat).CreatedBonusInvoices);
        }

        private void LoadBonusInvoices(IEnumerable<BonusInvoiceUI> createdBonusInvoices,
            bool newlyCreatedBonusInvoice)
        {
            foreach (var createdBonusInvoice in createdBonusInvoices)
            {
                // The row is added with empty text, and its cells are then filled by Column index.
                var item = bonusesInvoicesClv.Items.Add("");

                item.SubItems[(int)Column.CONTRACTOR_NAME].Text = createdBonusInvoice.Contractor.ContractorName;
                item.SubItems[(int)Column.INVOICE_NAME].Text = createdBonusInvoice.BonusInvoiceName;
                // The creation date keeps its time of day, while the two period dates below are
                // shown as short dates only.
                item.SubItems[(int)Column.CREATION_DATE].Text = createdBonusInvoice.CreationDate.ToString();
                item.SubItems[(int)Column.DISCOUNT_START_DATE].Text =
                    createdBonusInvoice.DiscountPeriodStartdate.ToShortDateString();
                item.SubItems[(int)Column.DISCOUNT_END_DATE].Text =
                    createdBonusInvoice.DiscountPeriodEndDate.ToShortDateString();
                // Netto always shows two decimals, so 1234.5 becomes "1234.50", using the current
                // culture's decimal separator; Vat uses the default formatting.
                item.SubItems[(int)Column.NETTO].Text = createdBonusInvoice.Netto.ToString("0.00");
                item.SubItems[(int)Column.VAT].Text = createdBonusInvoice.Vat.ToString();

                // The model kept in Tag is what every toolbar handler reads back from the selected
                // rows.
                item.Tag = createdBonusInvoice;

                if (newlyCreatedBonusInvoice)
                {
                    item.ForeColor = Color.Green;
                }
            }
        }

        private List<BonusInvoiceUI> GetSelectedBonusInvoices(
            ContainerListViewSelectedItemCollection selectedItems)
        {
            var selectedBonusInvoices = new List<BonusInvoiceUI>();

            foreach (ContainerListViewItem selectedItem in selectedItems)
            {
                // Rows added by LoadBonusInvoices always carry a BonusInvoiceUI; a row with any
                // other Tag would add a null here.
                var selectedBonusInvoice = selectedItem.Tag as BonusInvoiceUI;
                selectedBonusInvoices.Add(selectedBonusInvoice);
            }

            return selectedBonusInvoices;
        }

        private void deleteBonusInvoicesBt_Click(object sender, EventArgs e)
        {
            var selectedItems = bonusesInvoicesClv.SelectedItems;

            // With nothing selected the handler returns silently.
            if (selectedItems == null || selectedItems.Count == 0)
            {
                return;
            }

            var selectedBonusInvoices = GetSelectedBonusInvoices(selectedItems);
            try
            {
                // The UI models are converted back to entities because RemoveBonusInvoices takes
                // BonusInvoice objects.
                var entities = Mapper.Map<BonusInvoice[]>(selectedBonusInvoices);
                var result = _bonusInvoiceService.RemoveBonusInvoices(entities);

                // The list is reloaded before either message, so it shows what actually remains,
                // even when only part of the selection was removed.
                LoadBonusInvoices();

                if (result == true)
                {
                    // The count is the number of rows selected, shown when the service reports
                    // success.
                    MessageBox.Show(
                        $"Pomyślnie usunięto {selectedBonusInvoices.Count} faktur bonusowych");
                }
                else
                {
                    MessageBox.Show(
                        $"Nie usunięto wszystkich zaznaczonych pozycji. Brak uprawnień lub dane faktury został już wydrukowane.");
                }
            }
            catch (Exception exc)
            {
                // An exception from mapping or removal skips the reload, so the list keeps its
                // earlier rows.
                MessageBox.Show(exc.Message);
            }
        }

        private void invoicesForBonusInvoiceBt_Click(object sender, EventArgs e)
        {
            var selectedItems = bonusesInvoicesClv.SelectedItems;

            if (selectedItems == null || selectedItems.Count == 0)
            {
                return;
            }

            // The dialog is modal, and the using declaration disposes it once the handler returns
            // after it closes.
            using var selectedInvoicesForm =
                new InvoicesForBonusInvoiceForm(GetSelectedBonusInvoices(selectedItems));
            selectedInvoicesForm.ShowDialog();
        }

        private void bonusesInvoicesClv_DoubleClick(object sender, EventArgs e)
        {
        }

        private void btWydrukPdf_Click(object sender, EventArgs e)
        {
            // The button for this handler starts hidden in the designer; the Tags of the selected
            // rows are collected first.
            var bonusInvoices = bonusesInvoicesClv.SelectedItems.Select(x => x.Tag).ToList();
            ZWInne zwrotnicaInne = new ZWInne();
            try
            {
                foreach (var item in bonusInvoices)
                {
                    // Rows whose Tag is not a BonusInvoiceUI are skipped.
                    if (item is BonusInvoiceUI)
                    {
                        BonusInvoiceUI bonusInvoice = item as BonusInvoiceUI;
                        // Each settlement is sent by its id; an exception stops the loop, so
                        // settlements handled before it stay processed and later ones are not
                        // attempted.
                        zwrotnicaInne.CreateHTMLDocumentAndSaveToDB(bonusInvoice.BonusInvoiceId, ZWInne.Params.BONUS_INVOICE);
                    }
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
            }
        }

        private void SaveToolstripButton_Click(object sender, EventArgs e)
        {
            var selectedItems = bonusesInvoicesClv.SelectedItems;

            // Unlike the other handlers, an empty selection gets a message here rather than a
            // silent return.
            if (selectedItems.Count == 0)
            {
                MessageBox.Show("Nie zaznaczona żadnej faktury bonusowej.");
                return;
            }

            var saveFileDialog = new SaveFileDialog();
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.Filter = "Excel files (*.csv)|*.csv";
            if (saveFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // The second argument false overwrites any existing file instead of appending to it.
            var streamWriter = new StreamWriter(saveFileDialog.FileName, false);

            // The header fields follow the order of BonusInvoiceUI.ToCsv, whose last field holds
            // the invoice names.
            streamWriter.WriteLine("KONTRAHENT;ROZLICZENIE;DATA UTWORZENIA;POCZĄTEK OKRESU RABATU;KONIEC OKRESU RABATU;NETTO;VAT;FAKTURY");
            var bonusInvoices = selectedItems.Select(x => x.Tag).ToList();
            foreach (var item in bonusInvoices)
            {
                if (item is BonusInvoiceUI)
                {
                    BonusInvoiceUI bonusInvoice = item as BonusInvoiceUI;
                    streamWriter.WriteLine(bonusInvoice.ToCsv());
                }
            }

            streamWriter.Close();
        }

        /// <summary>
        /// Values are indices into the list view's columns and SubItems, so they must match the
        /// order of Columns.Add in PrepareControls.
        /// </summary>
        private enum Column
        {
            CONTRACTOR_NAME = 0,
            INVOICE_NAME = 1,
            CREATION_DATE = 2,
            DISCOUNT_START_DATE = 3,
            DISCOUNT_END_DATE = 4,
            NETTO = 5,
            VAT = 6
        }
    }
}
