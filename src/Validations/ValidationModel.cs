using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace VELVERO.Validations
{
    /// <summary>
    /// View model for the reseller application form. Like ValidateBuyVelveroCredits, each bound
    /// field revalidates whenever it is set and the view binds to the matching error text.
    /// </summary>
    public class ValidationModel : INotifyPropertyChanged
    {
        private string _fullName;
        private string _email;
        private bool _isTermsAccepted;
        private string _fullNameError;
        private string _emailError;

        public string FullName
        {
            get => _fullName;
            set
            {
                _fullName = value;
                OnPropertyChanged("FullName");
                FullNameError = string.IsNullOrWhiteSpace(FullName) ? "Full Name is required" : string.Empty;
            }
        }

        public string Email
        {
            get => _email;
            set
            {
                _email = value;
                OnPropertyChanged("Email");
                EmailError = string.IsNullOrWhiteSpace(Email) ? "Email is required" : string.Empty;
            }
        }

        public bool IsTermsAccepted { get => _isTermsAccepted; set { _isTermsAccepted = value; OnPropertyChanged("IsTermsAccepted"); } }

        /// <summary>
        /// Null until the field is first set; an empty string means the field is valid. Contact
        /// number and address are not bound to this model, so their errors stay null.
        /// </summary>
        public string FullNameError { get { return _fullNameError; } private set { _fullNameError = value; OnPropertyChanged("FullNameError"); } }
        public string EmailError { get { return _emailError; } private set { _emailError = value; OnPropertyChanged("EmailError"); } }
        public string ContactNumberError { get; private set; }
        public string AddressError { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
