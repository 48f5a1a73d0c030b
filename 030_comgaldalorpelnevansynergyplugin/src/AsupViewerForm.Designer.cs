namespace com.galdalor.pelnevan.synergy.plugins.importer
{
    partial class AsupViewerForm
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
            System.Windows.Forms.Panel importButtonPanel;
            GaldaLor.Synergy.Asup.Wrangler.CoordinatesOverallAsupSearchProcess searchCoordinator = new GaldaLor.Synergy.Asup.Wrangler.CoordinatesOverallAsupSearchProcess();
            this.buttonImport = new System.Windows.Forms.Button();
            this.queryBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.resultsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.results = new GaldaLor.Synergy.Asup.Wrangler.AsupSearchResults();
            this.AsupContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.AsupContextMenu_Import = new System.Windows.Forms.ToolStripMenuItem();
            this.AsupContextMenu_Browse = new System.Windows.Forms.ToolStripMenuItem();
            this.progressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.labelStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.MainTabControl = new System.Windows.Forms.TabControl();
            this.SearchTabPage = new System.Windows.Forms.TabPage();
            this.asupSearchForm = new GaldaLor.Synergy.Asup.Wrangler.AsupSearchControl();
            this.ViewTabPage = new System.Windows.Forms.TabPage();
            this.splitView = new System.Windows.Forms.SplitContainer();
            this.listAsupSections = new System.Windows.Forms.ListBox();
            this.sectionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.textAsupSection = new System.Windows.Forms.TextBox();
            this.panelViewButtons = new System.Windows.Forms.Panel();
            this.buttonLoadRemaining = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.panelViewMetadata = new System.Windows.Forms.Panel();
            this.groupAsupMetadata = new System.Windows.Forms.GroupBox();
            this.labelDate = new System.Windows.Forms.Label();
            this.textDate = new System.Windows.Forms.TextBox();
            this.textSubject = new System.Windows.Forms.TextBox();
            this.labelSubject = new System.Windows.Forms.Label();
            this.labelSerial = new System.Windows.Forms.Label();
            this.textSerial = new System.Windows.Forms.TextBox();
            this.textHostname = new System.Windows.Forms.TextBox();
            this.labelHostname = new System.Windows.Forms.Label();
            importButtonPanel = new System.Windows.Forms.Panel();
            importButtonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.queryBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.resultsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.results)).BeginInit();
            this.AsupContextMenu.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.MainTabControl.SuspendLayout();
            this.SearchTabPage.SuspendLayout();
            this.ViewTabPage.SuspendLayout();
            this.splitView.Panel1.SuspendLayout();
            this.splitView.Panel2.SuspendLayout();
            this.splitView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sectionBindingSource)).BeginInit();
            this.panelViewButtons.SuspendLayout();
            this.panelViewMetadata.SuspendLayout();
            this.groupAsupMetadata.SuspendLayout();
            this.SuspendLayout();
            // 
            // importButtonPanel
            // 
            importButtonPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            importButtonPanel.Controls.Add(this.buttonImport);
            importButtonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            importButtonPanel.Location = new System.Drawing.Point(3, 278);
            importButtonPanel.Name = "importButtonPanel";
            importButtonPanel.Size = new System.Drawing.Size(696, 30);
            importButtonPanel.TabIndex = 8;
            // 
            // buttonImport
            // 
            this.buttonImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonImport.AutoSize = true;
            this.buttonImport.Enabled = false;
            this.buttonImport.Location = new System.Drawing.Point(616, 3);
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Size = new System.Drawing.Size(76, 24);
            this.buttonImport.TabIndex = 0;
            this.buttonImport.Text = "Import";
            this.buttonImport.UseVisualStyleBackColor = true;
            this.buttonImport.Click += new System.EventHandler(this.ButtonImport_Click);
            // 
            // queryBindingSource
            // 
            this.queryBindingSource.DataMember = "SearchQuery";
            this.queryBindingSource.DataSource = this.resultsBindingSource;
            // 
            // resultsBindingSource
            // 
            this.resultsBindingSource.DataSource = this.results;
            this.resultsBindingSource.Position = 0;
            // 
            // results
            // 
            this.results.DataSetName = "AsupSearchResults";
            this.results.EnforceConstraints = false;
            this.results.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // AsupContextMenu
            // 
            this.AsupContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AsupContextMenu_Import,
            this.AsupContextMenu_Browse});
            this.AsupContextMenu.Name = "contextMenuStrip1";
            this.AsupContextMenu.Size = new System.Drawing.Size(165, 48);
            // 
            // AsupContextMenu_Import
            // 
            this.AsupContextMenu_Import.Name = "AsupContextMenu_Import";
            this.AsupContextMenu_Import.Size = new System.Drawing.Size(164, 22);
            this.AsupContextMenu_Import.Text = "&Import";
            this.AsupContextMenu_Import.Click += new System.EventHandler(this.AsupContextMenu_Import_Click);
            // 
            // AsupContextMenu_Browse
            // 
            this.AsupContextMenu_Browse.Name = "AsupContextMenu_Browse";
            this.AsupContextMenu_Browse.Size = new System.Drawing.Size(164, 22);
            this.AsupContextMenu_Browse.Text = "Open in &Browser";
            this.AsupContextMenu_Browse.Click += new System.EventHandler(this.AsupContextMenu_Browse_Click);
            // 
            // progressBar
            // 
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(100, 16);
            // 
            // labelStatus
            // 
            this.labelStatus.BackColor = System.Drawing.SystemColors.Control;
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(244, 17);
            this.labelStatus.Text = "Search by hostname, serial number, or system ID";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.progressBar,
            this.labelStatus});
            this.statusStrip1.Location = new System.Drawing.Point(0, 337);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(710, 22);
            this.statusStrip1.TabIndex = 4;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // MainTabControl
            // 
            this.MainTabControl.Controls.Add(this.SearchTabPage);
            this.MainTabControl.Controls.Add(this.ViewTabPage);
            this.MainTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainTabControl.Location = new System.Drawing.Point(0, 0);
            this.MainTabControl.Name = "MainTabControl";
            this.MainTabControl.SelectedIndex = 0;
            this.MainTabControl.Size = new System.Drawing.Size(710, 337);
            this.MainTabControl.TabIndex = 5;
            // 
            // SearchTabPage
            // 
            this.SearchTabPage.Controls.Add(importButtonPanel);
            this.SearchTabPage.Controls.Add(this.asupSearchForm);
            this.SearchTabPage.Location = new System.Drawing.Point(4, 22);
            this.SearchTabPage.Name = "SearchTabPage";
            this.SearchTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.SearchTabPage.Size = new System.Drawing.Size(702, 311);
            this.SearchTabPage.TabIndex = 0;
            this.SearchTabPage.Text = "Search";
            this.SearchTabPage.UseVisualStyleBackColor = true;
            // 
            // asupSearchForm
            // 
            this.asupSearchForm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.asupSearchForm.Location = new System.Drawing.Point(3, 3);
            this.asupSearchForm.Name = "asupSearchForm";
            this.asupSearchForm.SearchCoordinator = searchCoordinator;
            this.asupSearchForm.Size = new System.Drawing.Size(696, 305);
            this.asupSearchForm.TabIndex = 0;
            this.asupSearchForm.AsupChosen += new System.EventHandler<GaldaLor.Synergy.Asup.Wrangler.AsupChosenEventArgs>(this.AsupSearchForm_AsupChosen);
            this.asupSearchForm.ProgressReported += new System.EventHandler<GaldaLor.Synergy.Asup.Wrangler.ProgressReportedEventArgs>(this.AsupSearchForm_ProgressReported);
            this.asupSearchForm.SelectionAvailable += new System.EventHandler<GaldaLor.Synergy.Asup.Wrangler.SelectionAvailableEventArgs>(this.AsupSearchForm_ChoiceAvailable);
            // 
            // ViewTabPage
            // 
            this.ViewTabPage.Controls.Add(this.splitView);
            this.ViewTabPage.Controls.Add(this.panelViewButtons);
            this.ViewTabPage.Controls.Add(this.panelViewMetadata);
            this.ViewTabPage.Location = new System.Drawing.Point(4, 22);
            this.ViewTabPage.Name = "ViewTabPage";
            this.ViewTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.ViewTabPage.Size = new System.Drawing.Size(702, 311);
            this.ViewTabPage.TabIndex = 1;
            this.ViewTabPage.Text = "View";
            this.ViewTabPage.UseVisualStyleBackColor = true;
            // 
            // splitView
            // 
            this.splitView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitView.Location = new System.Drawing.Point(3, 77);
            this.splitView.Name = "splitView";
            // 
            // splitView.Panel1
            // 
            this.splitView.Panel1.Controls.Add(this.listAsupSections);
            // 
            // splitView.Panel2
            // 
            this.splitView.Panel2.Controls.Add(this.textAsupSection);
            this.splitView.Size = new System.Drawing.Size(696, 198);
            this.splitView.SplitterDistance = 231;
            this.splitView.TabIndex = 2;
            // 
            // listAsupSections
            // 
            this.listAsupSections.DataSource = this.sectionBindingSource;
            this.listAsupSections.DisplayMember = "AsupSection";
            this.listAsupSections.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listAsupSections.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.listAsupSections.Font = new System.Drawing.Font("Lucida Console", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listAsupSections.FormattingEnabled = true;
            this.listAsupSections.Location = new System.Drawing.Point(0, 0);
            this.listAsupSections.Name = "listAsupSections";
            this.listAsupSections.Size = new System.Drawing.Size(231, 186);
            this.listAsupSections.TabIndex = 0;
            this.listAsupSections.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ListAsupSections_DrawItem);
            // 
            // sectionBindingSource
            // 
            this.sectionBindingSource.DataMember = "AsupSection";
            this.sectionBindingSource.DataSource = this.resultsBindingSource;
            this.sectionBindingSource.CurrentChanged += new System.EventHandler(this.SectionBindingSource_CurrentChanged);
            this.sectionBindingSource.ListChanged += new System.ComponentModel.ListChangedEventHandler(this.SectionBindingSource_ListChanged);
            // 
            // textAsupSection
            // 
            this.textAsupSection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textAsupSection.Enabled = false;
            this.textAsupSection.Font = new System.Drawing.Font("Lucida Console", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textAsupSection.Location = new System.Drawing.Point(0, 0);
            this.textAsupSection.MaxLength = 327670;
            this.textAsupSection.Multiline = true;
            this.textAsupSection.Name = "textAsupSection";
            this.textAsupSection.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textAsupSection.ShortcutsEnabled = false;
            this.textAsupSection.Size = new System.Drawing.Size(461, 198);
            this.textAsupSection.TabIndex = 0;
            this.textAsupSection.Text = "THIS PAGE INTENTIONALLY LEFT BLANK";
            this.textAsupSection.WordWrap = false;
            // 
            // panelViewButtons
            // 
            this.panelViewButtons.AutoSize = true;
            this.panelViewButtons.Controls.Add(this.buttonLoadRemaining);
            this.panelViewButtons.Controls.Add(this.buttonSave);
            this.panelViewButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelViewButtons.Location = new System.Drawing.Point(3, 275);
            this.panelViewButtons.Name = "panelViewButtons";
            this.panelViewButtons.Size = new System.Drawing.Size(696, 33);
            this.panelViewButtons.TabIndex = 1;
            // 
            // buttonLoadRemaining
            // 
            this.buttonLoadRemaining.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.buttonLoadRemaining.AutoSize = true;
            this.buttonLoadRemaining.Enabled = false;
            this.buttonLoadRemaining.Location = new System.Drawing.Point(5, 6);
            this.buttonLoadRemaining.Name = "buttonLoadRemaining";
            this.buttonLoadRemaining.Size = new System.Drawing.Size(94, 24);
            this.buttonLoadRemaining.TabIndex = 1;
            this.buttonLoadRemaining.Text = "Load Remaining";
            this.buttonLoadRemaining.UseVisualStyleBackColor = true;
            this.buttonLoadRemaining.Click += new System.EventHandler(this.ButtonLoadRemaining_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.buttonSave.AutoSize = true;
            this.buttonSave.Location = new System.Drawing.Point(616, 6);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(75, 24);
            this.buttonSave.TabIndex = 0;
            this.buttonSave.Text = "Save";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.ButtonSave_Click);
            // 
            // panelViewMetadata
            // 
            this.panelViewMetadata.AutoSize = true;
            this.panelViewMetadata.Controls.Add(this.groupAsupMetadata);
            this.panelViewMetadata.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelViewMetadata.Location = new System.Drawing.Point(3, 3);
            this.panelViewMetadata.Name = "panelViewMetadata";
            this.panelViewMetadata.Size = new System.Drawing.Size(696, 74);
            this.panelViewMetadata.TabIndex = 0;
            // 
            // groupAsupMetadata
            // 
            this.groupAsupMetadata.Controls.Add(this.labelDate);
            this.groupAsupMetadata.Controls.Add(this.textDate);
            this.groupAsupMetadata.Controls.Add(this.textSubject);
            this.groupAsupMetadata.Controls.Add(this.labelSubject);
            this.groupAsupMetadata.Controls.Add(this.labelSerial);
            this.groupAsupMetadata.Controls.Add(this.textSerial);
            this.groupAsupMetadata.Controls.Add(this.textHostname);
            this.groupAsupMetadata.Controls.Add(this.labelHostname);
            this.groupAsupMetadata.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupAsupMetadata.Location = new System.Drawing.Point(0, 0);
            this.groupAsupMetadata.Name = "groupAsupMetadata";
            this.groupAsupMetadata.Size = new System.Drawing.Size(696, 74);
            this.groupAsupMetadata.TabIndex = 0;
            this.groupAsupMetadata.TabStop = false;
            this.groupAsupMetadata.Text = "Asup Metadata";
            // 
            // labelDate
            // 
            this.labelDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelDate.AutoSize = true;
            this.labelDate.Location = new System.Drawing.Point(541, 44);
            this.labelDate.Name = "labelDate";
            this.labelDate.Size = new System.Drawing.Size(29, 14);
            this.labelDate.TabIndex = 8;
            this.labelDate.Text = "Date";
            // 
            // textDate
            // 
            this.textDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textDate.Location = new System.Drawing.Point(590, 41);
            this.textDate.Name = "textDate";
            this.textDate.ReadOnly = true;
            this.textDate.Size = new System.Drawing.Size(100, 19);
            this.textDate.TabIndex = 7;
            // 
            // textSubject
            // 
            this.textSubject.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textSubject.Location = new System.Drawing.Point(68, 41);
            this.textSubject.Name = "textSubject";
            this.textSubject.ReadOnly = true;
            this.textSubject.Size = new System.Drawing.Size(467, 19);
            this.textSubject.TabIndex = 6;
            // 
            // labelSubject
            // 
            this.labelSubject.AutoSize = true;
            this.labelSubject.Location = new System.Drawing.Point(7, 44);
            this.labelSubject.Name = "labelSubject";
            this.labelSubject.Size = new System.Drawing.Size(43, 14);
            this.labelSubject.TabIndex = 5;
            this.labelSubject.Text = "Subject";
            // 
            // labelSerial
            // 
            this.labelSerial.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelSerial.AutoSize = true;
            this.labelSerial.Location = new System.Drawing.Point(541, 19);
            this.labelSerial.Name = "labelSerial";
            this.labelSerial.Size = new System.Drawing.Size(43, 14);
            this.labelSerial.TabIndex = 4;
            this.labelSerial.Text = "Serial #";
            // 
            // textSerial
            // 
            this.textSerial.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textSerial.Location = new System.Drawing.Point(590, 16);
            this.textSerial.Name = "textSerial";
            this.textSerial.ReadOnly = true;
            this.textSerial.Size = new System.Drawing.Size(100, 19);
            this.textSerial.TabIndex = 3;
            // 
            // textHostname
            // 
            this.textHostname.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textHostname.Location = new System.Drawing.Point(68, 16);
            this.textHostname.Name = "textHostname";
            this.textHostname.ReadOnly = true;
            this.textHostname.Size = new System.Drawing.Size(467, 19);
            this.textHostname.TabIndex = 2;
            // 
            // labelHostname
            // 
            this.labelHostname.AutoSize = true;
            this.labelHostname.Location = new System.Drawing.Point(7, 19);
            this.labelHostname.Name = "labelHostname";
            this.labelHostname.Size = new System.Drawing.Size(55, 14);
            this.labelHostname.TabIndex = 1;
            this.labelHostname.Text = "Hostname";
            // 
            // asupSectionLoader
            // 
            this.asupSectionLoader.LoadCompleted += new System.EventHandler<GaldaLor.Synergy.Asup.Wrangler.LoadCompletedEventArgs>(this.AsupSectionLoader_LoadCompleted);
            this.asupSectionLoader.ProgressReported += new System.EventHandler<GaldaLor.Synergy.Asup.Wrangler.ProgressReportedEventArgs>(this.AsupSectionLoader_ProgressReported);
            // 
            // AsupViewerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(710, 359);
            this.Controls.Add(this.MainTabControl);
            this.Controls.Add(this.statusStrip1);
            this.Name = "ImporterForm";
            this.Text = "frmImporter";
            this.Load += new System.EventHandler(this.ImporterForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ImporterForm_FormClosing);
            importButtonPanel.ResumeLayout(false);
            importButtonPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.queryBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.resultsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.results)).EndInit();
            this.AsupContextMenu.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.MainTabControl.ResumeLayout(false);
            this.SearchTabPage.ResumeLayout(false);
            this.ViewTabPage.ResumeLayout(false);
            this.ViewTabPage.PerformLayout();
            this.splitView.Panel1.ResumeLayout(false);
            this.splitView.Panel2.ResumeLayout(false);
            this.splitView.Panel2.PerformLayout();
            this.splitView.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sectionBindingSource)).EndInit();
            this.panelViewButtons.ResumeLayout(false);
            this.panelViewButtons.PerformLayout();
            this.panelViewMetadata.ResumeLayout(false);
            this.groupAsupMetadata.ResumeLayout(false);
            this.groupAsupMetadata.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.BindingSource resultsBindingSource;
        private GaldaLor.Synergy.Asup.Wrangler.AsupSearchResults results;
        private System.Windows.Forms.BindingSource queryBindingSource;
        private System.Windows.Forms.ContextMenuStrip AsupContextMenu;
        private System.Windows.Forms.ToolStripMenuItem AsupContextMenu_Import;
        private System.Windows.Forms.ToolStripMenuItem AsupContextMenu_Browse;
        private System.Windows.Forms.ToolStripProgressBar progressBar;
        private System.Windows.Forms.ToolStripStatusLabel labelStatus;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.TabControl MainTabControl;
        private System.Windows.Forms.TabPage SearchTabPage;
        private System.Windows.Forms.TabPage ViewTabPage;
        private System.Windows.Forms.Panel panelViewMetadata;
        private System.Windows.Forms.SplitContainer splitView;
        private System.Windows.Forms.Panel panelViewButtons;
        private System.Windows.Forms.ListBox listAsupSections;
        private System.Windows.Forms.TextBox textAsupSection;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.GroupBox groupAsupMetadata;
        private System.Windows.Forms.Label labelHostname;
        private System.Windows.Forms.TextBox textHostname;
        private System.Windows.Forms.Label labelSerial;
        private System.Windows.Forms.TextBox textSerial;
        private System.Windows.Forms.Label labelDate;
        private System.Windows.Forms.TextBox textDate;
        private System.Windows.Forms.TextBox textSubject;
        private System.Windows.Forms.Label labelSubject;
        private System.Windows.Forms.BindingSource sectionBindingSource;
        private System.Windows.Forms.Button buttonLoadRemaining;
        private GaldaLor.Synergy.Asup.Wrangler.AsupSearchControl asupSearchForm;
        private System.Windows.Forms.Button buttonImport;
    }
}
