/*
 * Shows a page whose button click swaps the app's root for a navigation page wrapping the shell.
 */
using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace VELVERO.Features.AppPreferences;

public partial class SetDefaultAccountPage : ContentPage
{
    public SetDefaultAccountPage()
    {
        InitializeComponent();
    }

    void ButtonOnclick(object sender, EventArgs e)
    {
      // Replacing MainPage discards this page's stack, so back navigation cannot return here.
      Application.Current.MainPage = new NavigationPage(new AppShell ());
    }
}
