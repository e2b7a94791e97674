/*
 * Exposes a login command with an empty body, which is recreated on every read, together with the
 * standard property-change event.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace VELVERO.ViewModels;

public class PasswordResetViewModel : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler PropertyChanged;

    public ICommand LoginCommand => new Command(async () =>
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
