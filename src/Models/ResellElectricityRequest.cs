using System.Text.Json.Serialization;

namespace VELVERO.Models
{
    // ==================== REQUEST MODELS ====================

    /// <summary>
    /// Request to resell electricity to a customer
    /// </summary>
    public record ResellElectricityRequest(
        [property: JsonPropertyName("amount")] double Amount,
        [property: JsonPropertyName("meterNumber")] string MeterNumber,
        [property: JsonPropertyName("customerMobileNumber")] string CustomerMobileNumber,
        [property: JsonPropertyName("username")] string Username,
        [property: JsonPropertyName("password")] string Password
    );
}
