// Stand-in for the studio's native share/e-mail plugin: prints what would be shared or sent.
using System;

/// <summary>
/// Each call writes one console line, leaving out a subject or body that is null or empty.
/// </summary>
public class FMNativeUtils
{
    public static FMNativeUtils Instance { get; } = new FMNativeUtils();

    private FMNativeUtils()
    {
    }

    public void OpenShareDialog(string text, string subject)
    {
        string line = "Share: " + text;
        if (!string.IsNullOrEmpty(subject))
        {
            line += " (subject: " + subject + ")";
        }
        Console.WriteLine(line);
    }

    public void SendEmail(string subject, string body, string to)
    {
        string line = "Email to " + to + ": " + subject;
        if (!string.IsNullOrEmpty(body))
        {
            line += " (body: " + body + ")";
        }
        Console.WriteLine(line);
    }
}
