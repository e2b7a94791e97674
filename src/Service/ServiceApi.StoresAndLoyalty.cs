/*
 * A set of loyalty and store API calls that each build their own HttpClient, send a GET (or, for
 * point transfers, a form POST), and deserialize the JSON body with Newtonsoft into a model. Every
 * method except GetStoresTask sends Settings.sessionId as a "sessionId" header and shows the
 * shared UserDialogs loading overlay while the request runs. Exceptions are caught rather than
 * thrown: most paths show an alert and return a placeholder result. List calls return a one-item
 * collection whose entry has a null id, and single-object calls return an object with null or
 * false fields.
 */
using Acr.UserDialogs;
using VELVERO.Helpers;
using VELVERO.Models;
using Newtonsoft.Json;
using System.Collections.ObjectModel;

namespace VELVERO.Service
{
    public partial class ServiceApi
    {
        /// <summary>
        /// Fetches the store list from the base API, without a session header or loading overlay.
        /// On any failure it returns a single Store with a null id, so a bound picker still shows
        /// one readable row.
        /// </summary>
        public async Task<ObservableCollection<Store>> GetStoresTask()
        {
            try
            {
                var handler = new HttpClientHandler();
                HttpClient client = new HttpClient(handler);

                // GetStringAsync throws on transport errors and on non-success status codes, so
                // those cases go to the outer catch and never reach the parser.
                var response = await client.GetStringAsync(Constants.BaseApiAddress + "listStores");
                // This inner try only catches JSON that does not match a list of Store. An
                // exception thrown inside its catch block, such as from DisplayAlert, still falls
                // through to the outer catch.
                try
                {
                    var jsonParsedContent = JsonConvert.DeserializeObject<ObservableCollection<Store>>(response);
                    return jsonParsedContent;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");
                    ObservableCollection<Store> storesErr = new ObservableCollection<Store>();
                    storesErr.Add(new Store { name = "Error: Failed to load", id = null });
                    return storesErr;
                }

            }
            catch (Exception ex)
            {
                var e = ex;
                await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");
                ObservableCollection<Store> storesErr = new ObservableCollection<Store>();
                storesErr.Add(new Store { name = "Error: Failed to load", id = null });
                return storesErr;

            }
        }

        /// <summary>
        /// Loads the rewards catalog. The overlay is hidden right after the response arrives,
        /// before parsing, so both the success path and the parse-failure path leave it closed.
        /// </summary>
        public async Task<ObservableCollection<CVMPackage>> GetCVMPackagesTask()
        {
            try
            {
                var handler = new HttpClientHandler();
                HttpClient client = new HttpClient(handler);
                // The session id is read from Settings on every call, so a changed session takes
                // effect on the next request without any other reset.
                client.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);
                UserDialogs.Instance.ShowLoading("Loading rewards catalog…");

                var response = await client.GetStringAsync(Constants.ApiCVM + "getPackages");
                UserDialogs.Instance.HideLoading();
                try
                {

                    var jsonParsedContent = JsonConvert.DeserializeObject<ObservableCollection<CVMPackage>>(response);
                    return jsonParsedContent;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");
                    ObservableCollection<CVMPackage> cvmPackagesErr = new ObservableCollection<CVMPackage>();
                    cvmPackagesErr.Add(new CVMPackage { packageName = "Error: Failed to load", packageId = null });
                    return cvmPackagesErr;
                }

            }
            catch (Exception ex)
            {
                var e = ex;
                UserDialogs.Instance.HideLoading();
                await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");
                ObservableCollection<CVMPackage> cvmPackagesErr = new ObservableCollection<CVMPackage>();
                cvmPackagesErr.Add(new CVMPackage { packageName = "Error: Failed to load", packageId = null });
                return cvmPackagesErr;
            }
        }

        /// <summary>
        /// Same flow as GetCVMPackagesTask, but against getLoyaltyOffers with the period added as
        /// the last path segment.
        /// </summary>
        public async Task<ObservableCollection<CVMPackage>> GetCVMPackagesWithPeriodTask(string period)
        {
            try
            {
                var handler = new HttpClientHandler();
                HttpClient client = new HttpClient(handler);
                client.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);
                UserDialogs.Instance.ShowLoading("Loading…");

                // The period is concatenated unescaped. For example, "Q1" yields ApiCVM +
                // "getLoyaltyOffers/Q1", and a value containing '/' or '?' would change the path
                // or the query.
                var response = await client.GetStringAsync(Constants.ApiCVM + "getLoyaltyOffers/" + period);
                UserDialogs.Instance.HideLoading();
                try
                {

                    var jsonParsedContent = JsonConvert.DeserializeObject<ObservableCollection<CVMPackage>>(response);
                    return jsonParsedContent;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");
                    ObservableCollection<CVMPackage> cvmPackagesErr = new ObservableCollection<CVMPackage>();
                    cvmPackagesErr.Add(new CVMPackage { packageName = "Error: Failed to load", packageId = null });
                    return cvmPackagesErr;
                }

            }
            catch (Exception ex)
            {
                var e = ex;
                UserDialogs.Instance.HideLoading();
                await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");
                ObservableCollection<CVMPackage> cvmPackagesErr = new ObservableCollection<CVMPackage>();
                cvmPackagesErr.Add(new CVMPackage { packageName = "Error: Failed to load", packageId = null });
                return cvmPackagesErr;
            }
        }

        /// <summary>
        /// Loads campaign offers. Unlike the other list calls, a body that is not a list is parsed
        /// a second time as a status object, so the server's own message can be shown.
        /// </summary>
        public async Task<ObservableCollection<CVMPackage>> GetCVMCampaignOffersTask()
        {
            try
            {
                var handler = new HttpClientHandler();
                HttpClient client = new HttpClient(handler);
                client.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);
                UserDialogs.Instance.ShowLoading("Loading campaign offers…");

                var response = await client.GetStringAsync(Constants.ApiCVM + "getCampaignOffers");
                UserDialogs.Instance.HideLoading();
                try
                {

                    var jsonParsedContent = JsonConvert.DeserializeObject<ObservableCollection<CVMPackage>>(response);
                    return jsonParsedContent;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    // This fallback assumes the error body looks like a CVMBoolResponse. If this
                    // parse also throws, control leaves the inner catch and the outer catch shows
                    // the generic alert.
                    var cvmBoolResponse = JsonConvert.DeserializeObject<CVMBoolResponse>(response);
                    // The success field here is a plain bool, so a body without that field
                    // deserializes as false and takes this branch. DisplayAlert then receives
                    // whatever cvmMessage held, possibly null.
                    if (!cvmBoolResponse.success)
                    {
                        await Application.Current.MainPage.DisplayAlert("", cvmBoolResponse.cvmMessage, "ok");
                        ObservableCollection<CVMPackage> cvmPackagesErr1 = new ObservableCollection<CVMPackage>();
                        cvmPackagesErr1.Add(new CVMPackage { packageName = "Error: Failed to load", packageId = null });
                        return cvmPackagesErr1;
                    }
                    else
                    {
                        await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");
                        ObservableCollection<CVMPackage> cvmPackagesErr = new ObservableCollection<CVMPackage>();
                        cvmPackagesErr.Add(new CVMPackage { packageName = "Error: Failed to load", packageId = null });
                        return cvmPackagesErr;
                    }
                }

            }
            catch (Exception ex)
            {
                var e = ex;
                UserDialogs.Instance.HideLoading();
                await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");
                ObservableCollection<CVMPackage> cvmPackagesErr = new ObservableCollection<CVMPackage>();
                cvmPackagesErr.Add(new CVMPackage { packageName = "Error: Failed to load", packageId = null });
                return cvmPackagesErr;
            }
        }

        /// <summary>
        /// Fetches the loyalty profile. The UserAgent header is cleared before the session header
        /// is added, which the other CVM calls also do except the three list loaders.
        /// </summary>
        public async Task<CVMProfile> GetCVMProfileTask()
        {
            try
            {
                var handler = new HttpClientHandler();
                HttpClient client = new HttpClient(handler);
                client.DefaultRequestHeaders.UserAgent.Clear();
                client.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);
                UserDialogs.Instance.ShowLoading("Loading profile…");

                var response = await client.GetStringAsync(Constants.ApiCVM + "getProfile");
                UserDialogs.Instance.HideLoading();
                // No inner try here, so a body that does not fit CVMProfile goes to the same catch
                // as a network failure.
                var jsonParsedContent = JsonConvert.DeserializeObject<CVMProfile>(response);

                return jsonParsedContent;
            }
            catch (Exception ex)
            {
                var e = ex;
                UserDialogs.Instance.HideLoading();
                await Application.Current.MainPage.DisplayAlert("Oops!", "There was an error with your request, please try again", "ok");
                // The failure result has an empty accountNumber and every other field left at its
                // default. A caller that checks only for null will treat this as a loaded profile.
                return new CVMProfile { accountNumber = "" };
            }
        }

        /// <summary>
        /// Calls unsubscribe and returns the server's CVMResponse as-is. The caller must read
        /// success and cvmMessage to see the outcome.
        /// </summary>
        public async Task<CVMResponse> GetCVMUnsubscribeTask()
        {
            try
            {
                var handler = new HttpClientHandler();
                HttpClient client = new HttpClient(handler);
                client.DefaultRequestHeaders.UserAgent.Clear();
                client.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);
                UserDialogs.Instance.ShowLoading("Unsubscribing…");

                var response = await client.GetStringAsync(Constants.ApiCVM + "unsubscribe");
                UserDialogs.Instance.HideLoading();
                var jsonParsedContent = JsonConvert.DeserializeObject<CVMResponse>(response);

                return jsonParsedContent;
            }
            catch (Exception ex)
            {
                var e = ex;
                UserDialogs.Instance.HideLoading();
                await Application.Current.MainPage.DisplayAlert("Oops!", "There was an error with your request, please try again", "ok");
                // Both fields are set to null, so a caller can tell "no answer" (null success)
                // apart from a server that answered with success false.
                return new CVMResponse { cvmMessage = null, success = null };
            }
        }

        /// <summary>
        /// Checks whether a profile exists. This is the only method whose catch shows no alert, so
        /// a failure is silent.
        /// </summary>
        public async Task<CVMBoolResponse> GetCheckProfileTask()
        {
            try
            {
                var handler = new HttpClientHandler();
                HttpClient client = new HttpClient(handler);
                client.DefaultRequestHeaders.UserAgent.Clear();
                client.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);
                UserDialogs.Instance.ShowLoading("Checking for Zennodor Profile…");

                var response = await client.GetStringAsync(Constants.ApiCVM + "checkProfileExists");
                UserDialogs.Instance.HideLoading();
                var jsonParsedContent = JsonConvert.DeserializeObject<CVMBoolResponse>(response);

                return jsonParsedContent;
            }
            catch (Exception)
            {
                UserDialogs.Instance.HideLoading();
                // A network or parse failure returns success false with no message, which looks
                // the same as the server reporting that no profile exists.
                return new CVMBoolResponse { cvmMessage = null, success = false };   
            }
        }

        /// <summary>
        /// Requests a referral code. Unlike most methods, the catch shows the exception's own
        /// message in the alert instead of the generic text.
        /// </summary>
        public async Task<CVMResponse> GetReferalCodeTask()
        {
            try
            {
                var handler = new HttpClientHandler();
                HttpClient client = new HttpClient(handler);
                client.DefaultRequestHeaders.UserAgent.Clear();
                client.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);
                UserDialogs.Instance.ShowLoading("Processing…");

                var response = await client.GetStringAsync(Constants.ApiCVM + "getRefferalCode");
                UserDialogs.Instance.HideLoading();
                var jsonParsedContent = JsonConvert.DeserializeObject<CVMResponse>(response);

                return jsonParsedContent;
            }
            catch (Exception ex)
            {
                UserDialogs.Instance.HideLoading();
                await Application.Current.MainPage.DisplayAlert("Error", ex.Message, "ok");

                return new CVMResponse { cvmMessage = null, success = null };
            }
        }

        /// <summary>
        /// Requests a random reward. The structure matches GetCVMCampaignOffersTask: the typed
        /// parse is tried first, then a status-object parse whose message is shown and also copied
        /// into the result.
        /// </summary>
        public async Task<CVMRandomRewardsResponse> GetRandomRewardsTask()
        {
            try
            {
                var handler = new HttpClientHandler();
                HttpClient client = new HttpClient(handler);
                client.DefaultRequestHeaders.UserAgent.Clear();
                client.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);
                UserDialogs.Instance.ShowLoading("Processing…");

                var response = await client.GetStringAsync(Constants.ApiCVM + "randomRewards");
                UserDialogs.Instance.HideLoading();
                try
                {
                    var jsonParsedContent = JsonConvert.DeserializeObject<CVMRandomRewardsResponse>(response);

                    return jsonParsedContent;
                }
                catch (Exception ex)
                {

                    Console.WriteLine(ex);
                    var cvmResponse = JsonConvert.DeserializeObject<CVMBoolResponse>(response);
                    // When the server reports failure, its message goes into description. A caller
                    // can therefore get a non-null description on failure as well as on success.
                    if (!cvmResponse.success)
                    {
                        await Application.Current.MainPage.DisplayAlert("", cvmResponse.cvmMessage, "ok");
                        return new CVMRandomRewardsResponse { description = cvmResponse.cvmMessage };
                    }
                    else
                    {

                        // A status body reporting success that still did not parse as a reward
                        // ends here with a null description.
                        await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");
                        return new CVMRandomRewardsResponse { description = null };
                    }
                }

            }
            catch (Exception ex)
            {
                UserDialogs.Instance.HideLoading();
                await Application.Current.MainPage.DisplayAlert("Error", ex.Message, "ok");

                return new CVMRandomRewardsResponse { description = null };
            }
        }

        /// <summary>
        /// Assigns a reward for the given program id, added as the last path segment without
        /// escaping. Failure handling matches GetRandomRewardsTask.
        /// </summary>
        public async Task<CVMAssignRewardsResponse> GetAssignRewardsTask(string programId)
        {
            try
            {
                var handler = new HttpClientHandler();
                HttpClient client = new HttpClient(handler);
                client.DefaultRequestHeaders.UserAgent.Clear();
                client.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);
                UserDialogs.Instance.ShowLoading("Processing…");
                var response = await client.GetStringAsync(Constants.ApiCVM + "assignReward/" + programId);
                UserDialogs.Instance.HideLoading();
                try
                {
                    var jsonParsedContent = JsonConvert.DeserializeObject<CVMAssignRewardsResponse>(response);

                    return jsonParsedContent;
                }
                catch (Exception ex)
                {
                    // The overlay was already hidden after the response, so calling HideLoading
                    // again here changes nothing visible.
                    UserDialogs.Instance.HideLoading();
                    Console.WriteLine(ex);
                    var cvmResponse = JsonConvert.DeserializeObject<CVMBoolResponse>(response);
                    if (!cvmResponse.success)
                    {
                        await Application.Current.MainPage.DisplayAlert("", cvmResponse.cvmMessage, "ok");
                        // On a server-side rejection, the rejection text is both shown and
                        // returned in description.
                        return new CVMAssignRewardsResponse { description = cvmResponse.cvmMessage };
                    }
                    else
                    {
                        UserDialogs.Instance.HideLoading();
                        await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");
                        return new CVMAssignRewardsResponse { description = null };
                    }
                }

            }
            catch (Exception ex)
            {
                UserDialogs.Instance.HideLoading();
                await Application.Current.MainPage.DisplayAlert("Error", ex.Message, "ok");

                return new CVMAssignRewardsResponse { description = null };
            }
        }

        /// <summary>
        /// Redeems a package by id. Any request or parse error produces a CVMResponse with both
        /// fields null after a generic alert.
        /// </summary>
        public async Task<CVMResponse> RedeemPackageTask(string packId)
        {
            try
            {
                var handler = new HttpClientHandler();
                HttpClient client = new HttpClient(handler);
                client.DefaultRequestHeaders.UserAgent.Clear();
                client.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);
                UserDialogs.Instance.ShowLoading("Redeeming Points…");

                // packId is concatenated raw, as in the other path-parameter calls, so for example
                // "P7" requests ApiCVM + "redeemPackage/P7".
                var response = await client.GetStringAsync(Constants.ApiCVM + "redeemPackage/" + packId);
                UserDialogs.Instance.HideLoading();
                var jsonParsedContent = JsonConvert.DeserializeObject<CVMResponse>(response);

                return jsonParsedContent;
            }
            catch (Exception ex)
            {
                var e = ex;
                UserDialogs.Instance.HideLoading();
                await Application.Current.MainPage.DisplayAlert("Oops!", "There was an error with your request, please try again", "ok");
                return new CVMResponse { cvmMessage = null, success = null };
            }
        }

        /// <summary>
        /// Same flow as RedeemPackageTask against the campaign offer endpoint, returning the
        /// server's CVMResponse unchanged on success.
        /// </summary>
        public async Task<CVMResponse> RedeemCampaignOffersTask(string packId)
        {
            try
            {
                var handler = new HttpClientHandler();
                HttpClient client = new HttpClient(handler);
                client.DefaultRequestHeaders.UserAgent.Clear();
                client.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);
                UserDialogs.Instance.ShowLoading("Redeeming…");

                var response = await client.GetStringAsync(Constants.ApiCVM + "redeemCampaignOffer/" + packId);
                UserDialogs.Instance.HideLoading();
                var jsonParsedContent = JsonConvert.DeserializeObject<CVMResponse>(response);

                return jsonParsedContent;
            }
            catch (Exception ex)
            {
                var e = ex;
                UserDialogs.Instance.HideLoading();
                await Application.Current.MainPage.DisplayAlert("Oops!", "There was an error with your request, please try again", "ok");
                return new CVMResponse { cvmMessage = null, success = null };
            }
        }

        /// <summary>
        /// Transfers points with a form POST instead of a GET. The client is declared with using
        /// var, so it is disposed when the method returns.
        /// </summary>
        public async Task<CVMResponse> TransferPointsTask(string destinationNumber, string points)
        {
            try
            {
                var handler = new HttpClientHandler();
                using var client = new HttpClient(handler);
                client.DefaultRequestHeaders.UserAgent.Clear();

                client.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);
                // The pairs are sent as application/x-www-form-urlencoded. For example,
                // destination "A1" and points "50" give the body destinationNumber=A1&points=50.
                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("destinationNumber", destinationNumber),
                    new KeyValuePair<string, string>("points", points),
                });

                UserDialogs.Instance.ShowLoading("Transferring Points…");
                // Unlike GetStringAsync, PostAsync does not throw on an error status code. A 4xx
                // or 5xx body is read and handed to the parser like a normal reply.
                string responseString  = await (await client.PostAsync(Constants.ApiCVM + "transferPoints", formContent)).Content.ReadAsStringAsync();
                UserDialogs.Instance.HideLoading();
                try
                {
                    // An error body that happens to fit CVMResponse is returned as a normal
                    // result, so the caller must inspect success.
                    var jsonParsedContent = JsonConvert.DeserializeObject<CVMResponse>(responseString);
                    UserDialogs.Instance.HideLoading();
                    return jsonParsedContent;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");
                    // A body that is not a CVMResponse yields the same all-null result as a
                    // network failure, after the generic alert.
                    return new CVMResponse { cvmMessage = null, success = null };
                }

            }
            catch (Exception ex)
            {
                var e = ex;
                UserDialogs.Instance.HideLoading();
                await Application.Current.MainPage.DisplayAlert("", "There was an error with your request, please try again", "ok");
                return new CVMResponse { cvmMessage = null, success = null };
            }
        }

        /// <summary>
        /// Sends the referral code to verifyReferralCode and returns the parsed CVMBoolResponse.
        /// The code is concatenated raw into the path.
        /// </summary>
        public async Task<CVMBoolResponse> RedeemPointsTask(string referralCode)
        {
            try
            {
                var handler = new HttpClientHandler();
                using var client = new HttpClient(handler);
                client.DefaultRequestHeaders.UserAgent.Clear();

                client.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);

                UserDialogs.Instance.ShowLoading("Verifying code…");

                var response = await client.GetStringAsync(Constants.ApiCVM + "verifyReferralCode/" + referralCode);
                UserDialogs.Instance.HideLoading();
                try
                {
                    // Because success is a non-nullable bool, a body that parses but lacks the
                    // field comes back as success false. That matches the failure results below.
                    var jsonParsedContent = JsonConvert.DeserializeObject<CVMBoolResponse>(response);
                    UserDialogs.Instance.HideLoading();
                    return jsonParsedContent;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");
                    return new CVMBoolResponse { cvmMessage = null, success = false };
                }

            }
            catch (Exception ex)
            {
                var e = ex;
                UserDialogs.Instance.HideLoading();
                await Application.Current.MainPage.DisplayAlert("", "There was an error with your request, please try again", "ok");
                // The failure result uses success false with a null message, so callers that need
                // the reason cannot get it from this path.
                return new CVMBoolResponse { cvmMessage = null, success = false };
            }
        }

    }
}
