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
                // The frame is disabled while the push runs, so a second tap during
                // navigation cannot push the page twice.
                ((Frame)sender).IsEnabled = false;
                await Navigation.PushAsync(new VELVERO.Features.Shop.Postpaid.Mobile.StartPaymentPage());
            }
            catch (Exception ex)
            {
                // Failures are only written to the console; the user sees no message and the frame
                // is enabled again.
                Console.WriteLine("Error occurred: " + ex.Message);
            }
            finally
            {
                ((Frame)sender).IsEnabled = true;
            }
        }

        private async void OnSecondButtonTapped(object sender, EventArgs e)
        {
            try
            {
                ((Frame)sender).IsEnabled = false;
                await Navigation.PushAsync(new VELVERO.Features.Apps.FastConnect.PrepaidOffersPage());
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error occurred: " + ex.Message);
            }
            finally
            {
                ((Frame)sender).IsEnabled = true;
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
