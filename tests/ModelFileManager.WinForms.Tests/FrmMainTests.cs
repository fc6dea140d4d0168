/*
 * Drives the main form against the sample models in slots 1, 2 and 5 and checks both list rows and
 * model files on disk after each button. A typical test opens the form, queues answers for the
 * dialogs a button will show, clicks, calls Check, then compares Rows with Model(slot) reads. A
 * row is the slot number, a dash and the model name. Some tests change appSettings through Set,
 * pointing the converter or editor at a shell command, and rely on Dispose to restore them.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ModelFileManager;
using Xunit;

public class FrmMainTests : FormsDriver
{
    /// <summary>
    /// Slots 3 and 4 are empty, so the copy and import tests expect slot 3 to be filled first.
    /// </summary>
    static readonly string[] Sample = { "1 - Glider", "2 - Heli", "5 - Quad" };

    [Fact]
    public void StartFindsDriveAndFollowsIt()
    {
        // A one second check interval lets the form react to the drive change within the 5 second
        // waits below.
        Set("CheckDriveIntervalSeconds", "1");
        string tx = Path.Combine(Drive, "tx.ini");
        // Main is still null here, so the timer does not skip the program's own frmMain; setting
        // Main makes Rows read that instance.
        On<frmMain>(f =>
        {
            Main = f;
            Assert.Equal(Sample, Rows());
            // With tx.ini moved away the list must empty and Copy be disabled while Exit stays
            // enabled.
            File.Move(tx, tx + ".out");
            WaitFor(() => !Field<Button>(f, "btnCopy").Enabled && Rows().Length == 0, 5);
            Assert.True(Field<Button>(f, "btnExit").Enabled);
            File.Move(tx + ".out", tx);
            WaitFor(() => Field<Button>(f, "btnRename").Enabled, 5);
            Assert.Equal(Sample, Rows());
            f.Close();
        });
        // The entry point takes no arguments and runs on the test thread; the answer queued above
        // does the checks while it runs.
        typeof(frmMain).Assembly.EntryPoint.Invoke(null, null);
        Check();
    }

    [Fact]
    public void ShowEmptyListsEmptySlots()
    {
        Open();
        Field<CheckBox>(Main, "chkShowEmpty").Checked = true;
        // Only slot 3 gains a row, with nothing after the dash; slot 4 still has none.
        Assert.Equal(new[] { "1 - Glider", "2 - Heli", "3 -", "5 - Quad" }, Rows());
    }

    [Fact]
    public void BackupAllCopiesModels()
    {
        Open();
        // Queued before the click because the click blocks until its message box closes.
        Reply(DialogResult.OK);
        Click(Main, "btnBackup");
        Check();
        Assert.Equal("Backup Successful.", Messages.Single());
        string set = Directory.GetDirectories(Backups).Single();
        Assert.Matches(@"/\d{8}-\d{6}$", set);
        Assert.StartsWith(DateTime.Now.ToString("yyyyMMdd-HH"), Path.GetFileName(set));
        // Every file in models is copied, not only the slot files, so the counts must match.
        Assert.Equal(Directory.GetFiles(Models).Length, Directory.GetFiles(set).Length);
        Assert.Equal(Model(2), File.ReadAllText(set + "/model2.ini"));
    }

    /// <summary>
    /// Builds a backup set holding slot 1 named Old and a default.ini, so restoring ALL leaves
    /// models with just those two files.
    /// </summary>
    static void BackupSet()
    {
        string set = Directory.CreateDirectory(Backups + "/20260102-130405").FullName;
        File.WriteAllText(set + "/model1.ini", "name=Old\n");
        File.WriteAllText(set + "/default.ini", "\n");
    }

    /// <summary>
    /// A null destination clears that box's selection; the Yes answers the confirmation after the
    /// dialog's Restore click.
    /// </summary>
    void RestoreWith(string model, string destination)
    {
        On<ModelFileManager.Restore>(d =>
        {
            Field<ComboBox>(d, "cboBackupSets").SelectedItem = "20260102-130405";
            Field<ComboBox>(d, "cboModels").SelectedItem = model;
            Field<ComboBox>(d, "cboDestinations").SelectedItem = destination;
            Click(d, "btnRestore");
        });
        Reply(DialogResult.Yes);
        Click(Main, "btnRestore");
        Check();
    }

    [Fact]
    public void RestoreOneModelThenAll()
    {
        Open();
        BackupSet();
        // Backup slot 1 written over slot 2 replaces model2.ini and its row; slot 1 keeps Glider.
        RestoreWith("1 - Old", "2 - Heli");
        Assert.Equal("name=Old\n", Model(2));
        Assert.Equal(new[] { "1 - Glider", "2 - Old", "5 - Quad" }, Rows());
        // ALL replaces the whole models folder with the backup set, so model2 and model5
        // disappear.
        RestoreWith("ALL", null);
        Assert.Equal(new[] { "Are you SURE you want to restore model [Old] from [20260102-130405] over model slot #2?",
            "Are you SURE you want to restore ALL MODELS from the [20260102-130405] backup?" }, Messages);
        Assert.Equal(new[] { "default.ini", "model1.ini" }, Directory.GetFiles(Models).Select(Path.GetFileName).OrderBy(n => n));
        Assert.Equal(new[] { "1 - Old" }, Rows());
    }

    /// <summary>
    /// The file dialog is found by its title; the path is typed into each of its combo boxes, then
    /// each reply answers one following message box in order.
    /// </summary>
    void Import(string file, params DialogResult[] replies)
    {
        Queue(d => d.Text == "Open", d =>
        {
            foreach (ComboBox box in d.Controls.OfType<ComboBox>()) box.Text = file;
            d.Controls.OfType<Button>().Single(b => b.Text == "Open").PerformClick();
        });
        foreach (DialogResult reply in replies) Reply(reply);
        Click(Main, "btnImport");
        Check();
    }

    [Fact]
    public void ImportAsksThenCopiesIntoFirstEmptySlot()
    {
        string file = Dir + "/new.ini";
        File.WriteAllText(file, "name=Imported\n");
        Open();
        Import(file, DialogResult.No);
        Assert.Equal(Sample, Rows());
        // Messages keeps all three texts: the No and Yes questions at 0 and 1, the success note at
        // 2.
        Import(file, DialogResult.Yes, DialogResult.OK);
        Assert.Equal("Are you sure you want to import \n\n" + file + "\n\nto empty model slot #3?", Messages[0]);
        Assert.Equal("Import Successful.", Messages[2]);
        Assert.Equal("name=Imported\n", Model(3));
    }

    [Fact]
    public void ImportRunsTheConverterOnYesCopiesOnNoAndStopsOnCancel()
    {
        string file = Dir + "/new.ini";
        File.WriteAllText(file, "name=Imported\n");
        // With ConfirmImport off the first box is the converter question: Yes converts, No copies
        // as is, Cancel imports nothing.
        Set("ConfirmImport", "N");
        Set("ModelConverter", "/bin/sh");
        // sh passes the program's {0} and {1} as $0 and $1 to tr, so the slot receives an
        // uppercased copy of the file.
        Set("ModelConverterArgs", "-c \"tr a-z A-Z < $0 > $1\" {0} {1}");
        Open();
        // Each import takes the first empty slot: 3, then 4; the cancelled third would have gone
        // to 6, since 5 is occupied.
        Import(file, DialogResult.Yes, DialogResult.OK);
        Import(file, DialogResult.No, DialogResult.OK);
        Import(file, DialogResult.Cancel);
        Assert.Equal("Would you like to use the model converter on the import file \n\n" + file + "?", Messages[0]);
        Assert.Equal("NAME=IMPORTED\n", Model(3));
        Assert.Equal("name=Imported\n", Model(4));
        Assert.False(File.Exists(Models + "/model6.ini"));
        Assert.Equal(new[] { "1 - Glider", "2 - Heli", "3 - IMPORTED", "4 - Imported", "5 - Quad" }, Rows());
    }

    [Fact]
    public void MoveUpAndDownSwapsNeighbours()
    {
        string glider = Model(1), heli = Model(2), quad = Model(5);
        Open();
        Select("2 - Heli");
        // Moving slot 2 up swaps the files of slots 1 and 2.
        Click(Main, "btnMoveUp");
        Assert.Equal(new[] { heli, glider }, new[] { Model(1), Model(2) });
        Click(Main, "btnMoveDown");
        Assert.Equal(new[] { glider, heli }, new[] { Model(1), Model(2) });
        Select("5 - Quad");
        // Moving the last model down leaves model5.ini as it was.
        Click(Main, "btnMoveDown");
        Assert.Equal(quad, Model(5));
        Select("2 - Heli");
        // Heli moves down into empty slot 3, and the move must leave no temp.ini behind.
        Click(Main, "btnMoveDown");
        Assert.Equal(heli, Model(3));
        Assert.False(File.Exists(Models + "/temp.ini"));
    }

    [Fact]
    public void CopyAsksThenFillsFirstEmptySlot()
    {
        Open();
        Select("5 - Quad");
        Reply(DialogResult.Yes);
        Click(Main, "btnCopy");
        Check();
        Assert.Equal("Copy selected model to next empty model slot?", Messages.Single());
        // The first empty slot is 3, so slot 5's copy lands there and both rows read Quad.
        Assert.Equal(Model(5), Model(3));
        Assert.Equal(new[] { "1 - Glider", "2 - Heli", "3 - Quad", "5 - Quad" }, Rows());
    }

    [Fact]
    public void ClearAsksThenReplacesSlotWithDefault()
    {
        string heli = Model(2);
        Open();
        Select("2 - Heli");
        Reply(DialogResult.No);
        Click(Main, "btnClear");
        Check();
        Assert.Equal(heli, Model(2));
        Reply(DialogResult.Yes);
        Click(Main, "btnClear");
        Check();
        // Index 1 because the first question, answered No, is also in Messages.
        Assert.Equal("Are you SURE you want to clear model slot #2?", Messages[1]);
        Assert.Equal(File.ReadAllText(Models + "/default.ini"), Model(2));
        // The cleared slot holds default.ini's text and no longer shows as a row.
        Assert.Equal(new[] { "1 - Glider", "5 - Quad" }, Rows());
    }

    [Fact]
    public void RenameRewritesNameLine()
    {
        Open();
        Select("2 - Heli");
        On<ModelFileManager.Rename>(d =>
        {
            Assert.Equal("Heli", Field<TextBox>(d, "txtModelName").Text);
            Field<TextBox>(d, "txtModelName").Text = "Chopper";
            Click(d, "btnOK");
        });
        Click(Main, "btnRename");
        Check();
        // Only the name line changes; the other lines keep their order.
        Assert.Equal("name=Chopper\n; Stand-in sample model.\ntype=heli\n", Model(2));
        Assert.Equal(new[] { "1 - Glider", "2 - Chopper", "5 - Quad" }, Rows());
    }

    void DoubleClick(string row)
    {
        Select(row);
        // OnDoubleClick is protected, so it is invoked by reflection to raise the list's
        // DoubleClick.
        typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Field<ListBox>(Main, "lstModels"), new object[] { EventArgs.Empty });
    }

    [Fact]
    public void DoubleClickShowsOrEditsModel()
    {
        Open();
        DoubleClick("5 - Quad");
        // With no editor set, double-click opens a Viewer titled with the model path, its text
        // using platform line endings.
        Viewer view = Application.OpenForms.OfType<Viewer>().Single();
        Assert.Equal(Models + "/model5.ini", view.Text);
        Assert.Equal(Model(5).Replace("\n", Environment.NewLine), Field<TextBox>(view, "txtModel").Text);
        Click(view, "btnClose");
        Set("ModelEditor", "/bin/cp");
        // cp copies the model path given as {0} to edited.ini; it runs apart from the form, hence
        // the polling wait, and no Viewer opens.
        Set("ModelEditorArgs", "{0} " + Dir + "/edited.ini");
        DoubleClick("2 - Heli");
        WaitFor(() => File.Exists(Dir + "/edited.ini") && File.ReadAllText(Dir + "/edited.ini") == Model(2), 10);
        Assert.Equal(Model(2), File.ReadAllText(Dir + "/edited.ini"));
        Assert.Empty(Application.OpenForms.OfType<Viewer>());
    }

    [Fact]
    public void ExitClosesTheForm()
    {
        Open();
        Click(Main, "btnExit");
        Assert.True(Main.IsDisposed);
    }

    [Fact]
    public void RestoreAsksForEachMissingChoiceAndCancelKeepsTheList()
    {
        Open();
        BackupSet();
        On<ModelFileManager.Restore>(d =>
        {
            Click(d, "btnRestore");
            Field<ComboBox>(d, "cboBackupSets").SelectedItem = "20260102-130405";
            Click(d, "btnRestore");
            Field<ComboBox>(d, "cboModels").SelectedItem = "1 - Old";
            Click(d, "btnRestore");
            // Changed while the dialog is open; the unchanged Glider row afterwards shows Cancel
            // does not reload the list.
            File.WriteAllText(Models + "/model1.ini", "name=Changed\n");
            Click(d, "btnCancel");
        });
        // One OK for each validation message, in the order the three clicks raise them.
        Reply(DialogResult.OK);
        Reply(DialogResult.OK);
        Reply(DialogResult.OK);
        Click(Main, "btnRestore");
        Check();
        Assert.Equal(new[] { "Must select backup to restore from.", "Must select model(s) to restore.", "Select a model slot to restore to." }, Messages);
        Assert.Equal(Sample, Rows());
    }
}
