/*
 * Saves the dressed look into collection slot 2. It then checks the PNG thumbnail on disk, the
 * slot's sprite, the template body and the saved template library, and loads the slot back onto a
 * cleared body. After a restart, only slot 2 keeps the 156-wide thumbnail.
 */
using System;
using System.Buffers.Binary;
using System.IO;
using System.Linq;
using UnityEngine.UI;
using Xunit;

public class CollectionTests : DressUpTest
{
    private const string Slots = M + "CollectionMenu/Scroll View/Viewport/Content/TemplateMask", Panel = M + "CollectionMenu/TemplatePanel/";

    /// <summary>
    /// Gives the width of each of the ten slots' thumbnail textures, which tells the saved slot
    /// apart from the others.
    /// </summary>
    private static int[] ThumbWidths() => Enumerable.Range(0, 10).Select(i => Get<Image>(Slots + i + "/TemplateBody").sprite.texture.width).ToArray();

    [Fact]
    public void SavingWritesAndShowsTheSlotsThumbnailAndLoadingPutsTheLookBack()
    {
        Open("Face", 1);
        Choose(1);
        Click(M + "FirMenu/Collect");
        Assert.Equal("forward", Tween(M + "CollectionMenu"));
        Click(Slots + "2");
        Click(Panel + "SaveBtn");
        Host.Frame();
        Assert.False(On(M + "CollectionMenu/TemplatePanel"));
        var png = File.ReadAllBytes(Path.Combine(Data, "TemplatePics/TemplatePic2.png"));
        // A PNG stores width and height as big-endian ints at bytes 16 and 20, in the IHDR chunk
        // right after the 8-byte signature and the chunk's length and type.
        Assert.Equal((156, 297), (BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20))));
        Assert.Equal(156, ThumbWidths()[2]);
        Assert.Equal("010002", SpriteOf("TemplateController/TemplateBody/Faces/Brow"));
        Assert.Equal("010002", DataManager.Instance.DataTemplateLibrary.TemplateList[2].Brow.Id);

        Click(Btns + "LeftDownBtns/ClearBtn");
        Assert.Equal("010001", SpriteOf("Character/#0/Faces/Brow"));
        Click(Slots + "2");
        Click(Panel + "LoadBtn");
        Assert.Equal("010002", SpriteOf("Character/#0/Faces/Brow"));
        Assert.Equal("010002", Look().Brow.Id);

        Start();
        Assert.Equal(new[] { 2 }, Enumerable.Range(0, 10).Where(i => ThumbWidths()[i] == 156));
        Assert.Equal("010002", DataManager.Instance.DataTemplateLibrary.TemplateList[2].Brow.Id);
    }
}
