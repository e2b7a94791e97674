/*
 * Plain title and image source pair for a carousel entry.
 */
namespace VELVERO.ViewModel
{
    public class CarouselItem
    {
        public string Title { get; set; }
        public string ImageSource { get; set; }
    }
}
