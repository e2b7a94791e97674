/*
 * Validates a SubscriberBioViewModel's personal details and identity document before registration,
 * then registers the subscriber as a citizen or a foreigner depending on nationality. A missing
 * basic field sets that field's error flag and returns false without a dialog, while document
 * problems show an alert. Botswana nationals need an Omang number matching a gender-specific
 * pattern and an Omang that has not expired. Everyone else needs an unexpired passport whose issue
 * and expiry dates are ten whole years apart. CanExecute also writes Settings.isSubMinor for
 * Botswana subscribers.
 */
using Acr.UserDialogs;
using VELVERO.Features.KYC.ViewModels;
using VELVERO.Helpers;
using VELVERO.Service;
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Input;

namespace VELVERO.Features.KYC.Commands
{
   public class AddSubscriberCommand : ICommand
    {
        public AddSubscriberCommand(SubscriberBioViewModel subscriberBioViewModel)
        {
            viewModel = subscriberBioViewModel;
        }

        public SubscriberBioViewModel viewModel { get; set; }
        public bool CanExecute(object parameter)
        {
            
            var viewModel = ((SubscriberBioViewModel)parameter)!;

            // A null parameter skips every check and returns true.
            if (parameter != null)
            {
                // Error flags are only ever set to true in this command, never cleared, and only
                // the first missing field is flagged per call.
                if (String.IsNullOrEmpty(viewModel.FirstName))
                {
                    viewModel.FirstNameError = true;
                    return false;
                }                

                if (String.IsNullOrEmpty(viewModel.LastName))
                {
                    viewModel.LastNameError = true;
                    return false;
                }               
                    
                if (String.IsNullOrEmpty(viewModel.Nationality.Name))
                {
                    viewModel.NationalityError = true;
                    return false;
                }               
                if (String.IsNullOrEmpty(viewModel.ContactNumber))
                {
                    viewModel.ContactNumberError = true;
                    return false;
                }              
                if (String.IsNullOrEmpty(viewModel.Gender))
                {
                    viewModel.GenderError = true;
                    return false;
                }               
                if (String.IsNullOrEmpty(viewModel.PostalAddress))
                {
                    viewModel.PostalAddressError = true;
                    return false;
                }               
                if (String.IsNullOrEmpty(viewModel.PhysicalAddress))
                {
                    viewModel.PhysicalAddressError = true;
                    return false;
                }               
                if (String.IsNullOrEmpty(viewModel.DateOfBirth))
                {
                    viewModel.DOBError = true;
                    return false;
                }           
                if (!String.IsNullOrEmpty(viewModel.Nationality.Name) && (viewModel.Nationality.Name == "Botswana"))
                {
                    // Each pattern accepts either eight digits, or nine digits whose fifth digit
                    // is 1 (Male) or 2 (Female), optionally with parentheses around the first
                    // four. For example, "123415678" passes for Male and fails for Female, while
                    // any plain eight-digit number passes for both.
                    string pattern1 = @"^\(?([0-9]{4})\)?[1]?([0-9]{4})$";
                    string pattern2 = @"^\(?([0-9]{4})\)?[2]?([0-9]{4})$";
                    Regex regex1 = new Regex(pattern1);
                    Regex regex2 = new Regex(pattern2);                        
                    // A null Omang is tested as an empty string and fails. Genders other than
                    // "Male" and "Female" skip this check entirely.
                    if (viewModel.Gender == "Male" && regex1.IsMatch(viewModel.Omang ?? String.Empty) == false)
                    {
                        UserDialogs.Instance.Alert("Incorrect Omang Number!", "Error", "Ok");
                        return false;
                    }                    
                    if (viewModel.Gender == "Female" && regex2.IsMatch(viewModel.Omang ?? String.Empty) == false)
                    {
                        UserDialogs.Instance.Alert("Incorrect Omang Number!", "Error", "Ok");
                        return false;
                    }
                }

                if (!String.IsNullOrEmpty(viewModel.Nationality.Name) && (viewModel.Nationality.Name == "Botswana"))
                {
                    if (String.IsNullOrEmpty(viewModel.OmangExpiryDate))
                    {
                        UserDialogs.Instance.Alert("Enter Omang expiry date", "Error", "Ok");
                        return false;
                    }
                    else
                    {
                        
                        string omangexpirydate = viewModel.OmangExpiryDate;
                        // The expiry must be in exactly dd-MM-yyyy form, or ParseExact throws a
                        // FormatException. An expiry date of today still passes, because only
                        // earlier dates are rejected.
                        if(DateTime.ParseExact(omangexpirydate, "dd-MM-yyyy", CultureInfo.InvariantCulture) < DateTime.Today)
                        {
                             UserDialogs.Instance.Alert("Your Omang is no longer valid, please renew your Omang and try to register again", "Omang Expired", "Ok");
                             return false;
                        }
                    }
                }
                    if (!String.IsNullOrEmpty(viewModel.Nationality.Name) && (viewModel.Nationality.Name == "Botswana"))
                    {
                       
                        // DateOfBirth was already required above, so the else branch is the one
                        // that runs.
                        if (String.IsNullOrEmpty(viewModel.DateOfBirth))
                        {
                            UserDialogs.Instance.Alert("Enter Date of Birth", "Error", "Ok");
                            return false;
                        }  
                        else
                         {
                               // Age is the difference in calendar years only, ignoring month and
                               // day. A difference of 16 stores "true" and a difference of 17
                               // stores "false", whatever the birthday.
                               DateTime dob = DateTime.ParseExact(viewModel.DateOfBirth, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                               int currentYear = DateTime.Now.Year;
                                int age = currentYear - dob.Year;

                               if (age <= 16)
                                 Settings.isSubMinor = "true";
                                else
                              Settings.isSubMinor = "false";
                         }
                }

                if (!String.IsNullOrEmpty(viewModel.Nationality.Name) && (viewModel.Nationality.Name != "Botswana"))
                {
                    if (String.IsNullOrEmpty(viewModel.Passport))
                    {
                        UserDialogs.Instance.Alert("Enter passport number", "Error", "Ok");
                        return false;
                    }
                    if (String.IsNullOrEmpty(viewModel.PassportDueDate) || String.IsNullOrEmpty(viewModel.PassportExpiryDate))
                    {
                        UserDialogs.Instance.Alert("Enter both passport Issue date & Expiry date", "Error", "Ok");
                        return false;
                    }

                    string issueD = viewModel.PassportDueDate;
                    string expD = viewModel.PassportExpiryDate;

                    // Unlike the fixed dd-MM-yyyy parsing used for Omang dates, Convert.ToDateTime
                    // parses with the current culture.
                    DateTime DT1 = Convert.ToDateTime(issueD);
                    DateTime DT2 = Convert.ToDateTime(expD);
                    TimeSpan ts = DT2.Date - DT1.Date;
                    
                    // Counts whole 365-day periods. A ten-year span containing two leap days is
                    // 3652 days, and 3652/365 truncates to 10, so it passes. A span of 3649 days
                    // truncates to 9, and a span of 4017 days truncates to 11; both are rejected.
                    int Years = Convert.ToInt32(Math.Truncate(ts.TotalDays / 365));

                    // Expiry is checked before the span, so an expired passport shows only the
                    // expiry alert.
                    if(DT2 < DateTime.Today)
                    {
                        UserDialogs.Instance.Alert("Your Passport is no longer valid, please renew your passport and try to register again", "Passport Expired", "Ok");
                        return false;
                    }
                    if (Years == 10)
                    { 
                        return true;
                    }
                    else
                    {
                        UserDialogs.Instance.Alert("Your Passport Issue date & Expiry date are incorrect", "Error", "Ok");
                        return false;
                    }
                }
                else 
                {
                        // Botswana nationals reach this point after the Omang and age checks, and
                        // are accepted.
                        return true;
                    }
            }
            else {
                return true;
            }
        }

        public void Execute(object parameter)
        {       
              // The nationality is read from the parameter, but registration runs on the view
              // model passed to the constructor.
              if ((parameter as SubscriberBioViewModel).Nationality.Name == "Botswana")
            {
                  viewModel.AddCitizen();
              }
            else
            {
                viewModel.AddForeigner();
            }
        }

        public event EventHandler CanExecuteChanged;
    }
}
