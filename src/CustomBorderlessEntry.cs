/*
 * Subclasses Entry with no added members, only a distinct type.
 */
namespace VELVERO;

public class CustomBorderlessEntry : Entry
{
    public CustomBorderlessEntry()
    {
    }
}
