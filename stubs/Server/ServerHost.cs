// Stand-in for the operator's back end: a minimal API answering the app under /api/ (endpoints.md §5),
// its card payment page, and the images it hands out.
using System.Globalization;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http.Features;

namespace Server;

public static class ServerHost
{
    /// <summary>
    /// Starts a server on <paramref name="url"/> (port 0 picks a free one) with fresh state from
    /// seed.json. Its state is app.Services.GetRequiredService&lt;State&gt;().
    /// </summary>
    public static async Task<WebApplication> StartAsync(string url = "http://127.0.0.1:0")
    {
        // No config file watchers: tests start many servers in one process.
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = ["--hostBuilder:reloadConfigOnChange=false"] });
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        builder.WebHost.UseUrls(url).ConfigureKestrel(k => k.Limits.MaxRequestBodySize = null);
        builder.Services.Configure<FormOptions>(o => { o.ValueLengthLimit = int.MaxValue; o.MultipartBodyLengthLimit = long.MaxValue; });
        var state = State.Load();
        builder.Services.AddSingleton(state);
        var app = builder.Build();

        // One request at a time: the state is plain collections.
        var gate = new SemaphoreSlim(1);
        app.Use(async (c, next) => { await gate.WaitAsync(); try { await next(); } finally { gate.Release(); } });

        AccountApi.Map(app, state);
        ShopApi.Map(app, state);
        ResellerApi.Map(app, state);
        KycApi.Map(app, state);
        LoyaltyApi.Map(app, state);
        ContentApi.Map(app, state);
        await app.StartAsync();
        return app;
    }

    /// <summary>The bound address, e.g. http://127.0.0.1:41234/ .</summary>
    public static string BaseAddress(this WebApplication app) => app.Urls.First().TrimEnd('/') + "/";

    /// <summary>What VELVERO_API is set to: the bound address + "api/".</summary>
    public static string ApiAddress(this WebApplication app) => app.BaseAddress() + "api/";
}

/// <summary>Reply and request helpers shared by the endpoint files.</summary>
static class Http
{
    // No escapes beyond the necessary ones: several client calls strip every backslash before parsing.
    static readonly JsonSerializerOptions Out = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public static IResult Json(object o, int status = 200) => Results.Json(o, Out, "application/json; charset=utf-8", status);
    /// <summary>The body "null", which callers read as unknown subscriber / wrong code.</summary>
    public static IResult Null(int status = 200) => Results.Text("null", "application/json; charset=utf-8", null, status);
    public static IResult Text(string s, int status = 200) => Results.Text(s, "text/plain; charset=utf-8", null, status);
    /// <summary>A stored content list, its relative image paths ("img/…") made absolute on this server.</summary>
    public static IResult Stored(HttpContext c, JsonNode n) =>
        Results.Text(n.ToJsonString(Out).Replace("\"img/", "\"" + c.Base() + "img/"), "application/json; charset=utf-8");

    /// <summary>Makes a handler that returns Task&lt;IResult&gt; bind as one whose result is written, not as a RequestDelegate.</summary>
    public static Delegate Handler(Func<HttpContext, Task<IResult>> f) => f;

    public static async Task<IFormCollection> Form(this HttpContext c) =>
        c.Request.HasFormContentType ? await c.Request.ReadFormAsync() : FormCollection.Empty;
    public static string Header(this HttpContext c, string name) => c.Request.Headers[name].ToString();
    public static string Base(this HttpContext c) => $"{c.Request.Scheme}://{c.Request.Host}/";
    public static string Abs(this HttpContext c, string path) => string.IsNullOrEmpty(path) || path.StartsWith("http") ? path : c.Base() + path;

    /// <summary>Amounts come formatted in the phone's culture, so a decimal comma is accepted.</summary>
    public static decimal Amount(string s) =>
        decimal.TryParse(s?.Trim().Replace(',', '.'), NumberStyles.Number, Inv, out var d) ? d : 0;
    public static string Money(decimal d) => "P" + d.ToString("0.00", Inv);
    public static string Num(decimal d, string format = "0.00") => d.ToString(format, Inv);
    public static string Iso(DateTime d) => d.ToString("yyyy-MM-ddTHH:mm:ss", Inv);
    public static string Day(DateTime d) => d.ToString("dd MMM yyyy", Inv);
    /// <summary>A form date (dd-MM-yyyy) as ISO, or null.</summary>
    public static string IsoDate(string s) =>
        DateTime.TryParseExact(s, new[] { "dd-MM-yyyy", "yyyy-MM-dd", "dd/MM/yyyy" }, Inv, DateTimeStyles.None, out var d) ? Iso(d) : null;
}
