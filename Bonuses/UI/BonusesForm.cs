/*
 * Shows contractors and their bonus thresholds as a checkable three-level tree: contractor, then
 * threshold, then the threshold's prefixes and discount groups. RefreshData maps the service's
 * data into UI models through AutoMapper and stores each model in its node's Tag, and every
 * handler later casts the Tag to tell which level it is on. Add and edit go through
 * AddOrEditBonusThresholdForm and rebuild only the affected contractor's subtree, while activity
 * changes and deletions map UI models back to domain entities and call BonusThresholdService.
 * Checked nodes are grouped per contractor and handed to BonusInvoicesForm.
 */
using AutoMapper;
using SelroTro.Ogolne.Extensions;
using GALBEVIA.Bonuses.Common.Entities;
using GALBEVIA.Bonuses.Services.Services;
using GALBEVIA.Bonuses.UI.Models;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace GALBEVIA.Bonuses.UI
{
  public partial class BonusesForm : SelroTro.ModulBazowy.FmModulBazowy
  {
    /// <summary>
    /// Used for every read and write; it is assigned only in the one-argument constructor, so the
    /// handlers need the form built through that constructor.
    /// </summary>
    private readonly BonusThresholdService _bonusThresholdService;
    /// <summary>
    /// Shows the information messages for blocked edits and failed deletions.
    /// </summary>
    private readonly SelroTro.Ogolne.CLKomunikaty _komunikaty = new SelroTro.Ogolne.CLKomunikaty();
    /// <summary>
    /// Keeps the blocked-edit notice to at most one showing per form instance; EditBonusTreshold
    /// clears it after the first showing.
    /// </summary>
    private bool _showBlockEditMessage = true;
    /// <summary>
    /// Shown by EditBonusTreshold when the service reports bonus invoices for the threshold being
    /// edited.
    /// </summary>
    private string _blockEditMessage = "Możliwość edycji jest zablokowana dla progu cenowego dla którego istnieją już faktury bonusowe. Przed edycją skasuj wszystkie powiązane dokumenty.";

    /// <summary>
    /// Only fills in the module's registration properties; it neither builds the controls nor
    /// creates the service.
    /// </summary>
    public BonusesForm()
    {
      KonstruktorModulu();
    }

    /// <summary>
    /// InitializeComponent must run before InitializeControls, because InitializeControls
    /// subscribes to menu items created there; the tree is loaded last.
    /// </summary>
    public BonusesForm(object o)
    {
      InitializeComponent();
      _bonusThresholdService = new BonusThresholdService();
      InitializeControls();
      RefreshData();
    }

    /// <summary>
    /// Sets the module's properties on the base class, including its shortcut key and an icon taken
    /// from ListaIkon by key.
    /// </summary>
    private void KonstruktorModulu()
    {
      this.Nazwa = "Bonusy";
      this.Opis = "Bonusy";
      this.Wersja = "1.0";
      this.Instalacja = true;
      this.TypModulu = "Menu";
      this.Kod = "BFM";
      this.SkrotKlawiszowy = System.Windows.Forms.Keys.F14;
      this.Ikona = this.ListaIkon["Bonusy"];
    }

    /// <summary>
    /// Each context menu item forwards the tree's SelectedNode as sender, because the handlers cast
    /// sender to TreeNode; the menu item itself would cast to null.
    /// </summary>
    private void InitializeControls()
    {
      addThresholdBonusTsmi.Click += (sender, e) => addBonusBt_Click(contrahentsWithBonusesThresholdsTrv.SelectedNode, null);
      setBonusThresholdToActiveTsmi.Click += (sender, e) => setBonusThresholdToActiveTsmi_Click(contrahentsWithBonusesThresholdsTrv.SelectedNode, null);
      setBonusThresholdToInactiveTsmi.Click += (sender, e) => setBonusThresholdToInactiveTsmi_Click(contrahentsWithBonusesThresholdsTrv.SelectedNode, null);
      editBonusTresholdTsmi.Click += (sender, e) => editBonusTreshold(contrahentsWithBonusesThresholdsTrv.SelectedNode, null);
    }

    /// <summary>
    /// Rebuilds the whole tree from the service, so every check state is lost. BeginUpdate and
    /// EndUpdate hold back repainting while nodes are added. For example, a contractor with two
    /// thresholds, the first having one prefix and two discount groups, becomes one root with two
    /// children, the first of which has three children.
    /// </summary>
    private void RefreshData()
    {
      contrahentsWithBonusesThresholdsTrv.BeginUpdate();
      contrahentsWithBonusesThresholdsTrv.Nodes.Clear();
      var contractorsWithBonusThresholds = Mapper.Map<ContractorWithBonusesThresholdsUI[]>(_bonusThresholdService.GetAllContractorsWithBonusThresholdsAssigned());
      foreach (var contractor in contractorsWithBonusThresholds)
      {
        var contractorRootNode = new TreeNode(contractor.ToString()) { Tag = contractor };
        foreach (var bonusThreshold in contractor.BonusThresholds)
        {
          var bonusThresholdNode = new TreeNode(bonusThreshold.ToString()) { Tag = bonusThreshold };
          SetBonusThresholdColor(bonusThresholdNode, bonusThreshold);
          foreach (var prefix in bonusThreshold.Prefixes)
          {
            var prefixNode = new TreeNode(prefix.ToString()) { Tag = prefix };
            bonusThresholdNode.Nodes.Add(prefixNode);
          }
          foreach (var discountGroup in bonusThreshold.DiscountGroups)
          {
            var discountGroupNode = new TreeNode(discountGroup.ToString()) { Tag = discountGroup };
            bonusThresholdNode.Nodes.Add(discountGroupNode);
          }
          contractorRootNode.Nodes.Add(bonusThresholdNode);
        }
        contrahentsWithBonusesThresholdsTrv.Nodes.Add(contractorRootNode);
      }
      contrahentsWithBonusesThresholdsTrv.EndUpdate();
    }

    /// <summary>
    /// Active thresholds are drawn black and inactive ones gray; this is reapplied whenever
    /// activity changes, so the colour tracks IsActive.
    /// </summary>
    private void SetBonusThresholdColor(TreeNode treeNode, BonusThresholdUI bonusThreshold)
    {
      if (bonusThreshold.IsActive)
        treeNode.ForeColor = Color.Black;
      else
        treeNode.ForeColor = Color.Gray;
    }

    /// <summary>
    /// From the toolbar the sender is a ToolStripButton, which casts to null and opens the
    /// contractor picker; from the context menu it is the selected TreeNode. A node whose Tag is
    /// not a contractor ends the method without doing anything.
    /// </summary>
    private void addBonusBt_Click(object sender, EventArgs e)
    {
      var clickedNode = sender as TreeNode;
      ContractorWithBonusesThresholdsUI contractorWithBonusThreshold = null;
      if (clickedNode == null)
      {
        using SelroTro.Kontrahenci.FmWyborKontr frmKontrahent = new SelroTro.Kontrahenci.FmWyborKontr(0);
        frmKontrahent.ShowDialog();
        if (frmKontrahent.DialogResult != DialogResult.OK)
          return;
        var selectedContractor = frmKontrahent.ZwrocWybranegoKontrahenta();
        contractorWithBonusThreshold = new ContractorWithBonusesThresholdsUI
        {
          ContractorId = selectedContractor.Kontr_id,
          ContractorName = selectedContractor.Nazwa
        };
        // Looks for a root node whose model equals the picked contractor. On a match the new
        // threshold joins that node and its existing list; otherwise clickedNode stays null and
        // AddBonusThresholdToGUI adds a new root.
        foreach (TreeNode treeNode in contrahentsWithBonusesThresholdsTrv.Nodes)
        {
          var contractorWithBonusesThresholds = treeNode.Tag as ContractorWithBonusesThresholdsUI;
          if (contractorWithBonusesThresholds.Equals(contractorWithBonusThreshold))
          {
            clickedNode = treeNode;
            contractorWithBonusThreshold = contractorWithBonusesThresholds;
            break;
          }
        }
      }
      else if (clickedNode.Tag is ContractorWithBonusesThresholdsUI)
        contractorWithBonusThreshold = clickedNode.Tag as ContractorWithBonusesThresholdsUI;
      else
        return;
      using var frmBonusThreshold = new AddOrEditBonusThresholdForm(contractorWithBonusThreshold, null);
      frmBonusThreshold.ShowDialog();
      // The tree changes only when the dialog ends in FormMode.Edit, and the saved threshold is
      // read from its BonusThreshold property.
      if (frmBonusThreshold.FormMode == SelroTro.Common.FormMode.Edit)
      {
        AddBonusThresholdToGUI(frmBonusThreshold.BonusThreshold, contractorWithBonusThreshold, clickedNode);
      }
    }

    /// <summary>
    /// Acts only on threshold nodes, so a double-click anywhere else does nothing. The notice does
    /// not stop the edit, and because the flag is tested first, the invoice count is no longer
    /// queried once the notice has been shown.
    /// </summary>
    private void EditBonusTreshold(TreeNode selectedNode)
    {
      if (selectedNode?.Tag is BonusThresholdUI)
      {
        var bonusThreshold = selectedNode.Tag as BonusThresholdUI;
        if (_showBlockEditMessage && _bonusThresholdService.GetBonusInvoicesCountForTreshold(bonusThreshold.BonusThresholdId) != 0)
        {
          _komunikaty.Informacja(_blockEditMessage);
          _showBlockEditMessage = false;
        }
        // In this tree a threshold node's parent is always its contractor node.
        var contractor = selectedNode.Parent.Tag as ContractorWithBonusesThresholdsUI;
        using var frmBonusThreshold = new AddOrEditBonusThresholdForm(contractor, bonusThreshold);
        frmBonusThreshold.ShowDialog();
        if (frmBonusThreshold.FormMode == SelroTro.Common.FormMode.Edit)
        {
          // The parent contractor node is passed so its subtree is rebuilt, with the edited
          // threshold replacing the entry it equals.
          AddBonusThresholdToGUI(frmBonusThreshold.BonusThreshold, contractor, selectedNode.Parent);
        }
      }
    }

    /// <summary>
    /// The sender is the tree's SelectedNode, forwarded by the lambda in InitializeControls.
    /// </summary>
    private void setBonusThresholdToActiveTsmi_Click(object sender, EventArgs e)
    {
      var clickedNode = sender as TreeNode;
      SetBonusThresholdActivity(clickedNode, true);
    }

    private void setBonusThresholdToInactiveTsmi_Click(object sender, EventArgs e)
    {
      var clickedNode = sender as TreeNode;
      SetBonusThresholdActivity(clickedNode, false);
    }

    /// <summary>
    /// A node that does not hold a threshold is ignored. The change is saved with the parent
    /// contractor's id, and then the model and colour are updated in place without reloading the
    /// tree.
    /// </summary>
    private void SetBonusThresholdActivity(TreeNode bonusThresholdTreeNode, bool setActivityToActive)
    {
      var bonusThreshold = bonusThresholdTreeNode.Tag as BonusThresholdUI;
      if (bonusThreshold == null)
      {
        return;
      }
      var domainBonusThreshold = Mapper.Map<BonusThreshold>(bonusThreshold);
      var contractorId = (bonusThresholdTreeNode.Parent.Tag as ContractorWithBonusesThresholdsUI).ContractorId;
      _bonusThresholdService.SetBonusThresholdActivity(domainBonusThreshold, setActivityToActive, contractorId);
      bonusThreshold.IsActive = setActivityToActive;
      bonusThresholdTreeNode.Tag = bonusThreshold;
      SetBonusThresholdColor(bonusThresholdTreeNode, bonusThreshold);
    }

    /// <summary>
    /// Walks every checked node in the tree and ANDs the result of each removal, so a single
    /// message covers all failures; for example true, false and true give false. Contractor and
    /// threshold removal need only the Tag, while prefix and discount group removal need the node
    /// to reach the parent threshold's id. The reload runs only if something was checked.
    /// </summary>
    private void deleteBonusesBt_Click(object sender, EventArgs e)
    {
      var selectedNodes = GetSelectedTreeNodes();
      var deletingAllSuccess = true;
      foreach (var selectedNode in selectedNodes)
      {
        var selectedDomain = selectedNode.Tag;
        if (selectedDomain is ContractorWithBonusesThresholdsUI)
        {
          deletingAllSuccess &= RemoveContractor(selectedDomain);
        }
        else if (selectedDomain is BonusThresholdUI)
        {
          deletingAllSuccess &= RemoveBonusThreshold(selectedDomain);
        }
        else if (selectedDomain is PrefixUI)
        {
          deletingAllSuccess &= RemovePrefix(selectedNode);
        }
        else if (selectedDomain is DiscountGroupUI)
        {
          deletingAllSuccess &= RemoveDiscountGroup(selectedNode);
        }
      }
      if (!deletingAllSuccess)
      {
        _komunikaty.Informacja("Nie można skasować niektórych z zaznaczonych elementów. Przed usunięciem skasuj powiązane z nimi faktury bonusowe lub sprawdź uprawnienia.");
      }
      if (selectedNodes.Count > 0)
      {
        RefreshData();
      }
    }

    /// <summary>
    /// WinForms TreeView does not check child nodes when a parent is checked, so only nodes checked
    /// one by one, or roots checked by checkAllBt, are returned.
    /// </summary>
    private List<TreeNode> GetSelectedTreeNodes()
    {
      return contrahentsWithBonusesThresholdsTrv.Nodes.Descendants().Where(n => n.Checked).ToList();
    }

    /// <summary>
    /// The discount group is removed only from its parent threshold, identified by that node's
    /// BonusThresholdId.
    /// </summary>
    private bool RemoveDiscountGroup(TreeNode selectedNode)
    {
      var discountGroupUI = selectedNode.Tag as DiscountGroupUI;
      var discountGroup = Mapper.Map<DiscountGroup>(discountGroupUI);
      var bonusThresholdId = (selectedNode.Parent.Tag as BonusThresholdUI).BonusThresholdId;
      return _bonusThresholdService.RemoveDiscountGroups(bonusThresholdId, new[] { discountGroup });
    }

    /// <summary>
    /// As with discount groups, the prefix is removed only from its parent threshold.
    /// </summary>
    private bool RemovePrefix(TreeNode selectedNode)
    {
      var prefixUI = selectedNode.Tag as PrefixUI;
      var prefix = Mapper.Map<Prefix>(prefixUI);
      var bonusThresholdUI = selectedNode.Parent.Tag as BonusThresholdUI;
      return _bonusThresholdService.RemovePrefixes(bonusThresholdUI.BonusThresholdId, new[] { prefix });
    }

    private bool RemoveContractor(object selectedNodeTag)
    {
      var contractorWithBonusThresholds = selectedNodeTag as ContractorWithBonusesThresholdsUI;
      var contractorDomain = Mapper.Map<ContractorWithBonusesThresholds>(contractorWithBonusThresholds);
      return _bonusThresholdService.RemoveContractor(contractorDomain);
    }

    private bool RemoveBonusThreshold(object selectedNodeTag)
    {
      var bonusThreshold = selectedNodeTag as BonusThresholdUI;
      var bonusThresholdDomain = Mapper.Map<BonusThreshold>(bonusThreshold);
      return _bonusThresholdService.RemoveBonusThreshold(bonusThresholdDomain);
    }

    /// <summary>
    /// Selects the clicked node first, because the menu items act on SelectedNode. A right click on
    /// a contractor shows the add menu, and on a threshold shows only the activate or deactivate
    /// item that applies. Any other node gets no context menu.
    /// </summary>
    private void contrahentsWithBonusesThresholdsTrv_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
    {
      contrahentsWithBonusesThresholdsTrv.SelectedNode = e.Node;
      if (e.Button == MouseButtons.Right)
      {
        if (contrahentsWithBonusesThresholdsTrv.SelectedNode?.Tag is ContractorWithBonusesThresholdsUI)
        {
          contrahentsWithBonusesThresholdsTrv.ContextMenuStrip = onRightClickContractorCms;
          onRightClickContractorCms.Show(contrahentsWithBonusesThresholdsTrv, new Point(e.X, e.Y));
        }
        else if (contrahentsWithBonusesThresholdsTrv.SelectedNode?.Tag is BonusThresholdUI)
        {
          var bonusThreshold = contrahentsWithBonusesThresholdsTrv.SelectedNode.Tag as BonusThresholdUI;
          setBonusThresholdToActiveTsmi.Visible = !bonusThreshold.IsActive;
          setBonusThresholdToInactiveTsmi.Visible = bonusThreshold.IsActive;
          contrahentsWithBonusesThresholdsTrv.ContextMenuStrip = onRightClickBonusThresholdCms;
          onRightClickBonusThresholdCms.Show(contrahentsWithBonusesThresholdsTrv, new Point(e.X, e.Y));
        }
        else
        {
          contrahentsWithBonusesThresholdsTrv.ContextMenuStrip = null;
        }
      }
    }

    /// <summary>
    /// Same menu choice as the node click handler, but it uses whatever node is already selected
    /// instead of the node under the cursor.
    /// </summary>
    private void contrahentsWithBonusesThresholdsTrv_MouseClick(object sender, MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Right)
      {
        if (contrahentsWithBonusesThresholdsTrv.SelectedNode?.Tag is ContractorWithBonusesThresholdsUI)
        {
          contrahentsWithBonusesThresholdsTrv.ContextMenuStrip = onRightClickContractorCms;
          onRightClickContractorCms.Show(contrahentsWithBonusesThresholdsTrv, new Point(e.X, e.Y));
        }
        else if (contrahentsWithBonusesThresholdsTrv.SelectedNode?.Tag is BonusThresholdUI)
        {
          var bonusThreshold = contrahentsWithBonusesThresholdsTrv.SelectedNode.Tag as BonusThresholdUI;
          setBonusThresholdToActiveTsmi.Visible = !bonusThreshold.IsActive;
          setBonusThresholdToInactiveTsmi.Visible = bonusThreshold.IsActive;
          contrahentsWithBonusesThresholdsTrv.ContextMenuStrip = onRightClickBonusThresholdCms;
          onRightClickBonusThresholdCms.Show(contrahentsWithBonusesThresholdsTrv, new Point(e.X, e.Y));
        }
        else
        {
          contrahentsWithBonusesThresholdsTrv.ContextMenuStrip = null;
        }
      }
    }

    /// <summary>
    /// Both the double-click and the edit menu item come here, and both act on SelectedNode rather
    /// than on sender.
    /// </summary>
    private void editBonusTreshold(object sender, EventArgs e)
    {
      var clickedNode = contrahentsWithBonusesThresholdsTrv.SelectedNode;
      EditBonusTreshold(clickedNode);
    }

    /// <summary>
    /// A null node means a new contractor, which gets a new root appended at the end. Otherwise the
    /// node's children are cleared and every threshold in the contractor's list is rebuilt, which
    /// drops their check states, and the node is then selected.
    /// </summary>
    private void AddBonusThresholdToGUI(BonusThresholdUI bonusThreshold, ContractorWithBonusesThresholdsUI contrahent, TreeNode contrahentNode)
    {
      var contractorNode = contrahentNode;
      if (contractorNode == null)
        contractorNode = new TreeNode(contrahent.ToString()) { Tag = contrahent };
      else
        contractorNode.Nodes.Clear();
      AddOrEditBonusThresholdInContrahent(bonusThreshold, contrahent);
      foreach (var threshold in contrahent.BonusThresholds)
      {
        TreeNode thresholdNode = new TreeNode(threshold.ToString()) { Tag = threshold };
        foreach (var prefix in threshold.Prefixes)
        {
          var prefixNode = new TreeNode(prefix.ToString()) { Tag = prefix };
          thresholdNode.Nodes.Add(prefixNode);
        }
        foreach (var discountGroup in threshold.DiscountGroups)
        {
          var discountGroupNode = new TreeNode(discountGroup.ToString()) { Tag = discountGroup };
          thresholdNode.Nodes.Add(discountGroupNode);
        }
        contractorNode.Nodes.Add(thresholdNode);
        SetBonusThresholdColor(thresholdNode, threshold);
      }
      if (contrahentNode == null)
        contrahentsWithBonusesThresholdsTrv.Nodes.Add(contractorNode);
      else
      {
        contrahentsWithBonusesThresholdsTrv.SelectedNode = contractorNode;
        contrahentsWithBonusesThresholdsTrv.Refresh();
      }
    }

    /// <summary>
    /// Equals on BonusThresholdUI decides between adding and replacing. With two thresholds and a
    /// match at index 1, the entry is replaced and the count stays at two; with no match the count
    /// becomes three.
    /// </summary>
    private void AddOrEditBonusThresholdInContrahent(BonusThresholdUI bonusThreshold, ContractorWithBonusesThresholdsUI contractor)
    {
      var index = contractor.BonusThresholds.FindIndex(p => p.Equals(bonusThreshold));
      if (index == -1)
        contractor.BonusThresholds.Add(bonusThreshold);
      else
        contractor.BonusThresholds[index] = bonusThreshold;
    }

    /// <summary>
    /// At least one checked contractor or threshold is required, because checked prefixes or
    /// discount groups alone add nothing to the list; true is passed to the invoice form.
    /// </summary>
    private void generateBonusesInvoicesBt_Click(object sender, EventArgs e)
    {
      var contractorsWithBonusesThresholds = GetSelectedContractorsWithBonusesThresholds();
      if (contractorsWithBonusesThresholds.Count == 0)
      {
        MessageBox.Show("Zaznacz przynajmniej 1 kontrahenta lub próg bonusowy.");
        return;
      }
      using var bonusInvoicesForm = new BonusInvoicesForm(contractorsWithBonusesThresholds, true);
      bonusInvoicesForm.ShowDialog();
    }

    /// <summary>
    /// A checked contractor adds its whole model. A checked threshold adds a contractor copy that
    /// holds only the checked thresholds, grouped by Equals; for example, checking thresholds A and
    /// B of contractor X yields one entry for X holding A and B.
    /// </summary>
    private List<ContractorWithBonusesThresholdsUI> GetSelectedContractorsWithBonusesThresholds()
    {
      var checkedNodes = GetSelectedTreeNodes();
      var contractorsWithBonusesThresholds = new List<ContractorWithBonusesThresholdsUI>();
      foreach (var treeNode in checkedNodes)
      {
        var treeNodeTag = treeNode.Tag;
        if (treeNodeTag is ContractorWithBonusesThresholdsUI)
        {
          var contractorWithBonusesThresholds = treeNodeTag as ContractorWithBonusesThresholdsUI;
          contractorsWithBonusesThresholds.Add(contractorWithBonusesThresholds);
        }
        else if (treeNodeTag is BonusThresholdUI)
        {
          var bonusThreshold = treeNodeTag as BonusThresholdUI;
          var contractorNode = treeNode.Parent.Tag as ContractorWithBonusesThresholdsUI;
          var newContractor = new ContractorWithBonusesThresholdsUI
          {
            ContractorId = contractorNode.ContractorId,
            ContractorName = contractorNode.ContractorName
          };
          var contractorIndex = contractorsWithBonusesThresholds.FindIndex(p => p.Equals(newContractor));
          if (contractorIndex == -1)
          {
            newContractor.BonusThresholds.Add(bonusThreshold);
            contractorsWithBonusesThresholds.Add(newContractor);
          }
          else
          {
            newContractor = contractorsWithBonusesThresholds[contractorIndex];
            var bonusIndex = newContractor.BonusThresholds.FindIndex(p => p.Equals(bonusThreshold));
            if (bonusIndex == -1)
            {
              newContractor.BonusThresholds.Add(bonusThreshold);
            }
          }
        }
      }
      return contractorsWithBonusesThresholds;
    }

    /// <summary>
    /// Checks only the root contractor nodes, so deletion then removes whole contractors and
    /// invoice generation receives their full threshold lists.
    /// </summary>
    private void checkAllBt_Click(object sender, EventArgs e)
    {
      foreach (TreeNode treeNode in contrahentsWithBonusesThresholdsTrv.Nodes)
      {
        treeNode.Checked = true;
      }
    }

    /// <summary>
    /// Same as generation but passes false to BonusInvoicesForm; the button starts hidden in the
    /// designer.
    /// </summary>
    private void viewBonusInvoicesBt_Click(object sender, EventArgs e)
    {
      var contractorsWithBonusesThresholds = GetSelectedContractorsWithBonusesThresholds();
      if (contractorsWithBonusesThresholds.Count == 0)
      {
        MessageBox.Show("Zaznacz przynajmniej 1 kontrahenta lub próg bonusowy.");
        return;
      }
      using var bonusInvoicesForm = new BonusInvoicesForm(contractorsWithBonusesThresholds, false);
      bonusInvoicesForm.ShowDialog();
    }
  }
}
