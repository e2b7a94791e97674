/*
 * Wraps the app's registration, KYC lookup, payment, purchase and recharge calls to one REST API.
 * Each method builds its own HttpClient and then posts a URL-encoded form, or issues a GET, to
 * Constants.ApiAddress plus an endpoint name. Every method except the OTP payment first clears the
 * user agent and sends the sessionId header from Settings. Replies are deserialized with
 * Newtonsoft.Json. Failures are caught inside each method rather than thrown, usually shown as a
 * modal alert, and turned into a fixed return value that marks failure. Settings supplies the
 * session, the initiator and the KYC subscriber number, so those must be set before these calls
 * run.
 */
using VELVERO.Helpers;
using VELVERO.Models;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.Controls;
using static Microsoft.Maui.ApplicationModel.Permissions;
using Newtonsoft.Json;

namespace VELVERO.Service
{
	public partial class ServiceApi
	{


		/// <summary>
		/// Posts next-of-kin and source-of-funds details to the registerSMEGA endpoint and returns
		/// the parsed reply. A parse failure is only logged to the console, while a request failure
		/// also shows an alert. On both paths the result has KinFirstName and KinLastName set to
		/// "Failed", which is the value that marks failure.
		/// </summary>
		public async Task<SMEGAkycResponse> AddNewCitizenSMEGATask(SMEGAkyc kycSubscriber)
		{


			try
			{
				// A new handler and client per call means no connection or header state carries
				// over between requests. Disposing the client at the end of the using block also
				// disposes this handler.
				var httpClientHandler = new HttpClientHandler();


				using (var client = new HttpClient(httpClientHandler))
				{


					client.DefaultRequestHeaders.UserAgent.Clear();
					// Settings.sessionId is read at call time, so a session set after login
					// applies from the next request on.
					client.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);
					// These keys are the names the server reads. SourceofFunds goes out as
					// sourceFunds, and initiatorId comes from Settings rather than from the model.
					var content = new FormUrlEncodedContent(new[]
					{
						new KeyValuePair<string, string>("KinFirstName", kycSubscriber.KinFirstName),
						new KeyValuePair<string, string>("KinLastName", kycSubscriber.KinLastName),
						new KeyValuePair<string, string>("KinContactNumber", kycSubscriber.KinContactNumber),
						new KeyValuePair<string, string>("Relationship", kycSubscriber.Relationship),
						new KeyValuePair<string, string>("sourceFunds", kycSubscriber.SourceofFunds),
						new KeyValuePair<string, string>("initiatorId", Settings.initiatorId)
					});


					// PostAsync does not throw on a non-success status, so an error response body
					// still reaches the parser below. Only transport failures jump to the outer
					// catch.
					HttpResponseMessage result = await client.PostAsync(Constants.ApiAddress + "registerSMEGA", content);

					string ch = await result.Content.ReadAsStringAsync();

					try

					{

						// A body that cannot be mapped to SMEGAkycResponse throws here and is
						// handled by the inner catch, which shows no alert.
						var reply = Newtonsoft.Json.JsonConvert.DeserializeObject<SMEGAkycResponse>(ch);

						return reply;
					}
					catch (Exception e)
					{
						Console.WriteLine(e);
						// This is the same failure value as the outer catch, so one check covers
						// both paths.
						return new SMEGAkycResponse { KinFirstName = "Failed", KinLastName = "Failed" };

					}
				}


			}


			catch (Exception ex)
			{


				// DisplayAlert completes only when the user dismisses it, so the failure value is
				// returned after the alert closes.
				await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", ("ok"));

				return new SMEGAkycResponse() { KinFirstName = "Failed", KinLastName = "Failed" };



			}

		}


		/// <summary>
		/// Sends a GET with the session header to the cancelSmega endpoint and returns the server's
		/// string reply. Any failure returns "false".
		/// </summary>
		public async Task<string> CancelSmegaRegistrationTask()
		{



			try
			{

				var httpClientHandler = new HttpClientHandler();



				using (var client = new HttpClient(httpClientHandler))
				{

					client.DefaultRequestHeaders.UserAgent.Clear();
					client.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);


					UserDialogs.Instance.ShowLoading("Loading…");

					// GetStringAsync throws on a non-success status. Awaiting it then raises the
					// error, which the outer catch turns into an alert and "false".
					Task<string> responseTask = client.GetStringAsync(Constants.ApiAddress + "cancelSmega");

					UserDialogs.Instance.HideLoading();




					// Awaiting frees the calling thread until the request completes.
					string responseBody = await responseTask;

					try

					{

						// The body must be JSON that converts to a string, such as a quoted value.
						// Anything else lands in the catch below and becomes "false".
						var reply = Newtonsoft.Json.JsonConvert.DeserializeObject<string>(responseBody);

						return reply;
					}
					catch (Exception e)
					{

						// Unlike a request failure, this path shows no alert, yet the caller
						// receives the same "false" either way.
						return "false";

					}
				}



			}


			catch (Exception ex)
			{



				// Hidden again here because an exception from the request or the parse can bypass
				// nothing shown, but this keeps the overlay closed on every failure path.
				UserDialogs.Instance.HideLoading();

				await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", ("ok"));

				return "false";
			}

		}



		/// <summary>
		/// Registers a citizen by posting 13 form fields, including Omang, OmangExpiryDate and
		/// Nationality, to the citizen endpoint. Both failure paths alert and return a
		/// KYCSubscriber whose FirstName and LastName are null.
		/// </summary>
		public async Task<KYCSubscriber> AddNewCitizenSubscriberSimTask(KYCSubscriber kycSubscriber)
		{


			try
			{
				var httpClientHandler = new HttpClientHandler();


				using (var client = new HttpClient(httpClientHandler))
				{


					client.DefaultRequestHeaders.UserAgent.Clear();
					client.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);
					var content = new FormUrlEncodedContent(new[]
					{
						new KeyValuePair<string, string>("FirstName", kycSubscriber.FirstName),
						new KeyValuePair<string, string>("LastName", kycSubscriber.LastName),
						new KeyValuePair<string, string>("ContactNumber", kycSubscriber.ContactNumber),
						new KeyValuePair<string, string>("AltContactNumber", kycSubscriber.AltContactNumber),
						new KeyValuePair<string, string>("Omang", kycSubscriber.Omang),
						new KeyValuePair<string, string>("PostalAddress", kycSubscriber.PostalAddress),
						new KeyValuePair<string, string>("PhysicalAddress", kycSubscriber.PhysicalAddress),
						new KeyValuePair<string, string>("DateOfBirth", kycSubscriber.DateOfBirth),
						new KeyValuePair<string, string>("Nationality", kycSubscriber.Nationality),
						new KeyValuePair<string, string>("OmangExpiryDate", kycSubscriber.OmangExpiryDate),
						new KeyValuePair<string, string>("Gender", kycSubscriber.Gender),
						new KeyValuePair<string, string>("initiatorId", Settings.initiatorId),
						new KeyValuePair<string, string>("GurdianID", kycSubscriber.GurdianID)
					});


					HttpResponseMessage result = await client.PostAsync(Constants.ApiAddress + "citizen", content);

					string responseBody = await result.Content.ReadAsStringAsync();

					try

					{

						// Newtonsoft ignores unknown property names by default, so a reply of
						// another shape can still yield a KYCSubscriber with unset fields. Only a
						// body that cannot map to the type reaches the catch.
						var reply = Newtonsoft.Json.JsonConvert.DeserializeObject<KYCSubscriber>(responseBody);

						return reply;
					}
					catch (Exception e)
					{


						await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", ("ok"));

						return new KYCSubscriber { FirstName = null, LastName = null };

					}
				}


			}


			catch (Exception ex)
			{


				await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", ("ok"));
				return new KYCSubscriber { FirstName = null, LastName = null };
			}

		}


		/// <summary>
		/// Follows the citizen flow for non-citizens. Passport replaces Omang and Nationality is
		/// not sent, while passport expiry and due dates plus work and resident permit numbers are
		/// added, 15 fields in all. The request goes to the nonCitizen endpoint and failure returns
		/// the same null-name value.
		/// </summary>
		public async Task<KYCSubscriber> AddNewNonCitizenSubscriberSimTask(KYCSubscriber kycSubscriber)
		{


			try
			{

				var httpClientHandler = new HttpClientHandler();


				using (var client = new HttpClient(httpClientHandler))
				{


					client.DefaultRequestHeaders.UserAgent.Clear();
					client.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);
					var content = new FormUrlEncodedContent(new[]
					{
						new KeyValuePair<string, string>("FirstName", kycSubscriber.FirstName),
						new KeyValuePair<string, string>("LastName", kycSubscriber.LastName),
						new KeyValuePair<string, string>("ContactNumber", kycSubscriber.ContactNumber),
						new KeyValuePair<string, string>("AltContactNumber", kycSubscriber.AltContactNumber),
						new KeyValuePair<string, string>("Passport", kycSubscriber.Passport),
						new KeyValuePair<string, string>("PostalAddress", kycSubscriber.PostalAddress),
						new KeyValuePair<string, string>("PhysicalAddress", kycSubscriber.PhysicalAddress),
						new KeyValuePair<string, string>("DateOfBirth", kycSubscriber.DateOfBirth),						
						new KeyValuePair<string, string>("PassportExpiryDate", kycSubscriber.PassportExpiryDate),
						new KeyValuePair<string, string>("Gender", kycSubscriber.Gender),
						new KeyValuePair<string, string>("GurdianID", kycSubscriber.GurdianID),
						new KeyValuePair<string, string>("PassportDueDate", kycSubscriber.PassportDueDate),
						new KeyValuePair<string, string>("WorkPermitNumber", kycSubscriber.WorkPermitNumber),
						new KeyValuePair<string, string>("initiatorId", Settings.initiatorId),
						 new KeyValuePair<string, string>("ResidentPermitNumber", kycSubscriber.ResidentPermitNumber)



					});



					// As in the citizen call, a non-success status is not an exception here, so
					// its body goes straight to the parser.
					HttpResponseMessage result = await client.PostAsync(Constants.ApiAddress + "nonCitizen", content);					

					string ch = await result.Content.ReadAsStringAsync();

					try

					{


						var reply = Newtonsoft.Json.JsonConvert.DeserializeObject<KYCSubscriber>(ch);


						return reply;
						

					}

					catch (Exception e)
					{

						
						await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", ("ok"));

						return new KYCSubscriber { FirstName = null, LastName = null };

					}
				}


			}


			catch (Exception ex)
			{


				await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", ("ok"));

				return new KYCSubscriber { FirstName = null, LastName = null };
			}

		}

		/// <summary>
		/// Submits an OTP answer with its otpId and secretToken to the paymentOTP endpoint and
		/// returns the parsed RechargeResult. No sessionId header is set, so the form values alone
		/// identify the request. There is no inner try, so parse and request failures both reach
		/// the single catch. That catch shows no alert and returns a RechargeResult with a null
		/// url.
		/// </summary>
		public async Task<RechargeResult> PaymentOtpTask(PostOTPClass otp)
		{


			try
			{
				var httpClientHandler = new HttpClientHandler();


				using (var client = new HttpClient(httpClientHandler))
				{


					UserDialogs.Instance.ShowLoading("Verifying…");

					var content = new FormUrlEncodedContent(new[]
					{
						new KeyValuePair<string, string>("otpId", otp.otpId),
						new KeyValuePair<string, string>("answer", otp.answer),
						new KeyValuePair<string, string>("secretToken", otp.secretToken)
					});


					UserDialogs.Instance.HideLoading();

					var recResult = await client.PostAsync(Constants.ApiAddress + "paymentOTP", content);

					string ch = await recResult.Content.ReadAsStringAsync();



					// A body of literally null deserializes to null, and that null is returned as
					// is rather than the failure value.
					var reply = Newtonsoft.Json.JsonConvert.DeserializeObject<RechargeResult>(ch);

					return reply;







				}

			}

			catch (Exception ex)
			{


				UserDialogs.Instance.HideLoading();
				return new RechargeResult { url = null };
			}

		}



		/// <summary>
		/// Posts paymentRequestId, smegaNumber and smegaPin to the payBySmega endpoint and returns
		/// the server's string reply. Any exception, including a body that is not a JSON string,
		/// ends in the catch. That catch returns an empty string and shows no alert.
		/// </summary>
		public async Task<string> PayWithSmegaTask(SmegaPay smega)
		{


			try
			{
				var httpClientHandler = new HttpClientHandler();


				using (var client = new HttpClient(httpClientHandler))
				{
					client.DefaultRequestHeaders.UserAgent.Clear();
					client.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);

					UserDialogs.Instance.ShowLoading("Processing payment..");

					var content = new FormUrlEncodedContent(new[]
					{
						new KeyValuePair<string, string>("paymentRequestId", smega.paymentRequestId),
						new KeyValuePair<string, string>("smegaNumber", smega.smegaNumber),
						new KeyValuePair<string, string>("smegaPin", smega.smegaPin)
					});


					UserDialogs.Instance.HideLoading();

					var recResult = await client.PostAsync(Constants.ApiAddress + "payBySmega", content);

					string ch = await recResult.Content.ReadAsStringAsync();



					var reply = Newtonsoft.Json.JsonConvert.DeserializeObject<string>(ch);

					return reply;






				}

			}

			catch (Exception ex)
			{


				UserDialogs.Instance.HideLoading();
				return "";
			}

		}


		/// <summary>
		/// Buys an offer by offerId, tells the user the outcome itself, and then returns the parsed
		/// AddOfferResult. When wasAdded is true the alert shows the effective date; otherwise it
		/// shows the server's errorMessage. On failure the result has wasAdded false with null
		/// externalAgreement and effectiveDate.
		/// </summary>
		public async Task<AddOfferResult> BuyTask(Buy buy)
		{


			try
			{
				var httpClientHandler = new HttpClientHandler();


				using (var client = new HttpClient(httpClientHandler))
				{


					client.DefaultRequestHeaders.UserAgent.Clear();
					client.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);


					UserDialogs.Instance.ShowLoading("Purchasing…");
					var content = new FormUrlEncodedContent(new[]
					{
						new KeyValuePair<string, string>("offerId", buy.offerId)
					});
					HttpResponseMessage result = await client.PostAsync(Constants.ApiAddress + "buy", content);
					UserDialogs.Instance.HideLoading();

					string ch = await result.Content.ReadAsStringAsync();

					try

					{



						var reply = Newtonsoft.Json.JsonConvert.DeserializeObject<AddOfferResult>(ch);

						// A body of null deserializes to null, so reading wasAdded throws
						// NullReferenceException. The catch below turns that into the generic
						// alert and the failure result.
						if (reply.wasAdded == true)
						{
							await Application.Current.MainPage.DisplayAlert("Success", "Bundle offer added, effective date:" + reply.effectiveDate, ("ok"));

						}
						else
						{

							await Application.Current.MainPage.DisplayAlert("Error", (reply.errorMessage), ("ok"));
						}
						return reply;

					}

					catch (Exception e)
					{


						await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", ("ok"));

						return new AddOfferResult { externalAgreement = null, effectiveDate = null, wasAdded = false };

					}
				}


			}


			catch (Exception ex)
			{







				UserDialogs.Instance.HideLoading();
				await Application.Current.MainPage.DisplayAlert("", "There was an error with your request, please try again", ("ok"));

				return new AddOfferResult { externalAgreement = null, effectiveDate = null, wasAdded = false };
			}

		}

		/// <summary>
		/// Posts subscriberNumber and simNumber to the swapSim endpoint and returns the server's
		/// string reply. Any failure shows an alert and returns "false".
		/// </summary>
		public async Task<string> SwapSimTask(Swap swap)
		{


			try
			{

				var httpClientHandler = new HttpClientHandler();


				using (var client = new HttpClient(httpClientHandler))
				{


					client.DefaultRequestHeaders.UserAgent.Clear();
					client.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);

					UserDialogs.Instance.ShowLoading("Swapping SIM…");
					var content = new FormUrlEncodedContent(new[]
					{
						new KeyValuePair<string, string>("subscriberNumber", swap.subscriberNumber),
						new KeyValuePair<string, string>("simNumber", swap.simNumber)
					});
					HttpResponseMessage result = await client.PostAsync(Constants.ApiAddress + "swapSim", content);
					UserDialogs.Instance.HideLoading();

					string ch = await result.Content.ReadAsStringAsync();

					try

					{



						var reply = Newtonsoft.Json.JsonConvert.DeserializeObject<string>(ch);

						return reply;

					}

					catch (Exception e)
					{


						UserDialogs.Instance.HideLoading();
						await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", ("ok"));

						return "false";

					}
				}


			}


			catch (Exception ex)
			{


				UserDialogs.Instance.HideLoading();



				await Application.Current.MainPage.DisplayAlert("", "There was an error with your request, please try again", ("ok"));
				return "false";
			}

		}




		/// <summary>
		/// Fetches KYC details by GET from retrieveKyc followed by Settings.kycSubscriberNumber, so
		/// that setting must hold the number to look up before the call. On failure it alerts and
		/// returns an empty KYCSubscriberObject rather than null.
		/// </summary>
		public async Task<KYCSubscriberObject> CheckKycSimSwapTask(string subscriber)
		{


			try
			{

				var httpClientHandler = new HttpClientHandler();


				using (var client = new HttpClient(httpClientHandler))
				{


					client.DefaultRequestHeaders.UserAgent.Clear();
					client.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);

					UserDialogs.Instance.ShowLoading("Checking…");

					Task<string> responseTask = client.GetStringAsync(Constants.ApiAddress + "retrieveKyc/" + Settings.kycSubscriberNumber);

					UserDialogs.Instance.HideLoading();




					// GetStringAsync raises HttpRequestException for a non-success status. That
					// exception surfaces at this await, skips the inner try and goes straight to
					// the outer alert.
					string responseBody = await responseTask;

					try

					{

						var reply = Newtonsoft.Json.JsonConvert.DeserializeObject<KYCSubscriberObject>(responseBody);

						return reply;
					}
					catch (Exception e)
					{


						await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", ("ok"));

						// The empty object is not null, so a caller has to inspect its fields to
						// tell failure from success.
						return new KYCSubscriberObject();

					}
				}

			}


			catch (Exception ex)
			{



				await Application.Current.MainPage.DisplayAlert("", "There was an error with your request, please try again", ("ok"));
				return new KYCSubscriberObject();
			}

		}





		/// <summary>
		/// Uses the same lookup pattern against retrieveFromC1 with Settings.kycSubscriberNumber.
		/// It returns the parsed C1User, or a new empty one after an alert.
		/// </summary>
		public async Task<C1User> CheckKycC1SimSwapTask(string subscriber)
		{


			try
			{

				var httpClientHandler = new HttpClientHandler();


				using (var client = new HttpClient(httpClientHandler))
				{


					client.DefaultRequestHeaders.UserAgent.Clear();
					client.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);

					UserDialogs.Instance.ShowLoading("Checking…");

					Task<string> responseTask = client.GetStringAsync(Constants.ApiAddress + "retrieveFromC1/" + Settings.kycSubscriberNumber);

					UserDialogs.Instance.HideLoading();




					string responseBody = await responseTask;

					try

					{

						var reply = Newtonsoft.Json.JsonConvert.DeserializeObject<C1User>(responseBody);

						return reply;
					}
					catch (Exception e)
					{


						await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", ("ok"));

						return new C1User();

					}
				}

			}


			catch (Exception ex)
			{



				// A non-success status from the lookup also arrives here through GetStringAsync.
				// This message therefore covers a number the server rejects as well as network
				// errors.
				await Application.Current.MainPage.DisplayAlert("Error", "There was an error or with your request. This number might not exist under VELVERO network, visit the nearest VELVERO store for assistance", ("ok"));
				return new C1User();
			}

		}



		/// <summary>
		/// Posts accountId, amount, paymentType and paymentNumber to the payBill endpoint. The
		/// reply is read but not returned, and PostAsync raises nothing for a non-success status.
		/// The caller gets no result, and only a thrown exception produces an alert.
		/// </summary>
		public async Task PayBillTask(PayBill bill)
		{


			try
			{
				var httpClientHandler = new HttpClientHandler();


				using (var client = new HttpClient(httpClientHandler))
				{


					client.DefaultRequestHeaders.UserAgent.Clear();
					client.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);


					UserDialogs.Instance.ShowLoading("Purchasing…");
					var content = new FormUrlEncodedContent(new[]
					{
						new KeyValuePair<string, string>("accountId", bill.accountId),
						new KeyValuePair<string, string>("amount", bill.amount),
						new KeyValuePair<string, string>("paymentType", bill.paymentType),
						new KeyValuePair<string, string>("paymentNumber", bill.paymentNumber)
					});
					HttpResponseMessage result = await client.PostAsync(Constants.ApiAddress + "payBill", content);

					string ch = await result.Content.ReadAsStringAsync();
					// Hidden only after the body is read. If the read throws, the catch hides
					// the overlay.
					UserDialogs.Instance.HideLoading();




				}


			}


			catch (Exception ex)
			{







				UserDialogs.Instance.HideLoading();
				await Application.Current.MainPage.DisplayAlert("", "There was an error with your request, please try again", ("ok"));

			}

		}


		/// <summary>
		/// Posts longitude, latitude, a description and an imageUrl to the addVandalismDetails
		/// endpoint. As with the bill payment, nothing is returned and only thrown exceptions alert
		/// the user.
		/// </summary>
		public async Task AddVandalismIncidentTask(Vandalism vandalism)
		{


			try
			{
				var httpClientHandler = new HttpClientHandler();


				using (var client = new HttpClient(httpClientHandler))
				{


					client.DefaultRequestHeaders.UserAgent.Clear();
					client.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);


					UserDialogs.Instance.ShowLoading("Purchasing…");
					var content = new FormUrlEncodedContent(new[]
					{
						new KeyValuePair<string, string>("longitude", vandalism.longitude),
						new KeyValuePair<string, string>("latitude", vandalism.latitude),
						new KeyValuePair<string, string>("description", vandalism.description),
						new KeyValuePair<string, string>("imageUrl", vandalism.imageUrl)
					});
					HttpResponseMessage result = await client.PostAsync(Constants.ApiAddress + "addVandalismDetails", content);

					string ch = await result.Content.ReadAsStringAsync();
					UserDialogs.Instance.HideLoading();




				}


			}


			catch (Exception ex)
			{







				UserDialogs.Instance.HideLoading();
				await Application.Current.MainPage.DisplayAlert("", "There was an error with your request, please try again", ("ok"));

			}

		}

		/// <summary>
		/// Posts paymentType, amount and rechargeNumber to the nonVoucherRechargeNoOtp endpoint and
		/// returns the parsed NoChallengeCard. Either failure path alerts and returns a card with a
		/// null url.
		/// </summary>
		public async Task<NoChallengeCard> QuickRechargeTask(QuickRecharge quicky)
		{
			try
			{


				var httpClientHandler = new HttpClientHandler();


				using (var client = new HttpClient(httpClientHandler))
				{


					client.DefaultRequestHeaders.UserAgent.Clear();
					client.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);

					UserDialogs.Instance.ShowLoading("Recharging…");



					var content = new FormUrlEncodedContent(new[]
					{
							new KeyValuePair<string, string>("paymentTpe", quicky.paymentType),
							new KeyValuePair<string, string>("amount", quicky.amount),
							new KeyValuePair<string, string>("rechargeNumber", quicky.rechargeNumber)
						});





					// A non-success status still returns normally here, so the server's error body
					// is handed to the parser like a success reply.
					HttpResponseMessage result = await client.PostAsync(Constants.ApiAddress + "nonVoucherRechargeNoOtp", content);

					UserDialogs.Instance.HideLoading();

					string ch = await result.Content.ReadAsStringAsync();

					try

					{

						var reply = Newtonsoft.Json.JsonConvert.DeserializeObject<NoChallengeCard>(ch);
						UserDialogs.Instance.HideLoading();
						return reply;

					}

					catch (Exception e)
					{


						await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", ("ok"));

						return new NoChallengeCard { url = null };

					}
				}


			}


			catch (Exception ex)
			{







				UserDialogs.Instance.HideLoading();
				await Application.Current.MainPage.DisplayAlert("", "There was an error or with your request, please try again", ("ok"));

				// The url is null on this failure value, just as on the parse-failure path above.
				return new NoChallengeCard { url = null };
			}

		}


	}
}
