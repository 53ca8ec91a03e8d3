/*
 * Runs the game from typed commands and prints what it logs. Main hooks Print to Engine.Logged,
 * starts the host and waits five seconds, then reads lines from the arguments, joined one per
 * line, or from the console until input ends, the app asks to quit or quit is typed. Each command
 * is echoed with "> ". list and help are answered here and everything else goes to Host.Run. An
 * ArgumentException is printed with "! " and the loop goes on. Print and Flush share last and
 * repeats to fold identical log lines.
 */
using System;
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
            // Stops at the end of input or once the application has asked to quit.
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
            // Flushing first puts the repeat count of the last command's output above this
            // command's echo.
            Flush();
            Console.WriteLine("> " + line);
            try
            {
                if (line == "list") List();
                else if (line == "help") Console.WriteLine(Help);
                else Host.Run(line);
            }
            catch (ArgumentException e)
            {
                // Only ArgumentException is caught; any other exception leaves Main unhandled.
                Console.WriteLine("! " + e.Message);
            }
            Flush();
        }

        static void List()
        {
            // Only root objects start the walk, and Show recurses into children with two more
            // spaces of indent.
            foreach (GameObject go in Engine.Objects().Where(o => o.transform.parent == null)) Show(go, "");
        }

        static void Show(GameObject go, string indent)
        {
            string scripts = string.Join(", ", go.GetComponents<MonoBehaviour>().Select(c => c.GetType().Name));
            Vector3 p = go.transform.position;
            // The tag is shown only when it is not Untagged, and the position uses up to two
            // decimals in the invariant culture, such as at -7,3.5.
            Console.WriteLine(indent + go.name + (go.tag != "Untagged" ? " #" + go.tag : "") + string.Format(CultureInfo.InvariantCulture, " at {0:0.##},{1:0.##}", p.x, p.y)
                + (go.activeSelf ? "" : " (hidden)") + (scripts.Length > 0 ? " [" + scripts + "]" : ""));
            foreach (Transform child in go.transform) Show(child.gameObject, indent + "  ");
        }

        static void Print(string line)
        {
            // Three identical lines in a row print the first once, leave repeats at 2, and Flush
            // then adds the count line.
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
            // Clearing last means the same line logged after a flush is printed again instead of
            // counted.
            last = null;
        }
    }
}
