// Stand-in for the programs that GoodsSystem and RalleMex start: Internet Explorer (IExplore.exe),
// which they ask to open a link, and the updater ZcUpdate.exe (built from this file by
// stubs/ZcUpdate). It opens and updates nothing: it appends the command line it was given, one
// line per start, to <its own name>.log beside itself.
using System;
using System.IO;

static class IExplore
{
    static void Main(string[] args)
    {
        string self = typeof(IExplore).Assembly.Location;
        File.AppendAllText(Path.ChangeExtension(self, ".log"), string.Join(" ", args) + Environment.NewLine);
    }
}
