/*
 * A content page that builds a CaseViewModel, binds to it and asks it to load cases when
 * constructed; either click handler swaps the app's main page for a new navigation page around
 * AppShell.
 */
using System;
using VELVERO.Features.Apps.Case_Management.ViewModel;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
namespace VELVERO.Features.Apps.Case_Management;
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ShowCases : ContentPage
{
    public CaseViewModel viewModel;
    public ShowCases()
    {
        InitializeComponent();
        // The field and BindingContext hold the same instance, so the XAML bindings see whatever
        // GetCases loads.
        BindingContext = viewModel = new CaseViewModel();
        viewModel.GetCases();
    }

    private void ButtonOnclick(object? sender, EventArgs e)
    {
        Application.Current.MainPage = new NavigationPage(new AppShell());
    }

    /// <summary>
    /// Same effect as ButtonOnclick.
    /// </summary>
    private void Button_OnClicked(object sender, EventArgs e)
    {
        Application.Current.MainPage = new NavigationPage(new AppShell());

    }
}
