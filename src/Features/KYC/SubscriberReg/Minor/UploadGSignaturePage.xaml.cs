/*
 * Lets a guardian draw a signature in an image editor, exports it as a PNG and posts it to the
 * signature upload service, then moves to a success page. The constructor arms a one-shot timer
 * that puts the editor into green pen mode. Save_Clicked exports the drawing, Editor_OnImageSaving
 * captures the bytes into imageArray, and editor_ImageSaved base64-encodes them and calls
 * UploadFileToService. Tapping the agreement image turns the next button on or off, and navigation
 * depends on manufacturer, OS version and platform.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Microsoft.Maui.ApplicationModel;
using Syncfusion.Maui.ImageEditor;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using VELVERO.Models;
using FFImageLoading;
using FFImageLoading.Cache;
using System.Linq;
using VELVERO.ExtensionModels;
using Newtonsoft.Json;
using Application = Microsoft.Maui.Controls.Application;
using Device = Microsoft.Maui.Controls.Device;

namespace VELVERO.Features.KYC.SubscriberReg.Minor;

public partial class UploadGSignaturePage : ContentPage
{
    /// <summary>
    /// Filled by Editor_OnImageSaving and read by editor_ImageSaved, so the saving event must run
    /// before the saved event. It stays null until the first export.
    /// </summary>
    private byte[] imageArray;
    /// <summary>
    /// Path reported by the last save; DeleteFileByPath removes the file at this path.
    /// </summary>
    public string savedLocation;
    public UploadGSignaturePage()
    {
        InitializeComponent();
        agreementImage.Source = "NotSelected.png";
        InitializePen();
    }
    public async Task<PermissionStatus> CheckAndRequestStorageWritePermission()
    {
        var status = await Permissions.CheckStatusAsync<Permissions.StorageWrite>();

        if (status != PermissionStatus.Granted)
        {
            // The user is asked only when the permission is not yet granted, and the status
            // returned is the one after asking.
            status = await Permissions.RequestAsync<Permissions.StorageWrite>();
        }

        return status;
    }
    async void Reset_Clicked(System.Object sender, System.EventArgs e)
    {
        editor.Reset();
        // Reset clears the drawing, so the pen is added again to let the user draw straight away.
        editor.AddShape(AnnotationShape.Pen, new ImageEditorShapeSettings() { Color = Colors.Green });
    }

    void editor_ImageSaving(System.Object sender, Syncfusion.Maui.ImageEditor.ImageSavingEventArgs args)
    {
        var stream = args.ImageStream;
    }
    void editor_ImageSaved(System.Object sender, Syncfusion.Maui.ImageEditor.ImageSavedEventArgs args)
    {
        savedLocation = args.Location;
        // Relies on imageArray having been filled by Editor_OnImageSaving for this save;
        // ToBase64String throws on a null array.
        string b64 = System.Convert.ToBase64String(imageArray);
        UploadFileToService(b64);
    }

    public async void UploadFileToService(string base64)
    {
        // Clears every FFImageLoading cache level before the upload starts.
        await ImageService.Instance.InvalidateCacheAsync(CacheType.All);
        string subscriberNumber = Helpers.Settings.kycSubscriberNumber;
        using (var client = new HttpClient())
        {
            client.DefaultRequestHeaders.UserAgent.Clear();
            // The session, the guardian flag and the subscriber number go in headers; the image
            // itself goes in the ImageData form field.
            client.DefaultRequestHeaders.Add("sessionId", Helpers.Settings.sessionId);
            client.DefaultRequestHeaders.Add("guardian", "true");
            client.DefaultRequestHeaders.Add("SubscriberNumber", subscriberNumber);

            var content = new MultipartFormDataContent
            {
                {new StringContent(base64), "ImageData"}
            };
            try
            {
                Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Uploading...");
                var result = await client.PostAsync(Constants.ApiAddress + "uploadSignature", content);
                // The indicator is hidden before the body is read; if the post itself throws, the
                // catch hides it instead.
                Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                string resultContent = await result.Content.ReadAsStringAsync();
                var responseUpload = JsonConvert.DeserializeObject<KYCSubscriber>(resultContent);
                // Success is judged only by the body deserializing to a non-null KYCSubscriber,
                // whatever the status code.
                if (responseUpload != null)
                {
                    var manufacturer = Microsoft.Maui.Devices.DeviceInfo.Manufacturer;
                    var version = Microsoft.Maui.Devices.DeviceInfo.Version;
                    if (manufacturer == "HUAWEI")
                    {
                        // On Huawei devices with major version below 7 (e.g. 6.0), the app
                        // replaces the whole navigation stack with a new NavigationPage rooted at
                        // SuccessPage instead of pushing onto it.
                        if (version.Major < 7)
                        {
                            Application.Current.MainPage = new NavigationPage(new SuccessPage());
                        }
                        else
                        {
                            await Navigation.PushAsync(new SuccessPage());
                        }
                    }
                    else
                    {
                        if (Device.RuntimePlatform == "iOS")
                        {
                            // On iOS the push waits one second on a background task and then runs
                            // on the main thread, and this method does not await it. Platforms
                            // other than iOS and Android do not navigate.
                            Task.Run(async () =>
                            {
                                await Task.Delay(TimeSpan.FromSeconds(1));
                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    await Navigation.PushAsync(new SuccessPage());

                                });
                                return 0;
                            });
                        }
                        else if (Device.RuntimePlatform == "Android")
                        {
                            await Navigation.PushAsync(new SuccessPage());
                        }
                    }
                }
                else
                {
                    Acr.UserDialogs.UserDialogs.Instance.Alert("Signature was not submitted", "Error", "Ok");
                }
            }
            catch (Exception ex)
            {
                Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                Acr.UserDialogs.UserDialogs.Instance.Alert("Signature was not submitted, please try again", "Error", "Ok");
                Console.WriteLine(ex);
            }
        }
    }
    public void InitializePen()
    {
        // Returning false stops the timer after its first tick, so the pen is added once, one
        // second after construction.
        Device.StartTimer(TimeSpan.FromMilliseconds(1000), () =>
        {
            editor.AddShape(AnnotationShape.Pen, new ImageEditorShapeSettings() { Color = Colors.Green });
            return false;
        });
    }
    private async void Save_Clicked(System.Object sender, System.EventArgs e)
    {
        await CheckAndRequestStorageWritePermission();
#pragma warning disable
        // Exports the drawing as a 913 by 764 PNG. The bytes and the saved location come back
        // through the ImageSaving and ImageSaved events.
        editor.Save(ImageFileType.Png, null, null, new Microsoft.Maui.Graphics.Size(913, 764));
#pragma warning restore
        // Removing the handler before adding it keeps a single subscription however many times
        // Save is clicked, so each save uploads once.
        editor.ImageSaved -= editor_ImageSaved;
        editor.ImageSaved += editor_ImageSaved;
    }

    void Upload_OnClicked(System.Object sender, System.EventArgs e)
    {
    }
    async void Next_OnClicked()
    {
        var manufacturer = Microsoft.Maui.Devices.DeviceInfo.Manufacturer;
        var version = Microsoft.Maui.Devices.DeviceInfo.Version;
        if (manufacturer == "HUAWEI")
        {
            // Uses the same Huawei rule as the upload path, here leading to
            // SubscriberStartTabbedPage.
            if (version.Major < 7)
            {
                Application.Current.MainPage = new NavigationPage(new SubscriberStartTabbedPage());
            }
            else
            {
                await Navigation.PushAsync(new SubscriberStartTabbedPage());
            }
        }
        else
        {
            await Navigation.PushAsync(new SubscriberStartTabbedPage());
        }
    }
    void OnAgreedTapped(System.Object sender, System.EventArgs e)
    {
        // Setting Source from a string creates a file source whose string form is "File:
        // NotSelected.png". Any other source counts as selected, so each tap flips the state and
        // the button with it.
        if (agreementImage.Source.ToString() != "File: NotSelected.png")
        {
            agreementImage.Source = "NotSelected.png";
            gotoNxtBtn.IsEnabled = false;
        }
        else
        {
            agreementImage.Source = "Selected.png";
            gotoNxtBtn.IsEnabled = true;
        }
    }

    /// <summary>
    /// Returns true when a saved location exists and its file was deleted, and false when nothing
    /// has been saved yet.
    /// </summary>
    public bool DeleteFileByPath()
    {
        if (savedLocation != null)
        {
            System.IO.File.Delete(savedLocation);
            return true;
        }
        return false;
    }
    private void Editor_OnImageSaving(System.Object sender, ImageSavingEventArgs args)
    {
        // Copies the exported PNG into imageArray for editor_ImageSaved to encode.
        var data = args.ImageStream.ReadAllBytes();
        imageArray = data;
    }
}
