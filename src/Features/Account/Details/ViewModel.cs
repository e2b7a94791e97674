/*
 * Builds a fixed list of twelve account detail entries, each a label, a display value and an image
 * file name, for views to bind to. The ViewModel constructor fills Items once by calling
 * GenerateData. Inside it, the loop index chooses which entry a switch writes, so list order
 * follows case order.
 */
using System.Collections.ObjectModel;

namespace VELVERO.Features.Account.Details;

/// <summary>
/// One entry in the list; GenerateData sets only Name, ShortDescription and ImagePath, and leaves
/// the title and long description properties null.
/// </summary>
public class DataItem
{
    private string dummyText = "Lorem ipsum dolor sit amet, consectetur adipiscing elit.";


    public string Name { get; set; }
    public string ShortTitle { get; set; }
    public string LongTitle { get; set; }
    public string ShortDescription { get; set; }
    public string LongDescription { get; set; }
    public string ImagePath { get; set; }

}
public class ViewModel
{
    /// <summary>
    /// An ObservableCollection, so a bound list view updates when entries are added to or removed
    /// from it after construction.
    /// </summary>
    public ObservableCollection<DataItem> Items { get; set; }

    public ViewModel()
    {
        Items = GenerateData();
    }

    /// <summary>
    /// Walks indices 0 through 11 and lets the switch fill one new entry per index, so index 0
    /// ("Mobile Number") comes first and index 11 ("Account Type") comes last.
    /// </summary>
    private ObservableCollection<DataItem> GenerateData(int itemsCount = 4)
    {
        var result = new ObservableCollection<DataItem>();

        // The bound of 12 matches cases 0 to 11. The switch has no default case, so a higher bound
        // would add entries whose properties are all null.
        for (int i = 0; i < 12; i++)
        {
            DataItem dataItem = new DataItem();

            switch (i)
            {
                case 0:
                    dataItem.Name = "Mobile Number";
                    dataItem.ShortDescription = "70000001";
                    dataItem.ImagePath = "amobile.png";
                    break;
                case 1:
                    dataItem.Name = "Fixed Number";
                    dataItem.ShortDescription = "3000001";
                    dataItem.ImagePath = "afixed.png";
                    break;
                case 2:
                    dataItem.Name = "Language";
                    dataItem.ShortDescription = "English, UK";
                    dataItem.ImagePath = "alanguage.png";
                    break;
                case 3:
                    dataItem.Name = "SIM Number";
                    dataItem.ShortDescription = "2353545";
                    dataItem.ImagePath = "asim.png";
                    break;
                case 4:
                    dataItem.Name = "PUK 1";
                    dataItem.ShortDescription = "25446656565";
                    dataItem.ImagePath = "apuk.png";
                    break;
                case 5:
                    dataItem.Name = "PUK 2";
                    dataItem.ShortDescription = "25446656565";
                    dataItem.ImagePath = "apuk1.png";
                    break;
                case 6:
                    dataItem.Name = "PIN 1";
                    dataItem.ShortDescription = "25446656565";
                    dataItem.ImagePath = "apin.png";
                    break;
                case 7:
                    dataItem.Name = "PIN 2";
                    dataItem.ShortDescription = "25446656565";
                    dataItem.ImagePath = "apin1.png";
                    break;
                case 8:
                    dataItem.Name = "SIM Status";
                    dataItem.ShortDescription = "Active";
                    dataItem.ImagePath = "simstatus.png";
                    break;
                case 9:
                    dataItem.Name = "Broadband Number";
                    dataItem.ShortDescription = "25446656565";
                    dataItem.ImagePath = "broadband.png";
                    break;
                case 10:
                    dataItem.Name = "Roaming Status";
                    dataItem.ShortDescription = "Disabled";
                    dataItem.ImagePath = "roaming.png";
                    break;
                case 11:
                    dataItem.Name = "Account Type";
                    dataItem.ShortDescription = "";
                    dataItem.ImagePath = "attype.png";
                    break;
            }

            // Adding after the switch puts each index's entry into the list exactly once, in index
            // order.
            result.Add(dataItem);
        }

        return result;
    }
}
