// Stand-in for Maui.DataGrid (not served here): a header of the column titles over a list of rows,
// one per item of ItemsSource. A row holds one cell per column: the column's CellTemplate (with the
// row's item as its BindingContext), else a label showing the item's value at the column's PropertyName.
using System.Collections;
using System.Collections.ObjectModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace Maui.DataGrid;

public class DataGridColumn
{
    public string Title { get; set; }
    public string PropertyName { get; set; }
    public LayoutOptions HorizontalContentAlignment { get; set; }
    public DataTemplate CellTemplate { get; set; }
}

public class DataGrid : Grid
{
    public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable),
        typeof(DataGrid), propertyChanged: (b, o, n) => ((DataGrid)b).rows.ItemsSource = (IEnumerable)n);

    readonly Grid header = new();
    readonly CollectionView rows = new();

    public DataGrid()
    {
        RowDefinitions = new RowDefinitionCollection(new RowDefinition(GridLength.Auto), new RowDefinition(GridLength.Star));
        this.Add(header);
        this.Add(rows, 0, 1);
        rows.ItemTemplate = new DataTemplate(() => Fill(new Grid(), c => c.CellTemplate?.CreateContent() as View ?? Cell(c)));
        Columns.CollectionChanged += (s, e) => Fill(header, c => new Label { Text = c.Title, HorizontalOptions = c.HorizontalContentAlignment });
    }

    public IEnumerable ItemsSource
    {
        get => (IEnumerable)GetValue(ItemsSourceProperty);
        set => SetValue(ItemsSourceProperty, value);
    }

    public ObservableCollection<DataGridColumn> Columns { get; } = new();

    public Color HeaderBackground
    {
        get => header.BackgroundColor;
        set => header.BackgroundColor = value;
    }

    public Color ActiveRowColor { get; set; }
    public Color BorderColor { get; set; }

    Grid Fill(Grid row, Func<DataGridColumn, View> cell)
    {
        row.Clear();
        row.ColumnDefinitions.Clear();
        for (var i = 0; i < Columns.Count; i++)
        {
            row.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
            row.Add(cell(Columns[i]), i);
        }
        return row;
    }

    static Label Cell(DataGridColumn column)
    {
        var label = new Label { HorizontalOptions = column.HorizontalContentAlignment };
        label.SetBinding(Label.TextProperty, new Binding(column.PropertyName));
        return label;
    }
}
