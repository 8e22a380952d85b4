/*
 * Checks the settings panel: the music and effect toggles, and where the social and privacy
 * buttons send their calls on each platform. Managed prints are caught with Out, but the iPhone
 * plug-in's calls print from native code. NativeOut therefore redirects the process's standard
 * output descriptor to a temporary file while the action runs. The Android test reads Java call
 * strings from managed output, while the iPhone test restarts on that platform and reads the
 * native output.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using UnityEngine;
using Xunit;

public class SettingsTests : UiTest
{
    private const string Set = Game + "SettingPanel/";

    [DllImport("libc")]
    private static extern int dup(int fd);

    [DllImport("libc")]
    private static extern int dup2(int fd, int fd2);

    [DllImport("libc")]
    private static extern int close(int fd);

    /// <summary>What native code (the iOS plug-in stand-in) prints to standard output while action runs.</summary>
    private static string NativeOut(Action action)
    {
        var file = Path.GetTempFileName();
        using (var stream = new FileStream(file, FileMode.Open))
        {
            // dup keeps a copy of descriptor 1 so it can be put back, and dup2 then points
            // descriptor 1 at the temporary file.
            int saved = dup(1);
            dup2((int)stream.SafeFileHandle.DangerousGetHandle(), 1);
            try
            {
                action();
            }
            finally
            {
                // Restoring in finally keeps later output going to the real standard output even
                // if the action throws. The saved copy is then closed.
                dup2(saved, 1);
                close(saved);
            }
        }
        // The file is read only after the stream is disposed and descriptor 1 is restored.
        var text = File.ReadAllText(file);
        File.Delete(file);
        return text;
    }

    [Fact]
    public void TogglesSwitchMusicAndEffectsAndOnAndroidTheSocialButtonsOpenTheAppsThroughJava()
    {
        var audio = AudioManager.Instance;
        Click(Btns + "LeftUpBtns/SetBtn");
        Click(Set + "BgmToggle");
        Assert.False(audio.BgmSource.isPlaying);
        Click(Set + "EffectToggle");
        Assert.False(audio.EffectEnabled);
        // With effects off, closing the panel plays no sound. Once effects are back on, closing
        // plays effect_choose.
        Assert.DoesNotContain("Effect plays", Out(() => Click(Set + "CloseBtn")));
        Click(Btns + "LeftUpBtns/SetBtn");
        Click(Set + "BgmToggle");
        Click(Set + "EffectToggle");
        Assert.True(audio.BgmSource.isPlaying);
        Assert.Contains("Effect plays effect_choose", Out(() => Click(Set + "CloseBtn")));

        Click(Btns + "LeftUpBtns/SetBtn");
        var output = Out(() => { Click(Set + "FbBtn"); Click(Set + "TwitterBtn"); });
        // Each call passes the current activity, the app link and a web fallback.
        Assert.Contains("Utils.openThirdApp(com.unity3d.player.UnityPlayer.currentActivity, fb://group/100000000000001, https://www.facebook.com/groups/100000000000001)", output);
        Assert.Contains("Utils.openThirdApp(com.unity3d.player.UnityPlayer.currentActivity, twitter://user?screen_name=SampleAvatarApp, https://twitter.com/SampleAvatarApp)", output);
    }

    [Fact]
    public void OnIPhoneTheSocialAndPrivacyButtonsGoToTheNativePlugIn()
    {
        Start(RuntimePlatform.IPhonePlayer);
        Click(Btns + "LeftUpBtns/SetBtn");
        string managed = null;
        // Out runs inside NativeOut, so both streams are caught in one pass.
        var native = NativeOut(() => managed = Out(() =>
        {
            Click(Set + "FbBtn");
            Click(Set + "TwitterBtn");
            Click(Set + "PrivacyBtn");
        }));
        // On iPhone, none of the calls take the Android path.
        Assert.DoesNotContain("[Android]", managed);
        Assert.Contains("_openOtherApp fb:// fb://profile/100000000000001 https://www.facebook.com/groups/100000000000001", native);
        Assert.Contains("_openOtherApp twitter:// twitter://user?screen_name=SampleAvatarApp https://twitter.com/SampleAvatarApp", native);
        Assert.Contains("_openUri http://www.studio.example/PrivacypolicyEN.htm", native);
    }
}
