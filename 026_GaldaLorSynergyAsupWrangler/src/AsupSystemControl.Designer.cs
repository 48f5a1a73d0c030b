namespace GaldaLor.Synergy.Asup.Wrangler
{
    partial class AsupSystemControl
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
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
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
            this.components = new System.ComponentModel.Container();
            this.TestButton1 = new System.Windows.Forms.Button();
            this.PasswordTextBox1 = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Label passwordLabel1 = new System.Windows.Forms.Label();
            this.UsernameTextBox1 = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Label usernameLabel1 = new System.Windows.Forms.Label();
            this.hostnameLabel1 = new System.Windows.Forms.Label();
            this.HostnameTextBox1 = new System.Windows.Forms.TextBox();
            this.ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // TestButton1
            // 
            this.TestButton1.Location = new System.Drawing.Point(337, 60);
            this.TestButton1.Name = "TestButton1";
            this.TestButton1.Size = new System.Drawing.Size(75, 23);
            this.TestButton1.TabIndex = 7;
            this.TestButton1.Text = "Test";
            this.TestButton1.UseVisualStyleBackColor = true;
            this.TestButton1.Click += new System.EventHandler(this.TestButton1_Click);
            // 
            // PasswordTextBox1
            // 
            this.PasswordTextBox1.Location = new System.Drawing.Point(83, 60);
            this.PasswordTextBox1.Name = "PasswordTextBox1";
            this.PasswordTextBox1.Size = new System.Drawing.Size(202, 20);
            this.PasswordTextBox1.TabIndex = 5;
            this.PasswordTextBox1.UseSystemPasswordChar = true;
            // 
            // passwordLabel1
            // 
            passwordLabel1.AutoSize = true;
            passwordLabel1.Location = new System.Drawing.Point(22, 63);
            passwordLabel1.Name = "passwordLabel1";
            passwordLabel1.Size = new System.Drawing.Size(53, 13);
            passwordLabel1.TabIndex = 4;
            passwordLabel1.Text = "Password";
            // 
            // UsernameTextBox1
            // 
            this.UsernameTextBox1.Location = new System.Drawing.Point(83, 34);
            this.UsernameTextBox1.Name = "UsernameTextBox1";
            this.UsernameTextBox1.Size = new System.Drawing.Size(202, 20);
            this.UsernameTextBox1.TabIndex = 3;
            // 
            // usernameLabel1
            // 
            usernameLabel1.AutoSize = true;
            usernameLabel1.Location = new System.Drawing.Point(22, 37);
            usernameLabel1.Name = "usernameLabel1";
            usernameLabel1.Size = new System.Drawing.Size(55, 13);
            usernameLabel1.TabIndex = 2;
            usernameLabel1.Text = "Username";
            // 
            // hostnameLabel1
            // 
            this.hostnameLabel1.AutoSize = true;
            this.hostnameLabel1.Location = new System.Drawing.Point(22, 11);
            this.hostnameLabel1.Name = "hostnameLabel1";
            this.hostnameLabel1.Size = new System.Drawing.Size(55, 13);
            this.hostnameLabel1.TabIndex = 1;
            this.hostnameLabel1.Text = "Hostname";
            // 
            // HostnameTextBox1
            // 
            this.HostnameTextBox1.Location = new System.Drawing.Point(83, 8);
            this.HostnameTextBox1.Name = "HostnameTextBox1";
            this.HostnameTextBox1.Size = new System.Drawing.Size(329, 20);
            this.HostnameTextBox1.TabIndex = 0;
            // 
            // ErrorProvider
            // 
            this.ErrorProvider.ContainerControl = this;
            // 
            // AsupSystemControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TestButton1);
            this.Controls.Add(this.PasswordTextBox1);
            this.Controls.Add(passwordLabel1);
            this.Controls.Add(this.HostnameTextBox1);
            this.Controls.Add(this.UsernameTextBox1);
            this.Controls.Add(this.hostnameLabel1);
            this.Controls.Add(usernameLabel1);
            this.Name = "AsupSystemControl";
            this.Size = new System.Drawing.Size(440, 91);
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.TextBox PasswordTextBox1;
        private System.Windows.Forms.TextBox UsernameTextBox1;
        private System.Windows.Forms.Label hostnameLabel1;
        private System.Windows.Forms.TextBox HostnameTextBox1;
        private System.Windows.Forms.Button TestButton1;
        private System.Windows.Forms.ErrorProvider ErrorProvider;
    }
}
