/// <summary>
/// Told which element is shown at a list position once it becomes visible.
/// </summary>
public interface IListViewListener
{
    void OnItemInPositionVisible(int position, ListViewElement viewElement);
}
