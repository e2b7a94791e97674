/*
 * Shows one StockNews item, using its title as the page title and binding the controls to it.
 */
using VELVERO.Models;

namespace VELVERO.Features.Apps.Investor;

public partial class NewsDetailPage : ContentPage
{
    public NewsDetailPage(StockNews stock)
    {
        InitializeComponent();
        Title = stock.title;
        BindingContext = stock;
    }
}
