/*
 * Copies a text file line by line to a new file, ending every line with a single "\n" in place of
 * whatever endings the source used.
 */
using System;
using System.IO;

namespace cleanm
{
	class MainClass
	{
		public static void Main(string[] args)
		{
			try
			{
				if(args.Length!=2)
				{
					Console.WriteLine("Usage: cleanm.exe <srcfile> <outfile>");
				}
				else
				{
					string sourceFile = args[0];
					string outFile = args[1];

					if(File.Exists(sourceFile))
					{
						if(File.Exists(outFile))
						{
							File.Delete(outFile);
						}

						using(StreamReader read = new StreamReader(sourceFile))
						{
							using(StreamWriter myout = new StreamWriter(outFile))
							{
								// ReadLine strips "\r\n", "\r" or "\n", so appending "\n" converts
								// all endings, and it also adds one after a final line that had
								// none.
								while(read.Peek()>-1)
								{
									string text = read.ReadLine();
									myout.Write(text+"\n");
								}
							}
						}
					}
					else
					{
						Console.WriteLine("Source File: "+sourceFile+" not found.");
					}
				}
			}
			catch(Exception ex)
			{
				Console.WriteLine(ex.Message+ex.StackTrace);
			}
		}
	}
}
