// Stand-in for the Windows Installer (msiexec.exe) where there is none: it records the command line
// it was given, printing it and appending it as a line to msiexec.log in the temp folder.
using System;
using System.IO;

static class Program
{
    static void Main(string[] args)
    {
        var line = string.Join(" ", args);
        Console.WriteLine(line);
        File.AppendAllText(Path.Combine(Path.GetTempPath(), "msiexec.log"), line + Environment.NewLine);
    }
}
