/*
 * Tests serverScript's leaderboard coroutines against a GameServer that the static constructor
 * starts once on a free loopback port. HttpClient is routed through that port as a proxy. Each
 * call is started as a coroutine, and Steps advances frames so its callbacks fire before the
 * asserts. Join resets the engine to simulate a new install, gets an id and sets a name. The
 * server itself is not reset between tests, so later ids keep counting up.
 */
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

/// <summary>
/// serverScript's leaderboard calls against the web server's stand-in on a loopback port.
/// </summary>
public class ServerTests : SceneTest
{
    /// <summary>
    /// Holds the most recent serverScript, which Join replaces.
    /// </summary>
    serverScript server;

    static ServerTests()
    {
        // Port 0 makes the system pick a free port. The listener is stopped so that GameServer can
        // bind the same port.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        GameServer.Start(port, "YOUR_SECRET_KEY");
        // As http_proxy=http://127.0.0.1:PORT does for the program that runs the scripts.
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
    }

    /// <summary>
    /// A new install of the game: its player id, and a name given to it.
    /// </summary>
    int Join(string name)
    {
        // Discards the previous Server object, so the new serverScript has no id yet and GetId
        // asks for a fresh one.
        Engine.Reset();
        server = new GameObject("Server").AddComponent<serverScript>();
        server.StartCoroutine(server.GetId());
        Steps(1);
        server.StartCoroutine(server.SetName(name, () => { }));
        Steps(1);
        return server.MyId();
    }

    [Fact]
    public void PlayerIdIsAskedForOnce()
    {
        server = new GameObject("Server").AddComponent<serverScript>();
        // No id is known until GetId has run, and until then it reads -1.
        Assert.Equal(-1, server.MyId());
        server.StartCoroutine(server.GetId());
        Steps(1);
        int id = server.MyId();
        server.StartCoroutine(server.GetId());
        Steps(1);

        Assert.True(id > 0);
        Assert.Equal(id, server.MyId());
        // The next install gets the id right after this one.
        Assert.Equal(id + 1, Join("next"));
    }

    [Fact]
    public void NameIsSetAndGotBack()
    {
        int id = Join("laika");
        string name = null;
        server.StartCoroutine(server.GetName(id, value => name = value));
        Steps(1);

        Assert.Equal("laika", name);

        // A name with spaces, an ampersand and an equals sign comes back whole.
        server.StartCoroutine(server.SetName("Mr & Mrs=Ball", () => { }));
        server.StartCoroutine(server.GetName(id, value => name = value));
        Steps(1);
        Assert.Equal("Mr & Mrs=Ball", name);
    }

    [Fact]
    public void LeastAndHighestValuesWithTheirPlayers()
    {
        int first = Join("first");
        int second = Join("second");
        string answer = null;
        server.StartCoroutine(server.addValue(first, "besttime", 1250, value => { }));
        server.StartCoroutine(server.addValue(second, "besttime", 900, value => answer = value));
        int least = -1, highest = -1, none = -1;
        string leastName = null, highestName = null, noName = null;
        server.StartCoroutine(server.GetLeastValue("besttime", value => least = value));
        server.StartCoroutine(server.GetHighestValue("besttime", value => highest = value));
        server.StartCoroutine(server.GetLeastName("besttime", value => leastName = value));
        server.StartCoroutine(server.GetHighestName("besttime", value => highestName = value));
        server.StartCoroutine(server.GetLeastValue("nothing", value => none = value));
        server.StartCoroutine(server.GetHighestName("nothing", value => noName = value));
        Steps(2);

        // addValue answers with the player id and the value joined by a comma.
        Assert.Equal(second + ",900", answer);
        Assert.Equal(900, least);
        Assert.Equal(1250, highest);
        Assert.Equal("second", leastName);
        Assert.Equal("first", highestName);
        // A key with no values gives 0 for a value and an empty string for a name.
        Assert.Equal(0, none);
        Assert.Equal("", noName);
    }
}
