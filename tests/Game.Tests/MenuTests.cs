/*
 * DressUpTest holds the UI paths and click helpers that the dress-up tests share. MenuTests uses
 * them to check three things: the arrow expands the three menu levels with Face and its first sub
 * menu selected, choosing a first-menu entry sets up the second and third menus, and the arrow
 * collapses them again with every toggle off.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Paths and steps shared by the menu, dress, body, collection and share tests.</summary>
public abstract class DressUpTest : GameTest
{
    /// <summary>
    /// Each path ends in a slash so a child name can be appended. Items and Box address rows by "#"
    /// plus an index.
    /// </summary>
    protected const string M = "Canvas/GamePanel/Menus/", Items = M + "ThirMenu/Scroll View/Viewport/Content/",
        Box = M + "ThirContentDup/ColorBox/Scroll View/Viewport/Content/", Btns = "Canvas/GamePanel/FadeBtns/";

    protected void Open(string fir, int sec)
    {
        Click(M + "FirMenu/" + fir);
        Click(M + "SecMenu/Item" + sec);
    }

    protected void Choose(int item) => Click(Items + "#" + item);

    protected static string IdAt(int item) => Get<IdentityTag>(Items + "#" + item).IdentityInfo.Id;

    /// <summary>
    /// activeSelf ignores parents, so a child can report as on even while its panel is hidden.
    /// </summary>
    protected static bool On(string path) => Find(path).activeSelf;

    protected static bool IsOn(string path) => Get<Toggle>(path).isOn;

    protected static string Tween(string path) => Get<DOTweenAnimation>(path).State;

    /// <summary>
    /// Returns null when the renderer has no sprite, as after a colour-lump swatch is picked.
    /// </summary>
    protected static string SpriteOf(string path) => Get<SpriteRenderer>(path).sprite?.name;

    protected static Transform Body(int i = 0) => Find("Character/#" + i).transform;

    protected static Template Look(int i = 0) => Body(i).GetComponent<BodyDecorator>().BodyTemplate;
}

public class MenuTests : DressUpTest
{
    [Fact]
    public void ArrowExpandsFirstSecondAndThirdMenuAndCollapsesThem()
    {
        Click(M + "Arrow");
        Assert.Equal("arrow_down", Get<Image>(M + "Arrow").sprite.name);
        Assert.Equal("forward", Tween(M + "SecMenu"));
        Assert.Equal("forward", Tween(M + "ThirMenu"));
        Assert.True(IsOn(M + "FirMenu/Face") && IsOn(M + "SecMenu/Item0"));
        Assert.Equal(new[] { "000001", "000002", "000003" }, new[] { IdAt(0), IdAt(1), IdAt(2) });

        Open("Hair", 1);
        // Hair has three sub menus, so Item2 is shown and Item3 is hidden.
        Assert.True(On(M + "SecMenu/Item2"));
        Assert.False(On(M + "SecMenu/Item3"));
        Assert.Equal("hair_back_normal", Get<Image>(M + "SecMenu/Item1/Background").sprite.name);
        Assert.Equal("110001", Get<Image>(Items + "#0/Icon").sprite.name);
        Assert.Equal(2, Find(Items.TrimEnd('/')).transform.childCount);

        Click(M + "Arrow");
        Assert.Equal("arrow_up", Get<Image>(M + "Arrow").sprite.name);
        Assert.Equal("backward", Tween(M + "SecMenu"));
        Assert.Equal("backward", Tween(M + "ThirMenu"));
        Assert.False(IsOn(M + "FirMenu/Hair") || IsOn(M + "SecMenu/Item1"));
    }
}
