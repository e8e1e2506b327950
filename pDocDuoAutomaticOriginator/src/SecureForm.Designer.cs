namespace pDocDuoAutomaticOriginator
{
    partial class SecureForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SecureForm));
            this.grpSecurityPassword = new System.Windows.Forms.GroupBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.txtSecurePassword = new System.Windows.Forms.TextBox();
            this.grpSecurityPassword.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpSecurityPassword
            // 
            this.grpSecurityPassword.Controls.Add(this.lblPassword);
            this.grpSecurityPassword.Controls.Add(this.btnCancel);
            this.grpSecurityPassword.Controls.Add(this.btnOK);
            this.grpSecurityPassword.Controls.Add(this.txtSecurePassword);
            this.grpSecurityPassword.Location = new System.Drawing.Point(10, 5);
            this.grpSecurityPassword.Name = "grpSecurityPassword";
            this.grpSecurityPassword.Size = new System.Drawing.Size(344, 158);
            this.grpSecurityPassword.TabIndex = 10;
            this.grpSecurityPassword.TabStop = false;
            // 
            // lblPassword
            // 
            this.lblPassword.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPassword.Location = new System.Drawing.Point(6, 16);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(327, 46);
            this.lblPassword.TabIndex = 7;
            this.lblPassword.Text = "This document is password protected. Please provide open password.";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(179, 113);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(98, 28);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(61, 113);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(98, 28);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // txtSecurePassword
            // 
            this.txtSecurePassword.Location = new System.Drawing.Point(9, 65);
            this.txtSecurePassword.Name = "txtSecurePassword";
            this.txtSecurePassword.Size = new System.Drawing.Size(309, 21);
            this.txtSecurePassword.TabIndex = 4;
            this.txtSecurePassword.UseSystemPasswordChar = true;
            // 
            // SecureForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(365, 168);
            this.Controls.Add(this.grpSecurityPassword);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SecureForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Open Password";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.SecureForm_Load);
            this.grpSecurityPassword.ResumeLayout(false);
            this.grpSecurityPassword.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grpSecurityPassword;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.TextBox txtSecurePassword;
    }
}
