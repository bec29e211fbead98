/*
 * Ensures a single running instance: a named mutex keyed on the product name is created owned, and
 * when it already exists a warning is shown instead of opening FrmSync.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace DalreBex
{
    static class Program
    {
        /// <summary>
        /// Ponto de entrada principal para o aplicativo.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            string nome = Application.ProductName;
            Mutex mutex = new Mutex(true, nome, out var ok);
            
            if (!ok)
            {
                MessageBox.Show("O PROGRAMA DALREBEX JÁ ESTA ABERTO.", "DALREBEX", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            Application.Run(new FrmSync());
            // Keeps the mutex reachable until Run returns, so it is not collected early.
            GC.KeepAlive(mutex);
        }
    }
}
