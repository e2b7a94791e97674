/*
 * Loads the user's notifications once, when the view model is constructed, and splits them into
 * unread (NewNotifications) and read (OldNotifications) collections for binding. The Show flags
 * are computed from the two collections' counts. They are only re-announced when a collection
 * property is assigned, so the fetch builds new collections and assigns them rather than adding
 * items in place.
 */
using System.Collections.ObjectModel;
using VELVERO.Helpers;
using VELVERO.Models;
using VELVERO.Service;
using static Microsoft.Maui.ApplicationModel.Permissions;
using CommunityToolkit.Maui.Views;

namespace VELVERO.ViewModel;

public class NotificationPageViewModel : BaseViewModel
{
    private ServiceApi _serviceAPI = new ServiceApi();

    public bool ShowNewNotifications=> NewNotifications.Count > 0;
    /// <summary>
    /// True only when both collections are empty, so both setters must raise it.
    /// </summary>
    public bool ShowNoNotificationFound => !ShowOldNotifications && !ShowNewNotifications;
    public bool ShowOldNotifications => OldNotifications.Count > 0;

    private ObservableCollection<Notification> _newNotifications = new ObservableCollection<Notification>();
    public ObservableCollection<Notification> NewNotifications
    {
        get => _newNotifications;
        set
        {
            _newNotifications = value;
            OnPropertyChanged(nameof(NewNotifications));
            OnPropertyChanged(nameof(ShowNewNotifications));
            OnPropertyChanged(nameof(ShowNoNotificationFound));
        }
    }

    private ObservableCollection<Notification> _oldNotifications = new ObservableCollection<Notification>();
    public ObservableCollection<Notification> OldNotifications
    {
        get => _oldNotifications;
        set
        {
            _oldNotifications = value;
            OnPropertyChanged(nameof(OldNotifications));
            OnPropertyChanged(nameof(ShowOldNotifications));
            OnPropertyChanged(nameof(ShowNoNotificationFound));
        }
    }

    public NotificationPageViewModel()
    {
        FetchNotifications();
    }

    /// <summary>
    /// A failed or non-SUCCESS response adds no items. Both collections are then assigned empty, so
    /// ShowNoNotificationFound becomes true.
    /// </summary>
    private async void FetchNotifications()
    {
        ObservableCollection<Notification> notifications = new ObservableCollection<Notification>();
        NotificationListResponse response = await _serviceAPI.FetchNotificationListAsync();
        // Types in this list use their own lowercased name as the icon, so "TOP_UP" yields
        // "top_up". Any other type falls back to "bell.png".
        var knownTypes = new List<string> { "REGISTRATION_APPROVAL", "TOP_UP", "SALE", "REGISTRATION" };
        if (response!=null &&response.status.Equals("SUCCESS"))
        {
            foreach(var notification in response.data)
            {
                var icon = knownTypes.Exists(x => x == notification.type) ? notification.type.ToLower() : "bell.png";
                notifications.Add(new Notification
                {
                    title = notification.title,
                    description = notification.description,
                    timeStamp = TimeAgoHelper.TimeAgo(notification.timeStamp),
                    isRead=notification.status.Equals("OPENED"),
                    type=notification.type,
                    icon= icon,
                });
            }
        }
        // Assigning through the setters, not mutating the fields, is what refreshes the Show flags
        // in the bound view.
        NewNotifications = new ObservableCollection<Notification>(notifications.Where(notification => !notification.isRead));
        OldNotifications = new ObservableCollection<Notification>(notifications.Where(notification => notification.isRead));
    }

    
}
