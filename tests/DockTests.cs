using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>
/// The dock's slider, pulling a character out and putting it back. Baby (locked in the
/// free version, first in the dock) and Lucy stand in room 0, Tom in room 1.
/// </summary>
public class DockTests {
    static void OpenDockInRoom(int room) {
        Game.Start();
        Game.Play();
        Game.ChangeRoom("RightArrow", room);
        Player.Click("DockSlider");
        // The 0.6 seconds of play let the dock finish opening before positions are read.
        PlayerLoop.Run(0.6f);
    }

    static Character Character(string name) => Game.Get<Character>(name);

    [Fact]
    public void SliderOpensAndClosesTheDock() {
        OpenDockInRoom(0);
        Assert.Contains("[sound] OpenWindow", Game.Printed());
        // The panel sits at y 0.83 when open and at 0 when closed.
        Assert.Equal(0.83f, Game.Local("DockPanel").y);
        // Only Tom is out of room 0 here, so his button alone is centred at x 0.
        Assert.Equal(0f, Game.Local("ButtonTom").x);
        Assert.Equal(Vector3.one, Game.Find("ViewTom").transform.localScale);
        Assert.False(Game.Find("ViewLucy").activeSelf);

        Player.Click("DockSlider");
        PlayerLoop.Run(0.6f);
        Assert.Contains("[sound] ParentalGateWrongButton", Game.Printed());
        Assert.Equal(0f, Game.Local("DockPanel").y);
        // A closed dock parks each view at y -1.
        Assert.Equal(-1f, Game.Local("ViewTom").y);

        // Dragged far above the open position, the drag ends by itself before any release.
        GameObject slider = Game.Find("DockSlider");
        PointerEventData drag = new PointerEventData { position = new Vector2(960, 100), pointerPress = slider, pointerDrag = slider };
        // The press point is the slider's own position, so the 400 px upward drag is measured from
        // it.
        drag.pointerPressRaycast.worldPosition = slider.transform.position;
        ExecuteEvents.Execute(slider, drag, ExecuteEvents.beginDragHandler);
        drag.position = new Vector2(960, 500);
        ExecuteEvents.Execute(slider, drag, ExecuteEvents.dragHandler);
        // No end-drag is sent, so the single drag step must already have opened the dock.
        Assert.True(slider.GetComponent<CharacterSelectionDockSlider>().dockOpened);
    }

    [Fact]
    public void PulledCharacterAppearsUnderTheFingerAndASidewaysDragReleasesTheButton() {
        OpenDockInRoom(2);
        // Buttons are 0.7 apart around 0: three at -0.7, 0 and 0.7, and two at -0.35 and 0.35.
        Assert.Equal(new[] { -0.7f, 0f, 0.7f }, new[] { Game.Local("ButtonBaby").x, Game.Local("ButtonLucy").x, Game.Local("ButtonTom").x });
        // The drag is 540 px across and only 50 up, so Lucy stays docked, with her view back at 0
        // and her room unchanged.
        Player.Drag("ButtonLucy", new Vector2(960, 100), new Vector2(1500, 150), null);
        PlayerLoop.Run(0.4f);
        Assert.Equal(0f, Game.Local("ViewLucy").y);
        Assert.Equal(0, Character("Lucy").roomNumber);

        Player.Drag("ButtonTom", new Vector2(960, 100), new Vector2(900, 500), null);
        Character tom = Character("Tom");
        Assert.True(tom.gameObject.activeSelf && !tom.isCharacterInDock);
        Assert.Equal(Game.Find("Room2").transform, tom.transform.parent);
        Assert.Contains(tom, Game.Get<Room>("Room2").characters);
        Assert.DoesNotContain(tom, Game.Get<Room>("Room1").characters);
        Assert.True(tom.characterAnimation.currentAnimation == CharacterAnimation.IDLE && tom.characterAnimation.eyesNormal);
        float depth = tom.transform.position.z - Camera.main.transform.position.z;
        // The expected point uses Tom's own depth from the camera, so he lands under the finger
        // and keeps his z.
        Assert.Equal(Camera.main.ScreenToWorldPoint(new Vector3(900, 500, depth)), tom.transform.position);
        Assert.False(Game.Find("ViewTom").activeSelf || Game.Find("DetectorTom").GetComponent<BoxCollider>().enabled);
        PlayerLoop.Run(0.3f);
        Assert.Equal(new[] { -0.35f, 0.35f }, new[] { Game.Local("ButtonBaby").x, Game.Local("ButtonLucy").x });
    }

    [Fact]
    public void DroppedCharacterGoesBackIntoTheDockAtThatPlace() {
        OpenDockInRoom(2);
        Player.Drag("ButtonTom", new Vector2(960, 100), new Vector2(900, 500), null);
        // Dropped on Lucy's detector, Tom takes Lucy's place, and Lucy moves one step right to
        // 0.7.
        Player.Drag("Tom", new Vector2(900, 500), new Vector2(600, 100), "DetectorLucy");
        Character tom = Character("Tom");
        Assert.True(tom.isCharacterInDock && !tom.gameObject.activeSelf);
        Assert.DoesNotContain(tom, Game.Get<Room>("Room2").characters);
        Assert.True(Game.Find("ViewTom").activeSelf);
        PlayerLoop.Run(0.3f);
        Assert.Equal(new[] { 0f, 0.7f }, new[] { Game.Local("ButtonTom").x, Game.Local("ButtonLucy").x });

        // In room 0 the dock is empty once Tom is out: the dock's own detector takes him back.
        Game.ChangeRoom("LeftArrow", 2);
        Player.Click("DockSlider");
        Player.Click("DockSlider");
        Player.Drag("ButtonTom", new Vector2(960, 100), new Vector2(900, 500), null);
        Player.Drag("Tom", new Vector2(900, 500), new Vector2(600, 100), "CharacterDock");
        Assert.True(tom.isCharacterInDock);
    }

    [Fact]
    public void ACharacterIsInTheActualRoomOnlyOutOfTheDockThere() {
        Game.Start();
        Game.Play();
        CharacterSelectionButton lucy = Game.Get<CharacterSelectionButton>("ButtonLucy");
        Assert.True(lucy.CheckIfCharacterIsInActualRoom());
        Game.ChangeRoom("RightArrow", 1);
        Assert.False(lucy.CheckIfCharacterIsInActualRoom());
        Game.ChangeRoom("LeftArrow", 1);
        // Once Lucy is back on her button she counts as docked, so she is not in room 0 even while
        // it shows.
        lucy.AddCharacterToButton();
        Assert.False(lucy.CheckIfCharacterIsInActualRoom());
    }
}
