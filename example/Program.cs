using System;
using UnityEngine;

// Starts one race (event 0) as the menus would leave the saved keys, drives the player with the
// throttle held, and runs frames until game.finish() loads the next level.
Host.Reset();
PlayerPrefs.SetFloat("event", 0);
PlayerPrefs.SetString("map", "map1");
PlayerPrefs.SetFloat("style", 2);
PlayerPrefs.SetFloat("turbo", 3);
Host.SetAxis("Vertical", 1);
var scene = new race();
bool started = false, ended = false;
float lap = 0;
while (Host.level == null && Time.time < 300)
{
    Host.Frame();
    scene.Physics();
    if (!started && scene.game.go)
    {
        started = true;
        Console.WriteLine($"go at {Time.time:0.00} s");
    }
    if (scene.player.lap > lap)
    {
        lap = scene.player.lap;
        Console.WriteLine($"lap {lap}: race time {scene.game.time_race:0.00} s, best lap {scene.player.best_lap:0.00} s");
    }
    if (!ended && scene.gui.name == "finish")
    {
        ended = true;
        bool won = scene.game.transform.FindChild("sound/youwin").audio.isPlaying;
        Console.WriteLine($"race {(won ? "won" : "lost")} (opponent on lap {scene.opponent.lap}); gui is now \"{scene.gui.name}\"");
    }
}
Console.WriteLine(Host.level == null ? "no level was loaded" : $"finish() loaded level \"{Host.level}\" at {Time.time:0.00} s");
