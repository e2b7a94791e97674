/*
 * Content page whose constructor only builds the layout declared in its XAML through the generated
 * InitializeComponent.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.Storage;
using Mopups.Services;
using CommunityToolkit.Maui.Behaviors;

using CommunityToolkit.Maui.Views;
using CommunityToolkit.Maui.Core;
using SkiaSharp.Extended.UI.Controls;

using System.Security.Cryptography;
using System.Net.NetworkInformation;
using Maui.DataGrid;
using Syncfusion.Maui.ImageEditor;

// All the code in this file is included in all platforms.
namespace VELVERO;

public partial class MainPage : ContentPage
{
  public MainPage()
  {
    // InitializeComponent must run before any named XAML element is used, because it creates those
    // elements and assigns their fields.
    InitializeComponent();
  }
}
