using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A row of list elements, itemWidth apart, that its listener fills.
/// </summary>
public class HorisontalListView : MonoBehaviour
{
    public ListViewElement itemPrefab;
    public float itemWidth;

    public IListViewListener listener;
    public int itemsCount;

    private List<ListViewElement> mItems = new List<ListViewElement>();

    /// <summary>
    /// Makes itemsCount rows, dropping those beyond it, and asks the listener to fill each.
    /// </summary>
    public void Reset()
    {
        while (mItems.Count > itemsCount)
        {
            Destroy(mItems[mItems.Count - 1].gameObject);
            mItems.RemoveAt(mItems.Count - 1);
        }

        while (mItems.Count < itemsCount)
        {
            ListViewElement item = Instantiate(itemPrefab);
            item.transform.parent = transform;
            item.transform.localPosition = new Vector3(itemWidth * mItems.Count, 0f, 0f);
            mItems.Add(item);
        }

        for (int i = 0; i < mItems.Count; i++)
        {
            listener.OnItemInPositionVisible(i, mItems[i]);
        }
    }
}
