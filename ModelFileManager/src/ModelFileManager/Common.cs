/*
 * Reads and rewrites the name line of model .ini files and logs exceptions to a text file beside
 * the executable. The three results of GetModelName ("" for a missing file, "NONE" for a file with
 * no leading name line, otherwise the name) are what the main form uses to tell absent, empty and
 * named slots apart. SetModelName rewrites a file through a temporary copy and then swaps that
 * copy in.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace ModelFileManager
{
    static partial class Common
    {
        /// <summary>
        /// Highest slot number. Slots are numbered from 1, so every slot loop in the main form runs
        /// from 1 through 255 inclusive.
        /// </summary>
        public const int MAX_MODELS = 255;

        /// <summary>
        /// Returns "" when the file does not exist, "NONE" when it is empty or its first line does not
        /// start with NAME, otherwise the text after the first '='. Only the first line is read, so a name
        /// line further down is not found.
        /// </summary>
        public static string GetModelName(string modelfile)
        {
            string result = "";

            if (File.Exists(modelfile))
            {
                result = "NONE";

                using (StreamReader file = new StreamReader(modelfile))
                {
                    string s = file.ReadLine();
                    if (s != null && s.ToUpper().StartsWith("NAME"))
                        result = s.Substring(s.IndexOf("=") + 1);
                }
            }

            return result;
        }

        public static void SetModelName(string modelFile, string newName)
        {
            // The rewritten text goes to a sibling file with its extension changed (model3.ini
            // becomes model3.new). That file replaces the original only after the whole model has
            // been written. When the model file does not exist, nothing is created.
            string tempFile = Path.ChangeExtension(modelFile, ".new");
            if (File.Exists(modelFile))
            {
                using (StreamReader file = new StreamReader(modelFile))
                    using (StreamWriter tempfile = new StreamWriter(tempFile))
                        while (file.Peek() > -1)
                        {
                            string s = file.ReadLine();
                            // Every line that begins with NAME in any letter case is replaced, not
                            // just the first one. Every line is written back with a bare "\n"
                            // ending.
                            if (s.ToUpper().StartsWith("NAME"))
                                tempfile.Write("name=" + newName + "\n");
                            else
                                tempfile.Write(s + "\n");
                        }
                // The original is deleted first because File.Move throws when the destination
                // already exists.
                File.Delete(modelFile);
                File.Move(tempFile, modelFile);
            }
        }

        public static void WriteError(string location, Exception ex)
        {
            string path = Path.Combine(Application.StartupPath,"errors.txt");
            // Passing false overwrites errors.txt on each call, so the file holds only the most
            // recent error.
            using (StreamWriter w = new StreamWriter(path,false))
            {
                w.WriteLine("Error occurred " + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString());
                w.WriteLine("---------------------------------------------------------------------------------------------");
                w.WriteLine("Location:  " + location);
                w.WriteLine("Exception: " + ex.Message + ex.StackTrace);
                w.WriteLine("---------------------------------------------------------------------------------------------");
            }
        }
    }
}
