/*
 * Loads the investor events once, from the constructor, and swaps the returned collection into
 * NewsItems. Its setter notifies the page; until then the list is the empty collection created
 * with the field.
 */
using System.Collections.ObjectModel;
using VELVERO.Models;
using VELVERO.Service;

namespace VELVERO.Features.Apps.Investor;

/// <summary>
/// The investor relations events listed by InvestorEventsPage.
/// </summary>
public class EventsViewModel : VELVERO.ViewModel.BaseViewModel
{
    ServiceApi _apiServices = new ServiceApi();

    private ObservableCollection<InvestorEvent> _newsItems = new ObservableCollection<InvestorEvent>();
    public ObservableCollection<InvestorEvent> NewsItems
    {
        get => _newsItems;
        set { _newsItems = value; OnPropertyChanged(); }
    }

    public EventsViewModel()
    {
        GenerateData();
    }

    public async void GenerateData() => NewsItems = await _apiServices.GetInvestorEventTask();
}
