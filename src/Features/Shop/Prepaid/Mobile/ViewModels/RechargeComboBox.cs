/*
 * Holds one recharge choice, pairing an amount with an image, both stored as plain strings.
 */
namespace VELVERO.Features.Shop.Prepaid.Mobile.ViewModels;

public class RechargeComboBox
{
    string amount;
    string image;

    public string Amount {
        get =>  amount;
        set  =>  amount = value;
    }

    public string Image {
        get => image;
        set => image=value;
    }
}
