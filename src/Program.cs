using System;
using System.Windows.Forms;

namespace GooTranslate2
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            // Runs the message loop on Form1 until that form closes.
            Application.Run(new Form1());
        }
    }
}
