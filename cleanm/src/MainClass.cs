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
					string sourcemyreal = args[0];
					string outmyreal = args[1];

					if(File.Exists(sourcemyreal))
					{
						if(File.Exists(outmyreal))
						{
							File.Delete(outmyreal);
						}

						using(StreamReader read = new StreamReader(sourcemyreal))
						{
							using(StreamWriter myout = new StreamWriter(outmyreal))
							{
								while(read.Peek()>-1)
								{
									string text = read.ReadLine();
									// ReadLine strips CR, LF or CRLF, so every line, the last
									// included, gets exactly one line feed.
									myout.Write(text+"\n");
								}
							}
						}
					}
					else
					{
						Console.WriteLine("Source File: "+sourcemyreal+" not found.");
					}
				}
			}
			catch(Exception ex)
			{
				// Open, read and write failures are printed, not rethrown.
				Console.WriteLine(ex.Message+ex.StackTrace);
			}
		}
	}
}
