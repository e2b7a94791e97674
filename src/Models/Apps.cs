/*
 * Data classes for the app features' requests and replies, with plain properties that a JSON
 * serializer fills by name. The football wrappers DataLeagues, DataLeagueTeams, DataLeaguePlayer
 * and DataLeagueFixtures each hold their list under a property named data. That list is an
 * ObservableCollection, so a page can bind to it directly. DataLeagueNews and DataLeagueLog have
 * no members, so deserializing a reply into them keeps nothing.
 */
using System.Collections.ObjectModel;

namespace VELVERO.Models;

// The apps: Showmax, loyalty (CVM), football, investor, stores, support, vandalism, promotions.
public class ShowmaxPackage
{
    public string name { get; set; }
    public string moneyPrice { get; set; }
    /// <summary>
    /// c1OfferCode is an int while moneyPrice beside it is text, so only the code can be used as a
    /// number without parsing.
    /// </summary>
    public int c1OfferCode { get; set; }
    public string packagename { get; set; }
}

public class GetShowmaxVoucher
{
    /// <summary>
    /// All four members are strings, the SMEGA number and PIN included, and nothing in the class
    /// requires them to be filled.
    /// </summary>
    public string showmaxProductId { get; set; }
    public string paymentType { get; set; }
    public string smegaNumber { get; set; }
    public string smegaPin { get; set; }
}

public class BuyShowmaxUsingCard
{
    /// <summary>
    /// Carries only the product and payment type, without the SMEGA number and PIN that
    /// GetShowmaxVoucher adds.
    /// </summary>
    public string showmaxProductId { get; set; }
    public string paymentType { get; set; }
}

/// <summary>
/// voucherCode, captureUrl and error sit side by side, so which of them holds a value depends on
/// the reply, and unset ones stay null.
/// </summary>
public class ReturnShowmaxVoucher
{
    public string voucherCode { get; set; }
    public string captureUrl { get; set; }
    public string error { get; set; }
}

public class ReturnShowmaxPurchaseHistory
{
    public string voucherCode { get; set; }
    public string friendlyDate { get; set; }
    /// <summary>
    /// Nests the whole package, so a history row reaches its name and price through this member.
    /// </summary>
    public ShowmaxPackage ShowmaxProduct { get; set; }
}

public class CVMResponse
{
    /// <summary>
    /// success is text here and a bool in CVMBoolResponse. A reply is read with the class whose
    /// success type matches what the reply sends.
    /// </summary>
    public string success { get; set; }
    public string cvmMessage { get; set; }
}

public class CVMBoolResponse
{
    public bool success { get; set; }
    public string cvmMessage { get; set; }
}

public class CVMProfile
{
    public string accountNumber { get; set; }
    public string programId { get; set; }
    /// <summary>
    /// rewardPoints is text, like CVMPackage.redeemPoints, so checking whether "120" points cover
    /// "100" needs both parsed to numbers first.
    /// </summary>
    public string rewardPoints { get; set; }
    public bool showSpinWin { get; set; }
}

public class CVMPackage
{
    public string packageId { get; set; }
    public string packageName { get; set; }
    public string redeemPoints { get; set; }
}

public class CVMRandomRewardsResponse
{
    public string description { get; set; }
    public string programId { get; set; }
}

public class CVMAssignRewardsResponse
{
    public string description { get; set; }
    public string offerId { get; set; }
}

public class CVMTransactions
{
    public string date { get; set; }
    public string activity { get; set; }
    /// <summary>
    /// prePoints and postPoints are text, so the change between them, e.g. "150" to "130" giving
    /// −20, needs both parsed first.
    /// </summary>
    public string prePoints { get; set; }
    public string postPoints { get; set; }
    public string accountLineNumber { get; set; }
}

public class DataLeagues
{
    /// <summary>
    /// The list sits under data because the reply wraps its items in that member. It stays null if
    /// the reply omits it.
    /// </summary>
    public ObservableCollection<League> data { get; set; }
}

public class DataLeagueTeams
{
    public ObservableCollection<LeagueTeam> data { get; set; }
}

public class DataLeaguePlayer
{
    public ObservableCollection<LeaguePlayer> data { get; set; }
}

public class DataLeagueFixtures
{
    public ObservableCollection<LeagueFixtures> data { get; set; }
}

/// <summary>
/// Has no members, so any reply read into it keeps no data.
/// </summary>
public class DataLeagueNews
{
}

public class DataLeagueLog
{
}

public class League
{
    public string name { get; set; }
    public string seasonName { get; set; }
}

public class LeagueTeam
{
    public string name { get; set; }
    public string nickname { get; set; }
    public string email { get; set; }
    public string telephone { get; set; }
    public string flag { get; set; }
    /// <summary>
    /// founded is an int, unlike the text members beside it.
    /// </summary>
    public int founded { get; set; }
    public string imageUrl { get; set; }
}

public class LeaguePlayer
{
    public string fullnames { get; set; }
    public string teamName { get; set; }
    public int teamId { get; set; }
    public string gamePosition { get; set; }
    public int yearOfBirth { get; set; }
    public int appearances { get; set; }
    public int goals { get; set; }
    public string imageUrl { get; set; }
    public string profilePicture { get; set; }
}

public class LeagueNews
{
    public string title { get; set; }
    public string titleTwo { get; set; }
    public string newsSummary { get; set; }
    public string imageUrl { get; set; }
    public string uploadDate { get; set; }
}

public class LeagueFixtures
{
    public string teams { get; set; }
    public string team1Name { get; set; }
    public string team2Name { get; set; }
    public string team1Flag { get; set; }
    public string team2Flag { get; set; }
    public string image1 { get; set; }
    public string image2 { get; set; }
    public string scores { get; set; }
    public string matchTime { get; set; }
    public string venue { get; set; }
    public int played { get; set; }
}

public class LeagueTable
{
    /// <summary>
    /// id is the only numeric key among these members. The nested team reuses LeagueTeam, so its
    /// name and imageUrl come from there.
    /// </summary>
    public int id { get; set; }
    public LeagueTeam team { get; set; }
    public string imagePath { get; set; }
    public int pl { get; set; }
    public int w { get; set; }
    public int l { get; set; }
    public int gd { get; set; }
    public int pts { get; set; }
}

public class Stock
{
    /// <summary>
    /// decimal keeps prices such as 2.40 exact, so 2.50 − 2.40 is exactly 0.10. StockObject.price
    /// is a double and needs a conversion to mix with these.
    /// </summary>
    public decimal currentPrice { get; set; }
    public string currentPriceDate { get; set; }
    public decimal previousPrice { get; set; }
    public string previousPriceDate { get; set; }
}

public class StockObject
{
    public string priceDate { get; set; }
    public double price { get; set; }
}

public class StockNews
{
    public string title { get; set; }
    public string titleTwo { get; set; }
    public string newsSummary { get; set; }
    public string newsType { get; set; }
    public string imageUrl { get; set; }
}

public class InvestorEvent
{
    public string title { get; set; }
    public string description { get; set; }
    public string uploadDate { get; set; }
}

public class Store
{
    public string id { get; set; }
    public string name { get; set; }
    public string manager { get; set; }
    public string contactNo { get; set; }
    public string weekdayOpening { get; set; }
    public string saturdayOpening { get; set; }
    /// <summary>
    /// lattitude and longitude are text and must be parsed before they can be used as coordinates.
    /// The same holds for Vandalism.latitude and longitude.
    /// </summary>
    public string lattitude { get; set; }
    public string longitude { get; set; }
}

public class SupportType
{
    public string id { get; set; }
    public string name { get; set; }
}

/// <summary>
/// Has the same two members as SupportType, an id and a name, both text.
/// </summary>
public class SupportProblemData
{
    public string id { get; set; }
    public string name { get; set; }
}

public class CaseRequest
{
    /// <summary>
    /// problemId is text, the same type as SupportProblemData.id.
    /// </summary>
    public string problemId { get; set; }
    public string description { get; set; }
    public string contactNumber { get; set; }
    public string email { get; set; }
    public string numberBeingReported { get; set; }
    public string physicalAddress { get; set; }
    public string plotNumber { get; set; }
}

public class CaseData
{
    public string referenceId { get; set; }
    public string problem { get; set; }
    public string description { get; set; }
}

public class Vandalism
{
    public string id { get; set; }
    /// <summary>
    /// imageUrl holds a reference as text, with the description and coordinates of the report
    /// beside it.
    /// </summary>
    public string imageUrl { get; set; }
    public string description { get; set; }
    public string latitude { get; set; }
    public string longitude { get; set; }
}

public class Promotion
{
    public string title { get; set; }
    public string imageUrl { get; set; }
    public string adLocation { get; set; }
    /// <summary>
    /// Offers.ViewModel splits promotions on launchFeature: exactly "COMPETITION" is left out of
    /// the offers, and anything else, null included, is kept.
    /// </summary>
    public string launchFeature { get; set; }
}
