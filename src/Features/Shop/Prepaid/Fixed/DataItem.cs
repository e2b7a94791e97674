namespace VELVERO.Features.Shop.Prepaid.Fixed;

/// <summary>
/// One sample row of this folder's ViewModel.
/// </summary>
public class DataItem
{
    public DataItem(string name)
    {
        Name = name;
    }

    public string Name { get; set; }
}
