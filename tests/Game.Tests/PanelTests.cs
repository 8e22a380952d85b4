/*
 * UiTest gathers the panel paths and helpers that the UI tests share: reading toggles, sprites and
 * texts, saving the user, moving the sign-in date back a day, and capturing what the game prints
 * to Console. PanelTests uses them on the comment panel's stars, the guide's paging, texts from
 * the language file, saving the look when focus is lost, full-screen mode, the edit buttons and
 * the tap delays of popups. Many checks rely on Host.Wait to let tweens and popup delays finish
 * before the next click.
 */
using System;
using System.IO;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Paths and steps shared by the panel, gacha, sign-in, coin, shop and settings tests.</summary>
public abstract class UiTest : GameTest
{
    protected const string Game = "Canvas/GamePanel/", Btns = Game + "FadeBtns/", Sign = Game + "SigninPanel/",
        Gacha = "Canvas/GachaPanel/", Shop = "Canvas/IAPPopupBox/TabContainer/";

    protected static User User => DataManager.Instance.DataUser;

    protected static int Coins => User.GachaCoin;

    /// <summary>
    /// The path constants end in a slash, so it is trimmed before Find.
    /// </summary>
    protected static bool On(string path) => Find(path.TrimEnd('/')).activeSelf;

    protected static string Spr(string path) => Get<Image>(path).sprite?.name;

    protected static string Txt(string path) => Get<Text>(path).text;

    protected static bool Interactable(string path) => Get<Button>(path).interactable;

    /// <summary>Whether parent has a child of that name (destroyed objects are gone).</summary>
    protected static bool Has(string parent, string child) => Find(parent.TrimEnd('/')).transform.Find(child) != null;

    protected static string Day(int i) => Sign + "Days/Day" + i + "/Status";

    protected static void SaveUser() => DataManager.Instance.SaveObjectToCipherText(User, DataManager.Instance.UserDataPath);

    /// <summary>Ends the first run's guide and closes the sign-in panel it opens.</summary>
    protected void Skip()
    {
        Click(Game + "GuidePanel/EndGuideBtn");
        Click(Sign + "CloseBtn");
    }

    /// <summary>Restarts as on the next day.</summary>
    protected void NextDay()
    {
        // Setting SignDate to yesterday's short date makes the restart treat today as a new
        // sign-in day.
        PlayerPrefs.SetString("SignDate", DateTime.Now.AddDays(-1).ToShortDateString());
        Start();
    }

    /// <summary>What the game prints while action runs.</summary>
    protected static string Out(Action action)
    {
        // Console.Out is swapped for a StringWriter and put back in finally, so a failing action
        // can't leave later output captured.
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}

public class PanelTests : UiTest
{
    private const string Comment = Game + "CommentPanel/", Guide = Game + "GuidePanel/", Edit = Btns + "LeftDownBtns/",
        Items = Game + "Menus/ThirMenu/Scroll View/Viewport/Content/";

    private static string[] Stars()
    {
        var stars = new string[5];
        for (int i = 0; i < 5; i++)
            stars[i] = Spr(Comment + "Stars/Star" + i);
        return stars;
    }

    [Fact]
    public void StarsLightUpToTheChosenOneAndOkWithFourOrMoreOrLeaveCommentOpensTheStore()
    {
        Click(Edit + "EditBtn");
        Click(Edit + "CommentBtn");
        // OK stays disabled until a star is chosen.
        Assert.False(Interactable(Comment + "OKBtn"));
        Click(Comment + "Stars/Star2");
        // Star indexes start at 0, so Star2 lights the first three stars.
        Assert.Equal(new[] { "star_highlight", "star_highlight", "star_highlight", "star_normal", "star_normal" }, Stars());
        Assert.True(Interactable(Comment + "OKBtn"));
        // Three stars aren't enough to send the player to the store, so the panel just closes.
        Assert.DoesNotContain("openGooglePlay", Out(() => Click(Comment + "OKBtn")));
        Assert.False(On(Comment));

        Click(Edit + "CommentBtn");
        // Reopening resets every star and disables OK again.
        Assert.All(Stars(), s => Assert.Equal("star_normal", s));
        Assert.False(Interactable(Comment + "OKBtn"));
        Click(Comment + "Stars/Star3");
        // Star3 gives four stars, which is enough to open the store. LeaveComment opens the store
        // whatever the stars.
        Assert.Contains("openGooglePlay", Out(() => Click(Comment + "OKBtn")));
        Click(Edit + "CommentBtn");
        Assert.Contains("openGooglePlay", Out(() => Click(Comment + "LeaveCommentBtn")));
        Assert.False(On(Comment));
    }

    [Fact]
    public void GuideTurnsOnePageAtATimeWithinFivePagesAndEndingItOpensSignInOnlyOnTheFirstRun()
    {
        var pages = (RectTransform)Find(Guide + "Pages").transform;
        Click(Guide + "LeftArrowBtn");
        Host.Wait(1.5f);
        // Pressing left on the first page leaves the pages at 0.
        Assert.Equal(0, pages.anchoredPosition.x);
        for (int i = 1; i <= 5; i++)
        {
            Click(Guide + "RightArrowBtn");
            // The right arrow is disabled while the pages move. On the fifth press the pages are
            // already on the last one, so nothing moves and the arrow stays enabled.
            Assert.Equal(i == 5, Interactable(Guide + "RightArrowBtn"));
            Host.Wait(1.5f);
            // Each page is 720 wide and there are five, so the offset stops at -2880. Presses 1 to
            // 4 give -720, -1440, -2160 and -2880, and the fifth keeps -2880.
            Assert.Equal(-720 * Math.Min(i, 4), pages.anchoredPosition.x);
        }
        Click(Guide + "LeftArrowBtn");
        Host.Wait(1.5f);
        Assert.Equal(-2160, pages.anchoredPosition.x);
        Click(Guide + "EndGuideBtn");
        Assert.False(On(Guide));
        Assert.True(On(Sign));
        // Ending the guide on the first run opens sign-in and rewinds the pages to 0. When the
        // guide is opened from Help, ending it closes the guide without opening sign-in.
        Assert.Equal(0, pages.anchoredPosition.x);

        Click(Sign + "CloseBtn");
        Click(Edit + "HelpBtn");
        Assert.True(On(Guide));
        Click(Guide + "RightArrowBtn");
        Host.Wait(1.5f);
        Assert.Equal(-720, pages.anchoredPosition.x);
        Click(Guide + "EndGuideBtn");
        Assert.False(On(Guide));
        Assert.False(On(Sign));
    }

    [Fact]
    public void TextsAndImagesComeFromTheLanguageFile()
    {
        Assert.Equal("Logo_EN", Spr(Game + "Logo"));
        Assert.Equal("Collection", Txt(Game + "Menus/FirMenu/Collect/Label"));
        Assert.Equal("Choose a part of the body in the menu below.", Txt(Guide + "Pages/Page1"));
        Click(Guide + "EndGuideBtn");
        Assert.Equal("Daily Sign-in", Txt(Sign + "Title"));
        Click(Btns + "RightUpBtns/GachaBtn");
        Assert.Equal("Gacha", Txt(Gacha + "Title"));
    }

    [Fact]
    public void LastLookIsSavedWhenTheAppLosesFocusAndLoadedOnTheNextStart()
    {
        const string brow = "Character/Body/Faces/Brow";
        void ChooseSecondBrow()
        {
            Click(Game + "Menus/Arrow");
            Click(Game + "Menus/SecMenu/Item1");
            Click(Items + "#1");
            Assert.Equal("010002", Get<SpriteRenderer>(brow).sprite.name);
        }
        ChooseSecondBrow();
        // Gaining focus saves nothing, so the restart brings back the default brow 010001. Losing
        // focus saves the look, so 010002 returns.
        Engine.Focus(true);
        Start();
        Assert.Equal("010001", Get<SpriteRenderer>(brow).sprite.name);
        ChooseSecondBrow();
        Engine.Focus(false);
        Start();
        Assert.Equal("010002", Get<SpriteRenderer>(brow).sprite.name);
    }

    [Fact]
    public void FullScreenHidesMenusAndButtonsUntilExitedAndEditShowsAndHidesTheEditButtons()
    {
        Click(Btns + "RightUpBtns/FullScreenBtn");
        Assert.True(UIController.Instance.IsFullScreenMode);
        Assert.False(On(Game + "Menus") || On(Btns));
        Assert.True(On(Game + "FullScreenBtns"));
        Click(Game + "FullScreenBtns/ExitFullScreenBtn");
        Assert.False(UIController.Instance.IsFullScreenMode);
        Assert.True(On(Game + "Menus") && On(Btns));
        Assert.False(On(Game + "FullScreenBtns"));

        // The first Edit click slides the three edit buttons forward, and the second slides them
        // back.
        foreach (var state in new[] { "forward", "backward" })
        {
            Click(Edit + "EditBtn");
            foreach (var name in new[] { "ClearBtn", "HelpBtn", "CommentBtn" })
                Assert.Equal(state, Get<DOTweenAnimation>(Edit + name).State);
        }
    }

    [Fact]
    public void PopupsTakeTapsOnlyAfterTheirDelayAndATapOutsideClosesTheColourBox()
    {
        const string box = Game + "Menus/ThirContentDup/ColorBox";
        Click(Game + "Menus/Arrow");
        Click(Items + "#0");
        Assert.True(On(box));
        Click(box + "/Scroll View/Viewport/Content/#1/Toggle");
        Assert.True(On(box));
        // A tap outside the colour box closes it and turns off the Canvas CheckUIObject, whereas
        // taps on its swatches keep it open.
        Click(Game + "Logo");
        Assert.False(On(box));
        Assert.False(Get<CheckUIObject>("Canvas").enabled);

        User.GachaCoin = 0;
        Click(Items + "#2");
        // This tap comes before the hint's delay and is ignored. After one second, the same tap
        // destroys the popup.
        Click("Canvas/InsufficientHintPopupBox(Clone)");
        Assert.True(Has("Canvas", "InsufficientHintPopupBox(Clone)"));
        Host.Wait(1);
        Click("Canvas/InsufficientHintPopupBox(Clone)");
        Assert.False(Has("Canvas", "InsufficientHintPopupBox(Clone)"));

        Click(Btns + "RightUpBtns/GiftBoxBtn");
        // The ad popup's Get button becomes interactable only after one second.
        Assert.False(Interactable("Canvas/AdPopupBox(Clone)/GetBtn"));
        Host.Wait(1);
        Assert.True(Interactable("Canvas/AdPopupBox(Clone)/GetBtn"));
    }
}
