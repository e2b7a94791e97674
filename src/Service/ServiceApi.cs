/*
 * Wraps the app's backend HTTP calls, one method per endpoint. Each method builds its own
 * HttpClient and usually adds a session header taken from Settings.sessionId. It shows an
 * Acr.UserDialogs loading dialog, then sends a GET or a POST with a form-urlencoded or JSON body.
 * It reads the reply as a string and deserializes it with Newtonsoft.Json, often after stripping
 * backslashes and surrounding quotes from the text. Most failures are caught and turned into a
 * null, a response object carrying an error message, or a one-item placeholder list. LoginAsync
 * catches nothing, so its exceptions reach the caller.
 */
using Acr.UserDialogs;
using Microsoft.Maui.Networking;
using System.Collections.ObjectModel;
using System.Net.Http.Headers;
using System.Text;
using VELVERO.Helpers;
using VELVERO.Models;
using Newtonsoft.Json;

namespace VELVERO.Service;

public partial class ServiceApi
{
    
    

    NetworkAccess current;

    /// <summary>
    /// Sends a trial vend for a meter and amount to Constants.ResellerTrial and returns the
    /// server's parsed reply. Any exception yields a CreditVendResponse whose errorMessage holds a
    /// generic retry text.
    /// </summary>
    public async Task<CreditVendResponse> ResellerTrialVendAsync(string meterNumber, string amount)
    {
        // The dialog is shown before the try block, and both the success path and the catch hide
        // it again.
        UserDialogs.Instance.ShowLoading("Confirming customer details");
        var httpClientHandler = new HttpClientHandler();

        // Prepare POST content as form-urlencoded
        var parameters = new List<KeyValuePair<string, string>>
        {
            new KeyValuePair<string, string>("meterNumber", meterNumber),
            new KeyValuePair<string, string>("amount", amount)
        };
        // Form-encodes the pair as meterNumber=...&amount=..., with the values escaped, exactly as
        // given by the caller.
        var content = new FormUrlEncodedContent(parameters);

        using (var client = new HttpClient(httpClientHandler))
        {
            try
            {
                // No session header is added here. The HTTP status is not checked, so an error
                // reply's body is deserialized the same way as a success body.
                var response = await client.PostAsync(Constants.ResellerTrial, content);
                var responseContent = await response.Content.ReadAsStringAsync();
                var jsonResponse = JsonConvert.DeserializeObject<CreditVendResponse>(responseContent);
                UserDialogs.Instance.HideLoading();
                return jsonResponse;
            }
            catch (Exception e)
            {
                UserDialogs.Instance.HideLoading();
                // Returned in place of an exception, so callers check errorMessage rather than
                // catching.
                return new CreditVendResponse
                {
                    errorMessage = "Something went wrong, please try again."
                };
            }
        }
    }

    /// <summary>
    /// Reads the notification list with the session header. It returns null on any failure, after
    /// logging the exception.
    /// </summary>
    public async Task<NotificationListResponse> FetchNotificationListAsync()
    {
        try
        {
            var httpClientHandler = new HttpClientHandler();

            using (var client = new HttpClient(httpClientHandler))
            {
                // Clears the default User-Agent before the session header is added. The same
                // pattern repeats in most methods below.
                client.DefaultRequestHeaders.UserAgent.Clear();
                client.DefaultRequestHeaders.Add("sessionid",Settings.sessionId);
                UserDialogs.Instance.ShowLoading("Fetching notifications...");
                var response = await client.GetAsync(Constants.NotificationList);
                var responseObject = await response.Content.ReadAsStringAsync();
                Console.WriteLine(responseObject);
                // The reply can arrive as a quoted JSON string with escaped quotes. For example,
                // "{\"id\":1}" loses every backslash to become "{"id":1}", and trimming the outer
                // quotes leaves {"id":1}. Every backslash is removed, including any inside field
                // values, and TrimStart/TrimEnd strip all leading and trailing quote characters,
                // not just one.
                var jsonResponse = JsonConvert.DeserializeObject<NotificationListResponse>(
                    responseObject.Replace("\\", "").TrimStart('"').TrimEnd('"').TrimStart('\\').TrimEnd('\\'));
                
                UserDialogs.Instance.HideLoading();
                return jsonResponse;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
        }

        // Reached only after the catch, because the try returns on success; the dialog is hidden
        // here for the failure case.
        UserDialogs.Instance.HideLoading();
        return null;
    }
    
    /// <summary>
    /// Asks whether new notifications exist, using the same header and string cleanup as
    /// FetchNotificationListAsync. It shows no loading dialog and returns null on failure.
    /// </summary>
    public async Task<NotificationCheckResponse> CheckNewNotificationListAsync()
    {
        try
        {
            var httpClientHandler = new HttpClientHandler();

            using (var client = new HttpClient(httpClientHandler))
            {
                client.DefaultRequestHeaders.UserAgent.Clear();
                client.DefaultRequestHeaders.Add("sessionid",Settings.sessionId);
                var response = await client.GetAsync(Constants.NotificationCheck);
                var responseObject = await response.Content.ReadAsStringAsync();

                var jsonResponse = JsonConvert.DeserializeObject<NotificationCheckResponse>(
                    responseObject.Replace("\\", "").TrimStart('"').TrimEnd('"').TrimStart('\\').TrimEnd('\\'));
                return jsonResponse;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
        }

        return null;
    }
    
    /// <summary>
    /// Fetches the reseller's transactions with the session header.
    /// </summary>
    public async Task<ResellerTransactionResponse> FetchResellerTransactions()
    {
        try
        {
            var httpClientHandler = new HttpClientHandler();

            using (var client = new HttpClient(httpClientHandler))
            {
                client.DefaultRequestHeaders.UserAgent.Clear();
                client.DefaultRequestHeaders.Add("sessionid",Settings.sessionId);
                UserDialogs.Instance.ShowLoading("Fetching Reseller Profile...");
                var response = await client.GetAsync(Constants.ResellerTransactions);
                var responseObject = await response.Content.ReadAsStringAsync();

                var jsonResponse = JsonConvert.DeserializeObject<ResellerTransactionResponse>(
                    responseObject.Replace("\\", "").TrimStart('"').TrimEnd('"').TrimStart('\\').TrimEnd('\\'));
                UserDialogs.Instance.HideLoading();
                return jsonResponse;
            }
        }
        catch (Exception e)
        {
            UserDialogs.Instance.HideLoading();
            Console.WriteLine(e.StackTrace);
        }

        // On failure an empty ResellerTransactionResponse is returned rather than null, so callers
        // cannot tell failure from an empty result by a null check.
        return new ResellerTransactionResponse();
    }
    
    /// <summary>
    /// Fetches the signed-in reseller's profile from Constants.ResellerProfileAddress.
    /// </summary>
    public async Task<ResellerProfileResponse> GetResellerProfileDetails()
    {
        try
        {
            var httpClientHandler = new HttpClientHandler();

            using (var client = new HttpClient(httpClientHandler))
            {
                client.DefaultRequestHeaders.UserAgent.Clear();
                // Sent as "sessionId" here but "sessionid" elsewhere. HTTP header names are
                // case-insensitive, so both name the same header to the server.
                client.DefaultRequestHeaders.Add("sessionId",Settings.sessionId);
                UserDialogs.Instance.ShowLoading("Fetching Reseller Profile...");
                var response = await client.GetAsync(Constants.ResellerProfileAddress);
                var responseObject = await response.Content.ReadAsStringAsync();

                var jsonResponse = JsonConvert.DeserializeObject<ResellerProfileResponse>(
                    responseObject.Replace("\\", "").TrimStart('"').TrimEnd('"').TrimStart('\\').TrimEnd('\\'));
                UserDialogs.Instance.HideLoading();
                return jsonResponse;
            }
        }
        catch (Exception e)
        {
            UserDialogs.Instance.HideLoading();
            // The failure result is marked by Status "Error" plus a message, which callers can
            // test in place of a null.
            return new ResellerProfileResponse
            {
                Status = "Error",
                Message = "Something went wrong, please try again later"
            };
        }
    }
    
    /// <summary>
    /// The reseller record of one customer, read like GetResellerProfileDetails; null on any
    /// failure, which the caller treats as having no reseller profile.
    /// </summary>
    public async Task<ResellerProfileResponse> ResellerProfileRecord(string customerId)
    {
        try
        {
            using (var client = new HttpClient(new HttpClientHandler()))
            {
                client.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);
                UserDialogs.Instance.ShowLoading("Fetching Reseller Profile...");
                // GetStringAsync throws on a non-success status code, so an HTTP error goes to the
                // catch and yields null, just like a network failure.
                var responseObject = await client.GetStringAsync(Constants.ResellerProfileAddress + "?customerId=" + customerId);
                // Only the quotes at the ends are trimmed here, after all backslashes are removed.
                return JsonConvert.DeserializeObject<ResellerProfileResponse>(
                    responseObject.Replace("\\", "").TrimStart('"').TrimEnd('"'));
            }
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
            return null;
        }
        finally
        {
            // Runs on success, on failure and after the return value is computed, so the dialog is
            // always closed once.
            UserDialogs.Instance.HideLoading();
        }
    }

    /// <summary>
    /// Posts a resale order as JSON to ApiAddress + "resell-electricity" and returns the parsed
    /// reply. Any exception becomes a response with ErrorMessage set.
    /// </summary>
    public async Task<ResellElectricityResponse> ResellElectricityAsync(string meterNumber, double amount, string customerMobileNumber, string username, string password)
    {
        UserDialogs.Instance.ShowLoading("Processing electricity resale");
        var httpClientHandler = new HttpClientHandler();

        // Prepare JSON content
        var requestPayload = new ResellElectricityRequest(amount, meterNumber, customerMobileNumber, username, password);

        using (var client = new HttpClient(httpClientHandler))
        {
            try
            {
                // Clears all default headers, not just User-Agent, before adding the session
                // header.
                client.DefaultRequestHeaders.Clear();
                client.DefaultRequestHeaders.Add("sessionid",Settings.sessionId);
                // The camel-case resolver sends C# property names with a lower-case first letter,
                // for example MeterNumber as meterNumber.
                var jsonSettings = new JsonSerializerSettings
                {
                    ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver()
                };

                HttpContent content = new StringContent(JsonConvert.SerializeObject(requestPayload, jsonSettings), Encoding.UTF8);
                // StringContent with an Encoding sets a text/plain content type with a utf-8
                // charset. This line replaces it with plain application/json.
                content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                
                var response = await client.PostAsync(Constants.ApiAddress + "resell-electricity", content);
                var responseContent = await response.Content.ReadAsStringAsync();

                // Uses the same backslash and quote cleanup as the notification calls.
                var jsonResponse = JsonConvert.DeserializeObject<ResellElectricityResponse>(
                    responseContent
                        .Replace("\\", "")
                        .TrimStart('"')
                        .TrimEnd('"')
                        .TrimStart('\\')
                        .TrimEnd('\\'));

                UserDialogs.Instance.HideLoading();
                return jsonResponse;
            }
            catch (Exception ex)
            {
                UserDialogs.Instance.HideLoading();
                return new ResellElectricityResponse
                {
                    ErrorMessage = "Something went wrong, please try again."
                };
            }
        }
    }

    /// <summary>
    /// Fetches the reseller's KYC data. It is the only method here that branches on the HTTP status
    /// code.
    /// </summary>
    public async Task<ResellerKYCResponse> GetResellerKycData()
    {
        try
        {
            var httpClientHandler = new HttpClientHandler();

            using (var client = new HttpClient(httpClientHandler))
            {
                client.DefaultRequestHeaders.UserAgent.Clear();
                client.DefaultRequestHeaders.Add("sessionid", Settings.sessionId);
                UserDialogs.Instance.ShowLoading("Fetching KYC data…");

                var response = await client.GetAsync(Constants.ResellerKycAddress);
                var responseContent = await response.Content.ReadAsStringAsync();

                // Hide loading before handling the response
                UserDialogs.Instance.HideLoading();

                // A 2xx reply is deserialized as ResellerKYCResponse without any string cleanup.
                // Any other status is parsed as a ResellerKycError.
                if (response.IsSuccessStatusCode)
                {
                    // Success: Deserialize as ResellerKYCResponse
                    return JsonConvert.DeserializeObject<ResellerKYCResponse>(responseContent);
                }
                else
                {
                    // Failure: Deserialize as ResellerKycError
                    var kycError = JsonConvert.DeserializeObject<ResellerKycError>(responseContent);
                    // The error message is shown to the user here as well as returned. If the
                    // error body is null or lacks a message, the generic "An error occurred" text
                    // is used for both.
                    UserDialogs.Instance.Alert(kycError?.Message ?? "An error occurred", "Error", "OK");

                    // Still return a ResellerKYCResponse so your UI layer can handle uniformly
                    return new ResellerKYCResponse
                    {
                        ErrorMessage = kycError?.Message ?? "An error occurred"
                    };
                }
            }
        }
        catch (Exception ex)
        {
            UserDialogs.Instance.HideLoading();

            // Reached on network failure, or when the error body is not valid JSON and
            // deserialization throws.
            return new ResellerKYCResponse
            {
                ErrorMessage = "Something went wrong, please try again later"
            };
        }
    }

    /// <summary>
    /// Submits the KYC form as JSON to ApiAddress + "reseller-submit" and returns the parsed
    /// result.
    /// </summary>
    public async Task<KycResellerResponse> KycResellerPost(KycResellerRequest resellerRequest)
    {
        try
        {
            var httpClientHandler = new HttpClientHandler();

            using (var client = new HttpClient(httpClientHandler))
            {
                client.DefaultRequestHeaders.UserAgent.Clear();
                client.DefaultRequestHeaders.Add("sessionId",Settings.sessionId);
                UserDialogs.Instance.ShowLoading("Processing…");

                // Serialized with default settings, so property names go out as declared on
                // KycResellerRequest, unlike the camel-cased resale payload.
                HttpContent content = new StringContent(JsonConvert.SerializeObject(resellerRequest),
                    Encoding.UTF8);
                content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                var response = await client.PostAsync(Constants.ApiAddress + "reseller-submit", content);

                var responseObject = await response.Content.ReadAsStringAsync();
                var jsonString = responseObject
                    .Replace("\\", "")
                    .TrimStart('"')
                    .TrimEnd('"')
                    .TrimStart('\\')
                    .TrimEnd('\\');
                // Null JSON values are skipped when filling the response, so those properties keep
                // their default values.
                var settingsRes = new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore,
                    MissingMemberHandling = MissingMemberHandling.Ignore
                };
                var jsonResponse = JsonConvert.DeserializeObject<KycResellerResponse>(jsonString, settingsRes);
                UserDialogs.Instance.HideLoading();
                return jsonResponse;
            }
        }
        catch (Exception e)
        {
            UserDialogs.Instance.HideLoading();
            return new KycResellerResponse
            {
                status = "FAILED",
                message = "Something went wrong, please try again later"
            };
        }
    }
    
    /// <summary>
    /// Posts an electricity purchase as form fields to ApiAddress + "payElectricity". Any exception
    /// becomes a response with errorMessage set.
    /// </summary>
    public async Task<CreditVendRequestPayment> PayPrepaidElectricity(CreditVendRequest creditVendRequest)
    {
        try
        {
            var httpClientHandler = new HttpClientHandler();

            using (var client = new HttpClient(httpClientHandler))
            {
                client.DefaultRequestHeaders.UserAgent.Clear();
                client.DefaultRequestHeaders.Add("sessionId",Settings.sessionId);
                UserDialogs.Instance.ShowLoading("Processing Purchase…");

                // All four fields are taken as strings straight from the request object; the
                // amount is sent as whatever text Amount holds.
                var content = new FormUrlEncodedContent(new Dictionary<string, string>
                {
                    { "amount", creditVendRequest.Amount },
                    { "paymentType", creditVendRequest.PaymentType },
                    { "meterNumber", creditVendRequest.MeterNumber },
                    { "contactNumber", creditVendRequest.ContactNumber }
                });
                var response = await client.PostAsync(Constants.ApiAddress + "payElectricity", content);

                var responseObject = await response.Content.ReadAsStringAsync();
                var jsonResponse = JsonConvert.DeserializeObject<CreditVendRequestPayment>(responseObject);
                UserDialogs.Instance.HideLoading();
                return jsonResponse;
            }
        }
        catch (Exception e)
        {
            UserDialogs.Instance.HideLoading();
            return new CreditVendRequestPayment
            {
                errorMessage = "Something went wrong, please try again later"
            };
        }
    }

    /// <summary>
    /// Same flow as ResellerTrialVendAsync, but posts to ApiPrepaidElectricity + "trial".
    /// </summary>
    public async Task<CreditVendResponse> TrialVendAsync(string meterNumber, string amount)
    {
        UserDialogs.Instance.ShowLoading("Confirming customer details");
        var httpClientHandler = new HttpClientHandler();

        // Prepare POST content as form-urlencoded
        var parameters = new List<KeyValuePair<string, string>>
        {
            new KeyValuePair<string, string>("meterNumber", meterNumber),
            new KeyValuePair<string, string>("amount", amount)
        };
        var content = new FormUrlEncodedContent(parameters);

        using (var client = new HttpClient(httpClientHandler))
        {
            try
            {
                var response = await client.PostAsync(Constants.ApiPrepaidElectricity + "trial", content);
                var responseContent = await response.Content.ReadAsStringAsync();
                var jsonResponse = JsonConvert.DeserializeObject<CreditVendResponse>(responseContent);
                UserDialogs.Instance.HideLoading();
                return jsonResponse;
            }
            catch (Exception e)
            {
                UserDialogs.Instance.HideLoading();
                return new CreditVendResponse
                {
                    errorMessage = "Something went wrong, please try again."
                };
            }
        }
    }
    /// <summary>
    /// Signs in with the subscriber number and password as form fields and returns the session
    /// data. There is no try/catch, so network and JSON exceptions propagate to the caller.
    /// </summary>
    public async Task<SubscriberSessionData> LoginAsync(string userName, string password)
    {
        UserDialogs.Instance.ShowLoading("Signing in…");
        
        var parameters = new List<KeyValuePair<string, string>>
        {
            new KeyValuePair<string, string>("subscriberNumber",userName ),
            new KeyValuePair<string, string>("password", password)
        };
        var content = new FormUrlEncodedContent(parameters);

        using (var client = new HttpClient())
        {
            var response = await client.PostAsync(Constants.ApiAddress + "subscriberLogin", content);

            var responseObject = await response.Content.ReadAsStringAsync();

            var jsonResponse = JsonConvert.DeserializeObject<SubscriberSessionData>(responseObject);
            UserDialogs.Instance.HideLoading();

            return jsonResponse;
        }
    }

    /// <summary>
    /// Loads the banner promotions from BaseApiAddress + "listBannerPromotions".
    /// </summary>
    public async Task<ObservableCollection<Promotion>> GetPromotionsTask()
    {
        try
        {
        
            var httpClientHandler = new HttpClientHandler();

            using (var client = new HttpClient(httpClientHandler))
            {
                var response = await client.GetStringAsync(Constants.BaseApiAddress + "listBannerPromotions");
            

                try
                {

                    // The inner try covers only deserialization. Network and HTTP-status errors
                    // from GetStringAsync go to the outer catch instead.
                    return JsonConvert.DeserializeObject<ObservableCollection<Promotion>>(response);
                }
                catch (Exception e)
                {

                    await Application.Current.MainPage.DisplayAlert("","There was an error or with your request, please try again","ok");
                        Console.WriteLine(e);
                    // On failure a list with one Promotion whose title is empty is returned, so
                    // callers always receive one or more items.
                    var promotions = new ObservableCollection<Promotion>();
                    var promotion = new Promotion(){title = ""};
                    promotions.Add(promotion);
                    return promotions;
                }
            
            }
 
        }
        catch (Exception e)
        {

            // Both failure paths show the same alert through the current MainPage and return the
            // same one-item placeholder list.
            await Application.Current.MainPage.DisplayAlert("","There was an error or with your request, please try again","ok");
            Console.WriteLine(e);
            var promotions = new ObservableCollection<Promotion>();
            var promotion = new Promotion(){title = ""};
            promotions.Add(promotion);
            return promotions;
        }
    }

    /// <summary>
    /// Loads the slideshow items from BaseApiAddress + "listAdvertisements". It handles failures
    /// like GetPromotionsTask but logs them without showing an alert.
    /// </summary>
    public async Task<ObservableCollection<Promotion>> GetSlideShowTask()
    {
        try
        {
            var httpClientHandler = new HttpClientHandler();

            using (var client = new HttpClient(httpClientHandler))
            {
                var response = await client.GetStringAsync(Constants.BaseApiAddress + "listAdvertisements");
            

                try
                {

                    return JsonConvert.DeserializeObject<ObservableCollection<Promotion>>(response);
                }
                catch (Exception e)
                {

                    Console.WriteLine(e);
                    var promotions = new ObservableCollection<Promotion>();
                    var promotion = new Promotion(){title = ""};
                    promotions.Add(promotion);
                    return promotions;
                }
            
            }
 
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
            var promotions = new ObservableCollection<Promotion>();
            var promotion = new Promotion(){title = ""};
            promotions.Add(promotion);
            return promotions;
        }
    }

    /// <summary>
    /// Starts signup by posting the subscriber number and verification type, and returns the
    /// server's Challenge.
    /// </summary>
    public async Task<Challenge> SignUpTask(string subscriberNumber, string verificationType)
    {
 
        try
        {
        
            var httpClientHandler = new HttpClientHandler();

            using (var client = new HttpClient(httpClientHandler))
            {
                UserDialogs.Instance.ShowLoading("Signing in…");

                var content = new FormUrlEncodedContent(new Dictionary<string, string>
                {
                    { "subscriberNumber", subscriberNumber },
                    { "verificationType", verificationType }
                });

                var response =
                    await client.PostAsync(Constants.ApiAddress + "signup", content);
                // The dialog is hidden before reading the body, so a slow or failing read runs
                // without it; an exception before this line reaches the outer catch, which hides it.
                UserDialogs.Instance.HideLoading();
                var responseString = await response.Content.ReadAsStringAsync();
                
                try
                {
                    return JsonConvert.DeserializeObject<Challenge>(responseString);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                    // A body that cannot be parsed yields a Challenge with otpId 0, empty token
                    // and type, and the parser's message, the same shape the outer catch uses.
                    return new Challenge()
                    {
                        otpId = 0,
                        message = e.Message,
                        secretToken = "",
                        verificationType = "",

                    };
                }
                
            }
            
        }
        catch (Exception e)
        {
            // The outer catch hides the loading dialog so a failed request does not leave
            // "Signing in…" on screen.
            UserDialogs.Instance.HideLoading();
            return new Challenge()
            {
                otpId = 0,
                message = e.Message,
                secretToken = "",
                verificationType = "",

            };
        }
    }

    /// <summary>
    /// Asks the server to resend the OTP for the given challenge id. Neither the status nor the
    /// body reaches the caller, and a failure is only logged.
    /// </summary>
    public async Task ResendOTPTask(string challenge)
    {
        try
        {
        
            var httpClientHandler = new HttpClientHandler();

            using (var client = new HttpClient(httpClientHandler))
            {
                // An exception from the post is caught below, which hides this dialog.
                UserDialogs.Instance.ShowLoading("Resending…");

                var content = new FormUrlEncodedContent(new Dictionary<string, string>
                {
                    { "challengeId", challenge }
                });

                var response =
                    await client.PostAsync(Constants.ApiAddress + "resendOTP", content);
                // Hidden before the body read, so an exception from the read is caught below,
                // where the dialog is hidden again.
                UserDialogs.Instance.HideLoading();

                var responseObject = await response.Content.ReadAsStringAsync();

                return;
            }
            
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
            UserDialogs.Instance.HideLoading();
        }
    }
    
    
    
}
