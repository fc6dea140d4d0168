/*
 * Provides three GTK# windows for managing model files: a read-only text viewer, a rename prompt,
 * and a dialog that restores model*.ini files from timestamped backup folders. RestoreDialog works
 * through its selections in steps: choosing a backup set fills the model list, choosing a single
 * model unlocks the destination slot and View, and choosing a destination unlocks Diff. Backup
 * folders are named yyyyMMdd-HHmmss on disk and shown as yyyy-MM-dd HH:mm:ss. Each handler that
 * needs the folder rebuilds its name from the displayed text by fixed character positions. Each
 * window's Build lays out the widgets, shows the window and then wires the event handlers.
 */
using System;
using System.IO;
using System.Text;
using System.Configuration;
using System.Diagnostics;


namespace ModelFileManager
	{
	    /// <summary>
	    /// Modal top-level window that shows one file's text read-only above a Close button, and is
	    /// destroyed together with its parent window.
	    /// </summary>
	    public class ViewWindow : Gtk.Window
        {
	        private Gtk.VBox vbox1;
	        private Gtk.ScrolledWindow GtkScrolledWindow;
	        private Gtk.TextView ModelTextView;
	        private Gtk.Button btnClose;

	        /// <summary>
	        /// Build must run first because it sets a placeholder title, so the path assigned
	        /// afterwards is what stays as the window title. A missing file leaves the text view
	        /// empty instead of throwing.
	        /// </summary>
	        public ViewWindow(string ModelFile) : 
			        base(Gtk.WindowType.Toplevel)
	        {
		        this.Build();
		        this.Title = ModelFile;
		        if (File.Exists(ModelFile))
		        {
			        StringBuilder sb = new StringBuilder();
			        // AppendLine rejoins the lines with Environment.NewLine, so a non-empty file
			        // is shown with its line endings normalized and a trailing newline.
			        using (StreamReader reader = new StreamReader(ModelFile))
			        {
				        // Peek returns -1 only at end of stream, so a last line without a newline
				        // is still read.
				        while (reader.Peek() > -1)
				        {
					        string line = reader.ReadLine();
					        sb.AppendLine(line);
				        }
			        }
			        this.ModelTextView.Buffer.Text = sb.ToString();
		        }
	        }

	        protected void btnClose_Clicked(object sender, System.EventArgs e)
	        {
		        // Destroy rather than Hide: every View click builds a new ViewWindow, so a closed
		        // one is never reused.
		        this.Destroy();
	        }

	        /// <summary>
	        /// Packs the scrolled text view above the Close button and shows the window. Clicked is
	        /// wired after Show, so the window is already visible when the constructor returns.
	        /// </summary>
	        protected virtual void Build()
	        {
		        Stetic.Gui.Initialize(this);
		        // Widget ModelFileManager.ViewWindow
		        this.Name = "ModelFileManager.ViewWindow";
		        // Placeholder title looked up in the message catalog; the constructor replaces it
		        // with the file path.
		        this.Title = Mono.Unix.Catalog.GetString("ViewWindow");
		        this.WindowPosition = Gtk.WindowPosition.CenterOnParent;
		        this.Modal = true;
		        this.DestroyWithParent = true;
		        // Container child ModelFileManager.ViewWindow.Gtk.Container+ContainerChild
		        this.vbox1 = new Gtk.VBox();
		        this.vbox1.Name = "vbox1";
		        this.vbox1.Spacing = 6;
		        // Container child vbox1.Gtk.Box+BoxChild
		        this.GtkScrolledWindow = new Gtk.ScrolledWindow();
		        this.GtkScrolledWindow.Name = "GtkScrolledWindow";
		        this.GtkScrolledWindow.ShadowType = Gtk.ShadowType.In;
		        // Container child GtkScrolledWindow.Gtk.Container+ContainerChild
		        this.ModelTextView = new Gtk.TextView();
		        this.ModelTextView.CanFocus = true;
		        this.ModelTextView.Name = "ModelTextView";
		        // Nothing in this class writes the buffer back to the file, so editing is turned
		        // off.
		        this.ModelTextView.Editable = false;
		        this.ModelTextView.LeftMargin = 5;
		        this.ModelTextView.RightMargin = 5;
		        this.GtkScrolledWindow.Add(this.ModelTextView);
		        this.vbox1.Add(this.GtkScrolledWindow);
		        global::Gtk.Box.BoxChild w3 = ((global::Gtk.Box.BoxChild) (this.vbox1[this.GtkScrolledWindow]));
		        w3.Position = 0;
		        // Container child vbox1.Gtk.Box+BoxChild
		        this.btnClose = new Gtk.Button();
		        this.btnClose.CanFocus = true;
		        this.btnClose.Name = "btnClose";
		        this.btnClose.UseUnderline = true;
		        this.btnClose.Label = Mono.Unix.Catalog.GetString("Close");
		        this.vbox1.Add(this.btnClose);
		        global::Gtk.Box.BoxChild w4 = ((global::Gtk.Box.BoxChild) (this.vbox1[this.btnClose]));
		        w4.Position = 1;
		        // With Expand and Fill off the button keeps its natural height, and all extra
		        // height goes to the scrolled text area.
		        w4.Expand = false;
		        w4.Fill = false;
		        this.Add(this.vbox1);
		        // ShowAll makes the newly created child widgets visible; showing the window alone
		        // would leave them hidden.
		        if ((this.Child != null))
		        {
			        this.Child.ShowAll();
		        }
		        this.DefaultWidth = 594;
		        this.DefaultHeight = 470;
		        this.Show();
		        this.btnClose.Clicked += new System.EventHandler(this.btnClose_Clicked);
	        }
        }

	/// <summary>
	/// Modal prompt for a model name, seeded with the current one. CurrentName follows the entry
	/// text so the caller can read it after the dialog answers. Cancel and OK are registered as
	/// action widgets, so they end the dialog with the Cancel and Ok responses.
	/// </summary>
	public class NameDialog : Gtk.Dialog
	{
		private Gtk.HBox hbox1;
		private Gtk.Label label1;
		private Gtk.Entry entryModelName;
		private Gtk.Button buttonCancel;
		private Gtk.Button buttonOk;

		/// <summary>
		/// Holds the entry's text; starts as the name passed to the constructor.
		/// </summary>
		public string CurrentName = "";

		/// <summary>
		/// Puts the same starting name into the entry and CurrentName, so reading CurrentName
		/// without any edit returns it unchanged.
		/// </summary>
		public NameDialog (string StartingName)
		{
			this.Build ();
			entryModelName.Text = StartingName;
			CurrentName = StartingName;
		}

        protected virtual void Build()
        {
	        Stetic.Gui.Initialize(this);
	        // Widget NameDialog
	        this.Name = "ModelFileManager.NameDialog";
	        this.Title = Mono.Unix.Catalog.GetString("Rename Model");
	        this.WindowPosition = Gtk.WindowPosition.CenterOnParent;
	        this.Modal = true;
	        // Internal child NameDialog.VBox
	        Gtk.VBox w1 = this.VBox;
	        w1.Name = "dialog1_VBox";
	        w1.BorderWidth = ((uint) (20));
	        // Container child dialog1_VBox.Gtk.Box+BoxChild
	        this.hbox1 = new Gtk.HBox();
	        this.hbox1.Name = "hbox1";
	        this.hbox1.Spacing = 6;
	        // Container child hbox1.Gtk.Box+BoxChild
	        this.label1 = new Gtk.Label();
	        this.label1.Name = "label1";
	        this.label1.Xpad = 7;
	        this.label1.Ypad = 10;
	        this.label1.LabelProp = Mono.Unix.Catalog.GetString("Model Name:");
	        this.hbox1.Add(this.label1);
	        global::Gtk.Box.BoxChild w2 = ((global::Gtk.Box.BoxChild) (this.hbox1[this.label1]));
	        w2.Position = 0;
	        // The label keeps its natural width; the entry is added with default packing and takes
	        // the remaining width.
	        w2.Expand = false;
	        w2.Fill = false;
	        // Container child hbox1.Gtk.Box+BoxChild
	        this.entryModelName = new Gtk.Entry();
	        this.entryModelName.CanFocus = true;
	        this.entryModelName.Name = "entryModelName";
	        this.entryModelName.IsEditable = true;
	        this.entryModelName.InvisibleChar = '•';
	        this.hbox1.Add(this.entryModelName);
	        global::Gtk.Box.BoxChild w3 = ((global::Gtk.Box.BoxChild) (this.hbox1[this.entryModelName]));
	        w3.Position = 1;
	        w1.Add(this.hbox1);
	        global::Gtk.Box.BoxChild w4 = ((global::Gtk.Box.BoxChild) (w1[this.hbox1]));
	        w4.Position = 0;
	        w4.Expand = false;
	        w4.Fill = false;
	        // Internal child NameDialog.ActionArea
	        Gtk.HButtonBox w5 = this.ActionArea;
	        w5.Name = "dialog1_ActionArea";
	        w5.Spacing = 10;
	        w5.BorderWidth = ((uint) (5));
	        w5.LayoutStyle = Gtk.ButtonBoxStyle.End;
	        // Container child dialog1_ActionArea.Gtk.ButtonBox+ButtonBoxChild
	        this.buttonCancel = new Gtk.Button();
	        this.buttonCancel.CanDefault = true;
	        this.buttonCancel.CanFocus = true;
	        this.buttonCancel.Name = "buttonCancel";
	        this.buttonCancel.UseStock = true;
	        this.buttonCancel.UseUnderline = true;
	        this.buttonCancel.Label = "gtk-cancel";
	        // AddActionWidget ties the button to ResponseType.Cancel, so no Clicked handler is
	        // needed to close the dialog.
	        this.AddActionWidget(this.buttonCancel, Gtk.ResponseType.Cancel);
	        global::Gtk.ButtonBox.ButtonBoxChild w6 = ((global::Gtk.ButtonBox.ButtonBoxChild) (w5[this.buttonCancel]));
	        w6.Expand = false;
	        w6.Fill = false;
	        // Container child dialog1_ActionArea.Gtk.ButtonBox+ButtonBoxChild
	        this.buttonOk = new Gtk.Button();
	        this.buttonOk.CanDefault = true;
	        this.buttonOk.CanFocus = true;
	        this.buttonOk.Name = "buttonOk";
	        this.buttonOk.UseStock = true;
	        this.buttonOk.UseUnderline = true;
	        this.buttonOk.Label = "gtk-ok";
	        // OK is tied to ResponseType.Ok in the same way.
	        this.AddActionWidget(this.buttonOk, Gtk.ResponseType.Ok);
	        global::Gtk.ButtonBox.ButtonBoxChild w7 = ((global::Gtk.ButtonBox.ButtonBoxChild) (w5[this.buttonOk]));
	        w7.Position = 1;
	        w7.Expand = false;
	        w7.Fill = false;
	        if ((this.Child != null))
	        {
		        this.Child.ShowAll();
	        }
	        this.DefaultWidth = 400;
	        this.DefaultHeight = 118;
	        // OK is the dialog's default button.
	        this.buttonOk.HasDefault = true;
	        this.Show();
	        this.entryModelName.Changed += new System.EventHandler(this.entryModelName_Changed);
        }

		protected void entryModelName_Changed(object sender, System.EventArgs e)
		{
			// Runs on every change, so CurrentName holds whatever the entry shows at the moment.
			CurrentName = entryModelName.Text;
		}
	}

    /// <summary>
    /// Modal dialog that restores either every file of a backup set or a single model file into a
    /// chosen slot. Restore and Cancel only hide it, and the caller reads RefreshFlag afterwards to
    /// learn whether files in the model directory were replaced.
    /// </summary>
    public class RestoreDialog : Gtk.Dialog
    {
	    private Gtk.Table table1;
	    private Gtk.Button btnDiff;
	    private Gtk.Button btnView;
	    private Gtk.ComboBox cboBackupSets;
	    private Gtk.ComboBox cboDestinations;
	    private Gtk.ComboBox cboModels;
	    private Gtk.Label label2;
	    private Gtk.Label label3;
	    private Gtk.Label label4;
	    private Gtk.Button buttonCancel;
	    private Gtk.Button buttonRestore;

	    /// <summary>
	    /// Set to true only after a restore finishes copying; it stays false on cancel, on a
	    /// declined confirmation or on an error.
	    /// </summary>
	    public bool RefreshFlag = false;
	    /// <summary>
	    /// Root folder with one subfolder per backup set.
	    /// </summary>
	    private string _BackupDirectory = "";
	    /// <summary>
	    /// Folder that holds the live modelN.ini files.
	    /// </summary>
	    private string _ModelDirectory = "";
	    /// <summary>
	    /// Configuration read for the viewer and diff program settings.
	    /// </summary>
	    private Configuration _config = null;
        /// <summary>
        /// Fills the backup-set list from the subfolders of BackupDirectory and the destination
        /// list from the slots now present in ModelDirectory, then disables every control after the
        /// backup-set choice. Any exception stops the rest of the setup and is only logged, so the
        /// dialog still opens, possibly with empty lists.
        /// </summary>
        public RestoreDialog(string ModelDirectory, string BackupDirectory, Configuration config)
        {
	        try
	        {
		        this.Build();
		        this._ModelDirectory = ModelDirectory;
		        this._BackupDirectory = BackupDirectory;
		        this._config = config;
		       // Backup Set Combo Box
		        string[] dirs = Directory.GetDirectories(this._BackupDirectory);
		        string dir;
		        string text;

			    foreach (string dirPath in dirs)
			    {
				    // Only the folder's own name is kept, whether or not the backup root ends in a
				    // separator.
				    dir = System.IO.Path.GetFileName(dirPath);
	                // Turns a backup folder name shaped like "yyyyMMdd-HHmmss" into "yyyy-MM-dd
	                // HH:mm:ss" for display. Position 8 (the separator) is skipped. A folder name
	                // shorter than 15 characters is no backup set and is skipped.
	                if (dir.Length < 15) continue;
	                // Characters 0-3, 4-5 and 6-7 of the folder name give the date and 9-10, 11-12
	                // and 13-14 the time. This 19-character display text is what the other
	                // handlers slice back into the folder name.
	                text = string.Format("{0}-{1}-{2} {3}:{4}:{5}", dir.Substring(0, 4), dir.Substring(4, 2), dir.Substring(6, 2), dir.Substring(9, 2), dir.Substring(11, 2), dir.Substring(13, 2));
	                cboBackupSets.AppendText(text);
			    }
		       // Models ListBox
		        Gtk.ListStore modelStore = new Gtk.ListStore(typeof(string));
		        this.cboModels.Model = modelStore;
		        cboModels.AppendText("All");
		        cboModels.Sensitive = false;

		       // Destinations ComboBox
		        Gtk.ListStore destinationStore = new Gtk.ListStore(typeof(string));
		        this.cboDestinations.Model = destinationStore;
			    // Slots run from 1 to Common.MAX_MODELS inclusive. Each existing modelN.ini adds
			    // an entry such as "3 - name" and missing slots are skipped, so a list position
			    // need not equal a slot number. The slot is always parsed back from the text
			    // before " - ".
			    for (int i = 1; i <= Common.MAX_MODELS; i++)
			    {
				    string fName = System.IO.Path.Combine(ModelDirectory, string.Format("model{0}.ini", i));
				    if (File.Exists(fName))
				    {
					    string mdlName = Common.GetModelName(fName);
					    cboDestinations.AppendText(i.ToString() + " - " + mdlName);
				    }
			    }
	        	// Until a backup set and then a single model are chosen, only the backup-set list
	        	// can be used.
	        	this.cboDestinations.Sensitive = false;
		        this.btnView.Sensitive = false;
		        this.btnDiff.Sensitive = false;
	        }
	        catch (Exception ex)
	        {
		        Common.WriteError("RestoreDialog() constructor", ex);
	        }
        }

        /// <summary>
        /// Checks the selections in order (backup set, model, then destination for a single model)
        /// and shows a message for the first one missing. Any exception from parsing or file work
        /// ends in the catch, which shows a failure message and logs the details, leaving
        /// RefreshFlag unchanged.
        /// </summary>
        protected void OnButtonRestoreClicked(object sender, System.EventArgs e)
        {
	        try
	        {
				string backupsetText = cboBackupSets.ActiveText;
				if (! (string.IsNullOrEmpty(backupsetText)))
				{
					string modelText = cboModels.ActiveText; 
		            if (string.IsNullOrEmpty(modelText)) 
		            {
		                Common.MessageBoxInfo(this, "Must select model(s) to restore.");
		            }
		            else 
		            {
		                // "ALL" is the first entry OnCboBackupSetsChanged adds; every other entry
		                // has the form "slot - name".
		                if (modelText == "ALL")
		                {
			                // restore ALL models
			                if (Common.MessageBoxConfirm(this, "Are you SURE you want to restore ALL MODELS from the [" + backupsetText + "] backup?"))
			                {
				                // Undoes the display format: characters 0-3, 5-6, 8-9, 11-12,
				                // 14-15 and 17-18 of "yyyy-MM-dd HH:mm:ss" are joined as
				                // "yyyyMMdd-HHmmss". A text shorter than 19 characters throws and
				                // ends in the catch.
				                string dirName = backupsetText.Substring(0, 4) + backupsetText.Substring(5, 2) + backupsetText.Substring(8, 2) + "-" + backupsetText.Substring(11, 2) + backupsetText.Substring(14, 2) + backupsetText.Substring(17, 2);
				                string backupDir = System.IO.Path.Combine(this._BackupDirectory, dirName);
				                string modelDir = this._ModelDirectory;
				                // When either directory is missing, nothing is copied, and the
				                // shared catch below shows the failure.
				                if (Directory.Exists(backupDir) && Directory.Exists(modelDir))
				                {
					                // first clear destination directory and copy from the backup
					                string[] destFiles = Directory.GetFiles(modelDir);
					                // Every top-level file in the model directory is deleted,
					                // including files the backup does not contain, so afterwards
					                // the directory holds only the backup's files. Subfolders are
					                // not touched.
					                foreach (string fName in destFiles)
						                File.Delete(fName);
					                string[] sourceFiles = Directory.GetFiles(backupDir);
					                // File.Copy without overwrite is enough here because the
					                // destination directory was just emptied.
					                foreach (string fName in sourceFiles)
						                File.Copy(fName, System.IO.Path.Combine(modelDir, System.IO.Path.GetFileName(fName)));
				                }
				                else
					                throw new Exception("Unexpected Error during restore: Unable to find the backup or model folder.");
				                Common.MessageBoxInfo(this, "Restore successful.");
				                this.RefreshFlag = true;
                                // Hide keeps the object alive, so the caller can still read
                                // RefreshFlag.
                                this.Hide();
			                }
		                }
		                else
		                {
			                // restore single model
			                string destinationText = cboDestinations.ActiveText;
		                    if (! (string.IsNullOrEmpty(destinationText)))
		                    {
			                    // For "12 - Name", IndexOf("-") is 3, so the name is the trimmed
			                    // text after it, "Name", and the slot is Substring(0, 2) = "12";
			                    // the -1 drops the space before the dash. A dash inside the name
			                    // has no effect because the first dash is the separator.
			                    string modelName = modelText.Substring(modelText.IndexOf("-") + 1).Trim();
			                    // Convert.ToInt16 throws FormatException when the text before the
			                    // separator is not a number, which ends in the catch.
			                    int sourceModelSlotNumber = Convert.ToInt16(modelText.Substring(0, modelText.IndexOf("-") - 1));
			                    int destinationModelSlotNumber = Convert.ToInt16(destinationText.Substring(0,destinationText.IndexOf("-") - 1));
				                string dirName = backupsetText.Substring(0, 4) + backupsetText.Substring(5, 2) + backupsetText.Substring(8, 2) + "-" + backupsetText.Substring(11, 2) + backupsetText.Substring(14, 2) + backupsetText.Substring(17, 2);
			                    // Source and destination slots may differ, so a backed-up model
			                    // can be restored into another slot; the copied file takes the
			                    // destination slot's file name.
			                    string sourceFilePath = System.IO.Path.Combine(this._BackupDirectory, dirName, "model" + sourceModelSlotNumber + ".ini");
			                    string destFilePath = System.IO.Path.Combine(this._ModelDirectory, "model" + destinationModelSlotNumber + ".ini");
			                    // Confirmation is asked only once the source file is known to
			                    // exist; a missing source throws into the shared catch.
			                    if (File.Exists(sourceFilePath))
			                    {
				                    if (Common.MessageBoxConfirm(this, "Are you SURE you want to restore model [" + modelName + "] from [" + backupsetText + "] over model slot #" + destinationModelSlotNumber + "?"))
				                    {
					                    // The old file is removed first because File.Copy without
					                    // overwrite throws when the destination already exists.
					                    if (File.Exists(destFilePath))
						                    File.Delete(destFilePath);
					                    File.Copy(sourceFilePath, destFilePath);
					                    Common.MessageBoxInfo(this, "Restore successful.");
					                    this.RefreshFlag = true;
                                        this.Hide();
				                    }
			                    }
			                    else
			                    {
				                    throw new Exception("Unexpected Error during restore: Unable to find source file.");
			                    }
		                    }
		                    else
		                    {
			                    Common.MessageBoxInfo(this, "Select a model slot to restore to.");
		                    }
		                }
	                }
				}
				else
				{
					Common.MessageBoxInfo(this, "Must select backup to restore from.");
				}
	        }
	        catch (Exception ex)
	        {
		        Common.MessageBoxError(this, "Restore was not successful!");
		        Common.WriteError("OnButtonRestoreClicked()", ex);
	        }
        }

        protected void OnButtonCancelClicked(object sender, System.EventArgs e)
        {
            // Hides without touching any files, so RefreshFlag keeps its previous value.
            this.Hide();
        }

        /// <summary>
        /// Rebuilds the model list for the chosen backup set: a fresh store with "ALL" first, then
        /// one "slot - name" entry per modelN.ini in that folder. Destination, View and Diff are
        /// disabled again because an earlier model choice no longer applies.
        /// </summary>
        protected void OnCboBackupSetsChanged(object sender, System.EventArgs e)
        {
	        try
	        {
		        if (! (string.IsNullOrEmpty(cboBackupSets.ActiveText))) 
		        {
			        // Fill Models
			        Gtk.ListStore modelStore = new Gtk.ListStore(typeof(string));
			        this.cboModels.Model = modelStore;
			        cboModels.AppendText("ALL");
			        string dirSelection = cboBackupSets.ActiveText;
			        // Same positions as in OnButtonRestoreClicked turn the displayed text back
			        // into the folder name.
			        string dirName = dirSelection.Substring(0, 4) + dirSelection.Substring(5, 2) + dirSelection.Substring(8, 2) + "-" + dirSelection.Substring(11, 2) + dirSelection.Substring(14, 2) + dirSelection.Substring(17, 2);
			        string dir = System.IO.Path.Combine(this._BackupDirectory, dirName);
		            for (int i = 1; i <= Common.MAX_MODELS; i++)
		            {
			            string fName = System.IO.Path.Combine(dir, string.Format("model{0}.ini", i));
			            if (File.Exists(fName))
			            {
				            string mdlName = Common.GetModelName(fName);
				            // Slots whose model name reads "NONE" are left out of the list, though
				            // their files stay in the folder and are still copied by an ALL
				            // restore.
				            if (mdlName != "NONE")
					            this.cboModels.AppendText(i.ToString() + " - " + mdlName);
			            }
		            }
		            this.cboModels.Sensitive = true;
		            this.btnView.Sensitive = false;
		            this.cboDestinations.Sensitive = false;
		            this.btnDiff.Sensitive = false;
		        }
	        }
	        catch (Exception ex)
	        {
		        Common.WriteError("OnCboBackupSetsChanged()", ex);
	        }
        }

        /// <summary>
        /// With "ALL" only Restore applies, so the per-model controls are disabled; a single model
        /// enables the destination list and View. Diff is left unchanged here and follows the
        /// destination choice.
        /// </summary>
        protected void OnCboModelsChanged(object sender, System.EventArgs e)
        {
	        if (! (string.IsNullOrEmpty(cboModels.ActiveText))) 
	        {
		        if (cboModels.ActiveText == "ALL")
		        {
			        this.cboDestinations.Sensitive = false;
			        this.btnView.Sensitive = false;
			        this.btnDiff.Sensitive = false;
		        }
		        else
		        {
			        this.cboDestinations.Sensitive = true;
			        this.btnView.Sensitive = true;
                }

            }
	    }

        protected void OnCboDestinationsChanged(object sender, System.EventArgs e)
        {
	        // The destination list is enabled only while a single model is chosen, so Diff becomes
	        // usable only with both a source model and a target slot.
	        this.btnDiff.Sensitive = ! string.IsNullOrEmpty(cboDestinations.ActiveText);
        }

        /// <summary>
        /// Shows the chosen backup model file. With an empty BackupViewer setting it opens a
        /// ViewWindow, otherwise it starts that program. A missing file does nothing.
        /// </summary>
        protected void OnBtnViewClicked(object sender, System.EventArgs e)
        {
	        try
	        {
		        // Rejects both an empty selection and "ALL", since neither names a single slot
		        // file.
		        if ((! string.IsNullOrEmpty(cboModels.ActiveText)) & (cboModels.ActiveText != "ALL"))
		        {
                    string modelText = cboModels.ActiveText;
                    int sourceModelSlot = Convert.ToInt16(modelText.Substring(0, modelText.IndexOf("-") - 1));

                    string dirSelection = cboBackupSets.ActiveText;
		            string dirName = dirSelection.Substring(0, 4) + dirSelection.Substring(5, 2) + dirSelection.Substring(8, 2) + "-" + dirSelection.Substring(11, 2) + dirSelection.Substring(14, 2) + dirSelection.Substring(17, 2);
					string srcFile = System.IO.Path.Combine(this._BackupDirectory, dirName, "model" + sourceModelSlot + ".ini");
					if (File.Exists(srcFile))
			        {
				        string appName = Common.ConfigAppSetting(this._config, "BackupViewer");
				        if (appName == "")
				        {
					        ViewWindow w = new ViewWindow(srcFile);
					        w.Show();
				        }
				        else
				        {
					        string appArgs = Common.ConfigAppSetting(this._config, "BackupViewerArgs");
					        if (appArgs == "")
						        appArgs = "{0}";
					        // BackupViewerArgs is a format string in which {0} becomes the quoted
					        // path; for example "-r {0}" with dir/model3.ini gives -r
					        // "dir/model3.ini". Braces that are not placeholders make
					        // string.Format throw, and the error is logged.
					        string args = string.Format(appArgs, "\"" + srcFile + "\"");
					        ProcessStartInfo info = new ProcessStartInfo();
					        info.FileName = appName;
					        info.Arguments = args;
					        // Process.Start returns at once, and the external viewer runs apart
					        // from this dialog.
					        System.Diagnostics.Process.Start(info);
				        }
			        }
		        }
		        else
			        Common.MessageBoxInfo(this, "Select a model from the backup set.");
	        }
	        catch (Exception ex)
	        {
		        Common.WriteError("OnBtnViewClicked()", ex);
	        }

        }

        /// <summary>
        /// Compares the chosen backup model with the chosen live slot by starting the DiffViewer
        /// program. Nothing happens unless both files exist, and an empty DiffViewer setting only
        /// shows a message.
        /// </summary>
        protected void OnBtnDiffClicked(object sender, System.EventArgs e)
        {
	        try
	        {
		        if (! string.IsNullOrEmpty(cboDestinations.ActiveText))
		        {
			        string modelText = cboModels.ActiveText;
			        int sourceModelSlot = Convert.ToInt16(modelText.Substring(0, modelText.IndexOf("-") - 1));
			        string destinationText = cboDestinations.ActiveText;
			        int destinationModelSlot = Convert.ToInt16(destinationText.Substring(0,destinationText.IndexOf("-") - 1));
                    string dirSelection = cboBackupSets.ActiveText;
		            string dirName = dirSelection.Substring(0, 4) + dirSelection.Substring(5, 2) + dirSelection.Substring(8, 2) + "-" + dirSelection.Substring(11, 2) + dirSelection.Substring(14, 2) + dirSelection.Substring(17, 2);
					string srcFile = System.IO.Path.Combine(this._BackupDirectory, dirName, "model" + sourceModelSlot + ".ini");
		            string destFile = System.IO.Path.Combine(this._ModelDirectory, "model" + destinationModelSlot + ".ini");
		            if (File.Exists(srcFile) && File.Exists(destFile))
		            {
			            string appName = Common.ConfigAppSetting(this._config, "DiffViewer");
			            if (appName == "")
			            {
				            Common.MessageBoxInfo(this, "Please set the [DiffViewer] setting in the ModelFileManager.exe.config file.");
			            }
			            else
			            {
				            string appArgs = Common.ConfigAppSetting(this._config, "DiffViewerArgs");
				            if (appArgs == "")
					            appArgs = "{0} {1}";
				            // The default "{0} {1}" passes the backup file first and the live
				            // model file second, each quoted so that paths with spaces stay single
				            // arguments.
				            string args = string.Format(appArgs, "\"" + srcFile + "\"", "\"" + destFile + "\"");
				            ProcessStartInfo info = new ProcessStartInfo();
				            info.FileName = appName;
				            info.Arguments = args;
				            System.Diagnostics.Process.Start(info);
			            }
		            }
				}
			}
	        catch (Exception ex)
	        {
		        Common.WriteError("OnBtnDiffClicked()", ex);
	        }

        }

        /// <summary>
        /// Lays out a 3x3 table: column 0 holds the labels, column 1 the backup-set, model and
        /// destination lists in rows 0-2, and column 2 the View (row 1) and Diff (row 2) buttons.
        /// Cancel and Restore are added as plain buttons, not response widgets, so they act only
        /// through their Clicked handlers.
        /// </summary>
        protected virtual void Build()
        {
	        Stetic.Gui.Initialize(this);
	        // Widget ModelFileManager.RestoreDialog
	        this.Name = "ModelFileManager.RestoreDialog";
	        this.Title = Mono.Unix.Catalog.GetString("Restore Models");
	        this.WindowPosition = Gtk.WindowPosition.CenterOnParent;
	        this.Modal = true;
	        this.BorderWidth = ((uint) (9));
	        this.Resizable = false;
	        // The dialog keeps a fixed size.
	        this.AllowGrow = false;
	        // Internal child RestoreDialog.VBox
	        Gtk.VBox w1 = this.VBox;
	        w1.Name = "dialog1_VBox";
	        w1.BorderWidth = ((uint) (2));
	        // Container child dialog1_VBox.Gtk.Box+BoxChild
	        this.table1 = new Gtk.Table(((uint) (3)), ((uint) (3)), false);
	        this.table1.Name = "table1";
	        this.table1.RowSpacing = ((uint) (6));
	        this.table1.ColumnSpacing = ((uint) (6));
	        // Container child table1.Gtk.Table+TableChild
	        this.btnDiff = new Gtk.Button();
	        this.btnDiff.WidthRequest = 60;
	        this.btnDiff.CanFocus = true;
	        this.btnDiff.Name = "btnDiff";
	        this.btnDiff.UseUnderline = true;
	        this.btnDiff.Label = Mono.Unix.Catalog.GetString("Diff...");
	        this.table1.Add(this.btnDiff);
	        global::Gtk.Table.TableChild w2 = ((global::Gtk.Table.TableChild) (this.table1[this.btnDiff]));
	        w2.TopAttach = ((uint) (2));
	        w2.BottomAttach = ((uint) (3));
	        w2.LeftAttach = ((uint) (2));
	        w2.RightAttach = ((uint) (3));
	        w2.XOptions = Gtk.AttachOptions.Fill;
	        w2.YOptions = Gtk.AttachOptions.Fill;
	        // Container child table1.Gtk.Table+TableChild
	        this.btnView = new Gtk.Button();
	        this.btnView.WidthRequest = 60;
	        this.btnView.CanFocus = true;
	        this.btnView.Name = "btnView";
	        this.btnView.UseUnderline = true;
	        this.btnView.Label = Mono.Unix.Catalog.GetString("View...");
	        this.table1.Add(this.btnView);
	        global::Gtk.Table.TableChild w3 = ((global::Gtk.Table.TableChild) (this.table1[this.btnView]));
	        w3.TopAttach = ((uint) (1));
	        w3.BottomAttach = ((uint) (2));
	        w3.LeftAttach = ((uint) (2));
	        w3.RightAttach = ((uint) (3));
	        w3.XOptions = Gtk.AttachOptions.Fill;
	        w3.YOptions = Gtk.AttachOptions.Fill;
	        // Container child table1.Gtk.Table+TableChild
	        this.cboBackupSets = Gtk.ComboBox.NewText();
	        this.cboBackupSets.WidthRequest = 250;
	        this.cboBackupSets.Name = "cboBackupSets";
	        this.table1.Add(this.cboBackupSets);
	        // No top or bottom attach is set, so this list sits in row 0.
	        global::Gtk.Table.TableChild w4 = ((global::Gtk.Table.TableChild) (this.table1[this.cboBackupSets]));
	        w4.LeftAttach = ((uint) (1));
	        w4.RightAttach = ((uint) (2));
	        w4.XOptions = Gtk.AttachOptions.Fill;
	        w4.YOptions = Gtk.AttachOptions.Fill;
	        // Container child table1.Gtk.Table+TableChild
	        this.cboDestinations = Gtk.ComboBox.NewText();
	        this.cboDestinations.WidthRequest = 250;
	        this.cboDestinations.CanFocus = true;
	        this.cboDestinations.Name = "cboDestinations";
	        this.table1.Add(this.cboDestinations);
	        global::Gtk.Table.TableChild w5 = ((global::Gtk.Table.TableChild) (this.table1[this.cboDestinations]));
	        w5.TopAttach = ((uint) (2));
	        w5.BottomAttach = ((uint) (3));
	        w5.LeftAttach = ((uint) (1));
	        w5.RightAttach = ((uint) (2));
	        w5.XOptions = Gtk.AttachOptions.Fill;
	        w5.YOptions = Gtk.AttachOptions.Fill;
	        // Container child table1.Gtk.Table+TableChild
	        this.cboModels = Gtk.ComboBox.NewText();
	        this.cboModels.WidthRequest = 250;
	        this.cboModels.CanFocus = true;
	        this.cboModels.Name = "cboModels";
	        this.table1.Add(this.cboModels);
	        global::Gtk.Table.TableChild w6 = ((global::Gtk.Table.TableChild) (this.table1[this.cboModels]));
	        w6.TopAttach = ((uint) (1));
	        w6.BottomAttach = ((uint) (2));
	        w6.LeftAttach = ((uint) (1));
	        w6.RightAttach = ((uint) (2));
	        w6.XOptions = Gtk.AttachOptions.Fill;
	        w6.YOptions = Gtk.AttachOptions.Fill;
	        // Container child table1.Gtk.Table+TableChild
	        this.label2 = new Gtk.Label();
	        this.label2.Name = "label2";
	        this.label2.LabelProp = Mono.Unix.Catalog.GetString("Backup Sets:");
	        this.table1.Add(this.label2);
	        global::Gtk.Table.TableChild w7 = ((global::Gtk.Table.TableChild) (this.table1[this.label2]));
	        w7.XOptions = Gtk.AttachOptions.Fill;
	        w7.YOptions = Gtk.AttachOptions.Fill;
	        // Container child table1.Gtk.Table+TableChild
	        this.label3 = new Gtk.Label();
	        this.label3.Name = "label3";
	        this.label3.LabelProp = Mono.Unix.Catalog.GetString("Model Files:");
	        this.table1.Add(this.label3);
	        global::Gtk.Table.TableChild w8 = ((global::Gtk.Table.TableChild) (this.table1[this.label3]));
	        w8.TopAttach = ((uint) (1));
	        w8.BottomAttach = ((uint) (2));
	        w8.XOptions = Gtk.AttachOptions.Fill;
	        w8.YOptions = Gtk.AttachOptions.Fill;
	        // Container child table1.Gtk.Table+TableChild
	        this.label4 = new Gtk.Label();
	        this.label4.Name = "label4";
	        this.label4.LabelProp = Mono.Unix.Catalog.GetString("Restore To:");
	        this.table1.Add(this.label4);
	        global::Gtk.Table.TableChild w9 = ((global::Gtk.Table.TableChild) (this.table1[this.label4]));
	        w9.TopAttach = ((uint) (2));
	        w9.BottomAttach = ((uint) (3));
	        w9.XOptions = Gtk.AttachOptions.Fill;
	        w9.YOptions = Gtk.AttachOptions.Fill;
	        w1.Add(this.table1);
	        global::Gtk.Box.BoxChild w10 = ((global::Gtk.Box.BoxChild) (w1[this.table1]));
	        w10.Position = 0;
	        w10.Expand = false;
	        w10.Fill = false;
	        // Internal child RestoreDialog.ActionArea
	        Gtk.HButtonBox w11 = this.ActionArea;
	        w11.HeightRequest = 55;
	        w11.Name = "dialog1_ActionArea";
	        w11.Spacing = 10;
	        w11.BorderWidth = ((uint) (5));
	        w11.LayoutStyle = Gtk.ButtonBoxStyle.End;
	        // Container child dialog1_ActionArea.Gtk.ButtonBox+ButtonBoxChild
	        this.buttonCancel = new Gtk.Button();
	        this.buttonCancel.CanDefault = true;
	        this.buttonCancel.CanFocus = true;
	        this.buttonCancel.Name = "buttonCancel";
	        this.buttonCancel.UseStock = true;
	        this.buttonCancel.UseUnderline = true;
	        this.buttonCancel.Label = "gtk-cancel";
	        w11.Add(this.buttonCancel);
	        global::Gtk.ButtonBox.ButtonBoxChild w12 = ((global::Gtk.ButtonBox.ButtonBoxChild) (w11[this.buttonCancel]));
	        w12.Expand = false;
	        w12.Fill = false;
	        // Container child dialog1_ActionArea.Gtk.ButtonBox+ButtonBoxChild
	        this.buttonRestore = new Gtk.Button();
	        this.buttonRestore.CanFocus = true;
	        this.buttonRestore.Name = "buttonRestore";
	        this.buttonRestore.UseUnderline = true;
	        this.buttonRestore.Label = Mono.Unix.Catalog.GetString("Restore");
	        w11.Add(this.buttonRestore);
	        global::Gtk.ButtonBox.ButtonBoxChild w13 = ((global::Gtk.ButtonBox.ButtonBoxChild) (w11[this.buttonRestore]));
	        w13.Position = 1;
	        w13.Expand = false;
	        w13.Fill = false;
	        if ((this.Child != null))
	        {
		        this.Child.ShowAll();
	        }
	        this.DefaultWidth = 429;
	        this.DefaultHeight = 248;
	        // Cancel is the default button.
	        this.buttonCancel.HasDefault = true;
	        this.Show();
	        // Handlers are wired last, after the window is shown.
	        this.cboModels.Changed += new System.EventHandler(this.OnCboModelsChanged);
	        this.cboDestinations.Changed += new System.EventHandler(this.OnCboDestinationsChanged);
	        this.cboBackupSets.Changed += new System.EventHandler(this.OnCboBackupSetsChanged);
	        this.btnView.Clicked += new System.EventHandler(this.OnBtnViewClicked);
	        this.btnDiff.Clicked += new System.EventHandler(this.OnBtnDiffClicked);
	        this.buttonCancel.Clicked += new System.EventHandler(this.OnButtonCancelClicked);
	        this.buttonRestore.Clicked += new System.EventHandler(this.OnButtonRestoreClicked);
        }

    }
}
