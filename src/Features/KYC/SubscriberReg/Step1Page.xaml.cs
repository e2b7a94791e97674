/*
 * Builds the page's XAML view and binds it to a new VerifyNumberViewModel, which is also kept in
 * vm.
 */
using VELVERO.Features.KYC.SubscriberReg;
using VELVERO.Features.KYC.ViewModels;
using CommunityToolkit.Maui.Core.Extensions;

namespace VELVERO.Features.KYC.SubscriberReg;


[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class Step1Page : ContentPage
{
	VerifyNumberViewModel vm;
	public Step1Page()
	{
		InitializeComponent();

        // Each page instance gets its own view model.
        BindingContext = vm = new VerifyNumberViewModel();
	}

}
