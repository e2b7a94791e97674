/*
 * Loads the league's teams when constructed and exposes them for binding. An empty collection is
 * set first, then GetLeagueTeams runs without being awaited. When the service call finishes, each
 * team's flag is copied into imageUrl. The returned collection is then assigned to LeagueTeam,
 * which raises PropertyChanged so bound views refresh.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using VELVERO.Service;
using System.Runtime.CompilerServices;
using Acr.UserDialogs;
using VELVERO.Annotations;
using VELVERO.Models;

namespace VELVERO.Features.Apps.PremierLeague.ViewModels;

public class LeagueTeamViewModel : INotifyPropertyChanged
{
    private ObservableCollection<LeagueTeam> _leagueTeam;

    public ObservableCollection<LeagueTeam> LeagueTeam
    {
        get => _leagueTeam;
        set
        {
            if (Equals(value, _leagueTeam)) return;
            _leagueTeam = value;
            OnPropertyChanged();
        }
    }

    private ServiceApi _apiServices = new ServiceApi();

    public LeagueTeamViewModel()
    {
        LeagueTeam = new ObservableCollection<LeagueTeam>();
        GetLeagueTeams();
    }

    private async void GetLeagueTeams()
    {
        var result = await _apiServices.GetTeamsTask();

        foreach (var model in result)
        {
            // imageUrl is overwritten for every team, so any value the service put there is
            // replaced by flag.
            model.imageUrl = model.flag;
        }

        LeagueTeam = result;
    }

    public event PropertyChangedEventHandler PropertyChanged;

    [NotifyPropertyChangedInvocator]
    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
