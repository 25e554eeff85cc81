namespace MotorDB
{
    partial class FormSERVO2MotorDB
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSERVO2MotorDB));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageEncRes = new System.Windows.Forms.TabPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxEncRes = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxPitchSize = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButtonMechType2 = new System.Windows.Forms.RadioButton();
            this.radioButtonMechType1 = new System.Windows.Forms.RadioButton();
            this.radioButtonMechType0 = new System.Windows.Forms.RadioButton();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPageEncRes.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add(this.tabPageEncRes);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPageEncRes
            // 
            resources.ApplyResources(this.tabPageEncRes, "tabPageEncRes");
            this.tabPageEncRes.Controls.Add(this.groupBox3);
            this.tabPageEncRes.Controls.Add(this.groupBox2);
            this.tabPageEncRes.Controls.Add(this.groupBox1);
            this.tabPageEncRes.Name = "tabPageEncRes";
            this.tabPageEncRes.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.textBoxEncRes);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // textBoxEncRes
            // 
            resources.ApplyResources(this.textBoxEncRes, "textBoxEncRes");
            this.textBoxEncRes.Name = "textBoxEncRes";
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.textBoxPitchSize);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // textBoxPitchSize
            // 
            resources.ApplyResources(this.textBoxPitchSize, "textBoxPitchSize");
            this.textBoxPitchSize.Name = "textBoxPitchSize";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.radioButtonMechType2);
            this.groupBox1.Controls.Add(this.radioButtonMechType1);
            this.groupBox1.Controls.Add(this.radioButtonMechType0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // radioButtonMechType2
            // 
            resources.ApplyResources(this.radioButtonMechType2, "radioButtonMechType2");
            this.radioButtonMechType2.Name = "radioButtonMechType2";
            this.radioButtonMechType2.TabStop = true;
            this.radioButtonMechType2.UseVisualStyleBackColor = true;
            // 
            // radioButtonMechType1
            // 
            resources.ApplyResources(this.radioButtonMechType1, "radioButtonMechType1");
            this.radioButtonMechType1.Name = "radioButtonMechType1";
            this.radioButtonMechType1.TabStop = true;
            this.radioButtonMechType1.UseVisualStyleBackColor = true;
            // 
            // radioButtonMechType0
            // 
            resources.ApplyResources(this.radioButtonMechType0, "radioButtonMechType0");
            this.radioButtonMechType0.Name = "radioButtonMechType0";
            this.radioButtonMechType0.TabStop = true;
            this.radioButtonMechType0.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // FormSERVO2MotorDB
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSERVO2MotorDB";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.FormSERVO2MotorDB_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPageEncRes.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPageEncRes;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxPitchSize;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radioButtonMechType2;
        private System.Windows.Forms.RadioButton radioButtonMechType1;
        private System.Windows.Forms.RadioButton radioButtonMechType0;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxEncRes;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
    }
}
