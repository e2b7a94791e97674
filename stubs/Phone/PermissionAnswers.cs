// Stand-in for the platform's permission prompts: Essentials' Permissions has no hook without a platform, so a
// runtime patch (Lib.Harmony) answers BasePlatformPermission's CheckStatusAsync and RequestAsync with Granted, as
// a user tapping "Allow" does, and shows what was asked as `[permission] NAME`.
using HarmonyLib;
using Microsoft.Maui.ApplicationModel;

namespace PhoneStandIn;

static class PermissionAnswers
{
    static Action<string> show;

    /// <summary>Patches once per process; later phones only take over the screen lines.</summary>
    public static void Install(Action<string> output)
    {
        if (Interlocked.Exchange(ref show, output) != null) return;
        var harmony = new Harmony("PhoneStandIn.Permissions");
        var allow = new HarmonyMethod(typeof(PermissionAnswers), nameof(Allow));
        foreach (var name in new[] { nameof(Permissions.BasePermission.CheckStatusAsync), nameof(Permissions.BasePermission.RequestAsync) })
            harmony.Patch(AccessTools.Method(typeof(Permissions.BasePlatformPermission), name), prefix: allow);
    }

    static bool Allow(object __instance, ref Task<PermissionStatus> __result)
    {
        show($"[permission] {__instance.GetType().Name}");
        __result = Task.FromResult(PermissionStatus.Granted);
        return false;
    }
}
