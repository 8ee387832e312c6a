/*
 * Runs the game host on a single scripted "click Start" command with console output captured, then
 * checks that each main-menu button appears after that command.
 */
using System;
using System.IO;
using Xunit;

public class StartTests
{
    // The host run on a short command file, as a player starts the game.
    [Fact]
    public void HostPrintsTheMenuAfterStart()
    {
        UnityEngine.Engine.Reset();
        TGameManager.instance = new TGameManager();
        TextReader input = Console.In;
        TextWriter output = Console.Out;
        StringWriter printed = new StringWriter();
        try
        {
            Console.SetIn(new StringReader("click Start\n"));
            Console.SetOut(printed);
            Program.Main();
        }
        finally
        {
            // Restoring in finally keeps the console usable for later tests even if Main throws.
            Console.SetIn(input);
            Console.SetOut(output);
        }
        // Searching only text after the echoed command ignores any earlier button output; if the
        // echo is missing, IndexOf returns -1 and Substring throws.
        string menu = printed.ToString().Substring(printed.ToString().IndexOf("> click Start"));
        foreach (string button in new[] { "Store", "How to Play", "Lore", "Reset Char", "Play" })
            Assert.Contains("Button \"" + button + "\"", menu);
    }
}
