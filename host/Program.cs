using System;

/// <summary>The start: loads scene 0 and reads commands from standard input until quit or end of input.</summary>
public static class Program
{
    public static void Main()
    {
        Host host = new Host(Console.Out);
        string line;
        while ((line = Console.ReadLine()) != null && host.Run(line)) { }
    }
}
