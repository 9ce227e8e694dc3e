// Stand-in for haspdinst.exe, the licence key's device-driver installer that KeyDriverInstall
// starts. The real installer can't be had here: this one installs nothing, it prints the
// arguments it was given on one line and exits 0.
using System;

namespace haspdinst {
    class Program {
        static void Main(string[] args) {
            Console.WriteLine(string.Join(" ", args));
        }
    }
}
