/*
 * Checks that a VerifyNumberViewModel parameter holds a subscriber number in the accepted mobile
 * format, showing an alert and returning false when it is empty or malformed. On Execute it calls
 * VerifyPhone on the view model given to the constructor.
 */
using Acr.UserDialogs;
using VELVERO.Features.KYC.ViewModels;
using System;
using System.Text.RegularExpressions;
using System.Windows.Input;

namespace VELVERO.Features.KYC.Commands
{
   public class VerifyNumberCommand : ICommand
    {

        public VerifyNumberCommand(VerifyNumberViewModel verifyNumber)
        {
            verifyNumberViewModel = verifyNumber;
        }

        public VerifyNumberViewModel verifyNumberViewModel { get; set; }

        public bool CanExecute(object parameter)
        {
            var viewModel = (VerifyNumberViewModel) parameter;
            if (String.IsNullOrEmpty(viewModel.SubscriberNumber))
            {
                UserDialogs.Instance.Alert("Subscriber number is empty, please enter a valid subscriber number", "Error", "Ok");
                return false;
            }

            // Accepts exactly eight digits: a 7, then one digit from 3 to 6, then six more.
            // "73123456" passes, while "77123456" and "7312345" fail.
            var regex1 = new Regex(@"(^[7]{1}[3-6]{1}[0-9]{6}$)");

            // Emptiness was already rejected above, so this branch judges only the format.
            if (!String.IsNullOrEmpty(viewModel.SubscriberNumber) && (regex1.IsMatch(viewModel.SubscriberNumber) == false))
            {
                UserDialogs.Instance.Alert("Incorrect cellphone number", "Error", "Ok");
                return false;
            }          

            return true;
        }

        public void Execute(object parameter)
        {
            verifyNumberViewModel.VerifyPhone();
        }

        public event EventHandler CanExecuteChanged;

    }
}
