// Stand-in for the Unity player: the start. Builds the scene, runs frames in real time and reads the typed
// commands listed in the README from standard input, one a line. Options: --data DIR, --platform Android|IPhonePlayer.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".avatarmaker");
        var platform = RuntimePlatform.Android;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--data")
                data = args[i + 1];
            else if (args[i] == "--platform")
                platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[i + 1]);
        }
        var host = new Host(data, platform) { RealTime = true };
        host.Frame();
        var lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
                lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();
        while (true)
        {
            if (lines.TryTake(out var line))
            {
                Console.WriteLine("> " + line);
                try
                {
                    if (!host.Run(line))
                        break;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
            }
            else if (lines.IsCompleted)
            {
                host.Run("quit");
                break;
            }
            else
            {
                host.Frame();
            }
        }
    }
}
