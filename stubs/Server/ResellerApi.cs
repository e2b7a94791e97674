// Stand-in for the back end's electricity reseller and reseller notification endpoints (endpoints.md §5.7–5.8).
// The app strips every backslash from most of these replies, so no text here may need escaping.
using System.Text.Json;

namespace Server;

static class ResellerApi
{
#pragma warning disable CS0649 // filled from the request's JSON
    class Application { public string FirstName, LastName, IdDocumentNumber, EmailAddress; }
    class Resale { public decimal Amount; public string MeterNumber, CustomerMobileNumber, Username, Password; }
#pragma warning restore CS0649

    static async Task<T> Body<T>(HttpContext c) where T : class
    {
        try { return await JsonSerializer.DeserializeAsync<T>(c.Request.Body, State.Options); }
        catch (JsonException) { return null; }
    }

    public static void Map(WebApplication app, State s)
    {
        var api = app.MapGroup("/api/subscribers");

        api.MapGet("reseller-details", (HttpContext c) =>
        {
            var me = s.Me(c);
            if (me == null) return Http.Json(new { Status = "FAILED", Message = "Session expired" }, 401);
            var r = s.ResellerOf(me);
            return Http.Json(new
            {
                Status = "SUCCESS", Message = r == null ? "Not a reseller" : "OK",
                ResellerProfile = r == null ? null : new { r.Status, r.FirstName, r.LastName, Msisdn = r.Number, r.Balance }
            });
        });

        // The only call that branches on the status: 404 with this exact message means "no KYC".
        api.MapGet("reseller-kyc", (HttpContext c) =>
        {
            var me = s.Me(c);
            if (me == null) return Http.Json(new { Message = "Session expired" }, 401);
            if (!s.Kyc.TryGetValue(me.Number, out var k) || !k.Fields.ContainsKey("FirstName"))
                return Http.Json(new { Message = "No kyc found for reseller" }, 404);
            var omang = k.Fields.ContainsKey("Omang");
            return Http.Json(new
            {
                firstName = k["FirstName"], lastName = k["LastName"], sex = k["Gender"].ToUpperInvariant(), dateOfBirth = Http.IsoDate(k["DateOfBirth"]),
                addresses = new[] { new { addressType = "PHYSICAL", cityTown = k["City"], plotWardBox = k["PhysicalAddress"] } },
                subscriberDocuments = new[] { new
                {
                    documentType = omang ? "OMANG" : "PASSPORT", documentNumber = omang ? k["Omang"] : k["Passport"],
                    dateOfIssue = Http.IsoDate(omang ? k["OmangIssueDate"] : k["PassportDueDate"]),
                    expiryDate = Http.IsoDate(omang ? k["OmangExpiryDate"] : k["PassportExpiryDate"])
                } }
            });
        });

        api.MapPost("reseller-submit", async (HttpContext c) =>
        {
            var me = s.Me(c);
            if (me == null) return Http.Json(new { status = "FAILED", message = "Session expired" }, 401);
            var a = await Body<Application>(c);
            var old = s.ResellerOf(me);
            var why = a == null || string.IsNullOrWhiteSpace(a.FirstName) || string.IsNullOrWhiteSpace(a.LastName) || string.IsNullOrWhiteSpace(a.IdDocumentNumber)
                ? "Name and ID document are required" : a.EmailAddress?.Contains('@') != true ? "A valid e-mail address is required"
                : State.Active(old) ? "You are already a registered reseller" : null;
            if (why != null) return Http.Json(new { status = "FAILED", message = why });
            if (old != null) s.Resellers.Remove(old);
            var r = new Reseller { Number = me.Number, Status = "Pending", FirstName = a.FirstName, LastName = a.LastName, Email = a.EmailAddress, AccountNumber = "VND" + s.Next().ToString("D6") };
            s.Resellers.Add(r);
            s.Notify(me, "Application received", $"Reseller application {r.AccountNumber} is pending approval", "REGISTRATION");
            return Http.Json(new { status = "SUCCESS", message = "Application received", accountNumber = r.AccountNumber });
        });

        api.MapPost("resell-electricity", async (HttpContext c) =>
        {
            var me = s.Me(c);
            if (me == null) return Http.Json(new { transactionReferenceNumber = (string)null, status = "Session expired" }, 401);
            var q = await Body<Resale>(c);
            var r = s.ResellerOf(me);
            var m = s.Meter(q?.MeterNumber);
            var why = !State.Active(r) ? "You are not an active reseller" : q == null ? "Invalid request"
                : r.Username != q.Username || r.Password != q.Password ? "Invalid reseller credentials"
                : m == null ? "Invalid meter number" : q.Amount <= 0 ? "Invalid amount"
                : r.Balance < q.Amount ? "Insufficient reseller balance" : null;
            if (why != null) return Http.Json(new { transactionReferenceNumber = (string)null, status = why, ErrorMessage = why });
            r.Balance -= q.Amount;
            s.Vend(m, q.Amount, State.Msisdn(q.CustomerMobileNumber));
            var tx = new ResellerTx { CreatedOn = DateTime.Now, Amount = q.Amount, Reference = "TRX" + s.Next().ToString("D6") };
            r.Transactions.Insert(0, tx);
            s.Notify(me, "Sale completed", $"{Http.Money(q.Amount)} electricity sold to meter {m.Number}", "SALE");
            return Http.Json(new { transactionReferenceNumber = tx.Reference, status = "SUCCESS", ErrorMessage = (string)null });
        });

        api.MapGet("reseller-transactions", (HttpContext c) =>
        {
            var me = s.Me(c);
            if (me == null) return Http.Json(new { Records = new { Transactions = Array.Empty<object>() } }, 401);
            var txs = s.ResellerOf(me)?.Transactions ?? new();
            return Http.Json(new { Records = new { Transactions = txs.Select(t => new { CreatedOn = Http.Iso(t.CreatedOn), t.Amount, t.CreditMode, t.Status }) } });
        });

        api.MapGet("microapps", (HttpContext c) => s.Me(c) == null ? Http.Json(Array.Empty<object>(), 401)
            : Http.Stored(c, s.Content["microapps"]));

        api.MapPost("payResellerTopup", async (HttpContext c) =>
        {
            var me = s.Me(c);
            if (me == null) return Http.Json(new { success = false, url = "Session expired" }, 401);
            var f = await c.Form();
            var amount = Http.Amount(f["amount"]);
            if (!State.Active(s.ResellerOf(me)) || amount <= 0)
                return Http.Json(new { success = false, url = amount <= 0 ? "Invalid amount" : "You are not an active reseller" });
            var p = s.NewPayment(new Payment { Number = me.Number, Kind = "RESELLER", Amount = amount, PaymentType = f["paymentType"] });
            return Http.Json(new { success = true, url = c.Base() + "pay/card/" + p.Id, paymentRequestId = p.Id });
        });

        // Listing the notifications opens them, so the check turns false afterwards.
        api.MapGet("reseller-notifications/list", (HttpContext c) =>
        {
            var me = s.Me(c);
            if (me == null) return Http.Json(new { status = "FAILED", data = Array.Empty<object>() }, 401);
            var data = me.Notifications.Select(n => new { title = n.Title, description = n.Description, timeStamp = Http.Iso(n.TimeStamp), status = n.Status, type = n.Type }).ToList();
            me.Notifications.ForEach(n => n.Status = "OPENED");
            return Http.Json(new { status = "SUCCESS", data });
        });

        api.MapGet("reseller-notifications/check", (HttpContext c) =>
        {
            var me = s.Me(c);
            if (me == null) return Http.Json(new { status = "FAILED", hasNewNotifications = false }, 401);
            return Http.Json(new { status = "SUCCESS", hasNewNotifications = me.Notifications.Any(n => n.Status != "OPENED") });
        });
    }
}
