/*
 * Starts the application with FrmMain as its main form; closing that form ends the run.
 */
using System;
using System.Windows.Forms;

namespace TodoAnalyse
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new FrmMain());
        }
    }
}
