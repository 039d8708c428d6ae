// Stand-in for the game's leaderboard web server: insert_leaderboard.php, leaderboard.php and
// update_leaderboard.php on 127.0.0.1, users kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

public class LeaderboardServer
{
    class User
    {
        public string id, username;
        public int bestdistance;
    }

    readonly List<User> users = new List<User>();
    readonly HttpListener listener = new HttpListener();

    /// <summary>Starts listening on 127.0.0.1:port and answers on a background thread.</summary>
    public static LeaderboardServer Start(int port)
    {
        var server = new LeaderboardServer();
        server.listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        server.listener.Start();
        new Thread(server.Serve) { IsBackground = true }.Start();
        return server;
    }

    public void Stop() => listener.Close();

    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = listener.GetContext(); }
            catch (Exception) { return; }
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            var form = body.Split('&', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=', 2))
                .ToDictionary(p => WebUtility.UrlDecode(p[0]), p => p.Length > 1 ? WebUtility.UrlDecode(p[1]) : "");
            string answer;
            int status = 200;
            lock (users) answer = Answer(context.Request.Url.AbsolutePath, form, ref status);
            var bytes = Encoding.UTF8.GetBytes(answer);
            context.Response.StatusCode = status;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    string Answer(string path, Dictionary<string, string> form, ref int status)
    {
        string Field(string name) => form.TryGetValue(name, out var v) ? v : "";
        int.TryParse(Field("adddistance"), out int distance);
        switch (path)
        {
            case "/insert_leaderboard.php":
                if (users.Any(u => u.username == Field("addusername"))) return "name_already_exists";
                users.Add(new User { id = Field("adduserid"), username = Field("addusername"), bestdistance = distance });
                return "0";
            case "/leaderboard.php":
                return string.Concat(users.OrderByDescending(u => u.bestdistance)
                    .Select(u => "username:" + u.username + "|bestdistance:" + u.bestdistance + ";"));
            case "/update_leaderboard.php":
                // The scripts send wherefield "username": the row whose name equals wherecondition.
                if (Field("wherefield") != "username") return "";
                foreach (var u in users.Where(u => u.username == Field("wherecondition")))
                {
                    u.username = Field("addusername");
                    u.bestdistance = distance;
                }
                return "";
            default:
                status = 404;
                return "not found";
        }
    }

    static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
        Start(port);
        Console.WriteLine("Leaderboard server on http://127.0.0.1:" + port + "/");
        Thread.Sleep(Timeout.Infinite);
    }
}
