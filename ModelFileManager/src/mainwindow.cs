using System;
using Gtk;
using Mono.Unix;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.Configuration;
using System.Timers;

/// <summary>
/// Main window that lists model slots on the drive holding tx.ini and runs the slot operations. The
/// selected slot is tracked in _SelectedModel, where 0 means nothing is selected.
/// </summary>
public class MainWindow: Gtk.Window
{
    private Gtk.Fixed fixed1;
    private Gtk.Button btnBackupAll;
    private Gtk.Button btnRestore;
    private Gtk.Button btnImport;
    private Gtk.Button btnMoveUp;
    private Gtk.Button btnMoveDown;
    private Gtk.Button btnCopy;
    private Gtk.Button btnClear;
    private Gtk.Button btnRename;
    private Gtk.Label label2;
    private Gtk.ScrolledWindow GtkScrolledWindow;
    private Gtk.TreeView treeModels;
    private Gtk.CheckButton chkShowEmpty;
    private Gtk.Button btnExit;
	
    private Configuration config = null;
    /// <summary>
    /// Root of the detected transmitter drive. An empty value means no drive was found, and the
    /// controls are disabled.
    /// </summary>
    private string _DeviationDrive = "";
    private string _BackupPath = "Backups";
    /// <summary>
    /// Row text of the current selection in the form "N - name". Slot number and name are parsed
    /// back out of this text.
    /// </summary>
    private string _SelectedItem = "";
    private int _SelectedModel = 0;

    /// <summary>
    /// Tells LoadModelNames how to place the cursor after a reload. GoUp and GoDown follow a moved
    /// model; DoNothing clears the selection.
    /// </summary>
    private enum SelectionAction { GoUp, GoDown, DoNothing };

    public MainWindow (string configFile): base (Gtk.WindowType.Toplevel)
	{
        Build ();
        try {
            //load the config file if they passed one
            if (!string.IsNullOrEmpty (configFile)) {
                ExeConfigurationFileMap cfgFile = new ExeConfigurationFileMap();
                cfgFile.ExeConfigFilename = configFile;
                // Open app.config as Configuration
                config = ConfigurationManager.OpenMappedExeConfiguration(cfgFile, ConfigurationUserLevel.None);
            }
            //refine the configuration paths
            if (!string.IsNullOrEmpty (ModelFileManager.Common.ConfigAppSetting (config, "BackupPath")))
                _BackupPath = ModelFileManager.Common.ConfigAppSetting (config, "BackupPath");
            // A relative BackupPath such as the default "Backups" resolves against the current
            // working directory.
            if (!Directory.Exists (_BackupPath))
                Directory.CreateDirectory (_BackupPath);
            // Setup the tree
            TreeViewColumn column = new TreeViewColumn ();
            column.Title = "Model";
            CellRendererText renderer = new CellRendererText ();
            column.PackStart (renderer, true);
            treeModels.AppendColumn(column);
            // Column 0 of the list store is the only column and holds the full "N - name" text.
            column.AddAttribute (renderer, "text", 0);

            //add handlers
            this.treeModels.CursorChanged += new EventHandler (treeModels_CursorChanged);
            this.treeModels.RowActivated += new RowActivatedHandler (treeModels_RowActivated);

            //everything looks good, so now lets start
            CheckDrives();
            //start a timer
            System.Timers.Timer timer = new System.Timers.Timer();
            timer.Elapsed += new ElapsedEventHandler (OnTimer);
            // A missing setting converts to 0, which the clamp below raises to 5.
            int CheckDriveIntervalSeconds = Convert.ToInt32 (ModelFileManager.Common.ConfigAppSetting (config, "CheckDriveIntervalSeconds"));
            // The interval is kept within 5 to 60 seconds, e.g. 2 becomes 5 and is then 5000 ms.
            if (CheckDriveIntervalSeconds > 60) CheckDriveIntervalSeconds = 60;
            if (CheckDriveIntervalSeconds < 5) CheckDriveIntervalSeconds = 5;
            timer.Interval = (CheckDriveIntervalSeconds * 1000);  //convert to milliseconds
            // Elapsed fires on a thread-pool thread, not the GTK thread; OnTimer marshals
            // CheckDrives onto the GTK main loop for this reason.
            timer.Enabled = true;
            timer.AutoReset = true;
        } catch (Exception exc) {
			ModelFileManager.Common.WriteError ("MainWindow() constructor",exc);
		}
    }

    /*****************************************************************/
    /* CORE METHODS                                                  */
    /*****************************************************************/
    private void treeModels_RowActivated (object sender, RowActivatedArgs e) {
        try {
            // Uses the slot number parsed in treeModels_CursorChanged, so the cursor must already
            // be on the activated row.
            string FileName = System.IO.Path.Combine (_DeviationDrive, "models", "model" + _SelectedModel.ToString () + ".ini");
            //check if the user has specified a model editor in the App.config
            string ModelEditor = ModelFileManager.Common.ConfigAppSetting (config, "ModelEditor");
            if (ModelEditor == "") {
                //use the built-in editor
                ModelFileManager.ViewWindow ViewWindow = new ModelFileManager.ViewWindow (FileName);
                ViewWindow.Show ();
            } else {
                //use the external editor
                ProcessStartInfo editorSI = new ProcessStartInfo();
                editorSI.FileName = ModelEditor;
                string ModelEditorArgs = ModelFileManager.Common.ConfigAppSetting (config, "ModelEditorArgs");
                // The format gets a single placeholder, {0}, which is filled with the quoted model
                // file path.
                if (ModelEditorArgs == "") ModelEditorArgs = "{0}"; //just use the default format
                string arguments = string.Format (ModelEditorArgs, QuoteArgument (FileName));
                editorSI.Arguments = arguments;
                // The editor is started without waiting, so the list is not reloaded after
                // external edits; its process handle is released at once.
                using (Process editor = Process.Start (editorSI)) { }
            }
        } catch (Exception exc) {
			ModelFileManager.Common.MessageBoxError (this, "Operation Was NOT Successful.");
			ModelFileManager.Common.WriteError ("treeModels_RowActivated()",exc);
		}
    }
                
    /// <summary>
    /// Parses the slot number from the row text. For "12 - Glider", IndexOf("-") is 3, index is 2,
    /// and Substring(0, 2) gives "12".
    /// </summary>
    private void treeModels_CursorChanged (object sender, EventArgs e) {
        TreeSelection sel = (sender as TreeView).Selection;
        TreeIter selectedRow;
        TreeModel selectedmodel;
        if (sel.GetSelected (out selectedmodel, out selectedRow)) {
            _SelectedItem = selectedmodel.GetValue(selectedRow, 0).ToString();
            int index = _SelectedItem.IndexOf("-") - 1;
            string modelnumberstr = _SelectedItem.Substring(0, index);
            _SelectedModel = Convert.ToInt32(modelnumberstr);
        }
    }

    /*****************************************************************/
    /* TIMER EVENTS                                                  */
    /*****************************************************************/
    protected void OnTimer(object source, ElapsedEventArgs e)
    {
        Gtk.Application.Invoke (delegate { CheckDrives(); });
    }
    
    /*****************************************************************/
    /* WIDGET EVENTS                                                 */
    /*****************************************************************/
    protected void OnDeleteEvent (object sender, DeleteEventArgs a)
    {
        Application.Quit ();
        a.RetVal = true;
    }

    protected void btnBackupAll_Clicked (object sender, EventArgs e)
    {
        try {
            string ModelPath = System.IO.Path.Combine (_DeviationDrive,"models");
            // The timestamp in year-month-day-hour-minute-second form names the backup folder, so
            // backups sort by time. Two backups in the same second share one folder.
            string BackupName = DateTime.Now.ToString ("yyyyMMdd-HHmmss");
            string backuppath = System.IO.Path.Combine (_BackupPath,BackupName);
            Directory.CreateDirectory (backuppath);
            string[] files = Directory.GetFiles (ModelPath);
            foreach (string s in files) {
                string fileName = System.IO.Path.GetFileName (s);
                string sourceFile = System.IO.Path.Combine (ModelPath, fileName);
                string destFile = System.IO.Path.Combine (backuppath, fileName);
                // Overwrite is true so that a repeated backup into an existing folder does not
                // throw.
                File.Copy (sourceFile, destFile, true);
            }
            ModelFileManager.Common.MessageBoxInfo (this, "Backup " + BackupName + " was successful!");
        } catch (Exception exc) {
			ModelFileManager.Common.MessageBoxError (this, "Backup was not successful!");
			ModelFileManager.Common.WriteError ("btnBackupAll_Clicked()",exc);
		}
    }

    protected void btnExit_Click (object sender, EventArgs e)
    {
        Application.Quit ();
    }

    protected void btnCopy_Clicked (object sender, EventArgs e)
    {
        try {
            if (_SelectedModel > 0) {
                //find a blank model and something to copy it to
                string source_file = System.IO.Path.Combine (_DeviationDrive,"models","model" + _SelectedModel.ToString()+".ini");
                string dest_file = "";
                // Takes the first slot from 1 to 255 whose name is empty or "NONE"; lower slots
                // are filled first.
                for (int i=1;i<=ModelFileManager.Common.MAX_MODELS;i++) {
                    //check to see if we have a blank
                    string target_file = System.IO.Path.Combine (_DeviationDrive,"models","model" + i.ToString()+".ini");
                    string model_name = ModelFileManager.Common.GetModelName (target_file);
                    if (string.IsNullOrEmpty (model_name) || model_name == "NONE") {
                        dest_file = System.IO.Path.Combine (_DeviationDrive,"models","model" + i.ToString()+".ini");
                        break;
                    }
                }
                if (dest_file != "") {
                    //copy the model to the dest file, unless the selected empty slot is that file
                    if (dest_file != source_file) {
                        if (File.Exists (dest_file)) File.Delete (dest_file);
                        File.Copy (source_file,dest_file);
                    }
                    LoadModelNames (SelectionAction.DoNothing);
                } else {
                    ModelFileManager.Common.MessageBoxError (this, "Unable to find an empty model slot.");
                }
            } else {
                ModelFileManager.Common.MessageBoxError (this, "Must select a model to copy.");
            }
        } catch (Exception exc) {
			ModelFileManager.Common.MessageBoxError (this, "Operation Was NOT Successful!");
			ModelFileManager.Common.WriteError ("btnCopy_Clicked()",exc);
		}
    }

    protected void btnImport_Click (object sender, EventArgs e)
    {
        FileChooserDialog fcd = new FileChooserDialog ("Please select a model file to import ...", this, FileChooserAction.Open);
        try {
            fcd.AddButton (Gtk.Stock.Cancel, Gtk.ResponseType.Cancel);
            fcd.AddButton (Gtk.Stock.Open, Gtk.ResponseType.Ok);
            fcd.Filter = new Gtk.FileFilter ();
            fcd.Filter.AddPattern ("*.ini");
            fcd.AllowShrink = true;
            fcd.AllowGrow = true;
            fcd.DefaultHeight = 300;
            fcd.DefaultWidth = 300;
            // Run blocks until the dialog closes. The dialog is destroyed after both OK and
            // cancel.
            Gtk.ResponseType response = (Gtk.ResponseType)fcd.Run ();
            if (response == ResponseType.Ok) {
                //user made a selection
                string source_file = fcd.Filename;
                //see if there is an open slot
                string dest_file = "";
                for (int i=1;i<=ModelFileManager.Common.MAX_MODELS;i++) {
                    //check to see if we have a blank
                    string target_file = System.IO.Path.Combine (_DeviationDrive,"models","model" + i.ToString()+".ini");
                    string model_name = ModelFileManager.Common.GetModelName (target_file);
                    if (string.IsNullOrEmpty (model_name) || model_name == "NONE") {
                        dest_file = System.IO.Path.Combine (_DeviationDrive,"models","model" + i.ToString()+".ini");
                        break;
                    }
                }
                if (dest_file != "") {
                    //copy the model to the dest file
                    if (File.Exists (dest_file)) File.Delete (dest_file);
                    //check if they have specified a model converter, if so confirm they wish to use it
                    string ModelConverter = ModelFileManager.Common.ConfigAppSetting (config,"ModelConverter");
                    if (string.IsNullOrEmpty (ModelConverter)) {
                        //just copy the file
                        File.Copy (source_file,dest_file);
                    } else {
                        //confirmation
                        if (ModelFileManager.Common.MessageBoxYesNo (this,"Would you like to use the model converter on the import file " + source_file + "?")) {
                            //prepare process 
                            ProcessStartInfo convSI = new ProcessStartInfo();
                            convSI.FileName = ModelConverter;
                            string ModelConverterArgs = ModelFileManager.Common.ConfigAppSetting (config,"ModelConverterArgs");
                            // By default the converter receives the quoted source path, then the
                            // quoted destination path.
                            if (ModelConverterArgs == "") ModelConverterArgs = "{0} {1}"; //just use the default format
                            string arguments = string.Format (ModelConverterArgs, QuoteArgument (source_file), QuoteArgument (dest_file));
                            convSI.Arguments = arguments;
                            // Run process and wait for exit before returning
                            using (Process conv = Process.Start(convSI)) {
                                // Waits for the converter so that the reload below reads the
                                // converted file rather than a partial one.
                                conv.WaitForExit();
                            }
                        } else {
                            //just copy the file
                            File.Copy (source_file,dest_file);
                        }
                    }
                    //reload the model names and show the window. Dont need to make a selection - there may be translation
                    LoadModelNames (SelectionAction.DoNothing);
                    ModelFileManager.Common.MessageBoxInfo (this, "Import Successful.");
                } else {
                    ModelFileManager.Common.MessageBoxError (this, "Unable to find an empty model slot.");
                }
            }
        } catch (Exception exc) {
			ModelFileManager.Common.MessageBoxError (this, "Operation Was NOT Successful!");
			ModelFileManager.Common.WriteError ("btnImport_Click()",exc);
		} finally {
			//release the dialog, even if they cancelled or the import failed
            fcd.Destroy ();
		}
    }
    
    protected void btnRestore_Clicked(object sender, EventArgs e)
    {
        string path = System.IO.Path.Combine (_DeviationDrive,"models");
        ModelFileManager.RestoreDialog restore = new ModelFileManager.RestoreDialog (path ,_BackupPath, config);
        restore.Run ();
        // The list is reloaded only if the dialog reports that it changed files on the drive.
        if (restore.RefreshFlag) LoadModelNames (SelectionAction.DoNothing);
        restore.Destroy ();
    }

    protected void chkShowEmpty_Toggled (object sender, EventArgs e)
    {
        LoadModelNames (SelectionAction.DoNothing);
    }

    protected void btnMoveUp_Clicked (object sender, EventArgs e)
    {
        MoveModel (true);
    }

    protected void btnMoveDown_Clicked (object sender, EventArgs e)
    {
	    MoveModel (false);
    }

    protected void btnClear_Clicked (object sender, EventArgs e)
    {
        try {
            if (_SelectedModel > 0) {
                if (ModelFileManager.Common.MessageBoxConfirm (this,"Are you SURE you want to clear model slot #" + _SelectedModel.ToString() + "?")) {
                    //work out what file were copying from, and what file were copying to
                    string default_file = System.IO.Path.Combine (_DeviationDrive, "models","default.ini");
                    string target_file = System.IO.Path.Combine (_DeviationDrive, "models","model" + _SelectedModel.ToString()+".ini");
                    // The slot file is deleted first because File.Copy below does not overwrite.
                    // If default.ini is missing, the slot is left without a file.
                    File.Delete (target_file);
                    File.Copy (default_file, target_file);
                    LoadModelNames (SelectionAction.DoNothing);
                }
            } else {
                ModelFileManager.Common.MessageBoxError (this, "Must select a model to clear.");
            }
        } catch (Exception exc) {
			ModelFileManager.Common.MessageBoxError (this, "Operation Was NOT Successful!");
			ModelFileManager.Common.WriteError ("btnClear_Clicked()",exc);
		}
    }

    protected void btnRename_Clicked (object sender, EventArgs e)
    {
        try {
            if (_SelectedModel > 0) {
                string target_file = System.IO.Path.Combine (_DeviationDrive,"models","model" + _SelectedModel.ToString ()+".ini");
                // The name is the text after the first "-", trimmed; "7 - Heli" gives "Heli", and
                // an empty slot "7 -" gives "".
                string current_model = _SelectedItem.Substring (_SelectedItem.IndexOf("-") + 1).Trim ();
                //open a window for the user to type the new name
                ModelFileManager.NameDialog nameDialog = new ModelFileManager.NameDialog (current_model);
                Gtk.ResponseType response = (Gtk.ResponseType)nameDialog.Run ();
                if (response == ResponseType.Ok) {
                    //update the target
                    string new_name  = nameDialog.CurrentName;
                    ModelFileManager.Common.SetModelName (target_file, new_name);
                    LoadModelNames (SelectionAction.DoNothing);
                }
                nameDialog.Destroy ();
            } else ModelFileManager.Common.MessageBoxError (this, "Must Select Model First");
        } catch (Exception exc) {
			ModelFileManager.Common.MessageBoxError (this, "Operation Was NOT Successful!");
			ModelFileManager.Common.WriteError ("btnRename_Clicked()",exc);
		}
    }

    /*****************************************************************/
    /* PRIVATE METHODS                                               */
    /*****************************************************************/
    private void CheckDrives () {
        /* Check to see if the TX is plugged in. If we have found a drive with models,
         * we dont need to check for another one since theyll all look the same.
         * Once a drive has been found, check to see that it hasnt been unplugged
         * and if so, disable everything.
         */
        //see if we have a drive
        try {
            //see if we havent found it yet
            if (_DeviationDrive == "") {
                //check all drives
                foreach (DriveInfo d in DriveInfo.GetDrives ()) {
                    // tx.ini at a drive root is what marks the transmitter drive.
                    string TX_File = System.IO.Path.Combine (d.RootDirectory.ToString(),"tx.ini");
                    if (File.Exists (TX_File)) {
                        //found it!
                        _DeviationDrive = d.RootDirectory.ToString();
                        LoadModelNames (SelectionAction.DoNothing);
                        break;
                    }
                }
            } else {
                //see if its still there
                string TX_File = System.IO.Path.Combine (_DeviationDrive,"tx.ini");
                if (!File.Exists (TX_File)) _DeviationDrive = "";
            }
            //enable/disable the GUI
            EnableGUI (_DeviationDrive != "");
        } catch (Exception exc) {
			ModelFileManager.Common.WriteError ("CheckDrives()",exc);
		}
    }

    /// <summary>
    /// All widget changes run through Application.Invoke on the GTK main loop.
    /// </summary>
    private void EnableGUI (bool Enable) {
        //the widget changes are queued to the GTK main loop of the main window, where they may be made.
        EventHandler handler = delegate {
            // On disable, the list is replaced with an empty store so that rows from an unplugged
            // drive are not shown.
            if (!Enable) {
                //clear the tree because were disabling the GUI
                ListStore treestore = new ListStore (typeof (string));
                treeModels.Model = treestore;
                }
            btnBackupAll.Sensitive = Enable;
	        btnRestore.Sensitive = Enable;
	        btnImport.Sensitive = Enable;
	        btnMoveUp.Sensitive = Enable;
	        btnMoveDown.Sensitive = Enable;
	        btnCopy.Sensitive = Enable;
	        btnClear.Sensitive = Enable;
	        btnRename.Sensitive = Enable;
            chkShowEmpty.Sensitive = Enable;
        };
        Gtk.Application.Invoke (handler);
    }

    /// <summary>
    /// Rebuilds the list from slot files 1 to 255. Slots whose name lookup is empty are left out;
    /// "NONE" slots are listed only while Show Empty is checked.
    /// </summary>
    private void LoadModelNames (SelectionAction action=SelectionAction.DoNothing) {
        try {
            // The selection is captured before the store is replaced, because replacing the store
            // can change the cursor.
            string tempSelectedItem = "";
            if (_SelectedModel > 0) {
                tempSelectedItem = _SelectedItem;
            }
            ListStore treestore = new ListStore (typeof (string));
            for (int i=1;i<=ModelFileManager.Common.MAX_MODELS;i++) {
                string file = System.IO.Path.Combine(_DeviationDrive,"models","model" + i.ToString() + ".ini");
                string model = ModelFileManager.Common.GetModelName (file);
                if (!string.IsNullOrEmpty (model)) {
    	            if (model == "NONE") {
	                    if (chkShowEmpty.Active)
				            treestore.AppendValues (i.ToString() + " -");
                    } else {
			            treestore.AppendValues (i.ToString() + " - " + model);
                    }
	            }
            }
            treeModels.Model = treestore;
            //if we requested a GUI refresh
            if (action != SelectionAction.DoNothing) {
                //if we previously had a selection
                if (!string.IsNullOrEmpty (tempSelectedItem)) {
                    // Rows skip the slots that are not listed, so the moved model's row is found by
                    // its new slot number: moving model 5 down gives slot 6, moving it up slot 4.
                    int previousModel = Convert.ToInt32 (tempSelectedItem.Substring (0, tempSelectedItem.IndexOf ("-")));
                    TreeIter iter;
                    if (action == SelectionAction.GoDown) {
                        //if moving down, show the item in the next slot, which now contains the old model
                        previousModel++;
                    } else {
                        //if moving up, show the item in the slot directly above where it was
                        previousModel--;
                    }
                    // SetCursor, unlike selecting, fires CursorChanged, so _SelectedModel follows.
                    for (bool more = treeModels.Model.GetIterFirst (out iter); more; more = treeModels.Model.IterNext (ref iter))
                        if (treeModels.Model.GetValue (iter, 0).ToString ().StartsWith (previousModel.ToString () + " -"))
                            treeModels.SetCursor (treeModels.Model.GetPath (iter), null, false);
                    treeModels.GrabFocus ();
                }
            //otherwise, leave the tree where it was
            } else ClearSelection ();
        } catch (Exception exc) {
			ModelFileManager.Common.WriteError ("LoadModelNames()",exc);
		}
    }

    private void MoveModel (bool GoingUp) {
        try {
            if (_SelectedModel > 0) {
                // Slot 1 cannot move up, and slot 255 cannot move down.
                if ((GoingUp && _SelectedModel > 1) || (!GoingUp && _SelectedModel < ModelFileManager.Common.MAX_MODELS)) {
                    //get the current model and save it in a temp file
                    string target_file = System.IO.Path.Combine (_DeviationDrive,"models","model" + _SelectedModel.ToString() + ".ini");
                    string dest_file = System.IO.Path.Combine (_DeviationDrive,"models","temp.ini");
                    // Performs a three-step swap through temp.ini. For moving slot 3 up: model3
                    // becomes temp, model2 becomes model3, and temp becomes model2. Throws if
                    // temp.ini already exists.
                    File.Move (target_file,dest_file);
                    dest_file = target_file;
                    //work out the swap model number
                    if (GoingUp)
                        target_file = System.IO.Path.Combine (_DeviationDrive,"models","model" + (_SelectedModel - 1).ToString()+".ini");
                    else
                        target_file = System.IO.Path.Combine (_DeviationDrive,"models","model" + (_SelectedModel + 1).ToString()+".ini");
                    //if the required slot file doesnt exist, create a default model there
                    if (!File.Exists (target_file)) {
                        string default_model = System.IO.Path.Combine (_DeviationDrive,"models","default.ini");
                        File.Copy (default_model,target_file);
                    }
                    //rename them to move them
                    File.Move (target_file,dest_file);
                    dest_file = target_file;
                    target_file = System.IO.Path.Combine (_DeviationDrive,"models","temp.ini");
                    File.Move (target_file,dest_file);
                    //refresh to see the changes, with cursor moved accordingly
                    if (GoingUp)
                        LoadModelNames (SelectionAction.GoUp);
                    else
                        LoadModelNames (SelectionAction.GoDown);
                }
            } else {
                ModelFileManager.Common.MessageBoxError (this, "Must select a model to move.");
            }
        } catch (Exception exc) {
			ModelFileManager.Common.MessageBoxError (this, "Operation Was NOT Successful!");
			ModelFileManager.Common.WriteError ("MoveModel()",exc);
		}
    }

    private void ClearSelection () {
        _SelectedItem = "";
        _SelectedModel = 0;
    }

    /// <summary>
    /// Wraps the value in quotes and escapes inner quotes with a backslash, e.g. a"b becomes
    /// "a\"b", so a path with spaces stays one argument.
    /// </summary>
    private static string QuoteArgument (string value) {
        //wrap a path in quotes so it is passed as a single argument
        return "\"" + value.Replace ("\"", "\\\"") + "\"";
    }

    protected virtual void Build ()
    {
        Stetic.Gui.Initialize (this);
        // Widget MainWindow
        this.Name = "MainWindow";
        this.Title = Catalog.GetString ("Model File Manager");
        // The icon is loaded relative to the executable's folder, not the working directory.
        this.Icon = new Gdk.Pixbuf (System.IO.Path.Combine (AppDomain.CurrentDomain.BaseDirectory, "./file_manager.ico"));
        this.WindowPosition = Gtk.WindowPosition.Center;
        this.BorderWidth = 11;
        this.Resizable = false;
        this.AllowGrow = false;
        // Container child MainWindow.Gtk.Container+ContainerChild
        this.fixed1 = new Gtk.Fixed ();
        this.fixed1.Name = "fixed1";
        this.fixed1.HasWindow = false;
        // Container child fixed1.Gtk.Fixed+FixedChild
        this.btnBackupAll = new Gtk.Button ();
        this.btnBackupAll.WidthRequest = 100;
        this.btnBackupAll.CanFocus = true;
        this.btnBackupAll.Name = "btnBackupAll";
        this.btnBackupAll.UseUnderline = true;
        this.btnBackupAll.Label = Catalog.GetString ("Backup All");
        this.fixed1.Add (this.btnBackupAll);
        Gtk.Fixed.FixedChild w1 = ((Gtk.Fixed.FixedChild)(this.fixed1 [this.btnBackupAll]));
        w1.X = 318;
        w1.Y = 27;
        // Container child fixed1.Gtk.Fixed+FixedChild
        this.btnRestore = new Gtk.Button ();
        this.btnRestore.WidthRequest = 100;
        this.btnRestore.CanFocus = true;
        this.btnRestore.Name = "btnRestore";
        this.btnRestore.UseUnderline = true;
        this.btnRestore.Label = Catalog.GetString ("Restore...");
        this.fixed1.Add (this.btnRestore);
        Gtk.Fixed.FixedChild w2 = ((Gtk.Fixed.FixedChild)(this.fixed1 [this.btnRestore]));
        w2.X = 319;
        w2.Y = 58;
        // Container child fixed1.Gtk.Fixed+FixedChild
        this.btnImport = new Gtk.Button ();
        this.btnImport.WidthRequest = 100;
        this.btnImport.CanFocus = true;
        this.btnImport.Name = "btnImport";
        this.btnImport.UseUnderline = true;
        this.btnImport.Label = Catalog.GetString ("Import...");
        this.fixed1.Add (this.btnImport);
        Gtk.Fixed.FixedChild w3 = ((Gtk.Fixed.FixedChild)(this.fixed1 [this.btnImport]));
        w3.X = 320;
        w3.Y = 89;
        // Container child fixed1.Gtk.Fixed+FixedChild
        this.btnMoveUp = new Gtk.Button ();
        this.btnMoveUp.WidthRequest = 100;
        this.btnMoveUp.CanFocus = true;
        this.btnMoveUp.Name = "btnMoveUp";
        this.btnMoveUp.UseUnderline = true;
        this.btnMoveUp.Label = Catalog.GetString ("Move Up");
        this.fixed1.Add (this.btnMoveUp);
        Gtk.Fixed.FixedChild w4 = ((Gtk.Fixed.FixedChild)(this.fixed1 [this.btnMoveUp]));
        w4.X = 320;
        w4.Y = 137;
        // Container child fixed1.Gtk.Fixed+FixedChild
        this.btnMoveDown = new Gtk.Button ();
        this.btnMoveDown.WidthRequest = 100;
        this.btnMoveDown.CanFocus = true;
        this.btnMoveDown.Name = "btnMoveDown";
        this.btnMoveDown.UseUnderline = true;
        this.btnMoveDown.Label = Catalog.GetString ("Move Down");
        this.fixed1.Add (this.btnMoveDown);
        Gtk.Fixed.FixedChild w5 = ((Gtk.Fixed.FixedChild)(this.fixed1 [this.btnMoveDown]));
        w5.X = 321;
        w5.Y = 168;
        // Container child fixed1.Gtk.Fixed+FixedChild
        this.btnCopy = new Gtk.Button ();
        this.btnCopy.WidthRequest = 100;
        this.btnCopy.CanFocus = true;
        this.btnCopy.Name = "btnCopy";
        this.btnCopy.UseUnderline = true;
        this.btnCopy.Label = Catalog.GetString ("Copy");
        this.fixed1.Add (this.btnCopy);
        Gtk.Fixed.FixedChild w6 = ((Gtk.Fixed.FixedChild)(this.fixed1 [this.btnCopy]));
        w6.X = 320;
        w6.Y = 200;
        // Container child fixed1.Gtk.Fixed+FixedChild
        this.btnClear = new Gtk.Button ();
        this.btnClear.WidthRequest = 100;
        this.btnClear.CanFocus = true;
        this.btnClear.Name = "btnClear";
        this.btnClear.UseUnderline = true;
        this.btnClear.Label = Catalog.GetString ("Clear");
        this.fixed1.Add (this.btnClear);
        Gtk.Fixed.FixedChild w7 = ((Gtk.Fixed.FixedChild)(this.fixed1 [this.btnClear]));
        w7.X = 320;
        w7.Y = 232;
        // Container child fixed1.Gtk.Fixed+FixedChild
        this.btnRename = new Gtk.Button ();
        this.btnRename.WidthRequest = 100;
        this.btnRename.CanFocus = true;
        this.btnRename.Name = "btnRename";
        this.btnRename.UseUnderline = true;
        this.btnRename.Label = Catalog.GetString ("Rename...");
        this.fixed1.Add (this.btnRename);
        Gtk.Fixed.FixedChild w8 = ((Gtk.Fixed.FixedChild)(this.fixed1 [this.btnRename]));
        w8.X = 320;
        w8.Y = 265;
        // Container child fixed1.Gtk.Fixed+FixedChild
        this.label2 = new Gtk.Label ();
        this.label2.Name = "label2";
        this.label2.LabelProp = Catalog.GetString ("Models On Transmitter:");
        this.fixed1.Add (this.label2);
        Gtk.Fixed.FixedChild w9 = ((Gtk.Fixed.FixedChild)(this.fixed1 [this.label2]));
        w9.X = 13;
        w9.Y = 9;
        // Container child fixed1.Gtk.Fixed+FixedChild
        this.GtkScrolledWindow = new Gtk.ScrolledWindow ();
        this.GtkScrolledWindow.Name = "GtkScrolledWindow";
        this.GtkScrolledWindow.HscrollbarPolicy = Gtk.PolicyType.Never;
        this.GtkScrolledWindow.ShadowType = Gtk.ShadowType.In;
        // Container child GtkScrolledWindow.Gtk.Container+ContainerChild
        this.treeModels = new Gtk.TreeView ();
        this.treeModels.WidthRequest = 282;
        this.treeModels.HeightRequest = 354;
        this.treeModels.CanFocus = true;
        this.treeModels.Name = "treeModels";
        this.treeModels.EnableSearch = false;
        this.treeModels.HeadersVisible = false;
        this.GtkScrolledWindow.Add (this.treeModels);
        this.fixed1.Add (this.GtkScrolledWindow);
        Gtk.Fixed.FixedChild w11 = ((Gtk.Fixed.FixedChild)(this.fixed1 [this.GtkScrolledWindow]));
        w11.X = 11;
        w11.Y = 30;
        // Container child fixed1.Gtk.Fixed+FixedChild
        this.chkShowEmpty = new Gtk.CheckButton ();
        this.chkShowEmpty.CanFocus = true;
        this.chkShowEmpty.Name = "chkShowEmpty";
        this.chkShowEmpty.Label = Catalog.GetString ("Show Empty Model Slots");
        this.chkShowEmpty.DrawIndicator = true;
        this.chkShowEmpty.UseUnderline = true;
        this.fixed1.Add (this.chkShowEmpty);
        Gtk.Fixed.FixedChild w12 = ((Gtk.Fixed.FixedChild)(this.fixed1 [this.chkShowEmpty]));
        w12.X = 10;
        w12.Y = 394;
        // Container child fixed1.Gtk.Fixed+FixedChild
        this.btnExit = new Gtk.Button ();
        this.btnExit.WidthRequest = 100;
        this.btnExit.CanFocus = true;
        this.btnExit.Name = "btnExit";
        this.btnExit.UseUnderline = true;
        this.btnExit.Label = Catalog.GetString ("Exit");
        this.fixed1.Add (this.btnExit);
        Gtk.Fixed.FixedChild w13 = ((Gtk.Fixed.FixedChild)(this.fixed1 [this.btnExit]));
        w13.X = 321;
        w13.Y = 357;
        this.Add (this.fixed1);
        if ((this.Child != null)) {
            this.Child.ShowAll ();
        }
        this.DefaultWidth = 450;
        this.DefaultHeight = 440;
        this.Show ();
        // Handlers are attached after Show, so no events fire for the initial widget setup.
        this.DeleteEvent += new Gtk.DeleteEventHandler (this.OnDeleteEvent);
        this.btnBackupAll.Clicked += new EventHandler (this.btnBackupAll_Clicked);
        this.btnRestore.Clicked += new EventHandler (this.btnRestore_Clicked);
        this.btnImport.Clicked += new EventHandler (this.btnImport_Click);
        this.btnMoveUp.Clicked += new EventHandler (this.btnMoveUp_Clicked);
        this.btnMoveDown.Clicked += new EventHandler (this.btnMoveDown_Clicked);
        this.btnCopy.Clicked += new EventHandler (this.btnCopy_Clicked);
        this.btnClear.Clicked += new EventHandler (this.btnClear_Clicked);
        this.btnRename.Clicked += new EventHandler (this.btnRename_Clicked);
        this.chkShowEmpty.Toggled += new EventHandler (this.chkShowEmpty_Toggled);
        this.btnExit.Clicked += new EventHandler (this.btnExit_Click);
    }
}
