/*
 * Reply and request shapes for the reseller features, plus ResellerUser, which uses sqlite-net
 * attributes and is the only class here meant for a local SQLite table. Unlike most other models,
 * dates here are DateTime or DateTime?, so a reply's date text has to parse as a date to
 * deserialize.
 */
using SQLite;

namespace VELVERO.Models;

// Electricity reseller: profile, application, sales, transactions and notifications.
public class ResellerProfileResponse
{
    /// <summary>
    /// Status and Message come with the nested profile, which stays null if the reply omits it.
    /// </summary>
    public string Status { get; set; }
    public string Message { get; set; }
    public ResellerProfile ResellerProfile { get; set; }
}

public class ResellerProfile
{
    public string Status { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string Msisdn { get; set; }
    /// <summary>
    /// Balance is a double, unlike the text amounts in most other models.
    /// </summary>
    public double Balance { get; set; }
}

public class ResellerKYCResponse
{
    public string firstName { get; set; }
    public string lastName { get; set; }
    public string sex { get; set; }
    /// <summary>
    /// dateOfBirth is not nullable, so a reply without it deserializes as DateTime.MinValue,
    /// 0001-01-01, rather than null.
    /// </summary>
    public DateTime dateOfBirth { get; set; }
    /// <summary>
    /// Both are lists, so a reply can carry several addresses and documents. Each stays null if the
    /// reply omits it.
    /// </summary>
    public List<Address> addresses { get; set; }
    public List<Document> subscriberDocuments { get; set; }
    /// <summary>
    /// The same class carries either the subscriber's data or ErrorMessage, so a caller checks
    /// which one is filled.
    /// </summary>
    public string ErrorMessage { get; set; }

    public class Address
    {
        public string addressType { get; set; }
        public string cityTown { get; set; }
        public string plotWardBox { get; set; }
    }

    public class Document
    {
        public string documentType { get; set; }
        public string documentNumber { get; set; }
        /// <summary>
        /// Nullable dates let a document lack an issue or expiry date without a placeholder value.
        /// </summary>
        public DateTime? dateOfIssue { get; set; }
        public DateTime? expiryDate { get; set; }
    }
}

public class ResellerKycError
{
    public string Message { get; set; }
}

public class KycResellerRequest
{
    public string firstName { get; set; }
    public string lastName { get; set; }
    public string sex { get; set; }
    public string addressType { get; set; }
    public string cityTown { get; set; }
    public string plotWardBox { get; set; }
    /// <summary>
    /// The request's dates are nullable, unlike dateOfBirth in the reply, so they can be left out
    /// when unknown.
    /// </summary>
    public DateTime? dateOfBirth { get; set; }
    public string idDocumentNumber { get; set; }
    public string idDocumentType { get; set; }
    public DateTime? idExpiryDate { get; set; }
    public DateTime? idIssueDate { get; set; }
    public string emailAddress { get; set; }
}

public class KycResellerResponse
{
    public string status { get; set; }
    public string message { get; set; }
    public string accountNumber { get; set; }
}

public class ResellElectricityResponse
{
    public string transactionReferenceNumber { get; set; }
    public string status { get; set; }
    public string ErrorMessage { get; set; }
}

public class ResellerTransactionResponse
{
    /// <summary>
    /// Transactions are reached through Records and then Transactions, and either level can be null
    /// if the reply omits it.
    /// </summary>
    public TransactionRecords Records { get; set; }

    public class TransactionRecords
    {
        public List<ResellerTransaction> Transactions { get; set; }
    }

    public class ResellerTransaction
    {
        /// <summary>
        /// CreatedOn is parsed as a DateTime and Amount as a double.
        /// </summary>
        public DateTime CreatedOn { get; set; }
        public double Amount { get; set; }
        public string CreditMode { get; set; }
        public string Status { get; set; }
    }
}

/// <summary>The reseller's stored sign-in, one row per number. Id is the key UpdateAsync matches on.</summary>
public class ResellerUser
{
    /// <summary>
    /// SQLite assigns Id on insert. An update matches rows by this Id, so a row with Id 0 that was
    /// never inserted or read back matches nothing.
    /// </summary>
    [PrimaryKey, AutoIncrement]
    public int Id { get; set; }
    public string Msisdn { get; set; }
    public string Username { get; set; }
    public string Password { get; set; }
}

/// <summary>
/// Has no members.
/// </summary>
public class Microapps
{
}

public class PayResellerTopup
{
    /// <summary>
    /// amount is sent as text.
    /// </summary>
    public string amount { get; set; }
    public string paymentType { get; set; }
}

public class PayResellerTopupResponse
{
    public bool success { get; set; }
    /// <summary>
    /// url comes with success, and stays null when the reply leaves it out.
    /// </summary>
    public string url { get; set; }
}

public class NotificationCheckResponse
{
    public string status { get; set; }
    /// <summary>
    /// hasNewNotifications is a bool next to a text status.
    /// </summary>
    public bool hasNewNotifications { get; set; }
}

public class NotificationListResponse
{
    public string status { get; set; }
    /// <summary>
    /// Each Item's timeStamp is a DateTime, while Notification.timeStamp is text.
    /// TimeAgoHelper.TimeAgo turns a time 90 minutes old into "1 hour ago": 1.5 hours is cast down
    /// to 1.
    /// </summary>
    public List<Item> data { get; set; }

    public class Item
    {
        public string title { get; set; }
        public string description { get; set; }
        public DateTime timeStamp { get; set; }
        /// <summary>
        /// status is text here, while Notification has a bool isRead instead.
        /// </summary>
        public string status { get; set; }
        public string type { get; set; }
    }
}

/// <summary>A notification as the list shows it.</summary>
public class Notification
{
    public string title { get; set; }
    public string description { get; set; }
    /// <summary>
    /// timeStamp is held as ready-made display text rather than a DateTime.
    /// </summary>
    public string timeStamp { get; set; }
    public bool isRead { get; set; }
    public string type { get; set; }
    /// <summary>
    /// icon has no counterpart in NotificationListResponse.Item, so it is not filled from that
    /// reply.
    /// </summary>
    public string icon { get; set; }
}
