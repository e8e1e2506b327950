namespace pDocDuoAutomaticOriginator
{
    partial class frmSelectSignSession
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSelectSignSession));
            this.grpSaveConfirmation = new System.Windows.Forms.GroupBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.rdoResume = new System.Windows.Forms.RadioButton();
            this.rdoCancel = new System.Windows.Forms.RadioButton();
            this.rdoSave = new System.Windows.Forms.RadioButton();
            this.lblSaveConfirmation = new System.Windows.Forms.Label();
            this.grpSaveConfirmation.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpSaveConfirmation
            // 
            this.grpSaveConfirmation.Controls.Add(this.btnOK);
            this.grpSaveConfirmation.Controls.Add(this.rdoResume);
            this.grpSaveConfirmation.Controls.Add(this.rdoCancel);
            this.grpSaveConfirmation.Controls.Add(this.rdoSave);
            this.grpSaveConfirmation.Controls.Add(this.lblSaveConfirmation);
            this.grpSaveConfirmation.Location = new System.Drawing.Point(10, 10);
            this.grpSaveConfirmation.Name = "grpSaveConfirmation";
            this.grpSaveConfirmation.Size = new System.Drawing.Size(485, 212);
            this.grpSaveConfirmation.TabIndex = 0;
            this.grpSaveConfirmation.TabStop = false;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(167, 160);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(150, 35);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // rdoResume
            // 
            this.rdoResume.AutoSize = true;
            this.rdoResume.Location = new System.Drawing.Point(33, 119);
            this.rdoResume.Name = "rdoResume";
            this.rdoResume.Size = new System.Drawing.Size(156, 17);
            this.rdoResume.TabIndex = 4;
            this.rdoResume.TabStop = true;
            this.rdoResume.Text = "Resume the signing session";
            this.rdoResume.UseVisualStyleBackColor = true;
            // 
            // rdoCancel
            // 
            this.rdoCancel.AutoSize = true;
            this.rdoCancel.Location = new System.Drawing.Point(33, 87);
            this.rdoCancel.Name = "rdoCancel";
            this.rdoCancel.Size = new System.Drawing.Size(150, 17);
            this.rdoCancel.TabIndex = 3;
            this.rdoCancel.TabStop = true;
            this.rdoCancel.Text = "Cancel the signing session";
            this.rdoCancel.UseVisualStyleBackColor = true;
            // 
            // rdoSave
            // 
            this.rdoSave.AutoSize = true;
            this.rdoSave.Location = new System.Drawing.Point(33, 55);
            this.rdoSave.Name = "rdoSave";
            this.rdoSave.Size = new System.Drawing.Size(283, 17);
            this.rdoSave.TabIndex = 2;
            this.rdoSave.TabStop = true;
            this.rdoSave.Text = "Save document changes and close the signing session";
            this.rdoSave.UseVisualStyleBackColor = true;
            // 
            // lblSaveConfirmation
            // 
            this.lblSaveConfirmation.AutoSize = true;
            this.lblSaveConfirmation.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSaveConfirmation.Location = new System.Drawing.Point(20, 20);
            this.lblSaveConfirmation.Name = "lblSaveConfirmation";
            this.lblSaveConfirmation.Size = new System.Drawing.Size(450, 16);
            this.lblSaveConfirmation.TabIndex = 0;
            this.lblSaveConfirmation.Text = "Signer did not respond in 30 seconds. How do you want to proceed?";
            // 
            // frmSelectSignSession
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(505, 233);
            this.Controls.Add(this.grpSaveConfirmation);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSaveConfirmation";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "pDoc Annotator Duo Automatic Originator";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.frmSaveConfirmation_Load);
            this.Shown += new System.EventHandler(this.frmSaveConfirmation_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSaveConfirmation_FormClosing);
            this.grpSaveConfirmation.ResumeLayout(false);
            this.grpSaveConfirmation.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grpSaveConfirmation;
        private System.Windows.Forms.Label lblSaveConfirmation;
        private System.Windows.Forms.RadioButton rdoSave;
        private System.Windows.Forms.RadioButton rdoResume;
        private System.Windows.Forms.RadioButton rdoCancel;
        private System.Windows.Forms.Button btnOK;
    }
}
