// Stands in for the Unity player and the game's scene: wires the texts, calls Start once and Update
// every frame, and presses the buttons that typed lines name: click, buy 0 to buy 9, restart.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public class Player
{
    public readonly Idle_game game = new Idle_game();

    public Player()
    {
        game.textTotal = new Text();
        game.textTotalParSec = new Text();
        game.textPerClick = new Text();
        game.textMultiplicateur = new Text();
        game.textAddMultiplicateur = new Text();
        game.prixs = new Text[10];
        for (int i = 0; i < game.prixs.Length; i++)
            game.prixs[i] = new Text();
        Call("Start");
    }

    // Unity calls the private Start and Update by name.
    private void Call(string name)
    {
        typeof(Idle_game).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(game, null);
    }

    public void Frame(float seconds)
    {
        Time.deltaTime = seconds;
        Call("Update");
    }

    public void Press(string line)
    {
        line = line.Trim();
        if (line == "click")
            game.WhenClick();
        else if (line == "restart")
            game.Restart();
        else if (line.StartsWith("buy ") && int.TryParse(line[4..], out int n) && n >= 0 && n <= 9)
            game.AddAutoMoney(n);
    }

    private void Show()
    {
        Console.WriteLine("total: " + game.textTotal.text + ", per second: " + game.textTotalParSec.text
            + ", per click: " + game.textPerClick.text + ", multiplier: " + game.textMultiplicateur.text
            + ", a restart adds: " + game.textAddMultiplicateur.text);
        for (int i = 0; i < game.prixs.Length; i++)
            Console.WriteLine("  buy " + i + ": " + game.prixs[i].text);
    }

    private static void Main()
    {
        Player player = new Player();
        BlockingCollection<string> lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
                lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        Stopwatch clock = Stopwatch.StartNew();
        bool pressed = false;
        while (!Application.quitAsked)
        {
            Thread.Sleep(16);
            // Frame passes the raw elapsed seconds, so a long pause reaches Update whole, while
            // Unity caps Time.deltaTime at Time.maximumDeltaTime.
            player.Frame((float)clock.Elapsed.TotalSeconds);
            clock.Restart();
            if (pressed)
                player.Show();
            pressed = lines.TryTake(out string typed);
            if (pressed)
                player.Press(typed);
            else if (lines.IsCompleted)
                break;
        }
    }
}
