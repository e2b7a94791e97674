namespace VELVERO.Pages;

/// <summary>
/// The customer the pages work for. Home imports it with `using static` and looks up that
/// customer's reseller record by CustDetails.CustomerId.
/// </summary>
public static class VelveroTouchSpotDetailsPage
{
    public static class CustDetails
    {
        /// <summary>The signed-in subscriber's number.</summary>
        public static string CustomerId => Helpers.Settings.subscriberId;
    }
}
