/// <summary>
/// A card's face-down state and its index, both of which any caller may set.
/// </summary>
public class MemoryGameCard
{
    public bool isFaceDown { get; set; }

    public int cardIndex { get; set; }
}
