/*
 * Builds the app's API endpoint URLs by appending fixed path segments to a base address. The base
 * comes from the VELVERO_API environment variable, or a built-in default when it is unset.
 */
namespace VELVERO;

public class Constants
{
    /// <summary>
    /// This is re-read on every access, so each derived address follows the variable's current
    /// value. The value must end in a slash because segments are appended directly.
    /// </summary>
    private static string path => Environment.GetEnvironmentVariable("VELVERO_API") ?? "https://selfservice.example/api/";
    public static string API => $"{path}";
    public static string BaseApiAddress => $"{path}admin/";

    public static string ApiAddress => $"{path}subscribers/";
    public static string ApiShowmax => $"{path}showmax/";
    public static string ApiCVM => $"{path}cvm/";
    public static string ApiSupport => $"{path}support/";
    public static string PremierLeagueAddress => $"{path}premier/";
    public static string UploadImage => $"{path}subscribers/";
    public static string ApiStockAddress => $"{path}stocks/";

    public static string ApiPrepaidElectricity => $"{path}payment/";

    public Constants()
    {
          
    }

    public static string ResellerKycAddress => $"{ApiAddress}reseller-kyc";
    public static string ResellerProfileAddress => $"{ApiAddress}reseller-details";
    public static string ResellerMicroapps => $"{ApiAddress}microapps";
    public static string ResellerTransactions => $"{ApiAddress}reseller-transactions";
    public static string NotificationList => $"{ApiAddress}reseller-notifications/list";
    public static string NotificationCheck => $"{ApiAddress}reseller-notifications/check";
    public static string ResellerTrial => $"{ApiAddress}reseller-trial-vend";
}
