using System;
using System.Windows.Forms;

namespace dordaTo
{
    static class Program
    {
        //----------------------------------------------------------------------------
        // The start: the main window on an STA thread
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
