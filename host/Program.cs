// Starts the game on the host and reads the user's commands from standard input, one a line.
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        Settings settings;
        try { settings = Settings.From(args, Environment.GetEnvironmentVariable); }
        catch (Exception e) { Console.Error.WriteLine(e.Message); return 2; }
        var game = Game.Start(settings);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try { if (!game.Execute(line)) return 0; }
            catch (ArgumentException e) { Console.WriteLine(e.Message); }
        }
        game.Dispose();
        return 0;
    }
}
