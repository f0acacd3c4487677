/*
 * Starts the desktop program: enables visual styles and GDI text rendering before any window
 * exists, then runs the monitor form until it closes.
 */
using System;
using System.Windows.Forms;

namespace VibroMonitor
{
    internal static class Program
    {
        /// <summary>
		/// Запуск графического интерфейса
		/// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new VibroMonitor());
        }
    }
}
