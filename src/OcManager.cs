/*
 * Wraps four native functions bound through "__Internal", the name Unity uses for plugins compiled
 * into the iOS player, so these calls only resolve in such builds. Each instance method forwards
 * its arguments unchanged to its native counterpart.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class OcManager : Singleton<OcManager>
{
    /// <summary>
    /// Calling one where no native symbol is linked fails at the call with an
    /// EntryPointNotFoundException.
    /// </summary>
    [DllImport("__Internal")]
    public static extern void _saveImgToAlbum(string encodedImg);
    [DllImport("__Internal")]
    public static extern void _shareAction(string text, string encodedImg);
    [DllImport("__Internal")]
    public static extern void _openOtherApp(string platform, string clientUri, string browserUri);
    [DllImport("__Internal")]
    public static extern void _openUri(string uri);
    public void SaveImgToAlbum(string encodedImg)
    {
        _saveImgToAlbum(encodedImg);
    }
    public void ShareAction(string text, string encodedImg)
    {
        _shareAction(text, encodedImg);
    }
    public void OpenOtherApp(string platform, string clientUri, string browserUri)
    {
        _openOtherApp(platform, clientUri, browserUri);
    }
    public void OpenUri(string uri)
    {
        _openUri(uri);
    }
}
