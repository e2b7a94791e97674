/*
 * Checks that a SubscriberBioViewModel passed as the command parameter has all five company fields
 * filled, and on Execute calls AddCompany on the view model given to the constructor. CanExecute
 * shows an alert and returns false at the first empty field, and does the same when the parameter
 * is not a SubscriberBioViewModel. Because CanExecute shows dialogs, every call to it can show
 * one. The instance checked and the instance acted on are separate references.
 */
using Acr.UserDialogs;
using VELVERO.Features.KYC.ViewModels;
using Mopups.Services;
using System;
using System.Windows.Input;

namespace VELVERO.Features.KYC.Commands
{
   public class AddCompanyKYCCommand : ICommand
    {
        public AddCompanyKYCCommand(SubscriberBioViewModel subscriberBioViewModel)
        {
            viewModel = subscriberBioViewModel;
        }

        public SubscriberBioViewModel viewModel { get; set; }
        public bool CanExecute(object parameter)
        {
            var viewModel = (SubscriberBioViewModel)parameter;

            if (parameter is SubscriberBioViewModel)
            {
            // Fields are checked in this order: subscriber number, name, physical address, UIN,
            // postal address. The first empty one stops the check with the same generic message.
            if (string.IsNullOrEmpty(viewModel.CompanySubscriberNumber))
            {
                    UserDialogs.Instance.Alert("Please fill all fields", "Error", "Ok");
                return false;
            }
            if (string.IsNullOrEmpty(viewModel.CompanyName))
            {
                    UserDialogs.Instance.Alert("Please fill all fields", "Error", "Ok");
                return false;
            }
            if (string.IsNullOrEmpty(viewModel.CompanyPhysicalAddress))
            {
                    UserDialogs.Instance.Alert("Please fill all fields", "Error", "Ok");
                return false;
            }
            if (string.IsNullOrEmpty(viewModel.CompanyUIN))
            {
                    UserDialogs.Instance.Alert("Please fill all fields", "Error", "Ok");
                return false;
            }
            if (string.IsNullOrEmpty(viewModel.CompanyPostalAddress))
            {
                    UserDialogs.Instance.Alert("Please fill all fields", "Error", "Ok");
                return false;
            }
        }
            else
            {
                UserDialogs.Instance.Alert("Please fill all fields", "Error", "Ok");
                return false;
            }
            return true;
        }

        public void Execute(object parameter)
        {
            // Validation is not repeated here, so the caller must check CanExecute first.
            viewModel.AddCompany();
        }

        public event EventHandler CanExecuteChanged;
    }
}
