// Stand-in for Syncfusion.Maui.ImageEditor (not served here): the editor view the app draws a
// signature on and saves. Drawing takes a finger, which there is none of here, so the canvas stays
// blank white; Save encodes it as a real PNG (SkiaSharp), hands the stream to ImageSaving, writes the
// file and reports its path through ImageSaved.
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Storage;
using SkiaSharp;

namespace Syncfusion.Maui.ImageEditor;

public enum AnnotationShape { FreeHand, Pen }

public enum ImageFileType { Png }

public class ImageEditorShapeSettings
{
    public Color Color { get; set; }
}

public class ImageSavingEventArgs(Stream imageStream) : EventArgs
{
    public Stream ImageStream { get; } = imageStream;
}

public class ImageSavedEventArgs(string location) : EventArgs
{
    public string Location { get; } = location;
}

public class SfImageEditor : View
{
    public event EventHandler<ImageSavingEventArgs> ImageSaving;
    public event EventHandler<ImageSavedEventArgs> ImageSaved;

    /// <summary>Clears what was drawn.</summary>
    public void Reset() { }

    /// <summary>Arms a drawing tool for the finger.</summary>
    public void AddShape(AnnotationShape shape, ImageEditorShapeSettings settings) { }

    /// <summary>
    /// Saves as the editor does: after the call returns (on the dispatcher), first ImageSaving with the
    /// PNG, then ImageSaved with the file written, by default in the app's data folder.
    /// </summary>
    public void Save(ImageFileType? fileType = null, string fileName = null, string filePath = null, Size? imageSize = null)
    {
        var size = imageSize ?? new Size(Width, Height);
        Dispatcher.Dispatch(() =>
        {
            using var bitmap = new SKBitmap((int)size.Width, (int)size.Height);
            bitmap.Erase(SKColors.White);
            using var data = bitmap.Encode(SKEncodedImageFormat.Png, 100);
            var png = data.ToArray();
            ImageSaving?.Invoke(this, new ImageSavingEventArgs(new MemoryStream(png, false)));
            var location = Path.Combine(filePath ?? FileSystem.Current.AppDataDirectory, (fileName ?? $"ImageEditor_{DateTime.Now:yyyyMMddHHmmss}") + ".png");
            File.WriteAllBytes(location, png);
            ImageSaved?.Invoke(this, new ImageSavedEventArgs(location));
        });
    }
}
