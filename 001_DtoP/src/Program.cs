using System;
using System.Windows.Forms;

namespace DtoP
{
    /// <summary>
    /// Entry point for the application. It runs a single Form1 on the STA thread.
    /// </summary>
    static class Program
    {
        /// <summary>
        ///  The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // To customize application configuration such as set high DPI settings or default font,
            // see https://aka.ms/applicationconfiguration.
            ApplicationConfiguration.Initialize();
            // Command-line arguments are not passed in here, because Form1 reads them itself
            // through Environment.GetCommandLineArgs.
            Application.Run(new Form1());
        }
    }
}
