// The start: boots the game, then reads commands from standard input, one a line (tap METHOD
// [ARG], click PATH, key NAME, wait SECONDS), runs one second after each (wait: its seconds) and
// prints the screen. It ends at the end of input or when the game quits.
using System;
using StandIn;

namespace Example
{
    public static class Program
    {
        public static void Main()
        {
            Boot.Start();
            string line;
            while (!Player.HasQuit && (line = Console.ReadLine()) != null)
            {
                string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0) continue;
                string arg = words.Length > 1 ? words[1] : null;
                float seconds = 1f;
                bool found = true;
                switch (words[0])
                {
                    case "tap":
                        string[] tap = arg.Split(' ', 2);
                        found = Player.Tap(tap[0], tap.Length > 1 ? tap[1] : null);
                        break;
                    case "click":
                        found = Player.Click(arg);
                        break;
                    case "key":
                        Player.Key(arg);
                        break;
                    case "wait":
                        seconds = float.Parse(arg);
                        break;
                    default:
                        Console.WriteLine("unknown command: " + line);
                        continue;
                }
                if (!found) Console.WriteLine("nothing to " + line);
                Player.Frames(seconds);
                Console.WriteLine("> " + line);
                Console.Write(Player.Screen());
            }
            if (Player.HasQuit) Console.WriteLine("(the game quit)");
        }
    }
}
