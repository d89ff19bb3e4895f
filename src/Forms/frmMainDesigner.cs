/*
 * Builds the main window: a header with the two logos, the device list (check box for the active
 * state, icon, name, vendor, group and version date) and a row of buttons for import, delete,
 * options, about and close.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SELBERO.DeviceSelector.Forms {
    partial class frmMain {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.panelHeader = new System.Windows.Forms.Panel();
            this.picHeaderlogo = new System.Windows.Forms.PictureBox();
            this.picLorvinor = new System.Windows.Forms.PictureBox();
            this.lvDevices = new System.Windows.Forms.ListView();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colVendor = new System.Windows.Forms.ColumnHeader();
            this.colGroup = new System.Windows.Forms.ColumnHeader();
            this.colVersionDate = new System.Windows.Forms.ColumnHeader();
            this.imlIcons = new System.Windows.Forms.ImageList(this.components);
            this.panelButtons = new System.Windows.Forms.Panel();
            this.btImport = new System.Windows.Forms.Button();
            this.btDelete = new System.Windows.Forms.Button();
            this.btOptions = new System.Windows.Forms.Button();
            this.btAbout = new System.Windows.Forms.Button();
            this.btClose = new System.Windows.Forms.Button();
            this.panelHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picHeaderlogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLorvinor)).BeginInit();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelHeader
            // 
            this.panelHeader.Controls.Add(this.picLorvinor);
            this.panelHeader.Controls.Add(this.picHeaderlogo);
            this.panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeader.Location = new System.Drawing.Point(0, 0);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new System.Drawing.Size(640, 60);
            this.panelHeader.TabIndex = 0;
            // 
            // picHeaderlogo
            // 
            this.picHeaderlogo.Dock = System.Windows.Forms.DockStyle.Left;
            this.picHeaderlogo.Image = global::SELBERO.DeviceSelector.Properties.Resources.Headerlogo;
            this.picHeaderlogo.Location = new System.Drawing.Point(0, 0);
            this.picHeaderlogo.Name = "picHeaderlogo";
            this.picHeaderlogo.Size = new System.Drawing.Size(240, 60);
            this.picHeaderlogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picHeaderlogo.TabIndex = 0;
            this.picHeaderlogo.TabStop = false;
            // 
            // picLorvinor
            // 
            this.picLorvinor.Dock = System.Windows.Forms.DockStyle.Right;
            this.picLorvinor.Image = global::SELBERO.DeviceSelector.Properties.Resources.LORVINOR;
            this.picLorvinor.Location = new System.Drawing.Point(520, 0);
            this.picLorvinor.Name = "picLorvinor";
            this.picLorvinor.Size = new System.Drawing.Size(120, 60);
            this.picLorvinor.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picLorvinor.TabIndex = 1;
            this.picLorvinor.TabStop = false;
            // 
            // lvDevices
            // 
            this.lvDevices.CheckBoxes = true;
            this.lvDevices.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colName,
            this.colVendor,
            this.colGroup,
            this.colVersionDate});
            this.lvDevices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvDevices.FullRowSelect = true;
            this.lvDevices.HideSelection = false;
            this.lvDevices.Location = new System.Drawing.Point(0, 60);
            this.lvDevices.Name = "lvDevices";
            this.lvDevices.Size = new System.Drawing.Size(640, 326);
            this.lvDevices.SmallImageList = this.imlIcons;
            this.lvDevices.TabIndex = 1;
            this.lvDevices.UseCompatibleStateImageBehavior = false;
            this.lvDevices.View = System.Windows.Forms.View.Details;
            this.lvDevices.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvDevices_ItemChecked);
            // 
            // colName
            // 
            this.colName.Name = "colName";
            this.colName.Text = "Device";
            this.colName.Width = 240;
            // 
            // colVendor
            // 
            this.colVendor.Name = "colVendor";
            this.colVendor.Text = "Vendor";
            this.colVendor.Width = 150;
            // 
            // colGroup
            // 
            this.colGroup.Name = "colGroup";
            this.colGroup.Text = "Group";
            this.colGroup.Width = 130;
            // 
            // colVersionDate
            // 
            this.colVersionDate.Name = "colVersionDate";
            this.colVersionDate.Text = "Version date";
            this.colVersionDate.Width = 90;
            // 
            // imlIcons
            // 
            this.imlIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imlIcons.ImageSize = new System.Drawing.Size(16, 16);
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.btImport);
            this.panelButtons.Controls.Add(this.btDelete);
            this.panelButtons.Controls.Add(this.btOptions);
            this.panelButtons.Controls.Add(this.btAbout);
            this.panelButtons.Controls.Add(this.btClose);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 386);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(640, 34);
            this.panelButtons.TabIndex = 2;
            // 
            // btImport
            // 
            this.btImport.Location = new System.Drawing.Point(6, 6);
            this.btImport.Name = "btImport";
            this.btImport.Size = new System.Drawing.Size(90, 23);
            this.btImport.TabIndex = 0;
            this.btImport.Text = "&Import...";
            this.btImport.UseVisualStyleBackColor = true;
            this.btImport.Click += new System.EventHandler(this.btImport_Click);
            // 
            // btDelete
            // 
            this.btDelete.Location = new System.Drawing.Point(102, 6);
            this.btDelete.Name = "btDelete";
            this.btDelete.Size = new System.Drawing.Size(90, 23);
            this.btDelete.TabIndex = 1;
            this.btDelete.Text = "&Delete";
            this.btDelete.UseVisualStyleBackColor = true;
            this.btDelete.Click += new System.EventHandler(this.btDelete_Click);
            // 
            // btOptions
            // 
            this.btOptions.Location = new System.Drawing.Point(198, 6);
            this.btOptions.Name = "btOptions";
            this.btOptions.Size = new System.Drawing.Size(90, 23);
            this.btOptions.TabIndex = 2;
            this.btOptions.Text = "&Options...";
            this.btOptions.UseVisualStyleBackColor = true;
            this.btOptions.Click += new System.EventHandler(this.btOptions_Click);
            // 
            // btAbout
            // 
            this.btAbout.Location = new System.Drawing.Point(294, 6);
            this.btAbout.Name = "btAbout";
            this.btAbout.Size = new System.Drawing.Size(90, 23);
            this.btAbout.TabIndex = 3;
            this.btAbout.Text = "&About...";
            this.btAbout.UseVisualStyleBackColor = true;
            this.btAbout.Click += new System.EventHandler(this.btAbout_Click);
            // 
            // btClose
            // 
            this.btClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btClose.Location = new System.Drawing.Point(544, 6);
            this.btClose.Name = "btClose";
            this.btClose.Size = new System.Drawing.Size(90, 23);
            this.btClose.TabIndex = 4;
            this.btClose.Text = "&Close";
            this.btClose.UseVisualStyleBackColor = true;
            this.btClose.Click += new System.EventHandler(this.btClose_Click);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(640, 420);
            this.Controls.Add(this.lvDevices);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.panelHeader);
            this.MinimumSize = new System.Drawing.Size(480, 300);
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DeviceSelector";
            this.panelHeader.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picHeaderlogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLorvinor)).EndInit();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        private Panel panelHeader;
        private PictureBox picHeaderlogo;
        private PictureBox picLorvinor;
        /// <summary>
        /// The check boxes show each device's active state, and ItemChecked is wired to the
        /// handler. SmallImageList is imlIcons, so item ImageIndex values refer into it.
        /// </summary>
        private ListView lvDevices;
        private ColumnHeader colName;
        private ColumnHeader colVendor;
        private ColumnHeader colGroup;
        private ColumnHeader colVersionDate;
        /// <summary>
        /// It holds 16x16 icons in 32-bit colour. Because it is created with the components
        /// container, it is disposed with the form.
        /// </summary>
        private ImageList imlIcons;
        private Panel panelButtons;
        private Button btImport;
        private Button btDelete;
        private Button btOptions;
        private Button btAbout;
        /// <summary>
        /// It is anchored top right, so it stays at the right edge when the window is resized.
        /// </summary>
        private Button btClose;
    }
}
