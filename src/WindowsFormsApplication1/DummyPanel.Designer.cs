namespace WindowsFormsApplication1 {
    partial class DummyPanel {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DummyPanel));
            this.SSButton = new System.Windows.Forms.Button();
            this.channels_top = new System.Windows.Forms.TextBox();
            this.channels_right = new System.Windows.Forms.TextBox();
            this.channels_left = new System.Windows.Forms.TextBox();
            this.channels_bottom = new System.Windows.Forms.TextBox();
            this.scanTime = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lastImageCounter = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.formatSmall = new System.Windows.Forms.RadioButton();
            this.formatBig = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.colorFields = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // SSButton
            // 
            this.SSButton.Location = new System.Drawing.Point(363, 181);
            this.SSButton.Name = "SSButton";
            this.SSButton.Size = new System.Drawing.Size(75, 23);
            this.SSButton.TabIndex = 3;
            this.SSButton.Text = "start";
            this.SSButton.UseVisualStyleBackColor = true;
            this.SSButton.Click += new System.EventHandler(this.SSButton_Click_1);
            // 
            // channels_top
            // 
            this.channels_top.Enabled = false;
            this.channels_top.Location = new System.Drawing.Point(386, 103);
            this.channels_top.Name = "channels_top";
            this.channels_top.Size = new System.Drawing.Size(30, 20);
            this.channels_top.TabIndex = 4;
            //
            // channels_right
            // 
            this.channels_right.Enabled = false;
            this.channels_right.Location = new System.Drawing.Point(415, 128);
            this.channels_right.Name = "channels_right";
            this.channels_right.Size = new System.Drawing.Size(30, 20);
            this.channels_right.TabIndex = 5;
            // 
            // channels_left
            // 
            this.channels_left.Enabled = false;
            this.channels_left.Location = new System.Drawing.Point(358, 128);
            this.channels_left.Name = "channels_left";
            this.channels_left.Size = new System.Drawing.Size(29, 20);
            this.channels_left.TabIndex = 6;
            // 
            // channels_bottom
            //
            this.channels_bottom.Enabled = false;
            this.channels_bottom.Location = new System.Drawing.Point(386, 155);
            this.channels_bottom.Name = "channels_bottom";
            this.channels_bottom.Size = new System.Drawing.Size(30, 20);
            this.channels_bottom.TabIndex = 7;
            //
            // scanTime
            // 
            this.scanTime.Location = new System.Drawing.Point(474, 183);
            this.scanTime.Name = "scanTime";
            this.scanTime.Size = new System.Drawing.Size(37, 20);
            this.scanTime.TabIndex = 8;
            this.scanTime.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(474, 164);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(66, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Scaninterval";
            // 
            // lastImageCounter
            // 
            this.lastImageCounter.Location = new System.Drawing.Point(576, 183);
            this.lastImageCounter.Name = "lastImageCounter";
            this.lastImageCounter.Size = new System.Drawing.Size(88, 20);
            this.lastImageCounter.TabIndex = 10;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(576, 163);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(88, 13);
            this.label2.TabIndex = 11;
            this.label2.Text = "Altbildverwertung";
            // 
            // formatSmall
            // 
            this.formatSmall.AccessibleName = "tmp";
            this.formatSmall.AutoSize = true;
            this.formatSmall.Location = new System.Drawing.Point(6, 19);
            this.formatSmall.Name = "formatSmall";
            this.formatSmall.Size = new System.Drawing.Size(52, 17);
            this.formatSmall.TabIndex = 13;
            this.formatSmall.Text = "16 : 9";
            this.formatSmall.UseVisualStyleBackColor = true;
            // 
            // formatBig
            //
            this.formatBig.AccessibleName = "tmp";
            this.formatBig.AutoSize = true;
            this.formatBig.Checked = true;
            this.formatBig.Location = new System.Drawing.Point(6, 43);
            this.formatBig.Name = "formatBig";
            this.formatBig.Size = new System.Drawing.Size(58, 17);
            this.formatBig.TabIndex = 14;
            this.formatBig.TabStop = true;
            this.formatBig.Text = "16 : 10";
            this.formatBig.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.formatSmall);
            this.groupBox1.Controls.Add(this.formatBig);
            this.groupBox1.Location = new System.Drawing.Point(169, 128);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(84, 65);
            this.groupBox1.TabIndex = 15;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Bildformat";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(520, 190);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(20, 13);
            this.label3.TabIndex = 16;
            this.label3.Text = "ms";
            // 
            // colorFields
            // 
            this.colorFields.Location = new System.Drawing.Point(632, 75);
            this.colorFields.Name = "colorFields";
            this.colorFields.Size = new System.Drawing.Size(75, 23);
            this.colorFields.TabIndex = 17;
            this.colorFields.Text = "Farbfelder";
            this.colorFields.UseVisualStyleBackColor = true;
            this.colorFields.Click += new System.EventHandler(this.colorFields_Click);
            //
            // DummyPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(846, 264);
            this.Controls.Add(this.colorFields);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lastImageCounter);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.scanTime);
            this.Controls.Add(this.channels_bottom);
            this.Controls.Add(this.channels_left);
            this.Controls.Add(this.channels_right);
            this.Controls.Add(this.channels_top);
            this.Controls.Add(this.SSButton);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DummyPanel";
            this.Text = "DF10CH Ambilight";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button SSButton;
        private System.Windows.Forms.TextBox channels_top;
        private System.Windows.Forms.TextBox channels_right;
        private System.Windows.Forms.TextBox channels_left;
        private System.Windows.Forms.TextBox channels_bottom;
        private System.Windows.Forms.TextBox scanTime;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox lastImageCounter;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton formatSmall;
        private System.Windows.Forms.RadioButton formatBig;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button colorFields;
    }
}
