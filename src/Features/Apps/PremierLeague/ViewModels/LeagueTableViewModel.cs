/*
 * Loads the league standings at construction for a bound view. The constructor sets an empty
 * collection and starts GetLeagueTableEntities without awaiting it. Once the service returns, each
 * row's imagePath is filled from its team's flag. The returned collection then replaces
 * LeagueTable and listeners are notified.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using VELVERO.Service;
using System.Net.Http;
using System.Runtime.CompilerServices;
using Acr.UserDialogs;
using VELVERO.Annotations;
using VELVERO.Models;

namespace VELVERO.Features.Apps.PremierLeague.ViewModels;

public class LeagueTableViewModel : INotifyPropertyChanged
{
    private ObservableCollection<LeagueTable> _leagueTable;

    public ObservableCollection<LeagueTable> LeagueTable
    {
        get => _leagueTable;
        set
        {
            if (Equals(value, _leagueTable)) return;
            _leagueTable = value;
            OnPropertyChanged();
        }
    }

    private ServiceApi _apiServices = new ServiceApi();

    public LeagueTableViewModel()
    {
        LeagueTable = new ObservableCollection<LeagueTable>();
        GetLeagueTableEntities();
    }

    private async void GetLeagueTableEntities()
    {
        var result=await _apiServices.GetLeagueTableTask();

        foreach (var table in result)
        {
            // Every row must have a team. A row with a null team throws here and stops the load
            // before anything is published.
            table.imagePath= table.team.flag;
        }
        LeagueTable= result;
    }

    public event PropertyChangedEventHandler PropertyChanged;

    [NotifyPropertyChangedInvocator]
    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
