using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Play
{
    /// <summary>
    /// Starts the game as the player does and takes typed commands, one a line, from the arguments or
    /// the standard input; prints what the game reports (a line repeated in a row is printed once,
    /// with the count).
    /// </summary>
    public static class Program
    {
        const string Help = @"commands:
  wait <seconds>                 let time pass
  tap <object>                   touch an object and let go
  hold <object> <seconds>        touch an object and keep touching
  drag <object> <object|x,y> [seconds]   touch, move, let go
  move <object|#tag> <x> <y>     put an object (or all with a tag) somewhere, as an animation would
  click <ui object>              click a button, toggle or clickable panel
  key <key>                      press a key (escape is the phone's back key)
  event <object> <method>        fire an animation event on an object
  scene <name>                   open a scene directly
  list                           the objects of the scene
  help, quit
names with spaces go in quotes: tap ""банка (1)""";

        static string last;
        static int repeats;

        public static int Main(string[] args)
        {
            Engine.Logged += Print;
            Console.WriteLine("Cooking game, on the stand-in engine. Type help for the commands.");
            Host.Start();
            Run("wait 5");
            TextReader input = args.Length > 0 ? new StringReader(string.Join("\n", args)) : Console.In;
            string line;
            while (!Application.quitRequested && (line = input.ReadLine()) != null)
            {
                if (line.Trim().Length == 0) continue;
                if (line.Trim() == "quit") break;
                Run(line.Trim());
            }
            Flush();
            return 0;
        }

        static void Run(string line)
        {
            Flush();
            Console.WriteLine("> " + line);
            List<string> words = Split(line);
            string rest = string.Join(" ", words.Skip(1));
            try
            {
                switch (words[0])
                {
                    case "wait": Host.Wait(Number(words[1])); break;
                    case "tap": Host.Tap(rest); break;
                    case "hold": Host.Hold(words[1], Number(words[2])); break;
                    case "drag": Host.Drag(words[1], words[2], words.Count > 3 ? Number(words[3]) : 0.5f); break;
                    case "move": Host.Move(words[1], Number(words[2]), Number(words[3])); break;
                    case "click": Host.Click(rest); break;
                    case "key": Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true)); break;
                    case "event": Host.Event(words[1], words[2]); break;
                    case "scene": Host.Scene(words[1]); break;
                    case "list": List(); break;
                    case "help": Console.WriteLine(Help); break;
                    default: Console.WriteLine("unknown command; type help"); break;
                }
            }
            catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException)
            {
                Console.WriteLine("! " + e.Message);
            }
            Flush();
        }

        static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

        static List<string> Split(string line)
        {
            List<string> words = new List<string>();
            foreach (string part in line.Split('"').Select((text, i) => (text, i)).SelectMany(p => p.i % 2 == 1 ? new[] { p.text } : p.text.Split(' ', StringSplitOptions.RemoveEmptyEntries)))
                words.Add(part);
            return words;
        }

        static void List()
        {
            foreach (GameObject go in Engine.Objects().Where(o => o.transform.parent == null)) Show(go, "");
        }

        static void Show(GameObject go, string indent)
        {
            string scripts = string.Join(", ", go.GetComponents<MonoBehaviour>().Select(c => c.GetType().Name));
            Vector3 p = go.transform.position;
            Console.WriteLine(indent + go.name + (go.tag != "Untagged" ? " #" + go.tag : "") + string.Format(CultureInfo.InvariantCulture, " at {0:0.##},{1:0.##}", p.x, p.y)
                + (go.activeSelf ? "" : " (hidden)") + (scripts.Length > 0 ? " [" + scripts + "]" : ""));
            foreach (Transform child in go.transform) Show(child.gameObject, indent + "  ");
        }

        static void Print(string line)
        {
            if (line == last)
            {
                repeats++;
                return;
            }
            Flush();
            Console.WriteLine(line);
            last = line;
        }

        static void Flush()
        {
            if (repeats > 0) Console.WriteLine("  (the line above " + repeats + " more times)");
            repeats = 0;
            last = null;
        }
    }
}
