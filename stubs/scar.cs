// Stand-in for SCAR, the script tool that the generated program starts; the real one is not on this
// machine. It prints the arguments it got and the script that -open names to standard error, then keeps
// running, like SCAR running the script, until its standard input closes or it is killed.
// stubs/install bundles it into a native program named scar, so Process.GetProcessesByName("scar") finds it.
using System;
using System.IO;

class Scar
{
    static void Main(string[] args)
    {
        Console.Error.WriteLine("scar " + string.Join(" ", args));
        Console.Error.Write(File.ReadAllText(args[Array.IndexOf(args, "-open") + 1]));
        Console.In.ReadToEnd();
    }
}
