/*
 * Sets WWW_BASE to the local data folder's file URI unless it is already set, then registers the
 * scenes before starting with scene 0. After that it echoes each input line and runs its first
 * word as a command, with the rest of the line as argument, until input ends or quit is read.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

// The start: plays the engine's part for the game's scenes and takes one typed command a line.
if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("WWW_BASE")))
    Environment.SetEnvironmentVariable("WWW_BASE", new Uri(Path.Combine(AppContext.BaseDirectory, "data")).AbsoluteUri);
Scenes.Register();
Engine.Start(0);
string line;
while ((line = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + line);
    // Splitting into at most two parts keeps spaces inside the argument, so "enter Level 1" passes
    // "Level 1".
    string[] words = line.Trim().Split(' ', 2);
    string argument = words.Length > 1 ? words[1] : "";
    try
    {
        switch (words[0])
        {
            case "click": Engine.Click(argument); break;
            // An unknown key name, an empty argument or a bad number ends only this command:
            // Enum.Parse throws ArgumentException and float.Parse throws FormatException, and the
            // catches below print the message.
            case "key": Engine.Press(Enum.Parse<KeyCode>(argument)); break;
            case "wait": Engine.Run(float.Parse(argument, CultureInfo.InvariantCulture)); break;
            case "enter": Engine.Enter(argument); break;
            case "load": Engine.Load(argument); Engine.Frame(); break;
            case "show": Console.Write(Engine.Show()); break;
            case "quit": return;
            case "": break;
            default: Console.WriteLine("Commands: click NAME, key Escape, wait SECONDS, enter NAME, load SCENE, show, quit"); break;
        }
    }
    catch (FormatException e) { Console.WriteLine(e.Message); }
    catch (ArgumentException e) { Console.WriteLine(e.Message); }
}
