/*
 * Sets up the editor trial components on named objects in one scene and runs one frame so their
 * start-up and trigger callbacks fire. It then feeds them a drag, button releases and link clicks,
 * and checks the animator flags, camera size and log lines they produce. Components added under
 * the same name share one object. Each step after the first frame reads state that earlier steps
 * left behind, so the order of the checks matters.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI.Extensions;
using Xunit;
using static Game;

/// <summary>
/// The components made for trying things in the editor, each attached to an object and given its
/// input.
/// </summary>
public class DeveloperComponentTests
{
    /// <summary>
    /// Reuses an object with that name if one exists, so several calls build one object with
    /// several components. The position is set on every call, so a later call without one puts the
    /// object back at the origin.
    /// </summary>
    static T Attach<T>(string name, Vector2 at = default) where T : Component
    {
        GameObject go = Find(name) ?? new GameObject(name);
        go.transform.position = at;
        return go.AddComponent<T>();
    }

    static void Release(string button)
    {
        Input.Release(button);
        // The frame lets the components' update see the button as released before the test reads
        // their state.
        Engine.Frame();
    }

    [Fact]
    public void Developer_test_components()
    {
        Start();
        Attach<Camera>("Main Camera").tag = "MainCamera";
        Attach<EventTrigger>("DragArea");
        Attach<DragTest>("DragArea");
        Animator walker = Attach<Animator>("Walker");
        Attach<GoblinControllTest>("Walker");
        Animator gate = Attach<Animator>("BlueGate");
        Attach<OpenBlueGate>("BlueGate");
        Attach<RRET>("Zoomer");
        TestOne facing = Attach<TestOne>("Facing");
        facing.goblin = new GameObject("TestGoblin");
        facing.player = new GameObject("TestPlayer");
        facing.player.transform.position = new Vector3(0, 3, 0);
        Attach<TestTwo>("CanvasLogger");
        Attach<BoxCollider2D>("Thing", new Vector2(50, 50));
        Attach<GOTrigger>("Thing");
        Attach<BoxCollider2D>("TriggerRoom", new Vector2(50, 50.5f)).size = new Vector2(2, 3);
        Attach<RoomTrigger>("TriggerRoom");
        Attach<RoomSize>("TriggerRoom");
        Attach<TextPic>("Link");
        Attach<testHref>("Link");
        Engine.Frame();

        // The goblin sits at the origin and the player straight above it at (0, 3), so turning the
        // goblin toward the player gives 90 degrees about z.
        Assert.Equal(90, facing.goblin.transform.eulerAngles.z);
        Assert.True(Logged("on trigger called from go TriggerRoom"));
        Assert.True(Logged("On Trigger enter called from Room Thing"));
        Assert.True(Logged("(2.00, 3.00)"));

        Engine.Drag(Find("DragArea"), new Vector2(100, 200), new Vector2(160, 180));
        Assert.True(Logged("dragging begin position: (100.00, 200.00)"));
        Assert.True(Logged("dragging end position: (160.00, 180.00)"));

        // The first Fire1 sets walking, opens the gate and zooms the camera to 6. Fire2 switches
        // to attacking and brings the zoom back to 5. A second Fire1 closes the gate again.
        Release("Fire1");
        Assert.True(walker.GetBool("goblinWalking"));
        Assert.True(gate.GetBool("openBlueGate"));
        Assert.Equal(6, Camera.main.orthographicSize);
        Assert.True(Logged("Canvas"));
        Release("Fire2");
        Assert.True(walker.GetBool("goblinAttacking") && !walker.GetBool("goblinWalking"));
        Assert.Equal(5, Camera.main.orthographicSize);
        Release("Fire1");
        Assert.False(gate.GetBool("openBlueGate"));

        Find("Link").GetComponent<TextPic>().onHrefClick.Invoke("home");
        Assert.True(Logged("Click on the home"));
        // Once the link's object is inactive, invoking the same event logs nothing.
        Find("Link").SetActive(false);
        Find("Link").GetComponent<TextPic>().onHrefClick.Invoke("away");
        Assert.False(Logged("Click on the away"));

        Attach<dragTestT>("Pointer").ShowPointerEventData();
        Assert.True(Logged("Null"));
        Attach<IAPButtonTest>("Purchase").LogMsg("bought nothing");
        Assert.True(Logged("bought nothing"));
        UnityEngine.UI.Extensions.Accordion accordion = Attach<UnityEngine.UI.Extensions.Accordion>("Accordion");
        Assert.Equal(0.3f, accordion.transitionDuration);
        accordion.transition = UnityEngine.UI.Extensions.Accordion.Transition.Tween;
        Assert.Equal(UnityEngine.UI.Extensions.Accordion.Transition.Tween, accordion.transition);
        NoErrors();
    }
}
