/*
 * Base for the UI tests. The constructor resets the models folder on the TX_DRIVE drive from the
 * TX_SAMPLE copy, deletes the backups folder and rewrites the config file; Dispose closes every
 * open form and rewrites the config again. A test queues answers with On, Reply or Queue before
 * clicking a button that shows a modal form. Every 100 ms a WinForms timer offers each visible,
 * not yet answered form other than Main to the head of the queue, strictly in order. A matched
 * answer runs later on the UI thread through BeginInvoke, and its first exception is kept until
 * Check rethrows it, so Check must follow the click.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using ModelFileManager;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Puts the stand-in drive (TX_DRIVE, from stubs/plug-in.sh) and the program's settings back to
/// the sample, and answers the program's modal forms from a timer, in the order they are queued.
/// </summary>
public abstract class FormsDriver : IDisposable
{
    /// <summary>
    /// Read once per run; if TX_DRIVE is unset, Path.Combine on the next line throws and the type
    /// fails to initialize.
    /// </summary>
    protected static readonly string Drive = Environment.GetEnvironmentVariable("TX_DRIVE");
    protected static readonly string Models = Path.Combine(Drive, "models");
    protected static readonly string Backups = Path.Combine(Application.StartupPath, "backups");
    static readonly string ConfigFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
    /// <summary>
    /// The config text as first read, which the constructor and Dispose write back, undoing any Set
    /// calls a test made.
    /// </summary>
    static readonly string Settings = File.ReadAllText(ConfigFile);
    /// <summary>
    /// Each test instance gets a fresh temporary folder named by a new GUID; Dispose does not
    /// delete it.
    /// </summary>
    protected readonly string Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
    protected readonly List<string> Messages = new List<string>();
    /// <summary>
    /// A form that does not match the head waits until every earlier step has been used.
    /// </summary>
    readonly Queue<Func<Form, bool>> steps = new Queue<Func<Form, bool>>();
    /// <summary>
    /// Skips forms already answered, so a form still visible after its answer cannot take the next
    /// step too.
    /// </summary>
    readonly HashSet<Form> answered = new HashSet<Form>();
    readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
    /// <summary>
    /// Holds only the first exception; the ?? assignments drop later ones.
    /// </summary>
    Exception failure;
    /// <summary>
    /// Every Queue call moves this to 20 seconds after the last answer queued.
    /// </summary>
    DateTime deadline;
    protected frmMain Main;

    protected FormsDriver()
    {
        string sample = Environment.GetEnvironmentVariable("TX_SAMPLE");
        // Only top-level files are deleted and copied; subfolders stay.
        foreach (string f in Directory.GetFiles(Models)) File.Delete(f);
        foreach (string f in Directory.GetFiles(Path.Combine(sample, "models")))
            File.Copy(f, Path.Combine(Models, Path.GetFileName(f)));
        File.Copy(Path.Combine(sample, "tx.ini"), Path.Combine(Drive, "tx.ini"), true);
        if (Directory.Exists(Backups)) Directory.Delete(Backups, true);
        Write(Settings);
        // The timer does not run yet; Queue starts it.
        timer.Tick += Tick;
    }

    public void Dispose()
    {
        timer.Dispose();
        // Copied first because disposing a form removes it from OpenForms during the loop.
        foreach (Form f in new ArrayList(Application.OpenForms)) f.Dispose();
        Write(Settings);
    }

    /// <summary>Sets a key of the program's appSettings, as an edit of its config file would.</summary>
    protected static void Set(string key, string value)
    {
        // The key goes into the pattern as given, and a key with no existing entry leaves the file
        // unchanged; the value is XML-escaped, so a double quote becomes &quot; and the attribute
        // stays well formed.
        Write(Regex.Replace(File.ReadAllText(ConfigFile), "key=\"" + key + "\" value=\"[^\"]*\"", m => "key=\"" + key + "\" value=\"" + SecurityElement.Escape(value) + "\""));
    }

    static void Write(string xml)
    {
        File.WriteAllText(ConfigFile, xml);
        // Mono's RefreshSection does not read the file again; dropping its cached configuration does.
        object system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        // If either private field name is absent, GetField returns null and this line throws
        // NullReferenceException.
        system.GetType().GetField("cfg", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(system, null);
    }

    protected frmMain Open()
    {
        Main = new frmMain();
        Main.Show();
        // Lets the form handle the Load and paint messages queued by Show before the test reads
        // its controls.
        Application.DoEvents();
        return Main;
    }

    protected static T Field<T>(object o, string name)
    {
        // A wrong name gives a null FieldInfo and a NullReferenceException; a wrong T gives an
        // InvalidCastException.
        return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
    }

    protected static void Click(object o, string button) { Field<Button>(o, button).PerformClick(); }

    protected string[] Rows() { return Field<ListBox>(Main, "lstModels").Items.Cast<string>().ToArray(); }

    protected void Select(string row) { Field<ListBox>(Main, "lstModels").SelectedItem = row; }

    protected static string Model(int slot) { return File.ReadAllText(Path.Combine(Models, "model" + slot + ".ini")); }

    /// <summary>Queues an answer for the next open form of type T.</summary>
    protected void On<T>(Action<T> act) where T : Form
    {
        Queue(f => f is T, f => act((T)f));
    }

    /// <summary>Queues an answer to the next message box, whose text goes into Messages.</summary>
    protected void Reply(DialogResult result)
    {
        // Matched by runtime type name; setting DialogResult on the modal box closes it.
        Queue(f => f.GetType().Name == "MessageBoxForm", f =>
        {
            Messages.Add(Field<string>(f, "msgbox_text"));
            f.DialogResult = result;
        });
    }

    protected void Queue(Func<Form, bool> match, Action<Form> act)
    {
        steps.Enqueue(f =>
        {
            if (!match(f)) return false;
            // Posting means Tick dequeues this step before the answer runs; an answer that opens
            // another modal form would otherwise block Tick with this step still at the head.
            f.BeginInvoke((MethodInvoker)delegate
            {
                // On failure the form is dismissed so the program's code is not left waiting: a
                // modal form is cancelled, a modeless one closed.
                try { act(f); }
                catch (Exception e) { failure = failure ?? e; if (f.Modal) f.DialogResult = DialogResult.Cancel; else f.Close(); }
            });
            return true;
        });
        deadline = DateTime.Now.AddSeconds(20);
        timer.Start();
    }

    void Tick(object sender, EventArgs e)
    {
        // Example: with steps [Restore dialog, message box] and only the dialog visible, the first
        // step is used now and the second waits for a later tick.
        foreach (Form f in new ArrayList(Application.OpenForms))
            if (steps.Count > 0 && f.Visible && f != Main && !answered.Contains(f) && steps.Peek()(f))
            {
                answered.Add(f);
                steps.Dequeue();
            }
        if (steps.Count > 0 && DateTime.Now > deadline)
        {
            // The rest of the queue is dropped and every modal form cancelled, so the modal loop
            // blocking the test's click returns.
            failure = failure ?? new TimeoutException("no form came for a queued answer");
            steps.Clear();
            foreach (Form f in new ArrayList(Application.OpenForms))
                if (f.Modal) f.DialogResult = DialogResult.Cancel;
        }
        if (steps.Count == 0) timer.Stop();
    }

    /// <summary>Fails the test with what went wrong inside a queued answer, or a missed one.</summary>
    protected void Check()
    {
        WaitFor(() => steps.Count == 0, 20);
        // Runs answers posted in the last tick, which can still be pending after the queue
        // empties.
        Application.DoEvents();
        // The message texts seen so far show how far the dialog sequence got.
        if (failure != null) throw new Exception("in a form answer after " + string.Join(" / ", Messages), failure);
    }

    protected static void WaitFor(Func<bool> done, int seconds)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        // Polls every 20 ms while pumping messages; done is checked once more afterwards so a
        // condition met at the end still passes.
        while (!done() && DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(20); }
        Assert.True(done());
    }
}
