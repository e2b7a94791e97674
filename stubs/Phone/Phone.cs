// Stand-in for the phone: starts the app as the platform does (MauiProgram.CreateMauiApp, the IApplication
// from its services, CreateWindow) on the phone's one UI thread with its device services installed, and lets
// the console (Program.cs) or a test read the screen and touch it. After each touch it waits until the app
// has settled (the UI queue empty and every async handler finished, or an alert waiting, at most Patience).
using System.Globalization;
using Acr.UserDialogs;
using CommunityToolkit.Maui.Headless;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Handlers;
using Mopups.Pages;
using Mopups.Services;
using Server;

namespace PhoneStandIn;

public sealed partial class Phone : IDisposable
{
    public const string Commands = """
        commands: tap N | type N text | pick N index | toggle N | back | answer TEXT | photo PATH
                  location LAT LON | internet on|off | restart | open PAGE | screen | quit
        (N: the number shown on the screen, or a text on the element)
        """;

    readonly string folder = Directory.CreateTempSubdirectory("velvero-phone-").FullName;
    readonly List<string> news = [];
    readonly Device device;
    readonly string api = Environment.GetEnvironmentVariable("VELVERO_API");
    UiThread ui;
    Window window;
    AlertRequests alerts;
    PrintedDialogs dialogs;

    /// <summary>The Server stand-in this phone started (on a free 127.0.0.1 port) when VELVERO_API was unset.</summary>
    public WebApplication Server { get; private set; }

    public Phone() => device = new Device(folder, Show);

    public string Manufacturer { get => device.Manufacturer; set => device.Manufacturer = value; }
    public string Model { get => device.Model; set => device.Model = value; }
    public Version Version { get => device.Version; set => device.Version = value; }

    /// <summary>How long a touch waits at most for the app to settle.</summary>
    public TimeSpan Patience { get; set; } = TimeSpan.FromSeconds(5);

    /// <summary>The page on top (modal, navigation, flyout or shell current page).</summary>
    public Page Page => ui.Invoke(() => Top(out _));

    public Phone Start()
    {
        if (api == null)
        {
            Server = Task.Run(() => ServerHost.StartAsync()).GetAwaiter().GetResult();
            Environment.SetEnvironmentVariable("VELVERO_API", Server.ApiAddress());
        }
        _ = Requests.InFlight; // counting from the app's first request on
        ui = new UiThread(Show);
        DispatcherProvider.SetCurrent(ui);
        ui.Invoke(() =>
        {
            PhoneHooks.InstallDevice(device);
            PermissionAnswers.Install(Show);
            // A fresh app process opens its store anew, in this phone's folder.
            typeof(VELVERO.App).GetField("_database", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            PhoneHooks.SetMainThread(() => !ui.IsDispatchRequired, a => ui.Dispatch(a));
            DependencyService.RegisterSingleton<IFontNamedSizeService>(new FontSizes());
            Launch();
            return 0;
        });
        Settle();
        return this;
    }

    void Launch()
    {
        UserDialogs.Instance = dialogs = new PrintedDialogs();
        PrintedDialogs.Output = Show;
        var services = VELVERO.MauiProgram.CreateMauiApp().Services;
        var app = services.GetRequiredService<IApplication>();
        ((Application)app).DescendantAdded += (s, e) => Added(e.Element);
        window = (Window)app.CreateWindow(null);
        window.Handler = new WindowHandler(services);
        alerts = new AlertRequests(window);
    }

    /// <summary>The app closed and started again; the phone keeps its preferences and files.</summary>
    public Phone Restart()
    {
        Act(Launch);
        return this;
    }

    /// <summary>Opens a page of the app by its type name, as `am start` does an activity: for a page nothing leads to.</summary>
    public string Open(string name)
    {
        var types = typeof(VELVERO.App).Assembly.GetTypes().Where(t => typeof(Page).IsAssignableFrom(t) && (t.FullName == name || t.Name == name)).ToList();
        if (types.Count != 1) throw new ArgumentException($"{name}: {types.Count} pages of that name");
        return Act(() => Top(out _).Navigation.PushAsync((Page)Activator.CreateInstance(types[0])));
    }

    // As a platform renders each page: it is enabled for alerts, a shell's current content is made, a web view loads its source.
    void Added(Element element)
    {
        if (element is Page page) page.IsPlatformEnabled = true;
        if (element is WebView web) Load(web);
        if (element is Shell shell)
        {
            shell.Navigated += (s, e) => Materialize(shell);
            Materialize(shell);
        }
    }

    // Nothing is fetched here (the screen shows the address): the load ends at once, failed.
    static void Load(WebView web)
    {
        if (web.Source is not UrlWebViewSource { Url: var url }) return;
        var view = (IWebViewController)web;
        view.SendNavigating(new WebNavigatingEventArgs(WebNavigationEvent.NewPage, web.Source, url));
        view.SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, web.Source, url, WebNavigationResult.Failure));
    }

    static Page Materialize(Shell shell)
    {
        (shell.CurrentItem?.CurrentItem?.CurrentItem as IShellContentController)?.GetOrCreateContent();
        return shell.CurrentPage;
    }

    void Show(string line)
    {
        lock (news) news.Add(line);
    }

    void Settle()
    {
        var end = DateTime.UtcNow + Patience;
        for (var quiet = 0; quiet < 3 && DateTime.UtcNow < end; Thread.Sleep(10))
            quiet = ui.Quiet && Requests.InFlight.None && (ui.Idle || alerts?.Pending.Count > 0) ? quiet + 1 : 0;
    }

    /// <summary>Runs the touch on the UI thread, waits for the app to settle and returns the screen.</summary>
    string Act(Action touch)
    {
        lock (news) news.Clear();
        ui.Dispatch(touch);
        Settle();
        return Screen();
    }

    public string Screen() => ui.Invoke(Render);

    /// <summary>Runs one console command and returns the screen after it.</summary>
    public string Do(string command)
    {
        var words = command.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        var rest = words.Length > 1 ? words[1].Trim() : "";
        var (first, more) = rest.IndexOf(' ') is var i and > 0 ? (rest[..i], rest[(i + 1)..]) : (rest, "");
        try
        {
            return words.FirstOrDefault() switch
            {
                "tap" => Tap(rest),
                "type" => Type(first, more),
                "pick" => Pick(first, int.Parse(more)),
                "toggle" => Toggle(rest),
                "back" => Back(),
                "answer" => Answer(rest),
                "photo" => Photo(rest),
                "location" => Locate(double.Parse(first, CultureInfo.InvariantCulture), double.Parse(more, CultureInfo.InvariantCulture)),
                "internet" when rest is "on" or "off" => SetInternet(rest == "on"),
                "screen" => Screen(),
                "restart" => Restart().Screen(),
                "open" => Open(rest),
                _ => Commands,
            };
        }
        catch (Exception e) when (e is ArgumentException or FormatException)
        {
            return e.Message;
        }
    }

    public string Tap(string element) => Act(Find(element).Touch ?? throw new ArgumentException($"{element}: nothing to tap"));

    public string Type(string element, string text)
    {
        var target = Find(element).Target;
        return Act(target switch
        {
            InputView input => () => input.Text = text,
            DatePicker date => () => date.Date = DateTime.Parse(text, CultureInfo.InvariantCulture),
            _ => throw new ArgumentException($"{element}: not an entry"),
        });
    }

    public string Pick(string element, int index) =>
        Find(element).Target is Picker picker && index >= 0 && index < picker.Items.Count
            ? Act(() => picker.SelectedIndex = index)
            : throw new ArgumentException($"{element}: no picker with an item {index}");

    public string Toggle(string element) =>
        Find(element).Target is Switch or CheckBox or SwitchCell ? Tap(element) : throw new ArgumentException($"{element}: not a switch");

    /// <summary>The phone's back button, as the platform passes it to the window.</summary>
    public string Back() => Act(() =>
    {
        var top = Top(out _);
        if (top is Shell { FlyoutIsPresented: true } shell) shell.FlyoutIsPresented = false;
        else if (top.Parent is FlyoutPage { IsPresented: true } flyout) flyout.IsPresented = false;
        else if (top is PopupPage popup) { if (!popup.SendBackButtonPressed()) MopupService.Instance.PopAsync(); }
        else if (!((IWindow)window).BackButtonClicked()) Show("[back] nothing to go back to: the app goes to the background");
    });

    /// <summary>Presses the button named TEXT of the alert or action sheet on top (or types TEXT into a prompt);
    /// with none, closes the dialogs' alert.</summary>
    public string Answer(string text)
    {
        var request = ui.Invoke(() => alerts.Pending.LastOrDefault());
        if (request == null)
            return dialogs.PendingAlert != null ? Act(dialogs.Dismiss) : throw new ArgumentException("no alert to answer");
        bool Is(string button) => string.Equals(button?.Trim(), text.Trim(), StringComparison.OrdinalIgnoreCase);
        Action press = request switch
        {
            AlertArguments a when Is(a.Accept) || Is(a.Cancel) => () => a.SetResult(Is(a.Accept)),
            ActionSheetArguments s when s.Buttons.Append(s.Destruction).Append(s.Cancel).FirstOrDefault(Is) is { } b => () => s.SetResult(b),
            PromptArguments p => () => p.SetResult(Is(p.Cancel) ? null : text),
            _ => throw new ArgumentException($"no button \"{text}\" on the alert"),
        };
        return Act(() => { alerts.Pending.Remove(request); press(); });
    }

    public string Photo(string path) =>
        File.Exists(path) ? Act(() => device.Photo = Path.GetFullPath(path)) : throw new ArgumentException($"no file {path}");

    public string Locate(double latitude, double longitude) => Act(() => device.Location = new Location(latitude, longitude));

    public string SetInternet(bool on) => Act(() => device.Internet = on);

    /// <summary>Waits until the screen shows the text; throws with the screen if it doesn't in time.</summary>
    public string WaitFor(string text, double seconds = 10)
    {
        var end = DateTime.UtcNow.AddSeconds(seconds);
        for (var screen = Screen(); ; Thread.Sleep(50), screen = Screen())
            if (screen.Contains(text, StringComparison.OrdinalIgnoreCase)) return screen;
            else if (DateTime.UtcNow > end) throw new TimeoutException($"\"{text}\" not on the screen:\n{screen}");
    }

    /// <summary>Waits until a value the app loads in the background is on the page on top (read on the UI
    /// thread); throws if it isn't in time.</summary>
    public T WaitFor<T>(Func<Page, T> read, double seconds = 10) where T : class
    {
        var end = DateTime.UtcNow.AddSeconds(seconds);
        for (T value; ; Thread.Sleep(50))
            if ((value = ui.Invoke(() => read(Top(out _)))) != null) return value;
            else if (DateTime.UtcNow > end) throw new TimeoutException($"{typeof(T).Name} not loaded on {Page.GetType().Name}");
    }

    public void Dispose()
    {
        if (ui != null)
        {
            ui.Invoke(() => Application.Current = null);
            ui.Stop();
        }
        PrintedDialogs.Output = Console.WriteLine;
        Server?.DisposeAsync().AsTask().Wait();
        Environment.SetEnvironmentVariable("VELVERO_API", api);
        try { Directory.Delete(folder, true); } catch (IOException) { }
    }

    // The window's platform part holds the app's services, which pages made from a type (a shell's contents) are made with.
    sealed class WindowHandler : ElementHandler<Window, object>
    {
        public WindowHandler(IServiceProvider services) : base(ElementMapper) => SetMauiContext(new MauiContext(services));

        protected override object CreatePlatformElement() => new();
    }

    // Named font sizes (FontSize="Medium"), as Android gives them.
    sealed class FontSizes : IFontNamedSizeService
    {
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
        {
            NamedSize.Micro => 10, NamedSize.Medium => 17, NamedSize.Large => 22, NamedSize.Body or NamedSize.Subtitle => 16,
            NamedSize.Caption => 12, NamedSize.Title => 24, NamedSize.Header => 96, _ => 14,
        };
    }
}
