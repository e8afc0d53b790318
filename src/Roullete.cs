/*
 * Keeps Roullete state: it picks a reward index from item weights, marks that item taken on
 * GetReward, and tracks the respin cost and how many items may be taken. GenerateReward keeps
 * returning the same index until GetReward clears it. RecalculateValues lowers the weight of the
 * last pick and scales the respin cost.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

public class Roullete {

    public int RewardNumber;
	public string Message;

	public Roullete (int respinCost, int respinCostMultiplicator, float respinPastProbMP, int maxItemsCount)
	{
		canRoulNow = maxItemsCount > 0;
		RespinCost = respinCost;
		RespinMP = respinCostMultiplicator;
		RespinPastProbMP = respinPastProbMP;
		MaxItemsCount = maxItemsCount;
		takenItemsCount = 0;
	}

	public int RespinCost { get; private set; }

	public int RespinMP { get; private set; }

	public float RespinPastProbMP { get; private set; }

	public int MaxItemsCount { get; private set; }

	private static System.Random _RAND = new System.Random ();

	private RoulleteItem[] _items;

	public bool rewardGeneratedPreviously { get; private set;}

	public RoulleteItem[] Items {
		get {
			return _items;
		}
		set {
			_items = value;
		}
	}

	public int takenItemsCount { get; private set; }

	public bool _repeatRoulIsEnabled = true;
	public bool repeateRoulIsEnabled {
		get {
			return _repeatRoulIsEnabled;
		}
		set {
			_repeatRoulIsEnabled = value;
		}
	}

	public bool canRoulNow =true;
	public bool canRoulAgain {
		get {
			return  (takenItemsCount < MaxItemsCount)&&(repeateRoulIsEnabled);
		}
	}

	public int GenerateReward()
	{
		if (rewardGeneratedPreviously) {
			return RewardNumber;
		}

		rewardGeneratedPreviously = true;

		// A value from 0.0 to 99.9 in steps of a tenth.
		float rand =  _RAND.Next(1000)/10f;

		float sum = 0;
		foreach (RoulleteItem item in Items) {
			if (item == null)
				continue;
			
			sum += item.probability;

		}

		if (sum == 0) {
			RewardNumber = 0;
			return 0;
		}

		// Cumulative weights, scaled so the last one is 100; weights 1 and 3 give 25 and 100, and
		// a draw of 30 picks index 1. Null items add zero width.
		float[] probabilities = new float[Items.Length];
		for (int i = 0; i < probabilities.Length; i++) {

			probabilities[i] = (Items[i] != null ? Items[i].probability : 0) + (i == 0 ? 0 : probabilities[i-1]);

		}

		for (int i = 0; i < probabilities.Length; i++) {
			probabilities[i] /= sum/100;
		}

		for (int i = 0; i < probabilities.Length; i++) {
			if (rand < probabilities[i]) {
				RewardNumber = i;
				return i;
			}
		}

		RewardNumber = 0;
		return 0;
	}

	public RoulleteItem GetReward()
	{
		takenItemsCount++;
		Items [RewardNumber].isTaken = true;

		canRoulNow = false;

        rewardGeneratedPreviously = false;

        CheckAllProbabilities();

        return Items [RewardNumber];
	}

	public void OnRespinIsBought (bool isSuccessfull)
	{
		if (isSuccessfull) {
			canRoulNow = true;
		}
	}

	/// <summary>
	/// When no untaken item has a positive weight, every untaken one is replaced by a copy with
	/// weight 1, which gives them equal odds; the old objects stay unchanged.
	/// </summary>
	private void CheckAllProbabilities()
	{
		bool noLeftItemWithProbability = true;
		for (int i = 0; i < Items.Length; i++) {
			if (Items [i] == null) {
				continue;
			}
			if (Items [i].isTaken) {
				continue;
			}

			if (Items [i].probability > 0) {
				noLeftItemWithProbability = false;
				break;
			}
		}

		if (noLeftItemWithProbability == false) {
			return;
		}

		for (int i = 0; i < Items.Length; i++) {
			if (Items [i] == null) {
				continue;
			}
			if (Items [i].isTaken) {
				continue;
			}

			Items [i] = Items [i].Clone() as RoulleteItem;
			Items [i].probability = 1;
		}
	}

	/// <summary>
	/// Counts null or taken cells walking backwards from the cell before selectedNumber, wrapping
	/// from 0 to the end, and stops at an untaken cell or at selectedNumber. With four cells,
	/// selected 2, cell 1 taken and cell 0 untaken, the result is 1.
	/// </summary>
	public int GetEmptyCellsBefore (int selectedNumber)
	{
		int emptyCellsCount = 0;
		for (int i = selectedNumber > 0 ? selectedNumber - 1 : Items.Length - 1; i >= 0 && i < Items.Length && i != selectedNumber; i--) {
			if (Items [i] != null && Items [i].isTaken == false) {
				break;
			}

			emptyCellsCount++;

			if (i == 0) {
				i = Items.Length;
			}
		}
		return emptyCellsCount;
	}

	/// <summary>
	/// Copies the picked item before scaling its weight; a respin cost of 10 with RespinMP 2
	/// becomes 20, then 40.
	/// </summary>
	public void RecalculateValues()
	{
		Items [RewardNumber] = Items [RewardNumber].Clone() as RoulleteItem;
		Items [RewardNumber].probability *= RespinPastProbMP;
		RespinCost *= RespinMP;
	}

	/// <summary>
	/// Carries over costs, limits and the two flags; items, the taken count and the reward state
	/// start fresh.
	/// </summary>
	public Roullete Copy()
	{
		return new Roullete (RespinCost,RespinMP,RespinPastProbMP,MaxItemsCount){ repeateRoulIsEnabled = repeateRoulIsEnabled, canRoulNow = canRoulNow};
	}

}
