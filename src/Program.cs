using System;
using System.Windows.Forms;

namespace MacroRailTest
{
    static class Program
    {
        /// <summary>
        /// Punto de entrada principal para la aplicación.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Visual styles and the text rendering default must be set before any window is
            // created, so these calls precede Run.
            Application.Run(new frmPrincipal());
        }
    }
}
