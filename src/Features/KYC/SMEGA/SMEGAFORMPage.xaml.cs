/*
 * MAUI page code-behind that creates its own view model and binds the page to it.
 */
using VELVERO.Features.KYC.ViewModels;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace VELVERO.Features.KYC.SMEGA;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SMEGAFORMPage : ContentPage
{
    private SmegaViewModel vm;

    public SMEGAFORMPage()
    {
        // Assigned before InitializeComponent, so XAML bindings find this view model when they are
        // created.
        BindingContext = vm = new SmegaViewModel();
        InitializeComponent();
    }
}
