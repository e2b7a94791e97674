/*
 * Plain data shapes with no behaviour: catalogue groups (OffersParent holding Offer items),
 * purchase and payment requests, and the results of bundle, recharge, voucher, bill and
 * electricity calls. Ids and amounts take different forms across types: Offer.id is a long and
 * bundlePrice a double, while requests carry offerId and amount as strings, so a caller converts
 * them when building a request. Several replies carry a paymentRequestId, the same field name
 * SmegaPay sends.
 */
namespace VELVERO.Models;

// Bundles, recharges, bills and electricity: requests the app posts and the replies it reads.
public class OffersParent
{
    public string groupName { get; set; }
    public string imageUrl { get; set; }
    /// <summary>
    /// Nothing here creates the list, so it stays null until set and readers must check for null.
    /// </summary>
    public List<Offer> Offers { get; set; }
}

public class Offer
{
    public long id { get; set; }
    public string name { get; set; }
    public double bundlePrice { get; set; }
    /// <summary>
    /// The price is held twice: bundlePrice as a number, moneyPrice as text that nothing here
    /// parses.
    /// </summary>
    public string moneyPrice { get; set; }
}

/// <summary>
/// Offers is a different type from Offer: it has imageUrl and no bundlePrice.
/// </summary>
public class Offers
{
    public long id { get; set; }
    public string name { get; set; }
    public string moneyPrice { get; set; }
    public string imageUrl { get; set; }
}

public class Bundle
{
    public long id { get; set; }
    public string name { get; set; }
    public string moneyPrice { get; set; }
}

public class Buy
{
    public string offerId { get; set; }
}

/// <summary>
/// BuyBundle carries smegaNumber and smegaPin beside the payment type; BuyBundleCard below has only
/// offerId and paymentType.
/// </summary>
public class BuyBundle
{
    public string offerId { get; set; }
    public string paymentType { get; set; }
    public string smegaNumber { get; set; }
    public string smegaPin { get; set; }
}

public class BuyBundleCard
{
    public string offerId { get; set; }
    public string paymentType { get; set; }
}

public class AddOfferResult
{
    public bool wasAdded { get; set; }
    public string effectiveDate { get; set; }
    public string errorMessage { get; set; }
    public string externalAgreement { get; set; }
}

public class NoChallengeCard
{
    public bool success { get; set; }
    public string url { get; set; }
    public string paymentRequestId { get; set; }
}

public class RechargeResult
{
    public string url { get; set; }
    public string paymentRequestId { get; set; }
}

public class FastConnectBoolResponse
{
    public bool success { get; set; }
    public string cvmMessage { get; set; }
}

public class QuickRecharge
{
    public string amount { get; set; }
    public string paymentType { get; set; }
    public string rechargeNumber { get; set; }
}

public class VoucherRechargeResult
{
    public bool wasRechargePerformed { get; set; }
    public string originalFaceValue { get; set; }
    public string convertedFaceValue { get; set; }
    public string numberOfDaySinceLastQualifyingRchg { get; set; }
    public string nextRechargeDate { get; set; }
    public string rechargeWindow { get; set; }
}

public class PaymentData
{
    public string paymentType { get; set; }
}

public class SmegaPay
{
    public string paymentRequestId { get; set; }
    public string smegaNumber { get; set; }
    public string smegaPin { get; set; }
}

public class Bill
{
    public double amount { get; set; }
    public string friendlyDate { get; set; }
    public string paymentType { get; set; }
}

/// <summary>
/// The balance and five overdue buckets are separate doubles; nothing here sums the buckets or
/// checks them against the balance.
/// </summary>
public class BillSummary
{
    public double balance { get; set; }
    public double pastDue30 { get; set; }
    public double pastDue60 { get; set; }
    public double pastDue90 { get; set; }
    public double pastDue120 { get; set; }
    public double pastDue120plus { get; set; }
}

public class PayBill
{
    public string accountId { get; set; }
    public string amount { get; set; }
    public string paymentNumber { get; set; }
    public string paymentType { get; set; }
}

/// <summary>
/// Its property names are PascalCase, unlike the lower-case names of the other types here.
/// </summary>
public class CreditVendRequest
{
    public string MeterNumber { get; set; }
    public string Amount { get; set; }
    public string ContactNumber { get; set; }
    public string PaymentType { get; set; }
}

public class CreditVendRequestPayment
{
    public string url { get; set; }
    public string paymentRequestId { get; set; }
    public string errorMessage { get; set; }
}

public class CreditVendResponse
{
    public string customerName { get; set; }
    public string errorMessage { get; set; }
}
