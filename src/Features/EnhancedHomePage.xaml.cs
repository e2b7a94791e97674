/*
 * Code-behind for a page whose constructor only loads its compiled XAML layout.
 */
using VELVERO.Models;

namespace VELVERO.Features;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class EnhancedHomePage : ContentPage
{
    public EnhancedHomePage()
    {
        InitializeComponent();
    }
}
