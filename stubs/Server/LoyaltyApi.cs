// Stand-in for the back end's loyalty (CVM) endpoints (endpoints.md §5.12). CVMResponse carries
// success as the string "true"/"false", CVMBoolResponse as a bool.
namespace Server;

static class LoyaltyApi
{
    public static void Map(WebApplication app, State s)
    {
        var api = app.MapGroup("/api/cvm");
        var cvm = s.Cvm;
        static IResult Said(bool ok, string message) => Http.Json(new { success = ok ? "true" : "false", cvmMessage = message });
        static IResult Told(bool ok, string message) => Http.Json(new { success = ok, cvmMessage = message });
        var expired = Http.Json(new { success = false, cvmMessage = "Session expired" }, 401);
        const string NotMember = "Join Zennodor first";

        CvmProfile Profile(Subscriber me) => cvm.Profiles.FirstOrDefault(p => p.Number == me.Number);
        void Points(CvmProfile p, int change, string activity, string kind)
        {
            p.Ledger.Insert(0, new CvmEntry { Date = DateTime.Now, Activity = activity, Kind = kind, Pre = p.Points, Post = p.Points + change });
            p.Points += change;
        }
        IResult Packages(IEnumerable<CvmPackage> list) =>
            Http.Json(list.Select(p => new { packageId = p.PackageId, packageName = p.PackageName, redeemPoints = p.RedeemPoints.ToString(), validity = p.Validity }));

        api.MapGet("checkProfileExists", (HttpContext c) =>
        {
            var me = s.Me(c);
            if (me == null) return expired;
            var p = Profile(me);
            return Told(p != null, p != null ? "Profile exists" : "No profile");
        });

        // Opening the profile is joining: the first call makes it.
        api.MapGet("getProfile", (HttpContext c) =>
        {
            var me = s.Me(c);
            if (me == null) return expired;
            var p = Profile(me);
            if (p == null) cvm.Profiles.Add(p = new CvmProfile { Number = me.Number, AccountNumber = "CVM" + s.Next().ToString("D6") });
            return Http.Json(new { accountNumber = p.AccountNumber, programId = cvm.ProgramId, rewardPoints = p.Points, showSpinWin = p.LastSpin?.Date != DateTime.Today });
        });

        api.MapGet("unsubscribe", (HttpContext c) =>
        {
            var me = s.Me(c);
            if (me == null) return expired;
            return cvm.Profiles.Remove(Profile(me)) ? Said(true, "You have left Zennodor") : Said(false, "You are not subscribed");
        });

        api.MapGet("getRefferalCode", (HttpContext c) =>
        {
            var me = s.Me(c);
            if (me == null) return expired;
            var p = Profile(me);
            if (p == null) return Said(false, NotMember);
            while (p.ReferralCode == null)
            {
                var code = "ZEN-" + Random.Shared.Next(1000, 10000);
                if (!cvm.Profiles.Any(o => o.ReferralCode == code)) p.ReferralCode = code;
            }
            return Said(true, p.ReferralCode);
        });

        // Another member's code credits both, once per member who enters one.
        api.MapGet("verifyReferralCode/{code?}", (HttpContext c, string code) =>
        {
            var me = s.Me(c);
            if (me == null) return expired;
            var p = Profile(me);
            var owner = cvm.Profiles.FirstOrDefault(o => o.ReferralCode != null && o.ReferralCode == code?.Trim());
            var why = p == null ? NotMember : owner == null ? "Unknown referral code" : owner == p ? "You cannot use your own code"
                : p.ReferredBy != null ? "You have already used a referral code" : null;
            if (why != null) return Told(false, why);
            p.ReferredBy = owner.Number;
            Points(p, cvm.ReferralPoints, "Referral by " + owner.Number, "RECEIVED");
            Points(owner, cvm.ReferralPoints, "Referral of " + p.Number, "RECEIVED");
            return Told(true, $"{cvm.ReferralPoints} points awarded");
        });

        api.MapPost("transferPoints", async (HttpContext c) =>
        {
            var me = s.Me(c);
            if (me == null) return Http.Json(new { success = "false", cvmMessage = "Session expired" }, 401);
            var f = await c.Form();
            var p = Profile(me);
            var to = cvm.Profiles.FirstOrDefault(o => o.Number == State.Msisdn(f["destinationNumber"]));
            int.TryParse(f["points"], out var n);
            var why = p == null ? NotMember : n <= 0 ? "Enter a whole number of points"
                : n > p.Points ? "Insufficient points" : to == null ? "The recipient is not a Zennodor member" : to == p ? "You cannot transfer to yourself" : null;
            if (why != null) return Said(false, why);
            Points(p, -n, "Transfer to " + to.Number, "TRANSFERRED");
            Points(to, n, "Transfer from " + p.Number, "RECEIVED");
            return Said(true, $"Transferred {n} points");
        });

        api.MapGet("getPackages", (HttpContext c) => s.Me(c) == null ? expired : Packages(cvm.Packages));
        api.MapGet("getLoyaltyOffers/{period?}", (HttpContext c, string period) =>
        {
            if (s.Me(c) == null) return expired;
            var some = cvm.Packages.Where(p => string.Equals(p.Period, period, StringComparison.OrdinalIgnoreCase)).ToList();
            return Packages(some.Count > 0 ? some : cvm.Packages);
        });

        api.MapGet("getCampaignOffers", (HttpContext c) =>
        {
            var me = s.Me(c);
            if (me == null) return expired;
            var p = Profile(me);
            var open = cvm.CampaignOffers.Where(o => p != null && !p.Redeemed.Contains(o.PackageId)).ToList();
            return p == null ? Told(false, NotMember) : open.Count == 0 ? Told(false, "No campaign offers") : Packages(open);
        });

        // Packages cost points; a campaign offer may be taken once.
        IResult Redeem(HttpContext c, CvmPackage pack, bool campaign)
        {
            var me = s.Me(c);
            if (me == null) return expired;
            var p = Profile(me);
            var why = p == null ? NotMember : pack == null ? "Unknown package" : campaign && p.Redeemed.Contains(pack.PackageId) ? "Offer already taken"
                : p.Points < pack.RedeemPoints ? "Insufficient points" : null;
            if (why != null) return Said(false, why);
            Points(p, -pack.RedeemPoints, "Redeemed " + pack.PackageName, "REDEMPTION");
            if (campaign) p.Redeemed.Add(pack.PackageId);
            s.Add(me, pack.Adds);
            return Said(true, pack.PackageName + " redeemed");
        }
        api.MapGet("redeemPackage/{id?}", (HttpContext c, string id) => Redeem(c, cvm.Packages.FirstOrDefault(p => p.PackageId == id), false));
        api.MapGet("redeemCampaignOffer/{id?}", (HttpContext c, string id) => Redeem(c, cvm.CampaignOffers.FirstOrDefault(p => p.PackageId == id), true));

        // Spin and win: one reward a day, picked at random from the seeded ones.
        api.MapGet("randomRewards", (HttpContext c) =>
        {
            var me = s.Me(c);
            if (me == null) return expired;
            var p = Profile(me);
            if (p == null || p.LastSpin?.Date == DateTime.Today) return Told(false, p == null ? NotMember : "You have already spun today");
            p.Pending ??= cvm.Rewards[Random.Shared.Next(cvm.Rewards.Count)];
            return Http.Json(new { description = p.Pending.Description, programId = cvm.ProgramId });
        });

        api.MapGet("assignReward/{programId?}", (HttpContext c, string programId) =>
        {
            var me = s.Me(c);
            if (me == null) return expired;
            var p = Profile(me);
            var why = p == null ? NotMember : programId != cvm.ProgramId ? "Unknown programme" : p.LastSpin?.Date == DateTime.Today ? "Already claimed today" : null;
            if (why != null) return Told(false, why);
            var r = p.Pending ?? cvm.Rewards[Random.Shared.Next(cvm.Rewards.Count)];
            p.Pending = null;
            p.LastSpin = DateTime.Now;
            if (r.Points > 0) Points(p, r.Points, "Spin and win", "POINTS");
            s.Add(me, r.Adds);
            return Http.Json(new { offerId = r.OfferId, description = r.Description });
        });

        api.MapGet("getTransactions/{statusId?}", (HttpContext c, string statusId) =>
        {
            var me = s.Me(c);
            if (me == null) return expired;
            var p = Profile(me);
            if (p == null) return Told(false, NotMember);
            var kind = statusId?.ToUpperInvariant();
            var rows = p.Ledger.Where(e => kind is not ("POINTS" or "TRANSFERRED" or "RECEIVED" or "REDEMPTION") || e.Kind == kind).ToList();
            if (rows.Count == 0) return Told(false, "No transactions yet");
            return Http.Json(rows.Select((e, i) => new { date = e.Date.ToString("yyyy-MM-dd"), activity = e.Activity, prePoints = e.Pre.ToString(), postPoints = e.Post.ToString(), accountLineNumber = (i + 1).ToString() }));
        });
    }
}
