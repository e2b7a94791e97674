// Stand-in for the operator back end's data: what it knows, loaded fresh from seed.json for each
// server started, then changed only by the requests it serves.
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Server;

/// <summary>
/// Holds the whole back end as plain public fields: Load builds one State from seed.json beside the
/// assembly, binding fields case-insensitively, and request handlers then read and change its lists
/// and dictionaries in place. Numbers are looked up after Msisdn adds the 267 prefix, so 71234567
/// and 26771234567 find the same subscriber. One private counter starts at 1000, is not read from
/// the seed, and numbers both OTPs and payments, so an OTP then a payment get 1001 and PR-1002.
/// Sessions are found by the sessionId request header. An OTP code is either printed to the console
/// or taken from the last six characters of the SIM serial or from the account number, and Check
/// accepts each OTP at most once. Charge refuses zero, negative or more than the Core Balance and
/// puts postpaid charges on the bill, while Settle applies a paid request by its Kind and always
/// logs it in the payer's history.
/// </summary>
public class Subscriber
{
    public string Number, Name, Nickname, Password, AccountNumber, SimSerial, Language, FixedNumber,
        BroadbandNumber, Puk1, Puk2, Pin1, Pin2, SimStatus, ImageUrl;
    public bool Prepaid, MfsEnabled, IsAgent, Roaming;
    public List<Balance> Balances = new();
    public Bill Bill;
    public List<Tx> History = new();
    public List<Note> Notifications = new();
    public List<string> Linked = new();
}
public class Balance { public string Name; public decimal Total; }
/// <summary>PastDue holds the 30, 60, 90, 120 and 120+ day buckets, oldest last.</summary>
public class Bill { public decimal Balance; public decimal[] PastDue = new decimal[5]; public DateTime DueDate; }
public class Tx { public string Type; public decimal Amount; public DateTime Date; }
public class Note { public string Title, Description, Type, Status = "NEW"; public DateTime TimeStamp; }
public class Offer { public int Id; public string Group, Name, ImageUrl; public decimal Price; public Dictionary<string, decimal> Adds = new(); }
public class Voucher { public string Number; public decimal Value; public bool Used; }
public class Wallet { public string Number, Pin; public decimal Balance; }
public class Meter { public string Number, CustomerName; public List<string> Tokens = new(); }
public class Reseller
{
    public string Number, Status, FirstName, LastName, AccountNumber, Username, Password, Email;
    public decimal Balance;
    public List<ResellerTx> Transactions = new();
}
public class ResellerTx { public DateTime CreatedOn; public decimal Amount; public string CreditMode = "", Status = "SUCCESS", Reference; }
public class Kyc
{
    /// <summary>The registration form as posted (FirstName, Omang, DateOfBirth dd-MM-yyyy, ...).</summary>
    public Dictionary<string, string> Fields = new(), Company = new(), Images = new();
    /// <summary>A person: both ID sides and the signature; a company: its certificate (sent as the ID front) and the signature.</summary>
    public bool Complete => (Fields.ContainsKey("FirstName") || Company.Count > 0)
        && Images.ContainsKey("identityImageUrl") && Images.ContainsKey("signature")
        && (Company.Count > 0 || Images.ContainsKey("identityImageUrlBack"));
    public string this[string field] => Fields.GetValueOrDefault(field) ?? "";
}
public class ShowmaxProduct { public int Id, C1OfferCode; public string ShowmaxProductId, Name; public decimal Price; }
public class ShowmaxBuy { public string Number, VoucherCode, SendTo; public ShowmaxProduct Product; public DateTime Date; }
public class Loyalty
{
    public string ProgramId;
    public int ReferralPoints;
    public List<CvmPackage> Packages, CampaignOffers;
    public List<Reward> Rewards;
    public List<CvmProfile> Profiles;
}
public class CvmPackage { public string PackageId, PackageName, Validity, Period; public int RedeemPoints; public Dictionary<string, decimal> Adds = new(); }
public class Reward { public string OfferId, Description; public int Points; public Dictionary<string, decimal> Adds = new(); }
public class CvmProfile
{
    public string Number, AccountNumber, ReferralCode, ReferredBy;
    public int Points;
    public Reward Pending;
    public DateTime? LastSpin;
    public List<string> Redeemed = new();
    public List<CvmEntry> Ledger = new();
}
public class CvmEntry { public DateTime Date; public string Activity, Kind; public int Pre, Post; }
public class SupportItem { public string Id, TypeId, Name; }
public class Case { public string Ref, Number, Problem, Description, Contact, Email, Reported, Address, Plot, Status = "OPEN"; }
public class Report { public string Id, Number, ImageUrl, Latitude, Longitude, Description; public bool Submitted; }
public class Otp { public string Number, Purpose, Kind, Code, Agent, PaymentId; public bool Used; }
public class Session { public string Id, Number; public DateTime Created, LastActive; }
public class Payment { public string Id, Number, Kind, Target, PaymentType, Meter, Contact; public int OfferId; public ShowmaxProduct Product; public decimal Amount; public bool Paid; }
public class Initiator { public string Agent, Subject; }
public class SmegaReg { public string KinFirstName, KinLastName, KinContactNumber, Relationship, SourceofFunds, ContractImageUrl, Status = "PENDING"; }

public class State
{
    public static readonly JsonSerializerOptions Options = new() { IncludeFields = true, PropertyNameCaseInsensitive = true };

    // Seeded
    public List<Subscriber> Subscribers;
    public List<string> FreeSims;
    public List<Offer> Bundles, FastConnect;
    public List<Voucher> Vouchers;
    public List<Wallet> Wallets;
    public List<Meter> Meters;
    public List<Reseller> Resellers;
    public Dictionary<string, Kyc> Kyc;
    public List<ShowmaxProduct> Showmax;
    public Loyalty Cvm;
    public List<SupportItem> SupportTypes, SupportProblems;
    /// <summary>Public content served as stored: news, stocks, stores, league data, promotions.</summary>
    public JsonObject Content;

    // Made by requests
    public Dictionary<int, Otp> Otps = new();
    public Dictionary<string, Session> Sessions = new();
    public Dictionary<string, Payment> Payments = new();
    public Dictionary<int, Initiator> Initiators = new();
    public Dictionary<string, byte[]> Images = new();
    public Dictionary<string, SmegaReg> SmegaRegs = new();
    public List<ShowmaxBuy> ShowmaxBuys = new();
    public List<Case> Cases = new();
    public List<Report> Reports = new();
    int counter = 1000;

    public static State Load() => JsonSerializer.Deserialize<State>(
        File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(State).Assembly.Location)!, "seed.json")), Options);

    public int Next() => ++counter;

    /// <summary>Numbers are typed without the country code in places; stored numbers carry it.</summary>
    public static string Msisdn(string n) => string.IsNullOrWhiteSpace(n) ? null : n.Trim().StartsWith("267") ? n.Trim() : "267" + n.Trim();
    public Subscriber Find(string n) { n = Msisdn(n); return Subscribers.FirstOrDefault(s => s.Number == n); }

    public Session SessionOf(HttpContext c)
    {
        if (!Sessions.TryGetValue(c.Request.Headers["sessionId"].ToString(), out var x)) return null;
        x.LastActive = DateTime.Now;
        return x;
    }
    public Subscriber Me(HttpContext c) => Find(SessionOf(c)?.Number);
    public Session Login(Subscriber s)
    {
        var x = new Session { Id = Guid.NewGuid().ToString(), Number = s.Number, Created = DateTime.Now, LastActive = DateTime.Now };
        return Sessions[x.Id] = x;
    }

    /// <summary>SMS codes are fresh and "sent" to the console; SIM and ACCOUNT challenges expect what the subscriber knows.</summary>
    public int NewOtp(Subscriber s, string purpose, string kind = "SMS", string agent = null)
    {
        var id = Next();
        Otps[id] = new Otp { Number = s.Number, Purpose = purpose, Kind = kind, Agent = agent,
            Code = kind == "SIM" ? (s.SimSerial?.Length >= 6 ? s.SimSerial[^6..] : null) : kind == "ACCOUNT" ? s.AccountNumber : Send(s.Number) };
        return id;
    }
    public static string Send(string number)
    {
        var code = Random.Shared.Next(100000, 1000000).ToString();
        Console.WriteLine($"[sms to {number}] {code}");
        return code;
    }
    /// <summary>The OTP if the answer matches an unused one of that purpose; it is then used up.</summary>
    public Otp Check(string otpId, string answer, string purpose)
    {
        if (!int.TryParse(otpId, out var id) || !Otps.TryGetValue(id, out var o) || o.Used || o.Purpose != purpose
            || string.IsNullOrEmpty(o.Code) || o.Code != answer?.Trim()) return null;
        o.Used = true;
        return o;
    }

    /// <summary>The subject of the KYC initiator named, else the fallback.</summary>
    public string Subject(string initiatorId, string fallback) =>
        int.TryParse(initiatorId, out var i) && Initiators.TryGetValue(i, out var x) ? x.Subject : fallback;

    public Balance Row(Subscriber s, string name)
    {
        var b = s.Balances.FirstOrDefault(b => b.Name == name);
        if (b == null) s.Balances.Add(b = new Balance { Name = name });
        return b;
    }
    public Balance Core(Subscriber s) => Row(s, "Core Balance");
    public void Add(Subscriber s, Dictionary<string, decimal> units) { foreach (var (name, n) in units) Row(s, name).Total += n; }
    public void Log(Subscriber s, string type, decimal amount) => s.History.Insert(0, new Tx { Type = type, Amount = amount, Date = DateTime.Now });
    public void Notify(Subscriber s, string title, string text, string type) =>
        s.Notifications.Insert(0, new Note { Title = title, Description = text, Type = type, TimeStamp = DateTime.Now });

    /// <summary>Takes a price off the Core Balance (a postpaid one is its credit, and the charge goes on the bill).</summary>
    public bool Charge(Subscriber s, decimal amount, string type)
    {
        var core = Core(s);
        if (amount <= 0 || core.Total < amount) return false;
        core.Total -= amount;
        if (!s.Prepaid && s.Bill != null) s.Bill.Balance += amount;
        Log(s, type, amount);
        return true;
    }

    public Offer Offer(string id) => Bundles.Concat(FastConnect).FirstOrDefault(o => o.Id.ToString() == id);
    public Wallet Wallet(string number, string pin) => Wallets.FirstOrDefault(w => w.Number == Msisdn(number) && w.Pin == pin);
    public Meter Meter(string number) => Meters.FirstOrDefault(m => m.Number == number?.Trim());
    public Reseller ResellerOf(Subscriber s) => Resellers.FirstOrDefault(r => r.Number == s.Number);
    public static bool Active(Reseller r) => r?.Status is "Active" or "Accepted"; // the statuses Home lets into the reseller area
    public ShowmaxProduct Product(string id) =>
        Showmax.FirstOrDefault(p => p.ShowmaxProductId == id || p.Id.ToString() == id || p.C1OfferCode.ToString() == id);

    public Payment NewPayment(Payment p)
    {
        p.Id = "PR-" + Next();
        return Payments[p.Id] = p;
    }

    /// <summary>A paid request takes effect: airtime, bill, bundle, electricity token, reseller float or Showmax voucher.</summary>
    public void Settle(Payment p)
    {
        var payer = Find(p.Number);
        p.Paid = true;
        switch (p.Kind)
        {
            case "AIRTIME": Core(Find(p.Target)).Total += p.Amount; break;
            case "BILL": PayBill(payer, p.Amount); break;
            case "BUNDLE": Add(payer, Offer(p.OfferId.ToString()).Adds); break;
            case "ELECTRICITY": Vend(Meter(p.Meter), p.Amount, p.Contact); break;
            case "SHOWMAX": IssueShowmax(payer, p.Product, p.Target); break;
            case "RESELLER":
                var r = ResellerOf(payer);
                r.Balance += p.Amount;
                r.Transactions.Insert(0, new ResellerTx { CreatedOn = DateTime.Now, Amount = p.Amount, CreditMode = p.PaymentType ?? "CARD", Reference = p.Id });
                Notify(payer, "Top up received", $"{Http.Money(p.Amount)} credited to your float", "TOP_UP");
                break;
        }
        Log(payer, p.Kind, p.Amount);
    }

    /// <summary>Lowers the bill, oldest arrears first.</summary>
    public void PayBill(Subscriber s, decimal amount)
    {
        s.Bill.Balance -= amount;
        var left = amount;
        for (int i = 4; i >= 0 && left > 0; i--)
        {
            var part = Math.Min(left, s.Bill.PastDue[i]);
            s.Bill.PastDue[i] -= part;
            left -= part;
        }
    }

    public string Vend(Meter m, decimal amount, string contact)
    {
        var token = string.Join("-", Enumerable.Range(0, 5).Select(_ => Random.Shared.Next(10000).ToString("D4")));
        m.Tokens.Add(token);
        Console.WriteLine($"[sms to {contact}] Electricity token {token} for meter {m.Number}, {Http.Money(amount)}");
        return token;
    }

    public string IssueShowmax(Subscriber s, ShowmaxProduct p, string sendTo)
    {
        const string chars = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
        var code = "SMX-" + new string(Enumerable.Range(0, 8).Select(i => chars[Random.Shared.Next(chars.Length)]).ToArray()).Insert(4, "-");
        ShowmaxBuys.Insert(0, new ShowmaxBuy { Number = s.Number, VoucherCode = code, SendTo = sendTo, Product = p, Date = DateTime.Now });
        Console.WriteLine($"[{(sendTo.Contains('@') ? "mail" : "sms")} to {sendTo}] Showmax voucher {code}");
        return code;
    }

    /// <summary>Stores an uploaded base64 image and returns its path on this server, or null if it isn't base64.</summary>
    public string Store(string path, string base64)
    {
        try { Images[path] = Convert.FromBase64String(base64 ?? ""); }
        catch (FormatException) { return null; }
        return Images[path].Length == 0 ? null : "images/" + path;
    }
}
