/*
 * Collects the SMEGA next-of-kin and source-of-funds fields and submits them. AddSMEGAFormCommand
 * builds an AddSmegaCommand over this view model and runs it only when its check passes.
 * AddCitizen posts the fields behind a loader and, on success, opens UploadContractPage. The error
 * texts and flags are plain auto-properties that raise no notification.
 */
using System.Windows.Input;
using Acr.UserDialogs;
using VELVERO.Features.KYC.Commands;
using VELVERO.Features.KYC.SMEGA;
using VELVERO.Models;
using VELVERO.Service;
using VELVERO.ViewModel;

namespace VELVERO.Features.KYC.ViewModels;

/// <summary>
/// SMEGA form (SMEGAFORMPage): next of kin and source of funds, then the contract upload.
/// </summary>
public class SmegaViewModel : BaseViewModel
{
    readonly ServiceApi _apiServices = new ServiceApi();

    public string SourceOffunds { get; set; }
    public string KinFirstName { get; set; }
    public string KinLastName { get; set; }
    public string KinContactNumber { get; set; }
    public string Relationship { get; set; }
    public string ErrorText { get; set; }
    public string ContactNumberErrorText { get; set; }
    public string RelationshipErrorText { get; set; }
    public bool HasError { get; set; }
    public bool ContactNumberHasError { get; set; }
    public bool RelationshipHasError { get; set; }

    /// <summary>
    /// A new Command and a new AddSmegaCommand are built on each read; the check and the run use
    /// the same instance, one after the other.
    /// </summary>
    public ICommand AddSMEGAFormCommand => new Command(() =>
    {
        var command = new AddSmegaCommand(this);
        if (command.CanExecute(this))
            command.Execute(this);
    });

    /// <summary>
    /// The service marks a failure with KinFirstName "Failed" (a null body gives null).
    /// </summary>
    public async void AddCitizen()
    {
        UserDialogs.Instance.ShowLoading("Submitting...");
        var result = await _apiServices.AddNewCitizenSMEGATask(new SMEGAkyc
        {
            KinFirstName = KinFirstName, KinLastName = KinLastName, KinContactNumber = KinContactNumber,
            Relationship = Relationship, SourceofFunds = SourceOffunds
        });
        UserDialogs.Instance.HideLoading();
        // A null result or the Failed marker keeps the user on the form with an alert; only other
        // results move on.
        if (result == null || result.KinFirstName == "Failed")
        {
            UserDialogs.Instance.Alert("SMEGA details were not submitted, please try again", "Error", "Ok");
            return;
        }

        // For this manufacturer on OS major versions below 7, the contract page replaces the root
        // instead of being pushed.
        if (DeviceInfo.Manufacturer == "HUAWEI" && DeviceInfo.Version.Major < 7)
            Application.Current.MainPage = new NavigationPage(new UploadContractPage());
        else
            await Application.Current.MainPage.Navigation.PushAsync(new UploadContractPage());
    }
}
