/*
 * View model exposing a notification flag for the shell; construction starts an unawaited service
 * query that sets the flag when it completes.
 */
using VELVERO.Models;
using VELVERO.Service;
using System.Net.Mail;
 
namespace VELVERO.ViewModel;
 
public class AppShellViewModel : BaseViewModel
{ 
    private bool _hasNewNotification;
    public bool HasNewNotification
    {
        get => _hasNewNotification;
        set
        {
            _hasNewNotification = value;
            OnPropertyChanged(nameof(HasNewNotification));
        }
    }
    public AppShellViewModel()
    {
        CheckNewNotification();
    }
    ServiceApi _serviceAPI = new ServiceApi();

    private async void CheckNewNotification()
    {
        var notificationList = await _serviceAPI.CheckNewNotificationListAsync();

        // The flag changes only on a non-null reply whose status is exactly "SUCCESS"; otherwise
        // it keeps its current value.
        if (notificationList != null && notificationList.status.Equals("SUCCESS"))
        {
            HasNewNotification = notificationList.hasNewNotifications;
        }
    }
}
