// Stand-in for the game's PHP server (bgun/Games.php, SetUser.php, rank.php and the game images), on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

namespace GameServer
{
    public static class Server
    {
        public static void Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0]) : 5080;
            Start(port);
            Console.WriteLine("game server on http://127.0.0.1:" + port + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        public static HttpListener Start(int port)
        {
            var players = Data("players.txt").Select(l => l.Split('#')).ToDictionary(p => p[0], p => int.Parse(p[1]));
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(() => Serve(listener, players)) { IsBackground = true }.Start();
            return listener;
        }

        static string[] Data(string file)
        {
            return File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, file));
        }

        static void Serve(HttpListener listener, Dictionary<string, int> players)
        {
            while (listener.IsListening)
            {
                try
                {
                    var context = listener.GetContext();
                    var form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
                    var body = Answer(context.Request.Url.AbsolutePath, form, players);
                    context.Response.StatusCode = body == null ? 404 : 200;
                    context.Response.Close(body ?? new byte[0], true);
                }
                catch (HttpListenerException)
                {
                }
            }
        }

        static byte[] Answer(string path, NameValueCollection form, Dictionary<string, int> players)
        {
            switch (path)
            {
                case "/bgun/Games.php":
                    return Text(string.Concat(Data("games.txt").Select(l => l + ";")));
                case "/bgun/SetUser.php":
                    return Text(players.TryAdd(form["u"], int.Parse(form["s"])) ? "yuyes" : "yuno");
                case "/bgun/rank.php":
                    players[form["u"]] = Math.Max(players.GetValueOrDefault(form["u"]), int.Parse(form["s"]));
                    return Text(string.Concat(players.OrderByDescending(p => p.Value).Select(p => p.Key + "#" + p.Value + ";")));
            }
            var image = Path.Combine(AppContext.BaseDirectory, "img", Path.GetFileName(path));
            return path.StartsWith("/bgun/img/") && File.Exists(image) ? File.ReadAllBytes(image) : null;
        }

        static byte[] Text(string text)
        {
            return Encoding.UTF8.GetBytes(text);
        }
    }
}
