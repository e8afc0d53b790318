/*
 * One Roullete cell with its reward type, ids, count, weight and taken flag. Clone returns a new
 * item with all six values copied, and Roullete uses it before changing a weight.
 */
using System;

public class RoulleteItem : ICloneable
{
	public enum ItemType : byte{
		money = 1,
		energy = 2,
		spell = 3
	}

	public ItemType itemType { get; set;}
	public int id { get; set; }
	public int thingId { get; set;}
	public int count { get; set;}
	public float probability { get; set;}
	public bool isTaken { get; set;}

	public RoulleteItem ()
    {

    }

    /// <summary>
    /// The weight is passed in as an int and stored as a float.
    /// </summary>
    public RoulleteItem (ItemType itemType, int id, int thingId, int count, int probability)
	{
		this.itemType = itemType;
		this.id = id;
		this.thingId = thingId;
		this.count = count;
		this.probability = probability;
		this.isTaken = false;
	}

	public object Clone()
	{
		return new RoulleteItem(){probability = probability, itemType = itemType, id = id, count = count, thingId = thingId, isTaken = isTaken};
	}
}
