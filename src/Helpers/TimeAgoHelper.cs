namespace VELVERO.Helpers;

/// <summary>
/// Turns a notification's time into the short "… ago" text the notification list shows.
/// </summary>
public static class TimeAgoHelper
{
    public static string TimeAgo(DateTime dateTime)
    {
        var span = DateTime.Now - dateTime;
        if (span.TotalMinutes < 1) return "just now";
        if (span.TotalHours < 1) return Ago((int)span.TotalMinutes, "minute");
        if (span.TotalDays < 1) return Ago((int)span.TotalHours, "hour");
        if (span.TotalDays < 30) return Ago((int)span.TotalDays, "day");
        if (span.TotalDays < 365) return Ago((int)(span.TotalDays / 30), "month");
        return Ago((int)(span.TotalDays / 365), "year");
    }

    static string Ago(int count, string unit) => $"{count} {unit}{(count == 1 ? "" : "s")} ago";
}
