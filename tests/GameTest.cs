/*
 * Sets up the common state for the game's xUnit tests and gives them small helpers. The
 * constructor points GAME_SERVER at an unreachable address, installs Scenes.Build, starts MMenu,
 * taps ClearData and starts MMenu again. Tests drive the game only through text commands passed to
 * Program.Play. They read results back through lookups by object name, UI text, PlayerPrefs keys
 * and the active scene. The nested Server swaps in a local HTTP listener that records each request
 * path and replies with a JSON body.
 */
using System.Net;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests share process-wide state (the environment variable, static Host, PlayerPrefs, console),
/// which is why parallel test runs are disabled for the assembly.
/// </summary>
public abstract class GameTest
{
    /// <summary>
    /// Game server address used whenever no Server instance is alive; Dispose puts it back.
    /// </summary>
    protected const string Offline = "http://127.0.0.1:9";

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("GAME_SERVER", Offline);
        Host.Builder = Scenes.Build;
        // The first start gives ClearData a menu to be tapped on; the second starts the scene from
        // the state ClearData left.
        Host.Start("MMenu");
        Play("tap FullMenu.ClearData");
        Host.Start("MMenu");
    }

    protected static void Play(params string[] lines)
    {
        foreach (string line in lines)
            Program.Play(line);
    }

    /// <summary>
    /// Tests that later read UserName expect this default name Alice.
    /// </summary>
    protected static void Register(int team = 1) => Play("set FullMenu.EnterName Alice", "tap FullMenu.Team" + team, "tap FullMenu.Confirm");
    /// <summary>
    /// First throws when no object has the name; with duplicates, the first one in Host.Objects is
    /// used.
    /// </summary>
    protected static GameObject Find(string name) => Host.Objects.First(o => o.name == name);
    protected static string Text(string name) => Find(name).GetComponent<Text>().text;
    protected static bool Shown(string name) => Find(name).activeInHierarchy;
    protected static string Message => Text("Helper");
    protected static int Coin1 => PlayerPrefs.GetInt("Coin1");
    protected static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

    protected sealed class Server : IDisposable
    {
        private readonly HttpListener Listener = new HttpListener();
        public readonly List<string> Requests = new List<string>();
        public string Answer = "{\"coin1\":0,\"coin2\":0,\"ban\":\"\"}";

        public Server()
        {
            Listener.Prefixes.Add("http://127.0.0.1:8091/");
            Listener.Start();
            // The listener is started before GAME_SERVER points here, so the game's next request
            // already finds it.
            Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:8091");
            Task.Run(Serve);
        }

        private async Task Serve()
        {
            while (Listener.IsListening)
            {
                HttpListenerContext context = await Listener.GetContextAsync();
                Requests.Add(context.Request.Url.PathAndQuery);
                // The reply is built from Answer at request time, so a test can change Answer
                // mid-run to alter the next reply.
                await context.Response.OutputStream.WriteAsync(Encoding.UTF8.GetBytes(Answer));
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            // After disposal the game's following requests go back to the offline address, which
            // tests use to see it go offline.
            Environment.SetEnvironmentVariable("GAME_SERVER", Offline);
            Listener.Close();
        }
    }
}
