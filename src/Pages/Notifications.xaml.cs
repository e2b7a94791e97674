/*
 * Content page that builds its XAML, then clears its Shell title view.
 */
using VELVERO.ViewModel;

namespace VELVERO.Pages;

public partial class Notifications : ContentPage
{

	public Notifications()
	{
		InitializeComponent();
		// Null means no custom view is shown in this page's navigation bar.
		Shell.SetTitleView(this, null);
	}
}
