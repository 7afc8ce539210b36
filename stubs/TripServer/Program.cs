// Stand-in for the two outside services that SyraLia calls, SYRONOR and MHKY; not the real services.
// It serves only the endpoints that src/Bussiness calls, on 127.0.0.1 (port from the first argument,
// default 5080), and answers from the clients and trips in trips.json.
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

// Loads the apps, users and travellers from trips.json once at start and answers every request
// from that data, keeping only the issued client uids and tokens in memory for the life of the
// process. MHKY calls must come in order: the clientuid GET first, then a login whose password
// signs that uid joined to the username, then the grouped calls carrying the returned token in
// X-AuthorizationToken. Each Departure is today plus the trip's days at its time, so the same file
// gives future and past trips on any run.
var port = args.Length > 0 ? int.Parse(args[0]) : 5080;
var data = JsonSerializer.Deserialize<TripData>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "trips.json")),
    new JsonSerializerOptions { ReadCommentHandling = JsonCommentHandling.Skip });
var clientUids = new ConcurrentDictionary<string, bool>();
var tokens = new ConcurrentDictionary<string, bool>();

var builder = WebApplication.CreateBuilder();
builder.WebHost.UseUrls($"http://127.0.0.1:{port}");
builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping);
var app = builder.Build();
// A POST whose Content-Type is not one JSON media type is refused, as a JSON service does.
app.Use((ctx, next) => HttpMethods.IsPost(ctx.Request.Method) && !ctx.Request.HasJsonContentType() ? Results.StatusCode(415).ExecuteAsync(ctx) : next(ctx));

async Task<JsonObject> Body(HttpRequest r) => (await JsonNode.ParseAsync(r.Body))?.AsObject() ?? new JsonObject();
string Str(JsonObject b, string key) => b[key]?.ToString();
Traveller Find(JsonObject b) => data.travellers.FirstOrDefault(t => t.certNo == Str(b, "certNo") && t.certType == Str(b, "certType"));
IEnumerable<Trip> Trips(JsonObject b, string leaveType) => (Find(b)?.trips ?? []).Where(t => t.leaveType == leaveType).OrderBy(t => t.Departure);
Trip Next(JsonObject b, string leaveType) => Trips(b, leaveType).FirstOrDefault(t => t.Departure >= DateTime.Now);
IResult Flag(JsonObject b, string leaveType, string number, string date) =>
    Results.Json(new { flag = Trips(b, leaveType).Any(t => t.number == number && t.Departure.ToString("yyyyMMdd") == date) ? "Y" : "N" });
IResult Unauthorized(string message) =>
    Results.Json(new { status = 401, statusText = "Unauthorized", code = 40100, message }, statusCode: 401);

// SYRONOR: the traveller's flights, judged as the type codes that Proc_SYRONOR reads.
IResult Future(JsonObject b)
{
    var now = DateTime.Now;
    var flights = Trips(b, "flt").ToList();
    var near = flights.Where(t => t.Departure >= now && t.Departure <= now.AddDays(30)).ToList();
    var first = near.FirstOrDefault(t => t.depPort is "SYX" or "HAK");
    int type = flights.Count == 0 ? 2
        : near.Count == 0 ? (flights.All(t => t.Departure < now) ? 3 : flights.All(t => t.Departure > now) ? 4 : 6)
        : first == null ? 5 : 0;
    return Results.Json(new { errCode = 0, type, flightNo = first?.number, flightDate = first?.Departure.ToString("yyyy-MM-dd"),
        deptAirportCode = first?.depPort, destAirportCode = first?.arrPort, deptTime = first?.Departure.ToString("HH:mm") });
}

const string syronorPath = "/gateway/api/web/activity/umewebserver/zcfgetfuture";
app.MapPost(syronorPath, async (HttpRequest r) =>
{
    var b = await Body(r);
    var secret = data.syronorApps.FirstOrDefault(a => a.appid == Str(b, "appid"))?.appsecret;
    var linked = string.Join("&", b.Select(p => p.Key).Where(k => k != "sign" && !string.IsNullOrEmpty(Str(b, k)))
        .Order(StringComparer.Ordinal).Select(k => k + "=" + Str(b, k)));
    var sign = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(linked + "appsecret=" + secret)));
    if (secret == null || sign != Str(b, "sign"))
        return Results.Json(new { errCode = 1001, errMsg = "签名校验失败" });
    return Future(b);
});
app.MapGet(syronorPath, (string certNo, string certType) => Future(new JsonObject { ["certNo"] = certNo, ["certType"] = certType }));

// MHKY: login, then the four calls that need its token.
app.MapGet("/api/verification/clientuid", () =>
{
    var clientUid = Guid.NewGuid().ToString("N");
    clientUids[clientUid] = true;
    return Results.Json(new { clientUid });
});
app.MapPost("/api/auth/login", async (HttpRequest r) =>
{
    var b = await Body(r);
    var user = data.mhkyUsers.FirstOrDefault(u => u.username == Str(b, "username"));
    if (user == null || !clientUids.ContainsKey(Str(b, "clientUid") ?? "") || !user.Verify(Str(b, "clientUid") + "." + user.username, Str(b, "password")))
        return Unauthorized("用户名或密码错误");
    var token = Guid.NewGuid().ToString("N");
    tokens[token] = true;
    return Results.Json(new { authorizationTokenValue = token });
});

var secured = app.MapGroup("").AddEndpointFilter(async (ctx, next) =>
    tokens.ContainsKey(ctx.HttpContext.Request.Headers["X-AuthorizationToken"].ToString()) ? await next(ctx) : Unauthorized("令牌无效"));
secured.MapPost("/diapp-digitaldf-tv-ms-ext/api/ftv/psrOfflineVerify", async (HttpRequest r) =>
{
    var b = await Body(r);
    var kind = Str(b, "leaveType");
    var t = Next(b, kind);
    if (t == null) return Results.Json(new { });
    var (pas, date) = (Find(b), t.Departure.ToString("yyyyMMdd"));
    object leg = kind switch
    {
        "flt" => new { fltNumber = t.number, fltDate = date, t.depPort, t.arrPort, pas.pasName, pas.certNo },
        "train" => new { trainNumber = t.number, trainDate = date, trainCabin = t.cabin, t.depPort, t.arrPort, pas.pasName, pas.certNo },
        _ => new { ferryNumber = t.number, ferryDate = date, ferryCabin = t.cabin, t.depPort, t.arrPort, pas.pasName, pas.certNo, t.lpNo },
    };
    return Results.Json(new Dictionary<string, object> { ["leaveType"] = kind, [kind] = leg });
});
secured.MapPost("/diapp-digitaldf-tv-ms-ext/api/ftv/psrOnlineVerify", async (HttpRequest r) =>
{
    var b = await Body(r);
    return Flag(b, Str(b, "leaveType"), Str(b, "leaveNumber"), Str(b, "leaveDate"));
});
secured.MapPost("/odats-psr/api/leavehn/fltOfflineQuery", async (HttpRequest r) =>
{
    var t = Next(await Body(r), "flt");
    return t == null ? Results.Json(new { }) : Results.Json(new { deptDate = t.Departure.ToString("yyyy-MM-dd"),
        depTime = t.Departure.ToString("HH:mm:ss"), flightNo = t.number, depAirport = t.depPort, arrAirport = t.arrPort });
});
secured.MapPost("/odats-psr/api/leavehn/fltOnlineVerify", async (HttpRequest r) =>
{
    var b = await Body(r);
    return Flag(b, "flt", Str(b, "flightNo"), Str(b, "deptDate"));
});

app.Run();

record TripData(SyronorApp[] syronorApps, MhkyUser[] mhkyUsers, Traveller[] travellers);
record SyronorApp(string appid, string appsecret);
record Traveller(string certNo, string certType, string pasName, Trip[] trips);
record Trip(string leaveType, string number, int days, string time, string cabin, string depPort, string arrPort, string lpNo)
{
    public DateTime Departure => DateTime.Today.AddDays(days) + TimeSpan.Parse(time);
}
record MhkyUser(string username, string publicKey)
{
    // password must be the Base64 SHA256withRSA (PKCS#1 v1.5) signature of content under this user's public key.
    public bool Verify(string content, string password)
    {
        using var rsa = RSA.Create();
        rsa.ImportSubjectPublicKeyInfo(Convert.FromBase64String(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, publicKey))), out _);
        try { return rsa.VerifyData(Encoding.UTF8.GetBytes(content), Convert.FromBase64String(password ?? ""), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1); }
        catch (FormatException) { return false; }
    }
}
