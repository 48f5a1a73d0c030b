namespace GaldaLor.Synergy.Asup.Wrangler
{
	partial class AsupFetchMethodChoiceControl
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.FetchMethodsGroupBox = new System.Windows.Forms.GroupBox();
			this.GenerateFromSystemButton = new System.Windows.Forms.RadioButton();
			this.LoadFromFileButton = new System.Windows.Forms.RadioButton();
			this.SearchRepositoryButton = new System.Windows.Forms.RadioButton();
			this.FetchMethodsGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// FetchMethodsGroupBox
			// 
			this.FetchMethodsGroupBox.AutoSize = true;
			this.FetchMethodsGroupBox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.FetchMethodsGroupBox.Controls.Add(this.GenerateFromSystemButton);
			this.FetchMethodsGroupBox.Controls.Add(this.LoadFromFileButton);
			this.FetchMethodsGroupBox.Controls.Add(this.SearchRepositoryButton);
			this.FetchMethodsGroupBox.Location = new System.Drawing.Point(123, 58);
			this.FetchMethodsGroupBox.Name = "FetchMethodsGroupBox";
			this.FetchMethodsGroupBox.Size = new System.Drawing.Size(167, 101);
			this.FetchMethodsGroupBox.TabIndex = 0;
			this.FetchMethodsGroupBox.TabStop = false;
			this.FetchMethodsGroupBox.Text = "Fetch Methods";
			// 
			// GenerateFromSystemButton
			// 
			this.GenerateFromSystemButton.AutoSize = true;
			this.GenerateFromSystemButton.Location = new System.Drawing.Point(6, 65);
			this.GenerateFromSystemButton.Name = "GenerateFromSystemButton";
			this.GenerateFromSystemButton.Size = new System.Drawing.Size(155, 17);
			this.GenerateFromSystemButton.TabIndex = 2;
			this.GenerateFromSystemButton.TabStop = true;
			this.GenerateFromSystemButton.Text = "&Generate From Live System";
			this.GenerateFromSystemButton.UseVisualStyleBackColor = true;
			this.GenerateFromSystemButton.CheckedChanged += new System.EventHandler(this.GenerateFromSystemButton_CheckedChanged);
			// 
			// LoadFromFileButton
			// 
			this.LoadFromFileButton.AutoSize = true;
			this.LoadFromFileButton.Location = new System.Drawing.Point(6, 42);
			this.LoadFromFileButton.Name = "LoadFromFileButton";
			this.LoadFromFileButton.Size = new System.Drawing.Size(94, 17);
			this.LoadFromFileButton.TabIndex = 1;
			this.LoadFromFileButton.TabStop = true;
			this.LoadFromFileButton.Text = "&Load From File";
			this.LoadFromFileButton.UseVisualStyleBackColor = true;
			this.LoadFromFileButton.CheckedChanged += new System.EventHandler(this.LoadFromFileButton_CheckedChanged);
			// 
			// SearchRepositoryButton
			// 
			this.SearchRepositoryButton.AutoSize = true;
			this.SearchRepositoryButton.Enabled = false;
			this.SearchRepositoryButton.Location = new System.Drawing.Point(6, 19);
			this.SearchRepositoryButton.Name = "SearchRepositoryButton";
			this.SearchRepositoryButton.Size = new System.Drawing.Size(112, 17);
			this.SearchRepositoryButton.TabIndex = 0;
			this.SearchRepositoryButton.TabStop = true;
			this.SearchRepositoryButton.Text = "&Search Repository";
			this.SearchRepositoryButton.UseVisualStyleBackColor = true;
			this.SearchRepositoryButton.CheckedChanged += new System.EventHandler(this.SearchRepositoryButton_CheckedChanged);
			// 
			// AsupFetchMethodChoiceControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.FetchMethodsGroupBox);
			this.Name = "AsupFetchMethodChoiceControl";
			this.Size = new System.Drawing.Size(425, 356);
			this.FetchMethodsGroupBox.ResumeLayout(false);
			this.FetchMethodsGroupBox.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.GroupBox FetchMethodsGroupBox;
		private System.Windows.Forms.RadioButton GenerateFromSystemButton;
		private System.Windows.Forms.RadioButton LoadFromFileButton;
		private System.Windows.Forms.RadioButton SearchRepositoryButton;
	}
}
