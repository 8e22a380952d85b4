/*
 * Plays the dress-up scene through simulated presses, drags, EasyTouch gestures and button clicks.
 * It then checks the bodies under Character, the decorations under DecorationController and the
 * background against both the scene and the saved look. ThroughTrash is the delete gesture both
 * object tests share: press, drag, enter the trash trigger, release over it, leave it, then run a
 * frame.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering;
using Xunit;

public class BodyTests : DressUpTest
{
    private const string Trash = "Canvas/GamePanel/DeleteTrigger";

    private void ThroughTrash(string path)
    {
        Host.Down(path);
        Engine.Drag(Find(path), new Vector2(40, 20));
        Engine.Enter(Find(Trash));
        Host.Up(path, false);
        Engine.Exit(Find(Trash));
        Host.Frame();
    }

    [Fact]
    public void BodiesAreAddedUpToFiveSelectedDraggedPinchedTwistedDeletedClearedAndMoved()
    {
        Host.Down("Character/#0");
        Assert.NotEqual("forward", Tween(Trash));
        Host.Up("Character/#0", false);
        // Character/#0 exists before any click, so five Add clicks that end at five children show
        // the limit of five holding.
        for (int i = 0; i < 5; i++)
            Click(Btns + "RightDownBtns/AddBtn");
        Assert.Equal(5, Find("Character").transform.childCount);
        Assert.Equal(1.2f, Body(4).localPosition.x, 3);

        var second = Body(1);
        Host.Down("Character/#1");
        Assert.True(On("Character/#1/SelectedBox"));
        Assert.Same(second, BodyController.Instance.Body);
        // The held body is drawn on top; 4 is the highest order among five bodies.
        Assert.Equal(4, second.GetComponent<SortingGroup>().sortingOrder);
        Assert.Equal("forward", Tween(Trash));
        Engine.Drag(second.gameObject, new Vector2(30, -20));
        EasyTouch.RaisePinchIn(new Gesture { deltaPinch = 50 });
        EasyTouch.RaiseTwist(new Gesture { twistAngle = 40 });
        // Release comes before the pinch-out, so only the pinch-in and the twist reach the body:
        // scale 0.933 stays below 1, and the twist of 40 ends as 20 degrees.
        Host.Up("Character/#1", false);
        EasyTouch.RaisePinchOut(new Gesture { deltaPinch = 50 });
        Assert.Equal(0.6f, second.localPosition.x, 3);
        Assert.Equal(-0.2f, second.localPosition.y, 3);
        Assert.Equal(0.933f, second.localScale.x, 3);
        Assert.Equal(20f, second.localEulerAngles.z, 3);
        Assert.False(On("Character/#1/SelectedBox"));

        ThroughTrash("Character/#1");
        Assert.False(second);
        // The four bodies that remain are renumbered to orders 0 to 3 with no gap.
        Assert.Equal(new[] { 0, 1, 2, 3 }, UIController.Instance.BodyList.Select(b => b.GetComponent<SortingGroup>().sortingOrder));

        Open("Face", 1);
        Choose(1);
        var current = BodyController.Instance.Body;
        Assert.Equal("010002", SpriteOf("Character/#3/Faces/Brow"));
        Click(Btns + "LeftDownBtns/ClearBtn");
        Host.Frame();
        Assert.False(current);
        // Clear replaces the current body instead of removing it: four children remain, and the
        // new body wears brow 010001 again.
        Assert.Equal(4, Find("Character").transform.childCount);
        Assert.Equal("010001", BodyController.Instance.Body.Find("Faces/Brow").GetComponent<SpriteRenderer>().sprite.name);

        Click(Btns + "RightDownBtns/UpBtn");
        Click(Btns + "RightDownBtns/UpBtn");
        Click(Btns + "RightDownBtns/DownBtn");
        // Two Up clicks and one Down leave a net single step, and every body ends at y 1.3, not
        // only the current one.
        Assert.All(Enumerable.Range(0, 4), i => Assert.Equal(1.3f, Body(i).localPosition.y, 3));
    }

    [Fact]
    public void DecorationsSpawnDragGoThroughTheTrashAndClear()
    {
        Open("Decoration", 0);
        Choose(0);
        Open("Decoration", 3);
        Choose(0);
        const string Animal = "DecorationController/Animal/#0";
        // Decoration categories 0 and 3 put items under Box and Animal; the animal, placed after
        // the box, draws above it with order 1.
        Assert.Equal(("400001", 1), (SpriteOf(Animal), Get<SpriteRenderer>(Animal).sortingOrder));
        Assert.Equal(0, Get<SpriteRenderer>("DecorationController/Box/#0").sortingOrder);

        var animal = Find(Animal);
        Host.Down(Animal);
        Assert.Equal("forward", Tween(Trash));
        Engine.Drag(animal, new Vector2(40, 20));
        Host.Up(Animal, false);
        // The drag of (40, 20) ends at x 0.4, which fits 100 pixels per world unit.
        Assert.Equal(0.4f, animal.transform.position.x, 3);
        Assert.Equal("backward", Tween(Trash));
        ThroughTrash(Animal);
        Assert.False(animal);

        Open("Decoration", 1);
        Choose(0);
        Click(Btns + "LeftDownBtns/ClearBtn");
        Assert.All(DecorationController.Instance.ParentTrans, t => Assert.Equal(0, t.childCount));
        Open("Decoration", 2);
        Choose(0);
        Assert.Equal(1, Get<SpriteRenderer>("DecorationController/Food/#0").sortingOrder);
    }

    [Fact]
    public void BackgroundGoesToEveryBodyAndToBodiesAddedLaterAlsoAfterARestart()
    {
        Click(Btns + "RightDownBtns/AddBtn");
        Open("Decoration", 5);
        Choose(1);
        Assert.Equal("450002", SpriteOf("Background"));
        Click(Btns + "RightDownBtns/AddBtn");
        Host.Frame();
        // Indexes 0 to 2 cover the starting body, the one added before the background and the one
        // added after it, so old and new bodies both get it.
        Assert.All(Enumerable.Range(0, 3), i => Assert.Equal("450002", Look(i).Background.Id));

        // Each restart follows Engine.Focus(false); the last check needs the background to outlive
        // two restarts with a body added between them.
        Engine.Focus(false);
        Start();
        Click(Btns + "RightDownBtns/AddBtn");
        Host.Frame();
        Engine.Focus(false);
        Start();
        Assert.Equal("450002", SpriteOf("Background"));
    }
}
