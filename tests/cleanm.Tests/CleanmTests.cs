/*
 * Tests the cleanm line ending converter by calling its Main directly and capturing what it
 * prints. Run swaps Console.Out for a StringWriter and restores it in finally, even when Main
 * throws.
 */
using System;
using System.IO;
using Xunit;

public class CleanmTests
{
    static string Run(params string[] args)
    {
        var output = new StringWriter();
        var previous = Console.Out;
        Console.SetOut(output);
        try { cleanm.MainClass.Main(args); }
        finally { Console.SetOut(previous); }
        return output.ToString();
    }

    [Fact]
    public void EveryLineEndsInOneLineFeed()
    {
        string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        string src = Path.Combine(dir, "in.txt"), dest = Path.Combine(dir, "out.txt");
        // CR LF, lone CR and lone LF each become one LF, and the last line gains one.
        File.WriteAllText(src, "a\r\nb\rc\nd");
        // Longer than the result, so the check also shows no old text is left at the end.
        File.WriteAllText(dest, "old contents that are longer");
        Run(src, dest);
        Assert.Equal("a\nb\nc\nd\n", File.ReadAllText(dest));
    }

    [Fact]
    public void WrongArgumentsAndMissingSource()
    {
        Assert.Equal("Usage: cleanm.exe <srcfile> <outfile>", Run("one").Trim());
        string dest = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
        Assert.Equal("Source File: /no/such/file not found.", Run("/no/such/file", dest).Trim());
        // A missing source creates no output file.
        Assert.False(File.Exists(dest));
    }
}
