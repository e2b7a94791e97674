// Not part of the toolkit: the file the Phone stand-in's MediaPicker returns. Essentials' FileResult reads
// only through a platform method, which this overrides to read the file on disk.
using Microsoft.Maui.Storage;

namespace CommunityToolkit.Maui.Headless;

public class PhotoFile(string path) : FileResult(path, path.EndsWith(".png", StringComparison.OrdinalIgnoreCase) ? "image/png" : "image/jpeg")
{
    internal override Task<Stream> PlatformOpenReadAsync() => Task.FromResult<Stream>(File.OpenRead(FullPath));
}
