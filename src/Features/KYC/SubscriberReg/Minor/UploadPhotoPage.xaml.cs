/*
 * Lets the user take or pick a picture, reads it whole into memory and posts it as Base64 text in
 * a multipart ImageData field. Upload_OnClicked gets the image and hands the encoded text to
 * UploadFileToService. That method sends the session and subscriber taken from Settings as request
 * headers and keeps a loader up during the call. On a parsed reply it shows a success alert whose
 * OK runs OkAction.
 */
using Acr.UserDialogs;
using Newtonsoft.Json;
using VELVERO.Helpers;
using VELVERO.Models;

namespace VELVERO.Features.KYC.SubscriberReg.Minor;

/// <summary>
/// Guardian step after the ID back: a photo of the guardian, sent like the ID sides to
/// uploadOmang (headers guardian true, Face PHOTO); OK on the success alert leads to the
/// guardian signature.
/// </summary>
public partial class UploadPhotoPage : ContentPage
{
    public UploadPhotoPage()
    {
        InitializeComponent();
    }

    async void Upload_OnClicked(object sender, EventArgs e)
    {
        string action = await DisplayActionSheet("ADD PHOTO", "Cancel", null, "Take a Picture", "Select from Gallery");
        // Cancel, a dismissed sheet or any other answer ends here without opening the camera or
        // gallery.
        if (action != "Take a Picture" && action != "Select from Gallery")
            return;
        // This check runs before either choice, so on a device without capture support the gallery
        // path stops here too.
        if (!MediaPicker.IsCaptureSupported)
        {
            await DisplayAlert("No Camera", ":( No camera available.", "OK");
            return;
        }

        var photo = action == "Take a Picture" ? await MediaPicker.CapturePhotoAsync() : await MediaPicker.PickPhotoAsync();
        if (photo == null)
            return;
        using var stream = await photo.OpenReadAsync();
        // The buffer is sized from the stream length, and ReadExactlyAsync fills it completely or
        // throws if the stream ends first.
        var bytes = new byte[stream.Length];
        await stream.ReadExactlyAsync(bytes, 0, bytes.Length);
        UploadFileToService(Convert.ToBase64String(bytes));
    }

    public async void UploadFileToService(string base64)
    {
        using var client = new HttpClient();
        client.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);
        client.DefaultRequestHeaders.Add("SubscriberNumber", Settings.kycSubscriberNumber);
        client.DefaultRequestHeaders.Add("guardian", "true");
        client.DefaultRequestHeaders.Add("Face", "PHOTO");
        var content = new MultipartFormDataContent { { new StringContent(base64), "ImageData" } };
        try
        {
            UserDialogs.Instance.ShowLoading("Uploading...");
            var response = await client.PostAsync(Constants.ApiAddress + "uploadOmang", content);
            UserDialogs.Instance.HideLoading();
            string body = await response.Content.ReadAsStringAsync();
            // Any body that deserializes to a non-null KYCSubscriber counts as success; none of
            // the reply's fields are read.
            if (JsonConvert.DeserializeObject<KYCSubscriber>(body) != null)
                UserDialogs.Instance.Alert(new AlertConfig().SetMessage("Photo was successfully uploaded")
                    .SetTitle("Success").SetOkText("Ok").SetAction(OkAction));
            else
                UserDialogs.Instance.Alert("Photo was not uploaded", "Error", "Ok");
        }
        catch (Exception)
        {
            // A throw skips the HideLoading after PostAsync, so the loader is closed here before
            // the error alert.
            UserDialogs.Instance.HideLoading();
            UserDialogs.Instance.Alert("Photo was not uploaded, please try again", "Error", "Ok");
        }
    }

    async void OkAction()
    {
        // For this manufacturer on OS major versions below 7, the next page becomes a new root
        // NavigationPage instead of being pushed, which drops the back stack.
        if (DeviceInfo.Manufacturer == "HUAWEI" && DeviceInfo.Version.Major < 7)
            Application.Current.MainPage = new NavigationPage(new UploadGSignaturePage());
        else
            await Navigation.PushAsync(new UploadGSignaturePage());
    }
}
