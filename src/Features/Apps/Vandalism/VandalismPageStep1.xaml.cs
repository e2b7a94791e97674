/*
 * Lets a user report vandalism in two steps: first a photo is taken or picked, read into a base64
 * string and uploaded at once, then location and description details are submitted. The upload
 * response supplies an image path and an id, kept in the page fields vandalismImageUrl and id,
 * which the submit handler sends along with the device location. When no image has been uploaded,
 * or after a successful submit has reset the path to a single space, the submit sends only
 * coordinates and description. Each request builds its own HttpClient with the session id header
 * and shows a loading dialog while it runs.
 */
using System.Web;

namespace VELVERO.Features.Apps.Vandalism;

using Acr.UserDialogs;
using VELVERO.Helpers;
using VELVERO.Models;
using FFImageLoading;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Net.Http;
using System.Net.Http.Headers;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Media;
using Microsoft.Maui.Storage;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.ApplicationModel;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;





public partial class VandalismPageStep1 : ContentPage
{
    
    /// <summary>
    /// base64 holds the last photo read for upload; vandalismImageUrl and id come from the upload
    /// response and are read by Button_OnClicked, where null or a single space in vandalismImageUrl
    /// means no uploaded image.
    /// </summary>
    public string base64, vandalismImageUrl, id;
    public VandalismViewModel vm;
    public VandalismPageStep1()
    {
        InitializeComponent();
        vm = new VandalismViewModel();
        BindingContext = vm;
        // Placeholder shown until an upload succeeds; the same image is restored after each
        // successful submit.
        IncidentImage.Source = "addimage.png";

    }


    //======TAKE OR SELECT IMAGE FROM GALLERY======
    private async void OnTapGestureRecognizerTappedTakePhoto(object sender, EventArgs e)
    {
        // DisplayActionSheet returns the text of the tapped button, so Cancel or a dismissal
        // matches neither branch below and nothing happens.
        var choice = await DisplayActionSheet("VANDALISM IMAGE", "Cancel", null, "Take a Picture", "Select from Gallery");

        if (choice == "Take a Picture")
        {
            // Not awaited: the handler returns while the capture and upload carry on.
            TakePhoto();

        }

        if (choice == "Select from Gallery")
        {
            SelectFromGallery();

        }

    }

    private async void SelectFromGallery()
    {
        if (!
        MediaPicker.Default.IsCaptureSupported)
        {

            await DisplayAlert("Permission Error", ":( Permission not granted to photos.", "OK");
            return;
        }

        var photo = await MediaPicker.PickPhotoAsync();

        // A null result means the picker was closed without choosing a photo.
        if (photo == null)
        {
            return;

        }

        //======GET THE BASE64======

        var mstream = await photo.OpenReadAsync();
        // The buffer is sized from the stream length and the read fills it whole, so the length
        // must be known and must fit in an int.
        byte[] bytes = new byte[mstream.Length];
        await mstream.ReadExactlyAsync(bytes, 0, (int)mstream.Length);

        // The whole file is encoded, so the string is about four thirds of the file size; a 3 MB
        // photo becomes about 4 MB of text.
        base64 = System.Convert.ToBase64String(bytes);
        UploadImages();
    }

    private async void TakePhoto()
    {

        if (!
        MediaPicker.Default.IsCaptureSupported)
        {
            DisplayAlert("No Camera", ":( No camera available.", "OK");
            return;

        }

        var photo = await MediaPicker.CapturePhotoAsync();

        // A null result means the camera was closed without taking a picture.
        if (photo == null)
        {
            return;

        }

        //======GET THE BASE64======
        var mstream = await photo.OpenReadAsync();
        byte[] bytes = new byte[mstream.Length];
        await mstream.ReadExactlyAsync(bytes, 0, (int)mstream.Length);

        base64 = System.Convert.ToBase64String(bytes);

        UploadImages();
    }

    private async void UploadImages()
    {
        var clientHandler = new HttpClientHandler();


        using (var client = new HttpClient(clientHandler))
        {
            // The default User-Agent is removed and the session id from Settings is sent as a
            // sessionId header, as on every request in this page.
            client.DefaultRequestHeaders.UserAgent.Clear();
            client.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);

            UserDialogs.Instance.ShowLoading("Uploading…");

            try
            {
            using (var content = new MultipartFormDataContent())
            {
        
                // The base64 text goes as a plain string part named imageUrl, not as a file part.
                content.Add(new StringContent(base64), "imageUrl");
                var result = await client.PostAsync(Constants.UploadImage + "reportVandalism", content);
                // The response is read whatever the status code is; it is parsed only on success.
                var result1 = result.Content.ReadAsStringAsync().Result;

                // HideLoading runs here once both awaits above succeed; an exception is handled
                // below.
                UserDialogs.Instance.HideLoading();

                if (!result.IsSuccessStatusCode)
                {
                    await DisplayAlert("", "There was an error with your request, please try again", "ok");
                    return;
                }

                // The body is expected to carry imageUrl and id; a null result leaves the earlier
                // values and the shown image unchanged.
                var results = JsonConvert.DeserializeObject<Vandalism>(result1);
                if (results != null)
                {
                    vandalismImageUrl = results.imageUrl;
                    id = results.id;
                    // The returned imageUrl is a relative path, so it is appended to the server
                    // base to display the uploaded photo.
                    this.IncidentImage.Source = "http://203.0.113.10:5559/" + results.imageUrl;
                    // Clears every FFImageLoading cache so images are fetched again instead of
                    // served from a cached copy.
                    await ImageService.Instance.InvalidateCacheAsync(FFImageLoading.Cache.CacheType.All);
                }
            }
            }
            catch (Exception)
            {
                UserDialogs.Instance.HideLoading();
                await DisplayAlert("", "There was an error with your request, please try again", "ok");
            }
        }
       

    }


    private async void Button_OnClicked(object sender, EventArgs e)
    {
        var clientHandler = new HttpClientHandler();

        // GetLastKnownLocationAsync can return null when there is no cached fix, so a fresh fix is
        // requested then.
        Location location = await Geolocation.GetLastKnownLocationAsync();
        location ??= await Geolocation.GetLocationAsync();

        // Both null and a single space count as no uploaded image; the space is what a successful
        // submit leaves behind, so each later report takes this branch unless a new photo is
        // uploaded first.
        if (vandalismImageUrl == null || vandalismImageUrl == " ")
        {
            // The placeholder name is set before the request and is not part of the form; a failed
            // status puts it back to null so a retry takes this branch again.
            vandalismImageUrl = "noimage.jpg";

            try
            {
                using (var client = new HttpClient(clientHandler))

                {
                    client.DefaultRequestHeaders.UserAgent.Clear();
                    client.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);

                    UserDialogs.Instance.ShowLoading("Saving…");

                    // The coordinates are formatted with the invariant culture so the decimal
                    // separator is always a dot.
                    var values = new Dictionary<string, string>
                    {
                        { "longitude", location.Longitude.ToString(CultureInfo.InvariantCulture) },
                        { "latitude", location.Latitude.ToString(CultureInfo.InvariantCulture) },
                        { "description", EnterDescription.Text },
                    };

                    var httpContent = new FormUrlEncodedContent(values);

                    var result = await client.PostAsync(Constants.ApiAddress + "addVandalismDetails", httpContent);
                    var result1 = await result.Content.ReadAsStringAsync();

                    UserDialogs.Instance.HideLoading();

                    if (!result.IsSuccessStatusCode)
                    {
                        vandalismImageUrl = null;
                        // Alerts in this handler go through Application.Current.MainPage rather
                        // than this page's DisplayAlert used during upload.
                        await Application.Current.MainPage.DisplayAlert(
                            "",
                            "There was an error with your request, please try again",
                            "ok");
                        return;
                    }

                    await Application.Current.MainPage.DisplayAlert("Success",
                        "You have successfully submitted a vandalism incident report. Thank you!", "ok");

                    IncidentImage.Source = "addimage.png";
                    // A single space, not an empty string, is written to both; the space in
                    // vandalismImageUrl is what the check above reads as no image.
                    EnterDescription.Text = " ";
                    vandalismImageUrl = " ";
                }

            }
            catch (Exception ex)
            {
                UserDialogs.Instance.HideLoading();
                await Application.Current.MainPage.DisplayAlert(
                    "",
                    "There was an error with your request, please try again",
                    "ok");
            }
        }
        else
        {
            try
            {
                using (var client = new HttpClient(clientHandler))

                {
                    client.DefaultRequestHeaders.UserAgent.Clear();
                    client.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);

                    UserDialogs.Instance.ShowLoading("Saving…");

                    // This form adds the id and image path returned by the upload, tying the
                    // details to the stored photo.
                    var values = new Dictionary<string, string>
                    {
                        { "id", id },
                        { "longitude", location.Longitude.ToString(CultureInfo.InvariantCulture) },
                        { "latitude", location.Latitude.ToString(CultureInfo.InvariantCulture) },
                        { "description", EnterDescription.Text },
                        { "imageUrl", vandalismImageUrl }

                    };

                    var httpContent = new FormUrlEncodedContent(values);

                    var result = await client.PostAsync(Constants.ApiAddress + "addVandalismDetails", httpContent);
                    var result1 = await result.Content.ReadAsStringAsync();

                    UserDialogs.Instance.HideLoading();

                    if (!result.IsSuccessStatusCode)
                    {
                        await Application.Current.MainPage.DisplayAlert(
                            "",
                            "There was an error with your request, please try again",
                            "ok");
                        return;
                    }

                    await Application.Current.MainPage.DisplayAlert("Success",
                        "You have successfully submitted a vandalism incident report. Thank you!", "ok");

                    IncidentImage.Source = "addimage.png";
                    EnterDescription.Text = " ";
                    // Resetting to a space sends the next submit down the no-image branch unless
                    // another photo is uploaded.
                    vandalismImageUrl = " ";
                }

            }
            catch (Exception ex)
            {
                // The loading dialog is hidden here too, since an exception skips the HideLoading
                // call inside the try.
                UserDialogs.Instance.HideLoading();
                await Application.Current.MainPage.DisplayAlert(
                    "",
                    "There was an error with your request, please try again",
                    "ok");
            }
        }

    }

    //=============Close============
    void ButtonOnclick(System.Object sender, System.EventArgs e)
    {
        // Replaces the whole main page with a new shell inside a NavigationPage, so this page and
        // its fields are discarded rather than popped.
        Application.Current.MainPage = new NavigationPage(new AppShell());
    }
}
