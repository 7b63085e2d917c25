// Stands in for the game's web server, which can't be had: the leaderboard pages that serverScript
// calls, answered from memory. Start: dotnet run --project stubs/GameServer -- PORT SECRET
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

public static class GameServer
{
    // A player's id is its index here plus one.
    static readonly List<string> players = new List<string>();
    // Per value name, each player's value.
    static readonly Dictionary<string, Dictionary<int, int>> values = new Dictionary<string, Dictionary<int, int>>();

    public static void Main(string[] args)
    {
        Start(int.Parse(args[0]), args[1]);
        Console.WriteLine("Listening on port " + args[0]);
        Thread.Sleep(Timeout.Infinite);
    }

    public static void Start(int port, string secret)
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://*:" + port + "/");
        listener.Start();
        Thread thread = new Thread(() =>
        {
            while (true)
            {
                Answer(listener.GetContext(), secret);
            }
        });
        thread.IsBackground = true;
        thread.Start();
    }

    static void Answer(HttpListenerContext context, string secret)
    {
        NameValueCollection query = context.Request.QueryString;
        string signed = string.Concat(query.AllKeys.Where(k => k != "hash").Select(k => query[k])) + secret;
        string hash = Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(signed)));
        string page = Path.GetFileName(context.Request.Url.AbsolutePath);
        string answer = null;
        int status = 404;
        if (query["hash"] != hash)
        {
            status = 403;
        }
        else if (page == "newPlayer.php")
        {
            players.Add(query["name"]);
            // The client skips the first character of the answer.
            answer = " " + players.Count;
        }
        else if (page == "getName.php" || page == "changeName.php")
        {
            int id = int.Parse(query["id"]);
            if (id >= 1 && id <= players.Count)
            {
                if (page == "changeName.php")
                {
                    players[id - 1] = query["name"];
                }
                answer = players[id - 1];
            }
        }
        else if (page == "addValue.php")
        {
            if (!values.ContainsKey(query["name"]))
            {
                values[query["name"]] = new Dictionary<int, int>();
            }
            values[query["name"]][int.Parse(query["player"])] = int.Parse(query["value"]);
            answer = query["player"] + "," + query["value"];
        }
        else if ((page == "getLeastValue.php" || page == "getHighestValue.php") && values.ContainsKey(query["name"]))
        {
            IEnumerable<KeyValuePair<int, int>> kept = values[query["name"]].OrderBy(p => p.Value);
            KeyValuePair<int, int> found = page == "getLeastValue.php" ? kept.First() : kept.Last();
            answer = found.Key + "," + found.Value;
        }
        if (answer != null)
        {
            status = 200;
        }
        context.Response.StatusCode = status;
        byte[] body = Encoding.UTF8.GetBytes(answer ?? "");
        context.Response.OutputStream.Write(body, 0, body.Length);
        context.Response.Close();
    }
}
