/*
 * The constructor fills the controls from the given threshold, or from a blank one dated today
 * when none is given. The save button builds a new BonusThresholdUI from the controls, maps it and
 * the original to entities, and hands both to the service. OnFormClosed then decides what the
 * caller reads: after ShowDialog it should check FormMode and take BonusThreshold only when
 * FormMode is not None.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using AutoMapper;
using SelroTro.Common;
using SelroTro.ObiektyDanych;
using GALBEVIA.Bonuses.Common.Entities;
using GALBEVIA.Bonuses.Services.Services;
using GALBEVIA.Bonuses.UI.Models;

namespace GALBEVIA.Bonuses.UI
{
    /// <summary>
    /// Adds a bonus threshold to a contractor or edits one. After a save FormMode is Edit and
    /// BonusThreshold holds the saved threshold; closing without a save leaves FormMode at None.
    /// </summary>
    public partial class AddOrEditBonusThresholdForm : Form
    {
        /// <summary>
        /// One service instance per form serves both the discount-group list in the constructor and
        /// the save.
        /// </summary>
        private readonly BonusThresholdService _bonusThresholdService = new BonusThresholdService();
        private readonly ContractorWithBonusesThresholdsUI _contractor;
        /// <summary>
        /// Never modified: the save builds a separate object, so a refused save leaves the caller's
        /// threshold as it was.
        /// </summary>
        private readonly BonusThresholdUI _originalBonusThreshold;

        public FormMode FormMode { get; private set; }

        public BonusThresholdUI BonusThreshold { get; private set; }

        public AddOrEditBonusThresholdForm(ContractorWithBonusesThresholdsUI contractor, BonusThresholdUI bonusThreshold)
        {
            InitializeComponent();
            _contractor = contractor;
            _originalBonusThreshold = bonusThreshold;
            // A form opened for an existing threshold starts in Edit. OnFormClosed still turns it
            // to None if the form closes without a save.
            FormMode = bonusThreshold == null ? FormMode.Add : FormMode.Edit;
            Text = (bonusThreshold == null ? "Dodaj próg bonusowy - " : "Edytuj próg bonusowy - ") + contractor.ContractorName;

            var shown = bonusThreshold ?? new BonusThresholdUI { StartDate = DateTime.Today, EndDate = DateTime.Today };
            cycleCb.Items.AddRange(BonusThresholdBaseUI.CyclePossibilities);
            // The list is the union of the known prefixes and the threshold's own ones, ignoring
            // case. A stored prefix that ZwrocPrefiksy no longer returns therefore still shows and
            // stays checked. Example: known "AB", "CD" and stored "ab", "XY" give the items "AB",
            // "CD", "XY", because Union keeps the first spelling it meets.
            prefixesClb.Items.AddRange(Prefiksy.ZwrocPrefiksy().Keys
                .Union(shown.Prefixes.Select(p => p.PrefixName), StringComparer.OrdinalIgnoreCase).ToArray());
            // These are new DiscountGroupUI objects, not the threshold's own instances, so the
            // check below matches them by DiscountGroupId and not by reference.
            discountGroupsClb.Items.AddRange(Mapper.Map<DiscountGroupUI[]>(_bonusThresholdService.GetDiscountGroups()));

            nameTb.Text = shown.BonusThresholdName;
            // NumericUpDown.Value throws ArgumentOutOfRangeException outside Minimum..Maximum.
            // Minimum is 0, and Maximum is 100 for the percentage and 1000000000 for the amounts.
            percentageNud.Value = (decimal)shown.BonusPercentage;
            minimumNud.Value = (decimal)shown.BonusThresholdMinimumAmount;
            maximumNud.Value = (decimal)shown.BonusThresholdMaximumAmount;
            startDateDtp.Value = shown.StartDate;
            endDateDtp.Value = shown.EndDate;
            cycleCb.SelectedItem = shown.GetBonusThresholdViewValue();
            // Case is ignored because the item may carry the spelling of the known prefix rather
            // than the stored one.
            for (var i = 0; i < prefixesClb.Items.Count; i++)
                prefixesClb.SetItemChecked(i, shown.Prefixes.Any(p => string.Equals(p.PrefixName, (string)prefixesClb.Items[i], StringComparison.OrdinalIgnoreCase)));
            for (var i = 0; i < discountGroupsClb.Items.Count; i++)
                discountGroupsClb.SetItemChecked(i, shown.DiscountGroups.Any(g => g.DiscountGroupId == ((DiscountGroupUI)discountGroupsClb.Items[i]).DiscountGroupId));
        }

        /// <summary>
        /// The original is mapped to a new entity of its own, so the service compares the stored
        /// prefixes and groups with the chosen ones, not one shared list with itself. A threshold
        /// with bonus invoices is not saved: the dialog says so and stays open.
        /// </summary>
        private void saveBt_Click(object sender, EventArgs e)
        {
            // A new threshold gets id -1 and is active. An edited one keeps its id and active
            // flag.
            var edited = new BonusThresholdUI
            {
                BonusThresholdId = _originalBonusThreshold?.BonusThresholdId ?? -1,
                IsActive = _originalBonusThreshold?.IsActive ?? true,
                BonusThresholdName = nameTb.Text,
                BonusPercentage = (double)percentageNud.Value,
                BonusThresholdMinimumAmount = (double)minimumNud.Value,
                BonusThresholdMaximumAmount = (double)maximumNud.Value,
                StartDate = startDateDtp.Value.Date,
                EndDate = endDateDtp.Value.Date,
                Prefixes = prefixesClb.CheckedItems.Cast<string>().Select(p => new PrefixUI { PrefixName = p }).ToList(),
                DiscountGroups = discountGroupsClb.CheckedItems.Cast<DiscountGroupUI>().ToList()
            };
            edited.SetBonusThresholdCycleValue((string)cycleCb.SelectedItem);

            // For a new threshold no original entity is passed, only the edited one.
            var original = _originalBonusThreshold == null ? null : Mapper.Map<BonusThreshold>(_originalBonusThreshold);
            var entity = Mapper.Map<BonusThreshold>(edited);
            if (!_bonusThresholdService.CreateOrUpdateBonusThreshold(original, entity, _contractor.ContractorId))
            {
                new SelroTro.Ogolne.CLKomunikaty().Informacja("Możliwość edycji jest zablokowana dla progu cenowego dla którego istnieją już faktury bonusowe. Przed edycją skasuj wszystkie powiązane dokumenty.");
                return;
            }
            // The entity's id after the call is copied back, so the caller receives that id rather
            // than the -1 set above for a new threshold.
            edited.BonusThresholdId = entity.BonusThresholdId;

            BonusThreshold = edited;
            // Edit is set even when the form was opened in Add, because the threshold now exists.
            FormMode = FormMode.Edit;
            // DialogResult must be OK before Close. OnFormClosed resets FormMode to None for any
            // other result.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void cancelBt_Click(object sender, EventArgs e)
        {
            // DialogResult is not OK here, so OnFormClosed sets FormMode to None. Escape, through
            // CancelButton, takes the same path.
            Close();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Every close other than a successful save ends in None, even for a form opened in
            // Edit. This includes cancel, Escape and the title-bar button.
            if (DialogResult != DialogResult.OK)
                FormMode = FormMode.None;
            base.OnFormClosed(e);
        }
    }
}
