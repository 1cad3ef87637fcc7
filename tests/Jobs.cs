/*
 * Each fact builds its own App, so every test starts with an empty server and no saved prefs. It
 * drives the example's scene through player commands, then checks the text from show, fields of
 * the scene's scripts and the server's in-memory accounts, stations and tables. In show's text the
 * first line names the open screen in brackets. A button line with nothing after "button" ends
 * right there, so tests match "button\n" for an enabled button and "button (disabled)" for a
 * disabled one.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

// One test a job of the app, through the example's scene and the server replacement.
public class Jobs
{
    [Fact]
    public void WelcomeRevealsLoginAndSignUpAndCyclesImages()
    {
        using App app = new App();
        Assert.DoesNotContain("Welcome/login", app.Show());
        // After one second the welcome button has faded to alpha 0, and login, sign-up and the
        // image cycle are listed.
        app.Do("click Welcome/welcome", "wait 1");
        string shown = app.Show();
        Assert.Contains("Welcome/welcome: button, alpha 0.00", shown);
        Assert.Contains("Welcome/login: button", shown);
        Assert.Contains("Welcome/signUp: button", shown);
        Assert.Contains("Welcome/background: triggers Start", shown);
        Assert.Contains("Welcome/image1", shown);
        // Seven more seconds move the shown image from image1 to image2.
        app.Do("wait 7");
        Assert.DoesNotContain("Welcome/image1", app.Show());
        Assert.Contains("Welcome/image2", app.Show());
    }

    [Fact]
    public void BackAndTransitionSwitchScreens()
    {
        using App app = new App();
        app.Do("click Welcome/welcome", "click Welcome/login");
        Assert.StartsWith("[Login]", app.Show());
        app.Do("click Login/back");
        Assert.StartsWith("[Welcome]", app.Show());
        app.SignUp();
        // Two seconds after scout, the transition is still running on MainMenu. With 1.1 s more
        // (3.1 in all) Setup is open, and ToSetup waits 3.2.
        app.Do("click MainMenu/scout", "wait 2");
        Assert.Contains("MainMenu/scout: button, triggers Transition", app.Show());
        app.Do("wait 1.1");
        Assert.StartsWith("[Setup]", app.Show());
    }

    [Fact]
    public void LaterStartOpensMainMenuOnlyWhenLoggedIn()
    {
        using App app = new App();
        app.player.Quit();
        // Both starts read the same prefs file: before any sign-up the app opens Welcome, and
        // after SignUp the saved login opens MainMenu.
        app.Start();
        Assert.StartsWith("[Welcome]", app.Show());
        app.SignUp();
        app.player.Quit();
        app.Start();
        Assert.StartsWith("[MainMenu]", app.Show());
    }

    [Fact]
    public void SignUpChecksItsFieldsThenMakesTheAccount()
    {
        using App app = new App();
        // Each typed field is checked without a click. An email without "@", a five-letter
        // password and team number 0 each bring their own message.
        app.Do("click Welcome/welcome", "click Welcome/signUp", "type SignUp/email bob.team.org");
        Assert.Contains("SignUp/errorText: \"The email address you entered cannot be found.\"", app.Show());
        app.Do("type SignUp/email bob@team.org", "type SignUp/password short");
        Assert.Contains("SignUp/errorText: \"Your entered password must be more than 6 characters.\"", app.Show());
        app.Do("type SignUp/password hunter22", "type SignUp/teamNumber 0");
        Assert.Contains("enter a team number between 1 & 65 535", app.Show());
        // 65536 is one above the 65 535 limit, so the click makes no account.
        app.Do("type SignUp/teamNumber 65536", "click SignUp/signUp", "wait 0.2");
        Assert.Empty(app.server.accounts);
        // Team name was never typed. The server replacement answers ESU001 for any empty field,
        // and the app shows that as a failure to create the account.
        app.Do("type SignUp/teamNumber 4774", "click SignUp/signUp", "wait 0.2");
        Assert.Contains("SignUp/errorText: \"Failed to create account, try again later.\"", app.Show());
        app.Do("type SignUp/teamName Robo Rats", "click SignUp/signUp", "wait 0.2");
        Assert.StartsWith("[MainMenu]", app.Show());
        Account account = Assert.Single(app.server.accounts);
        Assert.Equal(("bob@team.org", "hunter22", "Robo Rats", "4774"), (account.email, account.password, account.teamName, account.teamNumber));

        // Signing up with the same email again makes the server answer ESU002, which the app shows
        // as an existing account.
        app.Do("click MainMenu/account", "click Account/logout");
        app.SignUp();
        Assert.Contains("SignUp/errorText: \"This email already has an account connected to it.\"", app.Show());
    }

    [Fact]
    public void LoginChecksEmailAndPassword()
    {
        using App app = new App();
        app.SignUp();
        // An unknown email gives ELI001 and a wrong password gives ELI002, and each has its own
        // message.
        app.Do("click MainMenu/account", "click Account/logout", "click Welcome/login",
            "type Login/email alice@team.org", "type Login/password hunter22", "click Login/login", "wait 0.2");
        Assert.Contains("Login/errorText: \"This email is not linked to an account.\"", app.Show());
        app.Do("type Login/email bob@team.org", "type Login/password hunter33", "click Login/login", "wait 0.2");
        Assert.Contains("Login/errorText: \"Your email and/or password is incorrect.\"", app.Show());
        app.Do("type Login/password hunter22", "click Login/login", "wait 0.2");
        Assert.StartsWith("[MainMenu]", app.Show());
    }

    [Fact]
    public void ShowPasswordUnmasksIt()
    {
        using App app = new App();
        app.Do("click Welcome/welcome", "click Welcome/login", "type Login/password hunter22");
        // While masked, hunter22 shows as eight asterisks, one per character. Each toggle flips
        // between masked and plain.
        Assert.Contains("Login/password: input \"********\"", app.Show());
        app.Do("toggle Login/showPassword");
        Assert.Contains("Login/password: input \"hunter22\"", app.Show());
        app.Do("toggle Login/showPassword");
        Assert.Contains("Login/password: input \"********\"", app.Show());
    }

    [Fact]
    public void ForgotPasswordOpensTheResetPage()
    {
        using App app = new App();
        // Opening the page shows up only as a printed line, so stdout is captured around the
        // clicks and restored before the assert.
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        app.Do("click Welcome/welcome", "click Welcome/login", "click Login/forgotPassword");
        Console.SetOut(console);
        Assert.Contains("Opening URL: https://api.teamaccounts.example/ForgotPassword/forgot.php", printed.ToString());
    }

    [Fact]
    public void AccountSettingsShowTheAccount()
    {
        using App app = new App();
        app.SignUp();
        app.Do("click MainMenu/account");
        string shown = app.Show();
        Assert.Contains("Account/emailDisplay: \"bob@team.org\"", shown);
        // Account settings show the password in plain text.
        Assert.Contains("Account/passwordDisplay: \"hunter22\"", shown);
        Assert.Contains("Account/teamNameDisplay: \"Robo Rats\"", shown);
        Assert.Contains("Account/teamNumberDisplay: \"4774\"", shown);
    }

    [Fact]
    public void ChangePasswordChecksLengthThenChangesIt()
    {
        using App app = new App();
        app.SignUp();
        app.Do("click MainMenu/account", "click Account/changePassword", "type ChangePassword/password short");
        Assert.Contains("ChangePassword/errorText: \"Your entered password must be more than 6 characters.\"", app.Show());
        // Back drops the typed gearbox8, so the old password still shows. Confirm then changes
        // both the display and the server's account.
        app.Do("type ChangePassword/password gearbox8", "click ChangePassword/back");
        Assert.Contains("Account/passwordDisplay: \"hunter22\"", app.Show());
        app.Do("click Account/changePassword", "type ChangePassword/password gearbox9", "click ChangePassword/confirm", "wait 0.2");
        Assert.Contains("Account/passwordDisplay: \"gearbox9\"", app.Show());
        Assert.Equal("gearbox9", app.server.accounts[0].password);
    }

    [Fact]
    public void ChangeTeamChangesItAndAccountShowsTheNewNumber()
    {
        using App app = new App();
        app.SignUp("1234");
        app.Do("click MainMenu/account", "click Account/changeTeam", "type ChangeTeam/teamNumber 0");
        Assert.Contains("enter a team number between 1 & 65 535", app.Show());
        // The same name and number as the account make the server answer ECT001, and the screen
        // stays on ChangeTeam.
        app.Do("type ChangeTeam/teamName Robo Rats", "type ChangeTeam/teamNumber 1234", "click ChangeTeam/confirm", "wait 0.2");
        Assert.StartsWith("[ChangeTeam]", app.Show());
        app.Do("type ChangeTeam/teamName Gear Heads", "type ChangeTeam/teamNumber 4774", "click ChangeTeam/confirm", "wait 0.2");
        Assert.Contains("Account/teamNameDisplay: \"Gear Heads\"", app.Show());
        Assert.Contains("Account/teamNumberDisplay: \"4774\"", app.Show());
        Assert.Equal(("Gear Heads", "4774"), (app.server.accounts[0].teamName, app.server.accounts[0].teamNumber));
    }

    [Fact]
    public void DeleteAccountRemovesItAndOpensWelcome()
    {
        using App app = new App();
        app.SignUp();
        app.Do("click MainMenu/account", "click Account/logout");
        // A second account, amy, is logged in when delete is clicked, so only bob's account is
        // left.
        app.SignUp("1234", "amy@team.org", "secret11");
        app.Do("click MainMenu/account", "click Account/delete", "wait 0.2");
        Assert.StartsWith("[Welcome]", app.Show());
        Assert.Equal("bob@team.org", Assert.Single(app.server.accounts).email);
    }

    [Fact]
    public void LogoutOpensWelcomeAndForgetsTheAccount()
    {
        using App app = new App();
        app.SignUp();
        app.Do("click MainMenu/account", "click Account/logout");
        Assert.StartsWith("[Welcome]", app.Show());
        // After logout, a later start opens Welcome, so logout also cleared the saved login.
        app.player.Quit();
        app.Start();
        Assert.StartsWith("[Welcome]", app.Show());
    }

    [Fact]
    public void TheTestAccountIsDeletedAtStart()
    {
        using App app = new App();
        // This account is put on the server before the second Start, and the test expects that
        // start to delete it within 0.2 seconds.
        app.server.accounts.Add(new Account { id = 9, email = "test.user@mail.example", password = "PASSWORD_PLACEHOLDER" });
        app.Start();
        app.Do("wait 0.2");
        Assert.Empty(app.server.accounts);
    }

    [Fact]
    public void MainMenuGreetsTheUserAndShowsTheVersion()
    {
        using App app = new App();
        app.SignUp();
        string shown = app.Show();
        // The greeting takes the part of the email before "@", and show writes line breaks as \n.
        Assert.Contains("MainMenu/helloText: \"Hello bob,\\n", shown);
        Assert.Contains("MainMenu/text: \"v1.0\"", shown);
    }

    [Fact]
    public void AccountDataIsFetchedAfterLogin()
    {
        using App app = new App();
        // The account is put straight on the server with id 7 and no sign-up. The team and id
        // shown can therefore only come from GetAccountData, which returns id, teamName and
        // teamNumber for a matching email and password.
        app.server.accounts.Add(new Account { id = 7, email = "bob@team.org", password = "hunter22", teamName = "Robo Rats", teamNumber = "4774" });
        app.Do("click Welcome/welcome", "click Welcome/login", "type Login/email bob@team.org", "type Login/password hunter22",
            "click Login/login", "wait 0.2", "click MainMenu/account");
        Assert.Contains("Account/teamNameDisplay: \"Robo Rats\"", app.Show());
        Assert.Contains("Account/teamNumberDisplay: \"4774\"", app.Show());
        Assert.Equal(7, app.Script<Retriver>().id);
    }

    [Fact]
    public void GameAndCompetitionGiveTheScoutingTable()
    {
        using App app = new App();
        app.ToSetup();
        // The table name joins the game's year with a competition name: 2024 with DDU here, and
        // 2025 with Southern Cross below.
        app.Do("click Setup/cresendo", "click Setup/duelDownUnder");
        Assert.Equal("2024 DDU", app.Script<SendSetup>().scoutingTable);
        app.Do("click Setup/reefscape", "click Setup/southernCross");
        string shown = app.Show();
        // The chosen game's button is disabled. Show lists the trigger each competition button
        // set: Open for the chosen one and Close for the other.
        Assert.Contains("Setup/reefscape: button (disabled)", shown);
        Assert.Contains("Setup/southernCross: button, triggers Open", shown);
        Assert.Contains("Setup/duelDownUnder: button, triggers Close", shown);
        Assert.Contains("Setup/selectedText: \"Southern Cross Regional\\n2025\"", shown);
        Assert.Equal("2025 Southern Cross", app.Script<SendSetup>().scoutingTable);
    }

    [Fact]
    public void DriverStationChoiceIsSharedWithTheServer()
    {
        using App app = new App();
        app.ToSetup();
        app.Do("click Setup/red1");
        // Choosing a station alone posts nothing. Once a match number is typed, the server holds
        // the match and station under user id 1, the first id the server hands out.
        Assert.Empty(app.server.stations);
        app.Do("type Setup/matchNumber 12");
        Assert.Equal(new[] { "12", "red1" }, app.server.stations["1"]);
        app.Do("click Setup/blue2", "type Setup/matchNumber 13");
        Assert.Equal(new[] { "13", "blue2" }, app.server.stations["1"]);
        Assert.Contains("Setup/blue2: button (disabled)", app.Show());
        // Unselect removes the entry through DriverstationDelete.
        app.Do("click Setup/unselect");
        Assert.Empty(app.server.stations);
        // With red3 chosen and the app paused, the server holds no station. After resume, red2 is
        // posted with match 13 still kept.
        app.Do("click Setup/red3", "pause");
        Assert.Empty(app.server.stations);
        app.Do("resume", "click Setup/red2");
        Assert.Equal(new[] { "13", "red2" }, app.server.stations["1"]);
        // Quitting releases the station as well.
        app.player.Quit();
        Assert.Empty(app.server.stations);
    }

    [Fact]
    public void CountersShowHowManyChoseEachStation()
    {
        using App app = new App();
        // Three other users' choices are put on the server first. DriverstationUpdate counts
        // entries per station name, so red1 shows 2, blue3 shows 1 and every unchosen station
        // shows 0.
        app.server.stations["5"] = new[] { "3", "red1" };
        app.server.stations["6"] = new[] { "3", "red1" };
        app.server.stations["7"] = new[] { "3", "blue3" };
        app.ToSetup();
        // The counters are read after one second of waiting, and the test expects them to be
        // updated by then.
        app.Do("wait 1");
        string shown = app.Show();
        Assert.Contains("Setup/red1Text: \"2\"", shown);
        Assert.Contains("Setup/blue3Text: \"1\"", shown);
        Assert.Contains("Setup/red2Text: \"0\"", shown);
    }

    [Fact]
    public void RobotSetupKeepsOneChoiceEach()
    {
        using App app = new App();
        app.ToSetup();
        // Red is clicked after middle and replaces it as the starting position, so middle's button
        // is enabled again. teamNumber, startingPosition and preload hold 254, Red Barge Side and
        // Preloaded.
        app.Do("type Setup/teamNumber 254", "click Setup/middle", "click Setup/red", "click Setup/preloaded");
        string shown = app.Show();
        Assert.Contains("Setup/middle: button\n", shown);
        Assert.Contains("Setup/red: button (disabled)", shown);
        Assert.Contains("Setup/preloaded: button (disabled)", shown);
        RobotSetup robotSetup = app.Script<RobotSetup>();
        Assert.Equal(("254", "Red Barge Side", "Preloaded"), (robotSetup.teamNumber, robotSetup.startingPosition, robotSetup.preload));
    }

    [Fact]
    public void BeginNeedsCompetitionStationAndRobotSetup()
    {
        using App app = new App();
        app.ToSetup();
        // Begin is checked after every single step and stays disabled until the preload choice is
        // made.
        foreach (string step in new[] { "click Setup/reefscape", "click Setup/blue1", "type Setup/teamNumber 254", "click Setup/blue" })
        {
            app.Do(step);
            Assert.Contains("Setup/begin: button (disabled)", app.Show());
        }
        app.Do("click Setup/notPreloaded");
        Assert.Contains("Setup/begin: button\n", app.Show());
        app.Do("click Setup/begin");
        Assert.StartsWith("[Autonomous]", app.Show());
    }

    [Fact]
    public void AutonomousMobilityGatesTheCappedCounters()
    {
        using App app = new App();
        app.ToAutonomous();
        // Thirteen clicks on coral L2 stop at 12, and minus on an empty algae counter stays at 0.
        app.Do(Enumerable.Repeat("click Autonomous/coralPlusL2", 13).ToArray());
        app.Do("click Autonomous/algaeClearedMinusL3");
        Assert.Contains("Autonomous/coralDisplayL2: \"12\"", app.Show());
        Assert.Contains("Autonomous/algaeClearedDisplayL3: \"0\"", app.Show());
        // No mobility sets the counter back to 0 and disables its plus button until yes is chosen.
        app.Do("click Autonomous/noMobility");
        string shown = app.Show();
        Assert.Contains("Autonomous/coralDisplayL2: \"0\"", shown);
        Assert.Contains("Autonomous/coralPlusL2: button (disabled)", shown);
        Assert.Contains("Autonomous/noMobility: button (disabled)", shown);
        app.Do("click Autonomous/yesMobility");
        Assert.Contains("Autonomous/coralPlusL2: button\n", app.Show());
        Assert.Equal("Yes", app.Script<Autonomous>().mobility);
    }

    [Fact]
    public void TeleOperatedCountsWithinCaps()
    {
        using App app = new App();
        app.ToAutonomous();
        // Four clicks on a counter capped at 3 give 3, and minus on a net count of 0 stays at 0.
        app.Do("click Autonomous/next", "click Teleop/yesDefence", "click Teleop/algaeNetMinus");
        app.Do(Enumerable.Repeat("click Teleop/algaeClearedPlusL2", 4).ToArray());
        string shown = app.Show();
        Assert.Contains("Teleop/yesDefence: button (disabled)", shown);
        Assert.Contains("Teleop/algaeClearedDisplayL2: \"3\"", shown);
        Assert.Contains("Teleop/algaeNetDisplay: \"0\"", shown);
        Assert.Equal("Yes", app.Script<TeleOperated>().defence);
    }

    [Fact]
    public void EndgameClimbAndCaps()
    {
        using App app = new App();
        app.ToAutonomous();
        // Park clicked after deep replaces it: deep is enabled again, climb is Parked, and 13
        // clicks on coral L3 stop at 12.
        app.Do("click Autonomous/next", "click Teleop/next", "click Endgame/deep", "click Endgame/park");
        app.Do(Enumerable.Repeat("click Endgame/coralPlusL3", 13).ToArray());
        string shown = app.Show();
        Assert.Contains("Endgame/deep: button\n", shown);
        Assert.Contains("Endgame/park: button (disabled)", shown);
        Assert.Contains("Endgame/coralDisplayL3: \"12\"", shown);
        Assert.Equal("Parked", app.Script<Endgame>().climb);
    }

    [Fact]
    public void NotesAreKept()
    {
        using App app = new App();
        app.ToAdditionalInfo();
        Assert.Equal("fast bot", app.Script<AdditonalInformation>().additionalInfo);
    }

    [Fact]
    public void SendStoresTheRowResetsEveryPartAndOpensMainMenu()
    {
        using App app = new App();
        app.ToAdditionalInfo();
        app.Do("click AdditionalInfo/send", "wait 0.2");
        // The row lands in the table named by Setup's scoutingTable. The server stores every
        // posted field except Competition as the row, and the test expects 34 of them.
        var row = Assert.Single(app.server.tables["2025 Southern Cross"]);
        // The app posts red1 as "Red 1" and the first account's user id as 1. One coralPlusL4
        // click and one algaeNetPlus click give 1 each.
        Assert.Equal(("1", "12", "Red 1", "254", "Preloaded", "Middle"), (row["UserID"], row["Match"], row["Driverstation"], row["TeamNumber"], row["Preload"], row["StartingPos"]));
        Assert.Equal(("Yes", "1", "No", "1", "Deep Climb", "fast bot"), (row["MobilityAuto"], row["CoralScoredL4Auto"], row["Defence"], row["AlgaeNet"], row["Climb"], row["AdditionalInformation"]));
        Assert.Equal(34, row.Count);
        // After send the app is on MainMenu, and the station is released on the server.
        Assert.StartsWith("[MainMenu]", app.Show());
        Assert.Empty(app.server.stations);
        // Reopening Setup shows every part back at its start: no selection, no station, an empty
        // team number, counters at 0, empty climb and notes, and ReefscapeSend's resetMain false.
        app.Do("click MainMenu/scout", "wait 3.2");
        string shown = app.Show();
        Assert.Contains("Setup/selectedText: \"\\n\"", shown);
        Assert.Contains("Setup/red1: button\n", shown);
        Assert.Contains("Setup/teamNumber: input \"\"", shown);
        Assert.Contains("Setup/middle: button\n", shown);
        Assert.Equal((0, 0, "", ""), (app.Script<Autonomous>().coralScoredL4, app.Script<TeleOperated>().algaeNet, app.Script<Endgame>().climb, app.Script<AdditonalInformation>().additionalInfo));
        Assert.False(app.Script<ReefscapeSend>().resetMain);
    }

    [Fact]
    public void InternetCheckWarnsAndDisablesSendWhenTheServerIsDown()
    {
        using App app = new App();
        app.ToAdditionalInfo();
        Assert.Contains("AdditionalInfo/send: button\n", app.Show());
        // With the server stopped, fifteen seconds let the internet check fail, so the warning
        // shows and send is disabled.
        app.server.app.StopAsync().Wait();
        app.Do("wait 15");
        string shown = app.Show();
        Assert.Contains("AdditionalInfo/warning", shown);
        Assert.Contains("AdditionalInfo/send: button (disabled)", shown);
    }
}
