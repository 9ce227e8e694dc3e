using System;
using System.IO;
using System.Diagnostics;
using System.Reflection;

namespace KeyDriverInstall {
    class Program {
        static void Main(string[] args) {
            try {
                Process p = new Process();
                string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                p.StartInfo.FileName = path + "\\haspdinst.exe";
                foreach (string arg in args) {
                    p.StartInfo.Arguments += arg;
                    p.StartInfo.Arguments += " ";
                }
                p.StartInfo.CreateNoWindow = true;
                p.Start();
            } catch (Exception ex) {
                Console.WriteLine(ex.Message);
            }
        }
    }
}
