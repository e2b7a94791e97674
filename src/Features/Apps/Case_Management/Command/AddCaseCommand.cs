/*
 * Checks a case view model before submission and, when executed, forwards to its AddCase method; a
 * failed check shows an error alert as part of checking.
 */
using VELVERO.Features.Apps.Case_Management.ViewModel;
using System;
using System.Windows.Input;
using Acr.UserDialogs;

namespace VELVERO.Features.Apps.Case_Management.Command
{
public class AddCaseCommand:ICommand
{
    public CaseViewModel viewModel { get; set; }
    public AddCaseCommand(CaseViewModel smegaViewModel)
    {
        viewModel = smegaViewModel;
    }
    public bool CanExecute(object parameter)
    {
        var smega = (CaseViewModel) parameter;
        // A null parameter passes; otherwise a non-empty Description and a selected
        // SupportProblemData are both required.
        if(parameter!=null && (string.IsNullOrEmpty(smega.Description) || smega.SupportProblemData == null))
        {
            UserDialogs.Instance.Alert(message: "Please fill all required fields", title: "Error",
                okText: "Ok");
            return false;
        }

        return true;
    }

    public void Execute(object parameter)
    {
        viewModel.AddCase();
    }

    public event EventHandler CanExecuteChanged;
}
}
