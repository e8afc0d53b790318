/*
 * Checks the island map opened through OpenMap from the current Configuration. The facts cover
 * where islands, level views and the scroll borders land, which island the map opens at, and how
 * drags, releases and clicks move mapRoot. They also cover how EventManager blocking is obeyed,
 * and how opening islands, the key-giving sequence, blur and background cross-fades change the
 * view. The y of mapRoot is the scroll position: 0 at the top, negative further down the map.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MapTests : GameTest
{
    [Fact]
    public void OpeningTheMapShowsEachIslandAndItsLevels()
    {
        MapViewController map = OpenMap();
        IslandViewController first = map.islandViewControllers[0];
        IslandViewController paywall = map.islandViewControllers[2];

        // The second island sits 700 above the first, which is why scrolling to it puts mapRoot at
        // −700.
        Assert.Equal(new Vector3(40f, 700f, 0f), map.islandViewControllers[1].transform.localPosition);
        Assert.Equal("Green Meadow", first.islandNameMesh.text);
        Assert.Equal("1", first.islandNumberMesh.text);
        // No stars are collected yet out of the first island's 9.
        Assert.Equal("0/9", first.valueCollectedCountMesh.text);
        Assert.Equal(1f, first.islandDraw.color.a);
        // The opened first island draws at full alpha, the still-locked second at half.
        Assert.Equal(0.5f, map.islandViewControllers[1].islandDraw.color.a);
        // The third island holds a paywall, set up but closed.
        Assert.True(paywall.paywallAnimator.GetBool("IsInitiated"));
        Assert.False(paywall.paywallAnimator.GetBool("IsOpen"));
        // Three level views are spaced 200 apart around the island's centre.
        Assert.Equal(new[] { -200f, 0f, 200f }, first.levelViews.Select(v => v.transform.localPosition.x));
        Assert.Equal("2", first.levelViews[1].numberMesh.text);
        Assert.Equal(0f, map.mapRoot.localPosition.y);
        // The lower scroll border starts at −300 while only the first island is open.
        Assert.Equal(-300f, map.BottomPos.y);
        // Opening the map starts hiding the level loader.
        Assert.True(GUIManager.instance.levelLoader.cachedAnimation.IsPlaying("LoaderHide"));
    }

    [Fact]
    public void LevelCountsWithNoLayoutOfTheirOwnTakeTheExceptionLayout()
    {
        OpenMap();

        // Two levels have no layout of their own, so they get the five-position exception layout;
        // four levels have their own layout of four positions.
        Assert.Equal(5, LevelPositionComposer.GetPosititonsForCount(2).Count);
        Assert.Equal(4, LevelPositionComposer.GetPosititonsForCount(4).Count);
    }

    [Fact]
    public void TheMapOpensAtTheLastPlayedIslandElseTheLastOpenedOne()
    {
        // Before any stars, no island counts as last played (0), and with only the first island
        // open the last opened one is 1.
        Assert.Equal(0, Manager.instance.GetLastPlayedIslandId());
        Assert.Equal(1, Manager.instance.GetLastOpenedIslandId(false));
        Configuration.ISLANDS[1].isOpen = true;
        Configuration.ISLANDS[2].isOpen = true;
        // With the next two entries opened, the answer becomes 2, and 3 when the flag is true.
        Assert.Equal(2, Manager.instance.GetLastOpenedIslandId(false));
        Assert.Equal(3, Manager.instance.GetLastOpenedIslandId(true));
        Configuration.LEVELS[5].starsCollected = 2;
        // Level 5's stars make island 2 the last played; level 2's three stars count toward the
        // first island.
        Configuration.LEVELS[2].starsCollected = 3;

        MapViewController map = OpenMap();

        Assert.Equal(2, Manager.instance.GetLastPlayedIslandId());
        // The map therefore opens scrolled to island 2's −700 rather than at the top.
        Assert.Equal(-700f, map.mapRoot.localPosition.y);
        Assert.Equal("3/9", map.islandViewControllers[0].valueCollectedCountMesh.text);
    }

    [Fact]
    public void DraggingTheMapFollowsThePointerThenCoasts()
    {
        MapViewController map = OpenMap();

        // The result of −180 is nine tenths of the −200 drag.
        Drag(map.gameObject, -200f, 10);

        // The first drag event only anchors the pointer.
        Assert.Equal(-180f, map.mapRoot.localPosition.y);
        // The backgrounds move half as far as the map: −90 against −180.
        Assert.Equal(-90f, map.backgroundsRoot.localPosition.y);

        map.gameObject.SendMessage("OnPress", false);
        Play(0.5f);

        // After release the map keeps moving past −180, but never beyond the −300 border.
        Assert.InRange(map.mapRoot.localPosition.y, -300f, -181f);
    }

    [Fact]
    public void PastABorderTheMapFollowsAtAQuarterAndSnapsBack()
    {
        MapViewController map = OpenMap();

        Drag(map.gameObject, -400f, 20);

        // Past the −300 border the map lags well behind the pointer, reaching only −335.
        Assert.Equal(-335f, map.mapRoot.localPosition.y);

        map.gameObject.SendMessage("OnPress", false);
        Play(0.3f);

        // On release it snaps back to exactly −300 within 0.3 s.
        Assert.Equal(-300f, map.mapRoot.localPosition.y);
    }

    [Fact]
    public void ADragThatStartsOnALevelDragsTheMap()
    {
        MapViewController map = OpenMap();

        Drag(map.islandViewControllers[0].levelViews[0].gameObject, -100f, 5);

        // A drag that begins on a level view moves the map as much as one begun on the map: −100
        // over 5 moves gives −80.
        Assert.Equal(-80f, map.mapRoot.localPosition.y);
    }

    [Fact]
    public void ClickingALevelAnimatesIt()
    {
        MapViewController map = OpenMap();
        LevelView level = map.islandViewControllers[1].levelViews[2];

        Click(level.gameObject);

        Assert.True(level.cachedAnimation.IsPlaying("LevelSelected"));
        // Only the clicked level animates.
        Assert.False(map.islandViewControllers[1].levelViews[1].cachedAnimation.isPlaying);
    }

    [Fact]
    public void ClickingAnIslandScrollsTheMapToIt()
    {
        MapViewController map = OpenMap();

        Click(map.islandViewControllers[1].gameObject);
        Play(1.1f);

        // A click on the second island scrolls to its −700 within about a second, checked to two
        // decimals.
        Assert.Equal(-700f, map.mapRoot.localPosition.y, 2);
    }

    [Fact]
    public void ADragBetweenPressAndClickCancelsTheIslandClick()
    {
        MapViewController map = OpenMap();
        GameObject island = map.islandViewControllers[1].gameObject;

        Drag(island, -20f, 2);
        island.SendMessage("OnPress", false);
        island.SendMessage("OnClick");
        Play(1.1f);

        // Even a short drag between press and click cancels the scroll, so mapRoot stays at 0.
        Assert.Equal(0f, map.mapRoot.localPosition.y);
    }

    [Fact]
    public void BlockedActivityIgnoresSelectionsAndDragsUntilUnblocked()
    {
        MapViewController map = OpenMap();
        LevelView level = map.islandViewControllers[0].levelViews[0];

        EventManager.instance.BlockActivity();
        Click(level.gameObject);
        Drag(map.gameObject, -100f, 5);

        Assert.False(level.cachedAnimation.isPlaying);
        // While activity is blocked, neither the click nor the drag has any effect.
        Assert.Equal(0f, map.mapRoot.localPosition.y);

        EventManager.instance.UnblockActivity();
        Click(level.gameObject);
        Drag(map.gameObject, -100f, 5);

        Assert.True(level.cachedAnimation.isPlaying);
        // After unblocking, the same input works again, giving the same −80 as an unblocked drag.
        Assert.Equal(-80f, map.mapRoot.localPosition.y);
    }

    [Fact]
    public void ADestroyedMapHearsNoMoreEvents()
    {
        MapViewController map = OpenMap();
        Manager.instance.GetComponent<MapManager>().Destroy();
        // Play(0f) lets the destroy take effect before the event is raised.
        Play(0f);

        EventManager.instance.BlockActivity();

        Assert.False(map);
        // The destroyed map, false through its bool conversion, no longer reacts: BlockActivity
        // leaves dragBlocked false.
        Assert.False(map.dragBlocked);
    }

    [Fact]
    public void OpeningAnIslandMovesTheBlockLineAndRedrawsTheIslands()
    {
        MapViewController map = OpenMap();

        PlayerManager.instance.OpenIsland(2);

        // Opening island 2 opens the model of the second view.
        Assert.True(map.islandViewControllers[1].model.isOpen);
        // The lower border moves down to −1000, and the island redraws at full alpha.
        Assert.Equal(-1000f, map.BottomPos.y);
        Assert.Equal(1f, map.islandViewControllers[1].islandDraw.color.a);
    }

    [Fact]
    public void TheGivenKeyTakesTheIslandKeysPlaceThenFliesIntoThePaywallLock()
    {
        MapViewController map = OpenMap();
        IslandViewController island = map.islandViewControllers[1];
        int calls = 0;

        Manager.instance.GetComponent<MapManager>().ShowKeyGiving(2, () => calls++);

        // The second island plays KeyGive, and the callback comes once it ends, within 0.6 s.
        Assert.True(island.keyGiveAnim.IsPlaying("KeyGive"));
        Play(0.6f);
        Assert.Equal(1, calls);
        Assert.True(map.key.gameObject.activeSelf);
        Assert.False(island.key.gameObject.activeSelf);
        // The map's own key takes over at the island key's position while the island key hides.
        Assert.Equal(island.key.transform.position, map.keyTransform.position);

        Manager.instance.GetComponent<MapManager>().ScrollWithKeyToPaywall(() => calls++);
        Play(2f);

        Assert.Equal(2, calls);
        // Scrolling with the key ends at −1300 with the key over the paywall island, which it then
        // hides; the callback runs once, within 2 s.
        Assert.Equal(-1300f, map.mapRoot.localPosition.y, 2);
        Assert.Equal(map.islandViewControllers[2].transform.position, map.keyTransform.position);
        Assert.False(map.key.gameObject.activeSelf);
    }

    [Fact]
    public void WithNoPaywallLeftTheKeyOnlyHides()
    {
        MapViewController map = OpenMap();
        // Marking the paywall island's key as given leaves no paywall to scroll to.
        Configuration.ISLANDS[2].keyIsGiven = true;
        bool called = false;

        map.key.gameObject.SetActive(true);
        Manager.instance.GetComponent<MapManager>().ScrollWithKeyToPaywall(() => called = true);

        Assert.True(map.keyAnimation.IsPlaying("KeyHide"));
        Play(0.6f);
        Assert.True(called);
        // The key only plays KeyHide and the callback follows; the map does not scroll.
        Assert.Equal(0f, map.mapRoot.localPosition.y);
    }

    [Fact]
    public void BlurSetsItsAlphaAtOnceOrFadesAndSwitchesTheCameraEffect()
    {
        MapViewController map = OpenMap();
        MapManager mapManager = Manager.instance.GetComponent<MapManager>();
        BlurEffect blur = Manager.instance.mapCamera.GetComponent<BlurEffect>();

        mapManager.SetBlurEnabled(false, true);
        // Applied at once, a disabled blur sets the foreground alpha to 0.8 and an enabled one
        // sets it to 0.
        Assert.Equal(0.8f, map.blurForeground.color.a);
        mapManager.SetBlurEnabled(true, true);
        Assert.Equal(0f, map.blurForeground.color.a);

        mapManager.SetBlurEnabled(true, false);
        Play(0.1f);
        // A faded change to true has switched the camera's BlurEffect off by 0.1 s.
        Assert.False(blur.enabled);

        mapManager.SetBlurEnabled(false, false);
        Play(0.3f);
        // A faded change to false keeps the camera effect off at 0.3 s and turns it on by 0.6 s.
        Assert.False(blur.enabled);
        Play(0.3f);
        Assert.True(blur.enabled);
    }

    [Fact]
    public void BackgroundsCrossFadeThroughTheCentreBand()
    {
        MapViewController map = OpenMap();
        MapBackgroundController backgrounds = map.backgroundsRoot.GetComponent<MapBackgroundController>();

        Drag(map.gameObject, -200f, 10);

        // After the −200 drag the first background shows at 0.9 and the second at 0.1, to three
        // decimals.
        Assert.Equal(0.9f, backgrounds.backgrounds[0].color.a, 3);
        Assert.Equal(0.1f, backgrounds.backgrounds[1].color.a, 3);

        MapBackgroundController shifted = Make<MapBackgroundController>(c =>
        {
            c.yPositionCenter = 100f;
            c.deltaAlpha = 50f;
            c.backgrounds = new[] { Child<SpriteRenderer>(c), Child<SpriteRenderer>(c) };
            c.transformsInCheck = new[] { c.backgrounds[0].transform, c.backgrounds[1].transform };
            c.transformsInCheck[0].position = new Vector3(0f, 100f, 0f);
            // The second background sits 30 above the 100 centre line, inside the 50-wide band.
            c.transformsInCheck[1].position = new Vector3(0f, 130f, 0f);
        });
        Play(0f);

        Assert.Equal(0.6f, shifted.backgrounds[0].color.a, 3);
        // The expected split matches 30 / 50 = 0.6 for the first and 1 − 0.6 = 0.4 for the second.
        Assert.Equal(0.4f, shifted.backgrounds[1].color.a, 3);
    }

    [Fact]
    public void ALevelContainerMovesWithItsRoot()
    {
        Transform root = new GameObject("Root").transform;
        LevelContainerMoveController container = Make<LevelContainerMoveController>(c =>
        {
            c.rootTransform = root;
            c.yCenterPos = 100f;
            c.a = 0.5f;
            c.b = 1f;
        });

        root.position = new Vector3(0f, 108f, 0f);
        // Play(0f) runs an update without moving time on.
        Play(0f);

        // The result matches a·(108 − 100) + b = 0.5·8 + 1 = 5.
        Assert.Equal(5f, container.transform.localPosition.y);
    }
}
