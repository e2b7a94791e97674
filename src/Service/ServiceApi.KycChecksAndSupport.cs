/*
 * Wraps the app's HTTP calls for KYC checks by one-time PIN, account and subscriber status checks,
 * fingerprint payment, account linking, company and SMEGA registration, and support cases. Each
 * method builds its own HttpClient, posts form-url-encoded fields to an endpoint under one of the
 * Constants base addresses (ApiAddress, API or ApiSupport), reads the body and turns it into the
 * return type with Json.NET. Most calls send Settings.sessionId as a header, and some also send
 * Settings.initiatorId, so these settings must be filled before those calls are made. Every method
 * catches exceptions from its request and parsing and returns a fallback instead: an empty string,
 * "false", null, an object with blank or null fields, or a list holding one blank item. Some
 * methods first show a loading dialog or an alert.
 */
using Acr.UserDialogs;
using System.Collections.ObjectModel;
using VELVERO.Helpers;
using Newtonsoft.Json;
using VELVERO.Models;

namespace VELVERO.Service
{
	public partial class ServiceApi
    {

		/// <summary>
		/// Posts the challenge id to resendKycOTP without a session header. The task carries no
		/// result, so callers can't tell success from failure. An exception only closes the loading
		/// dialog, and the task still completes normally.
		/// </summary>
		public async Task ResendKYCOTPTask(string challenge)
		{
            try
            {
                HttpClientHandler handler = new HttpClientHandler();
                using var client = new HttpClient(handler);
                // The dialog opens before the request. Both the success path and the catch close
                // it, so a thrown request doesn't leave it on screen.
                UserDialogs.Instance.ShowLoading("Resending…");

                var data = new Dictionary<string, string>
                {
                    {"challengeId", challenge},
                };
                var content = new FormUrlEncodedContent(data);
                var response = await client.PostAsync(Constants.ApiAddress + "resendKycOTP", content);
                UserDialogs.Instance.HideLoading();
                var responseString = await response.Content.ReadAsStringAsync();

            }

            catch (Exception ex)
            {
                UserDialogs.Instance.HideLoading();
            }

            
        }

        /// <summary>
        /// Sends the OTP id and the user's answer to verifyKycOTP and returns the parsed
        /// VerifyKYCResponse. No session header is added.
        /// </summary>
        public async Task<VerifyKYCResponse> VerifyKYCOtpTask(PostOTPClass otp)
        {
            try 
            {
                HttpClientHandler handler = new HttpClientHandler();
                using var client = new HttpClient(handler);
                UserDialogs.Instance.ShowLoading("verifying account…");

                var data = new Dictionary<string, string>
                {
                    { "otpId", otp.otpId },
                    { "answer", otp.answer },
                };
                var content = new FormUrlEncodedContent(data);
                var response = await client.PostAsync(Constants.ApiAddress + "verifyKycOTP", content);
                // The dialog closes as soon as the POST returns, before the body is read. If
                // reading or parsing then throws, the catch calls HideLoading a second time.
                UserDialogs.Instance.HideLoading();
                var responseString = await response.Content.ReadAsStringAsync();
                var ret = JsonConvert.DeserializeObject<VerifyKYCResponse>(responseString);

                return ret;

            }
            catch (Exception ex)
            {
                UserDialogs.Instance.HideLoading();
                // Callers get this fallback whenever the request or parsing throws: id 0 and an
                // empty subscriberNumber, with the other fields left at their defaults.
                var placeholder = new VerifyKYCResponse()
                {
                    id = 0,
                    subscriberNumber = "",
                };
                return placeholder;
            }

            
        }

        /// <summary>
        /// Posts the OTP id and answer to verifyOTP and parses the reply as SubscriberSessionData.
        /// Unlike most calls in this class, it sends no sessionId header.
        /// </summary>
        public async Task<SubscriberSessionData> VerifyOtpTask(PostOTPClass otp)
        {
            try
            {
                HttpClientHandler handler = new HttpClientHandler();
                using var client = new HttpClient(handler);
             

                // The loading dialog opened here is not closed anywhere else in this method.
                UserDialogs.Instance.ShowLoading("verifying account…");

                var data = new Dictionary<string, string>
                {
                    { "otpId", otp.otpId },
                    { "answer", otp.answer },
                };
                var content = new FormUrlEncodedContent(data);
                var response = await client.PostAsync(Constants.ApiAddress + "verifyOTP", content);
                var responseString = await response.Content.ReadAsStringAsync();

                // A body of JSON null gives null here, and null is returned as it is. Only a
                // thrown exception leads to the placeholder below.
                var sessionData = JsonConvert.DeserializeObject<SubscriberSessionData>(responseString);

               


                return sessionData;

            }
            catch (Exception ex)
            {

                // The failure fallback has null id, subscriberId and fullnames, and active set to
                // false.
                var placeholder = new SubscriberSessionData()
                {
                    id = null,
                    subscriberId = null,
                    fullnames = null,
                    active = false,

                };
                return placeholder;
            }

            
        }



        /// <summary>
        /// Returns the server's reply as a plain string, or an empty string when the call or
        /// parsing fails. The request body is empty, so the sessionId header is the only input.
        /// </summary>
        public async Task<string> CheckZeroRating()
        {
            string accountType;
            try
            {
                HttpClientHandler handler = new HttpClientHandler();
                using var client = new HttpClient(handler);
                // Clears the User-Agent header so the request carries no client product string.
                client.DefaultRequestHeaders.UserAgent.Clear();
                
                // Settings.sessionId is sent as a custom header named sessionId. If it holds no
                // value yet, the request still goes out with whatever it contains.
                client.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);


                UserDialogs.Instance.ShowLoading("Fetching account details…");
                // An empty dictionary still yields a valid form body of length zero, so the
                // endpoint receives a POST with no fields.
                var data = new Dictionary<string, string>
                {

                };
                var content = new FormUrlEncodedContent(data);
                var response = await client.PostAsync(Constants.ApiAddress + "checkZeroRating", content);
                UserDialogs.Instance.HideLoading();
                var responseString = await response.Content.ReadAsStringAsync();
                // The body must be a JSON string literal. A quoted word such as "abc" becomes abc.
                // An unquoted word is not valid JSON, so parsing throws and the catch returns an
                // empty string.
                accountType = JsonConvert.DeserializeObject<string>(responseString);


            }
            catch (Exception ex)
            {
                UserDialogs.Instance.HideLoading();
                // An empty string marks failure. It is distinct from any real value only if the
                // server never returns an empty string itself.
                accountType = "";


            }

            return accountType;
        }


        /// <summary>
        /// Returns "true" when the server's integer is above 0, else "false" (what the callers
        /// compare with); an empty string means the call or parsing failed.
        /// </summary>
        public async Task<string> CheckAgent()
        {
            string accountType;
            try
            {
                HttpClientHandler handler = new HttpClientHandler();
                using var client = new HttpClient(handler);
                client.DefaultRequestHeaders.UserAgent.Clear();

                // This call shows no loading dialog, unlike CheckZeroRating. The caller stays
                // responsive while it runs.
                client.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);


               
                var data = new Dictionary<string, string>
                {

                };
                var content = new FormUrlEncodedContent(data);
                // This endpoint sits under Constants.API, not Constants.ApiAddress like the other
                // account checks.
                var response = await client.PostAsync(Constants.API + "checkAgentFig", content);
                
                var responseString = await response.Content.ReadAsStringAsync();
                // Example: a body of 3 parses to 3 and gives "true". A body of 0 or -1 gives
                // "false". A body like "yes" can't become an int, so it throws and the result is
                // "".
                var SessionData = JsonConvert.DeserializeObject<int>(responseString);
                accountType = SessionData > 0 ? "true" : "false";


            }
            catch (Exception ex)
            {
                 accountType = "";


            }

            return accountType;
        }


        /// <summary>
        /// Asks checkKYCStatus for the subscriber's KYC state and returns the status field of the
        /// parsed KYCStatus. Besides the session it sends a debug header and the initiatorId
        /// header.
        /// </summary>
        public async Task<string> CheckForKyc() {
            string status;

            try
            {
                HttpClientHandler handler = new HttpClientHandler();

                using var client = new HttpClient(handler);
                client.DefaultRequestHeaders.UserAgent.Clear();
                client.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);
                client.DefaultRequestHeaders.Add("debug", "yes");
                // Settings.initiatorId goes alongside the session id. Callers should have it set
                // before asking for KYC status.
                client.DefaultRequestHeaders.Add("initiatorId", Settings.initiatorId);
                var data = new Dictionary<string, string>
                {
                    
                };

                var content = new FormUrlEncodedContent(data);
                var response = await client.PostAsync(Constants.ApiAddress + "checkKYCStatus", content);
                var responseString = await response.Content.ReadAsStringAsync();
                var ret = JsonConvert.DeserializeObject<KYCStatus>(responseString);

                // If the body is JSON null, ret is null and this line throws
                // NullReferenceException. The catch turns that into an empty status.
                status = ret.status;
            }

            catch (Exception ex)
            {
                // Any failure, including a non-JSON body or a missing object, gives an empty
                // string.
                status = "";


            }

            return status;
        }

        /// <summary>
        /// Same headers and empty form as CheckForKyc, but against checkifDevice, with the reply
        /// parsed as a bare JSON string.
        /// </summary>
        public async Task<string> CheckIfCellphone()
        {
            string status;

            try
            {
                HttpClientHandler handler = new HttpClientHandler();

                using var client = new HttpClient(handler);
                client.DefaultRequestHeaders.UserAgent.Clear();
                client.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);
                client.DefaultRequestHeaders.Add("debug", "yes");
                client.DefaultRequestHeaders.Add("initiatorId", Settings.initiatorId);
                var data = new Dictionary<string, string>
                {
                    
                };

                var content = new FormUrlEncodedContent(data);
                var response = await client.PostAsync(Constants.ApiAddress + "checkifDevice", content);
                var responseString = await response.Content.ReadAsStringAsync();
                var ret = JsonConvert.DeserializeObject<string>(responseString);

                // A body of JSON null gives a null status here rather than "". Callers comparing
                // against "" alone would miss that case.
                status = ret;
            }

            catch (Exception ex)
            {
                status = "";


            }

            return status;
        }

        /// <summary>
        /// Queries checkSmega with the same headers as CheckForKyc and returns the server's string.
        /// </summary>
        public async Task<string> CheckForSmega()
        {
            string status;

            try
            {
                HttpClientHandler handler = new HttpClientHandler();

                using var client = new HttpClient(handler);
                client.DefaultRequestHeaders.UserAgent.Clear();
                client.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);
                client.DefaultRequestHeaders.Add("debug", "yes");
                client.DefaultRequestHeaders.Add("initiatorId", Settings.initiatorId);
                var data = new Dictionary<string, string>
                {
                    
                };

                var content = new FormUrlEncodedContent(data);
                var response = await client.PostAsync(Constants.ApiAddress + "checkSmega", content);
                var responseString = await response.Content.ReadAsStringAsync();
                var ret = JsonConvert.DeserializeObject<string>(responseString);

                status = ret;
            }

            catch (Exception ex)
            {
                // Unlike the sibling checks, failure returns "false" rather than "". A caller
                // comparing with "true" treats a failed call the same as a negative answer.
                status = "false";


            }

            return status;
        }



        /// <summary>
        /// Starts a recharge with only the amount in the form; the sessionId header is its only
        /// other input. The reply is parsed into a RechargeResult.
        /// </summary>
        public async Task<RechargeResult> payWithFingerprint(QuickRecharge quicky)
        {
            try
            {
                HttpClientHandler handler = new HttpClientHandler();

                using var client = new HttpClient(handler);
                client.DefaultRequestHeaders.UserAgent.Clear();
                client.DefaultRequestHeaders.Add("sessionId", Helpers.Settings.sessionId);
                UserDialogs.Instance.ShowLoading("Recharging…");
                var data = new Dictionary<string, string>
                {

                    { "amount", quicky.amount },


                };
                var content = new FormUrlEncodedContent(data);
                var response = await client.PostAsync(Constants.ApiAddress + "payWithFingerprint", content);
                // The dialog is closed before the body is read. A parse failure still reaches the
                // catch, which closes it again and alerts the user.
                UserDialogs.Instance.HideLoading();
                var responseString = await response.Content.ReadAsStringAsync();
                var ret = JsonConvert.DeserializeObject<RechargeResult>(responseString);


                return ret;

            }
            catch (Exception ex)
            {
                UserDialogs.Instance.HideLoading();
                // The alert is awaited, so the fallback is returned only after the user dismisses
                // it. The fallback's url is null, and other fields keep their defaults.
                await Application.Current.MainPage.DisplayAlert("", "There was an error with your request, please try again", "ok");
                var placeholder = new RechargeResult()
                {url=null };
                return placeholder; 
            }
        }

        /// <summary>
        /// Posts the phone number, session id, creation date and last-active fields of the given
        /// AccountSession to linkAccount. It returns the server's AccountSession, or one with null
        /// SessionId and PhoneNumber on failure.
        /// </summary>
        public async Task<AccountSession> AddNewAccountTask(AccountSession otp)
        {
            try
            {
                HttpClientHandler handler = new HttpClientHandler();

                using var client = new HttpClient(handler);
                client.DefaultRequestHeaders.UserAgent.Clear();
                // The header uses the current Settings.sessionId, while the form's SessionId comes
                // from the passed object. The two may differ.
                client.DefaultRequestHeaders.Add("sessionId", Helpers.Settings.sessionId);
                UserDialogs.Instance.ShowLoading("Verifying…");
                var data = new Dictionary<string, string>
                {

                    { "PhoneNumber", otp.PhoneNumber },
                    { "SessionId", otp.SessionId },
                    { "creationDate", otp.creationDate },
                    { "lastActive", otp.lastActive }


                };
                var content = new FormUrlEncodedContent(data);
                var response = await client.PostAsync(Constants.ApiAddress + "linkAccount", content);
                // The dialog closes right after the POST, so the parse failure handled below needs
                // no HideLoading of its own.
                UserDialogs.Instance.HideLoading();
                var responseString = await response.Content.ReadAsStringAsync();
                // The inner try catches only parse errors, which are logged to the console with no
                // alert. Network and read errors fall through to the outer catch, which does show
                // an alert.
                try
                {
                   
                        var ret = JsonConvert.DeserializeObject<AccountSession>(responseString);
                        return ret;
                    
                  


                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    var placeholder = new AccountSession()
                    {
                        SessionId = null,
                        PhoneNumber = null,


                    };

                    return placeholder;
                }

               
            }
            catch (Exception ex)
            {
                // Reached when the POST or body read throws. HideLoading is called here because
                // the success-path call at the top may not have run.
                UserDialogs.Instance.HideLoading();
                await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");
                var placeholder = new AccountSession()
                {
                    SessionId = null,
                    PhoneNumber = null,


                };
                return placeholder;
            }
        }
        /// <summary>
        /// Registers a company subscriber at the company endpoint. It sends both the sessionId and
        /// initiatorId headers and shows no loading dialog. The server's reply is parsed back into
        /// KYCCompany.
        /// </summary>
        public async Task<KYCCompany> AddNewConpanySubscriberSimTask(KYCCompany kycSubscriber)
        {
            try
            {
                HttpClientHandler handler = new HttpClientHandler();

                using var client = new HttpClient(handler);
                client.DefaultRequestHeaders.UserAgent.Clear();
                client.DefaultRequestHeaders.Add("sessionId", Helpers.Settings.sessionId);
                 client.DefaultRequestHeaders.Add("initiatorId", Settings.initiatorId);
                // The model's Company-prefixed properties map to shorter form keys. For example,
                // CompanyJuristicPerson goes as juristicPerson and CompanyUIN as UIN; only
                // CompanyName keeps its own name.
                var data = new Dictionary<string, string>
                {
                    
                    { "juristicPerson", kycSubscriber.CompanyJuristicPerson },
                    { "CompanyName", kycSubscriber.CompanyName },

                    { "UIN", kycSubscriber.CompanyUIN },
                    { "ContactNumber", kycSubscriber.CompanyContactNumber },

                    { "PostalAddress", kycSubscriber.CompanyPostalAddress },
                    { "PhysicalAddress", kycSubscriber.CompanyPhysicalAddress }

                    
                };
                var content = new FormUrlEncodedContent(data);
                var response = await client.PostAsync(Constants.ApiAddress + "company", content);

                var responseString = await response.Content.ReadAsStringAsync();
                try
                {
                    
                        // Parse errors go to the inner catch. There the user sees an alert and
                        // gets a placeholder with null CompanyName and CompanyUIN.
                        var ret = JsonConvert.DeserializeObject<KYCCompany>(responseString);
                        return ret;
                    

                  
                }
                catch (Exception ex)
                {
                    await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");
                    Console.WriteLine(ex);
                    var placeholder = new KYCCompany()
                    {
                        CompanyName = null,
                        CompanyUIN = null


                    };

                    return placeholder;
                }

                
            }
            catch (Exception ex)
            {
                // Request failures also alert before returning the same null-named placeholder. A
                // caller can't tell a network error from a bad body by the result alone.
                await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");
                var placeholder = new KYCCompany()
                {
                    CompanyName = null,
                    CompanyUIN = null


                };
                return placeholder;

            }
        }



        /// <summary>
        /// Sends the given phone number as SubscriberNumber to initiateByOtp and returns the
        /// server's VerifyKYCResp.
        /// </summary>
        public async Task<VerifyKYCResp> VerifyKYCNumberTask(VerifyxNumber kycSubscriber)
        {
            try
            {
                HttpClientHandler handler = new HttpClientHandler();

                using var client = new HttpClient(handler);
                client.DefaultRequestHeaders.UserAgent.Clear();
                client.DefaultRequestHeaders.Add("sessionId", Helpers.Settings.sessionId);
                var data = new Dictionary<string, string>
                {

                    { "SubscriberNumber", kycSubscriber.PhoneNumber },
                   

                };
                var content = new FormUrlEncodedContent(data);
                var response = await client.PostAsync(Constants.ApiAddress + "initiateByOtp", content);

                var responseString = await response.Content.ReadAsStringAsync();
                try
                {

                    // Both catches return id 0 and an empty subscriberNumber, after an alert. The
                    // inner catch also writes the exception to the console.
                    var ret = JsonConvert.DeserializeObject<VerifyKYCResp>(responseString);
                    return ret;



                }
                catch (Exception ex)
                {
                    await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");
                    Console.WriteLine(ex);
                    var placeholder = new VerifyKYCResp()
                    {
                        id = 0,
                        subscriberNumber = "",

                    };

                    return placeholder;
                }

            }
            catch (Exception ex)
            {
                await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");
                var placeholder = new VerifyKYCResp()
                {
                    id = 0,
                    subscriberNumber = "",
                };

                return placeholder;

            }
        }



        /// <summary>
        /// Loads support type categories from the support base address (Constants.ApiSupport),
        /// sending only the session header and an empty form.
        /// </summary>
        public async Task<ObservableCollection<SupportType>> GetSupportTypesTask()
        {
            try
            {
                HttpClientHandler handler = new HttpClientHandler();

                using var client = new HttpClient(handler);
                client.DefaultRequestHeaders.UserAgent.Clear();
                client.DefaultRequestHeaders.Add("sessionId", Helpers.Settings.sessionId);
                var data = new Dictionary<string, string>
                {



                };
                var content = new FormUrlEncodedContent(data);
                var response = await client.PostAsync(Constants.ApiSupport + "getTypeCategories", content);

                var responseString = await response.Content.ReadAsStringAsync();
                try
                {

                    // A well-formed JSON array becomes the collection directly. A body of JSON
                    // null gives null rather than the placeholder list.
                    var ret = JsonConvert.DeserializeObject<ObservableCollection<SupportType>>(responseString);
                    return ret;



                }
                catch (Exception ex)
                {
                    await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");
                    Console.WriteLine(ex);
                    // On a parse failure the list holds exactly one SupportType with empty id and
                    // name. A caller sees a single blank entry, not an empty or null collection.
                    ObservableCollection<SupportType> placeholderList = new ObservableCollection<SupportType>();
                    var blank = new SupportType()
                    {
                        id = "",
                        name = "",

                    };
                    placeholderList.Add(blank);
                    return placeholderList;
                }

            }
            catch (Exception ex)
            {
                // Request failures return the same one-item blank list after the alert, so both
                // failure paths look the same to the caller.
                await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");
                ObservableCollection<SupportType> placeholderList = new ObservableCollection<SupportType>();
                var blank = new SupportType()
                {
                    id = "",
                    name = "",

                };
                placeholderList.Add(blank);
                return placeholderList;

            }
        }



        /// <summary>
        /// Lists the current session's support cases from listCases under Constants.ApiSupport. It
        /// returns the parsed CaseData collection, or a single blank case on failure.
        /// </summary>
        public async Task<ObservableCollection<CaseData>> GetSupportCases()
        {
            try
            {
                HttpClientHandler handler = new HttpClientHandler();

                using var client = new HttpClient(handler);
                client.DefaultRequestHeaders.UserAgent.Clear();
                client.DefaultRequestHeaders.Add("sessionId", Helpers.Settings.sessionId);
                var data = new Dictionary<string, string>
                {
                    

                };
                var content = new FormUrlEncodedContent(data);
                var response = await client.PostAsync(Constants.ApiSupport + "listCases", content);

                var responseString = await response.Content.ReadAsStringAsync();
                try
                {

                    var ret = JsonConvert.DeserializeObject<ObservableCollection<CaseData>>(responseString);
                    return ret;



                }
                catch (Exception ex)
                {
                    await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");
                    Console.WriteLine(ex);
                    ObservableCollection<CaseData> placeholderList = new ObservableCollection<CaseData>();
                    // The failure item sets only problem to an empty string; its other CaseData
                    // fields stay at their defaults.
                    var blank = new CaseData()
                    {
                        problem = "",


                    };
                    placeholderList.Add(blank);
                    return placeholderList;
                }


            }
            catch (Exception ex)
            {
                await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");
                ObservableCollection<CaseData> placeholderList = new ObservableCollection<CaseData>();
                var blank = new CaseData()
                {
                    problem = "",


                };
                // The request-failure path builds the same single blank CaseData as the
                // parse-failure path above.
                placeholderList.Add(blank);
                return placeholderList;

            }
        }


        /// <summary>
        /// Fetches the problem categories for one support type. supportTypeId is posted as typeId,
        /// and the reply is parsed as a SupportProblemData collection.
        /// </summary>
        public async Task<ObservableCollection<SupportProblemData>> GetProblemCategoriesTask(string supportTypeId)
        {
            try
            {
                HttpClientHandler handler = new HttpClientHandler();

                using var client = new HttpClient(handler);
                client.DefaultRequestHeaders.UserAgent.Clear();
                client.DefaultRequestHeaders.Add("sessionId", Helpers.Settings.sessionId);
                var data = new Dictionary<string, string>
                {
                    { "typeId", supportTypeId }


                };
                var content = new FormUrlEncodedContent(data);
                var response = await client.PostAsync(Constants.ApiSupport + "getProblemCategories", content);

                var responseString = await response.Content.ReadAsStringAsync();
                try
                {

                    var ret = JsonConvert.DeserializeObject<ObservableCollection<SupportProblemData>>(responseString);
                    return ret;



                }
                catch (Exception ex)
                {
                    await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");
                    Console.WriteLine(ex);
                    ObservableCollection<SupportProblemData> placeholderList = new ObservableCollection<SupportProblemData>();
                    // On failure callers get one SupportProblemData with empty id and name instead
                    // of an error.
                    var blank = new SupportProblemData()
                    {
                        id ="",
                        name = "",

                    };
                    placeholderList.Add(blank);
                    return placeholderList;
                }

                
            }
            catch (Exception ex)
            {
                await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");
                ObservableCollection<SupportProblemData> placeholderList = new ObservableCollection<SupportProblemData>();
                var blank = new SupportProblemData()
                {
                    id = "",
                    name = "",

                };
                placeholderList.Add(blank);
                return placeholderList;

            }
        }




        /// <summary>
        /// Logs a support case and returns the server's string reply; null is returned when the
        /// call or parsing fails.
        /// </summary>
        public async Task<string> AddCaseTask(CaseRequest mcase)
        {
            try
            {
                HttpClientHandler handler = new HttpClientHandler();

                using var client = new HttpClient(handler);
                client.DefaultRequestHeaders.UserAgent.Clear();
                client.DefaultRequestHeaders.Add("sessionId", Helpers.Settings.sessionId);
                // Each of the seven CaseRequest properties is sent under a form key with the same
                // name. The whole request object is flattened into one POST to addCase.
                var data = new Dictionary<string, string>
                {

                    { "problemId", mcase.problemId },
                    { "description", mcase.description },
                    { "contactNumber", mcase.contactNumber },
                    { "email", mcase.email },
                    { "numberBeingReported", mcase.numberBeingReported },
                    { "physicalAddress", mcase.physicalAddress },
                    { "plotNumber", mcase.plotNumber } 


                };
                var content = new FormUrlEncodedContent(data);
                // addCase sits under Constants.ApiSupport, like the other support calls.
                var response = await client.PostAsync(Constants.ApiSupport + "addCase", content);

                var responseString = await response.Content.ReadAsStringAsync();
                try
                {

                    // The reply must be a JSON string literal; any other body ends in the catch
                    // and yields null.
                    var ret = JsonConvert.DeserializeObject<string>(responseString);
                    return ret;



                }
                catch (Exception ex)
                {
                    // Parse failures alert, log the exception and return null.
                    await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");
                    Console.WriteLine(ex);                   
                        return null;
                }

                
            }
            catch (Exception ex)
            {
                // Request failures alert and return null, without logging.
                await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");
                return null;

            }
        }





        /// <summary>
        /// Registers SMEGA details for a foreign subscriber: next-of-kin name, contact number,
        /// relationship and source of funds. It returns the server's SMEGAkyc, or one with null kin
        /// names on failure.
        /// </summary>
        public async Task<SMEGAkyc> AddNewForeignerSMEGATask(SMEGAkyc kycSubscriber)
        {
            try
            {
                HttpClientHandler handler = new HttpClientHandler();

                using var client = new HttpClient(handler);
                client.DefaultRequestHeaders.UserAgent.Clear();
                client.DefaultRequestHeaders.Add("sessionId", Helpers.Settings.sessionId);
                var data = new Dictionary<string, string>
                {
                    { "KinFirstName", kycSubscriber.KinFirstName },
                    { "KinLastName", kycSubscriber.KinLastName },
                    { "KinContactNumber", kycSubscriber.KinContactNumber },
                    { "Relationship", kycSubscriber.Relationship },
                    { "sourceFunds", kycSubscriber.SourceofFunds },
                    { "initiatorId", Settings.initiatorId }
                };
                var content = new FormUrlEncodedContent(data);
                var response = await client.PostAsync(Constants.ApiAddress + "registerSMEGA", content);

                var responseString = await response.Content.ReadAsStringAsync();
                try
                {


                    // The reply is parsed back into SMEGAkyc. A parse error leads to an alert, a
                    // console log and a placeholder whose KinFirstName and KinLastName are null.
                    var ret = JsonConvert.DeserializeObject<SMEGAkyc>(responseString);
                    return ret;
                }
                catch (Exception ex)
                {
                    await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");
                    Console.WriteLine(ex);
                    var placeholder = new SMEGAkyc()
                    {
                        KinFirstName = null,
                        KinLastName = null


                    };

                    return placeholder;
                }
                
            }
            catch (Exception ex)
            {
                // Network or read failures alert and return the same placeholder. Unlike the parse
                // path, they write nothing to the console.
                await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");
                var placeholder = new SMEGAkyc()
                {
                    KinFirstName = null,
                    KinLastName = null


                };
                return placeholder;

            }
        }


    }
}
