/*
 * Fetches offer catalogues, Showmax packages and Showmax purchase history, transaction history and
 * football league data over HTTP, and submits prepaid bundle purchases. Every method builds its
 * own HttpClient, whose handler accepts a server certificate only when no SSL policy errors are
 * reported, and clears the User-Agent header. Most methods also attach the sessionId from
 * Helpers.Settings. Response bodies are parsed as JSON with Newtonsoft.Json into model types.
 * Exceptions are caught and are not passed to the caller: the method shows an alert on the current
 * MainPage and returns a placeholder, usually a one-item collection holding "Error: Failed to
 * load" or empty values.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Net.Security;
using System.Threading.Tasks;
using Acr.UserDialogs;
using VELVERO.Models;
using Microsoft.Maui.Controls;
using Newtonsoft.Json;

namespace VELVERO.Service;

public partial class ServiceApi
{

    /// <summary>
    /// Loads offer groups from the getOffers_alt endpoint. Two catch levels split the failures. The
    /// inner catch handles a body that Newtonsoft.Json cannot parse, and it also writes the
    /// exception to the console. The outer catch handles request failures such as a non-success
    /// status, which GetStringAsync raises as HttpRequestException. Both return one OffersParent
    /// named "Error: Failed to load" with a null imageUrl, so the caller gets a non-empty
    /// collection either way.
    /// </summary>
    public async Task<ObservableCollection<OffersParent>> GetOffersTask()
	{
        try
        {
            var handler = new HttpClientHandler();
            // The callback returns true only when the platform found no SSL policy errors. A
            // certificate with a name mismatch or an untrusted chain therefore fails the request,
            // which then lands in the outer catch.
            handler.ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;

            HttpClient client = new HttpClient(handler);

            // Clearing the User-Agent means the request carries no such header from this client.
            // The sessionId header added next takes the value stored in settings at the moment of
            // the call, not when the class was built.
            client.DefaultRequestHeaders.UserAgent.Clear();
            client.DefaultRequestHeaders.Add("sessionId", Helpers.Settings.sessionId);
            // The endpoint name is joined to the base address by plain string concatenation, so
            // any separating slash has to come from the base address.
            var uri = Constants.ApiAddress + "getOffers_alt";
            var content = await client.GetStringAsync(uri);
            try
            {
                // A body containing the JSON literal null deserializes to null, and that null is
                // returned unchanged. Only a parse exception reaches the fallback below.
                var result = JsonConvert.DeserializeObject<ObservableCollection<OffersParent>>(content);
                return result;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                // Awaiting the alert holds the method until the user taps ok. The placeholder
                // reaches the caller only after the dialog is dismissed.
                await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");
                ObservableCollection<OffersParent> result = new ObservableCollection<OffersParent>();
                OffersParent resp = new OffersParent
                {
                    groupName = "Error: Failed to load",
                    imageUrl = null
                };
                result.Add(resp);
                return result;
            }


        }
        catch (Exception ex)
        {
            // Unlike the inner catch, this path does not log the exception before building the
            // same one-item placeholder.
            await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");
            ObservableCollection<OffersParent> result = new ObservableCollection<OffersParent>();
            OffersParent resp = new OffersParent
            {
                groupName = "Error: Failed to load",
                imageUrl = null
            };
            result.Add(resp);
            return result;
        }

    }

    /// <summary>
    /// Follows the same request and two-level fallback pattern as GetOffersTask, but against
    /// Constants.ApiShowmax and the getShowmaxProducts endpoint. Here the placeholder is one
    /// ShowmaxPackage whose name holds the error text.
    /// </summary>
    public async Task<ObservableCollection<ShowmaxPackage>> GetShowmaxPackagesTask()
    {
        try
        {
            var handler = new HttpClientHandler();
            handler.ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;

            HttpClient client = new HttpClient(handler);

            client.DefaultRequestHeaders.UserAgent.Clear();
            client.DefaultRequestHeaders.Add("sessionId", Helpers.Settings.sessionId);
            var uri = Constants.ApiShowmax + "getShowmaxProducts";
            var content = await client.GetStringAsync(uri);
            try
            {

                var result = JsonConvert.DeserializeObject<ObservableCollection<ShowmaxPackage>>(content);
                return result;

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");
                ObservableCollection<ShowmaxPackage> results = new ObservableCollection<ShowmaxPackage>();
                ShowmaxPackage resbans = new ShowmaxPackage
                {
                    name = "Error: Failed to load"
                };
                results.Add(resbans);
                return results;
            }

        }
        catch (Exception ex)
        {
            await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");
            ObservableCollection<ShowmaxPackage> results = new ObservableCollection<ShowmaxPackage>();
            ShowmaxPackage resbans = new ShowmaxPackage
            {
                name = "Error: Failed to load"
            };
            results.Add(resbans);
            return results;
        }

    }

    /// <summary>
    /// Fetches prepaid offers from getPrepaidOffers_alt on the main API address. On a parse or
    /// request failure, the single placeholder Offers entry carries the error text in its name
    /// field.
    /// </summary>
    public async Task<ObservableCollection<Models.Offers>> GetPrepaidOffersTask()
	{
        try
        {
            var handler = new HttpClientHandler();
            handler.ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;

            HttpClient client = new HttpClient(handler);

            client.DefaultRequestHeaders.UserAgent.Clear();
            client.DefaultRequestHeaders.Add("sessionId", Helpers.Settings.sessionId);
            var uri = Constants.ApiAddress + "getPrepaidOffers_alt";
            var content = await client.GetStringAsync(uri);
            try
            {
                var result = JsonConvert.DeserializeObject<ObservableCollection<Models.Offers>>(content);
                return result;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");
                ObservableCollection<Models.Offers> result = new ObservableCollection<Models.Offers>();
                Models.Offers resp = new Models.Offers
                {
                    name = "Error: Failed to load"
                };
                result.Add(resp);
                return result;
            }


        }
        catch (Exception ex)
        {
            await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");
            ObservableCollection<Models.Offers> result = new ObservableCollection<Models.Offers>();
            Models.Offers resp = new Models.Offers
            {
                name = "Error: Failed to load"
            };
            result.Add(resp);
            return result;
        }

    }

    /// <summary>
    /// Submits a prepaid bundle purchase as a form POST to buyPrepaidBundle and returns the parsed
    /// FastConnectBoolResponse. The offer id, payment type, Smega number and PIN are sent as
    /// bundlePoint holds them. A loading dialog covers the request. Any caught failure comes back
    /// to the caller as success false with a null cvmMessage, after the alert has been dismissed.
    /// </summary>
    public async Task<FastConnectBoolResponse> BuyPrepaidBundleSmega(BuyBundle bundlePoint)
    {
        try
        {
            var handler = new HttpClientHandler()
            {
                ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None
            };

            // The using block disposes the client when the purchase finishes or throws. Because
            // the client was constructed from the handler, disposing it disposes the handler too.
            using (var client = new HttpClient(handler))
            {
                client.DefaultRequestHeaders.UserAgent.Clear();
                client.DefaultRequestHeaders.Add("sessionId", Helpers.Settings.sessionId);

                // The dialog is shown before the request is sent, so every later path has to hide
                // it. The outer catch does this for exceptions thrown by PostAsync or by reading
                // the body.
                UserDialogs.Instance.ShowLoading("Processing…");
                // FormUrlEncodedContent turns these pairs into an
                // application/x-www-form-urlencoded body. Each key and value is percent-encoded
                // and the pairs are joined with &. For example, an offerId of 42 becomes
                // offerId=42, followed by &paymentType= and the payment type.
                var values = new Dictionary<string, string>
                {
                  {"offerId", bundlePoint.offerId },
                  {"paymentType", bundlePoint.paymentType },
                  {"smegaNumber", bundlePoint.smegaNumber},
                  {"smegaPin", bundlePoint.smegaPin},
                };

                var url = Constants.ApiAddress + "buyPrepaidBundle";
                var contents = new FormUrlEncodedContent(values);
                // PostAsync does not throw on a non-success status code. An error response body is
                // still read and handed to the deserializer, and whether it parses depends only on
                // its JSON shape.
                var response = await client.PostAsync(url, contents);
                var content = await response.Content.ReadAsStringAsync();
                // The dialog is hidden as soon as the body is read and before parsing, so it is
                // already gone when the inner catch shows its alert.
                UserDialogs.Instance.HideLoading();
                try
                {
                    // Newtonsoft.Json leaves missing properties at their default values instead of
                    // failing. Only malformed JSON or incompatible value types reach the catch
                    // below.
                    var result = JsonConvert.DeserializeObject<FastConnectBoolResponse>(content);

                    UserDialogs.Instance.HideLoading();
                    return result;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);

                    // The server did answer here, but its body did not parse. The false success
                    // flag returned below comes from the parse failure, not from anything the
                    // server reported.
                    await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");
                    return new FastConnectBoolResponse
                    {
                        cvmMessage = null,
                        success = false
                    };
                }
            }

        }
        catch (Exception ex)
        {
            // Hiding again covers failures between ShowLoading and the first HideLoading, such as
            // a network error inside PostAsync. The call also runs when the failure happened
            // before the dialog was shown.
            UserDialogs.Instance.HideLoading();
            await Application.Current.MainPage.DisplayAlert("", "There was an error with your request, please try again", "ok");
            return new FastConnectBoolResponse
            {
                cvmMessage = null,
                success = false
            };
        }
    }

    /// <summary>
    /// Posts only the offer id and payment type to buyPrepaidBundleNoOtp and returns a
    /// NoChallengeCard. The loading dialog, form encoding and two-level error handling match
    /// BuyPrepaidBundleSmega. On both failure paths the returned object has a null url.
    /// </summary>
    public async Task<NoChallengeCard> BuyPrepaidBundleCard(BuyBundleCard bundlePoint)
    {
        try
        {
            var handler = new HttpClientHandler()
            {
                ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None
            };

            using (var client = new HttpClient(handler))
            {
                client.DefaultRequestHeaders.UserAgent.Clear();
                client.DefaultRequestHeaders.Add("sessionId", Helpers.Settings.sessionId);

                UserDialogs.Instance.ShowLoading("Processing…");
                var values = new Dictionary<string, string>
                {
                  {"offerId", bundlePoint.offerId },
                  {"paymentType", bundlePoint.paymentType },
                };

                var url = Constants.ApiAddress + "buyPrepaidBundleNoOtp";
                var contents = new FormUrlEncodedContent(values);
                var response = await client.PostAsync(url, contents);
                var content = await response.Content.ReadAsStringAsync();
                UserDialogs.Instance.HideLoading();
                try
                {
                    var result = JsonConvert.DeserializeObject<NoChallengeCard>(content);

                    UserDialogs.Instance.HideLoading();
                    return result;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);

                    await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");
                    return new NoChallengeCard
                    {
                        url = null
                    };
                }
            }

        }
        catch (Exception ex)
        {
            UserDialogs.Instance.HideLoading();
            await Application.Current.MainPage.DisplayAlert("", "There was an error with your request, please try again", "ok");
            return new NoChallengeCard
            {
                url = null
            };
        }
    }

    /// <summary>
    /// Reads the Showmax purchase history from getPurchaseHistory on the Showmax API address. The
    /// fallback entry places the error text in voucherCode, the field this placeholder uses instead
    /// of a name.
    /// </summary>
    public async Task<ObservableCollection<ReturnShowmaxPurchaseHistory>> GetShowmaxPurchaseHistoryTask()
    {
        try
        {

            var handler = new HttpClientHandler();
            handler.ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
            HttpClient client = new HttpClient(handler);

            client.DefaultRequestHeaders.UserAgent.Clear();
            client.DefaultRequestHeaders.Add("sessionId", Helpers.Settings.sessionId);
            var uri = Constants.ApiShowmax + "getPurchaseHistory";
            var content = await client.GetStringAsync(uri);
            try
            {

                var baseItem = JsonConvert.DeserializeObject<ObservableCollection<ReturnShowmaxPurchaseHistory>>(content);
                return baseItem;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");
                ObservableCollection<ReturnShowmaxPurchaseHistory> results = new ObservableCollection<ReturnShowmaxPurchaseHistory>();
                ReturnShowmaxPurchaseHistory resbans = new ReturnShowmaxPurchaseHistory
                {
                    voucherCode = "Error: Failed to load"
                };
                results.Add(resbans);
                return results;
            }

        }
        catch (Exception ex)
        {
            await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");
            ObservableCollection<ReturnShowmaxPurchaseHistory> results = new ObservableCollection<ReturnShowmaxPurchaseHistory>();
            ReturnShowmaxPurchaseHistory resbans = new ReturnShowmaxPurchaseHistory
            {
                voucherCode = "Error: Failed to load"
            };
            results.Add(resbans);
            return results;
        }
    }



    /// <summary>
    /// Fetches transaction history from getHistory only after CheckSessionValidity returns true.
    /// When the session is not valid, the method alerts the user, replaces the whole navigation
    /// stack with a fresh login screen and still returns a one-item placeholder. The caller
    /// therefore receives a collection on every path. All three placeholders use the string "0" as
    /// amount and a null txnDate.
    /// </summary>
    public async Task<ObservableCollection<TxHistory>> GetTransactionHistoryTask()
    {
        // The session is checked before any client is built, so a session reported as invalid
        // never produces a getHistory request.
        var value = await CheckSessionValidity();

        if (value == true)
        {
            try
            {
                var handler = new HttpClientHandler();
                handler.ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;

                HttpClient client = new HttpClient(handler);

                client.DefaultRequestHeaders.UserAgent.Clear();
                client.DefaultRequestHeaders.Add("sessionId", Helpers.Settings.sessionId);
                var uri = Constants.ApiAddress + "getHistory";
                // GetStringAsync throws for any non-success status, even after the session check
                // has passed. That exception is handled by the outer catch below.
                var content = await client.GetStringAsync(uri);
                try
                {

                    var result = JsonConvert.DeserializeObject<ObservableCollection<TxHistory>>(content);
                    return result;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");
                    ObservableCollection<TxHistory> result = new ObservableCollection<TxHistory>();
                    TxHistory resp = new TxHistory
                    {
                        amount = "0",
                        txnDate = null
                    };
                    result.Add(resp);
                    return result;
                }

            }
            catch (Exception ex)
            {
                await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");
                ObservableCollection<TxHistory> result = new ObservableCollection<TxHistory>();
            TxHistory resp = new TxHistory
            {
                amount = "0",
                txnDate = null
            };
            result.Add(resp);
            return result;
            }
        }
        else
        {
            await Application.Current.MainPage.DisplayAlert("Session Expired", "Please login again to renew your session, please try again", "ok");

            // Assigning MainPage discards the current page stack. The placeholder returned
            // afterwards goes to a caller whose page is no longer shown.
            Application.Current.MainPage = new NavigationPage(new VELVERO.Features.Login.LoginScreen.LoginScreen());


            ObservableCollection<TxHistory> result = new ObservableCollection<TxHistory>();
            TxHistory resp = new TxHistory
            {
                amount = "0",
                txnDate = null
            };
            result.Add(resp);

            return result;
        }
    }


    /// <summary>
    /// Loads leagues from the Premier League address without a sessionId header. There is a single
    /// catch, so a request failure and a parse failure end in the same alert and placeholder. The
    /// placeholder is a DataLeagues whose data holds one League with an empty name and seasonName.
    /// </summary>
    public async Task<DataLeagues> GetLeaguesTask()
    {
        try
        {
            var handler = new HttpClientHandler();
            handler.ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;

            HttpClient client = new HttpClient(handler);

            client.DefaultRequestHeaders.UserAgent.Clear();
            var uri = Constants.PremierLeagueAddress + "league/getLeagues/1000/0";
            var content = await client.GetStringAsync(uri);
            // A body containing the JSON literal null yields a null DataLeagues, not the
            // placeholder.
            var result = JsonConvert.DeserializeObject<DataLeagues>(content);
            return result;

        }
        catch (Exception ex)
        {
            await Application.Current.MainPage.DisplayAlert("Oops!", "There was an error with your request, please try again", "ok");
            DataLeagues results = new DataLeagues();
            ObservableCollection<League> resp1 = new ObservableCollection<League>();
            League resbans = new League
            {
                name = "",
                seasonName = ""
            };
            resp1.Add(resbans);
            results.data = resp1;
            return results;
        }

    }

    /// <summary>
    /// Loads teams from team/getTeams on the Premier League address, without a sessionId header.
    /// The body is deserialized directly as a list, not as a wrapper object. On any failure the
    /// caller gets one LeagueTeam with empty text fields and founded set to 0.
    /// </summary>
    public async Task<ObservableCollection<LeagueTeam>> GetTeamsTask()
    {

        try
        {
            var handler = new HttpClientHandler();
            handler.ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;

            HttpClient client = new HttpClient(handler);

            client.DefaultRequestHeaders.UserAgent.Clear();
            var uri = Constants.PremierLeagueAddress + "team/getTeams/1000/0";
            var content = await client.GetStringAsync(uri);
            var result = JsonConvert.DeserializeObject<ObservableCollection<LeagueTeam>>(content);
            return result;

        }
        catch (Exception ex)
        {
            await Application.Current.MainPage.DisplayAlert("Oops!", "There was an error with your request, please try again", "ok");
            DataLeagueTeams results = new DataLeagueTeams();
            ObservableCollection<LeagueTeam> resp1 = new ObservableCollection<LeagueTeam>();
            LeagueTeam resbans = new LeagueTeam
            {
                name = "",
                email = "",
                founded = 0,
                nickname = "",
                telephone = "",
            };
            resp1.Add(resbans);
            results.data = resp1;
            return resp1;
        }

    }

    /// <summary>
    /// Lists players from player/listPlayers and sends the sessionId header. The fallback player
    /// has empty text fields and 0 for appearances, teamId and yearOfBirth.
    /// </summary>
    public async Task<ObservableCollection<LeaguePlayer>> GetLeaguePlayersTask()
    {
        try
        {
            var handler = new HttpClientHandler();
            handler.ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;

            HttpClient client = new HttpClient(handler);

            client.DefaultRequestHeaders.UserAgent.Clear();
            client.DefaultRequestHeaders.Add("sessionId", Helpers.Settings.sessionId);
            var uri = Constants.PremierLeagueAddress + "player/listPlayers";
            var content = await client.GetStringAsync(uri);
            var result = JsonConvert.DeserializeObject<ObservableCollection<LeaguePlayer>>(content);
            return result;

        }
        catch (Exception ex)
        {
            await Application.Current.MainPage.DisplayAlert("Oops!", "There was an error with your request, please try again", "ok");
            DataLeaguePlayer results = new DataLeaguePlayer();
            ObservableCollection<LeaguePlayer> resp1 = new ObservableCollection<LeaguePlayer>();
            LeaguePlayer resbans = new LeaguePlayer
            {
                teamName = "",
                gamePosition = "",
                fullnames = "",
                appearances = 0,
                teamId = 0,
                yearOfBirth = 0,

            };
            resp1.Add(resbans);
            results.data = resp1;
            return resp1;
        }

    }

    /// <summary>
    /// Lists news from news/listNews with the sessionId header, after awaiting
    /// CheckSessionValidity. Unlike the other league calls, the fallback is an empty collection. A
    /// failure shows the alert and leaves the caller with no items rather than a placeholder entry.
    /// </summary>
    public async Task<ObservableCollection<LeagueNews>> GetLeagueNewsTask()
    {
        await CheckSessionValidity();
        try
        {
            var handler = new HttpClientHandler();
            handler.ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;

            HttpClient client = new HttpClient(handler);

            client.DefaultRequestHeaders.UserAgent.Clear();
            client.DefaultRequestHeaders.Add("sessionId", Helpers.Settings.sessionId);
            var uri = Constants.PremierLeagueAddress + "news/listNews";
            var content = await client.GetStringAsync(uri);
            var convert = JsonConvert.DeserializeObject<ObservableCollection<LeagueNews>>(content);

            return convert;

        }
        catch (Exception ex)
        {
            await Application.Current.MainPage.DisplayAlert("Oops!", "There was an error with your request, please try again", "ok");
            DataLeagueNews rebroad = new DataLeagueNews();
            ObservableCollection<LeagueNews> lena = new ObservableCollection<LeagueNews>();
            return lena;
        }

    }

    /// <summary>
    /// Lists fixtures from leagueFixture/listLeagueFixtures without a sessionId header. On failure
    /// the caller gets a single fixture with empty teams and venue and played set to 0.
    /// </summary>
    public async Task<ObservableCollection<LeagueFixtures>> GetLeagueFixturesTask()
    {
        try
        {
            var handler = new HttpClientHandler();
            handler.ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;

            HttpClient client = new HttpClient(handler);

            client.DefaultRequestHeaders.UserAgent.Clear();
            var uri = Constants.PremierLeagueAddress + "leagueFixture/listLeagueFixtures";
            var content = await client.GetStringAsync(uri);
            var result = JsonConvert.DeserializeObject<ObservableCollection<LeagueFixtures>>(content);
            return result;

        }
        catch (Exception ex)
        {
            await Application.Current.MainPage.DisplayAlert("Oops!", "There was an error with your request, please try again", "ok");
            DataLeagueFixtures result = new DataLeagueFixtures();
            ObservableCollection<LeagueFixtures> Rudy = new ObservableCollection<LeagueFixtures>();
            LeagueFixtures resbans = new LeagueFixtures
            {
                teams = "",
                venue = "",
                played = 0,
            };
            Rudy.Add(resbans);
            result.data = Rudy;
            return Rudy;
        }

    }

    /// <summary>
    /// Loads the points table from rest/api/getAllPointsForActiveLeague on the Premier League
    /// address. The other league endpoints here do not use the rest/api path segment. Its alert has
    /// an empty title, like the offer methods and unlike the other league calls, and the fallback
    /// is one LeagueTable row with id 0.
    /// </summary>
    public async Task<ObservableCollection<LeagueTable>> GetLeagueTableTask()
    {
        try
        {
            var handler = new HttpClientHandler();
            handler.ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;

            HttpClient client = new HttpClient(handler);

            client.DefaultRequestHeaders.UserAgent.Clear();
            var uri = Constants.PremierLeagueAddress + "rest/api/getAllPointsForActiveLeague";
            var content = await client.GetStringAsync(uri);
            var result = JsonConvert.DeserializeObject<ObservableCollection<LeagueTable>>(content);
            return result;

        }
        catch (Exception ex)
        {
            await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");
            DataLeagueLog resultig = new DataLeagueLog();
            ObservableCollection<LeagueTable> result = new ObservableCollection<LeagueTable>();
            LeagueTable Resbans = new LeagueTable
            {
                id = 0
            };
            result.Add(Resbans);
            return result;
        }

    }
}
