using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace VELVERO.ViewModel;

/// <summary>
/// Base of the view models in this folder: raises PropertyChanged for the name it is given.
/// </summary>
public class BaseViewModel : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler PropertyChanged;

    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
