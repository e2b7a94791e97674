/*
 * Holds the state of a support-case form and drives its lifecycle: property setters raise
 * PropertyChanged for bound views, and all service calls go through one ServiceApi instance.
 * Construction starts loading the support types in the background, GetProblemCategories replaces
 * the problem list for a chosen type id, and GetCases loads existing cases. Submission runs
 * through AddCaseICommand, which validates this instance with AddCaseCommand, sets HasError, and
 * on success calls AddCase to send a CaseRequest and navigate to a CaseSuccessPage built from the
 * returned case.
 */
using VELVERO.Annotations;
using VELVERO.Features.Apps.Case_Management.Command;
using VELVERO.Models;
using VELVERO.Service;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Acr.UserDialogs;
using Microsoft.Maui.Devices;

namespace VELVERO.Features.Apps.Case_Management.ViewModel
{
    public class CaseViewModel : INotifyPropertyChanged
    {
        private string _description;
        /// <summary>
        /// Set to true when AddCaseICommand's validation passes and to false when it fails, always
        /// the opposite of the HasError value set alongside it.
        /// </summary>
        public bool canExecuteSave = false;
        private bool _hasError = false;

        private ObservableCollection<SupportType> _supportTypes;
        private ObservableCollection<SupportProblemData> _supportProblem;

        private SupportType _supportType;
        private SupportProblemData _supportProblemData;

        private ObservableCollection<CaseData> _cases;
        private string _plotNumber;
        private string _physicalAddress;
        private string _contactNumber;
        private string _email;
        private string _numberBeingReported;
        /// <summary>
        /// Each setter returns early on an unchanged value, so bindings get one PropertyChanged per
        /// real change and setting the same text twice raises nothing.
        /// </summary>
        public string plotNumber
        {
            get => _plotNumber;
            set
            {
                if (value == _plotNumber)
                {
                    return;
                }
                _plotNumber = value;
                OnPropertyChanged(nameof(plotNumber));
            }
        }

        public string physicalAddress
        {
            get => _physicalAddress;
            set
            {
                if (value == _physicalAddress)
                {
                    return;
                }
                _physicalAddress = value;
                OnPropertyChanged(nameof(physicalAddress));
            }
        }

        public string contactNumber
        {
            get => _contactNumber;
            set
            {
                if (value == _contactNumber)
                {
                    return;
                }
                _contactNumber = value;
                OnPropertyChanged(nameof(contactNumber));
            }
        }

        public string email
        {
            get => _email;
            set
            {
                if (value == _email)
                {
                    return;
                }
                _email = value;
                OnPropertyChanged(nameof(email));
            }
        }

        public string numberBeingReported
        {
            get => _numberBeingReported;
            set
            {
                if (value == _numberBeingReported)
                {
                    return;
                }
                _numberBeingReported = value;
                OnPropertyChanged(nameof(numberBeingReported));
            }
        }

        /// <summary>
        /// The collection setters compare with object.Equals, which for ObservableCollection is a
        /// reference check: assigning a new collection notifies, while adding to the current one
        /// relies on the collection's own change events.
        /// </summary>
        public ObservableCollection<CaseData> Cases
        {
            get => _cases;
            set
            {
                if (Equals(value, _cases))
                {
                    return;
                }
                _cases = value;
                OnPropertyChanged(nameof(Cases));
            }
        }

        public SupportProblemData SupportProblemData
        {
            get => _supportProblemData;
            set
            {
                if (Equals(value, _supportProblemData))
                {
                    return;
                }
                _supportProblemData = value;
                OnPropertyChanged(nameof(SupportProblemData));
            }
        }

        public SupportType SupportType
        {
            get => _supportType;
            set
            {
                if (Equals(value, _supportType))
                {
                    return;
                }
                _supportType = value;
                OnPropertyChanged(nameof(SupportType));
            }
        }

        public ObservableCollection<SupportProblemData> SupportProblem
        {
            get => _supportProblem;
            set
            {
                if (Equals(value, _supportProblem))
                {
                    return;
                }
                _supportProblem = value;
                OnPropertyChanged(nameof(SupportProblem));
            }
        }

        public ObservableCollection<SupportType> SupportTypes
        {
            get => _supportTypes;
            set
            {
                if (Equals(value, _supportTypes))
                {
                    return;
                }
                _supportTypes = value;
                OnPropertyChanged(nameof(SupportTypes));
            }
        }
        
        public bool HasError
        {
            get => _hasError;
            set
            {
                if (value == _hasError)
                {
                    return;
                }
                _hasError = value;
                OnPropertyChanged(nameof(HasError));
            }
        }



        public string Description
        {
            get { return _description; }
            set
            {
                if (value == _description) return;
                _description = value;
                OnPropertyChanged(nameof(Description));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Created by the field initializer, which runs before the constructor body, so
        /// GetTypeCategories already has a service to call.
        /// </summary>
        private ServiceApi _apiServices = new ServiceApi();

        public CaseViewModel()
        {
            // Empty collections are assigned first so bound views see empty lists, not null, until
            // the asynchronous loads replace them.
            SupportTypes = new ObservableCollection<SupportType>();
            SupportProblem = new ObservableCollection<SupportProblemData>();
            Cases = new ObservableCollection<CaseData>();

            // GetTypeCategories is async void, so the constructor returns before the types arrive;
            // the loading dialog covers the wait.
            GetTypeCategories();
        }

        async void GetTypeCategories()
        {
            UserDialogs.Instance.ShowLoading("Getting data...");
            SupportTypes = await _apiServices.GetSupportTypesTask();
            UserDialogs.Instance.HideLoading();
        }
        
        public async void GetCases()
        {
            UserDialogs.Instance.ShowLoading("Getting data...");
            Cases = await _apiServices.GetSupportCases();
            UserDialogs.Instance.HideLoading();
        }

        /// <summary>
        /// Replaces the whole SupportProblem collection, which raises a change notification so
        /// controls bound to it rebind; unlike the other loads it shows no loading dialog.
        /// </summary>
        public async void GetProblemCategories(string typeCatId)
        {
            SupportProblem = await _apiServices.GetProblemCategoriesTask(typeCatId);
        }
        
        /// <summary>
        /// Reads SupportProblemData.id, so a problem must be selected; AddCaseICommand ensures this
        /// by validating first. Steps run in order: build the request, show the loading dialog,
        /// await the service, hide the dialog, then navigate only when a case came back; a null
        /// result leaves the current page as it is with no message.
        /// </summary>
        public async void AddCase()
        {
            CaseRequest smegaRequest = new CaseRequest()
            {
                problemId = SupportProblemData.id,
                description = Description,
                contactNumber = contactNumber,
                email = email,
                numberBeingReported = numberBeingReported,
                physicalAddress = physicalAddress,
                plotNumber = plotNumber
            };
            UserDialogs.Instance.ShowLoading("Adding a case...");
            var caseReceived = await _apiServices.AddCaseTask(smegaRequest);
            UserDialogs.Instance.HideLoading();
            if (caseReceived != null)
            {
                var device = DeviceInfo.Manufacturer;
                var deviceVersion = DeviceInfo.Version;
                // The manufacturer check is an exact, case-sensitive match. For "HUAWEI" with
                // major version 6, MainPage is replaced by a new NavigationPage rooted at the
                // success page, which discards the back stack; with version 8, or any other
                // manufacturer at any version, the page is pushed onto the current navigation
                // stack.
                if (device == "HUAWEI")
                {
                    if (deviceVersion.Major < 7)
                    {
                        App.Current.MainPage = new NavigationPage(new CaseSuccessPage(caseReceived));
                    }
                    else
                    {
                        await App.Current.MainPage.Navigation.PushAsync(new CaseSuccessPage(caseReceived));
                    }
                }
                else
                {
                    await App.Current.MainPage.Navigation.PushAsync(new CaseSuccessPage(caseReceived));
                }
            }
        }

        /// <summary>
        /// Each read of this property builds a new Command, and each execution builds a new
        /// AddCaseCommand bound to this instance and passes this as the parameter, so validation
        /// checks this form's own fields.
        /// </summary>
        public ICommand AddCaseICommand
        {
            get { return new Microsoft.Maui.Controls.Command(async () =>
                {
                    AddCaseCommand addSmega = new AddCaseCommand(this);
                    if (addSmega != null)
                    {
                        // On failure CanExecute has already shown the alert, and HasError lets the
                        // view mark the error. On success HasError is cleared before Execute
                        // starts AddCase, which is async void, so this handler returns before the
                        // request finishes.
                        if (addSmega.CanExecute(this))
                        {
                            canExecuteSave = true;
                            this.HasError = false;
                            addSmega.Execute(this);
                        }
                        else
                        {
                            this.HasError = true;
                            canExecuteSave = false;
                        }
                    }
                });
            }
        }

        /// <summary>
        /// CallerMemberName fills in the calling member's name when no argument is given; the
        /// setters here pass nameof explicitly. With no subscribers the null-conditional call
        /// raises nothing.
        /// </summary>
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
