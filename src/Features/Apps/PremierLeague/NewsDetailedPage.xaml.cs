/*
 * Shows one news item: the page title comes from the item's title, and the XAML bindings read the
 * item itself.
 */
using VELVERO.Models;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Networking;

namespace VELVERO.Features.Apps.PremierLeague;

public partial class NewsDetailedPage : ContentPage
{
	public NewsDetailedPage(LeagueNews news)
	{
		InitializeComponent();
        Title = news.title;
		BindingContext = news;
    }
}
