/*
 * Reads the command-line options for screen size, data folder, first scene and an optional input
 * file, then starts the host with them. It feeds the host one line at a time, from the file or
 * from standard input, until the input ends or the game asks to quit. Bad options print to
 * standard error and return exit code 2.
 */
using System;
using System.IO;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The console start: `dotnet run --project host -- [INPUT] [--screen WxH] [--data DIR] [--scene NAME]`.
/// Loads the splash scene (or NAME), then runs the commands of INPUT (or stdin), one a line.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string input = null, scene = "Splash";
        // Without --data, PlayerPrefs live in ".data" under the working directory, so they carry
        // over between runs rather than using a fresh temporary folder.
        string data = Path.Combine(Directory.GetCurrentDirectory(), ".data");
        int width = 1920, height = 1080;
        for (int i = 0; i < args.Length; i++)
        {
            string a = args[i];
            if (a == "--screen" && i + 1 < args.Length)
            {
                // Lowercasing lets "1280X720" split on 'x' into 1280 and 720, while "1280x720x2"
                // has three parts and is rejected.
                string[] wh = args[++i].ToLowerInvariant().Split('x');
                if (wh.Length != 2 || !int.TryParse(wh[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out width)
                    || !int.TryParse(wh[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out height))
                {
                    Console.Error.WriteLine("--screen wants WxH, e.g. 1920x1080");
                    return 2;
                }
            }
            else if (a == "--data" && i + 1 < args.Length) data = args[++i];
            else if (a == "--scene" && i + 1 < args.Length) scene = args[++i];
            else if (a.StartsWith("--"))
            {
                // An option given last with no value also ends up here, so a trailing "--scene"
                // prints this usage line.
                Console.Error.WriteLine("usage: host [INPUT] [--screen WxH] [--data DIR] [--scene NAME]");
                return 2;
            }
            else input = a;
        }
        if (input != null && !File.Exists(input))
        {
            Console.Error.WriteLine("no such input file: " + input);
            return 2;
        }

        HostRunner runner = HostRunner.Start(width, height, data, scene);
        using (TextReader reader = input != null ? File.OpenText(input) : Console.In)
        {
            string line;
            // The quit flag is checked before each read, so no more input is consumed once the
            // game asks to quit.
            while (!Engine.QuitRequested && (line = reader.ReadLine()) != null)
                runner.Do(line);
        }
        return 0;
    }
}
