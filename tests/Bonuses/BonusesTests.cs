/*
 * Tests bonus thresholds and the bonus settlements generated from them, driving both the services
 * and the Windows Forms screens against the database. The constructor reseeds one contractor with
 * four articles, two discount groups and four sales documents. Net line values are gross minus
 * VAT: 1000 in January, 1500 plus 500 in February, 400 plus 200 in April, and 100 on a correction
 * document. Thresholds default to 10 percent from January to April with prefixes T6A and T6B, so
 * each settlement's Netto is that percentage of the matched net sum in its period. Private form
 * controls and handlers are reached through reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Dapper;
using GALBEVIA.Bonuses.Common.Entities;
using GALBEVIA.Bonuses.Services.Services;
using GALBEVIA.Bonuses.UI;
using GALBEVIA.Bonuses.UI.Models;
using SelroTro.Komponenty.TreeList;
using SelroTro.MotoDB;
using Xunit;
using static GALBEVIA.Tests.Db;

namespace GALBEVIA.Tests.Bonuses
{
    /// <summary>
    /// Jobs 1-2 against the database: contractor 9601 buys articles with prefixes T6A/T6B and
    /// discount groups 9601/9602 (also as the price-shaping group data); its sales invoices are dated in 2026.
    /// </summary>
    public class BonusesTests
    {
        const int Contractor = 9601;
        readonly BonusThresholdService _thresholds = new BonusThresholdService();
        readonly BonusInvoiceService _invoices = new BonusInvoiceService();

        /// <summary>
        /// xUnit builds a new instance for every test and theory row, so this constructor resets
        /// the data each time.
        /// </summary>
        public BonusesTests()
        {
            // Forces the static constructor of the integration's Startup type to run before any
            // service is used; the runtime runs it at most once per application domain however
            // often this is called.
            RuntimeHelpers.RunClassConstructor(typeof(GALBEVIA.Integrations.BaseLinker.Domain.Startup).TypeHandle);
            // Rows that depend on others go first: links, prints and settlements before
            // thresholds, prefix and group rows before thresholds, lines before documents. Article
            // T6D has no discount group but group data holding 96020, which is close to 9602
            // without being equal to it.
            Sql(@"delete from faktura_bonusowa_faktura where doksp_id between 9601 and 9699;
                  delete from prints where document_id in (select f.faktura_bonusowa_id from faktura_bonusowa f join prog_bonusowy p on p.prog_id = f.prog_id where p.kontr_id = 9601);
                  delete from faktura_bonusowa where prog_id in (select prog_id from prog_bonusowy where kontr_id = 9601);
                  delete from prog_bonusowy_prefiks where prog_id in (select prog_id from prog_bonusowy where kontr_id = 9601);
                  delete from prog_bonusowy_grupa_rabatowa where prog_id in (select prog_id from prog_bonusowy where kontr_id = 9601);
                  delete from prog_bonusowy where kontr_id = 9601;
                  delete from pozycja where doksp_id between 9601 and 9699;
                  delete from dokument_sp where doksp_id between 9601 and 9699;
                  delete from artykul where art_id between 9601 and 9699;
                  delete from grupa_artykul where article_id between 9601 and 9699;
                  delete from grupa_rabatowa where gr_id between 9601 and 9699;
                  delete from kontrahent where kontr_id = 9601;
                  insert into kontrahent (kontr_id, nazwa) values (9601, 'Test 6');
                  insert into grupa_rabatowa (gr_id, nazwa_grupy) values (9601, 'T6 grupa 1'), (9602, 'T6 grupa 2');
                  insert into artykul (art_id, prefiks, nr_grupy_rabatowej) values (9601, 'T6A', 9601), (9602, 'T6B', 9602), (9603, 'T6C', 9602), (9604, 'T6D', null);
                  insert into grupa_artykul (article_id, data) values (9601, '{""DiscountGroup"": 9601}'), (9602, '{""DiscountGroup"": 9602}'), (9603, '{""DiscountGroup"": 9602}'), (9604, '{""DiscountGroup"": 96020}');
                  insert into dokument_sp (doksp_id, kontr_id, rodzaj, numer, data_wystawienia) values
                    (9601, 9601, 'F', 'T6/1', '2026-01-10 10:00'), (9602, 9601, 'F', 'T6/2', '2026-02-15 23:30'),
                    (9603, 9601, 'F', 'T6/3', '2026-04-05 08:00'), (9604, 9601, 'K', 'T6/K', '2026-01-20 08:00');
                  insert into pozycja (doksp_id, art_id, wartosc_brutto, wartosc_vat) values
                    (9601, 9601, 1230, 230), (9602, 9601, 1845, 345), (9602, 9603, 615, 115), (9603, 9602, 492, 92), (9603, 9604, 246, 46), (9604, 9601, 123, 23);");
        }

        /// <summary>
        /// Reads a private instance field declared on the object's own type; with a wrong name
        /// GetField returns null and the call throws.
        /// </summary>
        static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        /// <summary>
        /// Invokes a private instance method by name, here a click handler or an activity setter,
        /// with the given arguments.
        /// </summary>
        static object Call(object o, string name, params object[] args) => o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);

        /// <summary>
        /// Only null lists are replaced by defaults, so an empty prefix array gives a threshold
        /// with no prefixes, as the group-only tests need. The default limits 0 to 1000000 let
        /// every period pass.
        /// </summary>
        BonusThreshold Threshold(string cycle, double min = 0, double max = 1000000, string[] prefixes = null, int[] groups = null) => new BonusThreshold
        {
            BonusThresholdName = "T6 " + cycle, BonusPercentage = 10, BonusThresholdMinimumAmount = min, BonusThresholdMaximumAmount = max,
            StartDate = new DateTime(2026, 1, 1), EndDate = new DateTime(2026, 4, 30), BonusThresholdCycleValue = cycle,
            Prefixes = (prefixes ?? new[] { "T6A", "T6B" }).Select(p => new Prefix { PrefixName = p }).ToArray(),
            DiscountGroups = (groups ?? new int[0]).Select(g => new DiscountGroup { DiscountGroupId = g }).ToArray()
        };

        /// <summary>
        /// Single fails unless exactly one stored contractor has id 9601.
        /// </summary>
        ContractorWithBonusesThresholds Stored() => _thresholds.GetAllContractorsWithBonusThresholdsAssigned().Single(c => c.ContractorId == Contractor);

        ContractorWithBonusesThresholds Save(BonusThreshold threshold)
        {
            // The first argument is the stored threshold; null here, where the update tests pass
            // the stored one.
            _thresholds.CreateOrUpdateBonusThreshold(null, threshold, Contractor);
            return Stored();
        }

        /// <summary>
        /// Lists settlements by start date as MM-dd..MM-dd=Netto; for example 1000 net at 1 percent
        /// in January reads 01-01..01-31=10.
        /// </summary>
        static string Periods(IEnumerable<BonusInvoice> invoices) =>
            string.Join(" ", invoices.OrderBy(i => i.DiscountPeriodStartdate).Select(i => $"{i.DiscountPeriodStartdate:MM-dd}..{i.DiscountPeriodEndDate:MM-dd}={i.Netto}"));

        /// <summary>
        /// Fills the add dialog through its private controls and saves it through its click
        /// handler. A second dialog then edits the prefixes, and the threshold is deactivated from
        /// the tree on the main screen.
        /// </summary>
        [Fact]
        public void Job1_DialogAddsAndEditsThreshold_ScreenDeactivatesIt()
        {
            var contractor = new ContractorWithBonusesThresholdsUI { ContractorId = Contractor, ContractorName = "Test 6" };
            var add = new AddOrEditBonusThresholdForm(contractor, null);
            Field<TextBox>(add, "nameTb").Text = "T6 dialog";
            Field<NumericUpDown>(add, "percentageNud").Value = 2.5m;
            Field<NumericUpDown>(add, "maximumNud").Value = 5000;
            Field<ComboBox>(add, "cycleCb").SelectedItem = "Kwartalnie";
            var prefixes = Field<CheckedListBox>(add, "prefixesClb");
            prefixes.SetItemChecked(prefixes.Items.IndexOf("T6A"), true);
            var groups = Field<CheckedListBox>(add, "discountGroupsClb");
            groups.SetItemChecked(groups.Items.Cast<DiscountGroupUI>().ToList().FindIndex(g => g.DiscountGroupId == 9601), true);
            Call(add, "saveBt_Click", null, EventArgs.Empty);
            // A successful save switches the dialog to edit mode.
            Assert.Equal(SelroTro.Common.FormMode.Edit, add.FormMode);

            var id = add.BonusThreshold.BonusThresholdId;
            // The percentage is stored as 2.50 and the selected combo item as Quarterly, with one
            // prefix row and one discount group row.
            Assert.Equal("T6 dialog|2.50|Quarterly|T6A|9601", Scalar<string>(@"select nazwa_progu || '|' || wartosc_bonusu || '|' || cykl || '|' ||
                (select string_agg(prefiks, ',') from prog_bonusowy_prefiks where prog_id = :id) || '|' ||
                (select string_agg(grupa_rabatowa_id::text, ',') from prog_bonusowy_grupa_rabatowa where prog_id = :id) from prog_bonusowy where prog_id = :id", new { id }));

            // Opening the dialog with the saved threshold checks its stored prefixes.
            var edit = new AddOrEditBonusThresholdForm(contractor, add.BonusThreshold);
            prefixes = Field<CheckedListBox>(edit, "prefixesClb");
            Assert.True(prefixes.GetItemChecked(prefixes.Items.IndexOf("T6A")));
            prefixes.SetItemChecked(prefixes.Items.IndexOf("T6A"), false);
            prefixes.SetItemChecked(prefixes.Items.IndexOf("T6B"), true);
            Call(edit, "saveBt_Click", null, EventArgs.Empty);
            // Only T6B remains, so unchecking a prefix deletes its row.
            Assert.Equal("T6B", Scalar<string>("select string_agg(prefiks, ',') from prog_bonusowy_prefiks where prog_id = :id", new { id }));
            // The first dialog's threshold still holds T6A, so saving the edit dialog did not
            // change the object it was given.
            Assert.Equal("T6A", add.BonusThreshold.Prefixes.Single().PrefixName);

            var screen = new BonusesForm(null);
            var tree = Field<TreeView>(screen, "contrahentsWithBonusesThresholdsTrv");
            // The contractor node is found by its name, and its first child is the threshold,
            // labelled with the threshold's name.
            var node = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Test 6").Nodes[0];
            Assert.Equal("T6 dialog", node.Text);
            // Deactivating through the private handler writes false to the threshold's active
            // flag.
            Call(screen, "SetBonusThresholdActivity", node, false);
            Assert.False(Scalar<bool>("select aktywny from prog_bonusowy where prog_id = :id", new { id }));
        }

        [Fact]
        public void Job2_GeneratedSettlementsAreStoredAndListedWithTheirInvoices()
        {
            var contractor = Save(Threshold("Monthly"));
            // Monthly at 10 percent gives three settlements, 100, 150 and 40; March has no invoice
            // and so no settlement.
            Assert.Equal(3, _invoices.GenerateBonusInvoices(new[] { contractor }, false).CreatedBonusInvoices.Length);

            // The screens take UI models, mapped with AutoMapper from the stored contractor.
            var ui = AutoMapper.Mapper.Map<List<ContractorWithBonusesThresholdsUI>>(new[] { contractor });
            var list = Field<ContainerListView>(new BonusInvoicesForm(ui), "bonusesInvoicesClv");
            // Sorting rows by the text of column 3 puts the January settlement first; column 5
            // shows the amount with two decimals.
            var items = ((ListView)list.Controls[0]).Items.Cast<ListViewItem>().OrderBy(i => i.SubItems[3].Text).ToList();
            Assert.Equal(new[] { "Test 6", "100.00" }, new[] { items[0].SubItems[0].Text, items[0].SubItems[5].Text });
            Assert.Equal("150.00", items[1].SubItems[5].Text);

            // The invoices screen for all three settlements lists T6/1, T6/2 and T6/3 once each,
            // and the correction document not at all.
            var invoices = new InvoicesForBonusInvoiceForm(items.Select(i => (BonusInvoiceUI)i.Tag).ToList());
            var rows = ((ListView)Field<ContainerListView>(invoices, "invoicesWithBonusInvoiceClv").Controls[0]).Items.Cast<ListViewItem>();
            Assert.Equal(new[] { "T6/1", "T6/2", "T6/3" }, rows.Select(r => r.SubItems[1].Text).OrderBy(n => n));
            // The CSV line starts with the contractor name, a semicolon and a settlement number
            // beginning with FB.
            Assert.StartsWith("Test 6;FB ", ((BonusInvoiceUI)items[0].Tag).ToCsv());
        }

        /// <summary>
        /// At 1 percent, only T6A and T6B lines count: 1000 + 1500 + 400 = 2900. Once and Annually
        /// settle that as 29, Annually over the whole year. Monthly gives 10, 15 and 4 and skips
        /// March. Quarterly gives 25 and 4, its second period running to the quarter's end past the
        /// threshold's April end date.
        /// </summary>
        [Theory]
        [InlineData("Once", "01-01..04-30=29")]
        [InlineData("Monthly", "01-01..01-31=10 02-01..02-28=15 04-01..04-30=4")]
        [InlineData("Quarterly", "01-01..03-31=25 04-01..06-30=4")]
        [InlineData("Annually", "01-01..12-31=29")]
        public void EachCycleSplitsTheRangeIntoItsPeriods(string cycle, string expected)
        {
            var threshold = Threshold(cycle);
            threshold.BonusPercentage = 1;
            var contractor = Save(threshold);
            Assert.Equal(expected, Periods(_invoices.GenerateBonusInvoices(new[] { contractor }, false).CreatedBonusInvoices));
        }

        [Fact]
        public void LimitsAreInclusiveAndSettledOrCorrectionInvoicesAreNotCountedAgain()
        {
            // January has 1000 net (plus a 100 correction that does not count), February 1500, April 400.
            var contractor = Save(Threshold("Monthly", min: 1000, max: 1500));
            // January's 1000 equals the minimum and February's 1500 the maximum, so both settle;
            // April's 400 is below the minimum.
            Assert.Equal("01-01..01-31=100 02-01..02-28=150", Periods(_invoices.GenerateBonusInvoices(new[] { contractor }, false).CreatedBonusInvoices));
            // A second run finds nothing left to settle, and the stored settlements stay at two.
            Assert.Empty(_invoices.GenerateBonusInvoices(new[] { contractor }, false).CreatedBonusInvoices);
            Assert.Equal(2, _invoices.GetBonusInvoices(new[] { contractor }).Count());

            // A second threshold of the contractor counts only the April invoice, still unsettled.
            var both = Save(Threshold("Once"));
            // At 10 percent the April 400 gives 40.
            Assert.Equal("01-01..04-30=40", Periods(_invoices.GenerateBonusInvoices(new[] { both }, false).CreatedBonusInvoices));
        }

        /// <summary>
        /// Each row runs once with and once without the price-shaping group data; both must give
        /// the same result.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void InvoiceMatchedByPrefixAndDiscountGroupIsLinkedOnce(bool shapingThePrice)
        {
            // The April line (T6B, group 9602, 400 net) matches both the prefix and the group; with the T6C line of T6/2 (500) it is 900.
            var contractor = Save(Threshold("Once", prefixes: new[] { "T6B" }, groups: new[] { 9602 }));
            var created = _invoices.GenerateBonusInvoices(new[] { contractor }, shapingThePrice).CreatedBonusInvoices.Single();
            // 900 net at 10 percent.
            Assert.Equal(90, created.Netto);
            // Matching by both prefix and group still gives a single link row for T6/3.
            Assert.Equal(1, Scalar<int>("select count(*) from faktura_bonusowa_faktura where faktura_bonusowa_id = :id and doksp_id = 9603", new { id = created.BonusInvoiceId }));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void InvoiceLinesMatchedByPrefixAndByDiscountGroupAreAddedUnderTheInvoiceName(bool shapingThePrice)
        {
            // T6/2 has a T6A line (prefix, 1500 net) and a T6C line (group 9602 only, 500 net); T6/3 is matched by its group only.
            // T6/3's T6D line has the group data of group 96020, which is not group 9602.
            var contractor = Save(Threshold("Once", prefixes: new[] { "T6A" }, groups: new[] { 9602 }));
            var created = _invoices.GenerateBonusInvoices(new[] { contractor }, shapingThePrice).CreatedBonusInvoices.Single();
            // T6A lines give 2500 and group 9602 lines give 900, so 3400 at 10 percent is 340;
            // counting T6D's 200 would make it 360.
            Assert.Equal(340, created.Netto);
            // Each matched document appears once under its own number, whichever way it matched.
            Assert.Equal(new[] { "T6/1", "T6/2", "T6/3" }, created.Invoices.Select(i => i.InvoiceName).OrderBy(n => n));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ThresholdWithDiscountGroupsAndNoPrefixesCountsTheGroupLines(bool shapingThePrice)
        {
            var contractor = Save(Threshold("Once", prefixes: new string[0], groups: new[] { 9602 }));
            // With no prefixes only group 9602 lines count: T6C's 500 plus T6B's 400 make 900, so
            // the bonus is 90.
            Assert.Equal(90, _invoices.GenerateBonusInvoices(new[] { contractor }, shapingThePrice).CreatedBonusInvoices.Single().Netto);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void InvoiceWithLinesOfTwoGroupsIsCountedAndLinkedOnce(bool shapingThePrice)
        {
            // T6/2 has a group 9601 line (1500 net) and a group 9602 line (500 net); with T6/1 (1000) and T6/3's T6B line (400) it is 3400.
            var contractor = Save(Threshold("Once", prefixes: new string[0], groups: new[] { 9601, 9602 }));
            var created = _invoices.GenerateBonusInvoices(new[] { contractor }, shapingThePrice).CreatedBonusInvoices.Single();
            Assert.Equal(340, created.Netto);
            // T6/2 matches through both of its groups but is linked once.
            Assert.Equal(1, Scalar<int>("select count(*) from faktura_bonusowa_faktura where faktura_bonusowa_id = :id and doksp_id = 9602", new { id = created.BonusInvoiceId }));
        }

        [Fact]
        public void UpdateWritesOnlyTheDifferenceOfPrefixesAndGroups()
        {
            var stored = Save(Threshold("Monthly", prefixes: new[] { "T6A", "T6B" }, groups: new[] { 9601 })).BonusThresholds.Single();
            var edited = Threshold("Quarterly", prefixes: new[] { "t6b", "T6C" }, groups: new[] { 9602 });
            // The edited prefixes are t6b and T6C, and the stored group is 9601; the update is
            // expected to keep the threshold id.
            _thresholds.CreateOrUpdateBonusThreshold(stored, edited, Contractor);

            var after = Stored().BonusThresholds.Single();
            Assert.Equal(stored.BonusThresholdId, after.BonusThresholdId);
            Assert.Equal("Quarterly", after.BonusThresholdCycleValue);
            // T6A is gone, T6C is added and the edited t6b comes back as T6B.
            Assert.Equal(new[] { "T6B", "T6C" }, after.Prefixes.Select(p => p.PrefixName).OrderBy(p => p));
            Assert.Equal(9602, after.DiscountGroups.Single().DiscountGroupId);
        }

        [Fact]
        public void ThresholdWithSettlementsIsNotEdited()
        {
            var stored = Save(Threshold("Once", prefixes: new[] { "T6A" }));
            _invoices.GenerateBonusInvoices(new[] { stored }, false);
            // A settlement already exists for this threshold, so the update must leave the cycle,
            // the prefixes and the groups as stored.
            _thresholds.CreateOrUpdateBonusThreshold(stored.BonusThresholds.Single(), Threshold("Monthly", prefixes: new[] { "T6B" }, groups: new[] { 9601 }), Contractor);

            var after = Stored().BonusThresholds.Single();
            Assert.Equal("Once|T6A|0", $"{after.BonusThresholdCycleValue}|{string.Join(",", after.Prefixes.Select(p => p.PrefixName))}|{after.DiscountGroups.Length}");
        }

        [Fact]
        public void PrintedSettlementAndThresholdWithSettlementsAreNotDeleted()
        {
            var contractor = Save(Threshold("Monthly"));
            var created = _invoices.GenerateBonusInvoices(new[] { contractor }, false).CreatedBonusInvoices.OrderBy(i => i.DiscountPeriodStartdate).ToArray();
            // A print row for the January settlement marks it as printed.
            Sql("insert into prints (document_id, document_type) values (:id, '}')", new { id = created[0].BonusInvoiceId });

            // Removing all three reports failure, yet the two unprinted settlements are gone and
            // only the printed one remains.
            Assert.False(_invoices.RemoveBonusInvoices(created));
            Assert.Equal(created[0].BonusInvoiceId, _invoices.GetBonusInvoices(new[] { contractor }).Single().BonusInvoiceId);

            var threshold = contractor.BonusThresholds.Single();
            // While a settlement is stored, neither the contractor nor the threshold's prefixes
            // can be removed; both prefixes stay.
            Assert.False(_thresholds.RemoveContractor(contractor));
            Assert.False(_thresholds.RemovePrefixes(threshold.BonusThresholdId, threshold.Prefixes));
            Assert.Equal(2, Stored().BonusThresholds.Single().Prefixes.Length);

            // With the print row gone, the settlement can be removed, then the threshold with its
            // prefix rows, after which the contractor no longer appears among those with
            // thresholds.
            Sql("delete from prints where document_id = :id", new { id = created[0].BonusInvoiceId });
            Assert.True(_invoices.RemoveBonusInvoices(created.Take(1).ToArray()));
            Assert.True(_thresholds.RemoveBonusThreshold(threshold));
            Assert.Equal(0, Scalar<int>("select count(*) from prog_bonusowy_prefiks where prog_id = :id", new { id = threshold.BonusThresholdId }));
            Assert.DoesNotContain(_thresholds.GetAllContractorsWithBonusThresholdsAssigned(), c => c.ContractorId == Contractor);
        }
    }
}
