/*
 * A WinForms window that shows a model file's text read-only in a scrollable box, with the file
 * path as its title; a missing file leaves the box empty.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace ModelFileManager
{
    /// <summary>
    /// Shows a model file read-only, with its path as the title.
    /// </summary>
    public class Viewer : Form
    {
        private TextBox txtModel;
        private Button btnClose;
        private System.ComponentModel.IContainer components = null;

        public Viewer(string modelFile)
        {
            InitializeComponent();
            this.Text = modelFile;
            if (File.Exists(modelFile))
                txtModel.Text = File.ReadAllText(modelFile).Replace("\n", Environment.NewLine);
        }

        /// <summary>
        /// btnClose is also the CancelButton, so Escape closes the window the same way.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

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
            this.txtModel = new System.Windows.Forms.TextBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtModel
            // 
            this.txtModel.Location = new System.Drawing.Point(12, 12);
            this.txtModel.Multiline = true;
            this.txtModel.Name = "txtModel";
            this.txtModel.ReadOnly = true;
            this.txtModel.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtModel.Size = new System.Drawing.Size(560, 400);
            this.txtModel.TabIndex = 0;
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(472, 420);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 25);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // Viewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(584, 457);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.txtModel);
            this.Name = "Viewer";
            this.Text = "Viewer";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
