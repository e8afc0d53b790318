/*
 * Checks two friend views. FriendsListUIController gets its private fields by name through
 * SetField and a model for level 7. Each fact fills ServerManager's users for that level or marks
 * it offline before UpdateView, then reads the rows' scores and which of the list, loader and caps
 * is active. FriendGamePanelViewController receives a far friend, a champion, a near friend and
 * the player. It counts down the score gap to the next friend above the player until every friend
 * is passed and the record shows.
 */
using System.Collections.Generic;
using System.Linq;
using SocialNetwork;
using UnityEngine;
using Xunit;

public class FriendsTests : GameTest
{
    private const int LEVEL_ID = 7;

    private readonly FriendsListUIController friends;
    private readonly HorisontalListView list;
    private readonly GameObject internetCap;
    private readonly GameObject noChampionCap;
    private readonly GameObject loader;

    public FriendsTests()
    {
        // Rows come from this registered prefab, whose only part read here is the score TextMesh.
        GameObject rowPrefab = Engine.RegisterPrefab("Prefabs/FriendRow", () =>
        {
            GameObject row = new GameObject("Row", typeof(UserDataUIController));
            row.GetComponent<UserDataUIController>().scoreMesh = Scene.Child(row, "Score", typeof(TextMesh)).GetComponent<TextMesh>();
            return row;
        });
        friends = Make<FriendsListUIController>(c =>
        {
            SetField(c, "m_ListView", Child<HorisontalListView>(c));
            SetField(c, "m_InternetCap", Scene.Child(c.gameObject, "InternetCap"));
            SetField(c, "m_NoChampionCap", Scene.Child(c.gameObject, "NoChampionCap"));
            SetField(c, "m_Loader", Scene.Child(c.gameObject, "Loader"));
            c.Model = new Level(LEVEL_ID);
        });
        // Children are fetched by position, so the order in which the lambda created them must
        // stay: list, internet cap, empty cap, loader.
        list = friends.transform.children[0].GetComponent<HorisontalListView>();
        list.itemPrefab = rowPrefab.GetComponent<UserDataUIController>();
        // With 100 per item the second row sits at x 100.
        list.itemWidth = 100f;
        internetCap = friends.transform.children[1].gameObject;
        noChampionCap = friends.transform.children[2].gameObject;
        loader = friends.transform.children[3].gameObject;
    }

    private string[] RowScores()
    {
        return list.transform.children.Select(row => row.GetComponent<UserDataUIController>().scoreMesh.text).ToArray();
    }

    [Fact]
    public void TheFriendsListShowsARowForEachUserOfTheLevel()
    {
        ServerManager.instance.usersForLevels[LEVEL_ID] = new List<UserData> { new UserData { score = 1500 }, new UserData { score = 900 } };

        friends.UpdateView();

        Assert.Equal(new[] { "1500", "900" }, RowScores());
        Assert.Equal(100f, list.transform.children[1].localPosition.x);
        Assert.True(list.gameObject.activeSelf);
        Assert.False(loader.activeSelf);

        ServerManager.instance.usersForLevels[LEVEL_ID].RemoveAt(0);
        // After a user is removed, the rows reflect the new list only once a frame has passed.
        friends.UpdateView();
        Engine.PlayFrames(1, Scene.FRAME);
        Assert.Equal(new[] { "900" }, RowScores());
    }

    [Fact]
    public void WithNoConnectionTheListShowsItsCap()
    {
        // When offline, the internet cap shows, and neither the list nor the loader stays up.
        ServerManager.instance.isOffline = true;

        friends.UpdateView();

        Assert.True(internetCap.activeSelf);
        Assert.False(list.gameObject.activeSelf);
        Assert.False(loader.activeSelf);
    }

    [Fact]
    public void WithNoUsersTheListShowsTheEmptyCap()
    {
        // No users were stored for the level, so the empty cap shows rather than the internet one.
        friends.UpdateView();

        Assert.True(noChampionCap.activeSelf);
        Assert.False(internetCap.activeSelf);
        Assert.False(list.gameObject.activeSelf);
    }
}

public class FriendPanelTests : GameTest
{
    private readonly FriendGamePanelViewController panel;
    /// <summary>
    /// Only the two friends carry social data; the champion and the player's own entry have none.
    /// </summary>
    private readonly UserData near = new UserData { score = 100, socialData = new SocialData() };
    private readonly UserData far = new UserData { score = 300, socialData = new SocialData() };

    public FriendPanelTests()
    {
        panel = Make<FriendGamePanelViewController>(p =>
        {
            p.playerScore = Child<TextMesh>(p);
            p.container = Scene.Child(p.gameObject, "Container");
            p.friendsInfoContainer = Scene.Child(p.gameObject, "FriendsInfo");
            p.userRecordContainer = Scene.Child(p.gameObject, "Record");
            p.avatarRendererObject = Scene.Child(p.gameObject, "Avatar");
        });
        // The entries are not in score order, so the panel must find the next friend itself.
        panel.UpdateView(new[] { far, new UserData { isChampion = true, score = 5000 }, near, new UserData { isUser = true } });
    }

    [Fact]
    public void TheGapToTheNextFriendCountsDownAndHisAvatarShows()
    {
        // The player's own entry, last in the list, is passed over on the first frame.
        Engine.PlayFrames(2, Scene.FRAME);
        // With the player at 0, the next friend up is near at 100, so the gap reads "100".
        Assert.Equal("100", panel.playerScore.text);
        Assert.True(panel.friendsInfoContainer.activeSelf);

        panel.OnUpdateScore(80);
        Engine.PlayFrames(1, Scene.FRAME);
        // The gap to show is 100 − 80 = 20, but the text counts down over time: 96 after one
        // frame, 20 by 2 s.
        Assert.Equal("96", panel.playerScore.text);
        // The avatar of the friend being chased is shown.
        Assert.NotNull(panel.avatarRenderer.sprite);
        Play(2f);
        Assert.Equal("20", panel.playerScore.text);
    }

    [Fact]
    public void APassedFriendGivesWayToTheNextThenTheRecordShows()
    {
        Engine.PlayFrames(2, Scene.FRAME);
        panel.OnUpdateScore(250);
        Play(3f);
        // A score of 250 passes near, so the next target is far at 300 and the gap is 50.
        Assert.Equal("50", panel.playerScore.text);
        Assert.True(panel.friendsInfoContainer.activeSelf);

        panel.OnUpdateScore(400);
        Play(3f);
        // At 400 the panel shows the record although the champion's 5000 is still ahead, so the
        // champion entry is not a friend to chase.
        Assert.True(panel.userRecordContainer.activeSelf);
        Assert.False(panel.friendsInfoContainer.activeSelf);
    }

    [Fact]
    public void TheAvatarOfAFriendNoLongerShownIsDropped()
    {
        panel.OnUpdateScore(10000);
        Play(0.5f);

        // A score past everyone drops the avatar within 0.5 s: the renderer reference is cleared
        // and the SpriteRenderer is removed from the avatar object.
        Assert.Null(panel.avatarRenderer);
        Assert.Null(panel.avatarRendererObject.GetComponent<SpriteRenderer>());
        Assert.True(panel.userRecordContainer.activeSelf);
    }
}
