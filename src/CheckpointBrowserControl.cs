/*
 * Shows the database's checkpoints in a themed list and lets the user reload them, add a
 * checkpoint, restore a selected one or delete one, from either the toolbar or the list's context
 * menu. The constructor builds the control in a fixed order: strings, colors and images come
 * first, then the list group and columns, and then LoadBackUps fills the rows using the colors,
 * image indices and group made earlier. Each toolbar button and its menu item call one shared
 * parameterless routine, and the menu items copy their enabled state from the buttons, which
 * follow the selection. Add and delete show a progress overlay. The store's BackUpFinished event,
 * routed through HandleCheckpointEvent to ProcessCheckpointResult, then decides when the overlay
 * closes and when the list reloads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

public sealed partial class CheckpointBrowserControl : UserControl
{
    #region Delegates

    /// <summary>
    /// Has the same signature as ProcessCheckpointResult; HandleCheckpointEvent uses it to call
    /// that method.
    /// </summary>
    public delegate void CheckpointHandler(Object sender, CheckpointEventArgs e);

    #endregion

    /// <summary>
    /// Replaced by a new instance on every LoadBackUps call, so add, restore and delete always act
    /// on the store created by the most recent load.
    /// </summary>
    private CheckpointStore _checkpointStore;
    /// <summary>
    /// Text color for the first row; it stays the default Color value unless the theme has a
    /// ControlListSelectFore entry.
    /// </summary>
    private Color _colSelectedFore;
    /// <summary>
    /// Text color for every other row, taken from ControlListFore in the same way.
    /// </summary>
    private Color _colText;

    public CheckpointBrowserControl()
    {
        InitializeComponent();

        SetStyle(ControlStyles.DoubleBuffer, true);
        cmsLV.Renderer = AppConfig.MenuRenderer;
        ControlHelper.SetMouseCursorHandHelp(this);
        ControlHelper.SetMouseCursorHandHelp(cmsLV);

        // SetColors and SetBackgroundImages must run before LoadBackUps, because the rows read the
        // two color fields and use image indices 0 and 1 of lstImages. SetupListView must also run
        // first, because every row is put into lv.Groups[0].
        FillStrings();
        SetColors();
        SetBackgroundImages();
        SetupListView();
        SetupColumns();
        LoadBackUps();
    }

    private void CheckpointBrowserControl_Load(object sender, EventArgs e)
    {
        try
        {
            // Width example for the designer width of 597: 597/1.4 = 426.43, which Convert.ToInt32
            // rounds to 426; 597/4 is 149 in integer division, minus 10 gives 139. Any exception
            // here is ignored, so the column widths set in SetupColumns stay.
            lv.Mode = ItemListView.ListViewOptions.Collapsible;

            //Initiale Spaltenbreiten
            this.lv.Columns[0].Width = Convert.ToInt32(this.lv.Size.Width/1.4); //Bezeichnung
            this.lv.Columns[1].Width = (this.lv.Size.Width/4) - 10; //Datum
        }
        catch
        {
        }
    }

    private void CheckpointBrowserControl_Resize(object sender, EventArgs e)
    {
        // Runs on every resize, so double buffering is applied again after each size change.
        WindowHelper.SetDoubleBuffered(this);
    }

    /// <summary> 
    /// Die Spaltenbreiten an die Breite des Controls anpassen
    /// </summary> 
    private void lv_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
    {
        try
        {
            // The minimums are the same formulas as the initial widths: width/1.4 for the first
            // column and width/4 - 10 for any other. Narrower drags are pushed back to the minimum
            // and cancelled; wider drags pass. With a list width of 597, column 0 cannot go below
            // 426 and column 1 cannot go below 139.
            if (e.ColumnIndex == 0)
            {
                if (e.NewWidth < Convert.ToInt32(this.lv.Size.Width/1.4))
                {
                    e.NewWidth = Convert.ToInt32(this.lv.Size.Width/1.4);
                    this.lv.Columns[e.ColumnIndex].Width = Convert.ToInt32(this.lv.Size.Width/1.4);
                    e.Cancel = true;
                }
            }
            else if (e.ColumnIndex > 0)
            {
                if (e.NewWidth < (this.lv.Size.Width/4) - 10)
                {
                    e.NewWidth = (this.lv.Size.Width/4) - 10;
                    this.lv.Columns[e.ColumnIndex].Width = (this.lv.Size.Width/4) - 10;
                    e.Cancel = true;
                }
            }
        }
        catch
        {
            // If the widths cannot be computed, the drag is cancelled rather than allowed.
            e.Cancel = true;
        }
    }

    private void lv_KeyPress(object sender, KeyPressEventArgs e)
    {
        // Restore, like its button, is not offered for the first (optimized) row.
        if (e.KeyChar == '\r' && lv.SelectedIndices.Count == 1 && lv.SelectedIndices[0] != 0)
        {
            tsmiRestore_Click();
        }
    }

    private void lv_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Delete)
        {
            // Unlike Enter, Delete does not skip the first row; this matches
            // ToggleToolstripControlsState, which enables delete for it.
            tsmiDelete_Click();
        }
    }

    private void tsbReload_Click(object sender, EventArgs e)
    {
        tsbReload_Click();
    }

    private void tsmiReloadList_Click(object sender, EventArgs e)
    {
        tsbReload_Click();
    }

    /// <summary> 
    /// Die Liste der ListViewItems neu laden
    /// </summary> 
    private void tsbReload_Click()
    {
        Cursor = Cursors.WaitCursor;
        this.ParentForm.Cursor = Cursors.WaitCursor;

        // The button stays disabled while LoadBackUps runs synchronously, which blocks a second
        // reload from the toolbar. The wait cursor is set on both the control and its parent form.
        tsbReload.Enabled = false;
        LoadBackUps();
        tsbReload.Enabled = true;

        Cursor = Cursors.Default;
        this.ParentForm.Cursor = Cursors.Default;
    }

    private void tsbAdd_Click(object sender, EventArgs e)
    {
        tsbAdd_Click();
    }

    private void tsmiAdd_Click(object sender, EventArgs e)
    {
        tsbAdd_Click();
    }

    /// <summary> 
    /// Einen neuen Sicherungspunkt der Datenbank anlegen
    /// </summary> 
    private void tsbAdd_Click()
    {
        try
        {
            // The database's icon serves as the overlay image. The overlay text depends on whether
            // a checkpoint already exists: CheckpointAdded when there is none, GenericReplaced
            // otherwise. In both cases the overlay stays open until ProcessCheckpointResult hides
            // it, and any exception here is ignored.
            string sCoreDbPath = CheckpointStore.GetCoreDbPath();
            IconBundle pic = AppConfig.imageLoader.GetPic(sCoreDbPath);

            if (_checkpointStore.CheckpointExists() == false)
            {
                LoadingOverlay.ShowOverlay(this,
                    (Bitmap) ImageHelper.Resize(pic.LargeImage, AppConfig.iconSize, AppConfig.iconSize),
                    AppConfig.Localizer.GetString("Added", "CheckpointAdded"), LoadingOverlay.OverlayMode.Progress);

                _checkpointStore.SetCheckpoint(true);
            }
            else
            {
                LoadingOverlay.ShowOverlay(this,
                    (Bitmap) ImageHelper.Resize(pic.LargeImage, AppConfig.iconSize, AppConfig.iconSize),
                    AppConfig.Localizer.GetString("Added", "GenericReplaced"), LoadingOverlay.OverlayMode.Progress);

                _checkpointStore.SetCheckpoint(
                    AppConfig.Localizer.GetString("Added", "Comment_Checkpoint1"),
                    CheckpointStore.BackupType.Checkpoint);
            }

            pic = null;
        }
        catch
        {
        }
    }

    /// <summary> 
    /// Eine vorhandene Sicherung überschreiben
    /// </summary> 
    private void tsbRestore_Click(object sender, EventArgs e)
    {
        tsmiRestore_Click();
    }

    private void tsmiRestore_Click(object sender, EventArgs e)
    {
        tsmiRestore_Click();
    }

    private void tsmiRestore_Click()
    {
        // The item's Tag holds the CheckpointId that LoadBackUps stored, and it is converted back
        // to an int for the store. The dialog result is compared with OK.
        if (lv.SelectedIndices.Count > 0)
        {
            InputDialog dialog = new InputDialog(tsmiRestore.Text,
                AppConfig.Localizer.GetString("BackUp", "Information"),
                AppConfig.Localizer.GetString("Added", "RestoreReplaced") + " " +
                AppConfig.Localizer.GetString("BackUp", "RestoreConsequences"),
                InputDialog.DialogIcon.Information,
                InputDialog.DialogButtons.YesNo,
                false, tsbRestore.Image);

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                Cursor = Cursors.WaitCursor;
                this.ParentForm.Cursor = Cursors.WaitCursor;

                ListViewItem item = lv.SelectedItems[0];
                _checkpointStore.SetCheckpoint(Convert.ToInt32(item.Tag));

                // Reloading rebuilds the rows and creates a new store, and it disables restore and
                // delete until the user selects again.
                LoadBackUps();

                Cursor = Cursors.Default;
                this.ParentForm.Cursor = Cursors.Default;
            }
        }
    }

    private void tsbDelete_Click(object sender, EventArgs e)
    {
        tsmiDelete_Click();
    }

    private void tsmiDelete_Click(object sender, EventArgs e)
    {
        tsmiDelete_Click();
    }

    private void tsmiDelete_Click()
    {
        if (lv.SelectedIndices.Count > 0)
        {
            InputDialog dialog = new InputDialog(tsmiDelete.Text, AppConfig.Localizer.GetString("BackUp", "Information"),
                AppConfig.Localizer.GetString("Added", "CheckpointDelete"), InputDialog.DialogIcon.Question,
                InputDialog.DialogButtons.OkCancel, false, tsbDelete.Image);

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // The list is not reloaded here. Hiding the overlay and refreshing the rows are
                // left to ProcessCheckpointResult when the store reports a result.
                string sCoreDbPath = CheckpointStore.GetCoreDbPath();
                IconBundle pic = AppConfig.imageLoader.GetPic(sCoreDbPath);

                LoadingOverlay.ShowOverlay(this,
                    (Bitmap) ImageHelper.Resize(pic.LargeImage, AppConfig.iconSize, AppConfig.iconSize),
                    AppConfig.Localizer.GetString("Added", "Deleted"), LoadingOverlay.OverlayMode.Progress);

                ListViewItem item = lv.SelectedItems[0];
                _checkpointStore.DeleteBackUp(Convert.ToInt32(item.Tag));

                pic = null;
            }
        }
    }

    private void cmsLV_Opening(object sender, CancelEventArgs e)
    {
        // The menu items copy the buttons' state, so ToggleToolstripControlsState stays the single
        // place where the selection rules are kept.
        if (tsbRestore.Enabled)
        {
            tsmiRestore.Enabled = true;
        }
        else
        {
            tsmiRestore.Enabled = false;
        }
        if (tsbDelete.Enabled)
        {
            tsmiDelete.Enabled = true;
        }
        else
        {
            tsmiDelete.Enabled = false;
        }

        if (AppConfig.mirrorIcons)
        {
            cmsLV.PerformLayout();
        }
    }

    private void lv_SelectedIndexChanged(object sender, EventArgs e)
    {
        ToggleToolstripControlsState();
    }

    /// <summary> 
    /// ToolStripButtons und zugehörige Menüs ein- und ausschalten
    /// </summary> 
    private void ToggleToolstripControlsState()
    {
        // With MultiSelect off there is at most one selection. Index 0 is the highlighted first
        // row, which can be deleted but not restored. Any other row enables both actions, and
        // having no selection disables both.
        if (lv.SelectedItems.Count > 0 && lv.SelectedIndices[0] > 0)
        {
            tsbDelete.Enabled = true;
            tsbRestore.Enabled = true;
        }
        else if (lv.SelectedItems.Count > 0)
        {
            tsbDelete.Enabled = true;
            tsbRestore.Enabled = false;
        }
        else
        {
            tsbDelete.Enabled = false;
            tsbRestore.Enabled = false;
        }
    }

    private void FillStrings()
    {
        // Replaces the designer's texts with localized ones. The delete button also gets the same
        // string as its tooltip.
        tsbReload.Text = AppConfig.Localizer.GetString("BackUp", "ButtonFaceIdentifier");
        tsmiReloadList.Text = AppConfig.Localizer.GetString("BackUp", "ButtonFaceIdentifier");
        tsbRestore.Text = AppConfig.Localizer.GetString("BackUp", "Restore");
        tsmiRestore.Text = AppConfig.Localizer.GetString("BackUp", "Restore");
        tsbDelete.Text = AppConfig.Localizer.GetString("BackUp", "CheckpointIdentifier");
        tsbDelete.ToolTipText = AppConfig.Localizer.GetString("BackUp", "CheckpointIdentifier");
        tsmiDelete.Text = AppConfig.Localizer.GetString("BackUp", "CheckpointIdentifier");
        tsbAdd.Text = AppConfig.Localizer.GetString("BackUp", "Checkpoint");
        tsmiAdd.Text = AppConfig.Localizer.GetString("BackUp", "Checkpoint");
    }

    /// <summary> 
    /// Die Schaltflächenbilder an die aktuelle Skalierung anpassen
    /// </summary> 
    private void SetBackgroundImages()
    {
        // Every image container uses half the configured icon size; for example, an iconSize of 32
        // gives 16×16. lv.SmallImageList is lstImages (set in the designer), so two of these lines
        // size the same list.
        tsMain.ImageScalingSize = new Size(AppConfig.iconSize/2, AppConfig.iconSize/2);
        lstImages.ImageSize = new Size(AppConfig.iconSize/2, AppConfig.iconSize/2);
        lv.SmallImageList.ImageSize = new Size(AppConfig.iconSize/2, AppConfig.iconSize/2);
        cmsLV.ImageScalingSize = new Size(AppConfig.iconSize/2, AppConfig.iconSize/2);

        string path = AppConfig.FindThemeFile("BackUpDetails");
        // An empty path means no theme file was found, and the button and its menu item keep no
        // image.
        if (path != string.Empty)
        {
            Image image = ImageHelper.Resize(Image.FromFile(path), AppConfig.iconSize/2, AppConfig.iconSize/2);
            tsbReload.Image = image;
            tsmiReloadList.Image = image;
        }

        path = AppConfig.FindThemeFile("RestoreBackUp");
        if (path != string.Empty)
        {
            Image image = ImageHelper.Resize(Image.FromFile(path), AppConfig.iconSize/2, AppConfig.iconSize/2);
            tsbRestore.Image = image;
            tsmiRestore.Image = image;
        }

        // After clearing, index 0 is the database icon at half the icon size and index 1 is the
        // same icon added at its own size. The ImageList still draws both at its ImageSize. If
        // loading the icon fails, the list stays empty and the rows show no image.
        lstImages.Images.Clear();

        try
        {
            string sCoreDbPath = CheckpointStore.GetCoreDbPath();
            IconBundle pic = AppConfig.imageLoader.GetPic(sCoreDbPath);

            this.lstImages.Images.Add(ImageHelper.Resize(pic.SmallImage, AppConfig.iconSize/2, AppConfig.iconSize/2));
            this.lstImages.Images.Add(ImageHelper.Resize(pic.SmallImage, pic.SmallImage.Width, pic.SmallImage.Height));

            tsbAdd.Image = lstImages.Images[0];
            tsmiAdd.Image = lstImages.Images[0];

            pic = null;
        }
        catch
        {
        }

        path = AppConfig.FindThemeFile("RemoveAny");
        if (path != string.Empty)
        {
            Image image = ImageHelper.Resize(Image.FromFile(path), AppConfig.iconSize/2, AppConfig.iconSize/2);
            tsbDelete.Image = image;
            tsmiDelete.Image = image;
        }
    }

    /// <summary> 
    /// Einige Farben annehmen
    /// </summary> 
    private void SetColors()
    {
        // Each theme key is optional, and a missing or empty value leaves the current color. The
        // order matters: ControlMenuBack is applied to all child controls after ControlBg, so it
        // overrides tsMain's color. ControlList then sets the list and the panel again after that
        // recursive pass.
        string sCol = AppConfig.ThemeReader.Read("ControlBg");
        if (!string.IsNullOrEmpty(sCol))
        {
            Color col = AppConfig.ThemeReader.getColorFromString(sCol);
            this.BackColor = col;
            tsMain.BackColor = col;
        }
        sCol = AppConfig.ThemeReader.Read("ControlMenuBack");
        if (!string.IsNullOrEmpty(sCol))
        {
            Color col = AppConfig.ThemeReader.getColorFromString(sCol);
            ControlHelper.SetBackColorRecursive(this.Controls, col);
            ControlHelper.SetBackColorRecursive(tsMain, col);
            ControlHelper.SetBackColorRecursive(cmsLV, col);
        }
        sCol = AppConfig.ThemeReader.Read("ControlBorder");
        if (!string.IsNullOrEmpty(sCol))
        {
            Color col = AppConfig.ThemeReader.getColorFromString(sCol);
            pnColorChangeToolbar.TopBorderColor(col);
            pnColorChangeToolbar.LeftBorderColor(col);
            pnColorChangeToolbar.RightBorderColor(col);
            pnColorChangeToolbar.BottomBorderColor(col);
        }
        sCol = AppConfig.ThemeReader.Read("ControlList");
        if (!string.IsNullOrEmpty(sCol))
        {
            Color col = AppConfig.ThemeReader.getColorFromString(sCol);
            lv.BackColor = col;
            pnColorChangeToolbar.BackColor = col;
        }
        sCol = AppConfig.ThemeReader.Read("ControlListFore");
        if (!string.IsNullOrEmpty(sCol))
        {
            Color col = AppConfig.ThemeReader.getColorFromString(sCol);
            lv.ForeColor = col;
            _colText = col;
        }
        sCol = AppConfig.ThemeReader.Read("ControlListSelectFore");
        if (!string.IsNullOrEmpty(sCol))
        {
            _colSelectedFore = AppConfig.ThemeReader.getColorFromString(sCol);
        }
    }

    public void HandleCheckpointEvent(object sender, CheckpointEventArgs e)
    {
        // Calls ProcessCheckpointResult synchronously, on the same thread that raised
        // BackUpFinished.
        CheckpointHandler handler = ProcessCheckpointResult;
        handler.Invoke(sender, e);
    }

    public void ProcessCheckpointResult(object sender, CheckpointEventArgs e)
    {
        try
        {
            // A failed result always hides the overlay. The Optimized kind reloads the rows and
            // then hides it. The Checkpoint kind does not end the operation: it changes the
            // overlay text and starts SetCheckpoint with the checkpoint comment, so the overlay
            // stays open until a later event arrives. Any other kind only hides the overlay.
            if (e.Result)
            {
                if (e.BackUpType == CheckpointEventArgs.CheckpointEventKind.Optimized)
                {
                    //Zustand nach Sicherung
                    LoadBackUps();
                    LoadingOverlay.HideOverlay(this);
                }
                else if (e.BackUpType == CheckpointEventArgs.CheckpointEventKind.Checkpoint)
                {
                    LoadingOverlay.SetOverlayText(AppConfig.Localizer.GetString("Added", "GenericReplaced"));
                    _checkpointStore.SetCheckpoint(
                        AppConfig.Localizer.GetString("Added", "Comment_Checkpoint1"),
                        CheckpointStore.BackupType.Checkpoint);
                }
                else
                {
                    LoadingOverlay.HideOverlay(this);
                }
            }
            else
            {
                LoadingOverlay.HideOverlay(this);
            }
        }
        catch
        {
        }
    }

    /// <summary> 
    /// Ein Setup für die Tabellenansicht erstellen
    /// </summary> 
    private void SetupListView()
    {
        tsMain.Renderer = AppConfig.MenuRenderer;
        cmsLV.Renderer = AppConfig.MenuRenderer;

        // This single group is lv.Groups[0], which LoadBackUps assigns to every row.
        lv.Groups.Add(new ListViewGroup(AppConfig.Localizer.GetString("Added", "CheckpointsIdentifier")));
    }

    /// <summary> 
    /// Die Spaltenbreiten definieren
    /// </summary> 
    private void SetupColumns()
    {
        // Removes the designer's columns. Column 0 takes the item text (the comment) and column 1
        // takes the date subitem, which is the order LoadBackUps adds them in.
        lv.Columns.Clear();
        lv.Columns.Add(AppConfig.Localizer.GetString("BackUp", "Identifier"));
        lv.Columns.Add(AppConfig.Localizer.GetString("BackUp", "DateIdentifier"));

        //Initiale Spaltenbreiten
        this.lv.Columns[0].Width = Convert.ToInt32(this.lv.Size.Width/1.4); //Bezeichnung
        this.lv.Columns[1].Width = (this.lv.Size.Width/4) - 10; //Datum
    }

    /// <summary> 
    /// Alle gefundenen Sicherungspunkte anzeigen
    /// </summary> 
    private void LoadBackUps()
    {
        // Each call makes and subscribes a new store, so later button actions go to this instance.
        _checkpointStore = new CheckpointStore();
        _checkpointStore.BackUpFinished += HandleCheckpointEvent;

        lv.BeginUpdate();

        // Clearing the items removes the selection, so restore and delete are disabled here to
        // match.
        tsbRestore.Enabled = false;
        tsbDelete.Enabled = false;
        lv.Items.Clear();

        if (_checkpointStore.CheckpointExists())
        {
            List<CheckpointItem> backUpList = _checkpointStore.GetCheckpoint();
            // The list is reversed, so the store's last entry becomes the first row. For example,
            // [A, B, C] is shown as C, B, A, and C gets _colSelectedFore and image index 1. This
            // first row is the one for which restore is blocked.
            backUpList.Reverse();

            bool first = true;
            foreach (CheckpointItem backup in backUpList)
            {
                ListViewItem item = new ListViewItem(backup.CheckpointComment);
                item.SubItems.Add(backup.BackupDate);
                item.IndentCount = 1;
                item.ImageIndex = 0;
                // Restore and delete read this id back with Convert.ToInt32.
                item.Tag = backup.CheckpointId;
                item.Group = lv.Groups[0];

                if (first)
                {
                    item.ForeColor = _colSelectedFore; //Erster (und damit optimierter) Punkt
                    first = false;
                    item.ImageIndex = 1;
                }
                else
                {
                    item.ForeColor = _colText;
                }

                this.lv.Items.Add(item);
            }
        }

        // EndUpdate pairs with BeginUpdate and redraws the list once, whether or not any
        // checkpoint exists.
        lv.EndUpdate();
    }
}
