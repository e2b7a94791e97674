/*
 * Declares a view model with no state or behaviour.
 */
using VELVERO.ExtensionModels;
using VELVERO.Helpers;
using Microsoft.Maui.Media;
using Microsoft.Maui.Networking;

namespace VELVERO.Features.Apps.SpeedTest;

public class OklarViewModel
{

    public OklarViewModel()
    {

    }
}
