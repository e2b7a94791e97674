/*
 * Code-behind for a MAUI page bound to a CaseViewModel: choosing a support type loads its problem
 * categories, and two handlers navigate by pushing ShowCases or by replacing the app's main page.
 */
using VELVERO.Features.Apps.Case_Management.ViewModel;
using VELVERO.Models;
using Mopups.Pages;
using Mopups.Services;

namespace VELVERO.Features.Apps.Case_Management;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class CaseManagementPage : ContentPage
{
    public CaseViewModel viewModel;
    public CaseManagementPage()
    {
        // The field holds the same view model that is set as the binding context, so handlers can
        // call it directly.
        BindingContext = viewModel = new CaseViewModel();
        
        InitializeComponent();
        
    }

    private void Button_OnClicked(object sender, EventArgs e)
    {
    }


    private void TypeCategories_OnSelectionChanged(object? sender , EventArgs e)
    {
        Picker? picker = sender as Picker;
        
        if (picker != null)
        {
            // A SelectedIndex of -1 means nothing is selected, so no categories are requested.
            if (picker.SelectedIndex == -1)
            {
                return;
            }
            
            // The cast expects the picker's items to be SupportType objects.
            var selectedPicker = (SupportType)picker.SelectedItem;
            
            string picked = selectedPicker.id;
            
            viewModel.GetProblemCategories(picked);
                
        }
        
       
        
    }


    private void CasesOnclick(object sender, EventArgs e)
    {
        string manufacturer = DeviceInfo.Manufacturer;

        var version = DeviceInfo.Version;

        // HUAWEI devices below OS major version 7 get a new navigation root; all others push onto
        // the current stack.
        if (manufacturer == "HUAWEI")
        {
            if (version.Major < 7)
            {
                Application.Current.MainPage = new NavigationPage(new ShowCases());
            }
            else
            {
                Navigation.PushAsync(new ShowCases());
            }
        }
        else
        {
            Navigation.PushAsync(new ShowCases());
        }
    }
    
    private void ButtonOnclick(object sender, EventArgs e)
    {
        // Discards the current navigation stack.
        Application.Current.MainPage = new NavigationPage(new AppShell());
    }
}
