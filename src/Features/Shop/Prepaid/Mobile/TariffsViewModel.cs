/*
 * Supplies a bindable collection of tariff entries; the constructor fills it once with one
 * hard-coded entry whose image is loaded from an embedded resource.
 */
using System.Collections.ObjectModel;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using Microsoft.Maui.Controls;
using VELVERO.Models;
using VELVERO.Service;
using VELVERO.ExtensionModels;
using VELVERO.Features.Shop.Prepaid.Mobile;

namespace VELVERO.Features.Shop.Prepaid.Mobile
{
    public class TariffsViewModel
    {
        public ObservableCollection<DataItem> Items
        {
            get;
            set;
        }

   

        public TariffsViewModel()
        {
            Items = GenerateData(7);

        }
       

        private ObservableCollection<DataItem> GenerateData(int itemsCount)
        {
       
            var items = new ObservableCollection<DataItem>();
            var dataItem = new DataItem();

            dataItem.name = "Prepaid Mobile Tariffs";
            // FromResource finds the image by its manifest resource name, so this string must
            // match the embedded file's namespace path exactly.
            dataItem.ImagePath = ImageSource.FromResource("VELVERO.Features.Shop.Prepaid.Mobile.SampleData.tarrif1.png");    
            items.Add(dataItem);

            


            return items; 
            
        }
    }
}
