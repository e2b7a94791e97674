// Stand-in for CommunityToolkit.Maui: namespaces the app imports without using a member of them.
// Each holds one marker type so the namespace exists.
namespace CommunityToolkit.Maui.Alerts { public static class AlertsMarker { } }
namespace CommunityToolkit.Maui.Behaviors { public static class BehaviorsMarker { } }
namespace CommunityToolkit.Maui.Converters { public static class ConvertersMarker { } }
namespace CommunityToolkit.Maui.Core { public static class CoreMarker { } }
namespace CommunityToolkit.Maui.Core.Extensions { public static class CoreExtensionsMarker { } }
namespace CommunityToolkit.Maui.Extensions { public static class ExtensionsMarker { } }
