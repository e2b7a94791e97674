/*
 * All six bindable properties share one change callback that rebuilds the row from scratch.
 * Setting them one after another, as XAML does, rebuilds the row once per change, each time from
 * the values set so far. ItemsSource is only enumerated, never watched: adding to a collection
 * that raises change events does not redraw the row until one of the properties is set to a new
 * value.
 */
using System.Collections;

namespace VELVERO.Features.WalkThrough;

/// <summary>
/// The dots under the walkthrough carousel: one per item of ItemsSource, the one at Position
/// showing SelectedIndicator and the others UnselectedIndicator. Any change redraws the row.
/// </summary>
public class CarouselIndicators : HorizontalStackLayout
{
    public static readonly BindableProperty IndicatorHeightProperty = Create(nameof(IndicatorHeight), typeof(double), 0d);
    public static readonly BindableProperty IndicatorWidthProperty = Create(nameof(IndicatorWidth), typeof(double), 0d);
    public static readonly BindableProperty SelectedIndicatorProperty = Create(nameof(SelectedIndicator), typeof(ImageSource), null);
    public static readonly BindableProperty UnselectedIndicatorProperty = Create(nameof(UnselectedIndicator), typeof(ImageSource), null);
    public static readonly BindableProperty PositionProperty = Create(nameof(Position), typeof(int), 0);
    public static readonly BindableProperty ItemsSourceProperty = Create(nameof(ItemsSource), typeof(IEnumerable), null);

    public CarouselIndicators()
    {
        HorizontalOptions = LayoutOptions.Center;
        Spacing = 5;
    }

    public double IndicatorHeight { get => (double)GetValue(IndicatorHeightProperty); set => SetValue(IndicatorHeightProperty, value); }
    public double IndicatorWidth { get => (double)GetValue(IndicatorWidthProperty); set => SetValue(IndicatorWidthProperty, value); }
    public ImageSource SelectedIndicator { get => (ImageSource)GetValue(SelectedIndicatorProperty); set => SetValue(SelectedIndicatorProperty, value); }
    public ImageSource UnselectedIndicator { get => (ImageSource)GetValue(UnselectedIndicatorProperty); set => SetValue(UnselectedIndicatorProperty, value); }
    public int Position { get => (int)GetValue(PositionProperty); set => SetValue(PositionProperty, value); }
    public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }

    /// <summary>
    /// Registers a property with the shared Redraw callback. The old and new values are discarded
    /// because Redraw reads the current value of every property.
    /// </summary>
    static BindableProperty Create(string name, Type type, object defaultValue) =>
        BindableProperty.Create(name, type, typeof(CarouselIndicators), defaultValue,
            propertyChanged: (bindable, _, _) => ((CarouselIndicators)bindable).Redraw());

    void Redraw()
    {
        // Drops every earlier dot first, so a null ItemsSource leaves the row empty rather than
        // stale.
        Clear();
        if (ItemsSource == null)
        {
            return;
        }
        // The post-increment compares the index before it advances. With three items and Position
        // 1, the row is unselected, selected, unselected. A Position outside 0 to count−1 selects
        // no dot.
        int index = 0;
        foreach (var _ in ItemsSource)
        {
            Add(new Image
            {
                Source = index++ == Position ? SelectedIndicator : UnselectedIndicator,
                HeightRequest = IndicatorHeight,
                WidthRequest = IndicatorWidth
            });
        }
    }
}
