namespace pDocDuoAutomaticOriginator
{
    partial class frmpDocAutoOriginator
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

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmpDocAutoOriginator));
            this.grppDocOriginator = new System.Windows.Forms.GroupBox();
            this.txtAddOperatorName = new System.Windows.Forms.TextBox();
            this.grpFieldRequired = new System.Windows.Forms.GroupBox();
            this.lblRoomNumMaxLimit = new System.Windows.Forms.Label();
            this.lblLastNameMaxLimit = new System.Windows.Forms.Label();
            this.lblFirstNameMaxLimit = new System.Windows.Forms.Label();
            this.txtRoomNumber = new System.Windows.Forms.TextBox();
            this.lblRoomNumber = new System.Windows.Forms.Label();
            this.txtLastName = new System.Windows.Forms.TextBox();
            this.lblLastName = new System.Windows.Forms.Label();
            this.txtFirstName = new System.Windows.Forms.TextBox();
            this.lblFirstName = new System.Windows.Forms.Label();
            this.lblTextMaxLength = new System.Windows.Forms.Label();
            this.btnTerminateSigningSession = new System.Windows.Forms.Button();
            this.btnSaveSignedDoc = new System.Windows.Forms.Button();
            this.lblAddOperatorName = new System.Windows.Forms.Label();
            this.lblSigningProcess = new System.Windows.Forms.Label();
            this.grppDocOriginator.SuspendLayout();
            this.grpFieldRequired.SuspendLayout();
            this.SuspendLayout();
            // 
            // grppDocOriginator
            // 
            this.grppDocOriginator.Controls.Add(this.txtAddOperatorName);
            this.grppDocOriginator.Controls.Add(this.grpFieldRequired);
            this.grppDocOriginator.Controls.Add(this.lblTextMaxLength);
            this.grppDocOriginator.Controls.Add(this.btnTerminateSigningSession);
            this.grppDocOriginator.Controls.Add(this.btnSaveSignedDoc);
            this.grppDocOriginator.Controls.Add(this.lblAddOperatorName);
            this.grppDocOriginator.Controls.Add(this.lblSigningProcess);
            this.grppDocOriginator.Location = new System.Drawing.Point(9, 5);
            this.grppDocOriginator.Name = "grppDocOriginator";
            this.grppDocOriginator.Size = new System.Drawing.Size(587, 266);
            this.grppDocOriginator.TabIndex = 0;
            this.grppDocOriginator.TabStop = false;
            // 
            // txtAddOperatorName
            // 
            this.txtAddOperatorName.Location = new System.Drawing.Point(195, 49);
            this.txtAddOperatorName.Name = "txtAddOperatorName";
            this.txtAddOperatorName.Size = new System.Drawing.Size(315, 21);
            this.txtAddOperatorName.TabIndex = 29;
            this.txtAddOperatorName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtAddOperatorName_KeyPress);
            // 
            // grpFieldRequired
            // 
            this.grpFieldRequired.Controls.Add(this.lblRoomNumMaxLimit);
            this.grpFieldRequired.Controls.Add(this.lblLastNameMaxLimit);
            this.grpFieldRequired.Controls.Add(this.lblFirstNameMaxLimit);
            this.grpFieldRequired.Controls.Add(this.txtRoomNumber);
            this.grpFieldRequired.Controls.Add(this.lblRoomNumber);
            this.grpFieldRequired.Controls.Add(this.txtLastName);
            this.grpFieldRequired.Controls.Add(this.lblLastName);
            this.grpFieldRequired.Controls.Add(this.txtFirstName);
            this.grpFieldRequired.Controls.Add(this.lblFirstName);
            this.grpFieldRequired.Location = new System.Drawing.Point(12, 71);
            this.grpFieldRequired.Name = "grpFieldRequired";
            this.grpFieldRequired.Size = new System.Drawing.Size(573, 137);
            this.grpFieldRequired.TabIndex = 3;
            this.grpFieldRequired.TabStop = false;
            this.grpFieldRequired.Text = "Fields Required";
            // 
            // lblRoomNumMaxLimit
            // 
            this.lblRoomNumMaxLimit.AutoSize = true;
            this.lblRoomNumMaxLimit.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRoomNumMaxLimit.Location = new System.Drawing.Point(493, 102);
            this.lblRoomNumMaxLimit.Name = "lblRoomNumMaxLimit";
            this.lblRoomNumMaxLimit.Size = new System.Drawing.Size(59, 13);
            this.lblRoomNumMaxLimit.TabIndex = 8;
            this.lblRoomNumMaxLimit.Text = "(max 50)";
            // 
            // lblLastNameMaxLimit
            // 
            this.lblLastNameMaxLimit.AutoSize = true;
            this.lblLastNameMaxLimit.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLastNameMaxLimit.Location = new System.Drawing.Point(492, 64);
            this.lblLastNameMaxLimit.Name = "lblLastNameMaxLimit";
            this.lblLastNameMaxLimit.Size = new System.Drawing.Size(59, 13);
            this.lblLastNameMaxLimit.TabIndex = 7;
            this.lblLastNameMaxLimit.Text = "(max 50)";
            // 
            // lblFirstNameMaxLimit
            // 
            this.lblFirstNameMaxLimit.AutoSize = true;
            this.lblFirstNameMaxLimit.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFirstNameMaxLimit.Location = new System.Drawing.Point(492, 25);
            this.lblFirstNameMaxLimit.Name = "lblFirstNameMaxLimit";
            this.lblFirstNameMaxLimit.Size = new System.Drawing.Size(59, 13);
            this.lblFirstNameMaxLimit.TabIndex = 6;
            this.lblFirstNameMaxLimit.Text = "(max 50)";
            // 
            // txtRoomNumber
            // 
            this.txtRoomNumber.Location = new System.Drawing.Point(131, 100);
            this.txtRoomNumber.MaxLength = 50;
            this.txtRoomNumber.Name = "txtRoomNumber";
            this.txtRoomNumber.Size = new System.Drawing.Size(359, 21);
            this.txtRoomNumber.TabIndex = 3;
            this.txtRoomNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtRoomNumber_KeyPress);
            // 
            // lblRoomNumber
            // 
            this.lblRoomNumber.Location = new System.Drawing.Point(8, 100);
            this.lblRoomNumber.Name = "lblRoomNumber";
            this.lblRoomNumber.Size = new System.Drawing.Size(120, 21);
            this.lblRoomNumber.TabIndex = 4;
            this.lblRoomNumber.Text = "Room Number:";
            this.lblRoomNumber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtLastName
            // 
            this.txtLastName.Location = new System.Drawing.Point(131, 62);
            this.txtLastName.MaxLength = 50;
            this.txtLastName.Name = "txtLastName";
            this.txtLastName.Size = new System.Drawing.Size(359, 21);
            this.txtLastName.TabIndex = 2;
            this.txtLastName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtLastName_KeyPress);
            // 
            // lblLastName
            // 
            this.lblLastName.Location = new System.Drawing.Point(8, 62);
            this.lblLastName.Name = "lblLastName";
            this.lblLastName.Size = new System.Drawing.Size(120, 21);
            this.lblLastName.TabIndex = 2;
            this.lblLastName.Text = "Last Name:";
            this.lblLastName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtFirstName
            // 
            this.txtFirstName.Location = new System.Drawing.Point(131, 23);
            this.txtFirstName.MaxLength = 50;
            this.txtFirstName.Name = "txtFirstName";
            this.txtFirstName.Size = new System.Drawing.Size(359, 21);
            this.txtFirstName.TabIndex = 1;
            this.txtFirstName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtFirstName_KeyPress);
            // 
            // lblFirstName
            // 
            this.lblFirstName.Location = new System.Drawing.Point(8, 23);
            this.lblFirstName.Name = "lblFirstName";
            this.lblFirstName.Size = new System.Drawing.Size(120, 21);
            this.lblFirstName.TabIndex = 0;
            this.lblFirstName.Text = "First Name:";
            this.lblFirstName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblTextMaxLength
            // 
            this.lblTextMaxLength.AutoSize = true;
            this.lblTextMaxLength.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTextMaxLength.Location = new System.Drawing.Point(522, 53);
            this.lblTextMaxLength.Name = "lblTextMaxLength";
            this.lblTextMaxLength.Size = new System.Drawing.Size(59, 13);
            this.lblTextMaxLength.TabIndex = 30;
            this.lblTextMaxLength.Text = "(max 10)";
            // 
            // btnTerminateSigningSession
            // 
            this.btnTerminateSigningSession.Location = new System.Drawing.Point(349, 214);
            this.btnTerminateSigningSession.Name = "btnTerminateSigningSession";
            this.btnTerminateSigningSession.Size = new System.Drawing.Size(150, 35);
            this.btnTerminateSigningSession.TabIndex = 5;
            this.btnTerminateSigningSession.Text = "Terminate Signing Session";
            this.btnTerminateSigningSession.UseVisualStyleBackColor = true;
            this.btnTerminateSigningSession.Click += new System.EventHandler(this.btnTerminateSigningSession_Click);
            // 
            // btnSaveSignedDoc
            // 
            this.btnSaveSignedDoc.Location = new System.Drawing.Point(84, 214);
            this.btnSaveSignedDoc.Name = "btnSaveSignedDoc";
            this.btnSaveSignedDoc.Size = new System.Drawing.Size(150, 35);
            this.btnSaveSignedDoc.TabIndex = 4;
            this.btnSaveSignedDoc.Text = "Save Signed Document";
            this.btnSaveSignedDoc.UseVisualStyleBackColor = true;
            this.btnSaveSignedDoc.Click += new System.EventHandler(this.btnSaveSignedDoc_Click);
            // 
            // lblAddOperatorName
            // 
            this.lblAddOperatorName.AutoSize = true;
            this.lblAddOperatorName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAddOperatorName.Location = new System.Drawing.Point(2, 53);
            this.lblAddOperatorName.Name = "lblAddOperatorName";
            this.lblAddOperatorName.Size = new System.Drawing.Size(187, 13);
            this.lblAddOperatorName.TabIndex = 28;
            this.lblAddOperatorName.Text = "Text to Add to Document Name:";
            // 
            // lblSigningProcess
            // 
            this.lblSigningProcess.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSigningProcess.Location = new System.Drawing.Point(6, -11);
            this.lblSigningProcess.Name = "lblSigningProcess";
            this.lblSigningProcess.Size = new System.Drawing.Size(573, 57);
            this.lblSigningProcess.TabIndex = 0;
            this.lblSigningProcess.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // frmpDocAutoOriginator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(605, 283);
            this.Controls.Add(this.grppDocOriginator);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmpDocAutoOriginator";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "pDoc Annotator Duo Automatic Originator";
            this.TopMost = true;
            this.Deactivate += new System.EventHandler(this.frmpDocAutoOriginator_Deactivate);
            this.Load += new System.EventHandler(this.frmpDocAutoOriginator_Load);
            this.Shown += new System.EventHandler(this.frmpDocAutoOriginator_Shown);
            this.Activated += new System.EventHandler(this.frmpDocAutoOriginator_Activated);
            this.Leave += new System.EventHandler(this.frmpDocAutoOriginator_Leave);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmpDocAutoOriginator_FormClosing);
            this.grppDocOriginator.ResumeLayout(false);
            this.grppDocOriginator.PerformLayout();
            this.grpFieldRequired.ResumeLayout(false);
            this.grpFieldRequired.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.GroupBox grppDocOriginator;
        private System.Windows.Forms.Label lblSigningProcess;
        private System.Windows.Forms.Button btnTerminateSigningSession;
        private System.Windows.Forms.Button btnSaveSignedDoc;
        private System.Windows.Forms.GroupBox grpFieldRequired;
        private System.Windows.Forms.TextBox txtFirstName;
        private System.Windows.Forms.Label lblFirstName;
        private System.Windows.Forms.TextBox txtRoomNumber;
        private System.Windows.Forms.Label lblRoomNumber;
        private System.Windows.Forms.TextBox txtLastName;
        private System.Windows.Forms.Label lblLastName;
        private System.Windows.Forms.Label lblRoomNumMaxLimit;
        private System.Windows.Forms.Label lblLastNameMaxLimit;
        private System.Windows.Forms.Label lblFirstNameMaxLimit;
        private System.Windows.Forms.TextBox txtAddOperatorName;
        private System.Windows.Forms.Label lblTextMaxLength;
        private System.Windows.Forms.Label lblAddOperatorName;
    }
}
