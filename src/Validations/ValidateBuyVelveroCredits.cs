/*
 * Backs a credit-purchase form with four text inputs. For each input it keeps an error message and
 * a flag for showing an error icon, and raises PropertyChanged for every change so a bound view
 * can update. Each input setter stores the value, announces it, and then runs that field's own
 * check, which sets the error text first and then the flag derived from it. ValidateAll runs all
 * four checks again, so untouched fields also get their messages, and reports whether every error
 * is empty.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace VELVERO.Validations
{
    public class ValidateBuyVelveroCredits : INotifyPropertyChanged
    {
        #region Property Declarations

        private string _customerName;
        private string _resellerID;
        private string _enterAmout;
        private string _equivalentUnits;

        private string _customerNameError;
        private string _resellerIDError;
        private string _enterAmoutError;
        private string _equivalentUnitsError;

        /// <summary>
        /// Each flag is true exactly when the matching error string is non-empty. The private
        /// setters mean only the validation methods change these flags.
        /// </summary>
        private bool _showcustomerNameErrorImage;
        private bool _showresellerIDImage ;
        private bool _showenterAmoutErrorImage ;
        private bool _showequivalentUnitsImage ;
        /// <summary>
        /// The event names are passed as literal strings. They must match the public property names
        /// exactly, or bound views will not refresh.
        /// </summary>
        public bool ShowCustomerNameErrorImage { get { return _showcustomerNameErrorImage; } private set { _showcustomerNameErrorImage = value; OnPropertyChanged("ShowCustomerNameErrorImage"); } }
        public bool ShowResellerIDErrorImage { get { return _showresellerIDImage; }  private set { _showresellerIDImage = value; OnPropertyChanged("ShowResellerIDErrorImage"); } }
        public bool ShowEnterAmountErrorImage { get { return _showenterAmoutErrorImage; } private set { _showenterAmoutErrorImage = value; OnPropertyChanged("ShowEnterAmountErrorImage"); } }
        public bool ShowEquivalentUnitsErrorImage { get { return _showequivalentUnitsImage; } private set { _showequivalentUnitsImage = value; OnPropertyChanged("ShowEquivalentUnitsErrorImage"); } }

        public string CustomerName
        {
            get => _customerName;
            // The steps run in a fixed order: store, notify, validate. Validation reads the
            // property, so it must run after the field is assigned.
            set
            {
                _customerName = value;
                OnPropertyChanged("CustomerName");
                ValidateCustomerName();
            }
        }
        public string ResellerID
        {
            get => _resellerID;
            set
            {
                _resellerID = value;
                OnPropertyChanged("ResellerID");
                ValidateResellerID();
            }
        }
        /// <summary>
        /// The backing fields are spelled _enterAmout, but the public property and its event name
        /// are EnterAmount.
        /// </summary>
        public string EnterAmount
        {
            get => _enterAmout;
            set
            {
                _enterAmout = value;
                OnPropertyChanged("EnterAmount");
                ValidateAmount();
            }
        }

        public string EquivalentUnits
        {
            get => _equivalentUnits;
            set
            {
                _equivalentUnits = value;
                OnPropertyChanged("EquivalentUnits");
                ValidateEquivalentUnits();
            }
        }



        /// <summary>
        /// A successful check sets the error to string.Empty, not null, so views bound to it show
        /// blank text.
        /// </summary>
        public string CustomerNameError { get { return _customerNameError; } private set { _customerNameError = value; OnPropertyChanged("CustomerNameError"); } }
        public string ResellerIDError { get { return _resellerIDError; } private set { _resellerIDError = value; OnPropertyChanged("ResellerIDError"); } }
        public string EnterAmountError { get { return _enterAmoutError; } private set { _enterAmoutError = value; OnPropertyChanged("EnterAmountError"); } }
        public string EquivalentUnitsError { get { return _equivalentUnitsError; } private set { _equivalentUnitsError = value; OnPropertyChanged("EquivalentUnitsError"); } }


        #endregion

        #region Validations

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName would fill in the caller's name if no argument were given. With no
        /// subscribers, the ?. call does nothing.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void ValidateCustomerName()
        {
            // IsNullOrWhiteSpace treats a name of only spaces, e.g. "   ", as missing and sets
            // "Customer Name is required".
            CustomerNameError = string.IsNullOrWhiteSpace(CustomerName) ? "Customer Name is required" : string.Empty;
            ShowCustomerNameErrorImage = !string.IsNullOrEmpty(CustomerNameError);
        }
        
        private void ValidateResellerID()
        {
            ResellerIDError = string.IsNullOrWhiteSpace(ResellerID) ? "Reseller ID is required" : string.Empty;
            ShowResellerIDErrorImage = !string.IsNullOrEmpty(ResellerIDError);
        }

        private void ValidateAmount()
        {
            // Amount and units use IsNullOrEmpty instead, so " " passes here while it would fail
            // for name or reseller ID. No numeric format is checked.
            EnterAmountError = string.IsNullOrEmpty(EnterAmount) ? "Amount is required" : string.Empty;
            ShowEnterAmountErrorImage = !string.IsNullOrEmpty(EnterAmountError);
        }
        private void ValidateEquivalentUnits()
        {
            EquivalentUnitsError = string.IsNullOrEmpty(EquivalentUnits) ? "Equivalent Units is required" : string.Empty;
            ShowEquivalentUnitsErrorImage = !string.IsNullOrEmpty(EquivalentUnitsError);
        }

        

        /// <summary>
        /// Example: name "A", ID "", amount "10", units "5" sets only ResellerIDError.
        /// ShowResellerIDErrorImage becomes true, and the method returns false.
        /// </summary>
        public bool ValidateAll()
        {
            ValidateCustomerName();
            ValidateResellerID();
            ValidateAmount();
            ValidateEquivalentUnits();


            // All four checks run before this test rather than stopping at the first failure, so
            // every message and icon appears at once.
            return string.IsNullOrEmpty(CustomerNameError) &&
                string.IsNullOrEmpty(ResellerIDError) &&
                string.IsNullOrEmpty(EnterAmountError) &&
                string.IsNullOrEmpty(EquivalentUnitsError);

        }
        #endregion

    }

}
