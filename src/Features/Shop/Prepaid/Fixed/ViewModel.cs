/*
 * Holds a fixed list of placeholder rows for binding, filled once when constructed.
 */
using System.Collections.ObjectModel;

namespace VELVERO.Features.Shop.Prepaid.Fixed
{
    public class ViewModel
    {
        public ObservableCollection<DataItem> Items { get; set; }

        public ViewModel()
        {
            Items = GenerateData(20);
        }

        private ObservableCollection<DataItem> GenerateData(int itemsCount)
        {
            var observableCollection = new ObservableCollection<DataItem>();

            // Counting from 1 through itemsCount gives Data Item 1 to Data Item 20; zero gives an
            // empty list.
            for (int i = 1; i <= itemsCount; i++)
                observableCollection.Add(new DataItem("Data Item " + i));

            return observableCollection;
        }
    }
}
