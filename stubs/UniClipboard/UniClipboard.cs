// Stand-in for UniClipboard: the clipboard is a text kept in memory.
public static class UniClipboard
{
    private static string s_text = "";

    public static void SetText(string text) { s_text = text ?? ""; }
    public static string GetText() { return s_text; }
}
