/*
 * Loads a bill summary from the API service when constructed, copies its balance and past-due
 * amounts into bindable properties, builds chart points for the past-due buckets, and sets the
 * payment amount to the balance. PayCommand sends a payment for PaymentAmount with the chosen
 * paymentType. A card payment opens the returned URL in the browser. Any other type navigates to
 * PayWithSmega with the returned payment request id. Each property setter returns early when the
 * value is unchanged; otherwise it stores the value and raises PropertyChanged under its own name
 * through CallerMemberName.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using VELVERO.Annotations;
using VELVERO.Features.SMEGA;
using VELVERO.Models;
using VELVERO.Service;
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;

namespace VELVERO.Features.Shop.Postpaid.Mobile.ViewModels;

public class PayBillViewModel : INotifyPropertyChanged
{
    /// <summary>
    /// Each view model creates its own ServiceApi instance, which both the load and the payment
    /// calls use.
    /// </summary>
    private ServiceApi _apiServices = new ServiceApi();
    private Bill _bill;
    private double _amount;
    private string _friendlyDate;
    private double _balance;
    private double _pastDue30;
    private double _pastDue60;
    private double _pastDue90;
    private double _pastDue120;
    private double _pastDue120Plus;
    private BillSummary _billSummary;
    private ObservableCollection<ChartDataPoint> _billData;
    private ObservableCollection<ChartDataPoint> _billChatData;
    private double _paymentAmount;
    private string _paymentType;
    
    /// <summary>
    /// MakeBillPayment compares this value with "CARD". Any other value, including null, takes the
    /// non-card branch.
    /// </summary>
    public string paymentType
    {
        get => _paymentType;
        set
        {
            if (value == _paymentType)
                return;
            _paymentType = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// GetBill sets this to the loaded balance. A binding can change it before PayCommand runs, and
    /// that amount is what gets sent.
    /// </summary>
    public double PaymentAmount
    {
        get => _paymentAmount;
        set
        {
            // double.Equals treats NaN as equal to NaN, unlike ==, so setting NaN twice raises
            // only one notification.
            if (value.Equals(_paymentAmount)) return;
            _paymentAmount = value;
            OnPropertyChanged();
        }
    }
    /// <summary>
    /// After a successful load, this holds the same collection instance as BillData.
    /// </summary>
    public ObservableCollection<ChartDataPoint> billChatData
    {
        get => _billChatData;
        set
        {
            if (Equals(value, _billChatData)) return;
            _billChatData = value;
            OnPropertyChanged();
        }
    }
    public Command PayCommand { get; set; }
    public PayBillViewModel()
    {
        // Gives the chart a non-null, empty source before the asynchronous load finishes.
        billChatData = new ObservableCollection<ChartDataPoint>();
        // GetBill is async void and is not awaited, so the constructor can return before the
        // summary arrives. The properties then fill in later through change notifications.
        GetBill();
        PayCommand = new Command(MakeBillPayment);
    }
    
    public async void GetBill()
    {
        var task = await _apiServices.GetBillAltTask();
        // A null summary leaves every property at its default and the chart collection empty.
        if (task == null)
        {
            return;
        }
        BillSummary = task;
        balance = BillSummary.balance;
        pastDue30 = BillSummary.pastDue30;
        pastDue60 = BillSummary.pastDue60;
        pastDue90 = BillSummary.pastDue90;
        pastDue120 = BillSummary.pastDue120;
        pastDue120plus = BillSummary.pastDue120plus;
        // Buckets are added in a fixed order: 30, 60, 90, 120, then >120 days. For example,
        // pastDue30 = 10 becomes the point "30 days" with amount 10.
        BillData = new ObservableCollection<ChartDataPoint>();
        var quarter1 = new ChartDataPoint()
        {
            name = "30 days",
            amount = BillSummary.pastDue30
        };
        var quarter2 = new ChartDataPoint()
        {
            name = "60 days",
            amount = BillSummary.pastDue60
        };
        var quarter3 = new ChartDataPoint()
        {
            name = "90 days",
            amount = BillSummary.pastDue90
        };
        var quarter4 = new ChartDataPoint()
        {
            name = "120 days",
            amount = BillSummary.pastDue120
        };
        var quarter5 = new ChartDataPoint()
        {
            name = ">120 days",
            amount = BillSummary.pastDue120plus
        };
        BillData.Add(quarter1);
        BillData.Add(quarter2);
        BillData.Add(quarter3);
        BillData.Add(quarter4);
        BillData.Add(quarter5);
        // Defaults the payment to the full balance, so a balance of 250.5 gives PaymentAmount
        // 250.5.
        PaymentAmount = BillSummary.balance;
        // Replacing the initial empty collection with a new reference raises PropertyChanged for
        // billChatData, so the chart rebinds to the filled data.
        billChatData = BillData;
    }
    public async void MakeBillPayment()
    {
        Bill quicky = new Bill()
        {
            amount = PaymentAmount,
            paymentType = paymentType
        };
        NoChallengeCard task = await _apiServices.MakeBillPaymentTask(quicky);
        // Branches on the type copied into the request, not on the live property.
        if (quicky.paymentType == "CARD")
        {
            if (task.success)
            {
                // A successful card result with a null URL does nothing further.
                if (task.url != null)
                {
                    // The browser launch is discarded rather than awaited, so the method ends
                    // without waiting for it.
                    _ = Browser.OpenAsync(new Uri(task.url));
                }
            }
            else
            {
                await App.Current.MainPage.DisplayAlert("Error",
                    "Failed to pay with card", "ok");
            }
        }
        else
        {
            if (!task.success)
            {
                await App.Current.MainPage.DisplayAlert("Error",
                    "Failed to make payment", "ok");
                return;
            }
            String brand = DeviceInfo.Manufacturer;
            Version ver = DeviceInfo.Version;
            // On HUAWEI devices with a major OS version below 7, the main page is replaced by a
            // new NavigationPage rooted at PayWithSmega. This drops the existing navigation stack.
            // For example, version 6.0 replaces the page, and 9.0 pushes onto the stack as on
            // other devices.
            if (brand == "HUAWEI")
            {
                if (ver.Major < 7)
                {
                    Application.Current.MainPage = new NavigationPage(new PayWithSmega(task.paymentRequestId));
                }
                else
                {
                    await Application.Current.MainPage.Navigation.PushAsync(new PayWithSmega(task.paymentRequestId));
                }
                
            }
            else
            {
                await Application.Current.MainPage.Navigation.PushAsync(new PayWithSmega(task.paymentRequestId));
            }
            
        }
    }

    public Bill bill
    {
        get => _bill;
        set
        {
            if (Equals(value, _bill)) return;
            _bill = value;
            OnPropertyChanged();
        }
    }

    public double amount
    {
        get => _amount;
        set
        {
            if (value.Equals(_amount)) return;
            _amount = value;
            OnPropertyChanged();
        }
    }

    public ObservableCollection<ChartDataPoint> BillData
    {
        get => _billData;
        set
        {
            if (Equals(value, _billData)) return;
            _billData = value;
            OnPropertyChanged();
        }
    }

    public string friendlyDate
    {
        get => _friendlyDate;
        set
        {
            if (value == _friendlyDate) return;
            _friendlyDate = value;
            OnPropertyChanged();
        }
    }

    public double balance
    {
        get => _balance;
        set
        {
            if (value.Equals(_balance)) return;
            _balance = value;
            OnPropertyChanged();
        }
    }

    public double pastDue30
    {
        get => _pastDue30;
        set
        {
            if (value.Equals(_pastDue30)) return;
            _pastDue30 = value;
            OnPropertyChanged();
        }
    }

    public double pastDue60
    {
        get => _pastDue60;
        set
        {
            if (value.Equals(_pastDue60)) return;
            _pastDue60 = value;
            OnPropertyChanged();
        }
    }

    public double pastDue90
    {
        get => _pastDue90;
        set
        {
            if (value.Equals(_pastDue90)) return;
            _pastDue90 = value;
            OnPropertyChanged();
        }
    }

    public double pastDue120
    {
        get => _pastDue120;
        set
        {
            if (value.Equals(_pastDue120)) return;
            _pastDue120 = value;
            OnPropertyChanged();
        }
    }

    public double pastDue120plus
    {
        get => _pastDue120Plus;
        set
        {
            if (value.Equals(_pastDue120Plus)) return;
            _pastDue120Plus = value;
            OnPropertyChanged();
        }
    }

    public BillSummary BillSummary
    {
        get => _billSummary;
        set
        {
            if (Equals(value, _billSummary)) return;
            _billSummary = value;
            OnPropertyChanged();
        }
    }
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// Marks this method as the notifier for the annotation-aware tooling from the imported
    /// Annotations namespace.
    /// </summary>
    [NotifyPropertyChangedInvocator]
    protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        // The null-conditional call means raising a change with no subscribers does nothing.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
