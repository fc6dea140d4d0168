/*
 * Main window that manages numbered model files (model1.ini to model255.ini) in the models folder
 * of a drive found by the tx.ini file at its root. A timer calls CheckDrives again and again; it
 * sets or clears _DeviationDrive, and the file paths of every handler are built from that field.
 * Each handler reads the slot number back from the selected list text, changes files by copying,
 * deleting, moving or running an external tool, and then calls LoadModelNames. LoadModelNames
 * rebuilds the list and reselects the earlier model by its name. Failures are reported in a
 * message box and logged through Common.WriteError.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Configuration;
using System.Diagnostics;

namespace ModelFileManager
{
    public class frmMain : Form
    {
        /// <summary>
        /// Root directory of the detected drive, or "" when none is known. CheckDrives and
        /// EnableGUI treat "" as the disconnected state.
        /// </summary>
        private string _DeviationDrive = "";
        /// <summary>
        /// Set once on load to a backups folder beside the executable. Backups and the Restore
        /// dialog both use it.
        /// </summary>
        private string _BackupPath = "";
        private Label label1;
        private ListBox lstModels;
        private Button btnBackup;
        private Button btnRestore;
        private System.ComponentModel.IContainer components = null;
        private Timer timCheckDrives;
        private Button btnMoveUp;
        private Button btnMoveDown;
        private CheckBox chkShowEmpty;
        private Button btnClear;
        private Button btnCopy;
        private Button btnExit;
        private Button btnImport;
        private Button btnRename;

        public frmMain()
        {
            InitializeComponent();
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            _BackupPath = Path.Combine(Application.StartupPath, "backups");
            if (!Directory.Exists(_BackupPath))
                Directory.CreateDirectory(_BackupPath);

            CheckDrives();

            // The setting is in seconds and is converted to milliseconds. For example, 5 gives
            // 5000 ms, and 90 gives 90000, which is capped to 60000.
            int interval = Convert.ToInt32(ConfigurationManager.AppSettings["CheckDriveIntervalSeconds"]) * 1000;
            if (interval > 60000)
                interval = 60000;
            timCheckDrives.Interval = interval;
            timCheckDrives.Enabled = true;
        }

        private void timCheckDrives_Tick(object sender, EventArgs e)
        {
            CheckDrives();
        }

        private void btnBackup_Click(object sender, EventArgs e)
        {
            try
            {
                string path = Path.Combine(_DeviationDrive,"models");

                // Each backup gets a new folder named from the current time to the second, for
                // example yyyyMMdd-HHmmss.
                string backup = Path.Combine(_BackupPath, DateTime.Now.ToString("yyyyMMdd-HHmmss"));
                Directory.CreateDirectory(backup);

                // Only files directly in the models folder are copied; subfolders are not
                // included. Any failure partway through reports the whole backup as unsuccessful.
                string[] files = System.IO.Directory.GetFiles(path);
                foreach (string s in files)
                {
                    string name = Path.GetFileName(s);
                    string fromPath = Path.Combine(path, name);
                    string toPath = Path.Combine(backup, name);
                    File.Copy(fromPath, toPath);
                }
                MessageBox.Show("Backup Successful.", "Results", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Backup Was NOT Successful.", "Results", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Common.WriteError("btnBackup_Click()", ex);
            }
        }

        private void btnRestore_Click(object sender, EventArgs e)
        {
            Restore dlg = new Restore();
            dlg.BackupDirectory = _BackupPath;
            dlg.ModelDirectory = Path.Combine(_DeviationDrive, "models");
            DialogResult res = dlg.ShowDialog();
            dlg.Dispose();
            // The list is reloaded after any result other than Cancel, because the dialog may have
            // changed the model files.
            if (res != DialogResult.Cancel)
                LoadModelNames();
        }

        private void btnMoveUp_Click(object sender, EventArgs e)
        {
            if (lstModels.SelectedIndex >= 0)
            {
                // The check uses the list position, but MoveModel swaps with the neighbouring slot
                // number. When empty slots are hidden, those two neighbours can differ.
                if (lstModels.SelectedIndex > 0)
                {
                    int modelNo = GetSelectedModelNo();
                    MoveModel(modelNo, true);

                    LoadModelNames();
                }
            }
            else
                MessageBox.Show("Must Select Model First", "Sorry", MessageBoxButtons.OK, MessageBoxIcon.Question);
            }

        private void btnMoveDown_Click(object sender, EventArgs e)
        {
            if (lstModels.SelectedIndex >= 0)
            {
                // The last list entry cannot move down. The swap target is still slot number plus
                // one, whether or not that slot is shown.
                if (lstModels.SelectedIndex < (lstModels.Items.Count - 1))
                {
                    int modelNo = GetSelectedModelNo();
                    MoveModel(modelNo, false);

                    LoadModelNames();
                }
            }
            else
                MessageBox.Show("Must Select Model First", "Sorry", MessageBoxButtons.OK, MessageBoxIcon.Question);
        }

        private void chkShowEmpty_CheckedChanged(object sender, EventArgs e)
        {
            LoadModelNames();
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            if (lstModels.SelectedIndex >= 0)
            {
                int modelNo = GetSelectedModelNo();
                // Only Yes clears the slot; No and Cancel both leave it as it is.
                if (MessageBox.Show("Are you SURE you want to clear model slot #" + modelNo.ToString() + "?", "Confirm", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    ClearModel(modelNo);

                    LoadModelNames();
                }
            }
            else
                MessageBox.Show("Must Select Model First", "Sorry", MessageBoxButtons.OK, MessageBoxIcon.Question);
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {
            if (lstModels.SelectedIndex >= 0)
            {
                if (MessageBox.Show("Copy selected model to next empty model slot?", "Confirm", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    int modelNo = GetSelectedModelNo();
                    CopyModel(modelNo);

                    LoadModelNames();
                }
            }
            else
                MessageBox.Show("Must Select Model First", "Sorry", MessageBoxButtons.OK, MessageBoxIcon.Question);
        }

        private void lstModels_DoubleClick(object sender, EventArgs e)
        {
            if (lstModels.SelectedIndex >= 0)
            {
                try
                {
                    int ModelNo = GetSelectedModelNo();
                    // The file name comes from the slot number, for example slot 7 gives
                    // models/model7.ini on the detected drive.
                    string modelFile = Path.Combine(_DeviationDrive, "models", "model" + ModelNo.ToString() + ".ini");

                    string editor = ConfigurationManager.AppSettings["ModelEditor"];

                    // Without a usable custom editor, fall back to the internal viewer
                    if (!(editor != "" && File.Exists(editor)))
                    {
                        Viewer dlg = new Viewer(modelFile);
                        dlg.Show();
                    } else
                    {
                        ProcessStartInfo startInfo = new ProcessStartInfo();
                        startInfo.FileName = editor;

                        string arguments = ConfigurationManager.AppSettings["ModelEditorArgs"];
                        if (arguments == "")
                            arguments = "{0}";
                        // The quoted path replaces {0} in the configured argument pattern. An
                        // empty pattern falls back to "{0}", so the path alone is passed.
                        string args = string.Format(arguments, "\"" + modelFile + "\"");
                        startInfo.Arguments = args;

                        // The editor is only started; the process handle is released at once, and
                        // the list is not reloaded when the editor exits.
                        using (Process.Start(startInfo)) { }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Operation Was NOT Successful.", "Results", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Common.WriteError("lstModels_DoubleClick()", ex);
                }
            }
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();

            dlg.DefaultExt = ".ini";
            dlg.Filter = "Model files (.ini)|*.ini|All files (*.*)|*.*";

            DialogResult res = dlg.ShowDialog();
            if (res == DialogResult.OK)
            {
                try
                {
                    string fromPath = dlg.FileName;

                    int ModelNo = 0;
                    string modelFile = "";
                    // The first slot whose file is missing ("") or has no name ("NONE") is taken.
                    // For example, if slots 1 and 2 are named and slot 3 reads "NONE", the import
                    // goes to model3.ini.
                    for (int i = 1; i <= Common.MAX_MODELS; i++)
                    {
                        string toPath = Path.Combine(_DeviationDrive, "models", "model" + i.ToString() + ".ini");
                        string modelName = Common.GetModelName(toPath);
                        if (string.IsNullOrEmpty(modelName) || modelName == "NONE")
                        {
                            ModelNo = i;
                            modelFile = Path.Combine(_DeviationDrive, "models", "model" + i.ToString() + ".ini");
                            break;
                        }
                    }

                    if (modelFile != "")
                    {
                        bool doImport = false;
                        // Confirmation is asked only when the setting's first letter is Y in
                        // either case, for example "Yes" or "y".
                        if (ConfigurationManager.AppSettings["ConfirmImport"].ToUpper().Substring(0, 1) == "Y")
                        {
                            if (MessageBox.Show("Are you sure you want to import \n\n" + fromPath + "\n\nto empty model slot #" + ModelNo.ToString() + "?", "Confirm", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning)== DialogResult.Yes)
                            {
                                doImport = true;
                            }                            
                        }
                        else
                            doImport = true;

                        if (doImport)
                        {
                            // The target is removed first because File.Copy does not overwrite.
                            // This deletion happens before the converter question, so choosing
                            // Cancel there leaves the slot without a file.
                            if (File.Exists(modelFile))
                                File.Delete(modelFile);

                            string converter = ConfigurationManager.AppSettings["ModelConverter"];
                            if (string.IsNullOrEmpty(converter))
                            {
                                File.Copy(fromPath, modelFile);
                                LoadModelNames();
                                MessageBox.Show("Import Successful.", "Results", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else
                            {
                                if (converter.IndexOf(Path.PathSeparator) == -1)
                                    converter = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), converter);

                                // A missing converter throws here. The catch below then reports
                                // the failure and logs it.
                                if (!File.Exists(converter))
                                    throw new Exception("Model Converter Utility Not Found.");


                                DialogResult res1 = MessageBox.Show("Would you like to use the model converter on the import file \n\n" + fromPath + "?",
                                    "Confirm", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

                                if (res1 == DialogResult.Yes)
                                {
                                    ProcessStartInfo startInfo = new ProcessStartInfo();
                                    startInfo.FileName = converter;

                                    string arguments = ConfigurationManager.AppSettings["ModelConverterArgs"];
                                    if (arguments == "")
                                        arguments = "{0} {1}";
                                    // {0} receives the quoted source path and {1} the quoted
                                    // target slot path. An empty pattern becomes "{0} {1}".
                                    string args = string.Format(arguments, "\"" + fromPath + "\"", "\"" + modelFile + "\"");
                                    startInfo.Arguments = args;

                                    using (Process pr = Process.Start(startInfo))
                                    {
                                        // Waiting for exit ensures the converter has written the
                                        // slot file before the list is reloaded.
                                        pr.WaitForExit();
                                    }

                                    LoadModelNames();
                                    MessageBox.Show("Import Successful.", "Results", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                } else if (res1 == DialogResult.No)
                                {
                                    File.Copy(fromPath, modelFile);
                                    LoadModelNames();
                                    MessageBox.Show("Import Successful.", "Results", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                            }
                        }

                    }
                    else
                        MessageBox.Show("Unable to find an empty model slot.", "Results", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Operation Was NOT Successful.", "Results", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Common.WriteError("btnImport_Click()", ex);
                }
            }
        }

        private void btnRename_Click(object sender, EventArgs e)
        {
            if (lstModels.SelectedIndex >= 0)
            {
                int ModelNo = GetSelectedModelNo();
                string modelFile = Path.Combine(_DeviationDrive, "models", "model" + ModelNo.ToString() + ".ini");

                Rename dlg = new Rename(modelFile);
                DialogResult res = dlg.ShowDialog();
                if (res == DialogResult.OK)
                    Common.SetModelName(modelFile, dlg._modelName);
                dlg.Dispose();

                LoadModelNames();
            }
            else
                MessageBox.Show("Must Select Model First", "Sorry", MessageBoxButtons.OK, MessageBoxIcon.Question);
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Parses the slot number from list text of the form "n - name" or "n -". For "12 -
        /// Glider", IndexOf("-") is 3, so the first 2 characters, "12", are converted. On any parse
        /// failure it logs the error and returns -1.
        /// </summary>
        private int GetSelectedModelNo()
        {
            int retVal = -1;

            try
            {
                string s = (string)lstModels.Items[lstModels.SelectedIndex];
                int i = s.IndexOf("-") - 1;
                string value = s.Substring(0, i);
                retVal = Convert.ToInt32(value);
            }
            catch (Exception ex)
            {
                Common.WriteError("GetSelectedModelNo()", ex);
            }

            return retVal;
        }

        private void CheckDrives()
        {
            try
            {
                // Only the first removable or fixed drive (Mono on Linux reports a USB stick as
                // fixed) with tx.ini at its root is used. Once found, each tick only checks that
                // tx.ini is still present.
                if (_DeviationDrive == "")
                {
                    DriveInfo[] drives = DriveInfo.GetDrives();
                    foreach (DriveInfo drive in drives)
                    {
                        if (drive.DriveType == DriveType.Removable || drive.DriveType == DriveType.Fixed)
                        {
                            string TestFile = Path.Combine(drive.RootDirectory.ToString(), "tx.ini");
                            if (File.Exists(TestFile))
                            {
                                _DeviationDrive = drive.RootDirectory.ToString();
                                LoadModelNames();
                                break;
                            }
                        }
                    }
                }
                else
                {
                    string TestFile = Path.Combine(_DeviationDrive, "tx.ini");
                    if (!File.Exists(TestFile))
                        _DeviationDrive = "";
                }

                // Runs after every check. When the drive is lost, the field is "" and
                // EnableGUI(false) also empties the list.
                EnableGUI(_DeviationDrive != "");
            }
            catch (Exception ex)
            {
                Common.WriteError("CheckDrives()", ex);
            }
        }

        private void EnableGUI(bool Enable)
        {
            // The list is cleared so that no stale entries from a removed drive stay visible.
            if (!Enable)
                lstModels.Items.Clear();

            btnBackup.Enabled = Enable;
            btnRestore.Enabled = Enable;
            btnImport.Enabled = Enable;
            btnMoveUp.Enabled = Enable;
            btnMoveDown.Enabled = Enable;
            btnCopy.Enabled = Enable;
            btnClear.Enabled = Enable;
            btnRename.Enabled = Enable;

            lstModels.Enabled = Enable;

            chkShowEmpty.Enabled = Enable;
        }

        private void LoadModelNames()
        {
            try
            {
                string preSelect = "";
                // Remembers the selected model by the text after the dash. An empty slot such as
                // "5 -" gives "", so no selection is restored for it.
                if (lstModels.SelectedIndex >= 0 && lstModels.SelectedIndex < lstModels.Items.Count)
                {
                    string s = (string)lstModels.Items[lstModels.SelectedIndex];
                    preSelect = s.Substring(s.IndexOf("-") + 1).Trim();
                }
                lstModels.Items.Clear();

                // Slots 1 to 255, as Import and Copy search.
                for (int i = 1; i <= Common.MAX_MODELS; i++)
                {
                    string modelFile = Path.Combine(_DeviationDrive, "models", "model" + i.ToString() + ".ini");
                    string modelName = Common.GetModelName(modelFile);
                    // A slot with no file ("") is never listed. A file without a name line
                    // ("NONE") is listed only while Show Empty is checked.
                    if (!string.IsNullOrEmpty(modelName))
                    {
                        if (modelName == "NONE")
                        {
                            if (chkShowEmpty.Checked)
                                lstModels.Items.Add((i).ToString() + " -");
                        }
                        else
                        {
                            lstModels.Items.Add((i).ToString() + " - " + modelName);
                        }
                    }
                }

                if (!string.IsNullOrEmpty(preSelect))
                {
                    for (int i = 0; i < lstModels.Items.Count; i++)
                    {
                        // Selects the first entry whose text contains the remembered name. After a
                        // move, this finds the model at its new slot number.
                        if (((string)lstModels.Items[i]).IndexOf(preSelect) > -1)
                        {
                            lstModels.SelectedIndex = i;
                            break;
                        }
                    }
                }

                // Focus returns to the list so that keyboard navigation resumes after each action.
                lstModels.Focus();
            }
            catch (Exception ex)
            {
                Common.WriteError("LoadModelNames()", ex);
            }
        }

        /// <summary>
        /// Resets a slot by replacing its file with a copy of default.ini from the same models
        /// folder.
        /// </summary>
        private void ClearModel(int ModelNo)
        {
            try
            {
                string path = Path.Combine(_DeviationDrive, "models", "default.ini");

                string toPath = Path.Combine(_DeviationDrive, "models", "model" + ModelNo.ToString() + ".ini");

                // The delete must come before the copy because File.Copy does not overwrite.
                // File.Delete does not throw when the file is already absent.
                File.Delete(toPath);
                File.Copy(path, toPath);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Operation Was NOT Successful.", "Results", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Common.WriteError("ClearModel()", ex);
            }
        }

        private void CopyModel(int ModelNo)
        {
            try
            {
                string path = Path.Combine(_DeviationDrive, "models", "model" + ModelNo.ToString() + ".ini");
                
                string toPath = "";
                // Uses the same first-empty-slot search as import: the lowest numbered slot whose
                // file is missing or unnamed.
                for (int i = 1; i <= Common.MAX_MODELS; i++)
                {
                    string modelFile = Path.Combine(_DeviationDrive, "models", "model" + i.ToString() + ".ini");
                    string modelName = Common.GetModelName(modelFile);
                    if (string.IsNullOrEmpty(modelName) || modelName == "NONE")
                    {
                        toPath = Path.Combine(_DeviationDrive, "models", "model" + i.ToString() + ".ini");
                        break;
                    }
                }

                if (toPath != "")
                {
                    // A selected empty slot that is itself the first empty slot is left as it is.
                    if (toPath != path)
                    {
                        // Deleting an existing empty-slot file lets File.Copy write to that name.
                        if (File.Exists(toPath))
                            File.Delete(toPath);

                        File.Copy(path, toPath);
                    }
                }
                else
                    MessageBox.Show("Unable to find an empty model slot.", "Results", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Operation Was NOT Successful.", "Results", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Common.WriteError("CopyModel()", ex);
            }
        }

        /// <summary>
        /// Swaps a slot's file with the next lower-numbered (going up) or higher-numbered (going
        /// down) slot, using temp.ini as a holding name. For ModelNo 3 going up: model3 is moved to
        /// temp, model2 to model3, and temp to model2.
        /// </summary>
        private void MoveModel(int ModelNo, bool GoingUp)
        {
            try
            {
                // Slot 1 cannot move up and slot 255 cannot move down; in those cases nothing
                // changes.
                if ((GoingUp && ModelNo > 1) || (!GoingUp && ModelNo < Common.MAX_MODELS))
                {
                    string fromFile = Path.Combine(_DeviationDrive, "models", "model" + ModelNo.ToString() + ".ini");
                    string toFile = Path.Combine(_DeviationDrive, "models", "temp.ini");
                    File.Move(fromFile, toFile);

                    toFile = fromFile;
                    if (GoingUp)
                        fromFile = Path.Combine(_DeviationDrive, "models", "model" + (ModelNo - 1).ToString() + ".ini");
                    else
                        fromFile = Path.Combine(_DeviationDrive, "models", "model" + (ModelNo + 1).ToString() + ".ini");
                    // If the neighbouring slot has no file, it is first filled from default.ini so
                    // that the swap always has two files to exchange.
                    if (!File.Exists(fromFile))
                    {
                        string path = Path.Combine(_DeviationDrive, "models", "default.ini");
                        File.Copy(path, fromFile);
                    }
                    File.Move(fromFile, toFile);

                    toFile = fromFile;
                    fromFile = Path.Combine(_DeviationDrive, "models", "temp.ini");
                    // The final step puts the original model into the neighbouring slot and
                    // releases the temp.ini name.
                    File.Move(fromFile, toFile);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Operation Was NOT Successful.", "Results", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Common.WriteError("MoveModel()", ex);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container holds the drive-check timer, so disposing it also stops and
            // releases the timer.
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.label1 = new System.Windows.Forms.Label();
            this.lstModels = new System.Windows.Forms.ListBox();
            this.btnBackup = new System.Windows.Forms.Button();
            this.btnRestore = new System.Windows.Forms.Button();
            this.timCheckDrives = new System.Windows.Forms.Timer(this.components);
            this.btnMoveUp = new System.Windows.Forms.Button();
            this.btnMoveDown = new System.Windows.Forms.Button();
            this.chkShowEmpty = new System.Windows.Forms.CheckBox();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnCopy = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.btnRename = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(116, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "&Models On Transmitter:";
            // 
            // lstModels
            // 
            this.lstModels.FormattingEnabled = true;
            this.lstModels.Location = new System.Drawing.Point(16, 30);
            this.lstModels.Name = "lstModels";
            this.lstModels.Size = new System.Drawing.Size(209, 251);
            this.lstModels.TabIndex = 0;
            this.lstModels.DoubleClick += new System.EventHandler(this.lstModels_DoubleClick);
            // 
            // btnBackup
            // 
            this.btnBackup.Location = new System.Drawing.Point(236, 27);
            this.btnBackup.Name = "btnBackup";
            this.btnBackup.Size = new System.Drawing.Size(100, 25);
            this.btnBackup.TabIndex = 1;
            this.btnBackup.Text = "&Backup ALL";
            this.btnBackup.UseVisualStyleBackColor = true;
            this.btnBackup.Click += new System.EventHandler(this.btnBackup_Click);
            // 
            // btnRestore
            // 
            this.btnRestore.Location = new System.Drawing.Point(236, 53);
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.Size = new System.Drawing.Size(100, 25);
            this.btnRestore.TabIndex = 2;
            this.btnRestore.Text = "&Restore...";
            this.btnRestore.UseVisualStyleBackColor = true;
            this.btnRestore.Click += new System.EventHandler(this.btnRestore_Click);
            // 
            // timCheckDrives
            // 
            this.timCheckDrives.Interval = 5000;
            this.timCheckDrives.Tick += new System.EventHandler(this.timCheckDrives_Tick);
            // 
            // btnMoveUp
            // 
            this.btnMoveUp.Location = new System.Drawing.Point(236, 119);
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.Size = new System.Drawing.Size(100, 25);
            this.btnMoveUp.TabIndex = 4;
            this.btnMoveUp.Text = "Move &Up";
            this.btnMoveUp.UseVisualStyleBackColor = true;
            this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUp_Click);
            // 
            // btnMoveDown
            // 
            this.btnMoveDown.Location = new System.Drawing.Point(236, 145);
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.Size = new System.Drawing.Size(100, 25);
            this.btnMoveDown.TabIndex = 5;
            this.btnMoveDown.Text = "Move &Down";
            this.btnMoveDown.UseVisualStyleBackColor = true;
            this.btnMoveDown.Click += new System.EventHandler(this.btnMoveDown_Click);
            // 
            // chkShowEmpty
            // 
            this.chkShowEmpty.AutoSize = true;
            this.chkShowEmpty.Location = new System.Drawing.Point(16, 287);
            this.chkShowEmpty.Name = "chkShowEmpty";
            this.chkShowEmpty.Size = new System.Drawing.Size(143, 17);
            this.chkShowEmpty.TabIndex = 10;
            this.chkShowEmpty.Text = "Show &Empty Model Slots";
            this.chkShowEmpty.UseVisualStyleBackColor = true;
            this.chkShowEmpty.CheckedChanged += new System.EventHandler(this.chkShowEmpty_CheckedChanged);
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(236, 197);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(100, 25);
            this.btnClear.TabIndex = 7;
            this.btnClear.Text = "C&lear";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnCopy
            // 
            this.btnCopy.Location = new System.Drawing.Point(236, 171);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(100, 25);
            this.btnCopy.TabIndex = 6;
            this.btnCopy.Text = "&Copy";
            this.btnCopy.UseVisualStyleBackColor = true;
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(236, 257);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(100, 25);
            this.btnExit.TabIndex = 8;
            this.btnExit.Text = "E&xit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnImport
            // 
            this.btnImport.Location = new System.Drawing.Point(236, 79);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(100, 25);
            this.btnImport.TabIndex = 3;
            this.btnImport.Text = "&Import...";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnRename
            // 
            this.btnRename.Location = new System.Drawing.Point(236, 223);
            this.btnRename.Name = "btnRename";
            this.btnRename.Size = new System.Drawing.Size(100, 25);
            this.btnRename.TabIndex = 11;
            this.btnRename.Text = "Re&name...";
            this.btnRename.UseVisualStyleBackColor = true;
            this.btnRename.Click += new System.EventHandler(this.btnRename_Click);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(350, 310);
            this.Controls.Add(this.btnRename);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnCopy);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.chkShowEmpty);
            this.Controls.Add(this.btnMoveDown);
            this.Controls.Add(this.btnMoveUp);
            this.Controls.Add(this.btnRestore);
            this.Controls.Add(this.btnBackup);
            this.Controls.Add(this.lstModels);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmMain";
            this.Text = "Model File Manager";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
