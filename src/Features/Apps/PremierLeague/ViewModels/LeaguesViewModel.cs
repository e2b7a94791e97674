/*
 * Fetches the available leagues once, at construction, and exposes them as a bindable collection.
 * The constructor sets an empty collection, then starts GetLeagues without awaiting it. When the
 * response arrives, its data member replaces Leagues and a change notification goes out.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using VELVERO.Service;
using System.Net.Http;
using Acr.UserDialogs;
using VELVERO.Annotations;
using VELVERO.Models;
using System.Runtime.CompilerServices;

namespace VELVERO.Features.Apps.PremierLeague.ViewModels;

public class LeaguesViewModel : INotifyPropertyChanged
{
    private ObservableCollection<League> _leagues;

    public ObservableCollection<League> Leagues
    {
        get => _leagues;
        set
        {
            if (Equals(value, _leagues)) return;
            _leagues = value;
            OnPropertyChanged();
        }
    }

    private ServiceApi _apiServices = new ServiceApi();

    public LeaguesViewModel()
    {
        Leagues= new ObservableCollection<League>();
        GetLeagues();
    }

    private async void GetLeagues()
    {
        var result = await _apiServices.GetLeaguesTask();
        // Only the response's data member is kept. If data is null, Leagues becomes null and the
        // notification still fires.
        Leagues = result.data;
    }

    public event PropertyChangedEventHandler PropertyChanged;

    [NotifyPropertyChangedInvocator]
    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
