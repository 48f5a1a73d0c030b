using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Windows.Forms;
using GaldaLor.Synergy.Asup.Fetch;
using GaldaLor.Synergy.Asup.Parsing;

namespace GaldaLor.Synergy.Asup.Wrangler
{
  public partial class AsupSelectFoldersControl: UserControl
  {
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Releases unmanaged and - optionally - managed resources.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if ( disposing && ( components != null ) )
      {
        components.Dispose( );
      }
      base.Dispose( disposing );
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent( )
    {
      this.LayoutPanel = new System.Windows.Forms.TableLayoutPanel();
      this.FileControl1 = new GaldaLor.Synergy.Asup.Wrangler.AsupSelectOneFileControl();
      this.FileControl2 = new GaldaLor.Synergy.Asup.Wrangler.AsupSelectOneFileControl();
      this.components = new System.ComponentModel.Container();
      this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
      this.LayoutPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
      this.SuspendLayout();
      // 
      // LayoutPanel
      // 
      this.LayoutPanel.AutoSize = true;
      this.LayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.LayoutPanel.ColumnCount = 1;
      this.LayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.LayoutPanel.Controls.Add(this.FileControl1, 0, 0);
      this.LayoutPanel.Controls.Add(this.FileControl2, 0, 2);
      this.LayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.LayoutPanel.Location = new System.Drawing.Point(0, 0);
      this.LayoutPanel.Name = "LayoutPanel";
      this.LayoutPanel.RowCount = 3;
      this.LayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.LayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.LayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.LayoutPanel.Size = new System.Drawing.Size(550, 196);
      this.LayoutPanel.TabIndex = 0;
      // 
      // FileControl1
      // 
      this.FileControl1.AutoSize = true;
      this.FileControl1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.FileControl1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.FileControl1.Location = new System.Drawing.Point(3, 3);
      this.FileControl1.Name = "FileControl1";
      this.FileControl1.Size = new System.Drawing.Size(544, 82);
      this.FileControl1.TabIndex = 2;
      this.FileControl1.ProviderChanged += new System.EventHandler<System.EventArgs>(this.FileControlN_ProviderChanged);
      // 
      // FileControl2
      // 
      this.FileControl2.AutoSize = true;
      this.FileControl2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.FileControl2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.FileControl2.Location = new System.Drawing.Point(3, 111);
      this.FileControl2.Name = "FileControl2";
      this.FileControl2.Size = new System.Drawing.Size(544, 82);
      this.FileControl2.TabIndex = 3;
      this.FileControl2.TabStop = false;
      this.FileControl2.ProviderChanged += new System.EventHandler<System.EventArgs>(this.FileControlN_ProviderChanged);
      // 
      // errorProvider
      // 
      this.errorProvider.ContainerControl = this;
      // 
      // AsupSelectFoldersControl
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.AutoSize = true;
      this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.Controls.Add(this.LayoutPanel);
      this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.Name = "AsupSelectFoldersControl";
      this.Size = new System.Drawing.Size(550, 196);
      this.LayoutPanel.ResumeLayout(false);
      this.LayoutPanel.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private TableLayoutPanel LayoutPanel;

    private AsupSelectOneFileControl FileControl1;
    private ErrorProvider errorProvider;
    private AsupSelectOneFileControl FileControl2;
  }
}
