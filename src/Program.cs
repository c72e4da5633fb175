/*
 * Downloads an installer next to this program, closes every running Excel process, then starts the
 * installer. The download address comes from the SETUP_DOWNLOAD environment variable when it is
 * set, and otherwise from the built-in constant. Excel is closed only after the download has
 * finished.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;

namespace Lantetix.Excel.Installation.Fix
{
    static class Program
    {
        private static WebClient clientUpdate = new WebClient();
        private const string SETUP_DOWNLOAD = @"https://downloads.example/static/excel/install/Setup.exe";
        private const string UPDATE_LOCAL_EXE = @"Setup.exe";
        private const string EXCEL_APPLICATION = @"EXCEL";

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            InstallPackage();
        }

        public static void InstallPackage()
        {
            string pathToSetup = Path.GetFullPath(Path.Combine(Application.StartupPath, UPDATE_LOCAL_EXE));
            // DownloadFile blocks until the file is written and replaces any existing Setup.exe,
            // so if the download throws, Excel is never closed.
            clientUpdate.DownloadFile(new Uri(Environment.GetEnvironmentVariable("SETUP_DOWNLOAD") ?? SETUP_DOWNLOAD), pathToSetup);

            KillExcelInstance();
            Process.Start(pathToSetup);
        }

        public static void KillExcelInstance()
        {
            try
            {
                var processes = Process.GetProcessesByName(EXCEL_APPLICATION);
                if (processes != null && processes.Any())
                {
                    foreach (var proc in processes)
                    {
                        // Errors are caught per process, so one process that cannot be ended does
                        // not stop the rest. WaitForExit holds the loop until that process has
                        // ended.
                        try
                        {
                            proc.Kill();
                            proc.WaitForExit();
                        }
                        catch { }
                    }
                }
            }
            catch { }
        }
    }
}
