using System;

/// <summary>
/// Starts the game and plays the commands read from standard input, one a line.
/// </summary>
public static class Program
{
    public static void Main()
    {
        var player = new Player();
        player.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            player.Run(line);
        }
    }
}
