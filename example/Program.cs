/*
 * Drives the game from the outside. Main builds the scene with Scene.Build, then advances time
 * only through Engine.PlayFrames at Scene.FRAME per frame, and reads what the game shows from its
 * singletons and map views. Input reaches the game only as SendMessage calls on the map or its
 * children. Input.mousePosition is set before each of those calls, so it holds a position when the
 * handlers run. Each step relies on the one before: the map exists only after the loading frames,
 * and the clicks index into the islandViewControllers that BuildMap filled from the config.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Starts the game as the engine does: builds the first scene, plays frames until the map is open,
/// then drags the map and clicks a level and an island the way NGUI delivers them, printing what
/// the game shows.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Invariant culture makes every float and double print with a dot, so the output does not
        // depend on the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

        Scene.Build();
        Animation loader = GUIManager.instance.levelLoader.cachedAnimation;
        // Plays at most 60 frames, which is one second at Scene.FRAME, and stops early once
        // LoaderHide is playing; if it never plays, the map lookup below still runs.
        for (int frame = 0; frame < 60 && !loader.IsPlaying("LoaderHide"); frame++)
        {
            Engine.PlayFrames(1, Scene.FRAME);
        }

        MapViewController map = Manager.instance.GetComponent<MapManager>().map;
        Console.WriteLine("The map is open; the loader plays its hide clip: {0}", loader.IsPlaying("LoaderHide"));
        // One more second, longer than the half-second clips, so the clips started so far have
        // ended before the views are printed.
        Engine.PlayFrames(60, Scene.FRAME);
        foreach (IslandViewController island in map.islandViewControllers)
        {
            // Only paywall islands get paywallAnimator and fxRotate in Scene.BuildIsland, so the
            // branch has to follow the island's type.
            Console.WriteLine("Island {0} at {1}: {2}", island.islandKey, Show(island.transform.localPosition),
                island.model.type == Island.IslandType.Paywall
                    ? "paywall, lock open " + island.paywallAnimator.GetBool("IsOpen") + ", glow shown " + island.fxRotate.isShowed
                    : string.Format("\"{0}\", number {1}, stars {2}, alpha {3}", island.islandNameMesh.text,
                        island.islandNumberMesh.text, island.valueCollectedCountMesh.text, island.islandDraw.color.a));
            foreach (LevelView level in island.levelViews)
            {
                Console.WriteLine("    level {0} at {1}", level.numberMesh.text, Show(level.transform.localPosition));
            }
        }
        Console.WriteLine("Map root y: {0}, scrolls between {1} and {2}", Number(map.mapRoot.localPosition.y), map.BottomPos.y, map.TopPos.y);

        // Press at (360, 640), then move 20 pixels down per frame while sending the same delta.
        // After ten steps the pointer is at y 440, 200 below the press.
        Input.mousePosition = new Vector3(360f, 640f, 0f);
        map.gameObject.SendMessage("OnPress", true);
        for (int i = 0; i < 10; i++)
        {
            Input.mousePosition -= new Vector3(0f, 20f, 0f);
            map.gameObject.SendMessage("OnDrag", new Vector2(0f, -20f));
            Engine.PlayFrames(1, Scene.FRAME);
        }
        Console.WriteLine("Dragged 200 pixels down: map root y {0}", Number(map.mapRoot.localPosition.y));
        map.gameObject.SendMessage("OnPress", false);
        // Three seconds (180 frames) after the release, so the map can settle before its position
        // is read.
        Engine.PlayFrames(180, Scene.FRAME);
        Console.WriteLine("Released, after its inertia: map root y {0}, backgrounds y {1}", Number(map.mapRoot.localPosition.y), Number(map.backgroundsRoot.localPosition.y));

        // Needs the first island to have at least two levels, or the index throws.
        LevelView clicked = map.islandViewControllers[0].levelViews[1];
        Click(clicked.gameObject);
        Console.WriteLine("Clicked level {0}: it animates {1}", clicked.model.Id, clicked.cachedAnimation.IsPlaying("LevelSelected"));
        Engine.PlayFrames(180, Scene.FRAME);

        IslandViewController first = map.islandViewControllers[0];
        Click(first.gameObject);
        Engine.PlayFrames(90, Scene.FRAME);
        Console.WriteLine("Clicked island {0}: the map scrolled to it, map root y {1}", first.model.id, Number(map.mapRoot.localPosition.y));
    }

    /// <summary>
    /// Sends press, release and click in that order, as a tap delivers them. SendMessage requires a
    /// receiver, so a target with no handler logs an error.
    /// </summary>
    private static void Click(GameObject target)
    {
        Input.mousePosition = new Vector3(360f, 640f, 0f);
        target.SendMessage("OnPress", true);
        target.SendMessage("OnPress", false);
        target.SendMessage("OnClick");
    }

    private static string Show(Vector3 v)
    {
        return string.Format("({0}, {1})", Number(v.x), Number(v.y));
    }

    /// <summary>
    /// Rounded to hundredths, with no negative zero.
    /// </summary>
    private static string Number(float f)
    {
        // Math.Round widens the float to a double. Adding 0.0 turns negative zero into positive
        // zero, so -0.004 rounds to -0 and prints 0, not -0.
        return (Math.Round(f, 2) + 0.0).ToString();
    }
}
