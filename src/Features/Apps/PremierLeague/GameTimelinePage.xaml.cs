/*
 * Shows a page for one fixture, titled with that fixture's teams value.
 */
using VELVERO.Models;

namespace VELVERO.Features.Apps.PremierLeague;

public partial class GameTimelinePage : ContentPage
{
	public GameTimelinePage(LeagueFixtures fixtures)
	{
		InitializeComponent();
		this.Title = fixtures.teams;
	}
}
