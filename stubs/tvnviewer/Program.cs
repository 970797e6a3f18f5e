// Stand-in for tvnviewer.exe, the VNC viewer that the VNC connection type starts. The real viewer
// is a host program and is not rebuilt here: this one only prints the arguments it received
// (-host, -port, -password) and exits.
using System;

namespace TvnViewer
{
    static class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("tvnviewer stand-in started with:");
            foreach (var arg in args)
            {
                Console.WriteLine("  " + arg);
            }
        }
    }
}
