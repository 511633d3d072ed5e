namespace GALBEVIA.Bonuses.UI
{
  partial class BonusesForm
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BonusesForm));
      this.contrahentsWithBonusesThresholdsTrv = new System.Windows.Forms.TreeView();
      this.toolStrip = new System.Windows.Forms.ToolStrip();
      this.addBonusBt = new System.Windows.Forms.ToolStripButton();
      this.deleteBonusesBt = new System.Windows.Forms.ToolStripButton();
      this.viewBonusInvoicesBt = new System.Windows.Forms.ToolStripButton();
      this.generateBonusesInvoicesBt = new System.Windows.Forms.ToolStripButton();
      this.checkAllBt = new System.Windows.Forms.ToolStripButton();
      this.onRightClickContractorCms = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.addThresholdBonusTsmi = new System.Windows.Forms.ToolStripMenuItem();
      this.onRightClickBonusThresholdCms = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.setBonusThresholdToActiveTsmi = new System.Windows.Forms.ToolStripMenuItem();
      this.setBonusThresholdToInactiveTsmi = new System.Windows.Forms.ToolStripMenuItem();
      this.editBonusTresholdTsmi = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStrip.SuspendLayout();
      this.onRightClickContractorCms.SuspendLayout();
      this.onRightClickBonusThresholdCms.SuspendLayout();
      this.SuspendLayout();
      // 
      // contrahentsWithBonusesThresholdsTrv
      // 
      this.contrahentsWithBonusesThresholdsTrv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.contrahentsWithBonusesThresholdsTrv.CheckBoxes = true;
      this.contrahentsWithBonusesThresholdsTrv.Location = new System.Drawing.Point(12, 36);
      this.contrahentsWithBonusesThresholdsTrv.Name = "contrahentsWithBonusesThresholdsTrv";
      this.contrahentsWithBonusesThresholdsTrv.Size = new System.Drawing.Size(820, 402);
      this.contrahentsWithBonusesThresholdsTrv.TabIndex = 0;
      this.contrahentsWithBonusesThresholdsTrv.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.contrahentsWithBonusesThresholdsTrv_NodeMouseClick);
      this.contrahentsWithBonusesThresholdsTrv.DoubleClick += new System.EventHandler(this.editBonusTreshold);
      // 
      // toolStrip
      // 
      this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addBonusBt,
            this.deleteBonusesBt,
            this.viewBonusInvoicesBt,
            this.generateBonusesInvoicesBt,
            this.checkAllBt});
      this.toolStrip.Location = new System.Drawing.Point(0, 0);
      this.toolStrip.Name = "toolStrip";
      this.toolStrip.Size = new System.Drawing.Size(844, 33);
      this.toolStrip.TabIndex = 1;
      this.toolStrip.Text = "toolStrip1";
      // 
      // addBonusBt
      // 
      this.addBonusBt.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.addBonusBt.Image = ((System.Drawing.Image)(resources.GetObject("addBonusBt.Image")));
      this.addBonusBt.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.addBonusBt.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.addBonusBt.Name = "addBonusBt";
      this.addBonusBt.Size = new System.Drawing.Size(30, 30);
      this.addBonusBt.Text = "Dodaj próg bonusowy";
      this.addBonusBt.Click += new System.EventHandler(this.addBonusBt_Click);
      // 
      // deleteBonusesBt
      // 
      this.deleteBonusesBt.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.deleteBonusesBt.Image = ((System.Drawing.Image)(resources.GetObject("deleteBonusesBt.Image")));
      this.deleteBonusesBt.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.deleteBonusesBt.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.deleteBonusesBt.Name = "deleteBonusesBt";
      this.deleteBonusesBt.Size = new System.Drawing.Size(30, 30);
      this.deleteBonusesBt.Text = "Usuń";
      this.deleteBonusesBt.Click += new System.EventHandler(this.deleteBonusesBt_Click);
      // 
      // viewBonusInvoicesBt
      // 
      this.viewBonusInvoicesBt.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.viewBonusInvoicesBt.Image = ((System.Drawing.Image)(resources.GetObject("viewBonusInvoicesBt.Image")));
      this.viewBonusInvoicesBt.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.viewBonusInvoicesBt.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.viewBonusInvoicesBt.Name = "viewBonusInvoicesBt";
      this.viewBonusInvoicesBt.Size = new System.Drawing.Size(32, 30);
      this.viewBonusInvoicesBt.Text = "Faktury bonusowe";
      this.viewBonusInvoicesBt.Visible = false;
      this.viewBonusInvoicesBt.Click += new System.EventHandler(this.viewBonusInvoicesBt_Click);
      // 
      // generateBonusesInvoicesBt
      // 
      this.generateBonusesInvoicesBt.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.generateBonusesInvoicesBt.Image = ((System.Drawing.Image)(resources.GetObject("generateBonusesInvoicesBt.Image")));
      this.generateBonusesInvoicesBt.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.generateBonusesInvoicesBt.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.generateBonusesInvoicesBt.Name = "generateBonusesInvoicesBt";
      this.generateBonusesInvoicesBt.Size = new System.Drawing.Size(30, 30);
      this.generateBonusesInvoicesBt.Text = "Generuj rozliczenie";
      this.generateBonusesInvoicesBt.Click += new System.EventHandler(this.generateBonusesInvoicesBt_Click);
      // 
      // checkAllBt
      // 
      this.checkAllBt.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.checkAllBt.Image = ((System.Drawing.Image)(resources.GetObject("checkAllBt.Image")));
      this.checkAllBt.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.checkAllBt.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.checkAllBt.Name = "checkAllBt";
      this.checkAllBt.Size = new System.Drawing.Size(30, 30);
      this.checkAllBt.Text = "Zaznacz wszystkich kontrahentów";
      this.checkAllBt.Click += new System.EventHandler(this.checkAllBt_Click);
      // 
      // onRightClickContractorCms
      // 
      this.onRightClickContractorCms.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addThresholdBonusTsmi});
      this.onRightClickContractorCms.Name = "onRightClickContractorCms";
      this.onRightClickContractorCms.Size = new System.Drawing.Size(192, 26);
      // 
      // addThresholdBonusTsmi
      // 
      this.addThresholdBonusTsmi.Name = "addThresholdBonusTsmi";
      this.addThresholdBonusTsmi.Size = new System.Drawing.Size(191, 22);
      this.addThresholdBonusTsmi.Text = "Dodaj próg bonusowy";
      // 
      // onRightClickBonusThresholdCms
      // 
      this.onRightClickBonusThresholdCms.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setBonusThresholdToActiveTsmi,
            this.setBonusThresholdToInactiveTsmi,
            this.editBonusTresholdTsmi});
      this.onRightClickBonusThresholdCms.Name = "onRightClickBonusThresholdCms";
      this.onRightClickBonusThresholdCms.Size = new System.Drawing.Size(221, 70);
      // 
      // setBonusThresholdToActiveTsmi
      // 
      this.setBonusThresholdToActiveTsmi.Name = "setBonusThresholdToActiveTsmi";
      this.setBonusThresholdToActiveTsmi.Size = new System.Drawing.Size(220, 22);
      this.setBonusThresholdToActiveTsmi.Text = "Aktywuj próg bonusowy";
      // 
      // setBonusThresholdToInactiveTsmi
      // 
      this.setBonusThresholdToInactiveTsmi.Name = "setBonusThresholdToInactiveTsmi";
      this.setBonusThresholdToInactiveTsmi.Size = new System.Drawing.Size(220, 22);
      this.setBonusThresholdToInactiveTsmi.Text = "Dezaktywuj próg bonusowy";
      // 
      // editBonusTresholdTsmi
      // 
      this.editBonusTresholdTsmi.Name = "editBonusTresholdTsmi";
      this.editBonusTresholdTsmi.Size = new System.Drawing.Size(220, 22);
      this.editBonusTresholdTsmi.Text = "Edytuj próg bonusowy";
      // 
      // BonusesForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(844, 450);
      this.Controls.Add(this.toolStrip);
      this.Controls.Add(this.contrahentsWithBonusesThresholdsTrv);
      this.Name = "BonusesForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Progi bonusowe";
      this.toolStrip.ResumeLayout(false);
      this.toolStrip.PerformLayout();
      this.onRightClickContractorCms.ResumeLayout(false);
      this.onRightClickBonusThresholdCms.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.TreeView contrahentsWithBonusesThresholdsTrv;
    private System.Windows.Forms.ToolStrip toolStrip;
    private System.Windows.Forms.ToolStripButton addBonusBt;
    private System.Windows.Forms.ToolStripButton deleteBonusesBt;
    private System.Windows.Forms.ContextMenuStrip onRightClickContractorCms;
    private System.Windows.Forms.ContextMenuStrip onRightClickBonusThresholdCms;
    private System.Windows.Forms.ToolStripMenuItem addThresholdBonusTsmi;
    private System.Windows.Forms.ToolStripMenuItem setBonusThresholdToActiveTsmi;
    private System.Windows.Forms.ToolStripMenuItem setBonusThresholdToInactiveTsmi;
    private System.Windows.Forms.ToolStripButton generateBonusesInvoicesBt;
    private System.Windows.Forms.ToolStripButton checkAllBt;
    private System.Windows.Forms.ToolStripButton viewBonusInvoicesBt;
    private System.Windows.Forms.ToolStripMenuItem editBonusTresholdTsmi;
  }
}
