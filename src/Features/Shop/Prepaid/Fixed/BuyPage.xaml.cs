/*
 * MAUI page code-behind; the constructor only builds the layout declared in XAML.
 */
using Microsoft.Maui.Controls;

namespace VELVERO.Features.Shop.Prepaid.Fixed;

public partial class BuyPage : ContentPage
{
    public BuyPage()
    {
        InitializeComponent();
    }
}
