// Stand-in for the back end's login, OTP, session, profile, balance and history endpoints (endpoints.md §5.1–5.3).
namespace Server;

static class AccountApi
{
    static readonly object NoSession = new { error = "Session expired" };

    public static void Map(WebApplication app, State s)
    {
        var api = app.MapGroup("/api/subscribers");

        object SessionData(HttpContext c, Session x, Subscriber sub) => new
        {
            id = x.Id, subscriberId = sub.Number, fullnames = sub.Name, active = true, mfsEnabled = sub.MfsEnabled,
            imageUrl = c.Abs(sub.ImageUrl), isPrepaid = sub.Prepaid, creationDate = Http.Iso(x.Created), lastActive = Http.Iso(x.LastActive)
        };

        api.MapPost("signup", async (HttpContext c) =>
        {
            var f = await c.Form();
            var sub = s.Find(f["subscriberNumber"]);
            if (sub == null) return Http.Null();
            var kind = f["verificationType"].ToString() is "SIM" or "ACCOUNT" ? f["verificationType"].ToString() : "SMS";
            var id = s.NewOtp(sub, "login", kind);
            var message = kind == "SIM" ? "Enter the last 6 digits of your SIM card number" : kind == "ACCOUNT" ? "Enter your account number" : "OTP sent";
            return Http.Json(new { otpId = id, message, secretToken = Guid.NewGuid().ToString("N")[..8], verificationType = kind });
        });

        api.MapPost("verifyOTP", async (HttpContext c) =>
        {
            var f = await c.Form();
            var o = s.Check(f["otpId"], f["answer"], "login");
            if (o == null) return Http.Null();
            var sub = s.Find(o.Number);
            return Http.Json(SessionData(c, s.Login(sub), sub));
        });

        api.MapPost("subscriberLogin", async (HttpContext c) =>
        {
            var f = await c.Form();
            var sub = s.Find(f["subscriberNumber"]);
            if (sub == null || sub.Password != f["password"]) return Http.Null();
            return Http.Json(SessionData(c, s.Login(sub), sub));
        });

        // Login and KYC codes are resent alike; SIM and ACCOUNT challenges have nothing to send.
        async Task<IResult> Resend(HttpContext c)
        {
            var f = await c.Form();
            var ok = int.TryParse(f["challengeId"], out var id) && s.Otps.TryGetValue(id, out var o) && !o.Used && o.Kind == "SMS";
            if (ok) s.Otps[id].Code = State.Send(s.Otps[id].Number);
            return Http.Json(new { resent = ok });
        }
        api.MapPost("resendOTP", Http.Handler(Resend));
        api.MapPost("resendKycOTP", Http.Handler(Resend));

        api.MapGet("checkSession", (HttpContext c) => Http.Json(s.SessionOf(c) != null));

        api.MapPost("linkAccount", async (HttpContext c) =>
        {
            var none = new { PhoneNumber = (string)null, SessionId = (string)null };
            var me = s.Me(c);
            if (me == null) return Http.Json(none, 401);
            var f = await c.Form();
            if (!s.Sessions.TryGetValue(f["SessionId"].ToString(), out var x) || x.Number != State.Msisdn(f["PhoneNumber"])) return Http.Json(none);
            if (x.Number != me.Number && !me.Linked.Contains(x.Number)) me.Linked.Add(x.Number);
            return Http.Json(new { PhoneNumber = x.Number, SessionId = x.Id, creationDate = Http.Iso(x.Created), lastActive = Http.Iso(x.LastActive),
                IsDefault = "Selected.png", IsPrepaid = s.Find(x.Number).Prepaid });
        });

        api.MapPost("checkZeroRating", (HttpContext c) =>
        {
            var me = s.Me(c);
            return me == null ? Http.Json("", 401) : Http.Json(me.Prepaid ? "prepaid" : "postpaid");
        });

        static bool Mobile(string n) => n?.Length > 3 && n[3] == '7';
        api.MapPost("checkifDevice", (HttpContext c) =>
        {
            var me = s.Me(c);
            if (me == null) return Http.Json("false", 401);
            return Http.Json(Mobile(s.Subject(c.Header("initiatorId"), me.Number)) ? "true" : "false");
        });
        api.MapGet("checkIfCellphone", (HttpContext c) =>
        {
            var me = s.Me(c);
            return me == null ? Http.Text("false", 401) : Http.Text(Mobile(me.Number) ? "true" : "false");
        });

        api.MapGet("getAccountDetails", (HttpContext c) =>
        {
            var me = s.Me(c);
            if (me == null) return Http.Json(NoSession, 401);
            return Http.Json(new
            {
                fullnames = me.Name, mobileNumber = me.Number, fixedNumber = me.FixedNumber, language = me.Language, simNumber = me.SimSerial,
                puk1 = me.Puk1, puk2 = me.Puk2, pin1 = me.Pin1, pin2 = me.Pin2, simStatus = me.SimStatus, broadbandNumber = me.BroadbandNumber,
                roamingStatus = me.Roaming
            });
        });

        api.MapGet("changeRoamingStatus", (HttpContext c) =>
        {
            var me = s.Me(c);
            if (me == null) return Http.Json(false, 401);
            me.Roaming = !me.Roaming;
            return Http.Json(me.Roaming);
        });

        api.MapGet("greet", (HttpContext c) =>
        {
            var me = s.Me(c);
            if (me == null) return Http.Json(NoSession, 401);
            var h = DateTime.Now.Hour;
            return Http.Json(new { nickname = me.Nickname, dayState = h < 12 ? "Good morning" : h < 17 ? "Good afternoon" : "Good evening" });
        });

        // The reply must carry the current session id: the app replaces its session with it.
        api.MapPost("uploadPicture", async (HttpContext c) =>
        {
            var x = s.SessionOf(c);
            if (x == null) return Http.Null(401);
            var me = s.Find(x.Number);
            var url = s.Store($"profile/{me.Number}-{s.Next()}.jpg", (await c.Form())["ImageData"]);
            if (url == null) return Http.Null();
            me.ImageUrl = url;
            return Http.Json(SessionData(c, x, me));
        });

        api.MapGet("getBalances", (HttpContext c) =>
        {
            var me = s.Me(c);
            if (me == null) return Http.Json(NoSession, 401);
            return Http.Json(me.Balances.Select((b, i) => new
            {
                balanceId = i + 1, name = b.Name, totalBalance = b.Total, friendlyDisplay = Friendly(b),
                isCore = b.Name == "Core Balance", paymentMode = me.Prepaid ? 0 : 1
            }));
        });

        api.MapGet("getHistory", (HttpContext c) =>
        {
            var me = s.Me(c);
            if (me == null) return Http.Json(NoSession, 401);
            return Http.Json(me.History.Select(t => new { txnType = t.Type, amount = Http.Num(t.Amount), friendlyDate = Http.Day(t.Date), txnDate = Http.Iso(t.Date) }));
        });
    }

    /// <summary>Core Balance in Pula, Data in MB, ON-NET free seconds in minutes, others as counts.</summary>
    static string Friendly(Balance b) => b.Name switch
    {
        "Core Balance" => Http.Money(b.Total),
        "Data" => b.Total >= 1024 ? Http.Num(b.Total / 1024, "0.0") + " GB" : Http.Num(b.Total, "0") + " MB",
        "ON-NET Free Seconds" => Http.Num(b.Total / 60, "0") + " min",
        _ => Http.Num(b.Total, "0") + " " + b.Name
    };
}
