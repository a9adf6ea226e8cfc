using System;

// The start: `dotnet run --project example [--prefs FILE]`, then one command a line (see README.md).
public static class Program
{
    public static void Main(string[] args)
    {
        string prefs = args.Length > 1 && args[0] == "--prefs" ? args[1] : "playerprefs.json";
        Player player = new Player(prefs);
        Console.WriteLine(Player.Status());
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.WriteLine(player.Execute(line));
        }
    }
}
