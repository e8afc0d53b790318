/*
 * Island model holding map data and an ordered list of level ids. XmlSerializer writes only id,
 * isOpen and keyIsGiven, because every other settable property is marked XmlIgnore. Saved data
 * therefore holds just the id and those two flags.
 */
using System.Xml.Serialization;
using UnityEngine;
using System;

public class Island : IComparable<Island> {

    public enum IslandType: byte {
        Default = 0,
        Paywall = 1
    }

    private int[] _levelsId;

    /// <summary>
    /// Parameterless constructor needed by XmlSerializer.
    /// </summary>
    public Island() { }

    public Island(int id, int number, string name, IslandType type, int valueCount, int[] levelsId, Vector2 position, int neededFriendCount, float blockedPosition)
    {
        this.id = id;
        this.number = number;
        this.name = name;
        this.type = type;
        this.valueCount = valueCount;
        this.levelsId = levelsId;
        this.position = position;
        this.neededFriendCount = neededFriendCount;
        this.blockedPosition = blockedPosition;
    }

	public int id {
        get;
        set;
    }

    [XmlIgnore]
    public int number {
        get;
        set;
    }

	public bool isOpen{
        get;
        set;
    }

	public bool keyIsGiven{
		get;
		set;
	}
    /// <summary>
    /// Was key given while player plays this island
    /// </summary>
    [XmlIgnore]
	public bool keyIsJustGiven{
		get;
		set;
	}

	[XmlIgnore]
    public string name { get; set; }

    [XmlIgnore]
    public IslandType type { get; private set; }

    [XmlIgnore]
    public int valueCount { get; private set; }

    [XmlIgnore]
    public Vector2 position { get; private set; }

    [XmlIgnore]
    public int neededFriendCount { get; set; }

    /// <summary>
    /// The setter copies the given array and the getter returns a clone, so neither side can change
    /// the island's levels through a shared array.
    /// </summary>
    [XmlIgnore]
    public int[] levelsId {
        get {
            if (_levelsId == null) {
                return null;
            }

            return _levelsId.Clone() as int[];
        }
        private set {
            if (value == null) {
                _levelsId = null;
            } else {
                _levelsId = new int[value.Length];

                value.CopyTo(_levelsId, 0);
            }
        }
    }

    public int this[int index] {
        get {
            return levelsId[index];
        }
    }

    [XmlIgnore]
    public float blockedPosition { get; set; }

    /// <summary>
    /// Returns the id that follows levelID; for levels [5, 7, 9], 7 gives 9, while 9 or an absent
    /// id gives 0.
    /// </summary>
    public int GetNextLevelId(int levelID)
    {
        for (int i = 0; i < (levelsId.Length - 1); i++) {
            if (levelsId[i] == levelID) {
                return levelsId[i + 1];
            }
        }

        return 0;
    }

    public int LevelsCount {
        get {
            if (levelsId == null)
                return 0;
            else {
                return levelsId.Length;
            }
        }
    }

    /// <summary>
    /// Orders by id and places null first; ids 3 and 5 give -2.
    /// </summary>
    public int CompareTo(Island other)
    {
        if (other == null)
            return 1;

        return (id - other.id);
    }
}
