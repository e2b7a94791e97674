namespace VELVERO;

public partial class App : Application
{
    static DatabaseHelper _database;

    /// <summary>
    /// The reseller's local store, opened on first use in the app's data folder.
    /// </summary>
    public static DatabaseHelper Database => _database ??= new DatabaseHelper(Path.Combine(FileSystem.AppDataDirectory, "VELVERO.db3"));

    public App()
    {
        InitializeComponent();
    }

    /// <summary>
    /// The app opens on the splash video, which then decides between the main screens and the
    /// walkthrough.
    /// </summary>
    protected override Window CreateWindow(IActivationState activationState) => new Window(new SplashPage());
}
