/*
 * Starts the tray window, unless an argument of the form /u=code is present, in which case msiexec
 * is launched with /i and that code and Main returns without showing any window.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

namespace ServiceManagerTray
{
	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
            var args = Environment.GetCommandLineArgs();

            foreach (var arg in args)
            {
                var parts = arg.Split(new char[] { '=' });

                // The key match ignores case, and arguments with no '=' or with more than one are
                // skipped.
                if (parts.Length == 2 && parts[0].ToLower() == "/u")
                {
                    string productCode = parts[1];

                    string systemPath = Environment.GetFolderPath(Environment.SpecialFolder.System);

                    var psi = new ProcessStartInfo(systemPath + Path.DirectorySeparatorChar + "msiexec.exe", "/i " + productCode);

                    Process.Start(psi);

                    Application.Exit(new System.ComponentModel.CancelEventArgs(true));
                    return;
                }
            }

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new ServiceManagerForm());
		}
	}
}
