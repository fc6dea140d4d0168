/*
 * Starts GTK with Application.Init, then creates and shows MainWindow and runs the main loop until
 * Quit, passing the first argument as the config file only if that file exists.
 */
using System.IO;
using Gtk;

namespace ModelFileManager
{
    class MainClass
    {
        public MainClass()
        {
        }

        public static void Main (string[] args)
	    {
            //allow the config file to be passed as arg 1
		    string configFile = "";
		    if (args.Length > 0) {
				string checkfile = args[0];
				// A missing file leaves configFile empty, so MainWindow opens no mapped
				// configuration.
				if (File.Exists (checkfile)) {
					configFile = checkfile;
				}
		    }
		    Application.Init();
		    MainWindow win = new MainWindow(configFile);
		    win.Show();
		    Application.Run();
		}
    }
}
