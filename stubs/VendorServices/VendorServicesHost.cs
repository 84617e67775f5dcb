// Stand-in for the vendor's own web services that Nominal calls, a small server on 127.0.0.1 answering
// each in the form Nominal parses, from the request and what it holds in memory:
//   POST /Support/AnonymousUsage            - the usage report sent on exit: keeps the uploaded bytes;
//   GET  /jdownloads/Files/versioninfo.php  - the update check: "#versionstart#V#versionend#NOTES" with the
//                                             version and notes it was started with (--version, --notes);
//   GET  /jdownloads/patches/versioninfo-patch.php - the address of the installer or patch it was started
//                                             with (--file), served at /jdownloads/Files/<its name>;
//   GET  /store/registerTrial.php           - the trial registration: keeps the details sent;
//   GET  /store/validatePayment.php         - the licence payment check: always refuses, whatever it is
//                                             sent (a licence server stand-in never says paid);
//   /api/...                                - Nominal online: sign-up (registeration/), the user's files
//                                             (files/), a new online copy (generate/), table uploads
//                                             (<table>/) and synchronisation (synchronise/), for the user
//                                             named by the Basic authorisation, on the company file named by
//                                             "cdf" or the X-Company-File header.
// Changes made online come from the phone application, which has no stand-in, so synchronisation applies
// the changes sent to the held rows and answers that nothing changed online.
namespace VendorServices
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Linq;
  using System.Text;
  using System.Text.Json.Nodes;
  using System.Threading.Tasks;
  using Microsoft.AspNetCore.Builder;
  using Microsoft.AspNetCore.Hosting;
  using Microsoft.AspNetCore.Http;
  using Microsoft.Extensions.Configuration;
  using Microsoft.Extensions.Logging;

  public static class VendorServicesHost
  {
    public const string DefaultUrl = "http://127.0.0.1:8089";

    /// <summary>
    /// Builds the server; "--urls" picks the address (default DefaultUrl; port 0 takes a free port).
    /// </summary>
    public static WebApplication Build(string[] args)
    {
      WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
      if (string.IsNullOrEmpty(builder.Configuration["urls"]))
        builder.WebHost.UseUrls(DefaultUrl);
      builder.Logging.SetMinimumLevel(LogLevel.Warning);
      WebApplication app = builder.Build();
      VendorEndpoints v = new VendorEndpoints(app.Configuration["version"], app.Configuration["notes"], app.Configuration["file"]);
      app.MapPost("/Support/AnonymousUsage", v.UsageAsync);
      app.MapGet("/jdownloads/Files/versioninfo.php", v.VersionInfo);
      app.MapGet("/jdownloads/patches/versioninfo-patch.php", v.UpdateAddress);
      app.MapGet("/jdownloads/Files/{name}", v.Download);
      app.MapGet("/store/registerTrial.php", v.RegisterTrial);
      app.MapGet("/store/validatePayment.php", v.ValidatePayment);
      app.Map("/api/{resource}/", v.OnlineAsync);
      return app;
    }
  }

  public class VendorEndpoints
  {
    private readonly string version;
    private readonly string notes;
    private readonly string file;
    private readonly object sync = new object();
    private readonly List<byte[]> usageReports = new List<byte[]>();
    private readonly List<Dictionary<string, string>> trials = new List<Dictionary<string, string>>();
    private readonly Dictionary<string, string> passwords = new Dictionary<string, string>();
    // user -> company file name -> table -> rows
    private readonly Dictionary<string, Dictionary<string, Dictionary<string, List<JsonObject>>>> files =
      new Dictionary<string, Dictionary<string, Dictionary<string, List<JsonObject>>>>();
    // synchronised record type -> the table its rows are held in and their key column
    private static readonly Dictionary<string, (string Table, string Key)> SyncTables = new Dictionary<string, (string, string)>
    {
      { "card", ("cards", "CA_ID") }, { "register", ("register", "RG_ID") },
      { "invoice", ("invoices", "SA_INVOICEID") }, { "purchase", ("purchases", "PO_ID") }
    };

    public VendorEndpoints(string version, string notes, string file)
    {
      this.version = version;
      this.notes = notes ?? "";
      this.file = file;
    }

    public async Task<string> UsageAsync(HttpRequest request)
    {
      MemoryStream body = new MemoryStream();
      await request.Body.CopyToAsync(body);
      lock (sync)
      {
        usageReports.Add(body.ToArray());
        Console.WriteLine("usage report of " + body.Length + " bytes (" + usageReports.Count + " kept)");
        return "OK";
      }
    }

    public string VersionInfo()
    {
      if (string.IsNullOrEmpty(this.version))
        return "Error: no release is published (start with --version)";
      return "#versionstart#" + this.version + "#versionend#" + notes;
    }

    public string UpdateAddress(HttpRequest request)
    {
      if (string.IsNullOrEmpty(file))
        return "Error: no installer or patch is published (start with --file)";
      return request.Scheme + "://" + request.Host + "/jdownloads/Files/" + Uri.EscapeDataString(Path.GetFileName(file));
    }

    public IResult Download(string name)
    {
      if (string.IsNullOrEmpty(file) || name != Path.GetFileName(file))
        return Results.NotFound();
      return Results.File(Path.GetFullPath(file), "application/octet-stream", name);
    }

    public string RegisterTrial(HttpRequest request)
    {
      Dictionary<string, string> details = request.Query.ToDictionary(q => q.Key, q => q.Value.ToString());
      lock (sync)
      {
        trials.Add(details);
        Console.WriteLine("trial registration " + trials.Count + ": " + string.Join(", ", details.Select(d => d.Key + "=" + d.Value)));
        return "OK";
      }
    }

    public string ValidatePayment(string buyerEmail, string postCode)
    {
      return "VERIFICATION ERROR: no payment was found for " + buyerEmail + " with postcode " + postCode;
    }

    public async Task<string> OnlineAsync(HttpRequest request, string resource)
    {
      JsonNode body = null;
      if (HttpMethods.IsPost(request.Method))
        body = JsonNode.Parse(await new StreamReader(request.Body, Encoding.UTF8).ReadToEndAsync());
      lock (sync)
      {
        if (resource == "registeration")
          return SignUp(request.Query["login"], request.Query["password"]);

        string[] basic = Encoding.UTF8.GetString(Convert.FromBase64String(
          request.Headers.Authorization.ToString().Replace("Basic ", ""))).Split(':', 2);
        if (basic.Length < 2 || !passwords.TryGetValue(basic[0], out string password) || password != basic[1])
          return "Wrong credentials";
        Dictionary<string, Dictionary<string, List<JsonObject>>> userFiles = files[basic[0]];
        string cdf = request.Query["cdf"].ToString();
        if (cdf.Length == 0) cdf = request.Headers["X-Company-File"].ToString();

        switch (resource)
        {
          case "files":
            if (userFiles.Count == 0)
              return new JsonArray(false, "No company file of " + basic[0] + " is online yet").ToJsonString();
            return new JsonArray(userFiles.Select(f => (JsonNode)new JsonArray(f.Key, f.Value.Sum(t => t.Value.Count))).ToArray()).ToJsonString();
          case "generate":
            if (userFiles.ContainsKey(cdf))
              return new JsonArray(false, cdf + " is already online").ToJsonString();
            userFiles[cdf] = new Dictionary<string, List<JsonObject>>();
            return new JsonArray(true).ToJsonString();
          case "synchronise":
            return Synchronise(FileOf(userFiles, cdf), (JsonArray)body);
          default:
            List<JsonObject> rows = ((JsonArray)body).Select(r => (JsonObject)r.DeepClone()).ToList();
            FileOf(userFiles, cdf)[resource] = rows;
            return new JsonObject { ["table"] = resource, ["rows"] = rows.Count }.ToJsonString();
        }
      }
    }

    private string SignUp(string login, string password)
    {
      if (string.IsNullOrEmpty(login) || string.IsNullOrEmpty(password))
        return "Sign-up refused, login and password required: true";
      if (passwords.ContainsKey(login))
        return "Sign-up refused, the username " + login + " is taken: true";
      passwords[login] = password;
      files[login] = new Dictionary<string, Dictionary<string, List<JsonObject>>>();
      return new JsonObject { ["result"] = "success", ["login"] = login }.ToJsonString();
    }

    private static Dictionary<string, List<JsonObject>> FileOf(Dictionary<string, Dictionary<string, List<JsonObject>>> userFiles, string cdf)
    {
      if (!userFiles.TryGetValue(cdf, out Dictionary<string, List<JsonObject>> tables))
        userFiles[cdf] = tables = new Dictionary<string, List<JsonObject>>();
      return tables;
    }

    /// <summary>
    /// Applies the desktop's changes (created, updated or deleted records) to the rows held, then answers
    /// the changes made online since, of which there are none.
    /// </summary>
    private static string Synchronise(Dictionary<string, List<JsonObject>> tables, JsonArray changes)
    {
      foreach (JsonObject change in changes.Cast<JsonObject>())
      {
        if (!SyncTables.TryGetValue((string)change["SY_RECORDTYPE"], out (string Table, string Key) target))
          continue;
        int id = (int)change["SY_RECORDID"];
        if (!tables.TryGetValue(target.Table, out List<JsonObject> rows))
          tables[target.Table] = rows = new List<JsonObject>();
        rows.RemoveAll(r => r[target.Key] != null && (int)r[target.Key] == id);
        if ((string)change["SY_ACTION"] != "delete" && change["SY_RECORDDATA"] is JsonObject data)
        {
          JsonObject row = (JsonObject)data.DeepClone();
          row[target.Key] = id;
          rows.Add(row);
        }
      }
      return new JsonArray().ToJsonString();
    }
  }
}
