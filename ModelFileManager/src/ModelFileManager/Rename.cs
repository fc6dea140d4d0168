/*
 * A modal WinForms dialog that shows a model's current name, read with Common.GetModelName, in an
 * editable box. OK, or Enter through AcceptButton, copies the box into _modelName and closes the
 * form with DialogResult.OK; Cancel or Escape closes it with Cancel and leaves _modelName
 * untouched.
 */
using System;
using System.Windows.Forms;

namespace ModelFileManager
{
    /// <summary>
    /// Asks for a model's new name, starting from its current one. On OK the typed name is in
    /// _modelName.
    /// </summary>
    public class Rename : Form
    {
        /// <summary>
        /// Stays "" unless OK was clicked, so callers should check the dialog result before using
        /// it.
        /// </summary>
        public string _modelName = "";
        private Label label1;
        private TextBox txtModelName;
        private Button btnOK;
        private Button btnCancel;
        private System.ComponentModel.IContainer components = null;

        public Rename(string modelFile)
        {
            InitializeComponent();
            txtModelName.Text = Common.GetModelName(modelFile);
        }

        /// <summary>
        /// The typed text is taken as is; an empty or unchanged name is not rejected here.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            _modelName = txtModelName.Text;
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
            this.label1 = new System.Windows.Forms.Label();
            this.txtModelName = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(70, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Model &Name:";
            // 
            // txtModelName
            // 
            this.txtModelName.Location = new System.Drawing.Point(90, 12);
            this.txtModelName.Name = "txtModelName";
            this.txtModelName.Size = new System.Drawing.Size(246, 20);
            this.txtModelName.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(130, 45);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 25);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(236, 45);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 25);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // Rename
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(350, 82);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtModelName);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Rename";
            this.Text = "Rename Model";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
