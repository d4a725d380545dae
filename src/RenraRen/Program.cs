using System;
using System.IO;
using System.Windows.Forms;

namespace RenraRen
{
    static class Program
    {
        /// <summary>
        /// Starts in the content directory, the working directory. The first argument, if any,
        /// names the pipe of the host program.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (!LWHelper.InitLW(Directory.GetCurrentDirectory()))
            {
                MessageBox.Show(strings.OPENLW, "Material Library", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Application.Run(new Form1(args.Length > 0 ? args[0] : null));
        }
    }
}
