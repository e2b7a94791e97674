/*
 * Validates the next-of-kin and source-of-funds fields of a SmegaViewModel parameter, showing an
 * alert and returning false at the first empty one. On Execute it calls AddCitizen on the view
 * model given to the constructor.
 */
using Acr.UserDialogs;
using VELVERO.Features.KYC.ViewModels;
using VELVERO.Helpers;
using VELVERO.Service;
using Mopups.Services;
using System;
using System.Windows.Input;

namespace VELVERO.Features.KYC.Commands
{
   public class AddSmegaCommand : ICommand
        {
            public AddSmegaCommand(SmegaViewModel smegaViewModel)
            {
                viewModel = smegaViewModel;
            }

            public SmegaViewModel viewModel { get; set; }

            public bool CanExecute(object parameter)
            {
                var viewModel = ((SmegaViewModel)parameter)!;

           // A null parameter skips every check and returns true.
           if (parameter != null)
           {

            // Fields are checked in this order: relationship, kin first name, kin last name, kin
            // contact number, source of funds.
            if (string.IsNullOrEmpty(viewModel.Relationship))
            {
                UserDialogs.Instance.Alert("Please fill all required fields", "Error", "Ok");
                return false;
            }            
            if (string.IsNullOrEmpty(viewModel.KinFirstName))
            {
                UserDialogs.Instance.Alert("Please fill all required fields", "Error", "Ok");
                return false;
            }            
            if (string.IsNullOrEmpty(viewModel.KinLastName))
            {
                UserDialogs.Instance.Alert("Please fill all required fields", "Error", "Ok");
                return false;
            }            

            if (string.IsNullOrEmpty(viewModel.KinContactNumber))
            {
                UserDialogs.Instance.Alert("Please fill all required fields", "Error", "Ok");
                return false;

            }

            if (string.IsNullOrEmpty(viewModel.SourceOffunds))
            {
                UserDialogs.Instance.Alert("Please fill all required fields", "Error", "Ok");
                return false;
            }

           }
                return true;
            }

            public void Execute(object parameter)
            {
                // Runs whatever CanExecute returned, so the caller has to check first.
                viewModel.AddCitizen();
            }

        public event EventHandler CanExecuteChanged;
    }
}
