/*
 * Generates sample list content: NtshapeViewModel fills an observable collection with DataItem
 * entries whose titles and descriptions are built from a single name plus fixed filler text. Every
 * item uses the same embedded placeholder image. CleanDataItem has the same properties but no
 * constructor, so callers set its values.
 */
using System.Collections.ObjectModel;
using Microsoft.Maui.Controls;
namespace VELVERO.SampleData
{
    public class CleanDataItem
    {
        public string Name { get; set; }
        public string ShortTitle { get; set; }
        public string LongTitle { get; set; }
        public string ShortDescription { get; set; }
        public string LongDescription { get; set; }
        public ImageSource ImagePath { get; set; }
    }
    public class DataItem
    {
        private string dummyText = "Lorem ipsum dolor sit amet, consectetur adipiscing elit.";

        public DataItem(string name)
        {
            Name = name;
            ShortTitle = Name;
            LongTitle = Name + ": " + dummyText;
            ShortDescription = "This is description of " + ShortTitle;
            LongDescription = "This is description of " + ShortTitle + ". " + dummyText;
            ImagePath = ImageSource.FromResource("MOBILEAPPS.SampleData.placeholder.png");
        }

        public string Name { get; set; }
        public string ShortTitle { get; set; }
        public string LongTitle { get; set; }
        public string ShortDescription { get; set; }
        public string LongDescription { get; set; }
        public ImageSource ImagePath { get; set; }
    }

    public class NtshapeViewModel
    {
        public ObservableCollection<DataItem> Items { get; set; }

        public NtshapeViewModel()
        {
            Items = GenerateData(5);
        }

        private ObservableCollection<DataItem> GenerateData(int itemsCount)
        {
            ObservableCollection<DataItem> data = new ObservableCollection<DataItem>();
            // Counting runs from 1 through itemsCount inclusive, so a count of zero or less gives
            // an empty collection.
            for (int index = 1; index <= itemsCount; index++)
            {

                // A literal "0" follows the index, so index 3 gives "Buy 30 Airtime".
                data.Add(new DataItem("Buy " + index.ToString() + "0 Airtime"));

            }

            return data;
        }
    }
}
