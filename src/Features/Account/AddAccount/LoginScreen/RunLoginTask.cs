/*
 * ICommand that checks the subscriber number is filled in and then starts the verification flow.
 * CanExecute reads the view model passed as its parameter, while Execute uses the one given to the
 * constructor.
 */
using System;
using System.Windows.Input;
using Acr.UserDialogs;

namespace VELVERO.Features.Account.AddAccount.LoginScreen;

public class RunLoginTask : ICommand
{
    public LoginPageViewModel ViewModel { set; get; }

    public RunLoginTask(LoginPageViewModel viewModel)
    {
        ViewModel = viewModel;
    }

    public bool CanExecute(object parameter)
    {

        // The parameter must be a LoginPageViewModel or the cast throws; an empty Username also
        // shows an alert.
        if (string.IsNullOrEmpty(((LoginPageViewModel)parameter).Username))
        {
            UserDialogs.Instance.Alert("Enter a valid subscriber number", "Error", "Ok");
            return false;
        }

     

        return true;
    }

    public void Execute(object parameter)
    {
        ViewModel.OpenVerificationType();
    }

    public event EventHandler CanExecuteChanged;
}
