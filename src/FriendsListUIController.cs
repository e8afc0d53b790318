/*
 * Fills a horizontal list with the users the server returns for the current level. UpdateView
 * empties the list, shows the loader and requests users for Model.Id. The callback hides the
 * loader, then shows the no-connection cap on failure, the no-champion cap for an empty result, or
 * the list otherwise. The list view then asks for each visible position through
 * OnItemInPositionVisible, which binds the matching user to its element.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.Serialization;

public class FriendsListUIController : MonoBehaviour, IListViewListener
{
    /// <summary>
    /// FormerlySerializedAs lets scenes and prefabs saved under the old field names keep their
    /// values.
    /// </summary>
    [FormerlySerializedAs("listView")]
    [SerializeField]
    private HorisontalListView m_ListView = null;

    [FormerlySerializedAs("internetCap")]
    [SerializeField]
    private GameObject m_InternetCap = null;

    [FormerlySerializedAs("noChampionCap")]
    [SerializeField]
    private GameObject m_NoChampionCap = null;

    [FormerlySerializedAs("loader")]
    [SerializeField]
    private GameObject m_Loader = null;

    [FormerlySerializedAs("leftOffsetWithItems")]
    [SerializeField]
    private float m_LeftOffsetWithItems = 0f;

    [FormerlySerializedAs("leftOffsetWithoutItems")]
    [SerializeField]
    private float m_LeftOffsetWithoutItems = 0f;

	public Level Model { get; set; }

    private List<UserData> mCurrentFriends = new List<UserData>();

    /// <summary>
    /// Positions outside the current data are ignored, and so are elements that are not
    /// UserDataUIController.
    /// </summary>
    void IListViewListener.OnItemInPositionVisible(int position, ListViewElement viewElement)
    {
        if(position < 0 || position >= mCurrentFriends.Count)
        {
            return;
        }

        UserDataUIController controller = viewElement as UserDataUIController;
        if(controller == null)
        {
            return;
        }

        controller.model = mCurrentFriends[position];
		controller.UpdateView();
    }

	private void Awake()
	{
		// Registers for item callbacks before UpdateView can fill the list.
		m_ListView.listener = this;
	}

    public void UpdateView()
    {
        ClearFriendList();

		m_Loader.SetActive(true);

		m_ListView.gameObject.SetActive(false);

		m_InternetCap.SetActive(false);
		m_NoChampionCap.SetActive(false);
        
		// Model must be set before this call, because its Id selects the level.
		ServerManager.instance.GetUsersForLevel(Model.Id, OnFriendsIsComming);
    }

    public void SetSocialButtonEnabled(bool isEnabled)
    {
    }

    private void ClearFriendList()
    {
		m_ListView.itemsCount = 0;
		m_ListView.Reset();
    }

    private void OnFriendsIsComming(bool isSuccess, IEnumerable<UserData> users)
    {
		m_Loader.SetActive(false);

		// On failure the previous mCurrentFriends stays, but ClearFriendList already set the count
		// to zero, so none of it is drawn.
		if(!isSuccess || users == null)
        {
			m_InternetCap.gameObject.SetActive(true);

            return;
        }

        mCurrentFriends.Clear();
        mCurrentFriends.InsertRange(0, users);

        if(mCurrentFriends.Count == 0)
        {
            m_NoChampionCap.gameObject.SetActive(true);
            return;
        }
		
		m_ListView.gameObject.SetActive(true);
		// Setting the count and calling Reset makes the list ask for its visible items again.
		m_ListView.itemsCount = mCurrentFriends.Count;
		m_ListView.Reset();
    }
}
