using Microsoft.Maui.Controls;



namespace VELVERO.Features.Account.Balances.Sevices
{
    public partial class Payments : ContentPage
    {
        /// <summary>
        /// Sets the binding context only when the device reports internet access; offline, the page
        /// shows an alert and keeps no binding context.
        /// </summary>
        public Payments()
        {
            InitializeComponent();
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                BindingContext = new VELVERO.Features.Design1.CardsSampleViewModel();
            }
            else
            {
                ShowAlert();
            }
        }

        private async void OnFirstButtonTapped(object sender, EventArgs e)
        {
            try
            {
                // The frame is disabled only after the push completes, so a second tap during
                // navigation can push the page twice.
                await Navigation.PushAsync(new VELVERO.Features.Shop.Postpaid.Mobile.StartPaymentPage());
                ((Frame)sender).IsEnabled = false;
            }
            catch (Exception ex)
            {
                // Failures are only written to the console; the user sees no message and the frame
                // stays enabled.
                Console.WriteLine("Error occurred: " + ex.Message);
            }
        }

        private async void OnSecondButtonTapped(object sender, EventArgs e)
        {
            try
            {
                await Navigation.PushAsync(new VELVERO.Features.Apps.FastConnect.PrepaidOffersPage());
                ((Frame)sender).IsEnabled = false;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error occurred: " + ex.Message);
            }
        }
        
        public void ShowAlert()
        {
            Navigation.PushModalAsync(new NoInternetPage());
        }

        /// <summary>
        /// Banner taps do nothing.
        /// </summary>
        private void OnBannerImageTapped(object sender, EventArgs e)
        {

        }
    }
}
