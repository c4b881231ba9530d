// The start: runs the ads webtool stand-in, builds the game and plays it as a child would, printing
// the game's log. It exits 0 when the game quits.
using System;
using System.IO;
using System.Net.Http;
using Webtool;
using UnityEngine;

public static class Program
{
    public static int Main()
    {
        using (var webtool = new AdsWebtool(Path.Combine(AppContext.BaseDirectory, "ads")))
        {
            HttpClient.DefaultProxy = webtool.Proxy;
            Scene scene = Scene.Build();

            Say("waiting for the boot and the splash");
            Engine.Run(3f);
            Say("the webtool served " + string.Join(", ", webtool.Requests));

            Say("tapping board 1's button");
            Child.Tap(scene.BoardButton.transform.position);
            Engine.Run(1f);

            for (int i = 0; i < scene.Pieces.Length; i++)
            {
                Say("dragging piece " + (i + 1) + " onto its target");
                Child.Drag(scene.Pieces[i].transform.position, scene.Targets[i].position);
                Say("piece " + (i + 1) + (scene.Pieces[i].Locked ? " locked" : " not locked"));
            }

            Say("waiting for the completion and the main menu");
            Engine.Run(4f);

            Say("leaving the screen untouched");
            Engine.Run(12f);

            Say("pressing the back key");
            Input.SetKeyUp(KeyCode.Escape);
            Engine.Run(1f);
        }

        Say(Engine.HasQuit ? "the game quit" : "the game did not quit");
        return Engine.HasQuit ? 0 : 1;
    }

    private static void Say(string text)
    {
        Console.WriteLine("[Example] " + text);
    }
}
