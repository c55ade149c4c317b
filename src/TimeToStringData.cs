/// <summary>
/// The last minute and second turned into text, so TimetoString builds their strings only when they
/// change. They start at -1 so that the first call builds them.
/// </summary>
public static class TimeToStringData {
    public static int minute = -1;
    public static int second = -1;
    public static string mstring;
    public static string sstring;
}
