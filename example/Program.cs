using System;

/// <summary>
/// The start: loads a scene, then reads commands from standard input, one a line.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        int width = 1280, height = 720;
        if (args.Length > 1)
        {
            string[] size = args[1].Split('x');
            width = int.Parse(size[0]);
            height = int.Parse(size[1]);
        }
        Commands.Start(args.Length > 0 ? args[0] : "Title", width, height);
        string line;
        while ((line = Console.ReadLine()) != null)
            Commands.Execute(line);
    }
}
