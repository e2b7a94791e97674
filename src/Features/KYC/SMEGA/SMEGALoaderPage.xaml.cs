/*
 * Builds its XAML, then makes a new navigation stack starting at Step1Page the app's root page.
 */
using VELVERO.Features.KYC.SubscriberReg;

namespace VELVERO.Features.KYC.SMEGA;

public partial class SMEGALoaderPage : ContentPage
{
	public SMEGALoaderPage()
	{
		InitializeComponent();
        LoadModal();
    }

    private async void LoadModal()
    {
       // Replacing the root page takes this loader page off screen.
       Application.Current.MainPage = new NavigationPage(new Step1Page());
    }

}
