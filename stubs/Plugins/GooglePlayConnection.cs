// Stand-in for the native plugin's Google Play Games sign-in (GooglePlayConnection, its result and states): connecting succeeds a moment later.
using System;
using SA.Common.Pattern;
using UnityEngine;

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTING, STATE_CONNECTED }

public class GooglePlayConnectionResult
{
    public const int SUCCESS = 0;

    public readonly int code;

    public GooglePlayConnectionResult(int code) { this.code = code; }

    public bool IsSuccess { get { return code == SUCCESS; } }
}

public class GooglePlayConnection : Singleton<GooglePlayConnection>
{
    public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

    public static GPConnectionState State { get; private set; }

    /// <summary>
    /// Sign-in here never fails and shows no account picker, whereas a real Play Games connection
    /// can report an unsuccessful result.
    /// </summary>
    public void Connect()
    {
        if (State != GPConnectionState.STATE_DISCONNECTED) return;
        State = GPConnectionState.STATE_CONNECTING;
        PluginsHost.Later(0.5f, () =>
        {
            State = GPConnectionState.STATE_CONNECTED;
            HostLog.Write("[play-games] signed in");
            Singleton<GooglePlayManager>.Instance.Load();
            if (ActionConnectionResultReceived != null)
                ActionConnectionResultReceived(new GooglePlayConnectionResult(GooglePlayConnectionResult.SUCCESS));
        });
    }

    internal static void ResetState()
    {
        ActionConnectionResultReceived = null;
        State = GPConnectionState.STATE_DISCONNECTED;
    }
}
