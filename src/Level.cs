/// <summary>
/// A level's id, fixed when it is constructed, and its collected stars, which any caller may set.
/// </summary>
public class Level
{
    public Level(int id)
    {
        Id = id;
    }

    public int Id { get; private set; }

    public int starsCollected { get; set; }
}
