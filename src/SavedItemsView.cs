/*
 * Shows the backups kept under the Boxes folder beside the executable as a grouped, three-column
 * list, and lets the user restore, delete, inspect or reload them. The constructor builds the
 * groups and their icons before it fills the list, because each row looks up its group and image
 * by the "Group::" key that step registers. Each row carries its BackupEntry in Tag. Restore,
 * delete and info all act on the first selected row, and a successful restore or delete removes
 * the stored copy, the repository record and the row together. Toolbar and context-menu commands
 * call the same private methods, and the selection handler enables the three per-item buttons only
 * while a row is selected; the menu items then follow those buttons.
 */
using System ;
using System.Collections.Generic ;
using System.ComponentModel ;
using System.Drawing ;
using System.Globalization ;
using System.IO ;
using System.Linq ;
using System.Text ;
using System.Windows.Forms ;

public sealed class SavedItemsView : UserControl
{
    #region Declarations
    /// <summary>
    /// Maps each group key ("Group::" plus a folder name under Groups) to the position of that
    /// group's icon in mainImageList. It is filled once by GetImageKeyFromItemGroup and read for
    /// every row added.
    /// </summary>
    private Dictionary<string, int> groupsImageIndexesDic;
    /// <summary>
    /// A new instance replaces this on every refill, and restore and delete use whichever instance
    /// the last refill created.
    /// </summary>
    private ItemRepository itemRepository;
    private IContainer components;
    private ItemListView MainListView;
    private ImageList mainImageList;
    /// <summary>
    /// Sits one pixel outside the list view and behind it, since it is added to Controls last, so
    /// its border colours frame the list.
    /// </summary>
    private ColorSwatchPanel boxList1;
    private TooltipToolStrip toolStrip1;
    private ToolStripButton toolStripButtonClean;
    private ToolStripButton toolStripButtonInfo;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripButton toolStripButtonDelete;
    private ToolStripSeparator toolStripSeparator2;
    private ToolStripButton toolStripButtonResotre;
    private ContextMenuStrip contextMenu;
    private ToolStripMenuItem contextMenuRestore;
    private ToolStripSeparator contextMenuSeparator1;
    private ToolStripMenuItem contextMenuDelete;
    private ToolStripMenuItem contextMenuInfo;
    private ToolStripSeparator contextMenuSeparator2;
    private ToolStripMenuItem contextMenuClean;
    #endregion

    #region More Initialization
    /// <summary>
    /// Order matters here. Images and groups must exist before AddGroupsToMainListView, which looks
    /// up each row's group and icon index, and columns are added before rows so the sub-items line
    /// up.
    /// </summary>
    public SavedItemsView()
    {
        //
        // The InitializeComponent() call is required for Windows Forms designer support.
        //
        InitializeComponent();
        #region Double buffering
        this.SetStyle(ControlStyles.DoubleBuffer, true);
        #endregion
        #region Initializing context menu strip manually to faciliate theming
        // Set after InitializeComponent so this renderer replaces the Professional render mode
        // chosen there.
        contextMenu.Renderer = AppConfig.ToolBarRenderer;
        #endregion
        #region Styling the controls
        SetImagesFromIconFiles();
        // -- Get a dictionname that you can retrieve group image via the group's folder 's name-- console
        GetImageKeyFromItemGroup();
        #endregion

        #region Theming the user control
        // The context menu gets its own call because it belongs to components, not to the Controls
        // collection.
        ControlHelper.ApplyChangeToControls(this);
        ControlHelper.ApplyChangeToControls(this.contextMenu);
        #endregion

        // -- Applying the controls texts from language files -- console
        SetControlsLoc();
        // -- Setting the colors for controls -- console
        SetControlsColorsFromConfig();
        // -- Add columns to main list view --console
        AddMainListViewColumns();
        // -- Fill the main list view with the saved items --console
        AddGroupsToMainListView();
    }
    #endregion



    #region Event handlers

    // Resizing columns when the control is loaded
    void SavedItemsView_Load(object sender, EventArgs e)
    {
        try
        {
            // Groups are created non-collapsible in InitializeComponent and become collapsible
            // only once the control loads.
            this.MainListView.SetGroupState(ItemListView.ListViewOptions.Collapsible);
            // Column 0 takes half the list width and columns 1 and 2 a quarter each, each less 10
            // pixels. At the designer width of 597 that gives 288, 139 and 139. If the list has
            // fewer than three columns, the index throws and the empty catch leaves the widths
            // unchanged.
            this.MainListView.Columns[0].Width = (this.MainListView.Size.Width / 2) - 10;
            this.MainListView.Columns[1].Width = (this.MainListView.Size.Width / 4) - 10;
            this.MainListView.Columns[2].Width = (this.MainListView.Size.Width / 4) - 10;
        }
        catch
        {
        }
    }
    // Expand the panel when the control is resized
    void SavedItemsView_Resize(object sender, EventArgs e)
    {
        PanelHelper.ExpandPanel(this);
    }
    // Check if there is any selection in the ListView... code indicates that.
    void ListSelectionChanged(object sender, EventArgs e)
    {
        // Activate or cease if there is anything selected
        if (MainListView.SelectedItems.Count > 0)
        {
            // MultiSelect is off, so at most one row can be selected, and the commands act on that
            // row.
            this.toolStripButtonResotre.Enabled = true;
            this.toolStripButtonInfo.Enabled = true;
            this.toolStripButtonDelete.Enabled = true;
        }
        else
        {
            this.toolStripButtonResotre.Enabled = false;
            this.toolStripButtonInfo.Enabled = false;
            this.toolStripButtonDelete.Enabled = false;
        }
    }

    // Prevent column from resizing in forbidden limits
    void MainListView_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
    {
        // Enforces the same minimums set at load: half the width less 10 for column 0, and a
        // quarter less 10 for the others. A drag that would go narrower is cancelled and the
        // column snaps back to its minimum. Widening is never limited.
        if (e.ColumnIndex == 0)
        {
            if (e.NewWidth < ((MainListView.Size.Width / 2) - 10))
            {
                e.NewWidth = (MainListView.Size.Width / 2) - 10;
                MainListView.Columns[e.ColumnIndex].Width = (MainListView.Size.Width / 2) - 10;
                e.Cancel = true;
            }
        }
        else if (e.ColumnIndex > 0)
        {
            if (e.NewWidth < ((MainListView.Size.Width / 4) - 10))
            {
                e.NewWidth = (MainListView.Size.Width / 4) - 10;
                MainListView.Columns[e.ColumnIndex].Width = (MainListView.Size.Width / 4) - 10;
                e.Cancel = true;
            }
        }
    }

    // Pressing Delete on the list removes the item
    void MainListView_KeyDown(object sender, KeyEventArgs e)
    {
        // Goes through the same confirmation dialog as the toolbar and menu Delete.
        if (e.KeyCode == Keys.Delete)
        {
            // Delete item!
            DeleteSelectedItems();
        }
    }

    void MainListView_KeyPress(object sender, KeyPressEventArgs e)
    {
        // Character 13 is a carriage return, so pressing Enter restores the selected backup.
        if(e.KeyChar == 13)
        {
            // Restore data
            RestoreSelectedItem();
        }
    }

    void ToolStripButtonResotreClick(object sender, EventArgs e)
    {
        // Restore data
        RestoreSelectedItem();
    }

    /// <summary>
    /// Restores the first selected backup and then removes both its stored copy and its repository
    /// record. Any exception is swallowed and the list item is kept, so a failed restore leaves the
    /// entry visible; so does a folder backup with a file that was not copied back. Cursors are
    /// reset in every case.
    /// </summary>
    private void RestoreSelectedItem()
    {
        // Does nothing when no row is selected. Because the list allows at most one selected row,
        // index 0 is that row.
        if(MainListView.SelectedIndices.Count >0)
        {
            // Restore the item now
            this.ParentForm.Cursor = Cursors.WaitCursor;
            this.Cursor = Cursors.WaitCursor;
            ListViewItem item = MainListView.SelectedItems[0] ;
            // Tag holds the BackupEntry set when AddGroupsToMainListView added the row.
            BackupEntry data = (item.Tag as BackupEntry);
            // One scratch file serves both branches, and each branch that restores through it
            // disposes it before deleting files.
            ScratchFile scratchFile = new ScratchFile(true, null);
            try
            {
                // Package
                if(data.getDataType() == EntryKinds.EntryKind.type_Zip_Package)
                {
                    // A backup's path is the startup folder, then Boxes, then the entry's
                    // location, then its file name. The same path is built for delete and for the
                    // existence check during refill.
                    string directoryPath = Application.StartupPath + "\\Boxes\\" + data.getLocation() + "\\" + data.getFileName();
                    scratchFile.RestoreFrom(directoryPath);
                    // Disposing and collecting after the restore frees file handles still held by
                    // the scratch file, so SecureDelete can remove the package.
                    scratchFile.Dispose();
                    GC.Collect();
                    FileDeleter.Delete(directoryPath, false, false, false, null);
                    // The record and the row are removed only if the package delete did not throw.
                    itemRepository.deleteBoxItem(data.getID());
                    item.Remove();
                }
                // Directory
                else if(data.getDataType() == EntryKinds.EntryKind.type_Directory)
                {
                    // Copy the directory content back to its original places, then delete the backup
                    string directoryPath = Application.StartupPath + "\\Boxes\\" + data.getLocation() + "\\" + data.getFileName();
                    // When a directory entry's folder is missing, nothing is restored, deleted or
                    // removed.
                    if (PathChecks.IsDirectory(directoryPath))
                    {
                        // The whole archive listing is read into memory and the reader closed
                        // before any file is copied. The collection and finalizer wait then let go
                        // of the reader's handles before files in the folder are touched.
                        ArchiveReader archiveReader = new ArchiveReader(directoryPath);
                        List<ArchiveEntry> directoryContent = archiveReader.GetEntries(null);
                        archiveReader.Close();
                        GC.Collect();
                        GC.WaitForPendingFinalizers();
                        // Move files and Folders to their original places ...
                        bool allCopied = true;
                        foreach (ArchiveEntry dataItem in directoryContent)
                        {
                            // Directory entries are created in the order the archive lists them. A
                            // file whose parent comes later in the listing fails to copy, and that
                            // failure keeps the backup.
                            if (dataItem.GetEntryType() == EntryKinds.EntryKind.type_Directory)
                            {
                                    // Creating a directory that already exists is not an error, so
                                    // repeated folder entries do no harm.
                                    Directory.CreateDirectory(dataItem.getOriginalPath());
                            }
                            else if(dataItem.GetEntryType() == EntryKinds.EntryKind.type_Normal)
                            {
                                try
                                {
                                    // Two-argument File.Copy does not overwrite, so a file that
                                    // already exists at its original path is left as it is. That
                                    // error is noted per file and the restore continues.
                                    File.Copy(directoryPath + "\\" + dataItem.getName(), dataItem.getOriginalPath());
                                }
                                catch
                                {
                                    allCopied = false;
                                }
                            }
                        }
                        // Besides the per-file copies, a folder backup may hold a package named
                        // after the backup file with "_MainFolder.dat" added. When that package is
                        // present, it is restored through the scratch file as well.
                        if (FilePathResolver.IsFile(directoryPath + "\\" + data.getFileName() + ("_MainFolder.dat")))
                        {
                            scratchFile.RestoreFrom(directoryPath + "\\" + data.getFileName() + ("_MainFolder.dat"));
                        }
                        scratchFile.Dispose();
                        GC.Collect();
                        GC.WaitForPendingFinalizers();

                        // Index file is deleted first, then the folder. The backup, its record and
                        // list item stay when a file was not copied back or an exception was thrown.
                        if (allCopied)
                        {
                            // The single index file uses the five-argument overload and the folder
                            // uses the two-argument one. DeleteSelectedItems makes the same split
                            // between file entries and directory entries.
                            FileDeleter.Delete(directoryPath + ("\\Backup.BAA"), false, false, false, null);

                            // after that, the folder itself is removed
                            FileDeleter.Delete(directoryPath, false);
                            itemRepository.deleteBoxItem(data.getID());
                            item.Remove();
                        }
                    }
                }
            }
            catch
            {
            }
            // Reached after success and after a swallowed exception alike, so the wait cursor set
            // above is cleared either way.
            this.ParentForm.Cursor = Cursors.Default;
            this.Cursor = Cursors.Default;
        }
    }

    // Delete data
    void ToolStripButtonDeleteClick(object sender, EventArgs e)
    {
        DeleteSelectedItems();
    }

    /// <summary>
    /// Asks for confirmation first. Any result other than OK leaves the files, the record and the
    /// row untouched.
    /// </summary>
    private void DeleteSelectedItems()
    {
        if (MainListView.SelectedItems.Count > 0)
        {
            ListViewItem item = MainListView.SelectedItems[0];
            BackupEntry data = (item.Tag as BackupEntry);
            // Open an alerting delete form
            InputDialog deleteForm = new InputDialog(contextMenuDelete.Text,
                AppConfig.LocalizedStrings.GetString("SavedItemsView", "deleteWindow")
               , AppConfig.LocalizedStrings.GetString("Messages", "deleteText") + "\r\n" +
            AppConfig.LocalizedStrings.GetString("SavedItemsView", "deleteTextBold")
           ,
                InputDialog.DialogIcon.Negative,
                InputDialog.DialogButtons.StickToSides, false, this.toolStripButtonDelete.Image);
            if (deleteForm.ShowDialog() == DialogResult.OK)
            {
                this.Cursor = Cursors.WaitCursor;
                this.ParentForm.Cursor = Cursors.WaitCursor;
                try
                {
                    string dataPath = Application.StartupPath + "\\Boxes\\" + data.getLocation() + "\\" + data.getFileName();
                    GC.Collect();
                    bool deleteResult = false;
                    // Directory backups and single-file backups go through different FileDeleter
                    // overloads. In both cases the repository record and the row are dropped only
                    // when the call returns true, so a failed delete leaves the entry listed.
                    if (data.getDataType() == EntryKinds.EntryKind.type_Directory)
                    {
                        deleteResult = FileDeleter.Delete(dataPath, false);
                    }
                    else
                    {
                        deleteResult = FileDeleter.Delete(dataPath, false, false, false, null);
                    }
                    if (deleteResult)
                    {
                        itemRepository.deleteBoxItem(data.getID());
                        item.Remove();
                    }
                }
                catch
                {
                }
                this.Cursor = Cursors.Default;
                this.ParentForm.Cursor = Cursors.Default;
            }
        }
    }

    // Showing info window
    void ToolStripButtonInfoClick(object sender, EventArgs e)
    {
        ShowInfoWindow();
    }

    private void ShowInfoWindow()
    {
        if (MainListView.SelectedItems.Count > 0)
        {
            // Reads the same Tag as restore and delete but changes nothing.
            BackupEntry data = (MainListView.SelectedItems[0].Tag as BackupEntry);
            // The dialog is titled with the Info button's text and image and shows the entry's
            // location and its file creation date.
            PropertiesDialog infoWindow = new PropertiesDialog((Bitmap)toolStripButtonInfo.Image, toolStripButtonInfo.Text, data.getLocation(), data.getFileCreateDate());
            infoWindow.ShowDialog();
        }
    }

    void RefreshClick(object sender, EventArgs e)
    {
        // Refresh data
        RefillAllItems();
    }

    /// <summary>
    /// Rebuilds the list from the repository. Clean is greyed out during the rebuild, and the wait
    /// cursor shows on both this control and its form.
    /// </summary>
    private void RefillAllItems()
    {
        this.ParentForm.Cursor = Cursors.WaitCursor;
        this.Cursor = Cursors.WaitCursor;
        toolStripButtonClean.Enabled = false;
        AddGroupsToMainListView();
        toolStripButtonClean.Enabled = true;
        this.ParentForm.Cursor = Cursors.Default;
        this.Cursor = Cursors.Default;
    }

    // Context menu items

    // Preparing context menu
    void ContextMenuOpening(object sender, System.ComponentModel.CancelEventArgs e)
    {
        // Disable menu items when we have nothing selected
        if (toolStripButtonResotre.Enabled)
        {
            // The Restore button's state stands in for "a row is selected", because
            // ListSelectionChanged and AddGroupsToMainListView keep it in step with the selection.
            contextMenuRestore.Enabled = true;
            contextMenuDelete.Enabled = true;
            contextMenuInfo.Enabled = true;
        }
        else
        {
            contextMenuRestore.Enabled = false;
            contextMenuDelete.Enabled = false;
            contextMenuInfo.Enabled = false;
        }
        if (AppConfig.AnimationsEnabled)
        {
            contextMenu.PerformLayout();
        }
    }
    void ContextMenuRestoreClick(object sender, EventArgs e)
    {
        RestoreSelectedItem();
    }
    void ContextMenuInfoClick(object sender, EventArgs e)
    {
        ShowInfoWindow();
    }
    void ContextMenuDeleteClick(object sender, EventArgs e)
    {
        DeleteSelectedItems();
    }
    void renewViewMenuItemClick(object sender, EventArgs e)
    {
        RefillAllItems();
    }
    #endregion

    #region functions
    /// <summary>
    /// Every icon is ControlHeight/2 pixels square, so a control height of 40 gives 20 by 20. When
    /// an image name's path comes back empty, that button and its menu item keep no image.
    /// </summary>
    private void SetImagesFromIconFiles()
    {
        // Setting ImageSize first
        toolStrip1.ImageScalingSize = new Size(AppConfig.ControlHeight / 2, AppConfig.ControlHeight / 2);
        mainImageList.ImageSize = new Size(AppConfig.ControlHeight / 2, AppConfig.ControlHeight / 2);
        // SmallImageList is mainImageList, so this sets the same list as the line above.
        MainListView.SmallImageList.ImageSize = new Size(AppConfig.ControlHeight / 2, AppConfig.ControlHeight / 2);
        contextMenu.ImageScalingSize = new Size(AppConfig.ControlHeight / 2, AppConfig.ControlHeight / 2);
        string imagePath;
        //ImageList 
        imagePath = AppConfig.GetImage("packageCleanup_s");
        if (imagePath != string.Empty)
        {
            Image icon = ImageHelper.Resize(Image.FromFile(imagePath), AppConfig.ControlHeight / 2, AppConfig.ControlHeight / 2);
            toolStripButtonClean.Image = icon;
            contextMenuClean.Image = icon;
        }
        imagePath = AppConfig.GetImage("refresh");
        if (imagePath != string.Empty)
        {
            Image icon = ImageHelper.Resize(Image.FromFile(imagePath), AppConfig.ControlHeight / 2, AppConfig.ControlHeight / 2);
            // The "refresh" image goes on Restore, while Clean gets the "packageCleanup_s" image.
            toolStripButtonResotre.Image = icon;
            contextMenuRestore.Image = icon;
        }
        imagePath = AppConfig.GetImage("magnify");
        if (imagePath != string.Empty)
        {
            Image icon = ImageHelper.Resize(Image.FromFile(imagePath), AppConfig.ControlHeight / 2, AppConfig.ControlHeight / 2);
            toolStripButtonInfo.Image = icon;
            contextMenuInfo.Image = icon;
        }
        imagePath = AppConfig.GetImage("delete");
        if (imagePath != string.Empty)
        {
            Image icon = ImageHelper.Resize(Image.FromFile(imagePath), AppConfig.ControlHeight / 2, AppConfig.ControlHeight / 2);
            toolStripButtonDelete.Image = icon;
            contextMenuDelete.Image = icon;
        }
    }

    /// <summary>
    /// Each theme setting is optional. An empty or missing value keeps the designer colour for the
    /// controls it would have set.
    /// </summary>
    private void SetControlsColorsFromConfig()
    {
        // Toolstrip background
        string color = AppConfig.ThemeSettings.GetSetting("htmlColor_Theme");
        if(!string.IsNullOrEmpty(color))
        {
            Color backColor = AppConfig.ThemeSettings.ParseColor(color);
            BackColor = backColor;
            toolStrip1.BackColor = backColor;
        }
        // Toolstrip toolbuttons
        color = AppConfig.ThemeSettings.GetSetting("htmlColor_GradientBackColor");
        if (!string.IsNullOrEmpty(color))
        {
            Color backColor = AppConfig.ThemeSettings.ParseColor(color);
            // The child controls, the toolbar and the context menu are passed in three separate
            // calls; the menu is not in Controls.
            ControlHelper.ApplyChangeToControls(this.Controls, backColor);
            ControlHelper.ApplyChangeToControls(toolStrip1, backColor);
            ControlHelper.ApplyChangeToControls(contextMenu, backColor);
        }
        // UserControl Button BackColors
        color = AppConfig.ThemeSettings.GetSetting("htmlColor_GradientForeColor");
        if (!string.IsNullOrEmpty(color))
        {
            Color borderColor = AppConfig.ThemeSettings.ParseColor(color);
            // All four sides of the frame panel take the same colour.
            boxList1.TopBorderColor(borderColor);
            boxList1.BottomBorderColor(borderColor);
            boxList1.LeftBorderColor(borderColor);
            boxList1.RightBorderColor(borderColor);
        }
        // ListView BackColor
        color = AppConfig.ThemeSettings.GetSetting("htmlColor_GradientControlBackColor");
        if (!string.IsNullOrEmpty(color))
        {
            Color backColor = AppConfig.ThemeSettings.ParseColor(color);
            MainListView.BackColor = backColor;
            boxList1.BackColor = backColor;
        }
        // ListView FrontColor
        color = AppConfig.ThemeSettings.GetSetting("htmlColor_GradientControlForeColor");
        if (!string.IsNullOrEmpty(color))
        {
            Color foreColor = AppConfig.ThemeSettings.ParseColor(color);
            MainListView.ForeColor = foreColor;
        }
    }

    private void SetControlsLoc()
    {
        this.toolStripButtonInfo.Text = AppConfig.LocalizedStrings.GetString("SavedItemsView", "info");
        contextMenuInfo.Text = AppConfig.LocalizedStrings.GetString("SavedItemsView", "info");
        this.toolStripButtonDelete.Text = AppConfig.LocalizedStrings.GetString("SavedItemsView", "delete");
        contextMenuDelete.Text = AppConfig.LocalizedStrings.GetString("SavedItemsView", "delete");
        this.toolStripButtonResotre.Text = AppConfig.LocalizedStrings.GetString("SavedItemsView", "restore");
        this.contextMenuRestore.Text = AppConfig.LocalizedStrings.GetString("SavedItemsView", "restore");
        this.toolStripButtonResotre.ToolTipText = AppConfig.LocalizedStrings.GetString("SavedItemsView", "restore");
        this.toolStripButtonClean.Text = AppConfig.LocalizedStrings.GetString("SavedItemsView", "clean");
        contextMenuClean.Text = AppConfig.LocalizedStrings.GetString("SavedItemsView", "clean");
    }

    /// <summary>
    /// Builds the list groups, their icons and the key-to-index map in one pass over the valid
    /// group folders. A folder without group.xml, or one whose loading throws, is skipped and gets
    /// no group, image or index.
    /// </summary>
    private void GetImageKeyFromItemGroup()
    {
        groupsImageIndexesDic = new Dictionary<string, int>();
        // Counts only icons that were actually added. Since mainImageList starts empty, the stored
        // index matches the icon's position in it.
        int imageindex = 0;
        // The toolbar renderer is set here too, though it has no bearing on the groups.
        toolStrip1.Renderer = AppConfig.ToolBarRenderer;
        // Getting the key from groups
        List<string> validGroupsKeys = ControlHelper.GetGroupsList(false, true);
        IconBundle groupIcon = null;
        foreach (string key in validGroupsKeys)
        {
            try
            {
                if (File.Exists(Application.StartupPath + "\\Groups\\" + key + "\\group.xml"))
                {
                    groupIcon = AppConfig.IconLoader.Load(Application.StartupPath + "\\Groups\\" + key + "\\group.xml");
                    mainImageList.Images.Add(ImageHelper.Resize(groupIcon.GetImage(), AppConfig.ControlHeight / 2, AppConfig.ControlHeight / 2));
                    // The group header is the name read from group.xml with any ".xml" removed,
                    // while the group key uses the folder name.
                    this.MainListView.Groups.Add("Group::" + key, FileInfoFormatter.GetGroupName(Application.StartupPath + "\\Groups\\" + key + "\\group.xml").Replace(".xml", string.Empty));
                    groupsImageIndexesDic.Add("Group::" + key, imageindex);
                    imageindex++;
                }
            }
            catch { }
        }
        groupIcon = null;
    }

    /// <summary>
    /// Does a full rebuild. It clears the rows, reloads every entry, shows only those whose stored
    /// file or folder still exists, and removes the records of the rest from the repository. The
    /// per-item buttons are disabled because clearing the rows drops the selection.
    /// </summary>
    private void AddGroupsToMainListView()
    {
        itemRepository = new ItemRepository();
        MainListView.BeginUpdate();
        toolStripButtonDelete.Enabled = false;
        toolStripButtonInfo.Enabled = false;
        toolStripButtonResotre.Enabled = false;
        this.MainListView.Items.Clear();
        ListViewItem addItem;
        // returns boxItems in reversed order in DatabaseFile
        List<BackupEntry> itemsToAdd = itemRepository.getBackupEntries(null);
        if (itemsToAdd.Count > 0)
        {
            // inverse order in database...
            itemsToAdd.Reverse();
            string backUpLocation;
            bool packageExist;
            foreach (BackupEntry item in itemsToAdd)
            {
                // Check if the package does really exist before adding it.
                backUpLocation = Application.StartupPath + "\\Boxes\\";
                packageExist = false;
                // A directory entry whose folder is gone still counts as present if a file exists
                // at that path. Any other entry needs a file there.
                if (item.getDataType() == EntryKinds.EntryKind.type_Directory && PathChecks.IsDirectory(backUpLocation + item.getLocation() + "\\" + item.getFileName()))
                {
                    packageExist = true;
                }
                else if (FilePathResolver.IsFile(backUpLocation + item.getLocation() + "\\" + item.getFileName()))
                {
                    packageExist = true;
                }
                if (packageExist)
                {
                    // Create a listview to add
                    string source = Application.StartupPath + "\\Boxes\\" + item.getLocation() + "\\" + item.getFileName();
                    // The first column is a localized format string chosen by the entry's section
                    // and type key, with the entry's order as its only format argument.
                    addItem = new ListViewItem(string.Format(
                             AppConfig.LocalizedStrings.GetString(item.getLocalizationSection(), item.getDataTypeLocalizationString()), item.getOrder()));
                    // Backup date
                    addItem.SubItems.Add(parseInTimeStamp(item.getFileName()));
                    // human-read-size
                    if (item.getDataType() == EntryKinds.EntryKind.type_Directory)
                        addItem.SubItems.Add(FileInfoFormatter.SizeSuffix(BundleLocator.GetFolderSize(source, true), 0));
                    else
                        addItem.SubItems.Add(FileInfoFormatter.SizeSuffix(FilePathResolver.GetFileLength(source), 0));
                    // The size column uses the folder's total for directory entries and the file
                    // length for the rest, formatted with no decimals.
                    addItem.IndentCount = 1;
                    // The group and image are the ones GetImageKeyFromItemGroup built under
                    // "Group::" plus the location. A location without a group leaves the item
                    // without a group, and the dictionary lookup on the next line throws
                    // KeyNotFoundException.
                    addItem.Group = MainListView.Groups["Group::" + item.getLocation()];
                    addItem.ImageIndex = groupsImageIndexesDic["Group::" + item.getLocation()];
                    addItem.Tag = item;
                    MainListView.Items.Add(addItem);
                }
                else
                {
                    // remove non-existing packages from DB
                    itemRepository.deleteBoxItem(item.getID());
                }
            }
        }
        // Pairs with BeginUpdate above, so the list redraws once after all rows are added.
        MainListView.EndUpdate();
    }

    /// <summary>
    /// The initial widths of 120, 50 and 50 are overwritten at once by the size-based widths. Load
    /// applies those widths again once the control has its final size.
    /// </summary>
    private void AddMainListViewColumns()
    {
        this.MainListView.Columns.Clear();
        this.MainListView.Columns.Add(AppConfig.LocalizedStrings.GetString("SavedItemsView", "itemPurpose"));
        this.MainListView.Columns[0].Width = 120;
        this.MainListView.Columns.Add(AppConfig.LocalizedStrings.GetString("SavedItemsView", "itemTimestamp"));
        this.MainListView.Columns[1].Width = 50;
        this.MainListView.Columns.Add(AppConfig.LocalizedStrings.GetString("SavedItemsView", "itemSize"));
        this.MainListView.Columns[2].Width = 50;
        // Some sizing...
        this.MainListView.Columns[0].Width = (this.MainListView.Size.Width / 2) - 10;
        this.MainListView.Columns[1].Width = (this.MainListView.Size.Width / 4) - 10;
        this.MainListView.Columns[2].Width = (this.MainListView.Size.Width / 4) - 10;
    }

    /// <summary>
    /// Turns a backup file name into a display date. Text after the last dot is dropped. A
    /// 14-character name is rebuilt as the part before its first space, a space, and the five
    /// characters after that space. The result must then match "yyyyMMdd HHmmss" exactly under the
    /// current UI culture. A match is shown in DateTime's default format, and no match gives an
    /// empty string.
    /// </summary>
    private string parseInTimeStamp(string inDate)
    {
        string finalDate = string.Empty;
        // the format comes as YYYY MM dd   hh mm ss
        string[] formats = { "yyyyMMdd HHmmss" };
        if(inDate.Contains("."))
        {
            inDate = inDate.Substring(0, inDate.LastIndexOf("."));
        }
        if(inDate.Length == 14)
        {
            inDate = inDate.Substring(0, inDate.IndexOf(" ")) + " " + inDate.Substring(inDate.IndexOf(" ") + 1, 5);
        }
        try
        {
            DateTime exactDate;
            if (DateTime.TryParseExact(inDate, formats, System.Globalization.CultureInfo.CurrentUICulture, DateTimeStyles.None, out exactDate))
            {
                finalDate = exactDate.ToString() ;
            }
        }
        catch
        {
            finalDate = inDate;
        }
        return finalDate;
    }
    #endregion

    #region Designer
    /// <summary>
    /// components owns the image list and the context menu, so both are disposed here, and the base
    /// class handles the rest.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// This is the designer layout. The Clean button and the Clean menu item only reload the list,
    /// through RefreshClick and renewViewMenuItemClick. That reload also drops records whose
    /// backups are gone. The list view's context menu, key events and selection event are wired to
    /// the handlers above.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SavedItemsView));
        this.mainImageList = new System.Windows.Forms.ImageList(this.components);
        this.toolStrip1 = new TooltipToolStrip();
        this.toolStripButtonClean = new System.Windows.Forms.ToolStripButton();
        this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
        this.toolStripButtonInfo = new System.Windows.Forms.ToolStripButton();
        this.toolStripButtonDelete = new System.Windows.Forms.ToolStripButton();
        this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
        this.toolStripButtonResotre = new System.Windows.Forms.ToolStripButton();
        this.MainListView = new ItemListView();
        this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.contextMenuRestore = new System.Windows.Forms.ToolStripMenuItem();
        this.contextMenuSeparator1 = new System.Windows.Forms.ToolStripSeparator();
        this.contextMenuDelete = new System.Windows.Forms.ToolStripMenuItem();
        this.contextMenuInfo = new System.Windows.Forms.ToolStripMenuItem();
        this.contextMenuSeparator2 = new System.Windows.Forms.ToolStripSeparator();
        this.contextMenuClean = new System.Windows.Forms.ToolStripMenuItem();
        this.boxList1 = new ColorSwatchPanel();
        this.toolStrip1.SuspendLayout();
        this.contextMenu.SuspendLayout();
        this.SuspendLayout();
        // 
        // mainImageList
        // 
        this.mainImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
        this.mainImageList.ImageSize = new System.Drawing.Size(16, 16);
        this.mainImageList.TransparentColor = System.Drawing.Color.Transparent;
        // 
        // toolStrip1
        // 
        this.toolStrip1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.toolStrip1.AutoSize = false;
        this.toolStrip1.BackColor = System.Drawing.Color.White;
        this.toolStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
        this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
        this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
        this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonClean,
            this.toolStripSeparator1,
            this.toolStripButtonInfo,
            this.toolStripButtonDelete,
            this.toolStripSeparator2,
            this.toolStripButtonResotre});
        this.toolStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
        this.toolStrip1.Location = new System.Drawing.Point(7, 4);
        this.toolStrip1.Name = "toolStrip1";
        this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
        this.toolStrip1.ShowItemToolTips = false;
        this.toolStrip1.Size = new System.Drawing.Size(600, 31);
        this.toolStrip1.Stretch = true;
        this.toolStrip1.TabIndex = 0;
        this.toolStrip1.Text = "toolStrip1";
        // 
        // toolStripButtonClean
        // 
        this.toolStripButtonClean.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.toolStripButtonClean.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.toolStripButtonClean.Name = "toolStripButtonClean";
        this.toolStripButtonClean.RightToLeftAutoMirrorImage = true;
        this.toolStripButtonClean.Size = new System.Drawing.Size(23, 28);
        this.toolStripButtonClean.Text = "Clean";
        this.toolStripButtonClean.Click += new System.EventHandler(this.RefreshClick);
        // 
        // toolStripSeparator1
        // 
        this.toolStripSeparator1.Name = "toolStripSeparator1";
        this.toolStripSeparator1.Size = new System.Drawing.Size(6, 31);
        // 
        // toolStripButtonInfo
        // 
        this.toolStripButtonInfo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.toolStripButtonInfo.Enabled = false;
        this.toolStripButtonInfo.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.toolStripButtonInfo.Name = "toolStripButtonInfo";
        this.toolStripButtonInfo.RightToLeftAutoMirrorImage = true;
        this.toolStripButtonInfo.Size = new System.Drawing.Size(23, 28);
        this.toolStripButtonInfo.Text = "Info";
        this.toolStripButtonInfo.Click += new System.EventHandler(this.ToolStripButtonInfoClick);
        // 
        // toolStripButtonDelete
        // 
        this.toolStripButtonDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.toolStripButtonDelete.Enabled = false;
        this.toolStripButtonDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.toolStripButtonDelete.Name = "toolStripButtonDelete";
        this.toolStripButtonDelete.RightToLeftAutoMirrorImage = true;
        this.toolStripButtonDelete.Size = new System.Drawing.Size(23, 28);
        this.toolStripButtonDelete.Text = "Delete";
        this.toolStripButtonDelete.Click += new System.EventHandler(this.ToolStripButtonDeleteClick);
        // 
        // toolStripSeparator2
        // 
        this.toolStripSeparator2.Name = "toolStripSeparator2";
        this.toolStripSeparator2.Size = new System.Drawing.Size(6, 31);
        // 
        // toolStripButtonResotre
        // 
        this.toolStripButtonResotre.Enabled = false;
        this.toolStripButtonResotre.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.toolStripButtonResotre.Name = "toolStripButtonResotre";
        this.toolStripButtonResotre.RightToLeftAutoMirrorImage = true;
        this.toolStripButtonResotre.Size = new System.Drawing.Size(75, 28);
        this.toolStripButtonResotre.Text = "Restore";
        this.toolStripButtonResotre.Click += new System.EventHandler(this.ToolStripButtonResotreClick);
        // 
        // MainListView
        // 
        this.MainListView.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.MainListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.MainListView.ContextMenuStrip = this.contextMenu;
        this.MainListView.FullRowSelect = true;
        this.MainListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
        this.MainListView.SetColumnWidths((Dictionary<int, int>)resources.GetObject("MainListView.ColumnWidths"));
        this.MainListView.SetColumns((List<ColumnInfo>)resources.GetObject("MainListView.Columns"));
        this.MainListView.Location = new System.Drawing.Point(8, 37);
        this.MainListView.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
        this.MainListView.MultiSelect = false;
        this.MainListView.Name = "MainListView";
        this.MainListView.SetGroupState(ItemListView.ListViewOptions.None);
        this.MainListView.RightToLeftLayout = true;
        this.MainListView.ShowItemToolTips = true;
        this.MainListView.Size = new System.Drawing.Size(597, 214);
        this.MainListView.SmallImageList = this.mainImageList;
        this.MainListView.TabIndex = 1;
        this.MainListView.UseCompatibleStateImageBehavior = false;
        this.MainListView.View = System.Windows.Forms.View.Details;
        this.MainListView.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.MainListView_ColumnWidthChanging);
        this.MainListView.SelectedIndexChanged += new System.EventHandler(this.ListSelectionChanged);
        this.MainListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainListView_KeyDown);
        this.MainListView.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MainListView_KeyPress);
        // 
        // contextMenu
        // 
        this.contextMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
        this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuRestore,
            this.contextMenuSeparator1,
            this.contextMenuDelete,
            this.contextMenuInfo,
            this.contextMenuSeparator2,
            this.contextMenuClean});
        this.contextMenu.Name = "contextMenu";
        this.contextMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
        this.contextMenu.Size = new System.Drawing.Size(145, 112);
        this.contextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenuOpening);
        // 
        // contextMenuRestore
        // 
        this.contextMenuRestore.Name = "contextMenuRestore";
        this.contextMenuRestore.RightToLeftAutoMirrorImage = true;
        this.contextMenuRestore.Size = new System.Drawing.Size(144, 24);
        this.contextMenuRestore.Text = "Restore";
        this.contextMenuRestore.Click += new System.EventHandler(this.ContextMenuRestoreClick);
        // 
        // contextMenuSeparator1
        // 
        this.contextMenuSeparator1.Name = "contextMenuSeparator1";
        this.contextMenuSeparator1.Size = new System.Drawing.Size(141, 6);
        // 
        // contextMenuDelete
        // 
        this.contextMenuDelete.Name = "contextMenuDelete";
        this.contextMenuDelete.RightToLeftAutoMirrorImage = true;
        this.contextMenuDelete.Size = new System.Drawing.Size(144, 24);
        this.contextMenuDelete.Text = "Delete";
        this.contextMenuDelete.Click += new System.EventHandler(this.ContextMenuDeleteClick);
        // 
        // contextMenuInfo
        // 
        this.contextMenuInfo.Name = "contextMenuInfo";
        this.contextMenuInfo.RightToLeftAutoMirrorImage = true;
        this.contextMenuInfo.Size = new System.Drawing.Size(144, 24);
        this.contextMenuInfo.Text = "Info";
        this.contextMenuInfo.Click += new System.EventHandler(this.ContextMenuInfoClick);
        // 
        // contextMenuSeparator2
        // 
        this.contextMenuSeparator2.Name = "contextMenuSeparator2";
        this.contextMenuSeparator2.Size = new System.Drawing.Size(141, 6);
        // 
        // contextMenuClean
        // 
        this.contextMenuClean.Name = "contextMenuClean";
        this.contextMenuClean.RightToLeftAutoMirrorImage = true;
        this.contextMenuClean.Size = new System.Drawing.Size(144, 24);
        this.contextMenuClean.Text = "Clean";
        this.contextMenuClean.Click += new System.EventHandler(this.renewViewMenuItemClick);
        // 
        // boxList1
        // 
        this.boxList1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.boxList1.TopBorderColor(System.Drawing.Color.Gainsboro);
        this.boxList1.BottomBorderColor(System.Drawing.Color.Gainsboro);
        this.boxList1.LeftBorderColor(System.Drawing.Color.Gainsboro);
        this.boxList1.RightBorderColor(System.Drawing.Color.Gainsboro);
        this.boxList1.Location = new System.Drawing.Point(7, 36);
        this.boxList1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.boxList1.Name = "boxList1";
        this.boxList1.Size = new System.Drawing.Size(600, 217);
        this.boxList1.TabIndex = 2;
        // 
        // SavedItemsView
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.White;
        this.Controls.Add(this.toolStrip1);
        this.Controls.Add(this.MainListView);
        this.Controls.Add(this.boxList1);
        this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
        this.Name = "SavedItemsView";
        this.Size = new System.Drawing.Size(613, 258);
        this.Load += new System.EventHandler(this.SavedItemsView_Load);
        this.Resize += new System.EventHandler(this.SavedItemsView_Resize);
        this.toolStrip1.ResumeLayout(false);
        this.toolStrip1.PerformLayout();
        this.contextMenu.ResumeLayout(false);
        this.ResumeLayout(false);
    }
    #endregion
}
