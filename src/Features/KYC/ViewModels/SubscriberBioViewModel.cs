/*
 * Holds the individual and company registration fields and turns the date pickers' values into the
 * texts the commands check. It then submits the subscriber through the service. The constructor
 * starts loading the country list. Each DateTime setter rewrites its text only when Set reports a
 * real change, so a picker left at its starting value leaves that text null. The two ICommand
 * properties compute the flags the pages' Clicked handlers read, and the Add methods post the
 * collected values behind a loader.
 */
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Acr.UserDialogs;
using VELVERO.Features.KYC.Commands;
using VELVERO.Models;
using VELVERO.Service;
using VELVERO.ViewModel;

namespace VELVERO.Features.KYC.ViewModels;

/// <summary>
/// Bio form of SubscriberStartTabbedPage and CompanyContactPage. The date pickers fill the date
/// texts the command checks: birth and Omang expiry as dd-MM-yyyy, passport dates as yyyy-MM-dd
/// (read back with Convert.ToDateTime).
/// </summary>
public class SubscriberBioViewModel : BaseViewModel
{
    readonly ServiceApi _apiServices = new ServiceApi();
    public bool canExecuteSave;
    public bool canExecuteSaveCompany;
    ObservableCollection<Country> _countries;
    string _dateOfBirth, _omangExpiryDate, _passportDueDate, _passportExpiryDate;
    /// <summary>
    /// Omang expiry starts at tomorrow and the other pickers at today; choosing that same starting
    /// date changes nothing, because Set ignores equal values.
    /// </summary>
    DateTime _dateTime = DateTime.Today, _omangExpiryDateTime = DateTime.Today.AddDays(1),
        _passportDuedateTime = DateTime.Today, _passportdateTime = DateTime.Today;
    bool _firstNameError, _lastNameError, _nationalityError, _contactNumberError, _genderError,
        _postalAddressError, _physicalAddressError, _dobError;

    public SubscriberBioViewModel()
    {
        LoadCountries();
    }

    /// <summary>
    /// This runs as async void from the constructor, so Countries is null until the call completes;
    /// Set then notifies the picker.
    /// </summary>
    async void LoadCountries() => Countries = await _apiServices.GetCountriesTask();

    public ObservableCollection<Country> Countries { get => _countries; set => Set(ref _countries, value); }
    public Country Nationality { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string ContactNumber { get; set; }
    public string AltContactNumber { get; set; }
    public string Gender { get; set; }
    /// <summary>
    /// Omang starts as an empty string, unlike the other text fields, which start null.
    /// </summary>
    public string Omang { get; set; } = "";
    public string WorkPermitNumber { get; set; }
    public string ResidentPermitNumber { get; set; }
    public string Passport { get; set; }
    public string Profession { get; set; }
    public string PostalAddress { get; set; }
    public string PhysicalAddress { get; set; }
    public string GurdianID { get; set; }
    public string SubscriberNumber { get; set; }
    public string CompanySubscriberNumber { get; set; }
    public string CompanyName { get; set; }
    public string CompanyUIN { get; set; }
    public string CompanyPostalAddress { get; set; }
    public string CompanyPhysicalAddress { get; set; }
    public bool HasError { get; set; }
    public string ErrorMessage { get; set; }
    /// <summary>
    /// This is ten years from the day the view model is created, and it stays fixed because the
    /// property has no setter.
    /// </summary>
    public DateTime MaximumDateProperty { get; } = DateTime.Today.AddYears(10);

    public string DateOfBirth { get => _dateOfBirth; set => Set(ref _dateOfBirth, value); }
    public string OmangExpiryDate { get => _omangExpiryDate; set => Set(ref _omangExpiryDate, value); }
    public string PassportDueDate { get => _passportDueDate; set => Set(ref _passportDueDate, value); }
    public string PassportExpiryDate { get => _passportExpiryDate; set => Set(ref _passportExpiryDate, value); }

    /// <summary>
    /// For example, picking 5 March 1990 stores 05-03-1990 in DateOfBirth; picking the same date
    /// again makes Set return false and leaves the text as it is.
    /// </summary>
    public DateTime DateTime { get => _dateTime; set { if (Set(ref _dateTime, value)) DateOfBirth = value.ToString("dd-MM-yyyy"); } }
    public DateTime OmangExpiryDateTime { get => _omangExpiryDateTime; set { if (Set(ref _omangExpiryDateTime, value)) OmangExpiryDate = value.ToString("dd-MM-yyyy"); } }
    /// <summary>
    /// For example, picking 5 March 2030 stores 2030-03-05, year first.
    /// </summary>
    public DateTime PassportDuedateTime { get => _passportDuedateTime; set { if (Set(ref _passportDuedateTime, value)) PassportDueDate = value.ToString("yyyy-MM-dd"); } }
    public DateTime PassportdateTime { get => _passportdateTime; set { if (Set(ref _passportdateTime, value)) PassportExpiryDate = value.ToString("yyyy-MM-dd"); } }

    public bool FirstNameError { get => _firstNameError; set => Set(ref _firstNameError, value); }
    public bool LastNameError { get => _lastNameError; set => Set(ref _lastNameError, value); }
    public bool NationalityError { get => _nationalityError; set => Set(ref _nationalityError, value); }
    public bool ContactNumberError { get => _contactNumberError; set => Set(ref _contactNumberError, value); }
    public bool GenderError { get => _genderError; set => Set(ref _genderError, value); }
    public bool PostalAddressError { get => _postalAddressError; set => Set(ref _postalAddressError, value); }
    public bool PhysicalAddressError { get => _physicalAddressError; set => Set(ref _physicalAddressError, value); }
    public bool DOBError { get => _dobError; set => Set(ref _dobError, value); }

    /// <summary>
    /// Runs synchronously before the Next button's Clicked handler, which moves on only when
    /// canExecuteSave is set. The command reads Nationality.Name, so an unpicked nationality is
    /// flagged here.
    /// </summary>
    public ICommand AddSubscriberIndividualCommand => new Command(() =>
    {
        // Every flag is cleared first so a flag from an earlier press does not stay set; each
        // setter notifies, so the page updates.
        FirstNameError = LastNameError = NationalityError = ContactNumberError = GenderError =
            PostalAddressError = PhysicalAddressError = DOBError = false;
        var command = new AddSubscriberCommand(this);
        // The && stops before CanExecute when no nationality is picked, leaving canExecuteSave
        // false.
        canExecuteSave = Nationality != null && command.CanExecute(this);
        if (Nationality == null)
            NationalityError = true;
        else if (canExecuteSave)
            command.Execute(this);
    });

    /// <summary>
    /// The company part's button, as AddSubscriberIndividualCommand: AddCompanyKYCCommand checks the
    /// company values before the button's Clicked handler reads canExecuteSaveCompany.
    /// </summary>
    public ICommand AddSubscriberCompanyCommand => new Command(() =>
    {
        // Unlike the individual command, no error flags are reset here, and no nationality check
        // is made.
        var command = new AddCompanyKYCCommand(this);
        canExecuteSaveCompany = command.CanExecute(this);
        if (canExecuteSaveCompany)
            command.Execute(this);
    });

    /// <summary>
    /// AddCitizen and AddForeigner differ only in the service method passed as the submit delegate;
    /// both send the same KYCSubscriber built in Submit.
    /// </summary>
    public void AddCitizen() => Submit(_apiServices.AddNewCitizenSubscriberSimTask);

    public void AddForeigner() => Submit(_apiServices.AddNewNonCitizenSubscriberSimTask);

    /// <summary>
    /// Nationality must be set before this runs, because Nationality.Name is read when the request
    /// is built.
    /// </summary>
    async void Submit(Func<KYCSubscriber, Task<KYCSubscriber>> add)
    {
        UserDialogs.Instance.ShowLoading("Submitting...");
        await add(new KYCSubscriber
        {
            FirstName = FirstName, LastName = LastName, ContactNumber = ContactNumber,
            AltContactNumber = AltContactNumber, Omang = Omang, Passport = Passport,
            PostalAddress = PostalAddress, PhysicalAddress = PhysicalAddress, DateOfBirth = DateOfBirth,
            Nationality = Nationality.Name, OmangExpiryDate = OmangExpiryDate,
            PassportExpiryDate = PassportExpiryDate, PassportDueDate = PassportDueDate,
            WorkPermitNumber = WorkPermitNumber, ResidentPermitNumber = ResidentPermitNumber,
            Gender = Gender, GurdianID = GurdianID
        });
        UserDialogs.Instance.HideLoading();
    }

    public async void AddCompany()
    {
        UserDialogs.Instance.ShowLoading("Submitting...");
        // CompanySubscriberNumber goes into the request's CompanyContactNumber field.
        await _apiServices.AddNewConpanySubscriberSimTask(new KYCCompany
        {
            CompanyName = CompanyName, CompanyUIN = CompanyUIN, CompanyContactNumber = CompanySubscriberNumber,
            CompanyPostalAddress = CompanyPostalAddress, CompanyPhysicalAddress = CompanyPhysicalAddress
        });
        UserDialogs.Instance.HideLoading();
    }

    /// <summary>
    /// Returns whether the value changed, which the DateTime setters use to decide whether to
    /// rewrite their text. CallerMemberName supplies the calling property's name for the
    /// notification.
    /// </summary>
    bool Set<T>(ref T field, T value, [CallerMemberName] string name = null)
    {
        if (EqualityComparer<T>.Default.Equals(field, value))
            return false;
        field = value;
        OnPropertyChanged(name);
        return true;
    }
}
