/*
 * Page whose constructor only builds its XAML-declared layout.
 */
namespace VELVERO.Pages;

public partial class InvestorRelations : ContentPage
{
    public InvestorRelations()
    {
        InitializeComponent();
    }
}
