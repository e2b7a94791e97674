using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Acr.UserDialogs;
using VELVERO.Helpers;
using VELVERO.Models;
using Microsoft.Maui.Controls;
using Newtonsoft.Json;

namespace VELVERO.Service
{
    public partial class ServiceApi
    {
#if false // CancelSmegaRegistrationTask stands in ServiceApi.RegistrationAndPayments.cs too; that copy is the one built
        /// <summary>
        /// Calls cancelSmegaRegistration for the stored KYC subscriber number and returns the JSON
        /// string the server sends. Any failure, whether the request or parsing, gives back an
        /// empty string.
        /// </summary>
        public async Task<string> CancelSmegaRegistrationTask()
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.UserAgent.Clear();
                    client.DefaultRequestHeaders.Add("sessionId", VELVERO.Helpers.Settings.sessionId);
                    UserDialogs.Instance.ShowLoading("Cancelling…");
                    // The request starts here, and HideLoading on the next line runs right after
                    // it, so the loading dialog closes before the server answers.
                    Task<string> response = client.GetStringAsync(Constants.ApiAddress + "cancelSmegaRegistration/" + VELVERO.Helpers.Settings.kycSubscriberNumber);
                    UserDialogs.Instance.HideLoading();
                    // Awaiting the request frees the calling thread until it finishes. Request
                    // errors come out of this line and are caught by the outer handler.
                    string contents = await response;
                    try
                    {

                        // The body has to be a JSON string literal, for example "\"done\"" becomes
                        // done. A bare object or unquoted text fails to parse and ends in the
                        // empty-string return.
                        return JsonConvert.DeserializeObject<string>(contents);
                    }
                    catch (Exception e)
                    {
                        return "";
                    }
                }
            }
            catch (Exception e)
            {
                return "";
            }

        }
#endif

        /// <summary>
        /// Returns the raw checkIfAgent response body. On failure it returns the exception message,
        /// so callers can't tell an error text from a server reply just by the type.
        /// </summary>
        public async Task<string> KycUserInfoCheckTask()
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.UserAgent.Clear();
                    client.DefaultRequestHeaders.Add("sessionId", VELVERO.Helpers.Settings.sessionId);
                    UserDialogs.Instance.ShowLoading("Checking user type");
                    Task<string> response = client.GetStringAsync(Constants.ApiAddress + "checkIfAgent");
                    UserDialogs.Instance.HideLoading();
                    string contents = await response;
                    return contents;
                }
            }
            catch (Exception e)
            {
                // The exception message is returned in place of a response body. Anything that
                // parses this result sees it as ordinary content.
                return e.Message;
            }
        }


        /// <summary>
        /// Same pattern as the agent check, but the path ends in the stored KYC subscriber number.
        /// An empty number leaves the path ending in a slash.
        /// </summary>
        public async Task<string> CheckIfKycExistsTask()
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.UserAgent.Clear();
                    client.DefaultRequestHeaders.Add("sessionId", VELVERO.Helpers.Settings.sessionId);
                    UserDialogs.Instance.ShowLoading("Checking user type");
                    Task<string> response = client.GetStringAsync(Constants.ApiAddress + "checkKycExistence/" + VELVERO.Helpers.Settings.kycSubscriberNumber);
                    UserDialogs.Instance.HideLoading();
                    string contents = await response;
                    return contents;
                }
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        /// <summary>
        /// Asks checkSmegaSelfRegistration about the stored KYC subscriber number and returns the
        /// body as is, or the exception message.
        /// </summary>
        public async Task<string> CheckIfKycRegisteredTask()
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.UserAgent.Clear();
                    client.DefaultRequestHeaders.Add("sessionId", VELVERO.Helpers.Settings.sessionId);
                    UserDialogs.Instance.ShowLoading("Checking user type");
                    Task<string> response = client.GetStringAsync(Constants.ApiAddress + "checkSmegaSelfRegistration/" + VELVERO.Helpers.Settings.kycSubscriberNumber);
                    UserDialogs.Instance.HideLoading();
                    string contents = await response;
                    return contents;
                }
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        /// <summary>
        /// This method never shows a loading dialog. It only hides one, so it closes any dialog a
        /// caller opened before awaiting it.
        /// </summary>
        public async Task<string> CheckIfCellphoneTask()
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.UserAgent.Clear();
                    client.DefaultRequestHeaders.Add("sessionId", VELVERO.Helpers.Settings.sessionId);
                    Task<string> response = client.GetStringAsync(Constants.ApiAddress + "checkIfCellphone");
                    UserDialogs.Instance.HideLoading();
                    string contents = await response;
                    return contents;
                }
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        /// <summary>
        /// The client is not disposed here, unlike the other calls in this class.
        /// </summary>
        public async Task<ObservableCollection<CVMTransactions>> GetCVMTransactionsTask(string statusId)
        {
            try
            {
                HttpClient client = new HttpClient();

                client.DefaultRequestHeaders.Add("sessionId", VELVERO.Helpers.Settings.sessionId);
                UserDialogs.Instance.ShowLoading("Loading transactions…");
                string contents = await client.GetStringAsync(Constants.ApiCVM + "getTransactions/" + statusId);
                UserDialogs.Instance.HideLoading();
                try
                {
                    // A successful body is a JSON array of transactions. Any other shape throws
                    // and drops into the fallback below.
                    ObservableCollection<CVMTransactions> items = JsonConvert.DeserializeObject<ObservableCollection<CVMTransactions>>(contents);
                    return items;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                    // The fallback reads the body as a CVMBoolResponse. If that fails too, the
                    // exception goes to the outer handler and the generic error row is returned.
                    CVMBoolResponse responseResult = JsonConvert.DeserializeObject<CVMBoolResponse>(contents);
                    // When success is false, the server's message becomes a single row with a null
                    // line number. Callers can use that null to tell a message row from a real
                    // transaction.
                    if (responseResult.success == false)
                    {

                        var data = new VELVERO.Models.CVMTransactions
                        {
                            activity = responseResult.cvmMessage,
                            accountLineNumber = null
                        };


                        ObservableCollection<VELVERO.Models.CVMTransactions> existingCollection = new ObservableCollection<VELVERO.Models.CVMTransactions>();
                        existingCollection.Add(data);

                        return existingCollection;


                    }
                    else
                    {
                        // The body parsed as a CVMBoolResponse with success true, yet it wasn't a
                        // transaction list. It is treated as an error.
                        await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");
                        ObservableCollection<CVMTransactions> emptyList = new ObservableCollection<CVMTransactions>();
                        var info = new CVMTransactions
                        {
                            activity = "Error: Failed to load",
                            accountLineNumber = null
                        };
                        emptyList.Add(info);
                        return emptyList;
                    }
                }
            }
            catch (Exception e)
            {
                // HideLoading is repeated here because the try block may have thrown before its
                // own HideLoading ran.
                UserDialogs.Instance.HideLoading();
                await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");
                ObservableCollection<CVMTransactions> emptyList = new ObservableCollection<CVMTransactions>();
                var info = new CVMTransactions
                {
                    activity = "Error: Failed to load",
                    accountLineNumber = null
                };
                emptyList.Add(info);
                return emptyList;
            }

        }

        /// <summary>
        /// Posts the amount and payment type as form fields. On any failure it returns an empty
        /// response object after showing an alert, never null from the catch path.
        /// </summary>
        public async Task<PayResellerTopupResponse> PayResellerTopUpTask(PayResellerTopup request)
        {
            try
            {
                var handler = new HttpClientHandler();


                using (HttpClient client = new HttpClient(handler))
                {
                    client.DefaultRequestHeaders.UserAgent.Clear();
                    client.DefaultRequestHeaders.Add("sessionId", VELVERO.Helpers.Settings.sessionId);

                    UserDialogs.Instance.ShowLoading("Purchasing…");
                    var bottomSheetPeramValues = new Dictionary<string, string>
                    {
                        { "amount",  request.amount },
                        { "paymentType", request.paymentType},
                    };
                    HttpContent bottomSheetHttpContent = new FormUrlEncodedContent(bottomSheetPeramValues);
                    var bottomSheetResponse = await client.PostAsync(Constants.ApiAddress + "payResellerTopup", bottomSheetHttpContent);
                    var bottomSheetMessage = await bottomSheetResponse.Content.ReadAsStringAsync();
                    // If the body is empty, DeserializeObject returns null, and that null is
                    // passed straight to the caller.
                    PayResellerTopupResponse jsonResult = JsonConvert.DeserializeObject<PayResellerTopupResponse>(bottomSheetMessage);
                    UserDialogs.Instance.HideLoading();
                    return jsonResult;
                }
            }
            catch (Exception ex)
            {
                UserDialogs.Instance.HideLoading();
                await Application.Current.MainPage.DisplayAlert("", "There was an error with your request, please try again", "ok");
                return new PayResellerTopupResponse();
            }
        }

        public async Task<List<Microapps>> GetMicroappsAsync()
        {
            try
            {
                var handler = new HttpClientHandler();

                using (HttpClient client = new HttpClient(handler))
                {
                    client.DefaultRequestHeaders.UserAgent.Clear();
                    // This header name is lowercase, unlike the other calls. HTTP header names are
                    // case-insensitive, so the server sees the same header.
                    client.DefaultRequestHeaders.Add("sessionid", VELVERO.Helpers.Settings.sessionId);

                    UserDialogs.Instance.ShowLoading("Fetching Apps…");
                    // Get My App's
                    HttpResponseMessage response = await client.GetAsync(Constants.ResellerMicroapps);
                    string json = await response.Content.ReadAsStringAsync();

                    // The body arrives as a JSON-encoded string that wraps the array. Removing
                    // every backslash and the outer quotes turns it back into a plain array. This
                    // also strips backslashes inside the values themselves.
                    json = json.Replace("\\","").TrimStart('"').TrimEnd('"').TrimStart('\\').TrimEnd('\\');

                    List<Microapps> myappsList = JsonConvert.DeserializeObject<List<Microapps>>(json);
                    UserDialogs.Instance.HideLoading();

                    return myappsList;
                }
            }
            catch (Exception ex)
            {
                UserDialogs.Instance.HideLoading();
                return new List<Microapps>();

            }
        }

        /// <summary>
        /// Sends a HEAD request to a public site with a 3000 ms timeout. If it answers, the
        /// connection is not zero-rated. If it errors or times out, the flag is set as zero-rated.
        /// </summary>
        public async Task<string> CheckIfZeroRatedTask()
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create("https://www.google.com/");
                request.Timeout = 3000;
                // With redirects off, a redirect response still counts as reachable and doesn't
                // cause a second request.
                request.AllowAutoRedirect = false;
                request.Method = "HEAD";
                using (WebResponse response = request.GetResponse())
                {
                    VELVERO.Helpers.Settings.IsZeroRated = "False";
                    return response.ToString();
                }
            }
            catch (Exception e)
            {
                // Any failure counts as zero-rated, including a timeout or having no network at
                // all.
                VELVERO.Helpers.Settings.IsZeroRated = "True";
                return e.Message;
            }
        }

    }
}
