/*
 * Each property reads and writes one Preferences key named after the property itself through
 * nameof, so renaming a property changes its key and loses the stored value. Nothing is cached:
 * every get reads Preferences and every set stores at once. Several flags such as IsZeroRated,
 * UserIsAgent and IsMobileNumber are held as text rather than bool, so whatever string was stored
 * is what the getter returns.
 */
namespace VELVERO.Helpers;

/// <summary>
/// The app's settings, kept in Preferences so they outlive a restart. Strings start empty (isSubMinor
/// "false", as only a citizen's bio data sets it) and flags false; AccountsCollection (a JSON list of
/// AccountSession) starts null and is set null on logout.
/// </summary>
public static class Settings
{
    /// <summary>
    /// Strings default to string.Empty rather than null, so a value never stored reads as "" and
    /// needs no null check.
    /// </summary>
    public static string sessionId { get => Preferences.Default.Get<string>(nameof(sessionId), string.Empty); set => Preferences.Default.Set(nameof(sessionId), value); }
    public static string subscriberId { get => Preferences.Default.Get<string>(nameof(subscriberId), string.Empty); set => Preferences.Default.Set(nameof(subscriberId), value); }
    public static string kycSubscriberNumber { get => Preferences.Default.Get<string>(nameof(kycSubscriberNumber), string.Empty); set => Preferences.Default.Set(nameof(kycSubscriberNumber), value); }
    public static string initiatorId { get => Preferences.Default.Get<string>(nameof(initiatorId), string.Empty); set => Preferences.Default.Set(nameof(initiatorId), value); }
    public static string imageUrl { get => Preferences.Default.Get<string>(nameof(imageUrl), string.Empty); set => Preferences.Default.Set(nameof(imageUrl), value); }
    public static string sendVoucherTo { get => Preferences.Default.Get<string>(nameof(sendVoucherTo), string.Empty); set => Preferences.Default.Set(nameof(sendVoucherTo), value); }
    public static string KycType { get => Preferences.Default.Get<string>(nameof(KycType), string.Empty); set => Preferences.Default.Set(nameof(KycType), value); }
    /// <summary>
    /// A reader gets null, not "", when no list is stored or after logout, so any parsing of this
    /// JSON has to test for null first.
    /// </summary>
    public static string AccountsCollection { get => Preferences.Default.Get<string>(nameof(AccountsCollection), null); set => Preferences.Default.Set(nameof(AccountsCollection), value); }
    public static string IsSmegaKyCRequest { get => Preferences.Default.Get<string>(nameof(IsSmegaKyCRequest), string.Empty); set => Preferences.Default.Set(nameof(IsSmegaKyCRequest), value); }
    /// <summary>
    /// Held as text: the getter returns exactly the stored string, so "False" or "FALSE" is a
    /// different string from the default "false".
    /// </summary>
    public static string isSubMinor { get => Preferences.Default.Get<string>(nameof(isSubMinor), "false"); set => Preferences.Default.Set(nameof(isSubMinor), value); }
    public static string IsZeroRated { get => Preferences.Default.Get<string>(nameof(IsZeroRated), string.Empty); set => Preferences.Default.Set(nameof(IsZeroRated), value); }
    public static string IsMobileNumber { get => Preferences.Default.Get<string>(nameof(IsMobileNumber), string.Empty); set => Preferences.Default.Set(nameof(IsMobileNumber), value); }
    /// <summary>
    /// Stored as text, so comparing it with a price needs it parsed to a number first, and the
    /// empty default does not parse as one.
    /// </summary>
    public static string CoreBalanceAmount { get => Preferences.Default.Get<string>(nameof(CoreBalanceAmount), string.Empty); set => Preferences.Default.Set(nameof(CoreBalanceAmount), value); }
    public static string SmegaPassword { get => Preferences.Default.Get<string>(nameof(SmegaPassword), string.Empty); set => Preferences.Default.Set(nameof(SmegaPassword), value); }
    public static string UserIsAgent { get => Preferences.Default.Get<string>(nameof(UserIsAgent), string.Empty); set => Preferences.Default.Set(nameof(UserIsAgent), value); }
    /// <summary>
    /// The last four settings use the typed bool overloads of Preferences, unlike the text flags
    /// above, and read false until first set.
    /// </summary>
    public static bool disableRecharge { get => Preferences.Default.Get<bool>(nameof(disableRecharge), false); set => Preferences.Default.Set(nameof(disableRecharge), value); }
    public static bool active { get => Preferences.Default.Get<bool>(nameof(active), false); set => Preferences.Default.Set(nameof(active), value); }
    public static bool MFSactive { get => Preferences.Default.Get<bool>(nameof(MFSactive), false); set => Preferences.Default.Set(nameof(MFSactive), value); }
    public static bool isPrepaid { get => Preferences.Default.Get<bool>(nameof(isPrepaid), false); set => Preferences.Default.Set(nameof(isPrepaid), value); }
}
