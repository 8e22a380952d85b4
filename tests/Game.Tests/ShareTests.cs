/*
 * Checks the screenshot flow: the share panel shows a capture as wide as the screen, and the image
 * is saved as a file whose path is passed to the share call. Cancelling opens the comment panel on
 * the first cancel and then on every sixth, and this count survives a restart.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShareTests : DressUpTest
{
    private const string Share = "Canvas/GamePanel/SharePanel/", Comment = "Canvas/GamePanel/CommentPanel";

    /// <summary>Takes a screenshot, cancels the share panel and tells whether the comment panel opened.</summary>
    private bool CancelOpensComment()
    {
        Click(Btns + "RightUpBtns/ScreenshotBtn");
        Click(Share + "CancelBtn");
        bool open = On(Comment);
        Click(Comment + "/CloseBtn");
        return open;
    }

    [Fact]
    public void ScreenshotIsSavedAndSharedAndTheCommentPanelOpensOnTheFirstAndEverySixthCancel()
    {
        Click(Btns + "RightUpBtns/ScreenshotBtn");
        Assert.True(On(Share.TrimEnd('/')));
        var image = Get<Image>(Share + "ShareFrame/AvatarImage");
        Assert.Equal(Screen.width, image.sprite.texture.width);
        // The frame is 600 wide and keeps the screen's aspect ratio, so a 720 by 1280 screen gives
        // a height of about 1066.67.
        Assert.Equal(600f * Screen.height / Screen.width, ((RectTransform)image.transform).sizeDelta.y, 2);
        var file = Path.Combine(Data, Find("Canvas/GamePanel").GetComponent<UIGame>().SharedImagFileName);
        Assert.True(File.Exists(file));

        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        // The printed share call must name the saved file.
        Click(Share + "ShareBtn");
        Console.SetOut(console);
        Assert.Contains("shareImage(", output.ToString());
        Assert.Contains(file, output.ToString());

        Click(Share + "CancelBtn");
        Assert.False(On(Share.TrimEnd('/')));
        Assert.True(On(Comment));
        Click(Comment + "/CloseBtn");
        // After the restart, cancels 2 to 5 leave the comment panel closed, the sixth opens it and
        // the seventh doesn't.
        Start();
        for (int i = 2; i <= 5; i++)
            Assert.False(CancelOpensComment(), "cancel " + i);
        Assert.True(CancelOpensComment());
        Assert.False(CancelOpensComment());
    }
}
