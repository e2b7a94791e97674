/*
 * Creates an EventsViewModel for each page instance and binds the page's controls to it.
 */
using VELVERO.Models;

namespace VELVERO.Features.Apps.Investor;

public partial class InvestorEventsPage : ContentPage
{
    public EventsViewModel VM;
    public InvestorEventsPage()
    {
        InitializeComponent();
        VM = new EventsViewModel();
        BindingContext = VM;
    }
}
