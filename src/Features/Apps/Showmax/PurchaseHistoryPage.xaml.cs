/*
 * Creates a MAUI page and makes one new HistoryViewModel both its binding context and a public
 * field.
 */
using CollectionView = Microsoft.Maui.Controls.CollectionView;

namespace VELVERO.Features.Apps.Showmax;

public partial class PurchaseHistoryPage : ContentPage
{
    public HistoryViewModel viewModel;
    public PurchaseHistoryPage()
    {
        InitializeComponent();
        // The field and the XAML bindings share this one instance.
        BindingContext = viewModel = new HistoryViewModel();
    }
    private void ListView_OnItemTapped(object sender, TappedEventArgs e)
    {
    }

}
