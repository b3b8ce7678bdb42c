namespace MacroRailTest
{
    partial class frmPrincipal
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.edTest = new System.Windows.Forms.TextBox();
            this.lbTest = new System.Windows.Forms.Label();
            this.btStart = new System.Windows.Forms.Button();
            this.btUp = new System.Windows.Forms.Button();
            this.btDown = new System.Windows.Forms.Button();
            this.btAntihorario = new System.Windows.Forms.CheckBox();
            this.rbUnipolar = new System.Windows.Forms.RadioButton();
            this.rbBipolarA = new System.Windows.Forms.RadioButton();
            this.rbServoMotor = new System.Windows.Forms.RadioButton();
            this.rbStackShot = new System.Windows.Forms.RadioButton();
            this.lbEngine = new System.Windows.Forms.Label();
            this.listaPasos = new System.Windows.Forms.ListBox();
            this.lbPasosMotor = new System.Windows.Forms.Label();
            this.edNumPasos = new System.Windows.Forms.TextBox();
            this.rbBipolarB = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // edTest
            // 
            this.edTest.Location = new System.Drawing.Point(16, 34);
            this.edTest.Multiline = true;
            this.edTest.Name = "edTest";
            this.edTest.ReadOnly = true;
            this.edTest.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.edTest.Size = new System.Drawing.Size(498, 359);
            this.edTest.TabIndex = 1;
            // 
            // lbTest
            // 
            this.lbTest.AutoSize = true;
            this.lbTest.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbTest.Location = new System.Drawing.Point(16, 14);
            this.lbTest.Name = "lbTest";
            this.lbTest.Size = new System.Drawing.Size(57, 13);
            this.lbTest.TabIndex = 0;
            this.lbTest.Text = "Test log:";
            // 
            // btStart
            // 
            this.btStart.Enabled = false;
            this.btStart.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btStart.Location = new System.Drawing.Point(528, 350);
            this.btStart.Name = "btStart";
            this.btStart.Size = new System.Drawing.Size(98, 43);
            this.btStart.TabIndex = 11;
            this.btStart.Text = "Start test";
            this.btStart.UseVisualStyleBackColor = true;
            this.btStart.Click += new System.EventHandler(this.btStart_Click);
            // 
            // btUp
            // 
            this.btUp.Enabled = false;
            this.btUp.Location = new System.Drawing.Point(526, 215);
            this.btUp.Name = "btUp";
            this.btUp.Size = new System.Drawing.Size(48, 34);
            this.btUp.TabIndex = 8;
            this.btUp.Text = "Up";
            this.btUp.UseVisualStyleBackColor = true;
            this.btUp.Click += new System.EventHandler(this.btUp_Click);
            // 
            // btDown
            // 
            this.btDown.Enabled = false;
            this.btDown.Location = new System.Drawing.Point(526, 253);
            this.btDown.Name = "btDown";
            this.btDown.Size = new System.Drawing.Size(48, 34);
            this.btDown.TabIndex = 9;
            this.btDown.Text = "Down";
            this.btDown.UseVisualStyleBackColor = true;
            this.btDown.Click += new System.EventHandler(this.btDown_Click);
            // 
            // btAntihorario
            // 
            this.btAntihorario.AutoSize = true;
            this.btAntihorario.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btAntihorario.Enabled = false;
            this.btAntihorario.Location = new System.Drawing.Point(520, 295);
            this.btAntihorario.Name = "btAntihorario";
            this.btAntihorario.Size = new System.Drawing.Size(110, 17);
            this.btAntihorario.TabIndex = 10;
            this.btAntihorario.Text = "Counterclockwise";
            this.btAntihorario.UseVisualStyleBackColor = true;
            // 
            // rbUnipolar
            // 
            this.rbUnipolar.AutoSize = true;
            this.rbUnipolar.Checked = true;
            this.rbUnipolar.Location = new System.Drawing.Point(537, 34);
            this.rbUnipolar.Name = "rbUnipolar";
            this.rbUnipolar.Size = new System.Drawing.Size(64, 17);
            this.rbUnipolar.TabIndex = 4;
            this.rbUnipolar.TabStop = true;
            this.rbUnipolar.Text = "Unipolar";
            this.rbUnipolar.UseVisualStyleBackColor = true;
            this.rbUnipolar.CheckedChanged += new System.EventHandler(this.rbUnipolar_CheckedChanged);
            // 
            // rbBipolarA
            // 
            this.rbBipolarA.AutoSize = true;
            this.rbBipolarA.Location = new System.Drawing.Point(537, 53);
            this.rbBipolarA.Name = "rbBipolarA";
            this.rbBipolarA.Size = new System.Drawing.Size(67, 17);
            this.rbBipolarA.TabIndex = 5;
            this.rbBipolarA.Text = "Bipolar A";
            this.rbBipolarA.UseVisualStyleBackColor = true;
            this.rbBipolarA.CheckedChanged += new System.EventHandler(this.rbBipolarA_CheckedChanged);
            // 
            // rbServoMotor
            // 
            this.rbServoMotor.AutoSize = true;
            this.rbServoMotor.Enabled = false;
            this.rbServoMotor.Location = new System.Drawing.Point(537, 91);
            this.rbServoMotor.Name = "rbServoMotor";
            this.rbServoMotor.Size = new System.Drawing.Size(79, 17);
            this.rbServoMotor.TabIndex = 6;
            this.rbServoMotor.Text = "Servomotor";
            this.rbServoMotor.UseVisualStyleBackColor = true;
            // 
            // rbStackShot
            // 
            this.rbStackShot.AutoSize = true;
            this.rbStackShot.Location = new System.Drawing.Point(537, 110);
            this.rbStackShot.Name = "rbStackShot";
            this.rbStackShot.Size = new System.Drawing.Size(78, 17);
            this.rbStackShot.TabIndex = 7;
            this.rbStackShot.Text = "Stack Shot";
            this.rbStackShot.UseVisualStyleBackColor = true;
            this.rbStackShot.CheckedChanged += new System.EventHandler(this.rbStackShot_CheckedChanged);
            // 
            // lbEngine
            // 
            this.lbEngine.AutoSize = true;
            this.lbEngine.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbEngine.Location = new System.Drawing.Point(534, 14);
            this.lbEngine.Name = "lbEngine";
            this.lbEngine.Size = new System.Drawing.Size(82, 13);
            this.lbEngine.TabIndex = 3;
            this.lbEngine.Text = "Engine Type:";
            // 
            // listaPasos
            // 
            this.listaPasos.FormattingEnabled = true;
            this.listaPasos.Items.AddRange(new object[] {
            "48 - 7,5º",
            "96 - 3,75º",
            "100 - 3,6º",
            "200 - 1,8º",
            "400 - 0,9º",
            "600 - 0,6º",
            "800 - 0,458º"});
            this.listaPasos.Location = new System.Drawing.Point(537, 155);
            this.listaPasos.Name = "listaPasos";
            this.listaPasos.Size = new System.Drawing.Size(76, 30);
            this.listaPasos.TabIndex = 13;
            this.listaPasos.SelectedIndexChanged += new System.EventHandler(this.listaPasos_SelectedIndexChanged);
            // 
            // lbPasosMotor
            // 
            this.lbPasosMotor.AutoSize = true;
            this.lbPasosMotor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbPasosMotor.Location = new System.Drawing.Point(534, 139);
            this.lbPasosMotor.Name = "lbPasosMotor";
            this.lbPasosMotor.Size = new System.Drawing.Size(84, 13);
            this.lbPasosMotor.TabIndex = 12;
            this.lbPasosMotor.Text = "Engine steps:";
            // 
            // edNumPasos
            // 
            this.edNumPasos.Location = new System.Drawing.Point(580, 239);
            this.edNumPasos.MaxLength = 4;
            this.edNumPasos.Name = "edNumPasos";
            this.edNumPasos.Size = new System.Drawing.Size(46, 20);
            this.edNumPasos.TabIndex = 14;
            this.edNumPasos.Text = "1";
            // 
            // rbBipolarB
            // 
            this.rbBipolarB.AutoSize = true;
            this.rbBipolarB.Location = new System.Drawing.Point(537, 72);
            this.rbBipolarB.Name = "rbBipolarB";
            this.rbBipolarB.Size = new System.Drawing.Size(67, 17);
            this.rbBipolarB.TabIndex = 15;
            this.rbBipolarB.Text = "Bipolar B";
            this.rbBipolarB.UseVisualStyleBackColor = true;
            this.rbBipolarB.CheckedChanged += new System.EventHandler(this.rbBipolarB_CheckedChanged);
            // 
            // frmPrincipal
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(638, 401);
            this.Controls.Add(this.rbBipolarB);
            this.Controls.Add(this.edNumPasos);
            this.Controls.Add(this.listaPasos);
            this.Controls.Add(this.lbPasosMotor);
            this.Controls.Add(this.lbEngine);
            this.Controls.Add(this.rbServoMotor);
            this.Controls.Add(this.rbStackShot);
            this.Controls.Add(this.rbBipolarA);
            this.Controls.Add(this.rbUnipolar);
            this.Controls.Add(this.btAntihorario);
            this.Controls.Add(this.btDown);
            this.Controls.Add(this.btUp);
            this.Controls.Add(this.btStart);
            this.Controls.Add(this.lbTest);
            this.Controls.Add(this.edTest);
            this.Name = "frmPrincipal";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MacroRail Test v.1.0.0.2";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmPrincipal_FormClosed);
            this.Load += new System.EventHandler(this.frmPrincipal_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.TextBox edTest;
        private System.Windows.Forms.Label lbTest;
        private System.Windows.Forms.Button btStart;
        private System.Windows.Forms.Button btUp;
        private System.Windows.Forms.Button btDown;
        internal System.Windows.Forms.CheckBox btAntihorario;
        private System.Windows.Forms.RadioButton rbUnipolar;
        private System.Windows.Forms.RadioButton rbBipolarA;
        private System.Windows.Forms.RadioButton rbServoMotor;
        private System.Windows.Forms.RadioButton rbStackShot;
        private System.Windows.Forms.Label lbEngine;
        internal System.Windows.Forms.ListBox listaPasos;
        internal System.Windows.Forms.Label lbPasosMotor;
        private System.Windows.Forms.TextBox edNumPasos;
        private System.Windows.Forms.RadioButton rbBipolarB;
    }
}
