// Stand-in for the browser page hosting the Silverlight plug-in: starts a game's App and feeds it time and input from stdin.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;

namespace SilverlightHost
{
    /// <summary>
    /// Reads stdin commands one line at a time until input ends and hands each to PluginHost,
    /// skipping blank and "#" lines, then calls PluginHost.Exit; each key=value argument becomes an
    /// init parameter, and a key with no "=" gets an empty value.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0 || (args[0] != "DiverGame" && args[0] != "DiverGame2"))
            {
                Console.Error.WriteLine("usage: SilverlightHost DiverGame|DiverGame2 [key=value ...]  (stdin: wait MS | move X Y | click NAME | key KEY | show)");
                return 2;
            }
            Dictionary<string, string> initParams = new Dictionary<string, string>();
            for (int i = 1; i < args.Length; i++)
            {
                string[] pair = args[i].Split('=', 2);
                initParams[pair[0]] = pair.Length > 1 ? pair[1] : "";
            }
            Application app = args[0] == "DiverGame" ? new FarseerGames.DiverGame.App() : new FarseerGames.DiverGame2.App();
            PluginHost.Start(app, initParams);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0 || words[0].StartsWith("#"))
                    continue;
                switch (words[0])
                {
                    case "wait":
                        PluginHost.Advance(int.Parse(words[1], CultureInfo.InvariantCulture));
                        break;
                    case "move":
                        PluginHost.MouseMove(double.Parse(words[1], CultureInfo.InvariantCulture), double.Parse(words[2], CultureInfo.InvariantCulture));
                        break;
                    case "click":
                        if (!PluginHost.Click(words[1]))
                            Console.WriteLine("click: " + words[1] + " not found");
                        break;
                    case "key":
                        PluginHost.Key((Key)Enum.Parse(typeof(Key), words[1], true));
                        break;
                    case "show":
                        Console.Write(PluginHost.Show());
                        Console.WriteLine("--");
                        break;
                    default:
                        Console.Error.WriteLine("unknown command: " + line);
                        break;
                }
            }
            PluginHost.Exit();
            return 0;
        }
    }
}
