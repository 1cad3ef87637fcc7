/*
 * Starts the server replacement on a port the system picks (port 0), then points the scene at that
 * server's bound address and at a fresh PlayerPrefs file through environment variables, and builds
 * and starts the scene. The helpers send the player's text commands, and ToSetup, ToAutonomous and
 * ToAdditionalInfo each build on the one before. Dispose stops the server and deletes the prefs
 * file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The server replacement on a free loopback port, and the example's scene run by the player, with its own
// PlayerPrefs file: one app as a user would start it.
public class App : IDisposable
{
    public readonly Server server = Server.Start("http://127.0.0.1:0");
    public Player player;
    private List<GameObject> scene;
    /// <summary>
    /// Each App gets a new file name, so no test reads another test's saved login.
    /// </summary>
    private readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");

    public App()
    {
        // These variables are process-wide, which is why parallel test runs are turned off above.
        // They are set before Start builds the scene.
        Environment.SetEnvironmentVariable("UNITY_WEB_BASE", server.app.Urls.First());
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", prefs);
        Start();
    }

    // A start of the app, later ones reading the PlayerPrefs that the earlier ones saved
    public void Start()
    {
        scene = Scene.Build();
        player = new Player(scene);
        player.Command("wait 0.1");
    }

    public string Do(params string[] commands)
    {
        // Runs the commands in order and joins what each one returned.
        return string.Concat(commands.Select(player.Command));
    }

    public string Show()
    {
        return player.Command("show");
    }

    public T Script<T>() where T : Component
    {
        // Scene order decides which component is returned, and First throws when no object has a
        // T.
        return scene.Select(gameObject => gameObject.GetComponent<T>()).First(script => script != null);
    }

    public void SignUp(string teamNumber = "4774", string email = "bob@team.org", string password = "hunter22")
    {
        Do("click Welcome/welcome", "click Welcome/signUp", "type SignUp/email " + email, "type SignUp/password " + password,
            "type SignUp/teamName Robo Rats", "type SignUp/teamNumber " + teamNumber, "click SignUp/signUp", "wait 0.2");
    }

    public void ToSetup()
    {
        SignUp();
        Do("click MainMenu/scout", "wait 3.2");
    }

    public void ToAutonomous()
    {
        ToSetup();
        Do("click Setup/reefscape", "click Setup/southernCross", "type Setup/matchNumber 12", "click Setup/red1",
            "type Setup/teamNumber 254", "click Setup/middle", "click Setup/preloaded", "click Setup/begin");
    }

    public void ToAdditionalInfo()
    {
        ToAutonomous();
        Do("click Autonomous/yesMobility", "click Autonomous/coralPlusL4", "click Autonomous/next",
            "click Teleop/noDefence", "click Teleop/algaeNetPlus", "click Teleop/next",
            "click Endgame/deep", "click Endgame/next", "type AdditionalInfo/additionalInfo fast bot");
    }

    public void Dispose()
    {
        server.app.StopAsync().Wait();
        File.Delete(prefs);
    }
}
