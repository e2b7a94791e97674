// Stand-in for the back end's shop: bundles, Fast Connect, airtime, vouchers, bills, electricity,
// payment requests settled by card page or SMEGA wallet, and Showmax (endpoints.md §5.4–5.6, S7, §5.11).
namespace Server;

static class ShopApi
{
    static readonly object NoSession = new { error = "Session expired" };

    public static void Map(WebApplication app, State s)
    {
        var api = app.MapGroup("/api/subscribers");

        // Card flows answer with the page that settles the request; a failure's text goes in url, which the app shows.
        IResult Card(HttpContext c, Payment p) => Http.Json(new { success = true, url = c.Base() + "pay/card/" + p.Id, paymentRequestId = p.Id });
        IResult CardFailed(string why, int status = 200) => Http.Json(new { success = false, url = why, paymentRequestId = (string)null }, status);

        api.MapGet("getOffers_alt", (HttpContext c) =>
        {
            if (s.Me(c) == null) return Http.Json(NoSession, 401);
            return Http.Json(s.Bundles.GroupBy(o => o.Group).Select(g => new
            {
                groupName = g.Key, imageUrl = c.Abs(g.First().ImageUrl),
                Offers = g.Select(o => new { id = o.Id, name = o.Name, bundlePrice = o.Price, moneyPrice = Http.Money(o.Price) })
            }));
        });

        api.MapGet("getPrepaidOffers_alt", (HttpContext c) =>
        {
            if (s.Me(c) == null) return Http.Json(NoSession, 401);
            return Http.Json(s.FastConnect.Select(o => new { id = o.Id, name = o.Name, moneyPrice = Http.Money(o.Price), imageUrl = c.Abs(o.ImageUrl) }));
        });

        api.MapPost("buy", async (HttpContext c) =>
        {
            var me = s.Me(c);
            if (me == null) return Http.Json(new { wasAdded = false, errorMessage = "Session expired" }, 401);
            var o = s.Offer((await c.Form())["offerId"]);
            if (o == null) return Http.Json(new { wasAdded = false, errorMessage = "Unknown offer" });
            if (!s.Charge(me, o.Price, "BUNDLE")) return Http.Json(new { wasAdded = false, errorMessage = $"Insufficient balance to buy {o.Name}" });
            s.Add(me, o.Adds);
            return Http.Json(new { wasAdded = true, effectiveDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm"), errorMessage = (string)null, externalAgreement = "AGR-" + s.Next() });
        });

        api.MapPost("buyPrepaidBundle", async (HttpContext c) =>
        {
            var me = s.Me(c);
            if (me == null) return Http.Json(new { success = false, cvmMessage = "Session expired" }, 401);
            var f = await c.Form();
            var o = s.Offer(f["offerId"]);
            var w = s.Wallet(f["smegaNumber"], f["smegaPin"]);
            var why = o == null ? "Unknown offer" : w == null ? "Wrong SMEGA number or PIN" : w.Balance < o.Price ? "Insufficient SMEGA funds" : null;
            if (why != null) return Http.Json(new { success = false, cvmMessage = why });
            w.Balance -= o.Price;
            s.Add(me, o.Adds);
            s.Log(me, "FAST CONNECT", o.Price);
            return Http.Json(new { success = true, cvmMessage = o.Name + " activated" });
        });

        api.MapPost("buyPrepaidBundleNoOtp", async (HttpContext c) =>
        {
            var me = s.Me(c);
            if (me == null) return CardFailed("Session expired", 401);
            var f = await c.Form();
            var o = s.Offer(f["offerId"]);
            if (o == null) return CardFailed("Unknown offer");
            return Card(c, s.NewPayment(new Payment { Number = me.Number, Kind = "BUNDLE", OfferId = o.Id, Amount = o.Price, PaymentType = f["paymentType"] }));
        });

        api.MapPost("nonVoucherRechargeNoOtp", async (HttpContext c) =>
        {
            var me = s.Me(c);
            if (me == null) return CardFailed("Session expired", 401);
            var f = await c.Form();
            var target = string.IsNullOrWhiteSpace(f["rechargeNumber"]) ? me : s.Find(f["rechargeNumber"]);
            var amount = Http.Amount(f["amount"]);
            if (target == null) return CardFailed("Unknown number to recharge");
            if (amount <= 0) return CardFailed("Invalid amount");
            return Card(c, s.NewPayment(new Payment { Number = me.Number, Kind = "AIRTIME", Target = target.Number, Amount = amount, PaymentType = f["paymentTpe"] }));
        });

        api.MapPost("payWithFingerprint", async (HttpContext c) =>
        {
            var me = s.Me(c);
            if (me == null) return Http.Json(new { url = (string)null }, 401);
            var amount = Http.Amount((await c.Form())["amount"]);
            if (amount <= 0) return Http.Json(new { url = (string)null, paymentRequestId = (string)null });
            var p = s.NewPayment(new Payment { Number = me.Number, Kind = "AIRTIME", Target = me.Number, Amount = amount, PaymentType = "CARD" });
            return Http.Json(new { url = c.Base() + "pay/card/" + p.Id, paymentRequestId = p.Id });
        });

        api.MapPost("voucherRecharge", async (HttpContext c) =>
        {
            var me = s.Me(c);
            if (me == null) return Http.Json(new { wasRechargePerformed = false }, 401);
            var number = (await c.Form())["voucherNumber"].ToString().Trim();
            var v = s.Vouchers.FirstOrDefault(v => v.Number == number && !v.Used);
            if (v == null) return Http.Json(new { wasRechargePerformed = false });
            v.Used = true;
            s.Core(me).Total += v.Value;
            s.Log(me, "VOUCHER RECHARGE", v.Value);
            return Http.Json(new
            {
                wasRechargePerformed = true, originalFaceValue = Http.Num(v.Value), convertedFaceValue = Http.Num(v.Value),
                numberOfDaySinceLastQualifyingRchg = "0", nextRechargeDate = Http.Day(DateTime.Now.AddDays(30)), rechargeWindow = "30"
            });
        });

        // Confirms a payment OTP that guards a payment request.
        api.MapPost("paymentOTP", async (HttpContext c) =>
        {
            var f = await c.Form();
            var o = s.Check(f["otpId"], f["answer"], "payment");
            if (o == null || !s.Payments.TryGetValue(o.PaymentId ?? "", out var p)) return Http.Null();
            return Http.Json(new { url = p.PaymentType == "CARD" ? c.Base() + "pay/card/" + p.Id : null, paymentRequestId = p.Id });
        });

        api.MapGet("getPaymentMethods", (HttpContext c) =>
        {
            var me = s.Me(c);
            if (me == null) return Http.Json(NoSession, 401);
            var types = me.MfsEnabled ? new[] { "CARD", "SMEGA" } : new[] { "CARD" };
            return Http.Json(types.Select(t => new { paymentType = t }));
        });

        api.MapGet("getBill_alt", (HttpContext c) =>
        {
            var me = s.Me(c);
            if (me == null) return Http.Json(NoSession, 401);
            var b = me.Bill ?? new Bill();
            return Http.Json(new { balance = b.Balance, pastDue30 = b.PastDue[0], pastDue60 = b.PastDue[1], pastDue90 = b.PastDue[2], pastDue120 = b.PastDue[3], pastDue120plus = b.PastDue[4] });
        });

        api.MapGet("getBill", (HttpContext c) =>
        {
            var me = s.Me(c);
            if (me == null) return Http.Json(NoSession, 401);
            return Http.Json(new { amount = me.Bill?.Balance ?? 0, friendlyDate = me.Bill == null ? null : Http.Day(me.Bill.DueDate), paymentType = (string)null });
        });

        api.MapPost("payBillNoOtp", async (HttpContext c) =>
        {
            var me = s.Me(c);
            if (me == null) return CardFailed("Session expired", 401);
            var f = await c.Form();
            var amount = Http.Amount(f["amount"]);
            if (me.Bill == null) return CardFailed("There is no bill on this account");
            if (amount <= 0) return CardFailed("Invalid amount");
            return Card(c, s.NewPayment(new Payment { Number = me.Number, Kind = "BILL", Amount = amount, PaymentType = f["paymentTpe"] }));
        });

        api.MapPost("payBill", async (HttpContext c) =>
        {
            var me = s.Me(c);
            if (me == null) return Http.Json(NoSession, 401);
            var f = await c.Form();
            var amount = Http.Amount(f["amount"]);
            if (me.Bill == null || amount <= 0) return Http.Json(new { paymentRequestId = (string)null });
            return Http.Json(new { paymentRequestId = s.NewPayment(new Payment { Number = me.Number, Kind = "BILL", Amount = amount, PaymentType = f["paymentType"] }).Id });
        });

        async Task<IResult> Trial(HttpContext c)
        {
            var f = await c.Form();
            var m = s.Meter(f["meterNumber"]);
            var why = m == null ? "Invalid meter number" : Http.Amount(f["amount"]) < 5 ? "The minimum amount is P5.00" : null;
            return Http.Json(new { customerName = why == null ? m.CustomerName : null, errorMessage = why });
        }
        app.MapPost("/api/payment/trial", Http.Handler(Trial));
        api.MapPost("reseller-trial-vend", Http.Handler(Trial));

        api.MapPost("payElectricity", async (HttpContext c) =>
        {
            var me = s.Me(c);
            if (me == null) return Http.Json(new { errorMessage = "Session expired" }, 401);
            var f = await c.Form();
            var m = s.Meter(f["meterNumber"]);
            var amount = Http.Amount(f["amount"]);
            if (m == null || amount < 5) return Http.Json(new { url = (string)null, errorMessage = m == null ? "Invalid meter number" : "The minimum amount is P5.00" });
            var p = s.NewPayment(new Payment { Number = me.Number, Kind = "ELECTRICITY", Meter = m.Number, Contact = State.Msisdn(f["contactNumber"]) ?? me.Number, Amount = amount, PaymentType = f["paymentType"] });
            return Http.Json(new { url = c.Base() + "pay/card/" + p.Id, paymentRequestId = p.Id, errorMessage = (string)null });
        });

        api.MapPost("payBySmega", async (HttpContext c) =>
        {
            if (s.Me(c) == null) return Http.Json("Session expired", 401);
            var f = await c.Form();
            if (!s.Payments.TryGetValue(f["paymentRequestId"].ToString(), out var p) || p.Paid) return Http.Json("Unknown or settled payment request");
            var w = s.Wallet(f["smegaNumber"], f["smegaPin"]);
            if (w == null || w.Balance < p.Amount) return Http.Json("false");
            w.Balance -= p.Amount;
            s.Settle(p);
            return Http.Json("true");
        });

        // The card page: shows the request, and settles it when its button is pressed.
        app.MapGet("/pay/card/{id}", (string id) => !s.Payments.TryGetValue(id, out var p) ? Results.NotFound()
            : Results.Content($"<html><body><h1>{p.Kind} {Http.Money(p.Amount)}</h1>"
                + (p.Paid ? "<p>Paid</p>" : "<form method=\"post\"><button>Pay</button></form>") + "</body></html>", "text/html"));
        app.MapPost("/pay/card/{id}", (string id) =>
        {
            if (!s.Payments.TryGetValue(id, out var p)) return Results.NotFound();
            if (!p.Paid) s.Settle(p);
            return Results.Content("<html><body><p>Paid</p></body></html>", "text/html");
        });

        var showmax = app.MapGroup("/api/showmax");
        showmax.MapGet("getShowmaxProducts", (HttpContext c) =>
        {
            if (s.Me(c) == null) return Http.Json(NoSession, 401);
            return Http.Json(s.Showmax.Select(p => new { id = p.Id, showmaxProductId = p.ShowmaxProductId, name = p.Name, moneyPrice = Http.Money(p.Price), c1OfferCode = p.C1OfferCode }));
        });

        showmax.MapPost("buyShowmax", async (HttpContext c) =>
        {
            var me = s.Me(c);
            if (me == null) return Http.Json(new { voucherCode = (string)null, error = "Session expired" }, 401);
            var f = await c.Form();
            var p = s.Product(f["showmaxProductId"]);
            var to = string.IsNullOrWhiteSpace(f["sendVoucherTo"]) ? me.Number : f["sendVoucherTo"].ToString();
            var w = s.Wallet(f["smegaNumber"], f["smegaPin"]);
            string why = p == null ? "Unknown Showmax product" : f["paymentType"].ToString() switch
            {
                "SMEGA" => w == null ? "Wrong SMEGA number or PIN" : w.Balance < p.Price ? "Insufficient SMEGA funds" : null,
                "AIRTIME" => s.Core(me).Total < p.Price ? "Insufficient airtime" : null,
                "BILLED" => me.Bill == null ? "There is no bill on this account" : null,
                _ => "Unsupported payment type"
            };
            if (why != null) return Http.Json(new { voucherCode = (string)null, captureUrl = (string)null, error = why });
            if (f["paymentType"] == "AIRTIME") s.Charge(me, p.Price, "SHOWMAX");
            else
            {
                if (f["paymentType"] == "SMEGA") w.Balance -= p.Price;
                else me.Bill.Balance += p.Price;
                s.Log(me, "SHOWMAX", p.Price);
            }
            return Http.Json(new { voucherCode = s.IssueShowmax(me, p, to), captureUrl = (string)null, error = (string)null });
        });

        showmax.MapPost("buyShowmaxNoOtp", async (HttpContext c) =>
        {
            var me = s.Me(c);
            if (me == null) return CardFailed("Session expired", 401);
            var f = await c.Form();
            var p = s.Product(f["showmaxProductId"]);
            if (p == null) return CardFailed("Unknown Showmax product");
            var to = string.IsNullOrWhiteSpace(f["sendVoucherTo"]) ? me.Number : f["sendVoucherTo"].ToString();
            return Card(c, s.NewPayment(new Payment { Number = me.Number, Kind = "SHOWMAX", Product = p, Target = to, Amount = p.Price, PaymentType = f["paymentType"] }));
        });

        showmax.MapGet("getPurchaseHistory", (HttpContext c) =>
        {
            var me = s.Me(c);
            if (me == null) return Http.Json(NoSession, 401);
            return Http.Json(s.ShowmaxBuys.Where(b => b.Number == me.Number).Select(b => new
            {
                voucherCode = b.VoucherCode, friendlyDate = Http.Day(b.Date), ShowmaxProduct = new { name = b.Product.Name, moneyPrice = Http.Money(b.Product.Price) }
            }));
        });
    }
}
