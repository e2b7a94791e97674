/*
 * Wraps the app's HTTP calls for buying a voucher by card, airtime or Smega, paying the current
 * bill, toggling roaming, checking the session, and fetching countries, investor events, news and
 * stock prices. Each method builds its own HttpClient, often adds the stored Settings.sessionId
 * header, and may show a loading dialog. It then sends a form POST or a GET and deserializes the
 * JSON body with Newtonsoft. Failures do not throw to the caller: the methods show an alert
 * (except CheckSessionValidity and GetBillTask) and return a placeholder object that callers must
 * recognise. Only GetBillTask checks the session first and, if that check fails, replaces the main
 * page with the login screen.
 */
using System.Collections.ObjectModel;
using System.Net;
using System.Net.Http;
using Acr.UserDialogs;
using CommunityToolkit.Maui;
using VELVERO.Helpers;
using Microsoft.Maui.Networking;
using VELVERO.Models;
using Newtonsoft.Json;

namespace VELVERO.Service;

public partial class ServiceApi
{

    /// <summary>
    /// Posts the product id, payment type and the globally stored Settings.sendVoucherTo to
    /// buyShowmaxNoOtp and returns the parsed NoChallengeCard. A result whose url is null means the
    /// call or parsing failed and an alert was already shown. A body of literally null deserializes
    /// to a null reference rather than to that placeholder, so callers can see either.
    /// </summary>
    public async Task<NoChallengeCard> BuyShowmaxCardTask(BuyShowmaxUsingCard quicky)
    {
	    try
    	{
    		// HttpClient(handler) takes ownership of the handler, so disposing the client when the
    		// try block ends also disposes the handler.
    		var handler = new HttpClientHandler();

    		using var httpClient = new HttpClient(handler);
    		
    		 httpClient.DefaultRequestHeaders.UserAgent.Clear();
         		// The header value is read from Settings at call time, so a login must have stored
         		// the session id before any of these calls.
         		httpClient.DefaultRequestHeaders.Add("sessionId",Settings.sessionId);
    				UserDialogs.Instance.ShowLoading("Purchasing Showmax…", null);
    				
    		
        		// The voucher recipient comes from Settings rather than from the quicky argument,
        		// so it must already be stored there when this runs.
        		var formContent = new FormUrlEncodedContent(new[]{
        			new KeyValuePair<string, string>("showmaxProductId", quicky.showmaxProductId),
        			new KeyValuePair<string, string>("sendVoucherTo", Settings.sendVoucherTo),
        			new KeyValuePair<string, string>("paymentType", quicky.paymentType)
        		});
        		
        		// The loading dialog stays up until the request completes. If PostAsync throws,
        		// the outer catch hides it before the alert.
        		var response = await httpClient.PostAsync(Constants.ApiShowmax+"buyShowmaxNoOtp", formContent);
        			// Hiding the spinner as soon as the response arrives keeps it from covering
        			// the alert that the inner catch may show.
        			UserDialogs.Instance.HideLoading();
        			
        		// PostAsync does not throw on a non-success status, so an error reply's body is
        		// parsed like a success body; its shape decides whether fields are filled or
        		// parsing fails.
        		var response_ = await response.Content.ReadAsStringAsync();
        		try
        		{
        		     var response_ob = JsonConvert.DeserializeObject<NoChallengeCard>(response_);
        			 
					UserDialogs.Instance.HideLoading();
        			 return response_ob;
        		}
        		catch (Exception ex)
        		{
        			// Reached when the body is not valid JSON for NoChallengeCard: the alert is
        			// shown first, then the url-null placeholder is returned.
        			await Application.Current.MainPage.DisplayAlert("","There was an error or with your request, please try again","ok");
        			return new NoChallengeCard
        			{
        				url=null
        			};
        		}
    	 }
    	catch (Exception exceptionData)
    	{
    		// Transport failures from PostAsync land here while the spinner is still up, which is
    		// why it is hidden before the alert.
    		UserDialogs.Instance.HideLoading();

    			await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");
        	return new NoChallengeCard
        		{
        			url=null
        		};
    	}
    }
	
    
     /// <summary>
     /// Follows the same flow as BuyShowmaxCardTask but posts to buyShowmax and returns
     /// ReturnShowmaxVoucher. A placeholder with both voucherCode and captureUrl null marks
     /// failure.
     /// </summary>
     public async Task<ReturnShowmaxVoucher> BuyShowmaxWithAirtimeTask(GetShowmaxVoucher getvoucher)
    {
	    try
    	{
    		var handler = new HttpClientHandler();

    		using var httpClient = new HttpClient(handler);
    		
    		 httpClient.DefaultRequestHeaders.UserAgent.Clear();
         		httpClient.DefaultRequestHeaders.Add("sessionId",Settings.sessionId);
    				UserDialogs.Instance.ShowLoading("Purchasing Voucher…", null);
    				
    		
        		var formContent = new FormUrlEncodedContent(new[]{
        			new KeyValuePair<string, string>("showmaxProductId", getvoucher.showmaxProductId),
        			new KeyValuePair<string, string>("sendVoucherTo", Settings.sendVoucherTo),
        			new KeyValuePair<string, string>("paymentType", getvoucher.paymentType)
        		});
        		
        		// Shares the buyShowmax endpoint with BuyShowmaxWithSmegaTask; in the shown code
        		// the two differ only in the form fields they send.
        		var response = await httpClient.PostAsync(Constants.ApiShowmax+"buyShowmax", formContent);
        			UserDialogs.Instance.HideLoading();
        			
        		var response_ = await response.Content.ReadAsStringAsync();
        		try
        		{
        		     var response_ob = JsonConvert.DeserializeObject<ReturnShowmaxVoucher>(response_);
        			 
					UserDialogs.Instance.HideLoading();
        			 return response_ob;
        		}
        		catch (Exception ex)
        		{
        			await Application.Current.MainPage.DisplayAlert("","There was an error or with your request, please try again","ok");
        			return new ReturnShowmaxVoucher
        			{
        				voucherCode=null,
        				captureUrl=null
        			};
        		}
    	 }
    	catch (Exception exceptionData)
    	{
    		UserDialogs.Instance.HideLoading();

    			await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");
        	return new ReturnShowmaxVoucher
        		{
        			voucherCode=null,
        			captureUrl=null
        		};
    	}
    }
    
    
     /// <summary>
     /// Adds smegaNumber and smegaPin from the request object to the form; otherwise it has the
     /// same dialog handling, endpoint and null-field failure placeholder as
     /// BuyShowmaxWithAirtimeTask.
     /// </summary>
     public async Task<ReturnShowmaxVoucher> BuyShowmaxWithSmegaTask(GetShowmaxVoucher getvoucher)
    {
	    try
    	{
    		var handler = new HttpClientHandler();

    		using var httpClient = new HttpClient(handler);
    		
    		 httpClient.DefaultRequestHeaders.UserAgent.Clear();
         		httpClient.DefaultRequestHeaders.Add("sessionId",Settings.sessionId);
    				UserDialogs.Instance.ShowLoading("Purchasing Voucher…", null);
    				
    		
        		var formContent = new FormUrlEncodedContent(new[]{
        			new KeyValuePair<string, string>("showmaxProductId", getvoucher.showmaxProductId),
        			new KeyValuePair<string, string>("paymentType", getvoucher.paymentType),
        			new KeyValuePair<string, string>("smegaNumber", getvoucher.smegaNumber),
        			new KeyValuePair<string, string>("sendVoucherTo", Settings.sendVoucherTo),
        			new KeyValuePair<string, string>("smegaPin", getvoucher.smegaPin)
        		});
        		
        		// A non-success status is not thrown here either, so the error body goes through
        		// the same JSON parse below.
        		var response = await httpClient.PostAsync(Constants.ApiShowmax+"buyShowmax", formContent);
        			UserDialogs.Instance.HideLoading();
        			
        		var response_ = await response.Content.ReadAsStringAsync();
        		try
        		{
        		     var response_ob = JsonConvert.DeserializeObject<ReturnShowmaxVoucher>(response_);
        			 
					UserDialogs.Instance.HideLoading();
        			 return response_ob;
        		}
        		catch (Exception ex)
        		{
        			await Application.Current.MainPage.DisplayAlert("","There was an error or with your request, please try again","ok");
        			return new ReturnShowmaxVoucher
        			{
        				voucherCode=null,
        				captureUrl=null
        			};
        		}
    	 }
    	catch (Exception exceptionData)
    	{
    		UserDialogs.Instance.HideLoading();

    			await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");
        	return new ReturnShowmaxVoucher
        		{
        			voucherCode=null,
        			captureUrl=null
        		};
    	}
    }
    
    
    /// <summary>
    /// Posts payment type and amount to payBillNoOtp under ApiAddress rather than ApiShowmax. It
    /// reuses NoChallengeCard, so callers test url for null as with the card purchase.
    /// </summary>
    public async Task<NoChallengeCard> MakeBillPaymentTask(Bill bill)
    {
	    try
    	{
    		var handler = new HttpClientHandler();

    		using var httpClient = new HttpClient(handler);
    		
    		 httpClient.DefaultRequestHeaders.UserAgent.Clear();
         		httpClient.DefaultRequestHeaders.Add("sessionId",Settings.sessionId);
    				UserDialogs.Instance.ShowLoading("Processing…", null);
    				
    		
        		// Field names are sent exactly as written here and must match what payBillNoOtp
        		// reads. bill.amount is turned into text with ToString(), which uses the device
        		// culture for any decimal separator.
        		var formContent = new FormUrlEncodedContent(new[]{
        			new KeyValuePair<string, string>("paymentTpe", bill.paymentType),
        			new KeyValuePair<string, string>("amount", bill.amount.ToString())
        		});
        		
        		var response = await httpClient.PostAsync(Constants.ApiAddress+"payBillNoOtp", formContent);
        			UserDialogs.Instance.HideLoading();
        			
        		var response_ = await response.Content.ReadAsStringAsync();
        		try
        		{
        		     var response_ob = JsonConvert.DeserializeObject<NoChallengeCard>(response_);
        			 
					UserDialogs.Instance.HideLoading();
        			 return response_ob;
        		}
        		catch (Exception ex)
        		{
        		    // Unlike the purchase methods, a parse failure here is also written to the
        		    // console before the alert.
        		    Console.WriteLine(ex);
        			await Application.Current.MainPage.DisplayAlert("","There was an error or with your request, please try again","ok");
        			return new NoChallengeCard
        			{
        				url=null
        			};
        		}
    	 }
    	catch (Exception exceptionData)
    	{
    		UserDialogs.Instance.HideLoading();

    			await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");
        	return new NoChallengeCard
        		{
        			url=null
        		};
    	}
    }
    
     /// <summary>
     /// Sends a GET to changeRoamingStatus with no parameters, so the request carries no desired
     /// state. Returns the JSON boolean from the reply, or false after any failure, and a caller
     /// cannot tell that apart from a genuine false reply.
     /// </summary>
     public async Task<bool> ChangeRoamingStateTask()
    {
	    try
    	{
    		var handler = new HttpClientHandler();

    		using var httpClient = new HttpClient(handler);
    		
    		 httpClient.DefaultRequestHeaders.UserAgent.Clear();
         		httpClient.DefaultRequestHeaders.Add("sessionId",Settings.sessionId);
    				UserDialogs.Instance.ShowLoading("Processing…", null);
    				
    			var response = await httpClient.GetAsync(Constants.ApiAddress+"changeRoamingStatus");
        			UserDialogs.Instance.HideLoading();
        			
        		// GetAsync does not throw on an error status, so an error page's body reaches the
        		// parse below and, if it is not a JSON boolean, triggers the inner catch.
        		var response_ = await response.Content.ReadAsStringAsync();
        		try
        		{
        		     return JsonConvert.DeserializeObject<bool>(response_);
        		}
        		catch (Exception ex)
        		{
        			await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", "ok");
        			UserDialogs.Instance.HideLoading();
        			return false;
        		}
    	 }
    	catch (Exception exceptionData)
    	{
    		UserDialogs.Instance.HideLoading();
    		await Application.Current.MainPage.DisplayAlert("","There was an error or with your request, please try again","ok");
        		return false;
    	}
    
    }
    
    /// <summary>
    /// Asks checkSession whether Settings.sessionId is still accepted and returns the parsed
    /// boolean. It opens no dialog and shows no alert. Any exception, such as no network, an error
    /// status body that isn't a boolean, or invalid JSON, becomes false, which GetBillTask treats
    /// as an expired session.
    /// </summary>
    public async Task<bool> CheckSessionValidity()
    {
         // Stores Connectivity.NetworkAccess in the shared field current; the request below is
         // sent whatever that value is.
         current = Connectivity.NetworkAccess;
	    var handler = new HttpClientHandler();
    	try
    	{

    		using var httpClient = new HttpClient(handler);
    		
    		
    		httpClient.DefaultRequestHeaders.UserAgent.Clear();
    		
         		httpClient.DefaultRequestHeaders.Add("sessionId",Settings.sessionId);
    		
    		// The response is disposed when the try block exits, after its body has been read into
    		// a string.
    		using var response = await httpClient.GetAsync(Constants.ApiAddress+"checkSession");
    		var response_ = await response.Content.ReadAsStringAsync();
    		
    			var response_ob = JsonConvert.DeserializeObject<bool>(response_);
    			return response_ob;

    	 	
    	 }
    	catch (Exception exceptionData)
    	{
    		
        	return false;
    	}
    
    }
    
     /// <summary>
     /// Loads the current bill, but only after CheckSessionValidity returns true. Every failure
     /// returns a Bill with amount 0 and a null friendlyDate. A false validity result, including
     /// one caused by a network error, logs the user out.
     /// </summary>
     public async Task<Bill> GetBillTask()
    {
	    if (await CheckSessionValidity())
	    {
    	    try
        	{
        		var handler = new HttpClientHandler();
    
        		using var httpClient = new HttpClient(handler);
        		
        		 httpClient.DefaultRequestHeaders.UserAgent.Clear();
             		httpClient.DefaultRequestHeaders.Add("sessionId",Settings.sessionId);
        				UserDialogs.Instance.ShowLoading("Processing…", null);
        				
        			// GetStringAsync throws on a non-success status, so error responses land in
        			// the catch and produce an empty Bill. Unlike the other methods, this path
        			// shows no alert; the catch only hides the loading dialog.
        			var response = await httpClient.GetStringAsync(Constants.ApiAddress+"getBill");
        			UserDialogs.Instance.HideLoading();
        			
        			var response_ob = JsonConvert.DeserializeObject<Bill>(response);
        			UserDialogs.Instance.HideLoading();
        			return response_ob;
        	 }
        	catch (Exception exceptionData)
        	{
        		UserDialogs.Instance.HideLoading();
        		return new Bill
        		{
        			amount=0,
        			friendlyDate=null
        		};
        	}
	    }
	    else
	    {
	        await Application.Current.MainPage.DisplayAlert("Session Expired", "Please login again to renew your session, please try again", "ok");
	        // Assigning a new NavigationPage discards the current navigation stack. The
	        // placeholder below is returned to a caller whose page is no longer displayed.
	        Application.Current.MainPage = new NavigationPage(new Features.Login.LoginScreen.LoginScreen());
		    return new Bill
			{
				amount=0,
				friendlyDate=null
			};
	    }
    
    }
    
     /// <summary>
     /// Fetches listEvents from BaseApiAddress without a sessionId header. Any failure returns a
     /// list holding one InvestorEvent with an empty title rather than an empty list, so a
     /// non-empty result can still mean failure.
     /// </summary>
     public async Task<ObservableCollection<InvestorEvent>> GetInvestorEventTask()
    {
    	try
    	{
    		var handler = new HttpClientHandler();

    		using var httpClient = new HttpClient(handler);
    		
    		 httpClient.DefaultRequestHeaders.UserAgent.Clear();
    				UserDialogs.Instance.ShowLoading("Processing…", null);
    				
    			// GetStringAsync throws on a non-success status, so error replies skip the inner
    			// parse and go to the outer catch.
    			var response = await httpClient.GetStringAsync(Constants.BaseApiAddress+"listEvents");
    			UserDialogs.Instance.HideLoading();
    			
    			try
    			{
    				var response_ob = JsonConvert.DeserializeObject<ObservableCollection<InvestorEvent>>(response);
    			UserDialogs.Instance.HideLoading();
    			return response_ob;
    			}
    			catch (Exception ex)
    			{
    				await Application.Current.MainPage.DisplayAlert("","There was an error or with your request, please try again","ok");
    				UserDialogs.Instance.HideLoading();
    				// The one-item list with an empty title is the failure marker, not real data.
    				ObservableCollection<InvestorEvent> noData = new ObservableCollection<InvestorEvent>();
    			InvestorEvent cookedData = new InvestorEvent{ title=""};
    			noData.Add(cookedData);
    			return noData;
    			}
    			
    	 }
    	catch (Exception exceptionData)
    	{
    		UserDialogs.Instance.HideLoading();
    		await Application.Current.MainPage.DisplayAlert("","There was an error or with your request, please try again","ok");
    		ObservableCollection<InvestorEvent> noData = new ObservableCollection<InvestorEvent>();
    			InvestorEvent cookedData = new InvestorEvent{ title=""};
    			noData.Add(cookedData);
    			return noData;
    	}
    
    }
    
       /// <summary>
       /// Sends the sessionId header to countries but never opens a loading dialog, although the
       /// success and parse-failure paths still call HideLoading. Any failure yields a one-entry
       /// list holding a Country named "Botswana".
       /// </summary>
       public async Task<ObservableCollection<Country>>GetCountriesTask()
    {
    	try
    	{
    		var handler = new HttpClientHandler();

    		using var httpClient = new HttpClient(handler);
    		
    		 httpClient.DefaultRequestHeaders.UserAgent.Clear();
         		httpClient.DefaultRequestHeaders.Add("sessionId",Settings.sessionId);
    				
    			var response = await httpClient.GetStringAsync(Constants.ApiAddress+"countries");
    			
    			try
    			{
    				var response_ob = JsonConvert.DeserializeObject<ObservableCollection<Country>>(response);
    			UserDialogs.Instance.HideLoading();
    			return response_ob;
    			}
    			catch (Exception ex)
    			{
    				await Application.Current.MainPage.DisplayAlert("","There was an error or with your request, please try again","ok");
    				UserDialogs.Instance.HideLoading();
    				ObservableCollection<Country> noData = new ObservableCollection<Country>();
    			Country cookedData = new Country{ Name="Botswana"};
    			noData.Add(cookedData);
    			return noData;
    			}
    			
    	 }
    	catch (Exception exceptionData)
    	{
    		// No HideLoading call in this catch, since this method shows no spinner.
    		await Application.Current.MainPage.DisplayAlert("","There was an error or with your request, please try again","ok");
    		ObservableCollection<Country> noData = new ObservableCollection<Country>();
    			Country cookedData = new Country{ Name="Botswana"};
    			noData.Add(cookedData);
    			return noData;
    	}
    }
    
     /// <summary>
     /// Fetches getVelveroStockPrice from ApiStockAddress without a session header. On failure it
     /// returns a Stock with both prices 0 and both dates empty, so zero prices with empty dates
     /// mean the placeholder.
     /// </summary>
     public async Task<Stock>GetStockTask()
    {
    	try
    	{
    		var handler = new HttpClientHandler();

    		using var httpClient = new HttpClient(handler);
    		
    		 httpClient.DefaultRequestHeaders.UserAgent.Clear();
    				UserDialogs.Instance.ShowLoading("Processing…", null);
    				
    			var response = await httpClient.GetStringAsync(Constants.ApiStockAddress+"getVelveroStockPrice");
    			UserDialogs.Instance.HideLoading();
    			try
    			{
    				var response_ob = JsonConvert.DeserializeObject<Stock>(response);
    			UserDialogs.Instance.HideLoading();
    			return response_ob;
    			}
    			catch (Exception ex)
    			{
    			    // The parse exception is logged to the console before the spinner is hidden
    			    // and the alert shown.
    			    Console.WriteLine(ex);
    				UserDialogs.Instance.HideLoading();
    				await Application.Current.MainPage.DisplayAlert("","There was an error with your request, please try again","ok");
    				return  new Stock
    					{
    						currentPrice=0,
    						currentPriceDate="",
    						previousPrice=0,
    						previousPriceDate=""
    					};
    			}
    			
    	 }
    	catch (Exception exceptionData)
    	{
    		UserDialogs.Instance.HideLoading();
    		await Application.Current.MainPage.DisplayAlert("","There was an error with your request, please try again","ok");
    		return  new Stock
    					{
    						currentPrice=0,
    						currentPriceDate="",
    						previousPrice=0,
    						previousPriceDate=""
    					};
    	}
    }
    
     /// <summary>
     /// Fetches listNews from BaseApiAddress with no session header and no loading dialog. Failure
     /// returns a list with one StockNews whose title is empty, and the outer catch also writes the
     /// exception to the console.
     /// </summary>
     public async Task<ObservableCollection<StockNews>> GetStockNewsItemsTask()
    {
	    try
    	{
    	    HttpClient httpClient = new HttpClient(new HttpClientHandler());
    		
    			// GetStringAsync throws on a non-success status, which routes error replies to the
    			// outer catch.
    			var response = await httpClient.GetStringAsync(Constants.BaseApiAddress+"listNews");
    			
    			try
    			{
    				var response_ob = JsonConvert.DeserializeObject<ObservableCollection<StockNews>>(response);
    			return response_ob;
    			}
    			catch (Exception ex)
    			{
    				await Application.Current.MainPage.DisplayAlert("","There was an error or with your request, please try again","ok");
    				ObservableCollection<StockNews> noData = new ObservableCollection<StockNews>();
    			StockNews cookedData = new StockNews{ title=""};
    			noData.Add(cookedData);
    			return noData;
    			}
    			
    	 }
    	catch (Exception exceptionData)
    	{
    		await Application.Current.MainPage.DisplayAlert("","There was an error or with your request, please try again","ok");
            Console.WriteLine(exceptionData);
    		ObservableCollection<StockNews> noData = new ObservableCollection<StockNews>();
    			StockNews cookedData = new StockNews{ title=""};
    			noData.Add(cookedData);
    			return noData;
    	}
    }
    
     /// <summary>
     /// Fetches get90DayStockPrices from ApiStockAddress with the same structure as
     /// GetStockNewsItemsTask. Failure returns one StockObject whose priceDate is empty, so a list
     /// of length one with that entry marks an error.
     /// </summary>
     public async Task<ObservableCollection<StockObject>> GetVELVEROStockListTask()
    {
	    try
    	{
    	    HttpClient httpClient = new HttpClient(new HttpClientHandler());
    		
    			var response = await httpClient.GetStringAsync(Constants.ApiStockAddress+"get90DayStockPrices");
    			
    			try
    			{
    				// A body of literally null deserializes to a null collection rather than the
    				// placeholder list.
    				var response_ob = JsonConvert.DeserializeObject<ObservableCollection<StockObject>>(response);
    			return response_ob;
    			}
    			catch (Exception ex)
    			{
    				await Application.Current.MainPage.DisplayAlert("","There was an error or with your request, please try again","ok");
    				ObservableCollection<StockObject> noData = new ObservableCollection<StockObject>();
    			StockObject cookedData = new StockObject{ priceDate=""};
    			noData.Add(cookedData);
    			return noData;
    			}
    			
    	 }
    	catch (Exception exceptionData)
    	{
    		await Application.Current.MainPage.DisplayAlert("","There was an error or with your request, please try again","ok");
            Console.WriteLine(exceptionData);
    		ObservableCollection<StockObject> noData = new ObservableCollection<StockObject>();
    			StockObject cookedData = new StockObject{ priceDate=""};
    			noData.Add(cookedData);
    			return noData;
    	}
    }
}
