namespace GaldaLor.Synergy.Asup.Wrangler
{
	partial class AsupParsingResultReviewControl
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose ( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose ( );
			}
			base.Dispose ( disposing );
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent ()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			this.dataGridView1 = new System.Windows.Forms.DataGridView();
			this.asupIDDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.messageDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.levelDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.simpleAsupMessageBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.layoutForm = new System.Windows.Forms.TableLayoutPanel();
			this.groupAsupMetadata = new System.Windows.Forms.GroupBox();
			this.asupMetadataGridView = new System.Windows.Forms.DataGridView();
			this.hostNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.hostSerialDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.asupIDDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dateDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.asupMetadataSource = new System.Windows.Forms.BindingSource(this.components);
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.simpleAsupMessageBindingSource)).BeginInit();
			this.layoutForm.SuspendLayout();
			this.groupAsupMetadata.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.asupMetadataGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.asupMetadataSource)).BeginInit();
			this.SuspendLayout();
			// 
			// dataGridView1
			// 
			this.dataGridView1.AllowUserToAddRows = false;
			this.dataGridView1.AllowUserToDeleteRows = false;
			this.dataGridView1.AllowUserToOrderColumns = true;
			this.dataGridView1.AutoGenerateColumns = false;
			this.dataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
			this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.asupIDDataGridViewTextBoxColumn,
            this.messageDataGridViewTextBoxColumn,
            this.levelDataGridViewTextBoxColumn});
			this.dataGridView1.DataSource = this.simpleAsupMessageBindingSource;
			this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGridView1.Location = new System.Drawing.Point(3, 129);
			this.dataGridView1.Name = "dataGridView1";
			this.dataGridView1.ReadOnly = true;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
			this.dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle1;
			this.dataGridView1.Size = new System.Drawing.Size(548, 290);
			this.dataGridView1.TabIndex = 0;
			this.dataGridView1.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.DataGridView1_CellFormatting);
			// 
			// asupIDDataGridViewTextBoxColumn
			// 
			this.asupIDDataGridViewTextBoxColumn.DataPropertyName = "AsupID";
			this.asupIDDataGridViewTextBoxColumn.HeaderText = "AsupID";
			this.asupIDDataGridViewTextBoxColumn.Name = "asupIDDataGridViewTextBoxColumn";
			this.asupIDDataGridViewTextBoxColumn.ReadOnly = true;
			this.asupIDDataGridViewTextBoxColumn.Width = 150;
			// 
			// messageDataGridViewTextBoxColumn
			// 
			this.messageDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.messageDataGridViewTextBoxColumn.DataPropertyName = "Message";
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.messageDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle2;
			this.messageDataGridViewTextBoxColumn.HeaderText = "Message";
			this.messageDataGridViewTextBoxColumn.Name = "messageDataGridViewTextBoxColumn";
			this.messageDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// levelDataGridViewTextBoxColumn
			// 
			this.levelDataGridViewTextBoxColumn.DataPropertyName = "Level";
			this.levelDataGridViewTextBoxColumn.HeaderText = "Level";
			this.levelDataGridViewTextBoxColumn.Name = "levelDataGridViewTextBoxColumn";
			this.levelDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// simpleAsupMessageBindingSource
			// 
			this.simpleAsupMessageBindingSource.DataSource = typeof(GaldaLor.Synergy.Asup.Parsing.AsupParsingMessage);
			// 
			// layoutForm
			// 
			this.layoutForm.ColumnCount = 1;
			this.layoutForm.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100.0F));
			this.layoutForm.Controls.Add(this.dataGridView1, 0, 1);
			this.layoutForm.Controls.Add(this.groupAsupMetadata, 0, 0);
			this.layoutForm.Dock = System.Windows.Forms.DockStyle.Fill;
			this.layoutForm.Location = new System.Drawing.Point(0, 0);
			this.layoutForm.Name = "layoutForm";
			this.layoutForm.RowCount = 2;
			this.layoutForm.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 30F));
			this.layoutForm.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 70F));
			this.layoutForm.Size = new System.Drawing.Size(554, 422);
			this.layoutForm.TabIndex = 1;
			// 
			// groupAsupMetadata
			// 
			this.groupAsupMetadata.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupAsupMetadata.AutoSize = true;
			this.groupAsupMetadata.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.groupAsupMetadata.Controls.Add(this.asupMetadataGridView);
			this.groupAsupMetadata.Location = new System.Drawing.Point(3, 3);
			this.groupAsupMetadata.Name = "groupAsupMetadata";
			this.groupAsupMetadata.Size = new System.Drawing.Size(548, 120);
			this.groupAsupMetadata.TabIndex = 1;
			this.groupAsupMetadata.TabStop = false;
			this.groupAsupMetadata.Text = "Asup Metadata";
			// 
			// asupMetadataGridView
			// 
			this.asupMetadataGridView.AllowUserToAddRows = false;
			this.asupMetadataGridView.AllowUserToDeleteRows = false;
			this.asupMetadataGridView.AllowUserToOrderColumns = true;
			this.asupMetadataGridView.AutoGenerateColumns = false;
			this.asupMetadataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
			this.asupMetadataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.asupMetadataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.hostNameDataGridViewTextBoxColumn,
            this.hostSerialDataGridViewTextBoxColumn,
            this.asupIDDataGridViewTextBoxColumn1,
            this.dateDataGridViewTextBoxColumn});
			this.asupMetadataGridView.DataSource = this.asupMetadataSource;
			this.asupMetadataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.asupMetadataGridView.Location = new System.Drawing.Point(3, 18);
			this.asupMetadataGridView.Name = "asupMetadataGridView";
			this.asupMetadataGridView.ReadOnly = true;
			this.asupMetadataGridView.Size = new System.Drawing.Size(542, 99);
			this.asupMetadataGridView.TabIndex = 17;
			// 
			// hostNameDataGridViewTextBoxColumn
			// 
			this.hostNameDataGridViewTextBoxColumn.DataPropertyName = "HostName";
			this.hostNameDataGridViewTextBoxColumn.HeaderText = "HostName";
			this.hostNameDataGridViewTextBoxColumn.Name = "hostNameDataGridViewTextBoxColumn";
			this.hostNameDataGridViewTextBoxColumn.ReadOnly = true;
			this.hostNameDataGridViewTextBoxColumn.Width = 150;
			// 
			// hostSerialDataGridViewTextBoxColumn
			// 
			this.hostSerialDataGridViewTextBoxColumn.DataPropertyName = "HostSerial";
			this.hostSerialDataGridViewTextBoxColumn.HeaderText = "HostSerial";
			this.hostSerialDataGridViewTextBoxColumn.Name = "hostSerialDataGridViewTextBoxColumn";
			this.hostSerialDataGridViewTextBoxColumn.ReadOnly = true;
			this.hostSerialDataGridViewTextBoxColumn.Width = 120;
			// 
			// asupIDDataGridViewTextBoxColumn1
			// 
			this.asupIDDataGridViewTextBoxColumn1.DataPropertyName = "AsupID";
			this.asupIDDataGridViewTextBoxColumn1.HeaderText = "AsupID";
			this.asupIDDataGridViewTextBoxColumn1.Name = "asupIDDataGridViewTextBoxColumn1";
			this.asupIDDataGridViewTextBoxColumn1.ReadOnly = true;
			this.asupIDDataGridViewTextBoxColumn1.Width = 150;
			// 
			// dateDataGridViewTextBoxColumn
			// 
			this.dateDataGridViewTextBoxColumn.DataPropertyName = "Date";
			this.dateDataGridViewTextBoxColumn.HeaderText = "Date";
			this.dateDataGridViewTextBoxColumn.Name = "dateDataGridViewTextBoxColumn";
			this.dateDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// asupMetadataSource
			// 
			this.asupMetadataSource.DataSource = typeof(AsupDetails);
			// 
			// AsupParsingResultReviewControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.layoutForm);
			this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "AsupParsingResultReviewControl";
			this.Size = new System.Drawing.Size(554, 422);
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.simpleAsupMessageBindingSource)).EndInit();
			this.layoutForm.ResumeLayout(false);
			this.layoutForm.PerformLayout();
			this.groupAsupMetadata.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.asupMetadataGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.asupMetadataSource)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.DataGridView dataGridView1;
		private System.Windows.Forms.TableLayoutPanel layoutForm;
		private System.Windows.Forms.BindingSource simpleAsupMessageBindingSource;
		private System.Windows.Forms.GroupBox groupAsupMetadata;
		private System.Windows.Forms.DataGridViewTextBoxColumn asupIDDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn messageDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn levelDataGridViewTextBoxColumn;
		private System.Windows.Forms.BindingSource asupMetadataSource;
		private System.Windows.Forms.DataGridView asupMetadataGridView;
		private System.Windows.Forms.DataGridViewTextBoxColumn hostNameDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn hostSerialDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn asupIDDataGridViewTextBoxColumn1;
		private System.Windows.Forms.DataGridViewTextBoxColumn dateDataGridViewTextBoxColumn;
	}
}
