// Stand-in for Prime31's Facebook plug-in for Android, a sign-in service. Nobody can sign in here:
// each request answers with its failure event, carrying a P31Error that gives the reason.
using System;
using Prime31;

namespace Prime31
{
    public class P31Error
    {
        public string message;
    }
}

public static class FacebookManager
{
    public static event Action sessionOpenedEvent;
    public static event Action<P31Error> loginFailedEvent;
    public static event Action reauthorizationSucceededEvent;
    public static event Action<P31Error> reauthorizationFailedEvent;

    internal static void Fail(Action<P31Error> failed, string reason)
    {
        Console.WriteLine("[facebook] " + reason);
        if (failed != null) failed(new P31Error { message = reason });
    }

    internal static void loginFailed(string reason) { Fail(loginFailedEvent, reason); }
    internal static void reauthorizationFailed(string reason) { Fail(reauthorizationFailedEvent, reason); }
}

public static class FacebookAndroid
{
    public static void loginWithReadPermissions(string[] permissions)
    {
        FacebookManager.loginFailed("Facebook sign-in is not available here (asked: " + string.Join(", ", permissions) + ").");
    }

    public static void reauthorizeWithPublishPermissions(string[] permissions)
    {
        FacebookManager.reauthorizationFailed("Facebook sign-in is not available here (asked: " + string.Join(", ", permissions) + ").");
    }
}
