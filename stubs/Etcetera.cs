// Stand-in for Prime31's Etcetera plug-in for Android: native alerts, progress dialogs, the review prompt and
// the e-mail composer. Each is printed; the alert on screen is kept until the host presses one of its buttons.
using System;

public static class EtceteraAndroid
{
    /// <summary>The alert on screen: its title, message and buttons, or null.</summary>
    public static string[] alert;

    public static void showAlert(string title, string message, string positiveButton)
    {
        Show(title, message, positiveButton);
    }

    public static void showAlert(string title, string message, string positiveButton, string negativeButton)
    {
        Show(title, message, positiveButton, negativeButton);
    }

    static void Show(params string[] alertAndButtons)
    {
        alert = alertAndButtons;
        Console.WriteLine("[alert] " + alert[0] + ": " + alert[1] + " [" + string.Join("] [", alert, 2, alert.Length - 2) + "]");
    }

    public static void showProgressDialog(string title, string message) { Console.WriteLine("[progress] " + title + ": " + message); }

    public static void hideProgressDialog() { }

    public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool isAmazonAppStore)
    {
        Console.WriteLine("[review prompt after " + launchesUntilPrompt + " launches] " + title);
    }

    public static void askForReviewNow(string title, string message, bool isAmazonAppStore)
    {
        Console.WriteLine("[review prompt] " + title + ": " + message);
    }

    public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML)
    {
        Console.WriteLine("[e-mail to '" + toAddress + "'] " + subject + "\n" + text);
    }
}

public static class EtceteraAndroidManager
{
    public static event Action<string> alertButtonClickedEvent;

    /// <summary>The player pressed a button of the alert on screen.</summary>
    public static void alertButtonClicked(string button)
    {
        if (EtceteraAndroid.alert == null || Array.IndexOf(EtceteraAndroid.alert, button, 2) < 0)
        {
            Console.WriteLine("[no alert button '" + button + "']");
            return;
        }
        EtceteraAndroid.alert = null;
        if (alertButtonClickedEvent != null) alertButtonClickedEvent(button);
    }
}
