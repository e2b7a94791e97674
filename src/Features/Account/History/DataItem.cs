/*
 * Holds display texts for one sample item, all built from its name, plus a placeholder image
 * loaded from an embedded resource.
 */
namespace VELVERO.Features.Account.History;

public class DataItem
{
    string dummyText = "Lorem ipsum dolor sit amet, consectetur adipiscing elit.";

    public DataItem(string name)
    {
        Name = name;
        ShortTitle = Name;
        // For name "A", LongTitle becomes "A: " followed by the filler sentence.
        LongTitle = $"{Name}: {dummyText}";
        ShortDescription = $"This is description of {ShortTitle}";
        LongDescription = $"This is description of {ShortTitle}. {dummyText}";

        ImagePath = ImageSource.FromResource("VELVERO.Features.Account.History.SampleData.placeholder.png");
    }

    public string Name { get; set; }
    public string ShortTitle { get; set; }
    public string LongTitle { get; set; }
    public string ShortDescription { get; set; }
    public string LongDescription { get; set; }
    public ImageSource ImagePath { get; set; }
}
