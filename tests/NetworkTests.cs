/*
 * Tests the multiplayer lobby against a real server. A class fixture starts the player's program
 * in a child process with the Server argument and its own data folder, then waits until port 7070
 * on this machine accepts a connection. xUnit builds that fixture once for the class, so all tests
 * share one server and its stored users, and each test registers a different name. Each test then
 * loads MultiplayerLobby in this process, sends the console into a log, and runs frames until the
 * expected log lines appear, since received messages are handled only inside the frame loop.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;
using static World;

/// <summary>The player's Server scene in a child process, on this machine's port 7070.</summary>
public sealed class ServerProcess : IDisposable
{
    /// <summary>
    /// This folder is passed to the server in PERSISTENT_DATA_PATH, and the register test looks for
    /// the server's user files under it.
    /// </summary>
    public readonly string dataPath = Directory.CreateTempSubdirectory().FullName;
    public readonly StringBuilder output = new StringBuilder();
    public readonly Process process;

    public ServerProcess()
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet", new[] { typeof(Player).Assembly.Location, "Server" })
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true
        };
        info.Environment["PERSISTENT_DATA_PATH"] = dataPath;
        process = Process.Start(info);
        // Output lines arrive on a thread of their own, so every use of output takes its lock. The
        // handler is attached before BeginOutputReadLine, so no line is missed.
        process.OutputDataReceived += (sender, e) => { lock (output) output.AppendLine(e.Data); };
        process.BeginOutputReadLine();
        Stopwatch clock = Stopwatch.StartNew();
        // This retries a connection every 100 ms. Once 30 seconds have passed, the filter lets the
        // SocketException escape, which fails the fixture instead of waiting forever.
        while (true)
        {
            try
            {
                using (new TcpClient("127.0.0.1", 7070))
                {
                    break;
                }
            }
            catch (SocketException) when (clock.Elapsed.TotalSeconds < 30)
            {
                Thread.Sleep(100);
            }
        }
    }

    public void Dispose()
    {
        // The server is asked through its input to stop, and is killed if it hasn't exited within
        // 5 seconds.
        process.StandardInput.WriteLine("quit");
        if (!process.WaitForExit(5000))
        {
            process.Kill();
        }
    }
}

/// <summary>The lobby, in this process, against the server.</summary>
public sealed class NetworkTests : IClassFixture<ServerProcess>, IDisposable
{
    private readonly ServerProcess server;
    private readonly TextWriter console = Console.Out;
    private readonly StringWriter log = new StringWriter();

    public NetworkTests(ServerProcess server)
    {
        this.server = server;
        // The synchronized writer serializes writes to the log from any thread while Until reads
        // it.
        Console.SetOut(TextWriter.Synchronized(log));
        Load("MultiplayerLobby");
        // Each test starts only after the client has connected, waiting up to 10 seconds of frames
        // for it.
        Until("[Client] Connected to server", 10);
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    /// <summary>Runs frames until the client's log shows the text.</summary>
    private void Until(string text, int seconds)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!log.ToString().Contains(text))
        {
            Assert.True(clock.Elapsed.TotalSeconds < seconds, "No \"" + text + "\" in:\n" + log);
            // Each frame lets the queued network handlers run, which is the only way their log
            // lines appear.
            Frames(1);
            Thread.Sleep(10);
        }
    }

    private void Send(string line, string answer)
    {
        // Clearing first stops a line logged by an earlier step from ending the wait. This matters
        // in the register test, where the second and third registers expect the same answer.
        log.GetStringBuilder().Clear();
        Do(line);
        Until(answer, 5);
    }

    [Fact]
    public void RegisterStoresTheUserAndRefusesATakenOrEmptyName()
    {
        Do("type InputUsername carl");
        Do("type InputPassword pw");
        Send("click ButtonRegister", "Received succeeded registration");
        Assert.True(File.Exists(server.dataPath + "/Ressources/Users/carl.dat"));
        Send("click ButtonRegister", "Received failed registration");
        // A type command with no value leaves the username empty, which the server must also
        // refuse.
        Do("type InputUsername");
        Send("click ButtonRegister", "Received failed registration");
    }

    [Fact]
    public void LoginShowsTheStatsOrClearsTheFields()
    {
        Do("type InputUsername dora");
        Do("type InputPassword pw");
        Send("click ButtonRegister", "Received succeeded registration");
        Do("type InputPassword wrong");
        Send("click ButtonLogin", "Received failed login");
        // A failed login must empty the username field and keep the login window. A good one shows
        // the stats panel and game search and removes the window.
        Assert.Contains("InputUsername | InputField \"\"", Do("show WindowLogin"));
        Assert.NotNull(GameObject.Find("WindowLogin"));
        Do("type InputUsername dora");
        Do("type InputPassword pw");
        Send("click ButtonLogin", "Received succeeded login");
        Assert.NotNull(GameObject.Find("PanelStats"));
        Assert.NotNull(GameObject.Find("ButtonSearchGame"));
        Assert.Null(GameObject.Find("WindowLogin"));
    }

    [Fact]
    public void ServerRefreshesTheConnectionAndTheClientAnswers()
    {
        // This waits up to 15 seconds for the client to receive the server's refresh. It then
        // writes a show command to the server's input and polls its captured output for up to 5
        // seconds for the line saying the refresh was sent.
        Until("[Client] Received connectionrefresh from server", 15);
        Stopwatch clock = Stopwatch.StartNew();
        server.process.StandardInput.WriteLine("show LogText");
        while (true)
        {
            lock (server.output)
            {
                if (server.output.ToString().Contains("Send request for refreshing the connection to all clients."))
                {
                    break;
                }
            }
            Assert.True(clock.Elapsed.TotalSeconds < 5, "No refresh in the server log");
            Thread.Sleep(50);
        }
    }
}
