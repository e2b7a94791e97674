/*
 * Builds the player list for one team. The constructor takes the team, sets an empty collection
 * and starts GetLeaguePlayers without awaiting it. That method fetches every player from the
 * service and copies each player's imageUrl into profilePicture. It then keeps only the players
 * whose teamName equals the team's name and publishes that subset, which raises PropertyChanged.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using VELVERO.Service;
using System.Linq;
using System.Runtime.CompilerServices;
using Acr.UserDialogs;
using VELVERO.Annotations;
using VELVERO.Models;

namespace VELVERO.Features.Apps.PremierLeague.ViewModels;

public class LeaguePlayersViewModel : INotifyPropertyChanged
{
    private ObservableCollection<LeaguePlayer> _leaguePlayers;

    public ObservableCollection<LeaguePlayer> LeaguePlayers
    {
        get => _leaguePlayers;
        set
        {
            if (Equals(value, _leaguePlayers)) return;
            _leaguePlayers = value;
            OnPropertyChanged();
        }
    }

    private ServiceApi _apiServices = new ServiceApi();

    public LeaguePlayersViewModel(LeagueTeam team)
    {
        LeaguePlayers= new ObservableCollection<LeaguePlayer>();
        // The team is only read, for its name, once the fetch finishes. A null team would throw at
        // that point.
        GetLeaguePlayers(team);
    }

    private async void GetLeaguePlayers(LeagueTeam team)
    {
        var result = await _apiServices.GetLeaguePlayersTask();

        foreach (var model in result)
        {
            model.profilePicture = model.imageUrl;
        }

        // Matching is exact, case-sensitive string equality, so "Chelsea" does not match
        // "chelsea". If no player matches, the result is an empty collection, not null.
        ObservableCollection<LeaguePlayer> newResult=new ObservableCollection<LeaguePlayer>(result.Where(a=>a.teamName==team.name).ToList());
        LeaguePlayers = newResult;

    }

    public event PropertyChangedEventHandler PropertyChanged;

    [NotifyPropertyChangedInvocator]
    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
