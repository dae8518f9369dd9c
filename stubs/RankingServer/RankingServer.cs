// A plain stand-in for the game's online ranking server: a small HTTP program on 127.0.0.1 that answers what
// RankingController asks (create a user, record a game, the ranking lists), from what it was sent, kept in memory.
//   dotnet run --project stubs/RankingServer -- PORT
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml.Linq;

/// <summary>
/// Requests are served one at a time on a background thread and answered in XML under a lock. A
/// user's id is its 1-based place in the nick list, and every game is kept. The ranking sums each
/// user's scores and takes their best distance. Nothing is written to disk, so a restart forgets
/// all nicks and games.
/// </summary>
public class RankingServer
{
    class Game { public int User, Score, Distance, Team; }

    readonly List<string> nicks = new List<string>();
    readonly List<Game> games = new List<Game>();
    readonly HttpListener listener = new HttpListener();

    public static int Main(string[] args)
    {
        new RankingServer().Start(int.Parse(args[0]));
        Console.WriteLine("ranking server on http://127.0.0.1:" + args[0] + "/");
        Thread.Sleep(Timeout.Infinite);
        return 0;
    }

    public void Start(int port)
    {
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public void Stop()
    {
        listener.Close();
    }

    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = listener.GetContext(); } catch (Exception) { return; }
            string answer;
            lock (games)
            {
                answer = Answer(context.Request).ToString(SaveOptions.DisableFormatting);
            }
            byte[] body = Encoding.UTF8.GetBytes(answer);
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    XElement Answer(HttpListenerRequest request)
    {
        var form = HttpUtility.ParseQueryString(request.HasEntityBody ? new StreamReader(request.InputStream).ReadToEnd() : string.Empty);
        int id;
        int.TryParse(request.QueryString["id"], out id);
        switch (request.Url.AbsolutePath)
        {
            case "/admin/user/create":
                return CreateUser(form["nick"] ?? string.Empty);
            case "/app/game/create":
                games.Add(new Game { User = int.Parse(form["usuario"]), Score = int.Parse(form["score"]), Distance = int.Parse(form["distancia"]), Team = int.Parse(form["time"]) });
                return new XElement("result", new XElement("valid", "true"));
            case "/app":
                return Ranking(id);
        }
        return new XElement("result", new XElement("valid", "false"), new XElement("message", "not found"));
    }

    XElement CreateUser(string nick)
    {
        if (nick.Length == 0 || nicks.Any(n => string.Equals(n, nick, StringComparison.OrdinalIgnoreCase)))
        {
            return new XElement("result", new XElement("valid", "false"), new XElement("message", "O apelido " + nick + " ja esta em uso"));
        }
        nicks.Add(nick);
        return new XElement("result", new XElement("valid", "true"), new XElement("message", "ok"),
            new XElement("user", new XElement("id", nicks.Count), new XElement("nick", nick)));
    }

    XElement Ranking(int id)
    {
        var users = Enumerable.Range(1, nicks.Count).Select(user => new
        {
            Id = user,
            Nick = nicks[user - 1],
            Score = games.Where(g => g.User == user).Sum(g => g.Score),
            Distance = games.Where(g => g.User == user).Select(g => g.Distance).DefaultIfEmpty(0).Max()
        }).ToList();
        var byScore = users.OrderByDescending(u => u.Score).ToList();
        var byDistance = users.OrderByDescending(u => u.Distance).ToList();
        var teams = games.GroupBy(g => g.Team).Select(t => new { Id = t.Key, Score = t.Sum(g => g.Score) }).OrderByDescending(t => t.Score);
        return new XElement("result",
            new XElement("users_top_score", byScore.Take(10).Select(u => new XElement("user", new XElement("nick", u.Nick), new XElement("score", u.Score)))),
            new XElement("users_top_distance", byDistance.Take(10).Select(u => new XElement("user", new XElement("nick", u.Nick), new XElement("distancia", u.Distance)))),
            new XElement("times_top", teams.Select(t => new XElement("time", new XElement("id", t.Id), new XElement("score", t.Score)))),
            new XElement("posicao", new XElement("usuario",
                new XElement("score", byScore.FindIndex(u => u.Id == id) + 1),
                new XElement("distancia", byDistance.FindIndex(u => u.Id == id) + 1))));
    }
}
