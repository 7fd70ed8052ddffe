using System;

namespace MeldeNia
{
    partial class Main
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.Button btnFiles;
        private System.Windows.Forms.CheckedListBox clbFilesFolders;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button btnFolder;
        private System.Windows.Forms.Button btnSplit;
        private System.Windows.Forms.RadioButton rbSplit;
        private System.Windows.Forms.RadioButton rbMerge;
        private System.Windows.Forms.TextBox txtSaveFilePath;
        private System.Windows.Forms.Button btnSavePath;
        private System.Windows.Forms.Button btnLicence;
        private System.Windows.Forms.CheckBox cbSelect;
        private System.Windows.Forms.Button btnBuy;
        private System.Windows.Forms.Button btnSupport;
        private System.Windows.Forms.Button btnHome;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            this.btnFiles = new System.Windows.Forms.Button();
            this.clbFilesFolders = new System.Windows.Forms.CheckedListBox();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnFolder = new System.Windows.Forms.Button();
            this.btnSplit = new System.Windows.Forms.Button();
            this.rbSplit = new System.Windows.Forms.RadioButton();
            this.rbMerge = new System.Windows.Forms.RadioButton();
            this.txtSaveFilePath = new System.Windows.Forms.TextBox();
            this.btnSavePath = new System.Windows.Forms.Button();
            this.btnLicence = new System.Windows.Forms.Button();
            this.cbSelect = new System.Windows.Forms.CheckBox();
            this.btnBuy = new System.Windows.Forms.Button();
            this.btnSupport = new System.Windows.Forms.Button();
            this.btnHome = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnFiles
            // 
            this.btnFiles.Location = new System.Drawing.Point(12, 46);
            this.btnFiles.Name = "btnFiles";
            this.btnFiles.Size = new System.Drawing.Size(75, 23);
            this.btnFiles.TabIndex = 2;
            this.btnFiles.Text = "Files";
            this.btnFiles.UseVisualStyleBackColor = true;
            this.btnFiles.Click += new System.EventHandler(this.BtnFiles_Click);
            // 
            // clbFilesFolders
            // 
            this.clbFilesFolders.CheckOnClick = true;
            this.clbFilesFolders.ColumnWidth = 200;
            this.clbFilesFolders.FormattingEnabled = true;
            this.clbFilesFolders.Location = new System.Drawing.Point(12, 104);
            this.clbFilesFolders.MultiColumn = true;
            this.clbFilesFolders.Name = "clbFilesFolders";
            this.clbFilesFolders.Size = new System.Drawing.Size(441, 199);
            this.clbFilesFolders.TabIndex = 3;
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(315, 75);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(138, 23);
            this.btnExport.TabIndex = 4;
            this.btnExport.Text = "Merge selected files";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.BtnExport_Click);
            // 
            // btnFolder
            // 
            this.btnFolder.Location = new System.Drawing.Point(12, 75);
            this.btnFolder.Name = "btnFolder";
            this.btnFolder.Size = new System.Drawing.Size(75, 23);
            this.btnFolder.TabIndex = 5;
            this.btnFolder.Text = "Folder";
            this.btnFolder.UseVisualStyleBackColor = true;
            this.btnFolder.Click += new System.EventHandler(this.BtnFolder_Click);
            // 
            // btnSplit
            // 
            this.btnSplit.Location = new System.Drawing.Point(315, 76);
            this.btnSplit.Name = "btnSplit";
            this.btnSplit.Size = new System.Drawing.Size(138, 23);
            this.btnSplit.TabIndex = 6;
            this.btnSplit.Text = "Split selected persons";
            this.btnSplit.UseVisualStyleBackColor = true;
            this.btnSplit.Click += new System.EventHandler(this.BtnSplit_Click);
            // 
            // rbSplit
            // 
            this.rbSplit.AutoSize = true;
            this.rbSplit.Checked = true;
            this.rbSplit.Location = new System.Drawing.Point(13, 15);
            this.rbSplit.Name = "rbSplit";
            this.rbSplit.Size = new System.Drawing.Size(45, 17);
            this.rbSplit.TabIndex = 7;
            this.rbSplit.TabStop = true;
            this.rbSplit.Text = "Split";
            this.rbSplit.UseVisualStyleBackColor = true;
            this.rbSplit.CheckedChanged += new System.EventHandler(this.RbSplit_CheckedChanged);
            // 
            // rbMerge
            // 
            this.rbMerge.AutoSize = true;
            this.rbMerge.Location = new System.Drawing.Point(64, 15);
            this.rbMerge.Name = "rbMerge";
            this.rbMerge.Size = new System.Drawing.Size(55, 17);
            this.rbMerge.TabIndex = 8;
            this.rbMerge.Text = "Merge";
            this.rbMerge.UseVisualStyleBackColor = true;
            this.rbMerge.CheckedChanged += new System.EventHandler(this.RbMerge_CheckedChanged);
            // 
            // txtSaveFilePath
            // 
            this.txtSaveFilePath.Location = new System.Drawing.Point(93, 46);
            this.txtSaveFilePath.Name = "txtSaveFilePath";
            this.txtSaveFilePath.Size = new System.Drawing.Size(216, 20);
            this.txtSaveFilePath.TabIndex = 9;
            // 
            // btnSavePath
            // 
            this.btnSavePath.Location = new System.Drawing.Point(315, 44);
            this.btnSavePath.Name = "btnSavePath";
            this.btnSavePath.Size = new System.Drawing.Size(138, 23);
            this.btnSavePath.TabIndex = 10;
            this.btnSavePath.Text = "Browse (save location)";
            this.btnSavePath.UseVisualStyleBackColor = true;
            this.btnSavePath.Click += new System.EventHandler(this.BtnSavePath_Click);
            // 
            // btnLicence
            // 
            this.btnLicence.Location = new System.Drawing.Point(125, 12);
            this.btnLicence.Name = "btnLicence";
            this.btnLicence.Size = new System.Drawing.Size(105, 23);
            this.btnLicence.TabIndex = 11;
            this.btnLicence.Text = "Enter License";
            this.btnLicence.UseVisualStyleBackColor = true;
            this.btnLicence.Click += new System.EventHandler(this.BtnLicence_Click);
            // 
            // cbSelect
            // 
            this.cbSelect.AutoSize = true;
            this.cbSelect.Location = new System.Drawing.Point(94, 80);
            this.cbSelect.Name = "cbSelect";
            this.cbSelect.Size = new System.Drawing.Size(70, 17);
            this.cbSelect.TabIndex = 12;
            this.cbSelect.Text = "Select All";
            this.cbSelect.UseVisualStyleBackColor = true;
            this.cbSelect.CheckedChanged += new System.EventHandler(this.CbSelect_CheckedChanged);
            // 
            // btnBuy
            // 
            this.btnBuy.Location = new System.Drawing.Point(236, 12);
            this.btnBuy.Name = "btnBuy";
            this.btnBuy.Size = new System.Drawing.Size(38, 23);
            this.btnBuy.TabIndex = 13;
            this.btnBuy.Text = "Buy";
            this.btnBuy.UseVisualStyleBackColor = true;
            this.btnBuy.Click += new System.EventHandler(this.BtnBuy_Click);
            // 
            // btnSupport
            // 
            this.btnSupport.Location = new System.Drawing.Point(315, 12);
            this.btnSupport.Name = "btnSupport";
            this.btnSupport.Size = new System.Drawing.Size(61, 23);
            this.btnSupport.TabIndex = 14;
            this.btnSupport.Text = "Support";
            this.btnSupport.UseVisualStyleBackColor = true;
            this.btnSupport.Click += new System.EventHandler(this.BtnSupport_Click);
            // 
            // btnHome
            // 
            this.btnHome.Location = new System.Drawing.Point(382, 12);
            this.btnHome.Name = "btnHome";
            this.btnHome.Size = new System.Drawing.Size(71, 23);
            this.btnHome.TabIndex = 15;
            this.btnHome.Text = "Webpage";
            this.btnHome.UseVisualStyleBackColor = true;
            this.btnHome.Click += new System.EventHandler(this.BtnHome_Click);
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(460, 307);
            this.Controls.Add(this.btnHome);
            this.Controls.Add(this.btnSupport);
            this.Controls.Add(this.btnBuy);
            this.Controls.Add(this.cbSelect);
            this.Controls.Add(this.btnLicence);
            this.Controls.Add(this.btnSavePath);
            this.Controls.Add(this.txtSaveFilePath);
            this.Controls.Add(this.rbMerge);
            this.Controls.Add(this.rbSplit);
            this.Controls.Add(this.btnSplit);
            this.Controls.Add(this.btnFolder);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.clbFilesFolders);
            this.Controls.Add(this.btnFiles);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Main";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CallaNix Contact Export Tool";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
