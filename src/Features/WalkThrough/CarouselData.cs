namespace VELVERO.Features.WalkThrough;

/// <summary>One walkthrough slide: its heading, the line under it and its animation file.</summary>
public class CarouselData
{
    public string Title { get; set; }
    public string Detail { get; set; }
    public string Animation { get; set; }
}
