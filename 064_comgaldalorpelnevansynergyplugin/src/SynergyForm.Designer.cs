using System;
using System.Collections.Generic;
using System.Drawing;
using Microsoft.Win32;
using Microsoft.VisualBasic.CompilerServices;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using GaldaLor.Synergy.Metrics;

namespace com.galdalor.pelnevan.synergy.pluginAPI
{
	[DesignerGenerated()]
	public partial class SynergyForm : System.Windows.Forms.Form
	{
        //Form overrides dispose to clean up the component list.
        [DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			try {
				if (disposing && components != null) {
					components.Dispose();
				}
			}
			finally {
				base.Dispose(disposing);
			}
		}
        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;
				
		private ContextMenuStrip _mnuTabContext;

		private ContextMenuStrip mnuTabContext
		{
			get
			{
				return _mnuTabContext;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_mnuTabContext = value;
			}
		}
		
		private ToolStripMenuItem _mnuCloseTab;

        private ToolStripMenuItem mnuCloseTab
		{
			get
			{
				return _mnuCloseTab;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				System.EventHandler handler = this.mnuCloseTab_Click;
				if (_mnuCloseTab != null) {
					_mnuCloseTab.Click -= handler;
				}
				_mnuCloseTab = value;
				if (_mnuCloseTab != null) {
					_mnuCloseTab.Click += handler;
				}
			}
		}
		
		private ToolStripMenuItem _mnuCloseAllButThis;
		
		public virtual ToolStripMenuItem mnuCloseAllButThis
		{
			get
			{
				return _mnuCloseAllButThis;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_mnuCloseAllButThis = value;
			}
		}
		
		private ToolStripMenuItem _mnuCloseAllTabs;
		
		public virtual ToolStripMenuItem mnuCloseAllTabs
		{
			get
			{
				return _mnuCloseAllTabs;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_mnuCloseAllTabs = value;
			}
		}
		
		private System.Windows.Forms.ImageList _MyPortfolioImageList;
		
		internal virtual System.Windows.Forms.ImageList MyPortfolioImageList
		{
			get
			{
				return _MyPortfolioImageList;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_MyPortfolioImageList = value;
			}
		}
		[DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SynergyForm));
			this.mnuTabContext = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuCloseTab = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCloseAllButThis = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCloseAllTabs = new System.Windows.Forms.ToolStripMenuItem();
			this.MyPortfolioImageList = new System.Windows.Forms.ImageList(this.components);
			this.mnuTabContext.SuspendLayout();
			this.SuspendLayout();
			//
			//mnuTabContext
			//
			this.mnuTabContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuCloseTab,
			this.mnuCloseAllButThis,
			this.mnuCloseAllTabs});
			this.mnuTabContext.Name = "contextMenuTabPage";
			this.mnuTabContext.Size = new System.Drawing.Size(189, 70);
			//
			//mnuCloseTab
			//
			this.mnuCloseTab.Name = "mnuCloseTab";
			this.mnuCloseTab.Size = new System.Drawing.Size(188, 22);
			this.mnuCloseTab.Text = "&Close";
			//
			//mnuCloseAllButThis
			//
			this.mnuCloseAllButThis.Name = "mnuCloseAllButThis";
			this.mnuCloseAllButThis.Size = new System.Drawing.Size(188, 22);
			this.mnuCloseAllButThis.Text = "Close All &But This";
			//
			//mnuCloseAllTabs
			//
			this.mnuCloseAllTabs.Name = "mnuCloseAllTabs";
			this.mnuCloseAllTabs.Size = new System.Drawing.Size(188, 22);
			this.mnuCloseAllTabs.Text = "Close &All Tabs";
			//
			//MyPortfolioImageList
			//
			this.MyPortfolioImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("MyPortfolioImageList.ImageStream")));
			this.MyPortfolioImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.MyPortfolioImageList.Images.SetKeyName(0, "Cog 2 16 h p.png");
            this.MyPortfolioImageList.Images.SetKeyName(1, "Server 16 h p.png");
            this.MyPortfolioImageList.Images.SetKeyName(2, "Database 16 h p.png");
            this.MyPortfolioImageList.Images.SetKeyName(3, "Hard Disk Drive 16 h p.png");
            this.MyPortfolioImageList.Images.SetKeyName(4, "Calculator 16 h p.png");
            this.MyPortfolioImageList.Images.SetKeyName(5, "TraditionalVol 16x16.png");
            this.MyPortfolioImageList.Images.SetKeyName(6, "Aggregate 16x16.png");
            this.MyPortfolioImageList.Images.SetKeyName(7, "FlexVol 16x16.png");
            this.MyPortfolioImageList.Images.SetKeyName(8, "Lun 16x16.png");
            this.MyPortfolioImageList.Images.SetKeyName(9, "Pin Black 16 h p.png");
            this.MyPortfolioImageList.Images.SetKeyName(10, "Pin Red 16 h p.png");
            this.MyPortfolioImageList.Images.SetKeyName(11, "Pin Blue 16 h p.png");
            this.MyPortfolioImageList.Images.SetKeyName(12, "Pin Green 16 h p.png");
            this.MyPortfolioImageList.Images.SetKeyName(13, "MetaLun 16x16.png");
            this.MyPortfolioImageList.Images.SetKeyName(14, "Pie Chart 3-way Split 16 h p.png");
            this.MyPortfolioImageList.Images.SetKeyName(15, "Line Graph 16 h p.png");
            this.MyPortfolioImageList.Images.SetKeyName(16, "Folder Closed Flat 16 n i32.ico");
            this.MyPortfolioImageList.Images.SetKeyName(17, "Folder Open Flat 16 n i32.ico");
            this.MyPortfolioImageList.Images.SetKeyName(18, "Triangle Blue 16 h p.png");
            this.MyPortfolioImageList.Images.SetKeyName(19, "Pencil and Document 16 h p.png");
            this.MyPortfolioImageList.Images.SetKeyName(20, "Appointment 16 h p.png");
            this.MyPortfolioImageList.Images.SetKeyName(21, "Floppy Disk Drive 16 h p.png");
            this.MyPortfolioImageList.Images.SetKeyName(22, "User Group 1 16 h p.png");
            this.MyPortfolioImageList.Images.SetKeyName(23, "Stopwatch 16 h p.png");
            this.MyPortfolioImageList.Images.SetKeyName(24, "Report - Pie Chart 16 h p.png");
            this.MyPortfolioImageList.Images.SetKeyName(25, "User Group 1 16 h p.png");
            this.MyPortfolioImageList.Images.SetKeyName(26, "World Wide Web 16 h p.png");
            this.MyPortfolioImageList.Images.SetKeyName(27, "Office Block 16 h p.png");
            this.MyPortfolioImageList.Images.SetKeyName(28, "User 3 16 h p.png");
            this.MyPortfolioImageList.Images.SetKeyName(29, "Hard Hat Male 16 h p.png");
            this.MyPortfolioImageList.Images.SetKeyName(30, "White Coat Male 16 h p.png");
            this.MyPortfolioImageList.Images.SetKeyName(31, "Spy with Hat 16 h p.png");
            this.MyPortfolioImageList.Images.SetKeyName(32, "Note 16 h p.png");
            this.MyPortfolioImageList.Images.SetKeyName(33, "GreenCheckmark.png");
            this.MyPortfolioImageList.Images.SetKeyName(34, "Tree.png");
            this.MyPortfolioImageList.Images.SetKeyName(35, "SDS16x16.png");
			//
			//SynergyForm
			//
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(247, 257);
			this.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "SynergyForm";
			this.Text = "SynergyForm";
			this.mnuTabContext.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
