namespace VELVERO.Features.Account.AddAccount.LoginScreen.Commands;

/// <summary>
/// The Proceed command of the add-account screen: RunLoginTask's check (a number must be typed)
/// and then the verification step.
/// </summary>
public class LoginCommand : RunLoginTask
{
    public LoginCommand(LoginPageViewModel vm) : base(vm)
    {
    }
}
