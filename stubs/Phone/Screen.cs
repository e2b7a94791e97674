// Stand-in for the phone's screen: the page on top as text (its type and title, then its elements in order,
// a number before each one a finger can use), the alert waiting for an answer and the lines the dialogs and
// device services showed since the last touch. Also finds an element by its number or its text.
using System.Runtime.CompilerServices;
using CommunityToolkit.Maui.Headless;
using Microsoft.Maui.Controls.Internals;
using Mopups.Services;

namespace PhoneStandIn;

public sealed partial class Phone
{
    record Spot(string Text, Element Target, Action Touch);

    List<Spot> spots = [];
    List<string> lines;
    string indent;
    bool inItem;
    Element skip;
    readonly ConditionalWeakTable<Element, Dictionary<object, View>> itemViews = [];

    Spot Find(string element) => ui.Invoke(() =>
    {
        if (!int.TryParse(element, out var n) || n > spots.Count)
        {
            Render();
            n = 1 + spots.FindIndex(s => s.Text.Contains($"\"{element}\"", StringComparison.OrdinalIgnoreCase));
            if (n == 0) n = 1 + spots.FindIndex(s => s.Text.Contains(element, StringComparison.OrdinalIgnoreCase));
        }
        return n > 0 && n <= spots.Count ? spots[n - 1] : throw new ArgumentException($"no element {element} on the screen");
    });

    Page Top(out List<string> path)
    {
        path = [];
        Page page = MopupService.Instance.PopupStack.LastOrDefault() ?? window.Navigation.ModalStack.LastOrDefault() ?? window.Page;
        for (var next = page; next != null; page = next ?? page)
        {
            path.Add(page.GetType().Name);
            next = page switch
            {
                NavigationPage n => n.CurrentPage,
                FlyoutPage f => f.IsPresented ? f.Flyout : f.Detail,
                Shell s when !s.FlyoutIsPresented => Materialize(s),
                TabbedPage t => t.CurrentPage,
                _ => null,
            };
        }
        return page;
    }

    string Render()
    {
        lines = [];
        spots = [];
        indent = "";
        var page = Top(out var path);
        lines.Add($"== {string.Join(" > ", path)}{(string.IsNullOrEmpty(page.Title) ? "" : $" \"{page.Title}\"")}");
        var shell = page as Shell ?? Ancestor<Shell>(page);
        if (page is Shell { FlyoutIsPresented: true })
        {
            var flyout = (IShellController)shell;
            Walk(flyout.FlyoutHeader);
            foreach (var item in flyout.GenerateFlyoutGrouping().SelectMany(g => g))
                Add($"item \"{(item as BaseShellItem)?.Title ?? (item as MenuItem)?.Text}\"", item, () =>
                {
                    shell.FlyoutIsPresented = false;
                    flyout.OnFlyoutItemSelected(item);
                });
            Walk(flyout.FlyoutFooter);
        }
        else
        {
            if (shell?.FlyoutBehavior == FlyoutBehavior.Flyout) Add("menu", shell, () => shell.FlyoutIsPresented = true);
            if (Ancestor<FlyoutPage>(page) is { IsPresented: false } flyoutPage) Add("menu", flyoutPage, () => flyoutPage.IsPresented = true);
            if (page.Parent is TabbedPage tabs)
                foreach (var tab in tabs.Children.Where(c => c != page)) Add($"tab \"{tab.Title}\"", tab, () => tabs.CurrentPage = tab);
            Walk(NavigationPage.GetTitleView(page) ?? Shell.GetTitleView(page) ?? (shell == null ? null : Shell.GetTitleView(shell)));
            foreach (var item in page.ToolbarItems) Add($"toolbar \"{item.Text}\"", item, ((IMenuItemController)item).Activate);
            Walk(page);
        }
        foreach (var request in alerts.Pending)
            lines.Add(request switch
            {
                AlertArguments a => $"[alert] {a.Title}: {a.Message} {Buttons(a.Accept, a.Cancel)}",
                ActionSheetArguments s => $"[sheet] {s.Title}: {Buttons([.. s.Buttons, s.Destruction, s.Cancel])}",
                PromptArguments p => $"[prompt] {p.Title}: {p.Message} {Buttons(p.Accept, p.Cancel)}",
                _ => "",
            });
        lock (news) lines.AddRange(news.Where(n => !n.StartsWith("[loading]")));
        if (dialogs.Loading is { } loading) lines.Add($"[loading] {loading}");
        if (dialogs.PendingAlert is { } alert && $"[alert] {alert.Title}: {alert.Message} [{alert.OkText ?? "OK"}]" is var line && !lines.Contains(line))
            lines.Add(line);
        return string.Join(Environment.NewLine, lines);
    }

    static T Ancestor<T>(Element element) where T : Element =>
        element == null ? null : element.Parent as T ?? Ancestor<T>(element.Parent);

    static string Buttons(params string[] buttons) => string.Join(" ", buttons.Where(b => b != null).Select(b => $"[{b}]"));

    void Add(string text, Element target, Action touch)
    {
        if (target is VisualElement { IsEnabled: false }) text += " (disabled)";
        spots.Add(new(text, target, touch));
        lines.Add($"{indent}[{spots.Count}] {text}");
    }

    void Walk(Element element)
    {
        if (element == null || element is VisualElement { IsVisible: false }) return;
        switch (element)
        {
            case Label label when !inItem && Text(label) is { Length: > 0 } text: lines.Add(indent + text); break;
            case Entry or Editor: Add($"entry \"{((InputView)element).Placeholder}\" = {((InputView)element).Text}", element, null); break;
            case Button button: Add($"button \"{button.Text?.Trim()}\"", button, ((IButtonController)button).SendClicked); break;
            case ImageButton button: Add($"button \"{Name(button.Source)}\"", button, ((IButtonController)button).SendClicked); break;
            case Picker picker:
                Add($"picker \"{picker.Title}\" = {(picker.SelectedIndex >= 0 ? picker.Items[picker.SelectedIndex] : "")} ({string.Join(", ", picker.Items)})", picker, null);
                break;
            // The web view is shown by its address only: no page content is read, since nothing is
            // fetched.
            case WebView web: lines.Add($"{indent}[web] {(web.Source as UrlWebViewSource)?.Url}"); break;
            case DatePicker date: Add($"date = {date.Date:yyyy-MM-dd}", date, null); break;
            case Switch toggle: Add($"switch = {OnOff(toggle.IsToggled)}", toggle, () => toggle.IsToggled = !toggle.IsToggled); break;
            case CheckBox check: Add($"check = {OnOff(check.IsChecked)}", check, () => check.IsChecked = !check.IsChecked); break;
            case RefreshView refresh: Add("pull to refresh", refresh, () => refresh.IsRefreshing = true); break;
            case RadioButton radio: Add($"radio \"{radio.Content}\" = {OnOff(radio.IsChecked)}", radio, () => radio.IsChecked = true); return;
        }
        if (element != skip && TapOf(element) != null)
            Add($"tap \"{Texts(element).FirstOrDefault() ?? Images(element).FirstOrDefault()}\"", element, Touch(element));
        switch (element)
        {
            case ListView list:
                var rows = list.TemplatedItems;
                for (var i = 0; i < rows.Count; i++)
                {
                    var (row, index) = (rows[i], i);
                    Item(row, () => list.NotifyRowTapped(index, row));
                }
                return;
            case TableView table:
                foreach (var cell in table.Root.SelectMany(section => section)) Item(cell, null);
                return;
            case ItemsView items:
                var index2 = 0;
                foreach (var item in items.ItemsSource ?? Array.Empty<object>())
                {
                    var (content, at) = (ItemView(items, item), index2++);
                    var state = items is CarouselView { Position: var shown } && shown == at ? " (shown)" : "";
                    if (items is CarouselView carousel) Item(content, () => carousel.Position = at, state);
                    else if (items is SelectableItemsView { SelectionMode: SelectionMode.Single } one) Item(content, () => one.SelectedItem = item);
                    else if (items is SelectableItemsView { SelectionMode: SelectionMode.Multiple } many) Item(content, () => many.SelectedItems.Add(item));
                    else Touched(content);
                }
                return;
        }
        var bindable = element is Layout && BindableLayout.GetItemsSource(element) != null;
        foreach (var child in ((IVisualTreeElement)element).GetVisualChildren().OfType<Element>().ToList())
            if (bindable) Touched(child);
            else Walk(child);
    }

    // An item with no selection: touching it touches the first tap or button inside, which gets no line of its own.
    void Touched(Element content)
    {
        // A touch on such an item goes to the first tappable element in its visual tree, where a
        // real finger hits whatever lies under it.
        var hit = Descendants(content).FirstOrDefault(e => Touch(e) != null);
        Item(content, Touch(hit), "", TapOf(hit) != null ? hit : null);
    }

    // One item of a list: a line with its texts, then what a finger can use inside it.
    void Item(Element content, Action touch, string state = "", Element hit = null)
    {
        if (content is VisualElement { IsVisible: false }) return;
        var view = content is ViewCell cell ? cell.View : content;
        var text = content switch
        {
            TextCell t => string.Join(" / ", new[] { t.Text, t.Detail }.Where(x => !string.IsNullOrEmpty(x))),
            SwitchCell s => $"{s.Text} = {OnOff(s.On)}",
            _ => string.Join(" / ", Texts(view)) is { Length: > 0 } texts ? texts : Images(view).FirstOrDefault(),
        };
        if (content is SwitchCell switchCell) touch = () => switchCell.On = !switchCell.On;
        Add($"item \"{text}\"{state}", content, touch);
        var (oldIndent, oldInItem, oldSkip) = (indent, inItem, skip);
        (indent, inItem, skip) = (indent + "  ", true, hit);
        if (view is not Cell) Walk(view);
        (indent, inItem, skip) = (oldIndent, oldInItem, oldSkip);
    }

    // An item's template made with the item as its BindingContext (kept, so what is typed into it stays).
    View ItemView(ItemsView owner, object item)
    {
        // Every item of ItemsSource gets a view, made once and kept per owner, unlike a platform
        // CollectionView, which makes views only for the items on screen and recycles them.
        var views = itemViews.GetOrCreateValue(owner);
        if (!views.TryGetValue(item, out var view))
        {
            var template = owner.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, owner) : owner.ItemTemplate;
            view = template?.CreateContent() as View ?? new Label { Text = item?.ToString() };
            view.BindingContext = item;
            view.Parent = owner;
            views[item] = view;
        }
        return view;
    }

    static TapGestureRecognizer TapOf(Element element) => (element as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();

    // A finger on a view with a TapGestureRecognizer, or on a button.
    static Action Touch(Element element) =>
        TapOf(element) is { } tap ? () => PhoneHooks.Tap(tap, (View)element) : element is IButtonController button ? button.SendClicked : null;

    static IEnumerable<string> Texts(Element element) => Descendants(element).OfType<Label>().Select(Text).Where(t => t.Length > 0);

    // The file or address of each image inside (an Image's or an image library view's Source).
    static IEnumerable<string> Images(Element element) =>
        Descendants(element).Select(e => Name(e.GetType().GetProperty("Source", typeof(ImageSource))?.GetValue(e) as ImageSource)).Where(n => n != null);

    static IEnumerable<Element> Descendants(Element element) =>
        element is VisualElement { IsVisible: false } ? []
            : ((IVisualTreeElement)element).GetVisualChildren().OfType<Element>().SelectMany(Descendants).Prepend(element);

    static string Text(Label label) =>
        (label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text ?? "").ReplaceLineEndings(" ").Trim();

    static string Name(ImageSource source) => (source as FileImageSource)?.File ?? (source as UriImageSource)?.Uri?.ToString();

    static string OnOff(bool on) => on ? "on" : "off";
}
