// The start: runs the ads webtool stand-in, builds the game and plays it as a child would, printing
// the game's log. It exits 0 when the game quits.
using System;
using System.IO;
using System.Net.Http;
using Webtool;
using UnityEngine;
using Utils;

public static class Program
{
    public static int Main()
    {
        // The webtool is disposed when this block ends, after the back key, so the quit check
        // below runs with it already gone.
        using (var webtool = new AdsWebtool(Path.Combine(AppContext.BaseDirectory, "ads")))
        {
            // Set before the scene is built, so HttpClient instances that have no proxy of their
            // own send the game's requests through the webtool.
            HttpClient.DefaultProxy = webtool.Proxy;
            Scene scene = Scene.Build();

            Say("waiting for the boot and the splash");
            Engine.Run(3f);
            Say("the webtool served " + string.Join(", ", webtool.Requests));

            // Round 2 plays board 1 again after the completion has taken the game back to the main
            // menu.
            for (int round = 1; round <= 2; round++)
            {
                Say("tapping board 1's button" + (round == 2 ? " again" : ""));
                Child.Tap(scene.BoardButton.transform.position);
                Engine.Run(1f);

                JigsawElement[] pieces = scene.Pieces;
                Transform[] targets = scene.Targets;
                for (int i = 0; i < pieces.Length; i++)
                {
                    // Checked before the drag moves the piece, so it shows where the spawner
                    // placed it.
                    bool spawned = Array.Exists(scene.SpawnPoints, point => point.position == pieces[i].transform.position);
                    Say("piece " + (i + 1) + (spawned ? " waits at a spawn point" : " is not at a spawn point"));
                    Say("dragging piece " + (i + 1) + " onto its target");
                    // Pieces and targets are paired by index: the pieces in child order, the
                    // targets by the names Target 1 and Target 2.
                    Child.Drag(pieces[i].transform.position, targets[i].position);
                    Say("piece " + (i + 1) + (pieces[i].Locked ? " locked" : " not locked"));
                }

                Say("waiting for the completion and the main menu");
                Engine.Run(4f);
            }

            Say("leaving the screen untouched");
            Engine.Run(12f);

            Say("pressing the back key");
            Input.SetKeyUp(KeyCode.Escape);
            Engine.Run(1f);
        }

        Say(Engine.HasQuit ? "the game quit" : "the game did not quit");
        // The exit code is 0 only when the engine reports a quit after the back key; otherwise it
        // is 1.
        return Engine.HasQuit ? 0 : 1;
    }

    /// <summary>
    /// The prefix sets this script's lines apart from the game's own log lines on the same console.
    /// </summary>
    private static void Say(string text)
    {
        Console.WriteLine("[Example] " + text);
    }
}
