/*
 * Captures a signature drawn in an image editor, saves it as a PNG, uploads it as base64 to the
 * uploadSignature endpoint, and then moves to the next KYC step. The constructor resets the
 * agreement toggle and starts a one-second timer that selects a green freehand pen. Save_Clicked
 * asks the editor to save. The ImageSaving handler copies the image bytes into imageArray, and the
 * ImageSaved handler records the file location and sends those bytes. After a successful upload,
 * the next page depends on the IsSmegaKyCRequest and isSubMinor settings. On Huawei devices below
 * major version 7, the root page is replaced instead of pushed.
 */
using VELVERO.ExtensionModels;
using VELVERO.Features.KYC.SubscriberReg.Minor;
using VELVERO.Helpers;
using Newtonsoft.Json;
using Syncfusion.Maui.ImageEditor;
using UserDialogs = Acr.UserDialogs;

namespace VELVERO.Features.KYC.SubscriberReg;

public partial class Subscriberform3Page
{
    /// <summary>
    /// Bytes of the last saved image, written by Editor_OnImageSaving and read by
    /// editor_ImageSaved.
    /// </summary>
    byte[] imageArray;
    /// <summary>
    /// Path reported by the editor's last save; DeleteFileByPath deletes the file at this path.
    /// </summary>
    public string savedLocation;
    
    public Subscriberform3Page()
    {
        InitializeComponent();
        agreementImage.Source = "NotSelected.png";
        InitializePen();
    }

    public async Task<PermissionStatus> CheckAndRequestStorageWritePermission()
    {
        var status = await Permissions.CheckStatusAsync<Permissions.StorageWrite>();
        // Only asks the user when the permission is not already granted, so the returned status is
        // the final one.
        if (status != PermissionStatus.Granted)
            status = await Permissions.RequestAsync<Permissions.StorageWrite>();

        return status;
    }

    private async void Reset_Clicked(System.Object sender, System.EventArgs e)
    {
        editor.Reset();
        // Adds the green freehand pen again after the reset so the user can redraw.
        editor.AddShape(AnnotationShape.FreeHand, new ImageEditorShapeSettings { Color = Colors.Green });
    }

    private void editor_ImageSaving(object sender, ImageSavingEventArgs args)
    {
        var stream =args.ImageStream;
    }

    private void editor_ImageSaved(object sender, ImageSavedEventArgs args)
    {
        savedLocation = args.Location;
        // Encodes the bytes captured during ImageSaving rather than reading the file at
        // savedLocation. imageArray must already be set, or Convert.ToBase64String throws.
        string base64 = Convert.ToBase64String(imageArray);
        UploadFileToService(base64);
     
    }

    public async void UploadFileToService(string base64)
    {
        // Clears every FFImageLoading cache before uploading.
        await FFImageLoading.ImageService.Instance.InvalidateCacheAsync(FFImageLoading.Cache.CacheType.All);
        var subsNo = Settings.kycSubscriberNumber;
        
        var handler = new HttpClientHandler();
        // The client is disposed when the method returns, which is after any navigation it awaits.
        using var client = new HttpClient(handler);
        client.DefaultRequestHeaders.UserAgent.Clear();
        // The session id and subscriber number travel as headers, and the signature is the only
        // form field, ImageData.
        client.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);
        client.DefaultRequestHeaders.Add("SubscriberNumber", subsNo);
        var multiContent = new MultipartFormDataContent()
        {
          {new StringContent(base64), "ImageData"}
        };
        try
        {
        UserDialogs.UserDialogs.Instance.ShowLoading("Uploading...");
        var r = await client.PostAsync(Constants.ApiAddress + "uploadSignature", multiContent);
        // Hidden before the body is read; if PostAsync throws, the catch block hides it instead.
        UserDialogs.UserDialogs.Instance.HideLoading();
        var result = await r.Content.ReadAsStringAsync();
          
        
        // Success is judged by a success status code and the body deserializing to a non-null KYCSubscriber. The four
        // branches below cover each "true"/"false" pair of the two flags. Any other flag value
        // leads to no navigation.
        if (r.IsSuccessStatusCode && JsonConvert.DeserializeObject<Models.KYCSubscriber>(result) != null)
        {

            if (Settings.IsSmegaKyCRequest ==  "true" && Settings.isSubMinor == "false")
            {
                var deviceManufacturer = DeviceInfo.Manufacturer;
                var androidVersion = DeviceInfo.Version;
                // Example: a Huawei device at version 6.x gets a new NavigationPage as MainPage,
                // which discards the back stack. At 7.x, or on any other maker, the page is
                // pushed.
                if (deviceManufacturer == "HUAWEI")
                {
                    if (androidVersion.Major <7)
                    {
                      Application.Current.MainPage =  new NavigationPage(new GoSmegaPage());
                    }
                    else
                    {
                        await Navigation.PushAsync(new GoSmegaPage());
                    }
                }
                else
                {
                    await Navigation.PushAsync(new GoSmegaPage());
                }
             
            }
            // Minor subscribers reach the front ID upload whatever IsSmegaKyCRequest holds,
            // because this branch and the next one open the same page.
            if (Settings.IsSmegaKyCRequest ==  "false" && Settings.isSubMinor == "true")
            {
                var deviceManufacturer = DeviceInfo.Manufacturer;
                var androidVersion = DeviceInfo.Version;
                if (deviceManufacturer == "HUAWEI")
                {
                    if (androidVersion.Major <7)
                    {
                        Application.Current.MainPage =  new NavigationPage(new UploadFrontIdPage());
                    }
                    else
                    {
                        await Navigation.PushAsync(new UploadFrontIdPage());
                    }
                }
                else
                {
                    await Navigation.PushAsync(new UploadFrontIdPage());
                }
               
                
            }
            if (Settings.IsSmegaKyCRequest ==  "true" && Settings.isSubMinor == "true")
            {
                var deviceManufacturer = DeviceInfo.Manufacturer;
                var androidVersion = DeviceInfo.Version;
                if (deviceManufacturer == "HUAWEI")
                {
                    if (androidVersion.Major <7)
                    {
                        Application.Current.MainPage =  new NavigationPage(new UploadFrontIdPage());
                    }
                    else
                    {
                        await Navigation.PushAsync(new UploadFrontIdPage());
                    }
                }
                else
                {
                    await Navigation.PushAsync(new UploadFrontIdPage());
                }
            }
            if (Settings.IsSmegaKyCRequest ==  "false" && Settings.isSubMinor == "false")
            {
               
                var deviceManufacturer = DeviceInfo.Manufacturer;
                var androidVersion = DeviceInfo.Version;
                if (deviceManufacturer == "HUAWEI")
                {
                    if (androidVersion.Major < 7)
                    {
                       Application.Current.MainPage =  new NavigationPage(new SuccessPage());
                    }
                    else
                    {
                        await Navigation.PushAsync(new SuccessPage());
                    }
                }
                else
                {
                    // Outside Huawei, this branch navigates only on iOS and Android; on other
                    // platforms the page stays as it is.
                    if (Microsoft.Maui.Controls.Device.RuntimePlatform == "iOS")
                    {  
                        // On iOS the push runs one second later on the main thread. The task is
                        // not awaited, so the method finishes first.
                        Task.Run(async() => 
                        {
                            await Task.Delay(TimeSpan.FromSeconds(1));
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await Navigation.PushAsync(new SuccessPage());
                            });

                            return 0;
                        });
                    }
                    else if (Microsoft.Maui.Controls.Device.RuntimePlatform == "Android")
                    {
                        await Navigation.PushAsync(new SuccessPage());
                    }
                }
            }

        }
        else
        {
           UserDialogs.UserDialogs.Instance.Alert("Signature was not submitted", "Error", "Ok");
        }
       
        }
        catch (Exception exception)
        {
            // Any exception from the request, the body read or the JSON parse lands here. The
            // loading dialog is hidden again and no navigation happens.
            UserDialogs.UserDialogs.Instance.HideLoading();
            UserDialogs.UserDialogs.Instance.Alert("Signature was not submitted, please try again", "Error", "Ok");
            Console.WriteLine(exception);
        }
    }
    
    public void InitializePen()
    {
        // Runs once: returning false stops the timer after its first tick, one second after
        // construction.
        Device.StartTimer(TimeSpan.FromMilliseconds(1000), () =>
        {
            editor.AddShape(AnnotationShape.FreeHand, new ImageEditorShapeSettings { Color = Colors.Green });
            return false;
        });
    }

    private async void Save_Clicked(System.Object sender, System.EventArgs e)
    {
        var status = await CheckAndRequestStorageWritePermission();
        // Saves a 913 by 764 PNG, which raises the editor's saving and saved events.
        editor.Save(ImageFileType.Png, null, null, new Size(913, 764));
        // Detaching first keeps this method from adding editor_ImageSaved more than once, so each
        // save triggers a single upload.
        editor.ImageSaved -= editor_ImageSaved;
        editor.ImageSaved += editor_ImageSaved;
    }

    private void Upload_OnClicked(object sender, EventArgs e)
    {
    }

    private async void Next_OnClicked()
    {
        var deviceManufacturer = DeviceInfo.Manufacturer;
        var androidVersion = DeviceInfo.Version;
        if (deviceManufacturer == "HUAWEI")
        {
            // Same Huawei rule as after the upload: below major version 7 the tabbed start page
            // becomes the new root.
            if (androidVersion.Major < 7)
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

    private void OnAgreedTapped(object sender, EventArgs e)
    {
        // A file image source prints as "File: " followed by its name, so this tests whether the
        // unchecked image is shown. Each tap swaps the image, and the next button is enabled only
        // in the checked state.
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

    public bool DeleteFileByPath()
    {
        if (savedLocation != null)
        {
            // File.Delete does not throw when the file is already gone, so true means a delete was
            // attempted, not that a file existed.
            System.IO.File.Delete(savedLocation);

            return true;
        }
        
        return false;
        
    }
    
    private void Editor_OnImageSaving(object sender, ImageSavingEventArgs args)
    {
        // Reads the whole stream into memory for editor_ImageSaved to encode.
        byte[] array = args.ImageStream.ReadAllBytes();
        imageArray = array;
    }
}
