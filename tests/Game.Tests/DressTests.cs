/*
 * Dresses the first body through the menus and checks the sprites on it, the saved Template look,
 * the unlocked items and the coins. Props are picked per category and section, skin and eye
 * colours through swatch toggles, and locked items through a rewarded ad or a coin payment.
 * Several checks are repeated after Start to see the state kept.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DressTests : DressUpTest
{
    [Fact]
    public void PropsOfEveryCategoryDressTheCurrentBodyAndItsTemplateAndTheWornOneComesOff()
    {
        // Template's public fields are read in order as the 23 sections (7 Face, 3 Hair, 7
        // Clothes, 6 Ornament), so k indexes both.
        var fields = typeof(Template).GetFields();
        var chosen = new string[23];
        int k = 0;
        foreach (var (fir, count) in new[] { ("Face", 7), ("Hair", 3), ("Clothes", 7), ("Ornament", 6) })
        {
            for (int sec = 0; sec < count; sec++, k++)
            {
                Open(fir, sec);
                var worn = (fields[k].GetValue(Look()) as UnitModel)?.Id;
                int items = Find(Items.TrimEnd('/')).transform.childCount;
                // Among the unlocked items, ordering by whether an item is the worn one puts
                // unworn items first (false before true), so the choice changes the look whenever
                // it can.
                int item = Enumerable.Range(0, items).Where(i => !On(Items + "#" + i + "/LockedMask")).OrderBy(i => IdAt(i) == worn).First();
                Choose(item);
                chosen[k] = IdAt(item);
                // The body's children 0 to 3 are the Face, Hair, Clothes and Ornament groups, each
                // holding one child per section.
                var slot = Body().GetChild(fir == "Face" ? 0 : fir == "Hair" ? 1 : fir == "Clothes" ? 2 : 3).GetChild(sec);
                Assert.Contains(slot.GetComponentsInChildren<SpriteRenderer>(), r => r.sprite != null && r.sprite.name.StartsWith(chosen[k]));
            }
        }
        // The dress (23) took the upper, lower and pants off.
        for (k = 0; k < 23; k++)
            Assert.Equal(k >= 10 && k <= 12 ? null : chosen[k], (fields[k].GetValue(Look()) as UnitModel)?.Id);
        // Indexes 10 to 12 are the first three Clothes sections, after 7 Face and 3 Hair, so the
        // Upper slot shows no sprite.
        Assert.Null(SpriteOf("Character/#0/Clothes/Upper"));

        // chosen[22] belongs to the last Ornament section, which is still open; choosing the worn
        // item again takes it off, leaving no Tail and no key "35" in the Recorder.
        int tail = Enumerable.Range(0, 3).First(i => IdAt(i) == chosen[22]);
        Choose(tail);
        Assert.Null(Look().Tail);
        Assert.Null(SpriteOf("Character/#0/Ornament/Tail"));
        Assert.False(Body().GetComponent<Recorder>().SelectedProps.ContainsKey("35"));
    }

    [Fact]
    public void SwatchesDyeTheSkinAndColourEachEyeOnItsOwn()
    {
        Open("Face", 0);
        Choose(0);
        // Swatch #2 gives Skin03, since the index counts from 0 and the lump number from 01; the
        // eye swatches #3 and #1 below give Eye04 and Eye02 the same way.
        Click(Box + "#2/Toggle");
        var skin = Resources.Load<ColorLump>("ColorLumps/Skin03");
        Assert.Equal((Color)skin.Basic, Get<SpriteRenderer>("Character/#0/Faces/Skin/Base").color);
        // The skin colour reaches the clothes' pose base as well as the face.
        Assert.Equal((Color)skin.Basic, Get<SpriteRenderer>("Character/#0/Clothes/Outer/Pose/Base").color);
        Assert.Equal("ColorLumps/Skin03", Look().Skin.Color);

        Open("Face", 2);
        Choose(0);
        var right = Get<SpriteRenderer>("Character/#0/Faces/Eye/RightEye/Base1").color;
        Click(M + "ThirContentDup/EyeColorBox/LeftEyeColorBox/Scroll View/Viewport/Content/#3/Toggle");
        Click(M + "ThirContentDup/EyeColorBox/RightEyeColorBox/Scroll View/Viewport/Content/#1/Toggle");
        Assert.Equal((Color)Resources.Load<EyeColorLump>("ColorLumps/Eye04").Base1, Get<SpriteRenderer>("Character/#0/Faces/Eye/LeftEye/Base1").color);
        Assert.Equal((Color)Resources.Load<EyeColorLump>("ColorLumps/Eye02").Base1, Get<SpriteRenderer>("Character/#0/Faces/Eye/RightEye/Base1").color);
        Assert.NotEqual(right, Get<SpriteRenderer>("Character/#0/Faces/Eye/RightEye/Base1").color);
        Assert.Equal(("ColorLumps/Eye04", "ColorLumps/Eye02"), (Look().Eye.LeftColor, Look().Eye.RightColor));

        // Another skin and eye show what the saved look holds, before and after a restart.
        Choose(1);
        Open("Face", 0);
        Choose(1);
        string[] paths = { "Faces/Skin/Base", "Clothes/Outer/Pose/Base", "Faces/Eye/LeftEye/Base1", "Faces/Eye/RightEye/Base1" };
        var shown = paths.Select(p => Get<SpriteRenderer>("Character/#0/" + p).color).ToArray();
        Engine.Focus(false);
        Start();
        Assert.Equal(shown, paths.Select(p => Get<SpriteRenderer>("Character/#0/" + p).color));
    }

    [Fact]
    public void RewardedAdUnlocksAVideoSwatchForGood()
    {
        WaitForAds();
        Open("Hair", 0);
        Choose(0);
        // With ads ready, clicking the locked swatch's mask unlocks it, and the check after Start
        // shows that the unlock was kept.
        Assert.True(On(Box + "#1/LockedMask"));
        Click(Box + "#1/LockedMask");
        Assert.False(On(Box + "#1/LockedMask"));
        Click(Box + "#1/Toggle");
        Assert.Equal("10000102", SpriteOf("Character/#0/Hair/Bangs"));

        Start();
        Open("Hair", 0);
        Choose(0);
        Assert.False(On(Box + "#1/LockedMask"));
    }

    [Fact]
    public void CoinPropUnlocksOnConfirmAndTooFewCoinsLeadToTheShop()
    {
        Open("Face", 0);
        Click(Items + "#2/LockedMask");
        const string Pay = "Canvas/PaymentConfirmPopupBox(Clone)/BacBox/";
        Assert.Equal("5", Get<Text>(Pay + "UnlockValueText").text);
        Host.Wait(1.1f);
        Click(Pay + "ConfirmBtn");
        // Paying 5 leaves 15 coins; item #2 is id 000003, which goes into Unlocked.json and gives
        // the 000003_base skin sprite.
        Assert.Equal(15, DataManager.Instance.DataUser.GachaCoin);
        Assert.Equal("15", Get<Text>(Btns + "LeftUpBtns/CoinText").text);
        Assert.False(On(Items + "#2/LockedMask"));
        Assert.Contains("000003", File.ReadAllText(Path.Combine(Data, "Unlocked.json")));
        Choose(2);
        Assert.Equal("000003_base", SpriteOf("Character/#0/Faces/Skin/Base"));

        Open("Face", 4);
        Click(Items + "#1/LockedMask");
        Host.Wait(1.1f);
        Click("Canvas/InsufficientHintPopupBox(Clone)/BacBox/ConfirmBtn");
        // Confirming the too-few-coins hint opens the IAP box with ItemCoin as its third tab, and
        // spends nothing.
        Assert.True(On("Canvas/IAPPopupBox"));
        Assert.Equal("ItemCoin", Find("Canvas/IAPPopupBox/TabContainer").transform.GetChild(2).name);
        Assert.Equal(15, DataManager.Instance.DataUser.GachaCoin);
    }
}
