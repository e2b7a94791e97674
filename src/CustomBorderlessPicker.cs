/*
 * Subclasses Picker with no added members, only a distinct type.
 */
namespace VELVERO;

public class CustomBorderlessPicker : Picker
{
	public CustomBorderlessPicker()
	{
    }
}
