/*
 * View model for a subscriber-number check screen whose setters raise PropertyChanged only when a
 * value actually changes. The bound command wraps this instance in a Commands.VerifyNumberCommand,
 * sets HasError and canExecuteSave from its CanExecute result and then executes it. VerifyPhone
 * sends SubscriberNumber to the service, stores a prefixed copy in settings and exposes the reply
 * as ResponseObject. It then shows an alert or opens the OTP confirmation page, passing it
 * ResponseObject.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using VELVERO.Models;
using VELVERO.Service;
using Acr.UserDialogs;
using VELVERO.Annotations;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;

namespace VELVERO.Features.KYC.ViewModels
{
    public class VerifyNumberViewModel : INotifyPropertyChanged
    {
        ServiceApi _apiServices = new ServiceApi ();
        string _subscriberNumber;
        /// <summary>
        /// A public field rather than a property, so changes to it never raise PropertyChanged; it
        /// is set true when CanExecute passes or the service returns a non-zero id.
        /// </summary>
        public bool canExecuteSave;
        bool _hasError;
        VerifyKYCResponse _responseObject;

        public VerifyNumberViewModel ()
        {
           
        }

        public VerifyKYCResponse ResponseObject {
            get {
                return _responseObject;
            }
            set {
                // Uses object.Equals, so assigning an equal response, or null while already null,
                // raises no notification.
                if (Equals (value, _responseObject))
                    return;
                _responseObject = value;
                OnPropertyChanged (nameof (ResponseObject));
            }
        }


        public string SubscriberNumber {
            get {
                return _subscriberNumber;
            }
            set {
                if (value == _subscriberNumber)
                    return;
                _subscriberNumber = value;
                OnPropertyChanged (nameof (SubscriberNumber));
            }
        }

        public bool HasError {
            get {
                return _hasError;
            }
            set {
                if (value == _hasError)
                    return;
                _hasError = value;
                OnPropertyChanged (nameof (HasError));
            }
        }

        /// <summary>
        /// Being async void, it returns to its caller at the first await, and the caller cannot
        /// await its completion or its navigation.
        /// </summary>
        public async void VerifyPhone ()
        {
            VerifyxNumber verifyxNumber = new VerifyxNumber {
                PhoneNumber = SubscriberNumber,

            };
            UserDialogs.Instance.ShowLoading ("Verifying Number...");

            VerifyKYCResp verifyKYCResp = await _apiServices.VerifyKYCNumberTask (verifyxNumber);

            // Saved before the reply is checked, so it is written even for an unrecognized number;
            // for example "71234567" is stored as "26771234567".
            Helpers.Settings.kycSubscriberNumber = "267" + SubscriberNumber;

            // A null reply leaves ResponseObject null, and the final else branch then reports the
            // number as unrecognized.
            VerifyKYCResponse responses = verifyKYCResp == null ? null : new VerifyKYCResponse {
                id = verifyKYCResp.id,
                subscriberNumber = verifyKYCResp.subscriberNumber,
            };
            ResponseObject = responses;

            if (verifyKYCResp != null)
            {
                // A reply whose id is 0 is treated as the service being unavailable, not as an
                // unknown number.
                if (verifyKYCResp.id == 0)
                {
                    UserDialogs.Instance.HideLoading();
                    await Application.Current.MainPage.DisplayAlert("", "System currently unavailable, please try again later. For further assistance contact 5550", "ok");

                }
                else
                {
                    canExecuteSave = true;
                    UserDialogs.Instance.HideLoading();
                    var m = DeviceInfo.Manufacturer;
                    var v = DeviceInfo.Version;
                    // On Huawei devices the OTP page becomes the root of a new NavigationPage in
                    // both branches, whatever the OS major version.
                    if (m == "HUAWEI")
                    {
                        if (v.Major < 7)
                        {
                           
                            Application.Current.MainPage = new NavigationPage(new SubscriberReg.ConfirmOTPPage(ResponseObject));

                        }
                        else
                        {
                            Application.Current.MainPage = new NavigationPage(new SubscriberReg.ConfirmOTPPage(ResponseObject));
                        }
                    }
                    else
                    {
                        if (Device.RuntimePlatform == Device.iOS)
                        {

                            // On iOS the OTP page is pushed onto the existing navigation stack
                            // after a one-second delay on a pool thread. The push is marshalled
                            // back to the main thread because it touches the UI, and the task is
                            // discarded, so VerifyPhone does not wait for it.
                            _ = Task.Run(async () =>
                              {
                                  await Task.Delay(TimeSpan.FromSeconds(1));
                                  Device.BeginInvokeOnMainThread(async () =>
                                  {

                                      await Application.Current.MainPage.Navigation.PushAsync(new SubscriberReg.ConfirmOTPPage(ResponseObject));

                                  });
                                  return 0;

                              });
                        }
                        else
                        {
                            // On platforms other than iOS and Android there is no navigation,
                            // though the loading dialog has already been hidden.
                            if (Device.RuntimePlatform == Device.Android)
                            {
                                Application.Current.MainPage = new NavigationPage(new SubscriberReg.ConfirmOTPPage(ResponseObject));


                            }
                        }
                    }
                   
                }
            }
            else
            {
                // The loading dialog is hidden before the alert so that it does not stay over it.
                UserDialogs.Instance.HideLoading();
                await Application.Current.MainPage.DisplayAlert ("Error", "This number is not recognized as a VELVERO subscriber", "ok");

            }
        }




        public ICommand AddSubscriberIndividualCommand
        {
            get
            {
                // A new Command is created on every read of the property, and each run builds a
                // fresh VerifyNumberCommand over this view model.
                return new Command (async () => {

                    var command = new Commands.VerifyNumberCommand (this);
                    if (command != null)
                    {
                        if (command.CanExecute (this))
                        {
                            canExecuteSave = true;
                            HasError = false;
                            command.Execute (this);
                        }
                        else
                        {
                            HasError = true;
                            canExecuteSave = false;
                        }
                    }
                });
            }
        }

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged ([CallerMemberName] string propertyName = null)
        {
            // The null-conditional call skips raising the event when no handler is attached.
            PropertyChanged?.Invoke (this, new PropertyChangedEventArgs (propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
