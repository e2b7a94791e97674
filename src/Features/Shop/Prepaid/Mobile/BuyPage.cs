using VELVERO.Models;
using VELVERO.Service;

namespace VELVERO.Features.Shop.Prepaid.Mobile;

/// <summary>
/// The bundle groups (Data, Voice, SMS…) of getOffers_alt; a group opens BuyDetailsPage, which
/// checks its prices against Settings.CoreBalanceAmount, stored by the caller before this page.
/// </summary>
public class BuyPage : ContentPage
{
    public BuyPage()
    {
        Title = "Voice & Data";
        var groups = new CollectionView
        {
            SelectionMode = SelectionMode.Single,
            ItemTemplate = new DataTemplate(() =>
            {
                var name = new Label { FontSize = 18, TextColor = Color.FromArgb("#005735"), Margin = new Thickness(10) };
                name.SetBinding(Label.TextProperty, nameof(OffersParent.groupName));
                return name;
            })
        };
        groups.SelectionChanged += async (s, e) =>
        {
            if (e.CurrentSelection.FirstOrDefault() is OffersParent group)
                await Navigation.PushAsync(new BuyDetailsPage(group));
        };
        Content = groups;
        Load(groups);
    }

    static async void Load(CollectionView groups) => groups.ItemsSource = await new ServiceApi().GetOffersTask();
}
