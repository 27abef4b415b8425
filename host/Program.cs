// dotnet run --project host [commands-file]: boots the game and runs typed commands, one a line.
using System;
using System.IO;

namespace PraiseTheDead.Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
            var player = new Player();
            string line;
            while ((line = input.ReadLine()) != null)
            {
                Console.WriteLine("> " + line);
                if (!player.Run(line)) break;
            }
            return 0;
        }
    }
}
