/*
 * Plain data classes with public get and set properties and no behaviour, so a JSON serializer can
 * fill or write them by matching property names. Dates such as creationDate and lastActive stay
 * strings, and none of these classes checks the values it holds.
 */
namespace VELVERO.Models;

// Login, session and account data (JSON names as the back end sends them).
public class SubscriberSessionData
{
    public string id { get; set; }
    public string subscriberId { get; set; }
    public string fullnames { get; set; }
    public bool active { get; set; }
    public bool mfsEnabled { get; set; }
    public string imageUrl { get; set; }
    public bool isPrepaid { get; set; }
    public string creationDate { get; set; }
    public string lastActive { get; set; }
}

public class Challenge
{
    /// <summary>
    /// otpId is an int here but a string in PostOTPClass, so an id such as 4821 has to be sent back
    /// as the text "4821".
    /// </summary>
    public int otpId { get; set; }
    public string message { get; set; }
    public string secretToken { get; set; }
    public string verificationType { get; set; }
}

public class PostOTPClass
{
    /// <summary>
    /// Carries the same secretToken member as Challenge, next to the answer.
    /// </summary>
    public string otpId { get; set; }
    public string answer { get; set; }
    public string secretToken { get; set; }
}

/// <summary>One signed-in account, kept as a JSON list in Settings.AccountsCollection.</summary>
public class AccountSession
{
    public string PhoneNumber { get; set; }
    public string SessionId { get; set; }
    public string creationDate { get; set; }
    public string lastActive { get; set; }
    /// <summary>
    /// IsDefault is text while IsPrepaid beside it is a bool, so the default flag is compared as a
    /// string.
    /// </summary>
    public string IsDefault { get; set; }
    public bool IsPrepaid { get; set; }
}

public class SubscriberData
{
    public string fullnames { get; set; }
    public string mobileNumber { get; set; }
    public string fixedNumber { get; set; }
    public string broadbandNumber { get; set; }
    public string language { get; set; }
    public string simNumber { get; set; }
    public string simStatus { get; set; }
    public string pin1 { get; set; }
    public string pin2 { get; set; }
    public string puk1 { get; set; }
    public string puk2 { get; set; }
    public bool roamingStatus { get; set; }
}

public class GreetModel
{
    public string nickname { get; set; }
    public string dayState { get; set; }
}

public class Balance
{
    public int balanceId { get; set; }
    public string name { get; set; }
    /// <summary>
    /// totalBalance is numeric, and friendlyDisplay holds a separate text form of the balance.
    /// </summary>
    public double totalBalance { get; set; }
    public string friendlyDisplay { get; set; }
    public bool isCore { get; set; }
    public int paymentMode { get; set; }
}

public class TxHistory
{
    public string txnType { get; set; }
    /// <summary>
    /// amount is text here, while ChartDataPoint.amount is a double, so moving a value into a chart
    /// needs parsing.
    /// </summary>
    public string amount { get; set; }
    public string friendlyDate { get; set; }
    public string txnDate { get; set; }
}

/// <summary>A menu tile: its title, image and the page it opens.</summary>
public class AppMenuItem
{
    public string Title { get; set; }
    public string Image { get; set; }
    /// <summary>
    /// Holds a page type rather than a page, so nothing is built until a page is created from it.
    /// </summary>
    public Type TargetType { get; set; }
}

public class HomeChartData
{
    public string Category { get; set; }
    /// <summary>
    /// Value is an int, unlike ChartDataPoint.amount, so fractions are dropped here.
    /// </summary>
    public int Value { get; set; }
}

public class ChartDataPoint
{
    public string name { get; set; }
    public double amount { get; set; }
}
