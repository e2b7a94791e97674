/*
 * Shows one league team's players by building a players view model from the team, titling the page
 * with the team name and binding the page to that model.
 */
using VELVERO.Features.Apps.PremierLeague.ViewModels;
using VELVERO.Models;

namespace VELVERO.Features.Apps.PremierLeague;

public partial class TeamPlayers : ContentPage
{
    public LeaguePlayersViewModel ViewModel;
    public TeamPlayers(LeagueTeam team)
    {
        InitializeComponent();
        ViewModel = new LeaguePlayersViewModel(team);
        Title = team.name +" Players";
        // Set after InitializeComponent so the bindings declared in XAML resolve against this view
        // model.
        this.BindingContext = ViewModel;
    }
}
