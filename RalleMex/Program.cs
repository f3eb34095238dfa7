using System;
using System.Windows.Forms;

namespace RalleMex
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。参数 RadForm1 时打开 RadForm1
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(args.Length == 1 && args[0] == "RadForm1" ? (Form)new RadForm1() : new Form1());
        }
    }
}
