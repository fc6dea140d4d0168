/*
 * xUnit tests that drive the GTK main window and its dialogs against the sample models folder,
 * where slots 1, 2 and 5 hold Glider, Heli and Quad. Each test opens the window with Open, or runs
 * MainClass.Main to cover start-up and exit, queues answers for every dialog it will trigger,
 * clicks buttons found by field name, and then checks model files, list rows and message texts.
 * Rows read "N - name", so slot numbers are checked through the row text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Gtk;
using ModelFileManager;
using Xunit;

public class MainWindowTests : GtkDriver
{
    static readonly string[] Sample = { "1 - Glider", "2 - Heli", "5 - Quad" };

    [Fact]
    public void StartFindsDriveAndFollowsIt()
    {
        string tx = System.IO.Path.Combine(Drive, "tx.ini");
        int gtkThread = System.Threading.Thread.CurrentThread.ManagedThreadId;
        List<int> listThreads = new List<int>();
        // Main runs its own main loop and returns only after btnExit, so the checks run inside the
        // queued answer for the main window.
        On<MainWindow>(w =>
        {
            Win = w;
            Assert.Equal(Sample, Rows());
            // Records the thread of every change to the list's model, to show the drive polling
            // updates the list on the GTK thread.
            Field<TreeView>(w, "treeModels").AddNotification("model", (o, a) => listThreads.Add(System.Threading.Thread.CurrentThread.ManagedThreadId));
            // Moving tx.ini away makes the drive look absent; with a 1-second check interval the
            // list empties and Copy goes insensitive while Exit stays usable.
            File.Move(tx, tx + ".out");
            WaitFor(() => !Field<Button>(w, "btnCopy").Sensitive && Rows().Length == 0, 10);
            Assert.True(Field<Button>(w, "btnExit").Sensitive);
            File.Move(tx + ".out", tx);
            WaitFor(() => Field<Button>(w, "btnRename").Sensitive, 10);
            Assert.Equal(Sample, Rows());
            Click(w, "btnExit");
        });
        MainClass.Main(new[] { Config("CheckDriveIntervalSeconds", "1") });
        Check();
        Assert.Equal(new[] { gtkThread }, listThreads.Distinct());
        // The backup folder from BackupPath exists after start-up even though no backup ran.
        Assert.True(Directory.Exists(Dir + "/b"));
    }

    [Fact]
    public void ShowEmptyListsEmptySlots()
    {
        Open();
        Field<CheckButton>(Win, "chkShowEmpty").Active = true;
        // Slot 3 is named NONE and appears as "3 -" only with empty slots shown; slot 4 stays
        // hidden.
        Assert.Equal(new[] { "1 - Glider", "2 - Heli", "3 -", "5 - Quad" }, Rows());
    }

    [Fact]
    public void BackupAllCopiesModels()
    {
        Open();
        Reply(ResponseType.Ok);
        Click(Win, "btnBackupAll");
        Check();
        string set = Directory.GetDirectories(Dir + "/b").Single();
        // The set folder is named with eight digits, a dash and six digits, and the success
        // message quotes that name.
        Assert.Matches(@"/\d{8}-\d{6}$", set);
        Assert.Equal("Backup " + System.IO.Path.GetFileName(set) + " was successful!", Messages.Single());
        Assert.Equal(Directory.GetFiles(Models).Length, Directory.GetFiles(set).Length);
        Assert.Equal(Model(2), File.ReadAllText(set + "/model2.ini"));
    }

    string BackupSet()
    {
        // A set with one model, Old in slot 1, plus default.ini; its folder name is shown
        // reformatted in the restore dialog.
        string set = Directory.CreateDirectory(Dir + "/b/20260102-130405").FullName;
        File.WriteAllText(set + "/model1.ini", "name=Old\n");
        File.WriteAllText(set + "/default.ini", "\n");
        return set;
    }

    /// <summary>
    /// model and destination are combo indexes; model index 0 is "ALL", and destination -1 leaves
    /// none chosen. Yes answers the confirmation and Ok the success box, in that order.
    /// </summary>
    void RestoreWith(int model, int destination)
    {
        On<RestoreDialog>(d =>
        {
            Pick(d, "cboBackupSets", 0);
            Assert.Equal("2026-01-02 13:04:05", Field<ComboBox>(d, "cboBackupSets").ActiveText);
            Pick(d, "cboModels", model);
            Pick(d, "cboDestinations", destination);
            Click(d, "buttonRestore");
        });
        Reply(ResponseType.Yes);
        Reply(ResponseType.Ok);
        Click(Win, "btnRestore");
        Check();
    }

    [Fact]
    public void RestoreOneModelThenAll()
    {
        BackupSet();
        Open();
        // Model index 1 is "1 - Old" and destination index 1 is the second live slot, slot 2, so
        // Old overwrites Heli.
        RestoreWith(1, 1);
        Assert.Equal("name=Old\n", Model(2));
        Assert.Equal(new[] { "1 - Glider", "2 - Old", "5 - Quad" }, Rows());
        RestoreWith(0, -1);
        Assert.Equal(new[] { "Are you SURE you want to restore model [Old] from [2026-01-02 13:04:05] over model slot #2?", "Restore successful.",
            "Are you SURE you want to restore ALL MODELS from the [2026-01-02 13:04:05] backup?", "Restore successful." }, Messages);
        // Restoring ALL empties the models folder first, so only the set's two files remain.
        Assert.Equal(new[] { "default.ini", "model1.ini" }, Directory.GetFiles(Models).Select(System.IO.Path.GetFileName).OrderBy(n => n));
        Assert.Equal(new[] { "1 - Old" }, Rows());
    }

    [Fact]
    public void RestoreViewAndDiff()
    {
        string set = BackupSet();
        Open();
        On<RestoreDialog>(d =>
        {
            Pick(d, "cboBackupSets", 0);
            Pick(d, "cboModels", 1);
            // With no BackupViewer setting, View opens a ViewWindow on the set's model1.ini.
            Click(d, "btnView");
            ModelFileManager.ViewWindow view = Window.ListToplevels().OfType<ModelFileManager.ViewWindow>().Single(v => v.Visible);
            Assert.Equal(set + "/model1.ini", view.Title);
            Assert.Equal("name=Old\n", Field<TextView>(view, "ModelTextView").Buffer.Text);
            view.Destroy();
            Pick(d, "cboDestinations", 1);
            Click(d, "btnDiff");
            Click(d, "buttonCancel");
        });
        // One Ok answers the box that Diff shows when DiffViewer is not set.
        Reply(ResponseType.Ok);
        Click(Win, "btnRestore");
        Check();
        Assert.Equal("Please set the [DiffViewer] setting in the ModelFileManager.exe.config file.", Messages.Single());
        Win.Destroy();
        // With cp as viewer and diff tool, View copies the set file to viewed.ini, and Diff, given
        // both files and Dir, copies them into Dir, so Dir/model2.ini shows the destination slot's
        // file is passed as {1}.
        Open("BackupViewer", "cp", "BackupViewerArgs", "{0} " + Dir + "/viewed.ini", "DiffViewer", "cp", "DiffViewerArgs", "{0} {1} " + Dir);
        On<RestoreDialog>(d =>
        {
            Pick(d, "cboBackupSets", 0);
            Pick(d, "cboModels", 1);
            Click(d, "btnView");
            Pick(d, "cboDestinations", 1);
            Click(d, "btnDiff");
            Click(d, "buttonCancel");
        });
        Click(Win, "btnRestore");
        Check();
        // The tools run as separate processes, so the files are polled for until they appear with
        // the expected text.
        WaitFor(() => File.Exists(Dir + "/viewed.ini") && File.ReadAllText(Dir + "/viewed.ini") == "name=Old\n"
            && File.Exists(Dir + "/model2.ini") && File.ReadAllText(Dir + "/model2.ini") == Model(2), 10);
        Assert.Equal("name=Old\n", File.ReadAllText(Dir + "/viewed.ini"));
        Assert.Equal(Model(2), File.ReadAllText(Dir + "/model2.ini"));
    }

    void Import(string file, params ResponseType[] replies)
    {
        On<FileChooserDialog>(d =>
        {
            d.SetFilename(file);
            // The chooser may not report the new name at once, so it is polled before Ok.
            WaitFor(() => d.Filename == file, 10);
            d.Respond(ResponseType.Ok);
        });
        foreach (ResponseType reply in replies) Reply(reply);
        Click(Win, "btnImport");
    }

    [Fact]
    public void ImportIntoFirstEmptySlot()
    {
        string file = Dir + "/new.ini";
        File.WriteAllText(file, "name=Imported\n");
        Open();
        Import(file, ResponseType.Ok);
        Check();
        // Slot 3, named NONE, counts as the first empty slot.
        Assert.Equal("name=Imported\n", Model(3));
        Win.Destroy();
        // The converter is a shell command that upper-cases {0} into {1}. Answering Yes converts
        // into slot 4; No imports the file as is into slot 6, the next empty slot after Quad.
        Open("ModelConverter", "sh", "ModelConverterArgs", "-c \"tr a-z A-Z < $0 > $1\" {0} {1}");
        Import(file, ResponseType.Yes, ResponseType.Ok);
        Check();
        Import(file, ResponseType.No, ResponseType.Ok);
        Check();
        Assert.Equal("Would you like to use the model converter on the import file " + file + "?", Messages[1]);
        Assert.Equal("NAME=IMPORTED\n", Model(4));
        Assert.Equal("name=Imported\n", Model(6));
        Assert.Equal(new[] { "1 - Glider", "2 - Heli", "3 - Imported", "4 - IMPORTED", "5 - Quad", "6 - Imported" }, Rows());
    }

    [Fact]
    public void MoveUpAndDownSwapsNeighbours()
    {
        string glider = Model(1), heli = Model(2), quad = Model(5);
        Open();
        Select("2 - Heli");
        Click(Win, "btnMoveUp");
        // Moving Heli up swaps the files of slots 1 and 2; moving it down swaps them back.
        Assert.Equal(new[] { heli, glider }, new[] { Model(1), Model(2) });
        Click(Win, "btnMoveDown");
        Assert.Equal(new[] { glider, heli }, new[] { Model(1), Model(2) });
        Select("5 - Quad");
        // Moving Quad down into empty slot 6 leaves default.ini's text in slot 5, which then drops
        // out of the list.
        Click(Win, "btnMoveDown");
        Assert.Equal(quad, Model(6));
        Assert.Equal(File.ReadAllText(Models + "/default.ini"), Model(5));
        Click(Win, "btnMoveDown");
        Assert.Equal(quad, Model(7));
        Assert.Equal(new[] { "1 - Glider", "2 - Heli", "7 - Quad" }, Rows());
        // The swaps leave no temp.ini behind.
        Assert.False(File.Exists(Models + "/temp.ini"));
    }

    [Fact]
    public void CopyIntoFirstEmptySlot()
    {
        Open();
        Reply(ResponseType.Ok);
        Click(Win, "btnCopy");
        Check();
        // Without a selection Copy only shows a message; with Quad selected it copies into slot 3,
        // the first empty slot.
        Assert.Equal("Must select a model to copy.", Messages.Single());
        Select("5 - Quad");
        Click(Win, "btnCopy");
        Assert.Equal(Model(5), Model(3));
        Assert.Equal(new[] { "1 - Glider", "2 - Heli", "3 - Quad", "5 - Quad" }, Rows());
    }

    [Fact]
    public void ClearReplacesSlotWithDefault()
    {
        Open();
        Select("2 - Heli");
        Reply(ResponseType.Yes);
        Click(Win, "btnClear");
        Check();
        Assert.Equal("Are you SURE you want to clear model slot #2?", Messages.Single());
        // Clearing writes default.ini's text into the slot, so it leaves the list.
        Assert.Equal(File.ReadAllText(Models + "/default.ini"), Model(2));
        Assert.Equal(new[] { "1 - Glider", "5 - Quad" }, Rows());
    }

    [Fact]
    public void RenameRewritesNameLine()
    {
        Open();
        Select("2 - Heli");
        On<NameDialog>(d =>
        {
            Assert.Equal("Heli", Field<Entry>(d, "entryModelName").Text);
            Field<Entry>(d, "entryModelName").Text = "Chopper";
            d.Respond(ResponseType.Ok);
        });
        Click(Win, "btnRename");
        Check();
        // Only the first, name= line changes; the other lines are kept.
        Assert.Equal("name=Chopper\n; Stand-in sample model.\ntype=heli\n", Model(2));
        Assert.Equal(new[] { "1 - Glider", "2 - Chopper", "5 - Quad" }, Rows());
    }

    void DoubleClick(string row)
    {
        Select(row);
        TreeView tree = Field<TreeView>(Win, "treeModels");
        // ActivateRow emits row-activated as a double click would; Pump lets the handler run.
        tree.ActivateRow(new TreePath(Array.IndexOf(Rows(), row).ToString()), tree.Columns[0]);
        Pump();
    }

    [Fact]
    public void DoubleClickShowsOrEditsModel()
    {
        Open();
        DoubleClick("5 - Quad");
        ModelFileManager.ViewWindow view = Window.ListToplevels().OfType<ModelFileManager.ViewWindow>().Single(v => v.Visible);
        Assert.Equal(Models + "/model5.ini", view.Title);
        Assert.Equal(Model(5), Field<TextView>(view, "ModelTextView").Buffer.Text);
        view.Destroy();
        Win.Destroy();
        // With ModelEditor set to cp, the double click copies the model file to edited.ini instead
        // of opening the viewer.
        Open("ModelEditor", "cp", "ModelEditorArgs", "{0} " + Dir + "/edited.ini");
        DoubleClick("2 - Heli");
        WaitFor(() => File.Exists(Dir + "/edited.ini") && File.ReadAllText(Dir + "/edited.ini") == Model(2), 10);
        Assert.Equal(Model(2), File.ReadAllText(Dir + "/edited.ini"));
    }

    [Fact]
    public void FailureIsLoggedAndExitEndsProgram()
    {
        string errors = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "errors.txt");
        // errors.txt beside the program is removed first so only this run's entry is read.
        File.Delete(errors);
        // An existing temp.ini in the models folder makes the move fail; the error box text and
        // the errors.txt entry for MoveModel() are checked.
        File.WriteAllText(Models + "/temp.ini", "");
        On<MainWindow>(w =>
        {
            Win = w;
            Select("2 - Heli");
            Click(w, "btnMoveUp");
            Click(w, "btnExit");
        });
        Reply(ResponseType.Ok);
        MainClass.Main(new[] { Config() });
        Check();
        Assert.Equal("Operation Was NOT Successful!", Messages.Single());
        Assert.Contains("Location:  MoveModel()", File.ReadAllText(errors));
    }

    [Fact]
    public void ModelNamesAreReadAndWrittenOnTheFirstLine()
    {
        // Slot 4 reads as "", slot 3 as NONE; SetModelName rewrites only the first line and leaves
        // no model1.new.
        Assert.Equal("", Common.GetModelName(Models + "/model4.ini"));
        Assert.Equal("NONE", Common.GetModelName(Models + "/model3.ini"));
        Assert.Equal("Glider", Common.GetModelName(Models + "/model1.ini"));
        Common.SetModelName(Models + "/model1.ini", "Sailplane");
        Assert.Equal("name=Sailplane\n; Stand-in sample model.\ntype=plane\n", Model(1));
        Assert.False(File.Exists(Models + "/model1.new"));
    }

    [Fact]
    public void ImportWithNoEmptySlotSaysSo()
    {
        // Slots 1 to 255 all get a name, so the import has nowhere to go.
        for (int i = 1; i <= 255; i++) File.WriteAllText(Models + "/model" + i + ".ini", "name=M" + i + "\n");
        File.WriteAllText(Dir + "/new.ini", "name=Imported\n");
        Open();
        Import(Dir + "/new.ini", ResponseType.Ok);
        Check();
        Assert.Equal("Unable to find an empty model slot.", Messages.Single());
    }

    [Fact]
    public void MoveUpFromSlotOneChangesNothing()
    {
        string glider = Model(1);
        Open();
        Select("1 - Glider");
        // Slot 1 has no slot above it, so the files and rows stay unchanged.
        Click(Win, "btnMoveUp");
        Assert.Equal(glider, Model(1));
        Assert.Equal(Sample, Rows());
    }

    [Fact]
    public void RestoreAsksForEachMissingChoice()
    {
        BackupSet();
        Open();
        // Each Restore click lacks one choice, giving the three messages in the order the dialog
        // checks them; Cancel then closes it without changes.
        On<RestoreDialog>(d =>
        {
            Click(d, "buttonRestore");
            Pick(d, "cboBackupSets", 0);
            Click(d, "buttonRestore");
            Pick(d, "cboModels", 1);
            Click(d, "buttonRestore");
            Click(d, "buttonCancel");
        });
        Reply(ResponseType.Ok);
        Reply(ResponseType.Ok);
        Reply(ResponseType.Ok);
        Click(Win, "btnRestore");
        Check();
        Assert.Equal(new[] { "Must select backup to restore from.", "Must select model(s) to restore.", "Select a model slot to restore to." }, Messages);
        Assert.Equal(Sample, Rows());
    }
}
