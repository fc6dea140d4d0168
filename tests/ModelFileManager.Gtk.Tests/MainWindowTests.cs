using System;
using System.IO;
using System.Linq;
using Gtk;
using ModelFileManager;
using Xunit;

public class MainWindowTests : GtkDriver
{
    static readonly string[] Sample = { "1 - Glider", "2 - Heli", "5 - Quad" };

    [Fact]
    public void G1_StartFindsDriveAndFollowsIt()
    {
        string tx = System.IO.Path.Combine(Drive, "tx.ini");
        On<MainWindow>(w =>
        {
            Win = w;
            Assert.Equal(Sample, Rows());
            File.Move(tx, tx + ".out");
            WaitFor(() => !F<Button>(w, "btnCopy").Sensitive && Rows().Length == 0, 10);
            Assert.True(F<Button>(w, "btnExit").Sensitive);
            File.Move(tx + ".out", tx);
            WaitFor(() => F<Button>(w, "btnRename").Sensitive, 10);
            Click(w, "btnExit");
        });
        MainClass.Main(new[] { Config("CheckDriveIntervalSeconds", "1") });
        Check();
        Assert.True(Directory.Exists(Dir + "/b"));
    }
}
