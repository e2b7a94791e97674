/*
 * Gets a picture of the certificate from the camera or gallery, Base64-encodes it and posts it as
 * the ImageData form field. The session and subscriber headers come from Settings.
 * Upload_OnClicked picks and reads the image. UploadFileToService clears the image cache, uploads,
 * and shows the returned image URL in IncidentImage. The success alert's OK runs OkAction, which
 * moves on to Subscriberform3Page.
 */
using Acr.UserDialogs;
using FFImageLoading;
using FFImageLoading.Cache;
using Newtonsoft.Json;
using VELVERO.Helpers;
using VELVERO.Models;

namespace VELVERO.Features.KYC.SubscriberReg;

/// <summary>
/// Company step after CompanyContactPage: the company certificate stands for the ID front, so it
/// goes to uploadOmang with Face FRONT; OK on the success alert leads to the signature step.
/// </summary>
public partial class UploadCompanyCertPage : ContentPage
{
    public UploadCompanyCertPage()
    {
        InitializeComponent();
    }

    async void Upload_OnClicked(object sender, EventArgs e)
    {
        string action = await DisplayActionSheet("ADD COMPANY CERTIFICATE", "Cancel", null, "Take a Picture", "Select from Gallery");
        // Cancel, a dismissed sheet or any other answer ends here.
        if (action != "Take a Picture" && action != "Select from Gallery")
            return;
        // This runs before either choice, so without capture support the gallery path also ends
        // here.
        if (!MediaPicker.IsCaptureSupported)
        {
            await DisplayAlert("No Camera", ":( No camera available.", "OK");
            return;
        }

        var photo = action == "Take a Picture" ? await MediaPicker.CapturePhotoAsync() : await MediaPicker.PickPhotoAsync();
        if (photo == null)
            return;
        using var stream = await photo.OpenReadAsync();
        // ReadExactlyAsync fills the buffer sized from stream.Length or throws if the stream ends
        // first.
        var bytes = new byte[stream.Length];
        await stream.ReadExactlyAsync(bytes, 0, bytes.Length);
        UploadFileToService(Convert.ToBase64String(bytes));
    }

    public async void UploadFileToService(string base64)
    {
        // Clears every FFImageLoading cache first, so an image cached earlier under the same URL
        // is not shown in place of the new upload.
        await ImageService.Instance.InvalidateCacheAsync(CacheType.All);
        using var client = new HttpClient();
        client.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);
        client.DefaultRequestHeaders.Add("SubscriberNumber", Settings.kycSubscriberNumber);
        // Only sessionId, SubscriberNumber and Face are sent; there is no guardian header on this
        // step.
        client.DefaultRequestHeaders.Add("Face", "FRONT");
        var content = new MultipartFormDataContent { { new StringContent(base64), "ImageData" } };
        try
        {
            UserDialogs.Instance.ShowLoading("Uploading...");
            var response = await client.PostAsync(Constants.ApiAddress + "uploadOmang", content);
            UserDialogs.Instance.HideLoading();
            string body = await response.Content.ReadAsStringAsync();
            // Newtonsoft returns null for an empty body or a JSON null, which takes the error
            // branch; a body that is not JSON throws and lands in the catch.
            var result = JsonConvert.DeserializeObject<KYCSubscriber>(body);
            if (result != null)
            {
                // The image from the reply's URL is set before the alert, so it shows behind the
                // success message.
                IncidentImage.Source = result.identityImageUrl;
                UserDialogs.Instance.Alert(new AlertConfig().SetMessage("Company certificate was successfully uploaded")
                    .SetTitle("Success").SetOkText("Ok").SetAction(OkAction));
            }
            else
            {
                UserDialogs.Instance.Alert("Certificate was not uploaded", "Error", "Ok");
            }
        }
        catch (Exception)
        {
            // The loader is still open when PostAsync or the read throws, so it is hidden before
            // the error alert.
            UserDialogs.Instance.HideLoading();
            UserDialogs.Instance.Alert("Certificate was not uploaded, please try again", "Error", "Ok");
        }
    }

    async void OkAction()
    {
        // For this manufacturer on OS major versions below 7, the next page becomes a new root
        // NavigationPage instead of being pushed.
        if (DeviceInfo.Manufacturer == "HUAWEI" && DeviceInfo.Version.Major < 7)
            Application.Current.MainPage = new NavigationPage(new Subscriberform3Page());
        else
            await Navigation.PushAsync(new Subscriberform3Page());
    }
}
