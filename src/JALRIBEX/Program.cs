/*
 * Starts the Windows Forms application with AutoComplete.MainForm as its main window.
 */
using System;
using System.Windows.Forms;

namespace JALRIBEX
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new AutoComplete.MainForm());
        }
    }
}
