/*
 * Holds one shop entry for display in a list: an id, name, menu and active text, a money price and
 * a points price as strings, and an image source.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace VELVERO.Features.Shop.Prepaid.Mobile
{
    public class DataItem
    {
        public long id { get; set; }
        public string name {get; set;}
        public string menu {get; set;}
        public string active {get; set;}
        public string moneyPrice {get; set;}
        public string pointsPrice {get; set;}
        public ImageSource ImagePath { get; set; }
    
        private string dummyText = @"Lorem ipsum dolor sit amet, consectetur adipiscing elit.";
    }
}
