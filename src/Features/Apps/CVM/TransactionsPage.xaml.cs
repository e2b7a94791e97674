/*
 * Binds the page to a TransactionsViewModel and reloads its data when the sort picker changes,
 * calling the loader whose label matches the picked text.
 */
using VELVERO.Features.Apps.CVM.ViewModels;

namespace VELVERO.Features.Apps.CVM;

public partial class TransactionsPage : ContentPage
{
    #region Field (members)

    public TransactionsViewModel ViewModel;

    /// <summary>
    /// Holds the last label picked in the sort picker.
    /// </summary>
    public string getSelection;

    #endregion

    public TransactionsPage()
    {
        InitializeComponent();
        BindingContext = ViewModel = new();
    }

    private void SortMethod_OnSelectionChanged(object sender, EventArgs e)
    {
        if (sender is Picker picker)
        {
            // SelectedIndex is -1 when nothing is picked, and SelectedItem would then be null.
            if (picker.SelectedIndex == -1) return;
            getSelection = picker.SelectedItem.ToString();

            // Labels must match the picker items exactly, and any other text loads nothing.
            if (getSelection == "All Transactions")
                ViewModel.GetTransactions();

            if (getSelection == "Points transactions")
                ViewModel.GetPointsTransactions();

            if (getSelection == "Points Transferred")
                ViewModel.GetPointTransferredTransactions();

            if (getSelection == "Transfer Points Received")
                ViewModel.GetPointsReceivedTransactions();

            if (getSelection == "Redemption Transactions")
                ViewModel.GetRedemptionTransactions();
        }
    }
}
