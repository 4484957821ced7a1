/*
 * Runs the game from standard input without rendering: each line's words become 1/144-second
 * frames, and after each line the score, quality text and health are printed.
 */
using System;
using UnityEngine;

public static class Program
{
    public static void Main(){
        LoadGame();
        for(string line; (line = Console.ReadLine()) != null;){
            Play(line);
            Console.WriteLine($"score {Scene.scoreText.text}, {Scene.qualityText.text}, health {Scene.slider.value:0.00}");
        }
    }

    public static void LoadGame(){
        Player.scenes = new Action[] { Scene.Build };
        Player.Load(0);
    }

    public static void Play(string line){
        foreach(var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries)){
            // A number runs that many seconds of frames, rounded, so 0.3 gives Math.Round(43.2) =
            // 43; any other word is parsed as a KeyCode, case ignored, and pressed for one frame.
            if(double.TryParse(word, out var seconds))
                for(int i = 0; i < Math.Round(seconds * 144); ++i)Player.Frame(1 / 144f);
            else
                Player.Frame(1 / 144f, Enum.Parse<KeyCode>(word, true));
        }
    }
}
