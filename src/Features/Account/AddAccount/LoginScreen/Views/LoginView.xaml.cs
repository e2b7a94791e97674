/*
 * Code-behind for a login view that loads its XAML layout and gates the proceed button on the
 * username entry. Each text change caps the entry at eight characters and recomputes from the new
 * text whether the button is enabled.
 */
namespace VELVERO.Features.Account.AddAccount.LoginScreen.Views;

public partial class LoginView : ContentView
{
    
    public LoginView()
    {
        InitializeComponent();
    }
    void Switch_OnToggled(System.Object sender, Microsoft.Maui.Controls.ToggledEventArgs e)
    {
        
    }

    void Username_OnTextChanged(System.Object sender, Microsoft.Maui.Controls.TextChangedEventArgs e)
    {
        // Starts disabled so that an emptied entry, which enables nothing below, leaves the button
        // off.
        ProccedBtn.IsEnabled = false;
        if (!string.IsNullOrEmpty(e.OldTextValue))
        {
            if (e.OldTextValue.Length >= 1)
            {
                var username = e.OldTextValue;
                this.username.MaxLength = 8;
                helpertext.Text = "Incorrect number";
                if (username.Length >= 5 && !string.IsNullOrEmpty(e.NewTextValue))
                {
                    ProccedBtn.IsEnabled = true;
                }
                else
                {
                    ProccedBtn.IsEnabled = false;
                }
            }
        }

        // This block runs last, so the new text decides the final state: "abcde" (5 characters)
        // enables the button, and deleting back to "abcd" disables it.
        if (!string.IsNullOrEmpty(e.NewTextValue))
        {
            if (e.NewTextValue.Length >= 1)
            {
                var username = e.NewTextValue;
                this.username.MaxLength = 8;
                helpertext.Text = "Incorrect number";
                if (username.Length >= 5)
                {
                    ProccedBtn.IsEnabled = true;
                }
                else
                {
                    ProccedBtn.IsEnabled = false;
                }
            }
        }
    }
}
