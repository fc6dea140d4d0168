/*
 * A WinForms dialog that restores model files from a backup set, a subfolder of BackupDirectory,
 * into ModelDirectory. The caller sets both paths before showing it, since the Load handler lists
 * the sets and the existing slots right away. Choosing a set fills the model list with "ALL" plus
 * that set's non-empty slots, and choosing a single model enables the destination list. The
 * Restore button checks the choices in order, asks for confirmation, copies files and sets
 * DialogResult to OK, which closes the form; on No or an error the form stays open.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace ModelFileManager
{
    /// <summary>
    /// Restores all models, or one model into a chosen slot, from a backup set (a folder in
    /// BackupDirectory) into ModelDirectory. Closes with OK once files were restored.
    /// </summary>
    public class Restore : Form
    {
        /// <summary>
        /// Both paths must be set before the form loads; an empty BackupDirectory makes
        /// Directory.GetDirectories throw in Restore_Load.
        /// </summary>
        public string BackupDirectory = "";
        public string ModelDirectory = "";
        private Label label1;
        private Label label2;
        private Label label3;
        private ComboBox cboBackupSets;
        private ComboBox cboModels;
        private ComboBox cboDestinations;
        private Button btnRestore;
        private Button btnCancel;
        private System.ComponentModel.IContainer components = null;

        public Restore()
        {
            InitializeComponent();
        }

        private void Restore_Load(object sender, EventArgs e)
        {
            // Only folder names are listed; SelectedSet joins the chosen name back onto
            // BackupDirectory.
            foreach (string dir in Directory.GetDirectories(BackupDirectory))
                cboBackupSets.Items.Add(Path.GetFileName(dir));
            // Destinations are live slots 1 to Common.MAX_MODELS whose file exists, labelled "N -
            // name" so ModelNo can read N back.
            for (int i = 1; i <= Common.MAX_MODELS; i++)
            {
                string modelFile = Path.Combine(ModelDirectory, "model" + i.ToString() + ".ini");
                if (File.Exists(modelFile))
                    cboDestinations.Items.Add(i.ToString() + " - " + Common.GetModelName(modelFile));
            }
        }

        private void cboBackupSets_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebuilding the list drops the previous selection, so a model must be picked again
            // for each set, and destinations stay disabled until then.
            cboModels.Items.Clear();
            cboModels.Items.Add("ALL");
            for (int i = 1; i <= Common.MAX_MODELS; i++)
            {
                string modelName = Common.GetModelName(Path.Combine(SelectedSet(), "model" + i.ToString() + ".ini"));
                // Empty slots in the set are not offered as a source.
                if (modelName != "" && modelName != "NONE")
                    cboModels.Items.Add(i.ToString() + " - " + modelName);
            }
            cboModels.Enabled = true;
            cboDestinations.Enabled = false;
        }

        private void cboModels_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A destination slot is only needed when a single model is restored.
            cboDestinations.Enabled = (string)cboModels.SelectedItem != "ALL";
        }

        private void btnRestore_Click(object sender, EventArgs e)
        {
            try
            {
                if (cboBackupSets.SelectedIndex < 0)
                    MessageBox.Show("Must select backup to restore from.", "Sorry", MessageBoxButtons.OK, MessageBoxIcon.Information);
                else if (cboModels.SelectedIndex < 0)
                    MessageBox.Show("Must select model(s) to restore.", "Sorry", MessageBoxButtons.OK, MessageBoxIcon.Information);
                else if ((string)cboModels.SelectedItem == "ALL")
                {
                    if (MessageBox.Show("Are you SURE you want to restore ALL MODELS from the [" + cboBackupSets.SelectedItem + "] backup?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        // Every file in ModelDirectory is deleted before the set is copied in, so
                        // files the set lacks are gone afterwards, and File.Copy, which does not
                        // overwrite, finds no name already taken.
                        foreach (string file in Directory.GetFiles(ModelDirectory))
                            File.Delete(file);
                        foreach (string file in Directory.GetFiles(SelectedSet()))
                            File.Copy(file, Path.Combine(ModelDirectory, Path.GetFileName(file)));
                        // Setting DialogResult on a modal form closes it; answering No leaves the
                        // form open for another choice.
                        DialogResult = DialogResult.OK;
                    }
                }
                else if (cboDestinations.SelectedIndex < 0)
                    MessageBox.Show("Select a model slot to restore to.", "Sorry", MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                {
                    string model = (string)cboModels.SelectedItem;
                    int toModelNo = ModelNo((string)cboDestinations.SelectedItem);
                    // The shown name is everything after the first "-", trimmed: "1 - Old" gives
                    // "Old".
                    if (MessageBox.Show("Are you SURE you want to restore model [" + model.Substring(model.IndexOf("-") + 1).Trim() + "] from [" + cboBackupSets.SelectedItem + "] over model slot #" + toModelNo.ToString() + "?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        string toPath = Path.Combine(ModelDirectory, "model" + toModelNo.ToString() + ".ini");
                        // The target is removed first because File.Copy without overwrite throws
                        // when it exists; File.Delete does not throw for a missing file.
                        File.Delete(toPath);
                        // The source slot comes from the model entry and the target from the
                        // destination, so "1 - Old" onto "2 - Heli" copies the set's model1.ini
                        // over model2.ini.
                        File.Copy(Path.Combine(SelectedSet(), "model" + ModelNo(model).ToString() + ".ini"), toPath);
                        DialogResult = DialogResult.OK;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the file operations ends here: the user sees a failure box,
                // the error is logged, and DialogResult stays unchanged so the form stays open.
                MessageBox.Show("Restore Was NOT Successful.", "Results", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Common.WriteError("btnRestore_Click()", ex);
            }
        }

        private string SelectedSet()
        {
            // Called only after a set is selected; the combo holds folder names, so the result is
            // that folder's full path.
            return Path.Combine(BackupDirectory, (string)cboBackupSets.SelectedItem);
        }

        /// <summary>
        /// Parses the slot number from an entry shaped "N - name".
        /// </summary>
        private static int ModelNo(string entry)
        {
            // For "12 - Heli", IndexOf("-") is 3, so Substring(0, 2) gives "12" and the result is
            // 12; the -1 drops the space before the dash.
            return Convert.ToInt32(entry.Substring(0, entry.IndexOf("-") - 1));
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
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.cboBackupSets = new System.Windows.Forms.ComboBox();
            this.cboModels = new System.Windows.Forms.ComboBox();
            this.cboDestinations = new System.Windows.Forms.ComboBox();
            this.btnRestore = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "&Backup Sets:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(68, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "&Model Files:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(13, 69);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(63, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Restore &To:";
            // 
            // cboBackupSets
            // 
            this.cboBackupSets.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBackupSets.Location = new System.Drawing.Point(90, 12);
            this.cboBackupSets.Name = "cboBackupSets";
            this.cboBackupSets.Size = new System.Drawing.Size(246, 21);
            this.cboBackupSets.TabIndex = 1;
            this.cboBackupSets.SelectedIndexChanged += new System.EventHandler(this.cboBackupSets_SelectedIndexChanged);
            // 
            // cboModels
            // 
            this.cboModels.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboModels.Enabled = false;
            this.cboModels.Location = new System.Drawing.Point(90, 39);
            this.cboModels.Name = "cboModels";
            this.cboModels.Size = new System.Drawing.Size(246, 21);
            this.cboModels.TabIndex = 3;
            this.cboModels.SelectedIndexChanged += new System.EventHandler(this.cboModels_SelectedIndexChanged);
            // 
            // cboDestinations
            // 
            this.cboDestinations.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDestinations.Enabled = false;
            this.cboDestinations.Location = new System.Drawing.Point(90, 66);
            this.cboDestinations.Name = "cboDestinations";
            this.cboDestinations.Size = new System.Drawing.Size(246, 21);
            this.cboDestinations.TabIndex = 5;
            // 
            // btnRestore
            // 
            this.btnRestore.Location = new System.Drawing.Point(130, 100);
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.Size = new System.Drawing.Size(100, 25);
            this.btnRestore.TabIndex = 6;
            this.btnRestore.Text = "&Restore";
            this.btnRestore.UseVisualStyleBackColor = true;
            this.btnRestore.Click += new System.EventHandler(this.btnRestore_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(236, 100);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 25);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // Restore
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(350, 137);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnRestore);
            this.Controls.Add(this.cboDestinations);
            this.Controls.Add(this.cboModels);
            this.Controls.Add(this.cboBackupSets);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Restore";
            this.Text = "Restore Models";
            this.Load += new System.EventHandler(this.Restore_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
