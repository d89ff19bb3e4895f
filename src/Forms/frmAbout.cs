namespace SELBERO.DeviceSelector.Forms
{
    using System;
    using System.Windows.Forms;
    using System.Diagnostics;
    using System.Drawing;
    using System.Diagnostics.CodeAnalysis;

    public class frmAbout : frmBaseForm
    {
        #region Constructors (public)

        public frmAbout() : base()
        {
            InitializeComponent();
            // Registered in the constructor because the base form reads its exclusion list in
            // OnLoad.
            AddExcludeTranslateControl(this.lblVersion);
            AddExcludeTranslateControl(this.lblCopyRight);
            // Next, the "%s" in the version label is replaced with Application.ProductVersion, so
            // "DeviceSelector %s" shows the name followed by the product version.
            AddExcludeTranslateControl(this.linkPF);

            /* Set relevant data */
            this.lblVersion.Text = this.lblVersion.Text.Replace("%s", Application.ProductVersion);

        }

        #endregion

        #region Methods (public static)

        public static void FactoryShowDialog(IWin32Window parent)
        {
            // The using block disposes the form, because a form shown with ShowDialog is not
            // disposed when it closes.
            using (var frm = new frmAbout())
            {
                frm.ShowDialog(parent);
            }
        }

        #endregion

        #region Fields (private)
        /// <summary>
        /// btOk has DialogResult OK and is both AcceptButton and CancelButton, so Enter, Esc and a
        /// click all close the dialog.
        /// </summary>
        private System.Windows.Forms.Button btOk;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.LinkLabel linkPF;
        private System.Windows.Forms.Label lblCopyRight;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #endregion
        
        #region Methods (protected)

        /// <summary>
        /// components holds designer-created components and is released only on an explicit
        /// dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        #endregion

        #region Control Event Handlers (private)

        private void linkPF_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The link label's text, with a scheme prefix, is handed to Process.Start for the
            // shell to open.
            Process.Start("HTTP:\\\\" + this.linkPF.Text);
        }
        #endregion

        #region Methods (private)

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "ChangeDesigner only")]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAbout));
            this.btOk = new System.Windows.Forms.Button();
            this.lblVersion = new System.Windows.Forms.Label();
            this.linkPF = new System.Windows.Forms.LinkLabel();
            this.lblCopyRight = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // btOk
            // 
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOk.Location = new System.Drawing.Point(208, 83);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(72, 24);
            this.btOk.TabIndex = 0;
            this.btOk.Text = "&OK";
            // 
            // lblVersion
            // 
            this.lblVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVersion.Location = new System.Drawing.Point(63, 24);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(217, 24);
            this.lblVersion.TabIndex = 2;
            this.lblVersion.Tag = "NOLANG";
            this.lblVersion.Text = "DeviceSelector %s";
            // 
            // linkPF
            // 
            this.linkPF.Location = new System.Drawing.Point(66, 64);
            this.linkPF.Name = "linkPF";
            this.linkPF.Size = new System.Drawing.Size(182, 16);
            this.linkPF.TabIndex = 3;
            this.linkPF.TabStop = true;
            this.linkPF.Tag = "NOLANG";
            this.linkPF.Text = "www.devicevendor.example";
            this.linkPF.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkPF_LinkClicked);
            // 
            // lblCopyRight
            // 
            this.lblCopyRight.Location = new System.Drawing.Point(66, 48);
            this.lblCopyRight.Name = "lblCopyRight";
            this.lblCopyRight.Size = new System.Drawing.Size(214, 16);
            this.lblCopyRight.TabIndex = 4;
            this.lblCopyRight.Tag = "NOLANG";
            this.lblCopyRight.Text = "@ 2022 Sample Device Vendor SE";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(8, 16);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(40, 40);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // frmAbout
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btOk;
            this.ClientSize = new System.Drawing.Size(292, 113);
            this.Controls.Add(this.lblCopyRight);
            this.Controls.Add(this.linkPF);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAbout";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
