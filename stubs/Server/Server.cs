// Replacement of the app's web server: the PHP pages that the scripts post to on api.teamaccounts.example,
// database.example and scouting-db.example, and httpbin.org/ip, as one small ASP.NET Core program that keeps
// its tables in memory and prints each change. Start: dotnet run --project stubs/Server -- http://127.0.0.1:5080
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

public class Account
{
    public int id;
    public string email, password, teamName, teamNumber;
}

public class Server
{
    public readonly List<Account> accounts = new List<Account>();
    // UserID -> { MatchNumber, Selected }
    public readonly Dictionary<string, string[]> stations = new Dictionary<string, string[]>();
    // Competition -> its rows of form fields
    public readonly Dictionary<string, List<Dictionary<string, string>>> tables = new Dictionary<string, List<Dictionary<string, string>>>();
    public WebApplication app;
    private int nextId = 1;

    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "http://127.0.0.1:5080").app.WaitForShutdown();
    }

    public static Server Start(string url)
    {
        WebApplicationBuilder builder = WebApplication.CreateSlimBuilder();
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        Server server = new Server { app = builder.Build() };
        server.app.Urls.Add(url);
        server.MapPages();
        server.app.Start();
        Console.WriteLine("Listening on " + string.Join(", ", server.app.Urls));
        return server;
    }

    private void MapPages()
    {
        Page("/Account/SignUp.php", form =>
        {
            string[] fields = { form["signUpEmail"], form["signUpPass"], form["signUpTeamName"], form["signUpTeamNumber"] };
            if (Find(fields[0]) != null)
            {
                return "ESU002";
            }
            if (fields.Any(string.IsNullOrEmpty))
            {
                return "ESU001";
            }
            Account account = new Account { id = nextId++, email = fields[0], password = fields[1], teamName = fields[2], teamNumber = fields[3] };
            accounts.Add(account);
            Print("account made", account);
            return "Account created";
        });
        Page("/Account/Login.php", form =>
        {
            Account account = Find(form["loginEmail"]);
            return account == null ? "ELI001" : account.password != form["loginPass"] ? "ELI002" : "Login successful";
        });
        Page("/Account/GetAccountData.php", form =>
        {
            Account account = Find(form["Email"]);
            return account == null || account.password != form["Password"] ? "null"
                : JsonSerializer.Serialize(new { account.id, account.teamName, account.teamNumber });
        }, "application/json");
        Page("/Account/ChangePass.php", form =>
        {
            Account account = Find(form["Email"]);
            if (string.IsNullOrEmpty(form["Email"]) || string.IsNullOrEmpty(form["Password"]))
            {
                return "ECP003";
            }
            if (account == null)
            {
                return "ECP002";
            }
            account.password = form["Password"];
            Print("password changed", account);
            return "Password changed";
        });
        Page("/Account/ChangeTeam.php", form =>
        {
            Account account = Find(form["Email"]);
            if (account == null || (account.teamName == form["TeamName"] && account.teamNumber == form["TeamNumber"]))
            {
                return "ECT001";
            }
            account.teamName = form["TeamName"];
            account.teamNumber = form["TeamNumber"];
            Print("team changed", account);
            return "Team changed";
        });
        foreach (string path in new[] { "/Account/DeleteAccount.php", "/DeleteAccount.php" })
        {
            Page(path, form =>
            {
                Account account = Find(form["Email"]);
                if (account == null)
                {
                    return "No account";
                }
                if (account.password != form["Password"])
                {
                    return null;
                }
                accounts.Remove(account);
                Print("account deleted", account);
                return "Account deleted";
            });
        }
        foreach (string page in new[] { "Send", "Change" })
        {
            Page("/Driverstation/Driverstation" + page + ".php", form =>
            {
                stations[form["UserID"]] = new string[] { form["MatchNumber"], form["Selected"] };
                Console.WriteLine("station " + (page == "Send" ? "chosen" : "changed") + ": user " + form["UserID"] + ", match " + form["MatchNumber"] + ", " + form["Selected"]);
                return "Station " + form["Selected"];
            });
        }
        Page("/Driverstation/DriverstationDelete.php", form =>
        {
            if (stations.Remove(form["UserID"]))
            {
                Console.WriteLine("station released: user " + form["UserID"]);
            }
            return "Station released";
        });
        Page("/Driverstation/DriverstationUpdate.php", form =>
        {
            string[] names = { "red1", "red2", "red3", "blue1", "blue2", "blue3" };
            return JsonSerializer.Serialize(names.ToDictionary(name => name, name => stations.Values.Count(station => station[1] == name).ToString()));
        }, "application/json");
        Page("/Reefscape.php", form =>
        {
            Dictionary<string, string> row = form.Keys.Where(key => key != "Competition").ToDictionary(key => key, key => form[key].ToString());
            if (!tables.ContainsKey(form["Competition"]))
            {
                tables[form["Competition"]] = new List<Dictionary<string, string>>();
            }
            tables[form["Competition"]].Add(row);
            Console.WriteLine("row stored in " + form["Competition"] + ": " + string.Join(", ", row.Select(field => field.Key + "=" + field.Value)));
            return "Row stored";
        });
        app.MapGet("/ip", (HttpContext context) => Results.Json(new { origin = context.Connection.RemoteIpAddress.ToString() }));
    }

    // A page that answers null refuses the request (403 Forbidden)
    private void Page(string path, Func<IFormCollection, string> answer, string contentType = "text/plain")
    {
        app.MapPost(path, async (HttpRequest request) =>
        {
            IFormCollection form = request.HasFormContentType ? await request.ReadFormAsync() : FormCollection.Empty;
            lock (this)
            {
                string text = answer(form);
                return text == null ? Results.StatusCode(403) : Results.Text(text, contentType);
            }
        });
    }

    private Account Find(string email)
    {
        return accounts.FirstOrDefault(account => account.email == email);
    }

    private static void Print(string change, Account account)
    {
        Console.WriteLine(change + ": id " + account.id + ", " + account.email + ", team " + account.teamName + " " + account.teamNumber);
    }
}
