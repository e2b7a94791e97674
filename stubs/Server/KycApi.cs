// Stand-in for the back end's KYC / SIM registration, SIM swap and SMEGA wallet registration endpoints
// (endpoints.md §5.9, §5.10 S1–S6). The logged-in user is the agent; the subject is the number being registered.
using System.Text.RegularExpressions;

namespace Server;

static class KycApi
{
    static readonly object NoSession = new { error = "Session expired" };

    public static void Map(WebApplication app, State s)
    {
        var api = app.MapGroup("/api/subscribers");

        api.MapPost("initiateByOtp", async (HttpContext c) =>
        {
            var me = s.Me(c);
            if (me == null) return Http.Json(new { id = 0 }, 401);
            var sub = s.Find((await c.Form())["SubscriberNumber"]);
            if (sub == null) return Http.Null();
            return Http.Json(new { id = s.NewOtp(sub, "kyc", agent: me.Number), subscriberNumber = sub.Number });
        });

        // A right code makes an initiator: the id later sent as initiatorId.
        api.MapPost("verifyKycOTP", async (HttpContext c) =>
        {
            var f = await c.Form();
            var o = s.Check(f["otpId"], f["answer"], "kyc");
            if (o == null) return Http.Null();
            var id = s.Next();
            s.Initiators[id] = new Initiator { Agent = o.Agent, Subject = o.Number };
            return Http.Json(new { id, subscriberNumber = o.Number });
        });

        IResult Agent(HttpContext c)
        {
            var me = s.Me(c);
            return me == null ? Http.Json(0, 401) : Http.Json(me.IsAgent ? 1 : 0);
        }
        app.MapPost("/api/checkAgentFig", Agent);
        api.MapPost("checkAgentFig", Agent);
        api.MapGet("checkIfAgent", (HttpContext c) => s.Me(c) is { } me ? Http.Text(me.IsAgent ? "true" : "false") : Http.Text("false", 401));

        bool Complete(string n) => n != null && s.Kyc.TryGetValue(n, out var k) && k.Complete;
        api.MapPost("checkKYCStatus", (HttpContext c) =>
        {
            var me = s.Me(c);
            if (me == null) return Http.Json(new { status = "false" }, 401);
            return Http.Json(new { status = Complete(s.Subject(c.Header("initiatorId"), me.Number)) ? "true" : "false" });
        });
        api.MapGet("checkKycExistence/{n?}", (HttpContext c, string n) =>
            s.Me(c) == null ? Http.Text("false", 401) : Http.Text(s.Kyc.ContainsKey(State.Msisdn(n) ?? "") ? "true" : "false"));

        api.MapGet("countries", (HttpContext c) => s.Me(c) == null ? Http.Json(NoSession, 401) : Http.Stored(c, s.Content["countries"]));

        // The record as the app's KYCSubscriber reads it: the form fields, the number and the image URLs.
        Dictionary<string, string> View(HttpContext c, string n, Kyc k)
        {
            var d = new Dictionary<string, string>(k.Fields) { ["ContactNumber"] = n };
            foreach (var (slot, url) in k.Images) d[slot] = c.Abs(url);
            return d;
        }

        // Citizens (Omang) and foreigners (passport) post the same kind of form; the record keeps it as posted.
        async Task<IResult> Register(HttpContext c, bool citizen)
        {
            var failed = new { FirstName = (string)null, LastName = (string)null };
            if (s.Me(c) == null) return Http.Json(failed, 401);
            var f = await c.Form();
            var n = s.Subject(f["initiatorId"], State.Msisdn(f["ContactNumber"]));
            var valid = s.Find(n) != null && !string.IsNullOrWhiteSpace(f["FirstName"]) && !string.IsNullOrWhiteSpace(f["LastName"])
                && (citizen ? Regex.IsMatch(f["Omang"].ToString(), @"^\d{4}[12]?\d{4}$") : !string.IsNullOrWhiteSpace(f["Passport"]));
            if (!valid) return Http.Json(failed);
            var k = s.Kyc.TryGetValue(n, out var old) ? old : s.Kyc[n] = new Kyc();
            k.Fields = f.Where(p => p.Key != "initiatorId").ToDictionary(p => p.Key, p => p.Value.ToString());
            return Http.Json(View(c, n, k));
        }
        api.MapPost("citizen", Http.Handler(c => Register(c, true)));
        api.MapPost("nonCitizen", Http.Handler(c => Register(c, false)));

        api.MapPost("company", async (HttpContext c) =>
        {
            var failed = new { CompanyName = (string)null, CompanyUIN = (string)null };
            var me = s.Me(c);
            if (me == null) return Http.Json(failed, 401);
            var f = await c.Form();
            var n = s.Subject(c.Header("initiatorId"), null);
            if (n == null || string.IsNullOrWhiteSpace(f["CompanyName"]) || string.IsNullOrWhiteSpace(f["UIN"])) return Http.Json(failed);
            var k = s.Kyc.TryGetValue(n, out var old) ? old : s.Kyc[n] = new Kyc();
            k.Company = new()
            {
                ["CompanyJuristicPerson"] = f["juristicPerson"], ["CompanyName"] = f["CompanyName"], ["CompanyUIN"] = f["UIN"],
                ["CompanyContactNumber"] = f["ContactNumber"], ["CompanyPostalAddress"] = f["PostalAddress"], ["CompanyPhysicalAddress"] = f["PhysicalAddress"]
            };
            return Http.Json(k.Company);
        });

        // ID photos and signatures, stored against the number being registered (SubscriberNumber header).
        async Task<IResult> Upload(HttpContext c, string slot)
        {
            if (s.Me(c) == null) return Http.Null(401);
            var n = State.Msisdn(c.Header("SubscriberNumber"));
            if (s.Find(n) == null) return Http.Null();
            if (c.Header("guardian") == "true") slot = "guardian" + char.ToUpper(slot[0]) + slot[1..];
            var url = s.Store($"kyc/{n}/{slot}-{s.Next()}.{(slot.EndsWith("ignature") ? "png" : "jpg")}", (await c.Form())["ImageData"]);
            if (url == null) return Http.Null();
            var k = s.Kyc.TryGetValue(n, out var old) ? old : s.Kyc[n] = new Kyc();
            k.Images[slot] = url;
            return Http.Json(View(c, n, k));
        }
        // FRONT and BACK are the ID's sides; PHOTO (the minor path) is the person's photo.
        api.MapPost("uploadOmang", Http.Handler(c => Upload(c, c.Header("Face") switch { "BACK" => "identityImageUrlBack", "PHOTO" => "photo", _ => "identityImageUrl" })));
        api.MapPost("uploadSignature", Http.Handler(c => Upload(c, "signature")));

        api.MapGet("retrieveKyc/{n?}", (HttpContext c, string n) =>
        {
            var me = s.Me(c);
            if (me == null) return Http.Json(NoSession, 401);
            n = State.Msisdn(n);
            if (n == null || !s.Kyc.TryGetValue(n, out var k) || !k.Fields.ContainsKey("FirstName")) return Results.NotFound();
            var omang = k.Fields.ContainsKey("Omang");
            return Http.Json(new
            {
                subscriberNumber = n, fullnames = k["FirstName"] + " " + k["LastName"], postalAddress = k["PostalAddress"], physicalAddress = k["PhysicalAddress"],
                dateOfBirth = k["DateOfBirth"], gender = k["Gender"], nationalIdentityNumber = omang ? k["Omang"] : k["Passport"],
                expiryDate = omang ? k["OmangExpiryDate"] : k["PassportExpiryDate"], nationality = k["Nationality"],
                identityImageUrl = c.Abs(k.Images.GetValueOrDefault("identityImageUrl")), identityImageUrlBack = c.Abs(k.Images.GetValueOrDefault("identityImageUrlBack")),
                image = c.Abs(s.Find(n)?.ImageUrl), signature = c.Abs(k.Images.GetValueOrDefault("signature"))
            });
        });

        // The billing system's view of the number: its subscriber record plus what KYC holds.
        api.MapGet("retrieveFromC1/{n?}", (HttpContext c, string n) =>
        {
            if (s.Me(c) == null) return Http.Json(NoSession, 401);
            var sub = s.Find(n);
            if (sub == null) return Results.NotFound();
            var k = s.Kyc.GetValueOrDefault(sub.Number) ?? new Kyc();
            var names = sub.Name.Split(' ', 2);
            return Http.Json(new
            {
                billFname = names[0], billLname = names.Length > 1 ? names[1] : "", custPhone1 = sub.Number, dob = k["DateOfBirth"],
                id_type = k.Fields.ContainsKey("Omang") ? "OMANG" : k.Fields.ContainsKey("Passport") ? "PASSPORT" : "",
                marital_status = k["MaritalStatus"], nationalId = k["Omang"] + k["Passport"], residence_permit_no = k["ResidentPermitNumber"],
                work_permit_date_of_expiry = k["WorkPermitExpiryDate"], billCity = k["City"], billAddress1 = k["PostalAddress"], physicalAddress = k["PhysicalAddress"]
            });
        });

        // A swap needs a complete KYC record for the number and a spare SIM.
        api.MapPost("swapSim", async (HttpContext c) =>
        {
            if (s.Me(c) == null) return Http.Json("false", 401);
            var f = await c.Form();
            var sub = s.Find(f["subscriberNumber"]);
            var sim = f["simNumber"].ToString().Trim();
            if (sub == null || !Complete(sub.Number) || !s.FreeSims.Remove(sim)) return Http.Json("false");
            sub.SimSerial = sim;
            return Http.Json("true");
        });

        api.MapPost("checkSmega", (HttpContext c) =>
        {
            var me = s.Me(c);
            if (me == null) return Http.Json("false", 401);
            var n = s.Subject(c.Header("initiatorId"), me.Number);
            return Http.Json(s.Wallets.Any(w => w.Number == n) ? "true" : "false");
        });

        bool Pending(string n) => n != null && s.SmegaRegs.TryGetValue(n, out var r) && r.Status == "PENDING";
        api.MapGet("checkSmegaSelfRegistration/{n?}", (HttpContext c, string n) =>
            s.Me(c) == null ? Http.Text("false", 401) : Http.Text(Pending(State.Msisdn(n)) ? "true" : "false"));

        // Next of kin for a wallet; the subject needs a complete KYC record and no wallet yet.
        api.MapPost("registerSMEGA", async (HttpContext c) =>
        {
            if (s.Me(c) == null) return Http.Null(401);
            var f = await c.Form();
            var n = s.Subject(f["initiatorId"], null);
            if (!Complete(n) || s.Wallets.Any(w => w.Number == n) || string.IsNullOrWhiteSpace(f["KinFirstName"])) return Http.Null();
            var r = s.SmegaRegs[n] = new SmegaReg { KinFirstName = f["KinFirstName"], KinLastName = f["KinLastName"], KinContactNumber = f["KinContactNumber"], Relationship = f["Relationship"], SourceofFunds = f["sourceFunds"] };
            return Http.Json(new { r.KinFirstName, r.KinLastName, r.KinContactNumber, r.Relationship, r.SourceofFunds, contractImageUrl = (string)null });
        });

        // The signed contract opens the wallet, its PIN the password typed before.
        api.MapPost("uploadContract", async (HttpContext c) =>
        {
            if (s.Me(c) == null) return Http.Text("Session expired", 401);
            var n = State.Msisdn(c.Header("SubscriberNumber"));
            var pin = c.Header("smegapassword");
            if (!Pending(n)) return Http.Text("There is no pending SMEGA registration for " + n);
            if (pin.Length < 3) return Http.Text("The SMEGA password is too short");
            var url = s.Store($"smega/{n}/contract-{s.Next()}.jpg", (await c.Form())["ImageData"]);
            if (url == null) return Http.Text("The contract image could not be read");
            var r = s.SmegaRegs[n];
            r.ContractImageUrl = url;
            r.Status = "ACTIVE";
            s.Wallets.Add(new Wallet { Number = n, Pin = pin });
            s.Find(n).MfsEnabled = true;
            return Http.Json(new { r.KinFirstName, r.KinLastName, r.KinContactNumber, r.Relationship, r.SourceofFunds, contractImageUrl = c.Abs(url) });
        });

        // Without a number, the agent's latest subject is meant.
        api.MapGet("cancelSmega", (HttpContext c) =>
        {
            var me = s.Me(c);
            if (me == null) return Http.Json("false", 401);
            var n = s.Initiators.Values.LastOrDefault(i => i.Agent == me.Number)?.Subject;
            return Http.Json(Pending(n) && s.SmegaRegs.Remove(n) ? "true" : "false");
        });
        api.MapGet("cancelSmegaRegistration/{n?}", (HttpContext c, string n) =>
        {
            if (s.Me(c) == null) return Http.Json("false", 401);
            n = State.Msisdn(n);
            return Http.Json(Pending(n) && s.SmegaRegs.Remove(n) ? "true" : "false");
        });
    }
}
