using System;
using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// The program's start: creates the framework's services, a new document and the 3D view module,
    /// then runs the main window.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(CreateMainForm());
        }

        public static MainPritezaForm CreateMainForm()
        {
            return new MainPritezaForm();
        }
    }
}
