namespace MotorDB
{
    partial class FormSERVOMotorDB
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 리소스를 정리합니다.
        /// </summary>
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
        /// Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSERVOMotorDB));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageParam = new System.Windows.Forms.TabPage();
            this.textBoxParam9 = new System.Windows.Forms.TextBox();
            this.labelParam9 = new System.Windows.Forms.Label();
            this.textBoxParam8 = new System.Windows.Forms.TextBox();
            this.labelParam8 = new System.Windows.Forms.Label();
            this.textBoxParam7 = new System.Windows.Forms.TextBox();
            this.labelParam7 = new System.Windows.Forms.Label();
            this.textBoxParam6 = new System.Windows.Forms.TextBox();
            this.labelParam6 = new System.Windows.Forms.Label();
            this.textBoxParam5 = new System.Windows.Forms.TextBox();
            this.labelParam5 = new System.Windows.Forms.Label();
            this.textBoxParam4 = new System.Windows.Forms.TextBox();
            this.labelParam4 = new System.Windows.Forms.Label();
            this.textBoxParam3 = new System.Windows.Forms.TextBox();
            this.labelParam3 = new System.Windows.Forms.Label();
            this.textBoxParam2 = new System.Windows.Forms.TextBox();
            this.labelParam2 = new System.Windows.Forms.Label();
            this.textBoxParam1 = new System.Windows.Forms.TextBox();
            this.labelParam1 = new System.Windows.Forms.Label();
            this.tabPageAdvance = new System.Windows.Forms.TabPage();
            this.textBoxADVParam9 = new System.Windows.Forms.TextBox();
            this.labelADVParam9 = new System.Windows.Forms.Label();
            this.textBoxADVParam8 = new System.Windows.Forms.TextBox();
            this.labelADVParam8 = new System.Windows.Forms.Label();
            this.textBoxADVParam7 = new System.Windows.Forms.TextBox();
            this.labelADVParam7 = new System.Windows.Forms.Label();
            this.textBoxADVParam6 = new System.Windows.Forms.TextBox();
            this.labelADVParam6 = new System.Windows.Forms.Label();
            this.textBoxADVParam5 = new System.Windows.Forms.TextBox();
            this.labelADVParam5 = new System.Windows.Forms.Label();
            this.textBoxADVParam4 = new System.Windows.Forms.TextBox();
            this.labelADVParam4 = new System.Windows.Forms.Label();
            this.textBoxADVParam3 = new System.Windows.Forms.TextBox();
            this.labelADVParam3 = new System.Windows.Forms.Label();
            this.textBoxADVParam2 = new System.Windows.Forms.TextBox();
            this.labelADVParam2 = new System.Windows.Forms.Label();
            this.textBoxADVParam1 = new System.Windows.Forms.TextBox();
            this.labelADVParam1 = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPageParam.SuspendLayout();
            this.tabPageAdvance.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add(this.tabPageParam);
            this.tabControl1.Controls.Add(this.tabPageAdvance);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPageParam
            // 
            resources.ApplyResources(this.tabPageParam, "tabPageParam");
            this.tabPageParam.Controls.Add(this.textBoxParam9);
            this.tabPageParam.Controls.Add(this.labelParam9);
            this.tabPageParam.Controls.Add(this.textBoxParam8);
            this.tabPageParam.Controls.Add(this.labelParam8);
            this.tabPageParam.Controls.Add(this.textBoxParam7);
            this.tabPageParam.Controls.Add(this.labelParam7);
            this.tabPageParam.Controls.Add(this.textBoxParam6);
            this.tabPageParam.Controls.Add(this.labelParam6);
            this.tabPageParam.Controls.Add(this.textBoxParam5);
            this.tabPageParam.Controls.Add(this.labelParam5);
            this.tabPageParam.Controls.Add(this.textBoxParam4);
            this.tabPageParam.Controls.Add(this.labelParam4);
            this.tabPageParam.Controls.Add(this.textBoxParam3);
            this.tabPageParam.Controls.Add(this.labelParam3);
            this.tabPageParam.Controls.Add(this.textBoxParam2);
            this.tabPageParam.Controls.Add(this.labelParam2);
            this.tabPageParam.Controls.Add(this.textBoxParam1);
            this.tabPageParam.Controls.Add(this.labelParam1);
            this.tabPageParam.Name = "tabPageParam";
            this.tabPageParam.UseVisualStyleBackColor = true;
            // 
            // textBoxParam9
            // 
            resources.ApplyResources(this.textBoxParam9, "textBoxParam9");
            this.textBoxParam9.Name = "textBoxParam9";
            // 
            // labelParam9
            // 
            resources.ApplyResources(this.labelParam9, "labelParam9");
            this.labelParam9.Name = "labelParam9";
            // 
            // textBoxParam8
            // 
            resources.ApplyResources(this.textBoxParam8, "textBoxParam8");
            this.textBoxParam8.Name = "textBoxParam8";
            // 
            // labelParam8
            // 
            resources.ApplyResources(this.labelParam8, "labelParam8");
            this.labelParam8.Name = "labelParam8";
            // 
            // textBoxParam7
            // 
            resources.ApplyResources(this.textBoxParam7, "textBoxParam7");
            this.textBoxParam7.Name = "textBoxParam7";
            // 
            // labelParam7
            // 
            resources.ApplyResources(this.labelParam7, "labelParam7");
            this.labelParam7.Name = "labelParam7";
            // 
            // textBoxParam6
            // 
            resources.ApplyResources(this.textBoxParam6, "textBoxParam6");
            this.textBoxParam6.Name = "textBoxParam6";
            // 
            // labelParam6
            // 
            resources.ApplyResources(this.labelParam6, "labelParam6");
            this.labelParam6.Name = "labelParam6";
            // 
            // textBoxParam5
            // 
            resources.ApplyResources(this.textBoxParam5, "textBoxParam5");
            this.textBoxParam5.Name = "textBoxParam5";
            // 
            // labelParam5
            // 
            resources.ApplyResources(this.labelParam5, "labelParam5");
            this.labelParam5.Name = "labelParam5";
            // 
            // textBoxParam4
            // 
            resources.ApplyResources(this.textBoxParam4, "textBoxParam4");
            this.textBoxParam4.Name = "textBoxParam4";
            // 
            // labelParam4
            // 
            resources.ApplyResources(this.labelParam4, "labelParam4");
            this.labelParam4.Name = "labelParam4";
            // 
            // textBoxParam3
            // 
            resources.ApplyResources(this.textBoxParam3, "textBoxParam3");
            this.textBoxParam3.Name = "textBoxParam3";
            // 
            // labelParam3
            // 
            resources.ApplyResources(this.labelParam3, "labelParam3");
            this.labelParam3.Name = "labelParam3";
            // 
            // textBoxParam2
            // 
            resources.ApplyResources(this.textBoxParam2, "textBoxParam2");
            this.textBoxParam2.Name = "textBoxParam2";
            this.textBoxParam2.ReadOnly = true;
            // 
            // labelParam2
            // 
            resources.ApplyResources(this.labelParam2, "labelParam2");
            this.labelParam2.Name = "labelParam2";
            // 
            // textBoxParam1
            // 
            resources.ApplyResources(this.textBoxParam1, "textBoxParam1");
            this.textBoxParam1.Name = "textBoxParam1";
            this.textBoxParam1.ReadOnly = true;
            // 
            // labelParam1
            // 
            resources.ApplyResources(this.labelParam1, "labelParam1");
            this.labelParam1.Name = "labelParam1";
            // 
            // tabPageAdvance
            // 
            resources.ApplyResources(this.tabPageAdvance, "tabPageAdvance");
            this.tabPageAdvance.Controls.Add(this.textBoxADVParam9);
            this.tabPageAdvance.Controls.Add(this.labelADVParam9);
            this.tabPageAdvance.Controls.Add(this.textBoxADVParam8);
            this.tabPageAdvance.Controls.Add(this.labelADVParam8);
            this.tabPageAdvance.Controls.Add(this.textBoxADVParam7);
            this.tabPageAdvance.Controls.Add(this.labelADVParam7);
            this.tabPageAdvance.Controls.Add(this.textBoxADVParam6);
            this.tabPageAdvance.Controls.Add(this.labelADVParam6);
            this.tabPageAdvance.Controls.Add(this.textBoxADVParam5);
            this.tabPageAdvance.Controls.Add(this.labelADVParam5);
            this.tabPageAdvance.Controls.Add(this.textBoxADVParam4);
            this.tabPageAdvance.Controls.Add(this.labelADVParam4);
            this.tabPageAdvance.Controls.Add(this.textBoxADVParam3);
            this.tabPageAdvance.Controls.Add(this.labelADVParam3);
            this.tabPageAdvance.Controls.Add(this.textBoxADVParam2);
            this.tabPageAdvance.Controls.Add(this.labelADVParam2);
            this.tabPageAdvance.Controls.Add(this.textBoxADVParam1);
            this.tabPageAdvance.Controls.Add(this.labelADVParam1);
            this.tabPageAdvance.Name = "tabPageAdvance";
            this.tabPageAdvance.UseVisualStyleBackColor = true;
            // 
            // textBoxADVParam9
            // 
            resources.ApplyResources(this.textBoxADVParam9, "textBoxADVParam9");
            this.textBoxADVParam9.Name = "textBoxADVParam9";
            // 
            // labelADVParam9
            // 
            resources.ApplyResources(this.labelADVParam9, "labelADVParam9");
            this.labelADVParam9.Name = "labelADVParam9";
            // 
            // textBoxADVParam8
            // 
            resources.ApplyResources(this.textBoxADVParam8, "textBoxADVParam8");
            this.textBoxADVParam8.Name = "textBoxADVParam8";
            // 
            // labelADVParam8
            // 
            resources.ApplyResources(this.labelADVParam8, "labelADVParam8");
            this.labelADVParam8.Name = "labelADVParam8";
            // 
            // textBoxADVParam7
            // 
            resources.ApplyResources(this.textBoxADVParam7, "textBoxADVParam7");
            this.textBoxADVParam7.Name = "textBoxADVParam7";
            // 
            // labelADVParam7
            // 
            resources.ApplyResources(this.labelADVParam7, "labelADVParam7");
            this.labelADVParam7.Name = "labelADVParam7";
            // 
            // textBoxADVParam6
            // 
            resources.ApplyResources(this.textBoxADVParam6, "textBoxADVParam6");
            this.textBoxADVParam6.Name = "textBoxADVParam6";
            // 
            // labelADVParam6
            // 
            resources.ApplyResources(this.labelADVParam6, "labelADVParam6");
            this.labelADVParam6.Name = "labelADVParam6";
            // 
            // textBoxADVParam5
            // 
            resources.ApplyResources(this.textBoxADVParam5, "textBoxADVParam5");
            this.textBoxADVParam5.Name = "textBoxADVParam5";
            // 
            // labelADVParam5
            // 
            resources.ApplyResources(this.labelADVParam5, "labelADVParam5");
            this.labelADVParam5.Name = "labelADVParam5";
            // 
            // textBoxADVParam4
            // 
            resources.ApplyResources(this.textBoxADVParam4, "textBoxADVParam4");
            this.textBoxADVParam4.Name = "textBoxADVParam4";
            // 
            // labelADVParam4
            // 
            resources.ApplyResources(this.labelADVParam4, "labelADVParam4");
            this.labelADVParam4.Name = "labelADVParam4";
            // 
            // textBoxADVParam3
            // 
            resources.ApplyResources(this.textBoxADVParam3, "textBoxADVParam3");
            this.textBoxADVParam3.Name = "textBoxADVParam3";
            // 
            // labelADVParam3
            // 
            resources.ApplyResources(this.labelADVParam3, "labelADVParam3");
            this.labelADVParam3.Name = "labelADVParam3";
            // 
            // textBoxADVParam2
            // 
            resources.ApplyResources(this.textBoxADVParam2, "textBoxADVParam2");
            this.textBoxADVParam2.Name = "textBoxADVParam2";
            // 
            // labelADVParam2
            // 
            resources.ApplyResources(this.labelADVParam2, "labelADVParam2");
            this.labelADVParam2.Name = "labelADVParam2";
            // 
            // textBoxADVParam1
            // 
            resources.ApplyResources(this.textBoxADVParam1, "textBoxADVParam1");
            this.textBoxADVParam1.Name = "textBoxADVParam1";
            this.textBoxADVParam1.ReadOnly = true;
            // 
            // labelADVParam1
            // 
            resources.ApplyResources(this.labelADVParam1, "labelADVParam1");
            this.labelADVParam1.Name = "labelADVParam1";
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // FormSERVOMotorDB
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
            this.Name = "FormSERVOMotorDB";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.FormSERVOMotorDB_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPageParam.ResumeLayout(false);
            this.tabPageParam.PerformLayout();
            this.tabPageAdvance.ResumeLayout(false);
            this.tabPageAdvance.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPageParam;
        private System.Windows.Forms.TabPage tabPageAdvance;
        private System.Windows.Forms.TextBox textBoxParam2;
        private System.Windows.Forms.Label labelParam2;
        private System.Windows.Forms.TextBox textBoxParam1;
        private System.Windows.Forms.Label labelParam1;
        private System.Windows.Forms.TextBox textBoxParam9;
        private System.Windows.Forms.Label labelParam9;
        private System.Windows.Forms.TextBox textBoxParam8;
        private System.Windows.Forms.Label labelParam8;
        private System.Windows.Forms.TextBox textBoxParam7;
        private System.Windows.Forms.Label labelParam7;
        private System.Windows.Forms.TextBox textBoxParam6;
        private System.Windows.Forms.Label labelParam6;
        private System.Windows.Forms.TextBox textBoxParam5;
        private System.Windows.Forms.Label labelParam5;
        private System.Windows.Forms.TextBox textBoxParam4;
        private System.Windows.Forms.Label labelParam4;
        private System.Windows.Forms.TextBox textBoxParam3;
        private System.Windows.Forms.Label labelParam3;
        private System.Windows.Forms.TextBox textBoxADVParam9;
        private System.Windows.Forms.Label labelADVParam9;
        private System.Windows.Forms.TextBox textBoxADVParam8;
        private System.Windows.Forms.Label labelADVParam8;
        private System.Windows.Forms.TextBox textBoxADVParam7;
        private System.Windows.Forms.Label labelADVParam7;
        private System.Windows.Forms.TextBox textBoxADVParam6;
        private System.Windows.Forms.Label labelADVParam6;
        private System.Windows.Forms.TextBox textBoxADVParam5;
        private System.Windows.Forms.Label labelADVParam5;
        private System.Windows.Forms.TextBox textBoxADVParam4;
        private System.Windows.Forms.Label labelADVParam4;
        private System.Windows.Forms.TextBox textBoxADVParam3;
        private System.Windows.Forms.Label labelADVParam3;
        private System.Windows.Forms.TextBox textBoxADVParam2;
        private System.Windows.Forms.Label labelADVParam2;
        private System.Windows.Forms.TextBox textBoxADVParam1;
        private System.Windows.Forms.Label labelADVParam1;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
