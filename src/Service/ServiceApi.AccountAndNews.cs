/*
 * Fetches account, billing, balance, payment, greeting, advertisement and news data from the
 * backend, and redeems vouchers, parsing each JSON reply into a model with Newtonsoft.Json. The
 * account-specific calls send Settings.sessionId in a sessionId header on a freshly built
 * HttpClient, and five of them first await CheckSessionValidity. The news and advertisement lists
 * are read from Constants.BaseApiAddress and send no session header. Each method wraps its request
 * in an outer try for transport and status failures and its parsing in an inner try. Both paths
 * return a placeholder object or collection, so bound views still receive a non-empty result. Most
 * failure paths also await a DisplayAlert on Application.Current.MainPage, and an expired session
 * replaces MainPage with the login screen in every session-checked method except GetBalancesTask.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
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
        /// <summary>
        /// Returns the signed-in user's vandalism reports. On success the parsed collection is
        /// returned as is. Every failure, an expired session included, returns a one-item
        /// collection whose item has null description and imageUrl. Callers should therefore test
        /// for that item rather than for an empty list.
        /// </summary>
        public async Task<ObservableCollection<Vandalism>> GetVandalismListTask()
        {
            // The session check is awaited before any request is built. A false result skips the
            // network entirely and runs the else branch, which also resets navigation to the login
            // screen.
            if (await CheckSessionValidity())
            {
                try
                {
                    HttpClient refreshClient = new HttpClient(new HttpClientHandler());
                    refreshClient.DefaultRequestHeaders.UserAgent.Clear();
                    // The token is sent as a custom header named sessionId, not as a cookie or
                    // Authorization header. Clearing UserAgent beforehand means no default
                    // User-Agent value goes with this request.
                    refreshClient.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);

                    // GetStringAsync throws on a connection failure or a non-success status code.
                    // Both cases skip the parser and land in the outer catch, not the inner one.
                    string content = await refreshClient.GetStringAsync(Constants.ApiAddress + "getMyVandalisms/0/3");

                    try
                    {
                        // If the body is the JSON literal null, DeserializeObject returns null
                        // without throwing. That null goes to the caller instead of the
                        // placeholder.
                        var result = JsonConvert.DeserializeObject<ObservableCollection<Vandalism>>(content);

                        return result;
                    }
                    catch (Exception ex)
                    {
                        // The inner catch is reached only when the body is not valid JSON for this
                        // collection type. The alert is awaited, so the placeholder is returned
                        // only after the user dismisses the dialog.
                        await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");

                        var result = new ObservableCollection<Vandalism>();
                        var vandalism = new Vandalism()
                        {
                            description = null,
                            imageUrl = null
                        };
                        result.Add(vandalism);

                        return result;
                    }
                }
                catch (Exception ex)
                {
                    // The outer catch shows the same alert text and returns the same placeholder
                    // as a parse failure. The caller cannot tell a network or status error from a
                    // malformed body.
                    await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");

                    var result = new ObservableCollection<Vandalism>();
                    var vandalism = new Vandalism()
                    {
                        description = null,
                        imageUrl = null
                    };
                    result.Add(vandalism);

                    return result;
                }
            }
            else
            {
                // The alert is awaited on the current page before MainPage is replaced. Assigning
                // a new MainPage drops the existing navigation stack, and the new root is a
                // NavigationPage holding LoginScreen.
                await Application.Current.MainPage.DisplayAlert("Session Expired", "Please login again to renew your session, please try again", "ok");
                Application.Current.MainPage = new NavigationPage(new Features.Login.LoginScreen.LoginScreen());

                // The placeholder is still returned after the redirect, so the awaiting caller
                // resumes with a non-null, one-item list.
                var result = new ObservableCollection<Vandalism>();
                var vandalism = new Vandalism()
                {
                    description = null,
                    imageUrl = null
                };
                result.Add(vandalism);

                return result;
            }


        }

        /// <summary>
        /// Reads the INVESTOR news list. There is no session check and no sessionId header, so the
        /// request carries nothing tied to the login. Any failure returns one StockNews with an
        /// empty titleTwo and a null imageUrl.
        /// </summary>
        public async Task<ObservableCollection<StockNews>> GetStockNewsItemsInvestor()
        {
            try
            {
                HttpClient client = new HttpClient(new HttpClientHandler());


                // This path is built on Constants.BaseApiAddress, not Constants.ApiAddress, which
                // the session-checked calls use.
                string content = await client.GetStringAsync(Constants.BaseApiAddress + "listNewsByType/INVESTOR");

                try
                {
                    var result = JsonConvert.DeserializeObject<ObservableCollection<StockNews>>(content);

                    return result;
                }
                catch (Exception ex)
                {
                    // Both catches in this method alert the user. Neither writes the exception
                    // anywhere.
                    await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");

                    var result = new ObservableCollection<StockNews>();
                    var news = new StockNews()
                    {
                        titleTwo = "",
                        imageUrl = null
                    };
                    result.Add(news);

                    return result;
                }
            }
            catch (Exception ex)
            {
                await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");

                var result = new ObservableCollection<StockNews>();
                var news = new StockNews()
                {
                    titleTwo = "",
                    imageUrl = null
                };
                result.Add(news);

                return result;
            }
        }


        /// <summary>
        /// Same as the investor feed, but for the VELVERO_FOUNDATION news type. Only the type
        /// segment of the path differs.
        /// </summary>
        public async Task<ObservableCollection<StockNews>> GetStockNewsItemsTaskFoundation()
        {
            try
            {
                HttpClient client = new HttpClient(new HttpClientHandler());


                string content = await client.GetStringAsync(Constants.BaseApiAddress + "listNewsByType/VELVERO_FOUNDATION");

                try
                {
                    var result = JsonConvert.DeserializeObject<ObservableCollection<StockNews>>(content);

                    return result;
                }
                catch (Exception ex)
                {
                    await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");

                    var result = new ObservableCollection<StockNews>();
                    var news = new StockNews()
                    {
                        titleTwo = "",
                        imageUrl = null
                    };
                    result.Add(news);

                    return result;
                }
            }
            catch (Exception ex)
            {
                await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");
                // Only this outer catch logs the exception. A parse failure in the inner catch is
                // alerted but not logged.
                Console.WriteLine(ex);

                var result = new ObservableCollection<StockNews>();
                var news = new StockNews()
                {
                    titleTwo = "",
                    imageUrl = null
                };
                result.Add(news);

                return result;
            }
        }

        /// <summary>
        /// Reads the combined company news list from BaseApiAddress with no session header.
        /// Failures are only written to the console, with no alert, so the screen silently gets the
        /// one-item placeholder.
        /// </summary>
        public async Task<ObservableCollection<StockNews>> GetStockNewsItemsTaskCompany()
        {
            try
            {
                HttpClient client = new HttpClient(new HttpClientHandler());


                string content = await client.GetStringAsync(Constants.BaseApiAddress + "listVelveroAndCompanyNews");

                try
                {
                    var result = JsonConvert.DeserializeObject<ObservableCollection<StockNews>>(content);

                    return result;
                }
                catch (Exception ex)
                {
                    // No DisplayAlert here, unlike the investor and foundation feeds, so the user
                    // sees only the placeholder entry.
                    Console.WriteLine(ex);
                    var result = new ObservableCollection<StockNews>();
                    var news = new StockNews()
                    {
                        titleTwo = "",
                        imageUrl = null
                    };
                    result.Add(news);

                    return result;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                var result = new ObservableCollection<StockNews>();
                var news = new StockNews()
                {
                    titleTwo = "",
                    imageUrl = null
                };
                result.Add(news);

                return result;
            }
        }

        /// <summary>
        /// Returns the bill summary from getBill_alt behind a session check and a loading overlay.
        /// Every failure returns a BillSummary with balance and all four pastDue buckets set to 0,
        /// so callers cannot tell a failure from a genuinely empty bill by the values alone.
        /// </summary>
        public async Task<BillSummary> GetBillAltTask()
        {

            if (await CheckSessionValidity())
            {
                try
                {
                    HttpClientHandler handler = new HttpClientHandler();

                    // The using block disposes the client, and with it the handler it was given,
                    // when the block exits. This includes when an exception leaves the block for
                    // the outer catch.
                    using (var client = new HttpClient(handler))
                    {
                        client.DefaultRequestHeaders.UserAgent.Clear();
                        client.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);
                        // The overlay must be hidden on every exit. The success path hides it
                        // right after the GET, and the outer catch hides it when the GET itself
                        // throws.
                        UserDialogs.Instance.ShowLoading("Processing…");
                        string content = await client.GetStringAsync($"{Constants.ApiAddress}getBill_alt");

                        // The overlay is hidden before parsing, so it is already gone when the
                        // inner catch awaits its alert.
                        UserDialogs.Instance.HideLoading();

                        try
                        {
                            var result = Newtonsoft.Json.JsonConvert.DeserializeObject<BillSummary>(content);

                            UserDialogs.Instance.HideLoading();

                            return result;
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex);

                            await Application.Current.MainPage.DisplayAlert("", "There was an error with your request, please try again", "ok");

                            var error = new BillSummary()
                            {
                                balance = 0,
                                pastDue30 = 0,
                                pastDue60 = 0,
                                pastDue120 = 0,
                                pastDue120plus = 0
                            };

                            return error;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // This catch is reached when the GET throws before the earlier HideLoading has
                    // run. The overlay is dismissed here first so the alert is not shown beneath
                    // it.
                    UserDialogs.Instance.HideLoading();
                    await Application.Current.MainPage.DisplayAlert("", "There was an error with your request, please try again", "ok");

                    var error = new BillSummary()
                    {
                        balance = 0,
                        pastDue30 = 0,
                        pastDue60 = 0,
                        pastDue120 = 0,
                        pastDue120plus = 0
                    };

                    return error;
                }
            }
            else
            {
                // Same expired-session handling as the vandalism call: the alert is awaited,
                // MainPage becomes the login screen, and a zeroed summary is still returned.
                await Application.Current.MainPage.DisplayAlert("Session Expired", "Please login again to renew your session, please try again", "ok");
                Application.Current.MainPage = new NavigationPage(new Features.Login.LoginScreen.LoginScreen());


                var error = new BillSummary()
                {
                    balance = 0,
                    pastDue30 = 0,
                    pastDue60 = 0,
                    pastDue120 = 0,
                    pastDue120plus = 0
                };

                return error;
            }

        }

        /// <summary>
        /// Redeems a voucher. quicky.amount is posted as the form field voucherNumber to
        /// voucherRecharge. Every failure returns wasRechargePerformed = false with all other
        /// fields null, so callers should check that flag before reading the dates or face values.
        /// </summary>
        public async Task<VoucherRechargeResult> QuickVoucherRechargeTask(QuickRecharge quicky)
        {

            if (await CheckSessionValidity())
            {
                try
                {
                    HttpClientHandler handler = new HttpClientHandler();

                    using (var client = new HttpClient(handler))
                    {
                        client.DefaultRequestHeaders.UserAgent.Clear();
                        client.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);
                        // The overlay text embeds the amount: an amount of "1234" shows
                        // "Processing 1234...!". If quicky is null, this dereference throws inside
                        // the try and the outer catch handles it.
                        UserDialogs.Instance.ShowLoading("Processing " + quicky.amount + "...!");

                        Dictionary<string, string> audienceSearchKeys = new Dictionary<string, string>
                        {
                            { "voucherNumber", quicky.amount }
                        };

                        // FormUrlEncodedContent sets the application/x-www-form-urlencoded content
                        // type and escapes the value. For example, "12 34" is sent as
                        // voucherNumber=12+34.
                        var jms = new FormUrlEncodedContent(audienceSearchKeys);

                        // Unlike GetStringAsync, PostAsync does not throw on a non-success status.
                        // An error response's body still reaches the parser and is returned as is
                        // if it parses as a VoucherRechargeResult. Only an unparseable body goes
                        // to the inner catch.
                        HttpResponseMessage komo = await client.PostAsync($"{Constants.ApiAddress}voucherRecharge", jms);

                        // The overlay is hidden before the body is read. A failure while reading
                        // or parsing then raises its alert with no overlay on screen.
                        UserDialogs.Instance.HideLoading();
                        string content = await komo.Content.ReadAsStringAsync();
                        try
                        {
                            var result = Newtonsoft.Json.JsonConvert.DeserializeObject<VoucherRechargeResult>(content);

                            UserDialogs.Instance.HideLoading();

                            return result;
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex);

                            await Application.Current.MainPage.DisplayAlert("", "There was an error with your request, please try again", "ok");

                            var error = new VoucherRechargeResult()
                            {
                                wasRechargePerformed = false,
                                originalFaceValue = null,
                                convertedFaceValue = null,
                                numberOfDaySinceLastQualifyingRchg = null,
                                nextRechargeDate = null,
                                rechargeWindow = null
                            };

                            return error;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // This covers failures raised while the overlay is still up, such as a null
                    // argument or a failed send. A failure while reading the body also lands here,
                    // after the overlay was already hidden.
                    UserDialogs.Instance.HideLoading();
                    await Application.Current.MainPage.DisplayAlert("", "There was an error with your request, please try again", "ok");

                    var error = new VoucherRechargeResult()
                    {
                        wasRechargePerformed = false,
                        originalFaceValue = null,
                        convertedFaceValue = null,
                        numberOfDaySinceLastQualifyingRchg = null,
                        nextRechargeDate = null,
                        rechargeWindow = null
                    };

                    return error;
                }
            }
            else
            {
                // Expired session: the alert is awaited, navigation is reset to the login screen,
                // and a not-performed result is returned.
                await Application.Current.MainPage.DisplayAlert("Session Expired", "Please login again to renew your session, please try again", "ok");
                Application.Current.MainPage = new NavigationPage(new Features.Login.LoginScreen.LoginScreen());


                var error = new VoucherRechargeResult()
                {
                    wasRechargePerformed = false,
                    originalFaceValue = null,
                    convertedFaceValue = null,
                    numberOfDaySinceLastQualifyingRchg = null,
                    nextRechargeDate = null,
                    rechargeWindow = null
                };

                return error;
            }

        }

        /// <summary>
        /// Reads the listAdvertisements list from BaseApiAddress into SubscriberData items, with no
        /// session check or header. Any failure returns one item with null fullnames and
        /// mobileNumber.
        /// </summary>
        public async Task<ObservableCollection<SubscriberData>> GetSubscriberDataTask()
        {
            try
            {

                HttpClient client = new HttpClient(new HttpClientHandler());

                string content = await client.GetStringAsync(Constants.BaseApiAddress + "listAdvertisements");

                try
                {
                    var result = JsonConvert.DeserializeObject<ObservableCollection<SubscriberData>>(content);

                    return result;
                }
                catch (Exception ex)
                {
                    // A parse failure is logged and alerted. A request failure in the outer catch
                    // is alerted but not logged.
                    Console.WriteLine(ex);
                    await Application.Current.MainPage.DisplayAlert("", "There was an error with your request, please try again", "ok");

                    var result = new ObservableCollection<SubscriberData>();
                    var news = new SubscriberData()
                    {
                        fullnames = null,
                        mobileNumber = null
                    };
                    result.Add(news);

                    return result;
                }
            }
            catch (Exception ex)
            {
                await Application.Current.MainPage.DisplayAlert("", "There was an error with your request, please try again", "ok");

                var result = new ObservableCollection<SubscriberData>();
                var news = new SubscriberData()
                {
                    fullnames = null,
                    mobileNumber = null
                };
                result.Add(news);

                return result;
            }
        }

        /// <summary>
        /// Sends the sessionId header but never calls CheckSessionValidity, so a stale session is
        /// not detected and never triggers the login redirect. Whatever the server returns goes
        /// through the same two catches. Both fallbacks carry an empty nickname and dayState.
        /// </summary>
        public async Task<GreetModel> GetGreetingsTask()
        {

            try
            {
                HttpClient refreshClient = new HttpClient(new HttpClientHandler());
                refreshClient.DefaultRequestHeaders.UserAgent.Clear();
                refreshClient.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);

                string content = await refreshClient.GetStringAsync(Constants.ApiAddress + "greet");

                try
                {
                    var result = JsonConvert.DeserializeObject<GreetModel>(content);

                    return result;
                }
                catch (Exception ex)
                {
                    // A parse failure here is only logged, with no alert. A view bound to the
                    // greeting just shows empty text.
                    Console.WriteLine(ex);

                    var result = new GreetModel()
                    {
                        nickname = "",
                        dayState = ""
                    };
                    return result;
                }
            }
            catch (Exception ex)
            {
                // Only a transport or status failure alerts the user in this method.
                await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");

                var result = new GreetModel()
                {
                    nickname = "",
                    dayState = ""
                };
                return result;
            }
        }

        /// <summary>
        /// Returns a single SubscriberData for the signed-in account, not a collection. Every
        /// failure path, the expired-session redirect included, returns one object with null
        /// fullnames and mobileNumber.
        /// </summary>
        public async Task<SubscriberData> GetAccountDetailsTask()
        {
            if (await CheckSessionValidity())
            {
                try
                {
                    HttpClient refreshClient = new HttpClient(new HttpClientHandler());
                    refreshClient.DefaultRequestHeaders.UserAgent.Clear();
                    refreshClient.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);

                    string content = await refreshClient.GetStringAsync(Constants.ApiAddress + "getAccountDetails");

                    try
                    {
                        var result = JsonConvert.DeserializeObject<SubscriberData>(content);

                        return result;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex);
                        await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");

                        var result = new SubscriberData()
                        {
                            fullnames = null,
                            mobileNumber = null
                        };
                        return result;
                    }
                }
                catch (Exception ex)
                {
                    await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");

                    var result = new SubscriberData()
                    {
                        fullnames = null,
                        mobileNumber = null
                    };
                    return result;
                }
            }
            else
            {
                await Application.Current.MainPage.DisplayAlert("Session Expired", "Please login again to renew your session, please try again", "ok");
                Application.Current.MainPage = new NavigationPage(new Features.Login.LoginScreen.LoginScreen());

                var result = new SubscriberData()
                {
                    fullnames = null,
                    mobileNumber = null
                };
                return result;
            }

        }

        /// <summary>
        /// Returns the account's balances behind a session check. No path in this method alerts the
        /// user. The expired-session branch also does not redirect to login, unlike the other
        /// session-checked calls here.
        /// </summary>
        public async Task<ObservableCollection<Balance>> GetBalancesTask()
        {
            if (await CheckSessionValidity())
            {
                try
                {
                    HttpClient refreshClient = new HttpClient(new HttpClientHandler());
                    refreshClient.DefaultRequestHeaders.UserAgent.Clear();
                    refreshClient.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);

                    string content = await refreshClient.GetStringAsync(Constants.ApiAddress + "getBalances");

                    try
                    {
                        var result = JsonConvert.DeserializeObject<ObservableCollection<Balance>>(content);

                        return result;
                    }
                    catch (Exception ex)
                    {
                        // After logging a parse failure, the method builds the same four fixed
                        // placeholder balances used by every other failure path.
                        Console.WriteLine(ex);

                        var result = new ObservableCollection<Balance>();

                        // All four placeholders share balanceId 1, isCore true, paymentMode 0 and
                        // totalBalance 0, and differ only by name. Code that looks balances up by
                        // balanceId will find four matches. friendlyDisplay is "Error", so a view
                        // showing that field shows "Error" against each name.
                        var error1 = new Balance()
                        {
                            balanceId = 1,
                            totalBalance = 0,
                            isCore = true,
                            paymentMode = 0,
                            friendlyDisplay = "Error",
                            name = "Core Balance"
                        };
                        var error2 = new Balance()
                        {
                            balanceId = 1,
                            totalBalance = 0,
                            isCore = true,
                            paymentMode = 0,
                            friendlyDisplay = "Error",
                            name = "Data"
                        };
                        var error3 = new Balance()
                        {
                            balanceId = 1,
                            totalBalance = 0,
                            isCore = true,
                            paymentMode = 0,
                            friendlyDisplay = "Error",
                            name = "ON-NET Free Seconds"
                        };
                        var error4 = new Balance()
                        {
                            balanceId = 1,
                            totalBalance = 0,
                            isCore = true,
                            paymentMode = 0,
                            friendlyDisplay = "Error",
                            name = "SMS"
                        };

                        // The entries are added in a fixed order: Core Balance, Data, ON-NET Free
                        // Seconds, SMS. A view that indexes by position sees them in that order.
                        result.Add(error1);
                        result.Add(error2);
                        result.Add(error3);
                        result.Add(error4);
                        return result;
                    }
                }
                catch (Exception)
                {
                    var result = new ObservableCollection<Balance>();

                    var error1 = new Balance()
                    {
                        balanceId = 1,
                        totalBalance = 0,
                        isCore = true,
                        paymentMode = 0,
                        friendlyDisplay = "Error",
                        name = "Core Balance"
                    };
                    var error2 = new Balance()
                    {
                        balanceId = 1,
                        totalBalance = 0,
                        isCore = true,
                        paymentMode = 0,
                        friendlyDisplay = "Error",
                        name = "Data"
                    };
                    var error3 = new Balance()
                    {
                        balanceId = 1,
                        totalBalance = 0,
                        isCore = true,
                        paymentMode = 0,
                        friendlyDisplay = "Error",
                        name = "ON-NET Free Seconds"
                    };
                    var error4 = new Balance()
                    {
                        balanceId = 1,
                        totalBalance = 0,
                        isCore = true,
                        paymentMode = 0,
                        friendlyDisplay = "Error",
                        name = "SMS"
                    };

                    result.Add(error1);
                    result.Add(error2);
                    result.Add(error3);
                    result.Add(error4);
                    return result;
                }
            }
            else
            {
                // An invalid session returns the placeholder list without an alert and without
                // replacing MainPage. The caller gets the same four "Error" entries as for a
                // network failure.
                var result = new ObservableCollection<Balance>();

                var error1 = new Balance()
                {
                    balanceId = 1,
                    totalBalance = 0,
                    isCore = true,
                    paymentMode = 0,
                    friendlyDisplay = "Error",
                    name = "Core Balance"
                };
                var error2 = new Balance()
                {
                    balanceId = 1,
                    totalBalance = 0,
                    isCore = true,
                    paymentMode = 0,
                    friendlyDisplay = "Error",
                    name = "Data"
                };
                var error3 = new Balance()
                {
                    balanceId = 1,
                    totalBalance = 0,
                    isCore = true,
                    paymentMode = 0,
                    friendlyDisplay = "Error",
                    name = "ON-NET Free Seconds"
                };
                var error4 = new Balance()
                {
                    balanceId = 1,
                    totalBalance = 0,
                    isCore = true,
                    paymentMode = 0,
                    friendlyDisplay = "Error",
                    name = "SMS"
                };

                result.Add(error1);
                result.Add(error2);
                result.Add(error3);
                result.Add(error4);
                return result;
            }

        }

        /// <summary>
        /// Sends the sessionId header without first calling CheckSessionValidity. Both catches log
        /// the exception and await an alert. Each then returns one PaymentData with an empty
        /// paymentType, so callers should not treat the list's count as the number of real payment
        /// methods.
        /// </summary>
        public async Task<ObservableCollection<PaymentData>> GetPaymentMethodsTask()
        {
            try
            {
                HttpClient refreshClient = new HttpClient(new HttpClientHandler());
                refreshClient.DefaultRequestHeaders.UserAgent.Clear();
                refreshClient.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);

                string content = await refreshClient.GetStringAsync(Constants.ApiAddress + "getPaymentMethods");

                try
                {
                    var result = JsonConvert.DeserializeObject<ObservableCollection<PaymentData>>(content);

                    return result;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");

                    var result = new ObservableCollection<PaymentData>();
                    var error = new PaymentData()
                    {
                        paymentType = ""
                    };

                    result.Add(error);
                    return result;
                }
            }
            catch (Exception ex)
            {
                // Transport and status failures from GetStringAsync end up here, with the same
                // alert and placeholder as a parse failure.
                Console.WriteLine(ex);
                await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");

                var result = new ObservableCollection<PaymentData>();
                var error = new PaymentData()
                {
                    paymentType = ""
                };

                result.Add(error);
                return result;
            }
        }


    }
}
