/*
 * Checks what the first start writes to the data folder and shows, and that later starts read
 * saved values back. Coins set to 42 and saved survive a restart, the guide stays hidden once
 * ended, and deleting one data file brings back the seeded 20 coins and recreates that file.
 */
using System.IO;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void FirstRunSeedsDataAndShowsGuideThenLaterRunsReadItBackAndOfferSignIn()
    {
        foreach (var file in new[] { "Unlocked.json", "LateTemplate.json", "TemplateLibrary.json", "Data/vbtufbse.aj", "TemplatePics/TemplatePic0.png", "TemplatePics/TemplatePic9.png" })
            Assert.True(File.Exists(Path.Combine(Data, file)), file);
        // On the first run only the guide shows, and ending it opens the sign-in panel.
        Assert.True(Find("Canvas/GamePanel/GuidePanel").activeSelf);
        Assert.False(Find("Canvas/GamePanel/SigninPanel").activeSelf);
        Click("Canvas/GamePanel/GuidePanel/EndGuideBtn");
        Assert.True(Find("Canvas/GamePanel/SigninPanel").activeSelf);

        DataManager.Instance.DataUser.GachaCoin = 42;
        DataManager.Instance.SaveObjectToCipherText(DataManager.Instance.DataUser, DataManager.Instance.UserDataPath);
        Start();
        Assert.Equal(42, DataManager.Instance.DataUser.GachaCoin);
        Assert.Equal("42", Get<UnityEngine.UI.Text>("Canvas/GamePanel/FadeBtns/LeftUpBtns/CoinText").text);
        Assert.False(Find("Canvas/GamePanel/GuidePanel").activeSelf);
        Assert.True(Find("Canvas/GamePanel/SigninPanel").activeSelf);

        File.Delete(Path.Combine(Data, "Data/vbtufbse.aj"));
        Start();
        Assert.Equal("20", Get<UnityEngine.UI.Text>("Canvas/GamePanel/FadeBtns/LeftUpBtns/CoinText").text);
        Assert.True(File.Exists(Path.Combine(Data, "Data/vbtufbse.aj")));
    }
}
