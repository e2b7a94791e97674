/*
 * Backs the page where a reseller sells electricity to a customer's meter. The constructor wires
 * ResellElectricityCommand to ResellElectricityAsync. That method runs a fixed sequence: a balance
 * check, a credential lookup in the local database, a trial vend, user confirmation of the
 * customer name, and then the real sale. Any failure before the sale shows an alert and pops the
 * page. The sale result decides between popping to the root, showing the status, or showing a
 * generic error.
 */
using System.ComponentModel;
using System.Windows.Input;
using VELVERO.Helpers;
using VELVERO.Models;
using VELVERO.Pages;
using VELVERO.Service;

namespace VELVERO.ViewModel;
public class ResellerPageViewModel : BaseViewModel, INotifyPropertyChanged
{
    
    private DatabaseHelper _databaseHelper;

    private string _meterNumber;
    private double _amount;
    private string _customerMobileNumber;
    private string _currentBalance;
    
    /// <summary>
    /// Page used for alerts and for popping back when the flow stops early.
    /// </summary>
    private ResellerElectricityPage _page;
    /// <summary>
    /// Source of the balance that ResellElectricityAsync checks before any service call.
    /// </summary>
    private ResellerProfile _resellerProfile;
    private ServiceApi _serviceAPI = new ServiceApi();
    


    /// <summary>
    /// Each bound property raises PropertyChanged only when the new value differs from the stored
    /// one.
    /// </summary>
    public string MeterNumber
    {
        get { return _meterNumber; }
        set
        {
            if (value != _meterNumber)
            {
                _meterNumber = value;
                OnPropertyChanged(nameof(MeterNumber));
            }
        }
    }

    public double Amount 
    {
        get { return _amount; }
        set
        {
            if (value != _amount)
            {
                _amount = value;
                OnPropertyChanged(nameof(Amount));
            }
        }
    }

    public string CustomerMobileNumber
    {
        get { return _customerMobileNumber; }
        set
        {
            if (value != _customerMobileNumber)
            {
                _customerMobileNumber = value;
                OnPropertyChanged(nameof(CustomerMobileNumber));
            }
        }
    }

    public string CurrentBalance
    {
        get { return _currentBalance; }
        set
        {
            if (value != _currentBalance)
            {
                _currentBalance = value;
                OnPropertyChanged(nameof(CurrentBalance));
            }
        }
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    protected virtual void OnPropertyChanged(string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    public ICommand ResellElectricityCommand { get; }


    public ResellerPageViewModel(ResellerElectricityPage page, ResellerProfile resellerProfile)
    {
    
        _page = page; 
        _resellerProfile = resellerProfile;
        
        // The command is created once here, so every execution reuses the same async handler.
        ResellElectricityCommand = new Command(async () => await ResellElectricityAsync());
    
    }

    private async Task ResellElectricityAsync()
    {
       
        // The balance is read from the profile given at construction, so it is only as current as
        // that object.
        double balance = _resellerProfile.Balance;
        
        // The comparison is strict, so an amount equal to the balance passes. With a balance of
        // 100, an amount of 150 stops the flow here.
        if (Convert.ToDouble(Amount) > balance)
        {
            await  Application.Current.MainPage.DisplayAlert("Error", "Insufficient credit.", "OK");
            await _page.Navigation.PopAsync();
            return;

        }


        string username = string.Empty;
        string password = string.Empty;
        
        // A leading 267 is removed before the lookup, so 26712345678 becomes 12345678.
        string phoneNumber = Settings.subscriberId;
        if (phoneNumber.StartsWith("267"))
        {
            phoneNumber = phoneNumber.Substring(3);
        }
        
       
        var user = await App.Database.GetUserAsync(phoneNumber);
        
        // If no local user matches, the sale is still attempted, with empty username and password.
        if (user != null)
        {
            username = user.Username;
            password = user.Password;
            
        }

        // The trial vend sends the amount as text and returns either an error message or the
        // customer name to confirm.
        var vendResult = await _serviceAPI.ResellerTrialVendAsync(MeterNumber, Amount.ToString());

        
        if (string.IsNullOrEmpty(vendResult.errorMessage))
        {
            // Choosing Confirm falls through to the real sale; Cancel pops the page.
            if (await Application.Current.MainPage.DisplayAlert("Confirm your name ", vendResult.customerName, "Confirm", "Cancel")){}
            else
            {
                await _page.Navigation.PopAsync();
                return;
            }
            
            
        }
        else
        {
            await Application.Current.MainPage.DisplayAlert("Error", vendResult.errorMessage, "Okay");
            await _page.Navigation.PopAsync();
            return;
        }
        
        // This call is reached only after a successful trial vend and a confirmation.
        var result = await _serviceAPI.ResellElectricityAsync(MeterNumber, Amount, CustomerMobileNumber, username, password);

        // A reference number is taken as acceptance. The final result arrives by SMS, so the whole
        // stack is popped.
        if (!string.IsNullOrEmpty(result.transactionReferenceNumber))
        {
         
            await _page.DisplayAlert("Acknowledgement", "Transaction processing, please wait for SMS.", "OK");
            await _page.Navigation.PopToRootAsync();
        }
        else if (string.IsNullOrEmpty(result.transactionReferenceNumber) &&
                 !string.IsNullOrEmpty(result.status))
        {
            // A status without a reference number is shown, and the user stays on the page.
            await Application.Current.MainPage.DisplayAlert("Error", result.status, "Back");
        }
        else
        {
            await _page.DisplayAlert("Alert", "Oops! Something went wrong on our end. Please try again later. If the issue persists, feel free to contact support.", "OK");

        }
            
        
        
    }
    
}
