/*
 * Hosts the league table page: it builds its XAML, then creates its own view model and binds the
 * page to it.
 */
using VELVERO.Features.Apps.PremierLeague.ViewModels;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using static Maui.DataGrid.DataGridColumn;

namespace VELVERO.Features.Apps.PremierLeague
{
    public partial class LogPage : ContentPage
    {
        public LeagueTableViewModel ViewModel;
        public LogPage()
		{
			InitializeComponent();
            ViewModel = new LeagueTableViewModel();
            BindingContext = ViewModel;
        }
    }

    /// <summary>
    /// Adds nothing to the base DataGrid; it only gives it a separate type name.
    /// </summary>
    public class Dark : Maui.DataGrid.DataGrid
    {
        public Dark()
        { }
    }
}
