namespace VELVERO
{
    /// <summary>
    /// Implemented by the login screens, so their view model can swap the view they show.
    /// </summary>
    public interface INavigationHandler
    {
        void LoadView(Features.Login.LoginScreen.ViewType viewType);
    }
}

namespace VELVERO.Features.Login.LoginScreen
{
    /// <summary>
    /// The views a login screen can show; the views' XAML passes these as command parameters.
    /// </summary>
    public enum ViewType
    {
        LoginView,
        SignUpView,
        PasswordResetView
    }
}
