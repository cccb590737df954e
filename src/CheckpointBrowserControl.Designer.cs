partial class CheckpointBrowserControl
{
    
    /// <summary> 
    /// Erforderliche Designervariable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    
    /// <summary> 
    /// Verwendete Ressourcen bereinigen.
    /// </summary>
    /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }
    
    #region Vom Komponenten-Designer generierter Code

    /// <summary> 
    /// Erforderliche Methode für die Designerunterstützung.
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CheckpointBrowserControl));
        this.lstImages = new System.Windows.Forms.ImageList(this.components);
        this.tsMain = new TooltipToolStrip();
        this.tsbReload = new System.Windows.Forms.ToolStripButton();
        this.tsSep1 = new System.Windows.Forms.ToolStripSeparator();
        this.tsbAdd = new System.Windows.Forms.ToolStripButton();
        this.tsbRestore = new System.Windows.Forms.ToolStripButton();
        this.tsSep2 = new System.Windows.Forms.ToolStripSeparator();
        this.tsbDelete = new System.Windows.Forms.ToolStripButton();
        this.cmsLV = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.tsmiDelete = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
        this.tsmiRestore = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiAdd = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
        this.tsmiReloadList = new System.Windows.Forms.ToolStripMenuItem();
        this.lv = new ItemListView();
        this.pnColorChangeToolbar = new ColorSwatchPanel();
        this.tsMain.SuspendLayout();
        this.cmsLV.SuspendLayout();
        this.SuspendLayout();
        // 
        // lstImages
        // 
        this.lstImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
        this.lstImages.ImageSize = new System.Drawing.Size(16, 16);
        this.lstImages.TransparentColor = System.Drawing.Color.Transparent;
        // 
        // tsMain
        // 
        this.tsMain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.tsMain.AutoSize = false;
        this.tsMain.BackColor = System.Drawing.Color.White;
        this.tsMain.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
        this.tsMain.Dock = System.Windows.Forms.DockStyle.None;
        this.tsMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
        this.tsMain.ImageScalingSize = new System.Drawing.Size(20, 20);
        this.tsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.tsbReload,
        this.tsSep1,
        this.tsbAdd,
        this.tsbRestore,
        this.tsSep2,
        this.tsbDelete});
        this.tsMain.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
        this.tsMain.Location = new System.Drawing.Point(7, 4);
        this.tsMain.Name = "tsMain";
        this.tsMain.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
        this.tsMain.ShowItemToolTips = false;
        this.tsMain.Size = new System.Drawing.Size(600, 31);
        this.tsMain.Stretch = true;
        this.tsMain.TabIndex = 3;
        this.tsMain.Text = "";
        // 
        // tsbReload
        // 
        this.tsbReload.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.tsbReload.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.tsbReload.Name = "tsbReload";
        this.tsbReload.RightToLeftAutoMirrorImage = true;
        this.tsbReload.Size = new System.Drawing.Size(23, 28);
        this.tsbReload.Text = "Sicherungspunkte neu laden";
        this.tsbReload.Click += new System.EventHandler(this.tsbReload_Click);
        // 
        // tsSep1
        // 
        this.tsSep1.Name = "tsSep1";
        this.tsSep1.Size = new System.Drawing.Size(6, 31);
        // 
        // tsbAdd
        // 
        this.tsbAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.tsbAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.tsbAdd.Margin = new System.Windows.Forms.Padding(1);
        this.tsbAdd.Name = "tsbAdd";
        this.tsbAdd.RightToLeftAutoMirrorImage = true;
        this.tsbAdd.Size = new System.Drawing.Size(23, 29);
        this.tsbAdd.Text = "Neuen Sicherungspunkt anlegen";
        this.tsbAdd.Click += new System.EventHandler(this.tsbAdd_Click);
        // 
        // tsbRestore
        // 
        this.tsbRestore.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.tsbRestore.Enabled = false;
        this.tsbRestore.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.tsbRestore.Name = "tsbRestore";
        this.tsbRestore.RightToLeftAutoMirrorImage = true;
        this.tsbRestore.Size = new System.Drawing.Size(23, 28);
        this.tsbRestore.Text = "Sicherungspunkt wiederherstellen";
        this.tsbRestore.Click += new System.EventHandler(this.tsbRestore_Click);
        // 
        // tsSep2
        // 
        this.tsSep2.Name = "tsSep2";
        this.tsSep2.Size = new System.Drawing.Size(6, 31);
        // 
        // tsbDelete
        // 
        this.tsbDelete.Enabled = false;
        this.tsbDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.tsbDelete.Name = "tsbDelete";
        this.tsbDelete.RightToLeftAutoMirrorImage = true;
        this.tsbDelete.Size = new System.Drawing.Size(75, 28);
        this.tsbDelete.Text = "Sicherungspunkt löschen";
        this.tsbDelete.Click += new System.EventHandler(this.tsbDelete_Click);
        // 
        // cmsLV
        // 
        this.cmsLV.ImageScalingSize = new System.Drawing.Size(20, 20);
        this.cmsLV.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.tsmiDelete,
        this.toolStripMenuItem1,
        this.tsmiRestore,
        this.tsmiAdd,
        this.toolStripMenuItem2,
        this.tsmiReloadList});
        this.cmsLV.Name = "cmsMain";
        this.cmsLV.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
        this.cmsLV.Size = new System.Drawing.Size(176, 140);
        this.cmsLV.Opening += new System.ComponentModel.CancelEventHandler(this.cmsLV_Opening);
        // 
        // tsmiDelete
        // 
        this.tsmiDelete.Name = "tsmiDelete";
        this.tsmiDelete.RightToLeftAutoMirrorImage = true;
        this.tsmiDelete.Size = new System.Drawing.Size(175, 24);
        this.tsmiDelete.Text = "Sicherungspunkt löschen";
        this.tsmiDelete.Click += new System.EventHandler(this.tsmiDelete_Click);
        // 
        // toolStripMenuItem1
        // 
        this.toolStripMenuItem1.Name = "toolStripMenuItem1";
        this.toolStripMenuItem1.Size = new System.Drawing.Size(172, 6);
        // 
        // tsmiRestore
        // 
        this.tsmiRestore.Name = "tsmiRestore";
        this.tsmiRestore.RightToLeftAutoMirrorImage = true;
        this.tsmiRestore.Size = new System.Drawing.Size(175, 24);
        this.tsmiRestore.Text = "Sicherungspunkt wiederherstellen";
        this.tsmiRestore.Click += new System.EventHandler(this.tsmiRestore_Click);
        // 
        // tsmiAdd
        // 
        this.tsmiAdd.Name = "tsmiAdd";
        this.tsmiAdd.RightToLeftAutoMirrorImage = true;
        this.tsmiAdd.Size = new System.Drawing.Size(175, 24);
        this.tsmiAdd.Text = "Sicherungspunkt anlegen";
        this.tsmiAdd.Click += new System.EventHandler(this.tsmiAdd_Click);
        // 
        // toolStripMenuItem2
        // 
        this.toolStripMenuItem2.Name = "toolStripMenuItem2";
        this.toolStripMenuItem2.Size = new System.Drawing.Size(172, 6);
        // 
        // tsmiReloadList
        // 
        this.tsmiReloadList.Name = "tsmiReloadList";
        this.tsmiReloadList.RightToLeftAutoMirrorImage = true;
        this.tsmiReloadList.Size = new System.Drawing.Size(175, 24);
        this.tsmiReloadList.Text = "Sicherungspunkte neu laden";
        this.tsmiReloadList.Click += new System.EventHandler(this.tsmiReloadList_Click);
        // 
        // lv
        // 
        this.lv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.lv.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.lv.ContextMenuStrip = this.cmsLV;
        this.lv.FullRowSelect = true;
        this.lv.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
        this.lv.ColumnWidths = ((System.Collections.Generic.Dictionary<int, int>)(resources.GetObject("lv.ColumnWidths")));
        this.lv.ColumnInfos = ((System.Collections.Generic.List<ColumnInfo>)(resources.GetObject("lv.ColumnInfos")));
        this.lv.Location = new System.Drawing.Point(8, 37);
        this.lv.Margin = new System.Windows.Forms.Padding(4);
        this.lv.MultiSelect = false;
        this.lv.Name = "lv";
        this.lv.SortColumn = 0;
        this.lv.RightToLeftLayout = true;
        this.lv.ShowItemToolTips = true;
        this.lv.Size = new System.Drawing.Size(597, 214);
        this.lv.SmallImageList = this.lstImages;
        this.lv.TabIndex = 4;
        this.lv.UseCompatibleStateImageBehavior = false;
        this.lv.View = System.Windows.Forms.View.Details;
        this.lv.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.lv_ColumnWidthChanging);
        this.lv.SelectedIndexChanged += new System.EventHandler(this.lv_SelectedIndexChanged);
        this.lv.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lv_KeyDown);
        this.lv.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.lv_KeyPress);
        // 
        // pnColorChangeToolbar
        // 
        this.pnColorChangeToolbar.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.pnColorChangeToolbar.BottomBorderColor(System.Drawing.Color.Gainsboro);
        this.pnColorChangeToolbar.LeftBorderColor(System.Drawing.Color.Gainsboro);
        this.pnColorChangeToolbar.RightBorderColor(System.Drawing.Color.Gainsboro);
        this.pnColorChangeToolbar.TopBorderColor(System.Drawing.Color.Gainsboro);
        this.pnColorChangeToolbar.Location = new System.Drawing.Point(7, 36);
        this.pnColorChangeToolbar.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.pnColorChangeToolbar.Name = "pnColorChangeToolbar";
        this.pnColorChangeToolbar.Size = new System.Drawing.Size(600, 217);
        this.pnColorChangeToolbar.TabIndex = 5;
        // 
        // CheckpointBrowserControl
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.White;
        this.Controls.Add(this.tsMain);
        this.Controls.Add(this.lv);
        this.Controls.Add(this.pnColorChangeToolbar);
        this.Margin = new System.Windows.Forms.Padding(4);
        this.Name = "CheckpointBrowserControl";
        this.Size = new System.Drawing.Size(613, 258);
        this.Load += new System.EventHandler(this.CheckpointBrowserControl_Load);
        this.Resize += new System.EventHandler(this.CheckpointBrowserControl_Resize);
        this.tsMain.ResumeLayout(false);
        this.tsMain.PerformLayout();
        this.cmsLV.ResumeLayout(false);
        this.ResumeLayout(false);
    }
    
    #endregion
    
    private System.Windows.Forms.ImageList lstImages;
    private TooltipToolStrip tsMain;
    private System.Windows.Forms.ToolStripButton tsbReload;
    private System.Windows.Forms.ToolStripSeparator tsSep1;
    private System.Windows.Forms.ToolStripButton tsbAdd;
    private System.Windows.Forms.ToolStripButton tsbRestore;
    private System.Windows.Forms.ToolStripSeparator tsSep2;
    private System.Windows.Forms.ToolStripButton tsbDelete;
    private System.Windows.Forms.ContextMenuStrip cmsLV;
    private System.Windows.Forms.ToolStripMenuItem tsmiDelete;
    private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
    private System.Windows.Forms.ToolStripMenuItem tsmiRestore;
    private System.Windows.Forms.ToolStripMenuItem tsmiAdd;
    private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
    private System.Windows.Forms.ToolStripMenuItem tsmiReloadList;
    private ItemListView lv;
    private ColorSwatchPanel pnColorChangeToolbar;
}
