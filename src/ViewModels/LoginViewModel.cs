/*
 * Exposes a login command that pushes HomePage2 onto the main page's navigation stack, plus an
 * empty forgot-password command. Each read of either property creates a new Command.
 */
using System.ComponentModel;
using System.Windows.Input;
using VELVERO.Features.Design2;

namespace VELVERO.ViewModels;

public class LoginViewModel : INotifyPropertyChanged
{
    
    public event PropertyChangedEventHandler PropertyChanged;

    public ICommand LoginCommand => new Command(() =>
   {

       // The push is not awaited, so the command returns before navigation completes.
       Application.Current.MainPage.Navigation.PushAsync(new HomePage2());
   });

    public ICommand ForgotPasswordCommand => new Command(async () =>
    {
        
    });

    protected void OnPropertyChanged(string propertyName)
    {
        if (PropertyChanged != null)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
    
}
