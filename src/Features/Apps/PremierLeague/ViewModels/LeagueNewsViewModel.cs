/*
 * Fetches league news at construction and publishes it as a bindable collection with shortened
 * display text. The constructor sets an empty collection, then starts GetNews without awaiting it.
 * After the service responds, each item's titleTwo and newsSummary are cut to 25 and 70
 * characters, with "..." appended to any text that was cut. The collection is then assigned to
 * News, which notifies bound views. Truncate applies the same cut rule to any string.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using VELVERO.Service;
using System.Linq;
using Acr.UserDialogs;
using VELVERO.Annotations;
using VELVERO.Models;
using System.Net.Http;
using System.Runtime.CompilerServices;

namespace VELVERO.Features.Apps.PremierLeague.ViewModels;

public class LeagueNewsViewModel : INotifyPropertyChanged
{
    private ObservableCollection<LeagueNews> _news;

    public ObservableCollection<LeagueNews> News
    {
        get => _news;
        set
        {
            if (Equals(value, _news)) return;
            _news = value;
            OnPropertyChanged();
        }
    }

    private ServiceApi _apiServices = new ServiceApi();

    public LeagueNewsViewModel()
	{
        News = new ObservableCollection<LeagueNews>();
        GetNews();
	}

    private async void GetNews()
    {
        var result = await _apiServices.GetLeagueNewsTask();
        var response = result.ToList();

        foreach (var news in response)
        {
            // A 30-character title becomes its first 25 characters plus "...", 28 characters in
            // all. Titles of 25 characters or fewer are kept as they are. A null title or summary
            // would throw here.
            news.titleTwo = news.title.Length <= 25 ? news.title : news.title.Substring(0, 25) + "...";
            news.newsSummary = news.newsSummary.Length <= 70 ? news.newsSummary : news.newsSummary.Substring(0, 70) + "...";
        }
        News = result;
    }

    public static string Truncate(string value, int maxChars)
    {
        // A string exactly maxChars long is returned unchanged. With maxChars 5, "Arsenal" becomes
        // "Arsen...".
        return value.Length > maxChars ? value.Substring(0, maxChars) + "..." : value;
    }

    public event PropertyChangedEventHandler PropertyChanged;

    [NotifyPropertyChangedInvocator]
    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
