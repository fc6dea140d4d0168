/*
 * Prepares each GTK# test and answers its modal dialogs. Each test gets a fresh instance, whose
 * constructor resets the models folder and tx.ini on the drive named by TX_DRIVE from the copy
 * under TX_SAMPLE, and whose Dir is a new temp folder for config files and backups. Because a
 * modal dialog blocks the code that opened it, a test first queues answers with On or Reply and
 * then clicks the button; Tick polls the toplevel windows and runs each queued answer when its
 * window shows. Check waits for the queue to drain and rethrows the first failure. Parallel runs
 * are off because all tests share the drive and the GTK main loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security;
using System.Threading;
using Gtk;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Puts the stand-in drive (TX_DRIVE, from stubs/plug-in.sh) back to the sample, and answers
/// the program's modal dialogs from a GLib timeout, in the order they are queued.
/// </summary>
public abstract class GtkDriver : IDisposable
{
    protected static readonly string Drive = Environment.GetEnvironmentVariable("TX_DRIVE");
    protected static readonly string Models = System.IO.Path.Combine(Drive, "models");
    /// <summary>
    /// A new folder per test instance; Config points BackupPath at its b subfolder.
    /// </summary>
    protected readonly string Dir = Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
    protected readonly List<string> Messages = new List<string>();
    readonly Queue<Func<Window, bool>> steps = new Queue<Func<Window, bool>>();
    /// <summary>
    /// Windows already handed a step, so a dialog still visible after its answer is not given the
    /// next one.
    /// </summary>
    readonly HashSet<Window> answered = new HashSet<Window>();
    Exception failure;
    DateTime deadline;
    protected MainWindow Win;

    /// <summary>
    /// GTK must be initialised once before any widget is made.
    /// </summary>
    static GtkDriver() { Gtk.Application.Init(); }

    protected GtkDriver()
    {
        string sample = Environment.GetEnvironmentVariable("TX_SAMPLE");
        // Emptied first so slots created by an earlier test do not survive into this one.
        foreach (string f in Directory.GetFiles(Models)) File.Delete(f);
        foreach (string f in Directory.GetFiles(System.IO.Path.Combine(sample, "models")))
            File.Copy(f, System.IO.Path.Combine(Models, System.IO.Path.GetFileName(f)));
        File.Copy(System.IO.Path.Combine(sample, "tx.ini"), System.IO.Path.Combine(Drive, "tx.ini"), true);
    }

    public void Dispose()
    {
        if (Win != null) Win.Destroy();
        // Pumping after Destroy lets pending GTK events finish before the next test builds its
        // window.
        Pump();
    }

    /// <summary>
    /// pairs alternate key and value; values are XML-escaped, keys and Dir are not.
    /// Config("CheckDriveIntervalSeconds", "1") writes BackupPath plus that one entry.
    /// </summary>
    protected string Config(params string[] pairs)
    {
        string xml = "<configuration><appSettings><add key=\"BackupPath\" value=\"" + Dir + "/b\"/>";
        for (int i = 0; i < pairs.Length; i += 2)
            xml += "<add key=\"" + pairs[i] + "\" value=\"" + SecurityElement.Escape(pairs[i + 1]) + "\"/>";
        string file = System.IO.Path.Combine(Dir, Guid.NewGuid() + ".config");
        File.WriteAllText(file, xml + "</appSettings></configuration>");
        return file;
    }

    protected MainWindow Open(params string[] pairs)
    {
        Win = new MainWindow(Config(pairs));
        Pump();
        return Win;
    }

    protected static T Field<T>(object o, string name)
    {
        return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
    }

    protected static void Click(object o, string button) { Field<Button>(o, button).Click(); }

    protected static void Pick(object dialog, string combo, int index) { Field<ComboBox>(dialog, combo).Active = index; }

    protected string[] Rows()
    {
        List<string> rows = new List<string>();
        Field<TreeView>(Win, "treeModels").Model.Foreach((m, p, i) => { rows.Add((string)m.GetValue(i, 0)); return false; });
        return rows.ToArray();
    }

    protected void Select(string row)
    {
        Field<TreeView>(Win, "treeModels").SetCursor(new TreePath(Array.IndexOf(Rows(), row).ToString()), null, false);
    }

    protected static string Model(int slot) { return File.ReadAllText(System.IO.Path.Combine(Models, "model" + slot + ".ini")); }

    /// <summary>Queues an answer for the next open window of type T.</summary>
    protected void On<T>(Action<T> act) where T : Window
    {
        steps.Enqueue(w =>
        {
            if (!(w is T)) return false;
            // The answer runs from its own timeout so Tick can return and dequeue first; a modal
            // opened by the answer runs a nested loop, and GLib does not dispatch Tick again while
            // Tick itself is still running.
            GLib.Timeout.Add(0, () =>
            {
                try { act((T)w); }
                catch (Exception e) { failure = failure ?? e; Gtk.Application.Quit(); }
                return false;
            });
            return true;
        });
        deadline = DateTime.Now.AddSeconds(20);
        // Only the first queued step starts the poll; Tick keeps itself scheduled by returning
        // true while steps remain.
        if (steps.Count == 1) GLib.Timeout.Add(100, Tick);
    }

    /// <summary>Queues a response to the next message box, whose text goes into Messages.</summary>
    protected void Reply(ResponseType response)
    {
        On<MessageDialog>(d => { Messages.Add(d.Text); d.Respond(response); });
    }

    bool Tick()
    {
        // Each visible, unanswered window is offered only the front step; a step that does not
        // match stays queued, and one pass can answer several windows.
        foreach (Window w in Window.ListToplevels())
            if (steps.Count > 0 && w.Visible && !answered.Contains(w) && steps.Peek()(w))
            {
                answered.Add(w);
                steps.Dequeue();
            }
        // On timeout the queue is dropped and visible dialogs are cancelled and hidden, so a
        // blocked Run returns and Check can report.
        if (steps.Count > 0 && DateTime.Now > deadline)
        {
            failure = failure ?? new TimeoutException("no window came for a queued answer");
            steps.Clear();
            foreach (Window w in Window.ListToplevels())
                if (w is Dialog && w.Visible) { ((Dialog)w).Respond(ResponseType.Cancel); w.Hide(); }
        }
        return steps.Count > 0;
    }

    /// <summary>Fails the test with what went wrong inside a queued answer, or a missed one.</summary>
    protected void Check()
    {
        WaitFor(() => steps.Count == 0, 20);
        if (failure != null) throw new Exception("in a dialog answer", failure);
    }

    protected static void Pump()
    {
        while (Gtk.Application.EventsPending()) Gtk.Application.RunIteration();
    }

    /// <summary>
    /// Events are pumped between polls so GTK timeouts and the program's own timers can run; the
    /// final assert fails the test if done never became true.
    /// </summary>
    protected static void WaitFor(Func<bool> done, int seconds)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (!done() && DateTime.Now < end) { Pump(); Thread.Sleep(20); }
        Assert.True(done());
    }
}
