// The scene, as the Unity editor would hold it: the screens, the scripts on their objects, and the references
// between them. Widgets are made from each script's unassigned public fields, as the scene's references would be.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// Builds every object and reference before any script runs, since Player calls Start only on
    /// its first frame; returns Scripts followed by the twelve screens.
    /// </summary>
    public static List<GameObject> Build()
    {
        List<GameObject> screens = new List<GameObject>();
        // The unpacking below takes each screen by its index in this array, so a name added or
        // moved here must be matched there.
        foreach (string name in new[] { "MainMenu", "Welcome", "Login", "SignUp", "Account", "ChangePassword", "ChangeTeam", "Setup", "Autonomous", "Teleop", "Endgame", "AdditionalInfo" })
        {
            GameObject screen = new GameObject(name);
            // Build activates no screen, and Player runs no script on an inactive object, so every
            // screen's scripts wait until something shows their screen.
            screen.SetActive(false);
            screens.Add(screen);
        }
        GameObject mainMenu = screens[0], welcome = screens[1], login = screens[2], signUp = screens[3], account = screens[4], changePassword = screens[5],
            changeTeam = screens[6], setup = screens[7], autonomous = screens[8], teleop = screens[9], endgame = screens[10], additionalInfo = screens[11];

        // Scripts that react to resetMain while their screen is hidden
        GameObject scripts = new GameObject("Scripts");
        scripts.AddComponent<LoggedIn>().canvases = screens;
        scripts.AddComponent<Web>();
        ReefscapeSend reefscapeSend = scripts.AddComponent<ReefscapeSend>();
        Competition competition = scripts.AddComponent<Competition>();
        UsersDriverstationChoice usersDriverstationChoice = scripts.AddComponent<UsersDriverstationChoice>();
        Autonomous auto = scripts.AddComponent<Autonomous>();
        TeleOperated tele = scripts.AddComponent<TeleOperated>();
        Endgame endgameScript = scripts.AddComponent<Endgame>();
        AdditonalInformation additionalInformation = scripts.AddComponent<AdditonalInformation>();

        WelcomeBackground welcomeBackground = welcome.AddComponent<WelcomeBackground>();
        welcomeBackground.background = new GameObject("background", welcome);
        welcomeBackground.background.AddComponent<Animator>();
        // Fill makes the welcome, login and signUp buttons from WelcomeButtons' empty fields, so
        // the loop below must follow it or meet null.
        WelcomeButtons welcomeButtons = Fill(welcome.AddComponent<WelcomeButtons>(), welcome);
        foreach (Button button in new[] { welcomeButtons.welcome, welcomeButtons.login, welcomeButtons.signUp })
        {
            button.gameObject.AddComponent<CanvasGroup>();
        }
        // Player ignores a click on an object that is not active in its hierarchy, so these two
        // take no clicks until shown.
        welcomeButtons.login.gameObject.SetActive(false);
        welcomeButtons.signUp.gameObject.SetActive(false);
        Navigate(welcomeButtons.login, login, screens);
        Navigate(welcomeButtons.signUp, signUp, screens);
        Image image = welcome.AddComponent<Image>();
        image.Images = new List<GameObject>();
        // image1 to image3 go to Images at index i - 1, each with a CanvasGroup whose alpha show
        // prints when it is below 1.
        for (int i = 1; i <= 3; i++)
        {
            image.Images.Add(new GameObject("image" + i, welcome));
            image.Images[i - 1].AddComponent<CanvasGroup>();
        }

        Login loginScript = login.AddComponent<Login>();
        loginScript.current = login;
        loginScript.desired = mainMenu;
        // Fill returns its script, so errorText, made by Fill from the empty field, is hidden in
        // the same statement.
        Fill(loginScript, login).errorText.gameObject.SetActive(false);
        // Widget looks children up by name first, so this reuses the password input Fill made from
        // a GetPassword method, if the script has one.
        ShowPassword(login);
        ForgotPassword forgotPassword = login.AddComponent<ForgotPassword>();
        Widget<Button>(login, "forgotPassword").onClick.AddListener(forgotPassword.Open);
        Navigate(Widget<Button>(login, "back"), welcome, screens);

        SignUp signUpScript = signUp.AddComponent<SignUp>();
        signUpScript.current = signUp;
        signUpScript.desired = mainMenu;
        Fill(signUpScript, signUp).errorText.gameObject.SetActive(false);
        ShowPassword(signUp);
        Navigate(Widget<Button>(signUp, "back"), welcome, screens);

        Fill(mainMenu.AddComponent<Username>(), mainMenu).presets = new List<string> { "Ready to scout?", "Good luck today!", "Watch those robots closely." };
        Fill(mainMenu.AddComponent<Version>(), mainMenu);
        Retriver retriver = mainMenu.AddComponent<Retriver>();
        TransitionCanvas transitionCanvas = mainMenu.AddComponent<TransitionCanvas>();
        // scout gets no Back; TransitionCanvas holds it, its object with an Animator, and both
        // screens instead.
        transitionCanvas.button = Widget<Button>(mainMenu, "scout");
        transitionCanvas.animatedObject = transitionCanvas.button.gameObject;
        transitionCanvas.animatedObject.AddComponent<Animator>();
        transitionCanvas.currentCanvas = mainMenu;
        transitionCanvas.desiredCanvas = setup;
        Navigate(Widget<Button>(mainMenu, "account"), account, screens);

        Fill(account.AddComponent<ViewAccountSettings>(), account);
        Navigate(Widget<Button>(account, "changePassword"), changePassword, screens);
        Navigate(Widget<Button>(account, "changeTeam"), changeTeam, screens);
        // Fill sets only Button and text fields, so the screens DeleteAccount and Logout need are
        // assigned by hand after it.
        DeleteAccount deleteAccount = Fill(account.AddComponent<DeleteAccount>(), account);
        deleteAccount.currentCanvas = account;
        deleteAccount.welcomeCanvas = welcome;
        Logout logout = Fill(account.AddComponent<Logout>(), account);
        logout.currentCanvas = account;
        logout.welcomeCanvas = welcome;
        Navigate(Widget<Button>(account, "back"), mainMenu, screens);

        ChangePassword changePasswordScript = Fill(changePassword.AddComponent<ChangePassword>(), changePassword);
        changePasswordScript.errorText.gameObject.SetActive(false);
        changePasswordScript.currentCanvas = changePassword;
        changePasswordScript.desiredCanvas = account;
        ShowPassword(changePassword);
        Navigate(Widget<Button>(changePassword, "back"), account, screens);

        ChangeTeamDetails changeTeamDetails = Fill(changeTeam.AddComponent<ChangeTeamDetails>(), changeTeam);
        changeTeamDetails.errorText.gameObject.SetActive(false);
        changeTeamDetails.currentCanvas = changeTeam;
        changeTeamDetails.desiredCanvas = account;
        Navigate(Widget<Button>(changeTeam, "back"), account, screens);

        // The one send button of AdditionalInfo; ReefscapeSend's listener comes first, as its Start runs first
        Button send = Widget<Button>(additionalInfo, "send");
        // Fill never touches a list, so the one selectedText is looked up on setup by hand.
        competition.reefscapeSend = reefscapeSend;
        competition.selectedText = new List<TextMeshProUGUI> { Widget<TextMeshProUGUI>(setup, "selectedText") };
        Fill(competition, setup);
        // These buttons exist only once Fill has made them from Competition's empty fields, so
        // this loop must follow it.
        foreach (Button button in new[] { competition.southernCross, competition.duelDownUnder, competition.melbourneRoboticsTournament })
        {
            button.gameObject.AddComponent<Animator>();
        }
        usersDriverstationChoice.reefscape = reefscapeSend;
        usersDriverstationChoice.retriver = retriver;
        // Set before Fill, submit is not null and Fill keeps it, so it stays AdditionalInfo's send
        // button instead of a new submit on setup; RobotSetup below relies on the same order.
        usersDriverstationChoice.submit = send;
        Fill(usersDriverstationChoice, setup);
        RobotSetup robotSetup = setup.AddComponent<RobotSetup>();
        robotSetup.submit = send;
        Fill(robotSetup, setup);
        SendSetup sendSetup = setup.AddComponent<SendSetup>();
        sendSetup.usersDriverstation = usersDriverstationChoice;
        sendSetup.comp = competition;
        sendSetup.robotSetup = robotSetup;
        sendSetup.autonomous = auto;
        Fill(sendSetup, setup);
        Driverstation driverstation = setup.AddComponent<Driverstation>();
        Fill(setup.AddComponent<UpdateCounters>(), setup).driverstation = driverstation;
        // begin is read after Fill(sendSetup, setup), which made it if the field was empty.
        Navigate(sendSetup.begin, autonomous, screens);
        Navigate(Widget<Button>(setup, "back"), mainMenu, screens);

        auto.reefscape = reefscapeSend;
        // These scripts live on Scripts, which Build leaves active, while Fill puts their widgets
        // on their own screens, so the widgets hide with a screen and the scripts keep running.
        Fill(auto, autonomous);
        Navigate(Widget<Button>(autonomous, "next"), teleop, screens);
        tele.reefscape = reefscapeSend;
        Fill(tele, teleop);
        Navigate(Widget<Button>(teleop, "next"), endgame, screens);
        endgameScript.reefscape = reefscapeSend;
        Fill(endgameScript, endgame);
        Navigate(Widget<Button>(endgame, "next"), additionalInfo, screens);

        additionalInformation.reefscape = reefscapeSend;
        Fill(additionalInformation, additionalInfo);
        InternetCheck internetCheck = additionalInfo.AddComponent<InternetCheck>();
        internetCheck.warning = new GameObject("warning", additionalInfo);
        internetCheck.warning.SetActive(false);
        internetCheck.submit = send;
        // ReefscapeSend gets the shared send button and the scripts of every scouting screen, all
        // set before Player's first frame calls its Start.
        reefscapeSend.send = send;
        reefscapeSend.retriver = retriver;
        reefscapeSend.sendSetup = sendSetup;
        reefscapeSend.usersDriverstationChoice = usersDriverstationChoice;
        reefscapeSend.robotSetup = robotSetup;
        reefscapeSend.auto = auto;
        reefscapeSend.tele = tele;
        reefscapeSend.endgame = endgameScript;
        reefscapeSend.additionalInformation = additionalInformation;
        reefscapeSend.additionalInfo = additionalInfo;
        reefscapeSend.mainMenu = mainMenu;

        // Scripts comes first in the list Player walks, so each frame its components get Start and
        // Update before any screen's, in the order added above.
        return new[] { scripts }.Concat(screens).ToList();
    }

    // Each Get… method that takes a string is fed by an input field named after it (GetEmail: email), which is also
    // the script's input field; each unassigned button or text gets an object named after its field.
    private static T Fill<T>(T script, GameObject screen) where T : MonoBehaviour
    {
        // GetMethods lists public methods, inherited ones too; each passing this filter must fit
        // UnityAction<string>, returning void and taking a string, or CreateDelegate throws out of
        // Build.
        foreach (MethodInfo method in typeof(T).GetMethods().Where(method => method.Name.StartsWith("Get") && method.GetParameters().Length == 1))
        {
            // Drops Get and lowers the next letter: GetTeamNumber gives teamNumber.
            TMP_InputField input = Widget<TMP_InputField>(screen, char.ToLower(method.Name[3]) + method.Name.Substring(4));
            // Bound to this script, so Player's type command, which invokes onEndEdit, calls the
            // method with the typed text.
            input.onEndEdit.AddListener((UnityAction<string>)method.CreateDelegate(typeof(UnityAction<string>), script));
            typeof(T).GetFields().FirstOrDefault(field => field.FieldType == typeof(TMP_InputField))?.SetValue(script, input);
        }
        // Null is tested as each field is reached, so fields assigned before Fill keep their
        // values.
        foreach (FieldInfo field in typeof(T).GetFields().Where(field => field.GetValue(script) == null))
        {
            if (field.FieldType == typeof(Button))
            {
                // The child takes the field's name, so a later Widget<Button>(screen, "back") for
                // a field named back returns this same button.
                field.SetValue(script, Widget<Button>(screen, field.Name));
            }
            else if (field.FieldType == typeof(TextMeshProUGUI))
            {
                field.SetValue(script, Widget<TextMeshProUGUI>(screen, field.Name));
            }
        }
        return script;
    }

    private static T Widget<T>(GameObject screen, string name) where T : Component, new()
    {
        // Only direct children are searched and the first match wins; asking for one name with two
        // types gives one object carrying both components.
        GameObject widget = screen.children.FirstOrDefault(child => child.name == name) ?? new GameObject(name, screen);
        return widget.GetComponent<T>() ?? widget.AddComponent<T>();
    }

    private static void Navigate(Button button, GameObject target, List<GameObject> screens)
    {
        Back back = button.gameObject.AddComponent<Back>();
        back.canvasList = screens;
        // Parallel to screens, true only at the target: Navigate to login gives true at index 2
        // and false at the other eleven.
        back.canvasBoolList = screens.Select(screen => screen == target).ToList();
        button.onClick.AddListener(back.Change);
    }

    private static void ShowPassword(GameObject screen)
    {
        ViewPassword viewPassword = screen.AddComponent<ViewPassword>();
        viewPassword.passwordField = Widget<TMP_InputField>(screen, "password");
        // With Password set, Player's show prints one * per character of the text.
        viewPassword.passwordField.contentType = TMP_InputField.ContentType.Password;
        // The toggle starts off and fires onValueChanged only on a change, so each toggle command
        // calls Password with the flipped state.
        Widget<Toggle>(screen, "showPassword").onValueChanged.AddListener(viewPassword.Password);
    }
}
