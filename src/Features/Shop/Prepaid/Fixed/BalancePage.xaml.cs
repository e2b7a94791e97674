/*
 * Code-behind for a MAUI page whose layout comes from its XAML, compiled at build time.
 */
using CommunityToolkit.Maui.Core.Extensions;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace VELVERO.Features.Shop.Prepaid.Fixed;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class BalancePage : ContentPage
{
    public BalancePage()
    {
        InitializeComponent();
    }
}
