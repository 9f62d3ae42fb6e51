using System;
using System.Windows.Forms;

namespace InvoicingManagement
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                Application.Run(new MainWindow(args));
            }
            catch (ObjectDisposedException)
            {
                // MainWindow_Load ended the program with Application.Exit before the window was shown.
            }
        }
    }
}
