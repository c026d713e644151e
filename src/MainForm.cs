/*
 * Runs a child server process and edits the settings, access-list and ban-list data held by the
 * AppStorage passed to the window. The console tab builds a command line from the settings items,
 * starts the process and streams its standard output into a read-only log box. serverProcess and
 * serverRunning track that process and are reset by the stop button, the process's exit event and
 * the window's close. The config tab edits the settings object in a PropertyGrid; the admins tab
 * copies admin names into a donator list saved to one access-list section. The bans tab holds
 * keyed bans and whitelisted addresses, loaded from and saved to the ban-list document, exported
 * to or imported from a separate IniDocument file, and merged with a downloaded list. Every list
 * row's first column is the text "True" or "False", which the toggle, save and export code read
 * back by string comparison or bool.Parse.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;

/// <summary>
/// Main window; every handler reads or writes the lists shown in its ListViews and only touches
/// storage on explicit reload or save clicks, so edits stay in memory until a save button is
/// pressed.
/// </summary>
public sealed class MainForm : Form
{
    private IContainer components;
    private System.Windows.Forms.TabPage aboutTabPage;
    private System.Windows.Forms.TabPage configTabPage;
    private System.Windows.Forms.TabPage consoleTabPage;
    private System.Windows.Forms.TabControl mainTabControl;
    private System.Windows.Forms.PropertyGrid settingsPropertyGrid;
    private System.Windows.Forms.TabPage adminsTabPage;
    private System.Windows.Forms.TabPage bansTabPage;
    private System.Windows.Forms.Label whitelistLabel;
    private System.Windows.Forms.ListView whitelistListView;
    private System.Windows.Forms.Label bansLabel;
    private System.Windows.Forms.ListView bansListView;
    private System.Windows.Forms.ColumnHeader bansKeyColumn;
    private System.Windows.Forms.ColumnHeader bansNameColumn;
    private System.Windows.Forms.Panel whitelistPanel;
    private System.Windows.Forms.Panel bansPanel;
    private System.Windows.Forms.Button resolveIdButton;
    private System.Windows.Forms.TextBox resolveIdTextBox;
    private System.Windows.Forms.Label resolveIdLabel;
    private System.Windows.Forms.Button addBanButton;
    private System.Windows.Forms.Button removeWhitelistButton;
    private System.Windows.Forms.Button addWhitelistButton;
    private System.Windows.Forms.Button removeBanButton;
    private System.Windows.Forms.ColumnHeader whitelistEnabledColumn;
    private System.Windows.Forms.ColumnHeader whitelistAddressColumn;
    private System.Windows.Forms.ColumnHeader bansEnabledColumn;
    private System.Windows.Forms.Button toggleWhitelistButton;
    private System.Windows.Forms.Button toggleBanButton;
    private System.Windows.Forms.Button exportListsButton;
    private System.Windows.Forms.Button downloadBansButton;
    private System.Windows.Forms.Label logLabel;
    private System.Windows.Forms.TextBox logTextBox;
    private System.Windows.Forms.Button startStopButton;
    private System.Windows.Forms.ListView adminsListView;
    private System.Windows.Forms.Label donatorsLabel;
    private System.Windows.Forms.Label adminsLabel;
    private System.Windows.Forms.ListView donatorsListView;
    private System.Windows.Forms.Button clearDonatorsButton;
    private System.Windows.Forms.Button removeDonatorButton;
    private System.Windows.Forms.Button addAllDonatorsButton;
    private System.Windows.Forms.Button addDonatorButton;
    private System.Windows.Forms.Label titleLabel;
    private System.Windows.Forms.Label copyrightLabel;
    private System.Windows.Forms.Label versionLabel;
    private System.Windows.Forms.Button saveLogButton;
    private System.Windows.Forms.Button saveDonatorsButton;
    private System.Windows.Forms.Button reloadDonatorsButton;
    private System.Windows.Forms.Button reloadBansButton;
    private System.Windows.Forms.Button saveBansButton;
    private System.Windows.Forms.Button refreshNamesButton;
    private System.Windows.Forms.Button importListsButton;
    private System.Windows.Forms.Label helpLabel;
    private System.Windows.Forms.LinkLabel documentationLinkLabel;
    private System.Windows.Forms.Label sourceLabel;
    private System.Windows.Forms.LinkLabel sourceLinkLabel;
    private System.Windows.Forms.Label footerLabel;
    /// <summary>
    /// Source of the settings, access list, ban list and the server and data directories; all
    /// reloads and saves go through it.
    /// </summary>
    private AppStorage storage;
    /// <summary>
    /// True from a successful start until the stop button or the exit event clears it; it alone
    /// decides which branch the start/stop button takes.
    /// </summary>
    private bool serverRunning;
    /// <summary>
    /// Process started by StartServer; it is set to null on stop and on exit so that a later close
    /// does not try to kill a process already handled.
    /// </summary>
    private System.Diagnostics.Process serverProcess;
    /// <summary>
    /// Created in the constructor and added to the PropertyGrid's own toolbar, not to any tab, so
    /// they are absent if the grid exposes no ToolStrip child.
    /// </summary>
    private System.Windows.Forms.ToolStripButton saveSettingsButton;
    private System.Windows.Forms.ToolStripButton reloadSettingsButton;

    /// <summary>
    /// The designer layout must exist before the grid, toolbar and lists are filled, so
    /// InitializeComponent runs first.
    /// </summary>
    public MainForm(AppStorage appStorage)
    {
        this.storage = appStorage;
        this.InitializeComponent();
        this.settingsPropertyGrid.SelectedObject = appStorage.GetSettings();
        // Searches the grid's child controls for its toolbar; the break adds the two buttons to
        // the first ToolStrip found only.
        foreach (Control control in this.settingsPropertyGrid.Controls)
        {
            ToolStrip toolStrip = control as ToolStrip;
            if (toolStrip != null)
            {
                this.saveSettingsButton = new ToolStripButton(StringDecoder.DecodeString(-2132924089));
                this.saveSettingsButton.Click += new EventHandler(this.OnSaveSettingsClick);
                toolStrip.Items.Add(this.saveSettingsButton);
                this.reloadSettingsButton = new ToolStripButton(StringDecoder.DecodeString(-2132924051));
                this.reloadSettingsButton.Click += new EventHandler(this.OnReloadSettingsClick);
                toolStrip.Items.Add(this.reloadSettingsButton);
                break;
            }
        }
        // The reload handlers ignore their arguments, so they are called with nulls to fill the
        // donator, ban and whitelist lists at start-up.
        this.OnReloadDonatorsClick(null, null);
        this.OnReloadBansClick(null, null);
        base.Closed += new EventHandler(this.OnMainFormClosed);
        // The whole link text is one link whose LinkData is the target string that the click
        // handlers pass to Process.Start.
        this.sourceLinkLabel.Links.Add(0, this.sourceLinkLabel.Text.Length, StringDecoder.DecodeString(-2132923051));
        this.documentationLinkLabel.Links.Add(0, this.documentationLinkLabel.Text.Length, StringDecoder.DecodeString(-2132923125));
    }

    /// <summary>
    /// Standard designer disposal; components is disposed only when disposing from user code and it
    /// is not null.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout for the five tabs: console, config, admins, bans and about. Layout is
    /// suspended on each container until all children are added and then resumed, so positions are
    /// computed once. The ban and whitelist ListViews use Details view with columns, while the
    /// admin and donator ListViews use List view with none.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
        this.aboutTabPage = new System.Windows.Forms.TabPage();
        this.footerLabel = new System.Windows.Forms.Label();
        this.helpLabel = new System.Windows.Forms.Label();
        this.documentationLinkLabel = new System.Windows.Forms.LinkLabel();
        this.sourceLabel = new System.Windows.Forms.Label();
        this.sourceLinkLabel = new System.Windows.Forms.LinkLabel();
        this.copyrightLabel = new System.Windows.Forms.Label();
        this.versionLabel = new System.Windows.Forms.Label();
        this.titleLabel = new System.Windows.Forms.Label();
        this.configTabPage = new System.Windows.Forms.TabPage();
        this.settingsPropertyGrid = new System.Windows.Forms.PropertyGrid();
        this.consoleTabPage = new System.Windows.Forms.TabPage();
        this.saveLogButton = new System.Windows.Forms.Button();
        this.logTextBox = new System.Windows.Forms.TextBox();
        this.startStopButton = new System.Windows.Forms.Button();
        this.logLabel = new System.Windows.Forms.Label();
        this.mainTabControl = new System.Windows.Forms.TabControl();
        this.adminsTabPage = new System.Windows.Forms.TabPage();
        this.reloadDonatorsButton = new System.Windows.Forms.Button();
        this.saveDonatorsButton = new System.Windows.Forms.Button();
        this.clearDonatorsButton = new System.Windows.Forms.Button();
        this.removeDonatorButton = new System.Windows.Forms.Button();
        this.addAllDonatorsButton = new System.Windows.Forms.Button();
        this.addDonatorButton = new System.Windows.Forms.Button();
        this.donatorsListView = new System.Windows.Forms.ListView();
        this.adminsListView = new System.Windows.Forms.ListView();
        this.donatorsLabel = new System.Windows.Forms.Label();
        this.adminsLabel = new System.Windows.Forms.Label();
        this.bansTabPage = new System.Windows.Forms.TabPage();
        this.importListsButton = new System.Windows.Forms.Button();
        this.refreshNamesButton = new System.Windows.Forms.Button();
        this.reloadBansButton = new System.Windows.Forms.Button();
        this.saveBansButton = new System.Windows.Forms.Button();
        this.exportListsButton = new System.Windows.Forms.Button();
        this.downloadBansButton = new System.Windows.Forms.Button();
        this.toggleWhitelistButton = new System.Windows.Forms.Button();
        this.toggleBanButton = new System.Windows.Forms.Button();
        this.removeWhitelistButton = new System.Windows.Forms.Button();
        this.addWhitelistButton = new System.Windows.Forms.Button();
        this.removeBanButton = new System.Windows.Forms.Button();
        this.addBanButton = new System.Windows.Forms.Button();
        this.resolveIdLabel = new System.Windows.Forms.Label();
        this.resolveIdButton = new System.Windows.Forms.Button();
        this.resolveIdTextBox = new System.Windows.Forms.TextBox();
        this.whitelistPanel = new System.Windows.Forms.Panel();
        this.whitelistListView = new System.Windows.Forms.ListView();
        this.whitelistEnabledColumn = new System.Windows.Forms.ColumnHeader();
        this.whitelistAddressColumn = new System.Windows.Forms.ColumnHeader();
        this.whitelistLabel = new System.Windows.Forms.Label();
        this.bansPanel = new System.Windows.Forms.Panel();
        this.bansListView = new System.Windows.Forms.ListView();
        this.bansEnabledColumn = new System.Windows.Forms.ColumnHeader();
        this.bansKeyColumn = new System.Windows.Forms.ColumnHeader();
        this.bansNameColumn = new System.Windows.Forms.ColumnHeader();
        this.bansLabel = new System.Windows.Forms.Label();
        this.aboutTabPage.SuspendLayout();
        this.configTabPage.SuspendLayout();
        this.consoleTabPage.SuspendLayout();
        this.mainTabControl.SuspendLayout();
        this.adminsTabPage.SuspendLayout();
        this.bansTabPage.SuspendLayout();
        this.whitelistPanel.SuspendLayout();
        this.bansPanel.SuspendLayout();
        base.SuspendLayout();
        this.aboutTabPage.Controls.Add(this.footerLabel);
        this.aboutTabPage.Controls.Add(this.helpLabel);
        this.aboutTabPage.Controls.Add(this.documentationLinkLabel);
        this.aboutTabPage.Controls.Add(this.sourceLabel);
        this.aboutTabPage.Controls.Add(this.sourceLinkLabel);
        this.aboutTabPage.Controls.Add(this.copyrightLabel);
        this.aboutTabPage.Controls.Add(this.versionLabel);
        this.aboutTabPage.Controls.Add(this.titleLabel);
        this.aboutTabPage.Location = new System.Drawing.Point(4, 22);
        this.aboutTabPage.Name = StringDecoder.DecodeString(-2132923785);
        this.aboutTabPage.Size = new System.Drawing.Size(616, 416);
        this.aboutTabPage.TabIndex = 5;
        this.aboutTabPage.Text = StringDecoder.DecodeString(-2132923835);
        this.aboutTabPage.UseVisualStyleBackColor = true;
        this.footerLabel.Location = new System.Drawing.Point(0, 295);
        this.footerLabel.Name = StringDecoder.DecodeString(-2132923831);
        this.footerLabel.Size = new System.Drawing.Size(616, 16);
        this.footerLabel.TabIndex = 7;
        this.footerLabel.Text = StringDecoder.DecodeString(-2132923809);
        this.footerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.helpLabel.AutoSize = true;
        this.helpLabel.Location = new System.Drawing.Point(226, 264);
        this.helpLabel.Name = StringDecoder.DecodeString(-2132923435);
        this.helpLabel.Size = new System.Drawing.Size(126, 13);
        this.helpLabel.TabIndex = 6;
        this.helpLabel.Text = StringDecoder.DecodeString(-2132923483);
        this.documentationLinkLabel.AutoSize = true;
        this.documentationLinkLabel.Location = new System.Drawing.Point(367, 239);
        this.documentationLinkLabel.Name = StringDecoder.DecodeString(-2132923462);
        this.documentationLinkLabel.Size = new System.Drawing.Size(102, 13);
        this.documentationLinkLabel.TabIndex = 5;
        this.documentationLinkLabel.TabStop = true;
        this.documentationLinkLabel.Text = StringDecoder.DecodeString(-2132923511);
        this.documentationLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OnDocumentationLinkClicked);
        this.sourceLabel.AutoSize = true;
        this.sourceLabel.Location = new System.Drawing.Point(167, 239);
        this.sourceLabel.Name = StringDecoder.DecodeString(-2132923549);
        this.sourceLabel.Size = new System.Drawing.Size(185, 13);
        this.sourceLabel.TabIndex = 4;
        this.sourceLabel.Text = StringDecoder.DecodeString(-2132923535);
        this.sourceLinkLabel.AutoSize = true;
        this.sourceLinkLabel.Location = new System.Drawing.Point(367, 264);
        this.sourceLinkLabel.Name = StringDecoder.DecodeString(-2132923560);
        this.sourceLinkLabel.Size = new System.Drawing.Size(61, 13);
        this.sourceLinkLabel.TabIndex = 3;
        this.sourceLinkLabel.TabStop = true;
        this.sourceLinkLabel.Text = StringDecoder.DecodeString(-2132923607);
        this.sourceLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OnSourceLinkClicked);
        this.copyrightLabel.AutoSize = true;
        this.copyrightLabel.Location = new System.Drawing.Point(224, 209);
        this.copyrightLabel.Name = StringDecoder.DecodeString(-2132923589);
        this.copyrightLabel.Size = new System.Drawing.Size(172, 13);
        this.copyrightLabel.TabIndex = 2;
        this.copyrightLabel.Text = StringDecoder.DecodeString(-2132923634);
        this.versionLabel.AutoSize = true;
        this.versionLabel.Location = new System.Drawing.Point(466, 184);
        this.versionLabel.Name = StringDecoder.DecodeString(-2132924170);
        this.versionLabel.Size = new System.Drawing.Size(34, 13);
        this.versionLabel.TabIndex = 1;
        this.versionLabel.Text = StringDecoder.DecodeString(-2132924219);
        this.versionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.titleLabel.Font = new System.Drawing.Font(StringDecoder.DecodeString(-2132924215), 36f, FontStyle.Bold, GraphicsUnit.Point, 0);
        this.titleLabel.Location = new System.Drawing.Point(3, 147);
        this.titleLabel.Name = StringDecoder.DecodeString(-2132924254);
        this.titleLabel.Size = new System.Drawing.Size(610, 62);
        this.titleLabel.TabIndex = 0;
        this.titleLabel.Text = StringDecoder.DecodeString(-2132924239);
        this.titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.configTabPage.Controls.Add(this.settingsPropertyGrid);
        this.configTabPage.Location = new System.Drawing.Point(4, 22);
        this.configTabPage.Name = StringDecoder.DecodeString(-2132924285);
        this.configTabPage.Size = new System.Drawing.Size(616, 416);
        this.configTabPage.TabIndex = 3;
        this.configTabPage.Text = StringDecoder.DecodeString(-2132924263);
        this.configTabPage.UseVisualStyleBackColor = true;
        this.settingsPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
        this.settingsPropertyGrid.Location = new System.Drawing.Point(0, 0);
        this.settingsPropertyGrid.Name = StringDecoder.DecodeString(-2132924299);
        this.settingsPropertyGrid.Size = new System.Drawing.Size(616, 416);
        this.settingsPropertyGrid.TabIndex = 0;
        this.consoleTabPage.Controls.Add(this.saveLogButton);
        this.consoleTabPage.Controls.Add(this.logTextBox);
        this.consoleTabPage.Controls.Add(this.startStopButton);
        this.consoleTabPage.Controls.Add(this.logLabel);
        this.consoleTabPage.Location = new System.Drawing.Point(4, 22);
        this.consoleTabPage.Name = StringDecoder.DecodeString(-2132924349);
        this.consoleTabPage.Padding = new System.Windows.Forms.Padding(3);
        this.consoleTabPage.Size = new System.Drawing.Size(616, 416);
        this.consoleTabPage.TabIndex = 2;
        this.consoleTabPage.Text = StringDecoder.DecodeString(-2132924333);
        this.consoleTabPage.UseVisualStyleBackColor = true;
        this.saveLogButton.Location = new System.Drawing.Point(8, 387);
        this.saveLogButton.Name = StringDecoder.DecodeString(-2132924383);
        this.saveLogButton.Size = new System.Drawing.Size(126, 23);
        this.saveLogButton.TabIndex = 3;
        this.saveLogButton.Text = StringDecoder.DecodeString(-2132924368);
        this.saveLogButton.UseVisualStyleBackColor = true;
        this.saveLogButton.Click += new EventHandler(this.OnSaveLogClick);
        this.logTextBox.Location = new System.Drawing.Point(8, 19);
        this.logTextBox.Multiline = true;
        this.logTextBox.Name = StringDecoder.DecodeString(-2132924394);
        this.logTextBox.ReadOnly = true;
        this.logTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        this.logTextBox.Size = new System.Drawing.Size(600, 362);
        this.logTextBox.TabIndex = 1;
        this.startStopButton.Location = new System.Drawing.Point(504, 387);
        this.startStopButton.Name = StringDecoder.DecodeString(-2132923933);
        this.startStopButton.Size = new System.Drawing.Size(104, 23);
        this.startStopButton.TabIndex = 0;
        this.startStopButton.Text = StringDecoder.DecodeString(-2132923907);
        this.startStopButton.UseVisualStyleBackColor = true;
        this.startStopButton.Click += new EventHandler(this.OnStartStopClick);
        this.logLabel.AutoSize = true;
        this.logLabel.Font = new System.Drawing.Font(StringDecoder.DecodeString(-2132924215), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
        this.logLabel.Location = new System.Drawing.Point(5, 3);
        this.logLabel.Name = StringDecoder.DecodeString(-2132923947);
        this.logLabel.Size = new System.Drawing.Size(65, 13);
        this.logLabel.TabIndex = 2;
        this.logLabel.Text = StringDecoder.DecodeString(-2132923994);
        this.mainTabControl.Controls.Add(this.consoleTabPage);
        this.mainTabControl.Controls.Add(this.configTabPage);
        this.mainTabControl.Controls.Add(this.adminsTabPage);
        this.mainTabControl.Controls.Add(this.bansTabPage);
        this.mainTabControl.Controls.Add(this.aboutTabPage);
        this.mainTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
        this.mainTabControl.Location = new System.Drawing.Point(0, 0);
        this.mainTabControl.Name = StringDecoder.DecodeString(-2132923983);
        this.mainTabControl.SelectedIndex = 0;
        this.mainTabControl.Size = new System.Drawing.Size(624, 442);
        this.mainTabControl.TabIndex = 4;
        this.adminsTabPage.Controls.Add(this.reloadDonatorsButton);
        this.adminsTabPage.Controls.Add(this.saveDonatorsButton);
        this.adminsTabPage.Controls.Add(this.clearDonatorsButton);
        this.adminsTabPage.Controls.Add(this.removeDonatorButton);
        this.adminsTabPage.Controls.Add(this.addAllDonatorsButton);
        this.adminsTabPage.Controls.Add(this.addDonatorButton);
        this.adminsTabPage.Controls.Add(this.donatorsListView);
        this.adminsTabPage.Controls.Add(this.adminsListView);
        this.adminsTabPage.Controls.Add(this.donatorsLabel);
        this.adminsTabPage.Controls.Add(this.adminsLabel);
        this.adminsTabPage.Location = new System.Drawing.Point(4, 22);
        this.adminsTabPage.Name = StringDecoder.DecodeString(-2132924028);
        this.adminsTabPage.Size = new System.Drawing.Size(616, 416);
        this.adminsTabPage.TabIndex = 6;
        this.adminsTabPage.Text = StringDecoder.DecodeString(-2132924021);
        this.adminsTabPage.UseVisualStyleBackColor = true;
        this.reloadDonatorsButton.Location = new System.Drawing.Point(290, 385);
        this.reloadDonatorsButton.Name = StringDecoder.DecodeString(-2132924004);
        this.reloadDonatorsButton.Size = new System.Drawing.Size(37, 23);
        this.reloadDonatorsButton.TabIndex = 9;
        this.reloadDonatorsButton.Text = StringDecoder.DecodeString(-2132924051);
        this.reloadDonatorsButton.UseVisualStyleBackColor = true;
        this.reloadDonatorsButton.Click += new EventHandler(this.OnReloadDonatorsClick);
        this.saveDonatorsButton.Location = new System.Drawing.Point(290, 356);
        this.saveDonatorsButton.Name = StringDecoder.DecodeString(-2132924047);
        this.saveDonatorsButton.Size = new System.Drawing.Size(37, 23);
        this.saveDonatorsButton.TabIndex = 8;
        this.saveDonatorsButton.Text = StringDecoder.DecodeString(-2132924089);
        this.saveDonatorsButton.UseVisualStyleBackColor = true;
        this.saveDonatorsButton.Click += new EventHandler(this.OnSaveDonatorsClick);
        this.clearDonatorsButton.Location = new System.Drawing.Point(290, 106);
        this.clearDonatorsButton.Name = StringDecoder.DecodeString(-2132924088);
        this.clearDonatorsButton.Size = new System.Drawing.Size(37, 23);
        this.clearDonatorsButton.TabIndex = 7;
        this.clearDonatorsButton.Text = StringDecoder.DecodeString(-2132924123);
        this.clearDonatorsButton.UseVisualStyleBackColor = true;
        this.clearDonatorsButton.Click += new EventHandler(this.OnClearDonatorsClick);
        this.removeDonatorButton.Location = new System.Drawing.Point(290, 48);
        this.removeDonatorButton.Name = StringDecoder.DecodeString(-2132924116);
        this.removeDonatorButton.Size = new System.Drawing.Size(37, 23);
        this.removeDonatorButton.TabIndex = 6;
        this.removeDonatorButton.Text = StringDecoder.DecodeString(-2132924100);
        this.removeDonatorButton.UseVisualStyleBackColor = true;
        this.removeDonatorButton.Click += new EventHandler(this.OnRemoveDonatorClick);
        this.addAllDonatorsButton.Location = new System.Drawing.Point(290, 77);
        this.addAllDonatorsButton.Name = StringDecoder.DecodeString(-2132924156);
        this.addAllDonatorsButton.Size = new System.Drawing.Size(37, 23);
        this.addAllDonatorsButton.TabIndex = 5;
        this.addAllDonatorsButton.Text = StringDecoder.DecodeString(-2132924140);
        this.addAllDonatorsButton.UseVisualStyleBackColor = true;
        this.addAllDonatorsButton.Click += new EventHandler(this.OnAddAllDonatorsClick);
        this.addDonatorButton.Location = new System.Drawing.Point(290, 19);
        this.addDonatorButton.Name = StringDecoder.DecodeString(-2132924129);
        this.addDonatorButton.Size = new System.Drawing.Size(37, 23);
        this.addDonatorButton.TabIndex = 4;
        this.addDonatorButton.Text = StringDecoder.DecodeString(-2132922654);
        this.addDonatorButton.UseVisualStyleBackColor = true;
        this.addDonatorButton.Click += new EventHandler(this.OnAddDonatorClick);
        this.donatorsListView.Location = new System.Drawing.Point(333, 19);
        this.donatorsListView.Name = StringDecoder.DecodeString(-2132922646);
        this.donatorsListView.Size = new System.Drawing.Size(275, 389);
        this.donatorsListView.TabIndex = 3;
        this.donatorsListView.UseCompatibleStateImageBehavior = false;
        this.donatorsListView.View = System.Windows.Forms.View.List;
        this.adminsListView.Location = new System.Drawing.Point(9, 19);
        this.adminsListView.Name = StringDecoder.DecodeString(-2132922632);
        this.adminsListView.Size = new System.Drawing.Size(275, 389);
        this.adminsListView.TabIndex = 2;
        this.adminsListView.UseCompatibleStateImageBehavior = false;
        this.adminsListView.View = System.Windows.Forms.View.List;
        this.donatorsLabel.AutoSize = true;
        this.donatorsLabel.Font = new System.Drawing.Font(StringDecoder.DecodeString(-2132924215), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
        this.donatorsLabel.Location = new System.Drawing.Point(330, 3);
        this.donatorsLabel.Name = StringDecoder.DecodeString(-2132922674);
        this.donatorsLabel.Size = new System.Drawing.Size(90, 13);
        this.donatorsLabel.TabIndex = 1;
        this.donatorsLabel.Text = StringDecoder.DecodeString(-2132922657);
        this.adminsLabel.AutoSize = true;
        this.adminsLabel.Font = new System.Drawing.Font(StringDecoder.DecodeString(-2132924215), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
        this.adminsLabel.Location = new System.Drawing.Point(6, 3);
        this.adminsLabel.Name = StringDecoder.DecodeString(-2132922709);
        this.adminsLabel.Size = new System.Drawing.Size(92, 13);
        this.adminsLabel.TabIndex = 0;
        this.adminsLabel.Text = StringDecoder.DecodeString(-2132922696);
        this.bansTabPage.Controls.Add(this.importListsButton);
        this.bansTabPage.Controls.Add(this.refreshNamesButton);
        this.bansTabPage.Controls.Add(this.reloadBansButton);
        this.bansTabPage.Controls.Add(this.saveBansButton);
        this.bansTabPage.Controls.Add(this.exportListsButton);
        this.bansTabPage.Controls.Add(this.downloadBansButton);
        this.bansTabPage.Controls.Add(this.toggleWhitelistButton);
        this.bansTabPage.Controls.Add(this.toggleBanButton);
        this.bansTabPage.Controls.Add(this.removeWhitelistButton);
        this.bansTabPage.Controls.Add(this.addWhitelistButton);
        this.bansTabPage.Controls.Add(this.removeBanButton);
        this.bansTabPage.Controls.Add(this.addBanButton);
        this.bansTabPage.Controls.Add(this.resolveIdLabel);
        this.bansTabPage.Controls.Add(this.resolveIdButton);
        this.bansTabPage.Controls.Add(this.resolveIdTextBox);
        this.bansTabPage.Controls.Add(this.whitelistPanel);
        this.bansTabPage.Controls.Add(this.bansPanel);
        this.bansTabPage.Location = new System.Drawing.Point(4, 22);
        this.bansTabPage.Name = StringDecoder.DecodeString(-2132922729);
        this.bansTabPage.Size = new System.Drawing.Size(616, 416);
        this.bansTabPage.TabIndex = 4;
        this.bansTabPage.Text = StringDecoder.DecodeString(-2132922772);
        this.bansTabPage.UseVisualStyleBackColor = true;
        this.importListsButton.Location = new System.Drawing.Point(473, 385);
        this.importListsButton.Name = StringDecoder.DecodeString(-2132922757);
        this.importListsButton.Size = new System.Drawing.Size(135, 23);
        this.importListsButton.TabIndex = 21;
        this.importListsButton.Text = StringDecoder.DecodeString(-2132922793);
        this.importListsButton.UseVisualStyleBackColor = true;
        this.importListsButton.Click += new EventHandler(this.OnImportListsClick);
        this.refreshNamesButton.Location = new System.Drawing.Point(168, 358);
        this.refreshNamesButton.Name = StringDecoder.DecodeString(-2132922837);
        this.refreshNamesButton.Size = new System.Drawing.Size(137, 23);
        this.refreshNamesButton.TabIndex = 20;
        this.refreshNamesButton.Text = StringDecoder.DecodeString(-2132922877);
        this.refreshNamesButton.UseVisualStyleBackColor = true;
        this.refreshNamesButton.Click += new EventHandler(this.OnRefreshNamesClick);
        this.reloadBansButton.Location = new System.Drawing.Point(6, 358);
        this.reloadBansButton.Name = StringDecoder.DecodeString(-2132922854);
        this.reloadBansButton.Size = new System.Drawing.Size(75, 23);
        this.reloadBansButton.TabIndex = 19;
        this.reloadBansButton.Text = StringDecoder.DecodeString(-2132924051);
        this.reloadBansButton.UseVisualStyleBackColor = true;
        this.reloadBansButton.Click += new EventHandler(this.OnReloadBansClick);
        this.saveBansButton.Location = new System.Drawing.Point(87, 358);
        this.saveBansButton.Name = StringDecoder.DecodeString(-2132922377);
        this.saveBansButton.Size = new System.Drawing.Size(75, 23);
        this.saveBansButton.TabIndex = 18;
        this.saveBansButton.Text = StringDecoder.DecodeString(-2132924089);
        this.saveBansButton.UseVisualStyleBackColor = true;
        this.saveBansButton.Click += new EventHandler(this.OnSaveBansClick);
        this.exportListsButton.Location = new System.Drawing.Point(473, 358);
        this.exportListsButton.Name = StringDecoder.DecodeString(-2132922431);
        this.exportListsButton.Size = new System.Drawing.Size(135, 23);
        this.exportListsButton.TabIndex = 17;
        this.exportListsButton.Text = StringDecoder.DecodeString(-2132922403);
        this.exportListsButton.UseVisualStyleBackColor = true;
        this.exportListsButton.Click += new EventHandler(this.OnExportListsClick);
        this.downloadBansButton.Location = new System.Drawing.Point(311, 358);
        this.downloadBansButton.Name = StringDecoder.DecodeString(-2132922441);
        this.downloadBansButton.Size = new System.Drawing.Size(156, 23);
        this.downloadBansButton.TabIndex = 16;
        this.downloadBansButton.Text = StringDecoder.DecodeString(-2132922493);
        this.downloadBansButton.UseVisualStyleBackColor = true;
        this.downloadBansButton.Click += new EventHandler(this.OnDownloadBansClick);
        this.toggleWhitelistButton.Location = new System.Drawing.Point(473, 329);
        this.toggleWhitelistButton.Name = StringDecoder.DecodeString(-2132922515);
        this.toggleWhitelistButton.Size = new System.Drawing.Size(135, 23);
        this.toggleWhitelistButton.TabIndex = 15;
        this.toggleWhitelistButton.Text = StringDecoder.DecodeString(-2132922504);
        this.toggleWhitelistButton.UseVisualStyleBackColor = true;
        this.toggleWhitelistButton.Click += new EventHandler(this.OnToggleWhitelistClick);
        this.toggleBanButton.Location = new System.Drawing.Point(168, 329);
        this.toggleBanButton.Name = StringDecoder.DecodeString(-2132922532);
        this.toggleBanButton.Size = new System.Drawing.Size(137, 23);
        this.toggleBanButton.TabIndex = 14;
        this.toggleBanButton.Text = StringDecoder.DecodeString(-2132922571);
        this.toggleBanButton.UseVisualStyleBackColor = true;
        this.toggleBanButton.Click += new EventHandler(this.OnToggleBanClick);
        this.removeWhitelistButton.Location = new System.Drawing.Point(392, 329);
        this.removeWhitelistButton.Name = StringDecoder.DecodeString(-2132922613);
        this.removeWhitelistButton.Size = new System.Drawing.Size(75, 23);
        this.removeWhitelistButton.TabIndex = 13;
        this.removeWhitelistButton.Text = StringDecoder.DecodeString(-2132922598);
        this.removeWhitelistButton.UseVisualStyleBackColor = true;
        this.removeWhitelistButton.Click += new EventHandler(this.OnRemoveWhitelistClick);
        this.addWhitelistButton.Location = new System.Drawing.Point(311, 329);
        this.addWhitelistButton.Name = StringDecoder.DecodeString(-2132923157);
        this.addWhitelistButton.Size = new System.Drawing.Size(75, 23);
        this.addWhitelistButton.TabIndex = 12;
        this.addWhitelistButton.Text = StringDecoder.DecodeString(-2132923144);
        this.addWhitelistButton.UseVisualStyleBackColor = true;
        this.addWhitelistButton.Click += new EventHandler(this.OnAddWhitelistClick);
        this.removeBanButton.Location = new System.Drawing.Point(87, 329);
        this.removeBanButton.Name = StringDecoder.DecodeString(-2132923185);
        this.removeBanButton.Size = new System.Drawing.Size(75, 23);
        this.removeBanButton.TabIndex = 11;
        this.removeBanButton.Text = StringDecoder.DecodeString(-2132923176);
        this.removeBanButton.UseVisualStyleBackColor = true;
        this.removeBanButton.Click += new EventHandler(this.OnRemoveBanClick);
        this.addBanButton.Location = new System.Drawing.Point(6, 329);
        this.addBanButton.Name = StringDecoder.DecodeString(-2132923221);
        this.addBanButton.Size = new System.Drawing.Size(75, 23);
        this.addBanButton.TabIndex = 10;
        this.addBanButton.Text = StringDecoder.DecodeString(-2132923206);
        this.addBanButton.UseVisualStyleBackColor = true;
        this.addBanButton.Click += new EventHandler(this.OnAddBanClick);
        this.resolveIdLabel.AutoSize = true;
        this.resolveIdLabel.Location = new System.Drawing.Point(6, 390);
        this.resolveIdLabel.Name = StringDecoder.DecodeString(-2132923253);
        this.resolveIdLabel.Size = new System.Drawing.Size(88, 13);
        this.resolveIdLabel.TabIndex = 9;
        this.resolveIdLabel.Text = StringDecoder.DecodeString(-2132923237);
        this.resolveIdButton.Location = new System.Drawing.Point(392, 385);
        this.resolveIdButton.Name = StringDecoder.DecodeString(-2132923279);
        this.resolveIdButton.Size = new System.Drawing.Size(75, 23);
        this.resolveIdButton.TabIndex = 8;
        this.resolveIdButton.Text = StringDecoder.DecodeString(-2132923327);
        this.resolveIdButton.UseVisualStyleBackColor = true;
        this.resolveIdButton.Click += new EventHandler(this.OnResolveIdClick);
        this.resolveIdTextBox.Location = new System.Drawing.Point(100, 387);
        this.resolveIdTextBox.Name = StringDecoder.DecodeString(-2132923308);
        this.resolveIdTextBox.Size = new System.Drawing.Size(286, 20);
        this.resolveIdTextBox.TabIndex = 7;
        this.whitelistPanel.Controls.Add(this.whitelistListView);
        this.whitelistPanel.Controls.Add(this.whitelistLabel);
        this.whitelistPanel.Location = new System.Drawing.Point(311, 0);
        this.whitelistPanel.Name = StringDecoder.DecodeString(-2132923356);
        this.whitelistPanel.Size = new System.Drawing.Size(299, 323);
        this.whitelistPanel.TabIndex = 6;
        this.whitelistListView.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.whitelistListView.Columns.AddRange(new ColumnHeader[]
        {
            this.whitelistEnabledColumn,
            this.whitelistAddressColumn
        });
        this.whitelistListView.FullRowSelect = true;
        this.whitelistListView.GridLines = true;
        this.whitelistListView.Location = new System.Drawing.Point(0, 16);
        this.whitelistListView.Name = StringDecoder.DecodeString(-2132923338);
        this.whitelistListView.Size = new System.Drawing.Size(299, 307);
        this.whitelistListView.TabIndex = 4;
        this.whitelistListView.UseCompatibleStateImageBehavior = false;
        this.whitelistListView.View = System.Windows.Forms.View.Details;
        this.whitelistEnabledColumn.Text = StringDecoder.DecodeString(-2132923391);
        this.whitelistEnabledColumn.Width = 59;
        this.whitelistAddressColumn.Text = StringDecoder.DecodeString(-2132923369);
        this.whitelistAddressColumn.Width = 66;
        this.whitelistLabel.AutoSize = true;
        this.whitelistLabel.Font = new System.Drawing.Font(StringDecoder.DecodeString(-2132924215), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
        this.whitelistLabel.Location = new System.Drawing.Point(-3, 0);
        this.whitelistLabel.Name = StringDecoder.DecodeString(-2132923362);
        this.whitelistLabel.Size = new System.Drawing.Size(72, 13);
        this.whitelistLabel.TabIndex = 3;
        this.whitelistLabel.Text = StringDecoder.DecodeString(-2132922904);
        this.bansPanel.Controls.Add(this.bansListView);
        this.bansPanel.Controls.Add(this.bansLabel);
        this.bansPanel.Location = new System.Drawing.Point(6, 0);
        this.bansPanel.Name = StringDecoder.DecodeString(-2132922885);
        this.bansPanel.Size = new System.Drawing.Size(299, 323);
        this.bansPanel.TabIndex = 5;
        this.bansListView.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.bansListView.Columns.AddRange(new ColumnHeader[]
        {
            this.bansEnabledColumn,
            this.bansKeyColumn,
            this.bansNameColumn
        });
        this.bansListView.FullRowSelect = true;
        this.bansListView.GridLines = true;
        this.bansListView.Location = new System.Drawing.Point(0, 16);
        this.bansListView.Name = StringDecoder.DecodeString(-2132922921);
        this.bansListView.Size = new System.Drawing.Size(299, 307);
        this.bansListView.TabIndex = 1;
        this.bansListView.UseCompatibleStateImageBehavior = false;
        this.bansListView.View = System.Windows.Forms.View.Details;
        this.bansEnabledColumn.Text = StringDecoder.DecodeString(-2132923391);
        this.bansEnabledColumn.Width = 57;
        this.bansKeyColumn.Text = StringDecoder.DecodeString(-2132922976);
        this.bansNameColumn.Text = StringDecoder.DecodeString(-2132922959);
        this.bansNameColumn.Width = 98;
        this.bansLabel.AutoSize = true;
        this.bansLabel.Font = new System.Drawing.Font(StringDecoder.DecodeString(-2132924215), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
        this.bansLabel.Location = new System.Drawing.Point(-3, 0);
        this.bansLabel.Name = StringDecoder.DecodeString(-2132922996);
        this.bansLabel.Size = new System.Drawing.Size(86, 13);
        this.bansLabel.TabIndex = 2;
        this.bansLabel.Text = StringDecoder.DecodeString(-2132922984);
        base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
        base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        base.ClientSize = new System.Drawing.Size(624, 442);
        base.Controls.Add(this.mainTabControl);
        base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        base.Icon = ((Icon)componentResourceManager.GetObject(StringDecoder.DecodeString(-2132923019)));
        base.MaximizeBox = false;
        base.Name = StringDecoder.DecodeString(-2132923068);
        base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = StringDecoder.DecodeString(-2132924239);
        this.aboutTabPage.ResumeLayout(false);
        this.aboutTabPage.PerformLayout();
        this.configTabPage.ResumeLayout(false);
        this.consoleTabPage.ResumeLayout(false);
        this.consoleTabPage.PerformLayout();
        this.mainTabControl.ResumeLayout(false);
        this.adminsTabPage.ResumeLayout(false);
        this.adminsTabPage.PerformLayout();
        this.bansTabPage.ResumeLayout(false);
        this.bansTabPage.PerformLayout();
        this.whitelistPanel.ResumeLayout(false);
        this.whitelistPanel.PerformLayout();
        this.bansPanel.ResumeLayout(false);
        this.bansPanel.PerformLayout();
        base.ResumeLayout(false);
    }

    /// <summary>
    /// Reloads the same settings object in place, then Refresh makes the grid reread its property
    /// values; the grid's SelectedObject is not replaced.
    /// </summary>
    private void OnReloadSettingsClick(object obj, EventArgs eventArgs)
    {
        this.storage.GetSettings().Reload();
        this.settingsPropertyGrid.Refresh();
    }

    /// <summary>
    /// Writes the settings as currently edited in the grid; nothing else is saved by this button.
    /// </summary>
    private void OnSaveSettingsClick(object obj, EventArgs eventArgs)
    {
        this.storage.GetSettings().Save();
    }

    /// <summary>
    /// Runs after the window has closed. A failure while killing the tracked process is swallowed
    /// so the sweep below still runs.
    /// </summary>
    private void OnMainFormClosed(object obj, EventArgs eventArgs)
    {
        try
        {
            if (this.serverProcess != null)
            {
                // The exit would come after the window is gone.
                this.serverProcess.Exited -= new EventHandler(this.OnServerExited);
                this.serverProcess.Kill();
            }
        }
        catch
        {
        }
        // Kills every other running process whose name equals the fixed name, whether or not this
        // window started it; exceptions here are not caught.
        foreach (Process current in System.Diagnostics.Process.GetProcesses())
        {
            if (!current.HasExited && current.ProcessName.Equals(StringDecoder.DecodeString(-2132925751)))
            {
                current.Kill();
            }
        }
    }

    /// <summary>
    /// ResolveSteamId returns either a result or a string beginning with a fixed error prefix,
    /// which is how failure is detected here.
    /// </summary>
    private void OnResolveIdClick(object obj, EventArgs eventArgs)
    {
        string resolved = SteamIdResolver.ResolveSteamId(this.resolveIdTextBox.Text);
        if (resolved.StartsWith(StringDecoder.DecodeString(-2132925741)))
        {
            // The error message shows the resolver text with the error prefix removed, and the
            // clipboard is left unchanged.
            System.Windows.Forms.MessageBox.Show(StringDecoder.DecodeString(-2132925791) + resolved.Replace(StringDecoder.DecodeString(-2132925741), string.Empty), StringDecoder.DecodeString(-2132925823), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            return;
        }
        // On success the result is copied, and the confirmation reads the clipboard back rather
        // than the local string.
        System.Windows.Forms.Clipboard.SetText(resolved);
        System.Windows.Forms.MessageBox.Show(StringDecoder.DecodeString(-2132925803) + System.Windows.Forms.Clipboard.GetText(), StringDecoder.DecodeString(-2132925875), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
    }

    private void OnStartStopClick(object obj, EventArgs eventArgs)
    {
        try
        {
            // StartServer runs before the flag is set, so if it throws, serverRunning stays false,
            // the button text is unchanged and the catch below shows the exception.
            if (!this.serverRunning)
            {
                this.StartServer();
                this.serverRunning = true;
                this.startStopButton.Text = StringDecoder.DecodeString(-2132925860);
            }
            else
            {
                // Kill is followed by a sweep for processes with the fixed name, the same one used
                // on close, and only then are the flag and button text reset.
                this.serverProcess.Kill();
                // Its exit, raised later, must not reset a server started after it.
                this.serverProcess.Exited -= new EventHandler(this.OnServerExited);
                this.serverProcess = null;
                foreach (Process current in System.Diagnostics.Process.GetProcesses())
                {
                    if (!current.HasExited && current.ProcessName.Equals(StringDecoder.DecodeString(-2132925751)))
                    {
                        current.Kill();
                    }
                }
                this.serverRunning = false;
                this.startStopButton.Text = StringDecoder.DecodeString(-2132923907);
            }
        }
        catch (Exception ex)
        {
            // Any exception from starting or stopping, including a bool.Parse failure in
            // StartServer, ends up in this error box; the state fields are left as they were when
            // it was thrown.
            System.Windows.Forms.MessageBox.Show(StringDecoder.DecodeString(-2132925899) + ex.ToString(), StringDecoder.DecodeString(-2132925443), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
        }
    }

    /// <summary>
    /// Builds one argument string from all settings items in index order, then chooses between two
    /// executables in the server directory.
    /// </summary>
    private void StartServer()
    {
        string arguments = string.Empty;
        bool consoleServer = false;
        for (int i = 0; i < this.storage.GetSettings().Count; i++)
        {
            PropertyItem item = this.storage.GetSettings().GetItem(i);
            // A value containing a fixed marker is wrapped on both sides in the same fixed quote
            // string; other values are used as their ToString text.
            string value = (!item.GetValue().ToString().Contains(StringDecoder.DecodeString(-2132925532))) ? item.GetValue().ToString() : (StringDecoder.DecodeString(-2132925524) + item.GetValue().ToString() + StringDecoder.DecodeString(-2132925524));
            // Each item adds a fixed separator, its display name, a second fixed separator and the
            // value, so the item order in settings is the argument order.
            arguments = arguments + StringDecoder.DecodeString(-2132925516) + item.GetDisplayName() + StringDecoder.DecodeString(-2132923793) + value;
            // The item with this fixed display name selects the console executable; bool.Parse
            // throws on anything but "True" or "False", ignoring case and surrounding white space,
            // and the loop keeps the last match.
            if (item.GetDisplayName().Equals(StringDecoder.DecodeString(-2132918572)))
            {
                consoleServer = bool.Parse(value);
            }
        }
        string fileName;
        // The non-console branch logs a fixed line and prefixes the arguments; the console branch
        // wraps them in a fixed prefix and suffix.
        if (!consoleServer)
        {
            this.AppendLog(StringDecoder.DecodeString(-2132925508));
            fileName = StringDecoder.DecodeString(-2132925622);
            arguments = StringDecoder.DecodeString(-2132925608) + arguments;
        }
        else
        {
            fileName = StringDecoder.DecodeString(-2132925646);
            arguments = StringDecoder.DecodeString(-2132925696) + arguments + StringDecoder.DecodeString(-2132925670);
        }
        System.Diagnostics.ProcessStartInfo processStartInfo = new System.Diagnostics.ProcessStartInfo();
        // The executable path is the server directory string joined directly to the file name, and
        // the process runs with that directory as its working directory.
        processStartInfo.FileName = this.storage.GetServerDirectory() + fileName;
        processStartInfo.WorkingDirectory = this.storage.GetServerDirectory();
        processStartInfo.Arguments = arguments;
        // Redirecting standard output requires UseShellExecute to be false; CreateNoWindow hides
        // the console that would otherwise open.
        processStartInfo.UseShellExecute = false;
        processStartInfo.RedirectStandardOutput = true;
        processStartInfo.CreateNoWindow = true;
        processStartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Minimized;
        this.serverProcess = new System.Diagnostics.Process();
        this.serverProcess.StartInfo = processStartInfo;
        // Output lines and the exit are raised on the window's thread, as its controls need.
        this.serverProcess.SynchronizingObject = this;
        // Handlers are attached before Start so no output line or exit raised after start is
        // missed by an unattached handler.
        this.serverProcess.OutputDataReceived += new DataReceivedEventHandler(this.OnServerOutput);
        this.serverProcess.Exited += new EventHandler(this.OnServerExited);
        this.serverProcess.Start();
        // BeginOutputReadLine is only valid after Start, and it starts the asynchronous line reads
        // that raise OutputDataReceived.
        this.serverProcess.BeginOutputReadLine();
        // Exited is raised only once EnableRaisingEvents is true.
        this.serverProcess.EnableRaisingEvents = true;
    }

    /// <summary>
    /// Raised on the window's thread for the tracked process; it resets the same state as the stop
    /// branch so the next click starts again.
    /// </summary>
    private void OnServerExited(object sender, EventArgs e)
    {
        this.serverProcess = null;
        this.serverRunning = false;
        this.startStopButton.Text = StringDecoder.DecodeString(-2132923907);
    }

    /// <summary>
    /// Each line of standard output is appended to the log; when the stream closes the event
    /// carries null Data, which appends only the line suffix.
    /// </summary>
    private void OnServerOutput(object sender, DataReceivedEventArgs e)
    {
        this.AppendLog(e.Data);
    }

    /// <summary>
    /// Rewrites the whole Text with the new line and a fixed suffix, then moves the caret to the
    /// end and scrolls so the newest line is visible.
    /// </summary>
    private void AppendLog(string text)
    {
        this.logTextBox.Text += text + StringDecoder.DecodeString(-2132923756);
        this.logTextBox.SelectionStart = this.logTextBox.Text.Length;
        this.logTextBox.ScrollToCaret();
        // Refresh repaints at once, so lines appear even while the window is busy between
        // messages.
        this.logTextBox.Refresh();
    }

    private void OnSaveLogClick(object obj, EventArgs eventArgs)
    {
        SaveFileDialog saveFileDialog = new SaveFileDialog();
        System.Windows.Forms.DialogResult dialogResult = saveFileDialog.ShowDialog();
        // Nothing is written if the dialog is cancelled or returns an empty file name.
        if (dialogResult == System.Windows.Forms.DialogResult.OK && !saveFileDialog.FileName.Equals(string.Empty))
        {
            // An existing file at the chosen path is deleted before the log text is written to a
            // new one.
            if (File.Exists(saveFileDialog.FileName))
            {
                File.Delete(saveFileDialog.FileName);
            }
            using (TextWriter textWriter = File.CreateText(saveFileDialog.FileName))
            {
                textWriter.Write(this.logTextBox.Text);
                textWriter.Flush();
                textWriter.Close();
            }
        }
    }

    /// <summary>
    /// Copies the text of each selected admin into the donator list; a name already listed is added
    /// again, since no existing row is checked.
    /// </summary>
    private void OnAddDonatorClick(object obj, EventArgs eventArgs)
    {
        if (this.adminsListView.SelectedItems.Count == 0)
        {
            return;
        }
        foreach (ListViewItem listViewItem in this.adminsListView.SelectedItems)
        {
            this.donatorsListView.Items.Add(listViewItem.Text);
        }
    }

    /// <summary>
    /// Removes SelectedItems[0] until none remain, because each removal shrinks the selection and
    /// changes the indexes a forward loop would rely on.
    /// </summary>
    private void OnRemoveDonatorClick(object obj, EventArgs eventArgs)
    {
        while (this.donatorsListView.SelectedItems.Count > 0)
        {
            this.donatorsListView.Items.Remove(this.donatorsListView.SelectedItems[0]);
        }
    }

    /// <summary>
    /// Appends every admin name to the donator list, whatever the donator list already holds.
    /// </summary>
    private void OnAddAllDonatorsClick(object obj, EventArgs eventArgs)
    {
        if (this.adminsListView.Items.Count == 0)
        {
            return;
        }
        foreach (ListViewItem listViewItem in this.adminsListView.Items)
        {
            this.donatorsListView.Items.Add(listViewItem.Text);
        }
    }

    /// <summary>
    /// The early return makes clearing an empty list a no-op.
    /// </summary>
    private void OnClearDonatorsClick(object obj, EventArgs eventArgs)
    {
        if (this.donatorsListView.Items.Count == 0)
        {
            return;
        }
        this.donatorsListView.Items.Clear();
    }

    /// <summary>
    /// Reloads the access list from storage and rebuilds both lists, discarding any unsaved donator
    /// edits; ListView.Clear also removes columns, which these List-view lists do not use.
    /// </summary>
    private void OnReloadDonatorsClick(object obj, EventArgs eventArgs)
    {
        this.storage.GetAccessList().Reload();
        this.adminsListView.Clear();
        this.donatorsListView.Clear();
        foreach (string admin in this.storage.GetAccessList().GetAdmins())
        {
            this.adminsListView.Items.Add(admin);
        }
        foreach (string donator in this.storage.GetAccessList().GetDonators())
        {
            this.donatorsListView.Items.Add(donator);
        }
    }

    /// <summary>
    /// Reloads the access-list document first, then replaces only the entries of one fixed section,
    /// leaving the other sections as read from disk.
    /// </summary>
    private void OnSaveDonatorsClick(object obj, EventArgs eventArgs)
    {
        this.storage.GetAccessList().Reload();
        IniDocument document = this.storage.GetAccessList().GetDocument();
        List<KeyValuePair<string, string>> entries = document.GetSections()[StringDecoder.DecodeString(-2132926214)].GetEntries();
        // Every donator row becomes one entry under the same fixed key, so the section holds
        // exactly the donator list in its shown order.
        entries.Clear();
        for (int i = 0; i < this.donatorsListView.Items.Count; i++)
        {
            entries.Add(new KeyValuePair<string, string>(StringDecoder.DecodeString(-2132926301), this.donatorsListView.Items[i].Text));
        }
        document.Save();
    }

    /// <summary>
    /// Asks for an ID, resolves it, and adds an enabled ban row keyed by a prefixed, padded form of
    /// the resolved number, named by a profile lookup.
    /// </summary>
    private void OnAddBanClick(object obj, EventArgs eventArgs)
    {
        string text = string.Empty;
        System.Windows.Forms.DialogResult dialogResult = InputDialog.ShowInputDialog(StringDecoder.DecodeString(-2132923206), StringDecoder.DecodeString(-2132926274), ref text);
        if (dialogResult == System.Windows.Forms.DialogResult.OK)
        {
            string defaultName = StringDecoder.DecodeString(-2132920389);
            text = SteamIdResolver.ResolveSteamId(text);
            // A resolver result with the error prefix stops the add with an error box; the second
            // test compares a fixed default name with the empty string.
            if (text.StartsWith(StringDecoder.DecodeString(-2132925741)) || defaultName.Equals(string.Empty))
            {
                System.Windows.Forms.MessageBox.Show(StringDecoder.DecodeString(-2132925791) + text.Replace(StringDecoder.DecodeString(-2132925741), string.Empty), StringDecoder.DecodeString(-2132925823), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return;
            }
            // A result with this other fixed prefix is passed through the resolver a second time
            // before it is parsed as a number.
            if (text.StartsWith(StringDecoder.DecodeString(-2132926383)))
            {
                text = SteamIdResolver.ResolveSteamId(text);
            }
            // long.Parse throws on non-numeric text, and nothing in this handler catches it.
            long communityId = long.Parse(text);
            // OnRefreshNamesClick later strips the fixed prefix from this key and parses the
            // remainder as a hexadecimal number, so the format here must yield hex digits.
            string key = communityId.ToString(StringDecoder.DecodeString(-2132926425));
            // The pad string is prepended until the key is at least 16 characters long, so shorter
            // formatted IDs line up with longer ones.
            while (key.Length < 16)
            {
                key = StringDecoder.DecodeString(-2132926417) + key;
            }
            key = StringDecoder.DecodeString(-2132926409) + key;
            ListViewItem listViewItem = new ListViewItem("True");
            listViewItem.SubItems.Add(key);
            // The name column is filled by a profile lookup on the decimal ID.
            listViewItem.SubItems.Add(SteamIdResolver.FetchProfileValue(communityId.ToString()));
            bool duplicate = false;
            // Duplicates are found by exact comparison of the key column (sub-item 1) with the new
            // key; a duplicate only shows an information box.
            for (int i = 0; i < this.bansListView.Items.Count; i++)
            {
                if (this.bansListView.Items[i].SubItems[1].Text.Equals(key))
                {
                    duplicate = true;
                    break;
                }
            }
            if (!duplicate)
            {
                this.bansListView.Items.Add(listViewItem);
                return;
            }
            System.Windows.Forms.MessageBox.Show(StringDecoder.DecodeString(-2132926402), StringDecoder.DecodeString(-2132926438), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
        }
    }

    /// <summary>
    /// The empty check is followed by the same remove-first-selected loop used for donators, for
    /// the same reason.
    /// </summary>
    private void OnRemoveBanClick(object obj, EventArgs eventArgs)
    {
        if (this.bansListView.SelectedItems.Count == 0)
        {
            return;
        }
        while (this.bansListView.SelectedItems.Count > 0)
        {
            this.bansListView.Items.Remove(this.bansListView.SelectedItems[0]);
        }
    }

    /// <summary>
    /// Flips each selected row's first column: exactly "True" becomes "False", and any other text
    /// becomes "True".
    /// </summary>
    private void OnToggleBanClick(object obj, EventArgs eventArgs)
    {
        if (this.bansListView.SelectedItems.Count == 0)
        {
            return;
        }
        for (int i = 0; i < this.bansListView.SelectedItems.Count; i++)
        {
            string text = this.bansListView.SelectedItems[i].Text;
            if (text.Equals("True"))
            {
                this.bansListView.SelectedItems[i].Text = "False";
            }
            else
            {
                this.bansListView.SelectedItems[i].Text = "True";
            }
        }
    }

    /// <summary>
    /// Adds an enabled whitelist row for the typed IP address, after parsing and a duplicate check.
    /// </summary>
    private void OnAddWhitelistClick(object obj, EventArgs eventArgs)
    {
        string text = string.Empty;
        System.Windows.Forms.DialogResult dialogResult = InputDialog.ShowInputDialog(StringDecoder.DecodeString(-2132923144), StringDecoder.DecodeString(-2132925967), ref text);
        if (dialogResult == System.Windows.Forms.DialogResult.OK)
        {
            IPAddress address;
            if (!IPAddress.TryParse(text, out address))
            {
                System.Windows.Forms.MessageBox.Show(StringDecoder.DecodeString(-2132925993), StringDecoder.DecodeString(-2132926029), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return;
            }
            ListViewItem listViewItem = new ListViewItem("True");
            listViewItem.SubItems.Add(address.ToString());
            bool duplicate = false;
            // Comparing normalized text means two spellings that parse to the same address count
            // as duplicates.
            for (int i = 0; i < this.whitelistListView.Items.Count; i++)
            {
                if (this.whitelistListView.Items[i].SubItems[1].Text.Equals(address.ToString()))
                {
                    duplicate = true;
                    break;
                }
            }
            if (!duplicate)
            {
                this.whitelistListView.Items.Add(listViewItem);
                return;
            }
            System.Windows.Forms.MessageBox.Show(StringDecoder.DecodeString(-2132926078), StringDecoder.DecodeString(-2132926438), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
        }
    }

    /// <summary>
    /// Removes all selected whitelist rows, taking the first selected row each time so the
    /// shrinking selection never skips one.
    /// </summary>
    private void OnRemoveWhitelistClick(object obj, EventArgs eventArgs)
    {
        if (this.whitelistListView.SelectedItems.Count == 0)
        {
            return;
        }
        while (this.whitelistListView.SelectedItems.Count > 0)
        {
            this.whitelistListView.Items.Remove(this.whitelistListView.SelectedItems[0]);
        }
    }

    /// <summary>
    /// Same toggle rule as for bans: exactly "True" becomes "False", and anything else becomes
    /// "True".
    /// </summary>
    private void OnToggleWhitelistClick(object obj, EventArgs eventArgs)
    {
        if (this.whitelistListView.SelectedItems.Count == 0)
        {
            return;
        }
        for (int i = 0; i < this.whitelistListView.SelectedItems.Count; i++)
        {
            string text = this.whitelistListView.SelectedItems[i].Text;
            if (text.Equals("True"))
            {
                this.whitelistListView.SelectedItems[i].Text = "False";
            }
            else
            {
                this.whitelistListView.SelectedItems[i].Text = "True";
            }
        }
    }

    /// <summary>
    /// Exports both lists to a chosen file only when the dialog returns OK.
    /// </summary>
    private void OnExportListsClick(object obj, EventArgs eventArgs)
    {
        SaveFileDialog saveFileDialog = new SaveFileDialog();
        System.Windows.Forms.DialogResult dialogResult = saveFileDialog.ShowDialog();
        if (dialogResult != System.Windows.Forms.DialogResult.OK)
        {
            return;
        }
        this.ExportLists(saveFileDialog.FileName);
    }

    /// <summary>
    /// Reloads the ban list and rebuilds both lists; Items.Clear keeps the Details columns, which
    /// Clear would remove.
    /// </summary>
    private void OnReloadBansClick(object obj, EventArgs eventArgs)
    {
        this.storage.GetBanList().Reload();
        this.bansListView.Items.Clear();
        this.whitelistListView.Items.Clear();
        // Bans and extra bans are merged into one list, each row holding enabled state, key and
        // name; the source of a row is not kept, so saving cannot tell them apart.
        foreach (ConfigLoader.ValueEntry ban in this.storage.GetBanList().GetBans())
        {
            // bool.ToString gives "True" or "False", the exact text the toggle handlers compare
            // against and the save code parses.
            ListViewItem listViewItem = new ListViewItem(ban.IsEnabled().ToString());
            listViewItem.SubItems.Add(ban.GetKey());
            listViewItem.SubItems.Add(ban.GetName());
            this.bansListView.Items.Add(listViewItem);
        }
        foreach (ConfigLoader.ValueEntry extraBan in this.storage.GetBanList().GetExtraBans())
        {
            ListViewItem listViewItem = new ListViewItem(extraBan.IsEnabled().ToString());
            listViewItem.SubItems.Add(extraBan.GetKey());
            listViewItem.SubItems.Add(extraBan.GetName());
            this.bansListView.Items.Add(listViewItem);
        }
        // Whitelist and extra whitelist entries are merged the same way, with enabled state and
        // address only.
        foreach (ConfigLoader.FlagEntry entry in this.storage.GetBanList().GetWhitelist())
        {
            ListViewItem listViewItem = new ListViewItem(entry.IsEnabled().ToString());
            listViewItem.SubItems.Add(entry.GetAddress());
            this.whitelistListView.Items.Add(listViewItem);
        }
        foreach (ConfigLoader.FlagEntry extraEntry in this.storage.GetBanList().GetExtraWhitelist())
        {
            this.whitelistListView.Items.Add(new ListViewItem(extraEntry.IsEnabled().ToString())
            {
                SubItems =
                {
                    extraEntry.GetAddress()
                }
            });
        }
    }

    /// <summary>
    /// After a Yes confirmation, every ban row's name column is replaced by a fresh profile lookup.
    /// </summary>
    private void OnRefreshNamesClick(object obj, EventArgs eventArgs)
    {
        if (this.bansListView.Items.Count == 0)
        {
            return;
        }
        System.Windows.Forms.DialogResult dialogResult = System.Windows.Forms.MessageBox.Show(StringDecoder.DecodeString(-2132926100), StringDecoder.DecodeString(-2132922877), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation);
        if (dialogResult == System.Windows.Forms.DialogResult.Yes)
        {
            foreach (ListViewItem listViewItem in this.bansListView.Items)
            {
                // Reverses the key built in OnAddBanClick: the fixed prefix is removed, the
                // remaining hex is parsed to a long, and its decimal text is looked up. A key that
                // is not valid hex throws a FormatException that is not caught here.
                listViewItem.SubItems[2].Text = SteamIdResolver.FetchProfileValue(long.Parse(listViewItem.SubItems[1].Text.Replace(StringDecoder.DecodeString(-2132926409), string.Empty), System.Globalization.NumberStyles.HexNumber).ToString());
            }
        }
    }

    /// <summary>
    /// Reloads the ban-list document, deletes its ban and whitelist entries from one fixed section,
    /// and appends the current rows, keeping all other entries in that section.
    /// </summary>
    private void OnSaveBansClick(object obj, EventArgs eventArgs)
    {
        this.storage.GetBanList().Reload();
        IniDocument document = this.storage.GetBanList().GetDocument();
        List<KeyValuePair<string, string>> entries = document.GetSections()[StringDecoder.DecodeString(-2132920362)].GetEntries();
        int i = 0;
        // The index advances only when nothing was removed, so two matching entries in a row are
        // both deleted and none is skipped.
        while (i < entries.Count)
        {
            string key = entries[i].Key;
            // Entries starting with any of the four fixed prefixes are treated as list entries:
            // enabled ban, disabled ban, enabled whitelist and disabled whitelist.
            if (key.StartsWith(StringDecoder.DecodeString(-2132920405)) || key.StartsWith(StringDecoder.DecodeString(-2132920439)) || key.StartsWith(StringDecoder.DecodeString(-2132920424)) || key.StartsWith(StringDecoder.DecodeString(-2132920449)))
            {
                entries.RemoveAt(i);
            }
            else
            {
                i++;
            }
        }
        for (int j = 0; j < this.bansListView.Items.Count; j++)
        {
            // bool.Parse on the first column picks the enabled or disabled ban key; the value
            // written is the key column, while the name column is not saved.
            string key = (!bool.Parse(this.bansListView.Items[j].Text)) ? StringDecoder.DecodeString(-2132920439) : StringDecoder.DecodeString(-2132920405);
            entries.Add(new KeyValuePair<string, string>(key, this.bansListView.Items[j].SubItems[1].Text));
        }
        for (int j = 0; j < this.whitelistListView.Items.Count; j++)
        {
            string key = (!bool.Parse(this.whitelistListView.Items[j].Text)) ? StringDecoder.DecodeString(-2132920449) : StringDecoder.DecodeString(-2132920424);
            // Whitelist values get one more fixed prefix before the address, which this code
            // writes but the reload path reads through the ban-list object.
            entries.Add(new KeyValuePair<string, string>(key, StringDecoder.DecodeString(-2132920469) + this.whitelistListView.Items[j].SubItems[1].Text));
        }
        document.Save();
    }

    /// <summary>
    /// Merges entries from a chosen IniDocument file into the shown lists only when the dialog
    /// returns OK.
    /// </summary>
    private void OnImportListsClick(object obj, EventArgs eventArgs)
    {
        System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
        System.Windows.Forms.DialogResult dialogResult = openFileDialog.ShowDialog();
        if (dialogResult != System.Windows.Forms.DialogResult.OK)
        {
            return;
        }
        this.ImportLists(openFileDialog.FileName);
    }

    /// <summary>
    /// An entry is enabled only when its key equals the enabled key, and any other key imports as
    /// disabled. The marker string is removed from each value, and imported bans get a fixed name
    /// column. Rows whose key or address is already shown are skipped without a message.
    /// </summary>
    private void ImportLists(string path)
    {
        IniDocument document = new IniDocument(path);
        IniDocument.IniSection section = document.GetSections()[StringDecoder.DecodeString(-2132924709)];
        // The duplicate test also covers rows added earlier in this loop, so a key repeated inside
        // the file is imported once, with the first entry's enabled state.
        for (int i = 0; i < section.GetEntries().Count; i++)
        {
            KeyValuePair<string, string> entry = section.GetEntries()[i];
            string enabled = entry.Key.Equals(StringDecoder.DecodeString(-2132924766)).ToString();
            string key = entry.Value.Replace(StringDecoder.DecodeString(-2132924751), string.Empty);
            ListViewItem listViewItem = new ListViewItem(enabled);
            listViewItem.SubItems.Add(key);
            listViewItem.SubItems.Add(StringDecoder.DecodeString(-2132920389));
            bool duplicate = false;
            for (int j = 0; j < this.bansListView.Items.Count; j++)
            {
                if (this.bansListView.Items[j].SubItems[1].Text.Equals(key))
                {
                    duplicate = true;
                    break;
                }
            }
            if (!duplicate)
            {
                this.bansListView.Items.Add(listViewItem);
            }
        }
        // The whitelist is read from the section whose name is the same fixed string as the
        // whitelist address column header.
        IniDocument.IniSection whitelistSection = document.GetSections()[StringDecoder.DecodeString(-2132923369)];
        for (int k = 0; k < whitelistSection.GetEntries().Count; k++)
        {
            string enabled = whitelistSection.GetEntries()[k].Key.Equals(StringDecoder.DecodeString(-2132924766)).ToString();
            string address = whitelistSection.GetEntries()[k].Value.Replace(StringDecoder.DecodeString(-2132924751), string.Empty);
            ListViewItem listViewItem = new ListViewItem(enabled);
            listViewItem.SubItems.Add(address);
            bool duplicate = false;
            for (int l = 0; l < this.whitelistListView.Items.Count; l++)
            {
                if (this.whitelistListView.Items[l].SubItems[1].Text.Equals(address))
                {
                    duplicate = true;
                    break;
                }
            }
            if (!duplicate)
            {
                this.whitelistListView.Items.Add(listViewItem);
            }
        }
    }

    /// <summary>
    /// Writes the lists into two sections of an IniDocument at the path, using the same section
    /// names and enabled key that ImportLists reads, so enabled state survives a round trip while
    /// ban names are not written.
    /// </summary>
    private void ExportLists(string path)
    {
        IniDocument document = new IniDocument(path);
        IniDocument.IniSection section = new IniDocument.IniSection(StringDecoder.DecodeString(-2132924709));
        for (int i = 0; i < this.bansListView.Items.Count; i++)
        {
            // A row whose first column parses as true gets the enabled key, and every other row
            // gets the disabled key.
            string key = (!bool.Parse(this.bansListView.Items[i].Text)) ? StringDecoder.DecodeString(-2132924743) : StringDecoder.DecodeString(-2132924766);
            section.GetEntries().Add(new KeyValuePair<string, string>(key, this.bansListView.Items[i].SubItems[1].Text));
        }
        document.GetSections().Add(StringDecoder.DecodeString(-2132924709), section);
        IniDocument.IniSection whitelistSection = new IniDocument.IniSection(StringDecoder.DecodeString(-2132923369));
        for (int i = 0; i < this.whitelistListView.Items.Count; i++)
        {
            string key = (!bool.Parse(this.whitelistListView.Items[i].Text)) ? StringDecoder.DecodeString(-2132924743) : StringDecoder.DecodeString(-2132924766);
            whitelistSection.GetEntries().Add(new KeyValuePair<string, string>(key, this.whitelistListView.Items[i].SubItems[1].Text));
        }
        document.GetSections().Add(StringDecoder.DecodeString(-2132923369), whitelistSection);
        document.Save();
    }

    /// <summary>
    /// After a Yes confirmation, backs up the current lists to one file in the data directory,
    /// downloads a list to another, and rebuilds the lists from both.
    /// </summary>
    private void OnDownloadBansClick(object obj, EventArgs eventArgs)
    {
        try
        {
            System.Windows.Forms.DialogResult dialogResult = System.Windows.Forms.MessageBox.Show(StringDecoder.DecodeString(-2132924785), StringDecoder.DecodeString(-2132924922), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation);
            if (dialogResult == System.Windows.Forms.DialogResult.No)
            {
                return;
            }
            // File.Delete does not throw when the file is absent, so both old copies are removed
            // when present and skipped otherwise.
            File.Delete(this.storage.GetDataDirectory() + StringDecoder.DecodeString(-2132924903));
            File.Delete(this.storage.GetDataDirectory() + StringDecoder.DecodeString(-2132924425));
            this.ExportLists(this.storage.GetDataDirectory() + StringDecoder.DecodeString(-2132924903));
            // Both lists are emptied before the download, so if any later step throws, the lists
            // stay as far as the imports got and the backup file remains on disk.
            this.bansListView.Items.Clear();
            this.whitelistListView.Items.Clear();
            WebRequest webRequest = WebRequest.Create(StringDecoder.DecodeString(-2132924467));
            using (WebResponse webResponse = webRequest.GetResponse())
            using (TextWriter textWriter = File.CreateText(this.storage.GetDataDirectory() + StringDecoder.DecodeString(-2132924425)))
            {
                // The whole response body is read as text and written unchanged to the download
                // file.
                textWriter.Write(new StreamReader(webResponse.GetResponseStream()).ReadToEnd());
                textWriter.Flush();
                textWriter.Close();
                webResponse.Close();
            }
            // The downloaded file is imported first; since import skips keys already shown, a
            // downloaded entry wins over a backed-up row with the same key or address, including
            // its enabled state.
            this.ImportLists(this.storage.GetDataDirectory() + StringDecoder.DecodeString(-2132924425));
            this.ImportLists(this.storage.GetDataDirectory() + StringDecoder.DecodeString(-2132924903));
        }
        catch (Exception ex)
        {
            System.Windows.Forms.MessageBox.Show(StringDecoder.DecodeString(-2132924523) + ex.ToString(), StringDecoder.DecodeString(-2132924582), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
        }
    }

    /// <summary>
    /// Passes the LinkData set in the constructor to Process.Start.
    /// </summary>
    private void OnDocumentationLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        System.Diagnostics.Process.Start(e.Link.LinkData.ToString());
    }

    /// <summary>
    /// Same as the documentation link, using the LinkData set on the source link.
    /// </summary>
    private void OnSourceLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        System.Diagnostics.Process.Start(e.Link.LinkData.ToString());
    }
}
