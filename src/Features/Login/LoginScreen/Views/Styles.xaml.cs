/*
 * Declares a resource dictionary whose entries come from its paired XAML markup, compiled at build
 * time.
 */
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using VELVERO;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.PlatformConfiguration;

namespace VELVERO.Features.Login.LoginScreen.Views;

[global::Microsoft.Maui.Controls.Xaml.XamlCompilation(global::Microsoft.Maui.Controls.Xaml.XamlCompilationOptions.Compile)]
public partial class Styles : global::Microsoft.Maui.Controls.ResourceDictionary
{

	public Styles()
	{
		// Loads the markup's resources into this dictionary; without this call the instance stays
		// empty.
		InitializeComponent();
	}
}
