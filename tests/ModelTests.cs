/*
 * Checks plain model classes without a scene. Roullete draws a reward by weight and keeps it until
 * taken, resets and recalculates item weights on fresh item objects, and counts empty cells.
 * Island keeps its own copy of its level ids, finds the next level and orders by id. NewRoullete
 * gives each item its index and the given weight.
 */
using UnityEngine;
using Xunit;

public class ModelTests
{
    private static Roullete NewRoullete(params int[] weights)
    {
        // The respin cost of 20 and the lowered chance of 2 expected later match 10 × 2 and 4 ×
        // 0.5 from these arguments.
        Roullete roullete = new Roullete(10, 2, 0.5f, 3);
        roullete.Items = new RoulleteItem[weights.Length];
        for (int i = 0; i < weights.Length; i++)
        {
            roullete.Items[i] = new RoulleteItem(RoulleteItem.ItemType.money, i, 0, 100, weights[i]);
        }
        return roullete;
    }

    [Fact]
    public void TheRouletteRewardIsDrawnByWeightAndKeptUntilTaken()
    {
        Roullete roullete = NewRoullete(0, 5, 0);

        // With weights 0, 5, 0 only item 1 can be drawn, and a second call returns the same
        // pending reward.
        Assert.Equal(1, roullete.GenerateReward());
        Assert.Equal(1, roullete.GenerateReward());

        RoulleteItem reward = roullete.GetReward();
        Assert.True(reward.isTaken);
        // Taking the reward marks it taken and stops spinning until a respin is bought.
        Assert.False(roullete.canRoulNow);
        Assert.Equal(1, roullete.takenItemsCount);

        roullete.OnRespinIsBought(true);
        Assert.True(roullete.canRoulNow);
    }

    [Fact]
    public void OnceNoItemLeftHasWeightTheirWeightsResetOnCopies()
    {
        Roullete roullete = NewRoullete(0, 5, 0);
        RoulleteItem first = roullete.Items[0];

        roullete.GenerateReward();
        roullete.GetReward();

        // Once no untaken item has weight, items 0 and 2 come back at weight 1, but as new
        // objects: the reference kept from before still reads 0.
        Assert.Equal(1f, roullete.Items[0].probability);
        Assert.Equal(1f, roullete.Items[2].probability);
        Assert.Equal(0f, first.probability);
    }

    [Fact]
    public void RecalculatingLowersTheLastChanceAndRaisesTheRespinCost()
    {
        Roullete roullete = NewRoullete(4, 0);
        RoulleteItem first = roullete.Items[0];

        roullete.GenerateReward();
        roullete.RecalculateValues();

        Assert.Equal(2f, roullete.Items[0].probability);
        // Recalculating halves the chance on a new object, leaving the old reference at 4.
        Assert.Equal(4f, first.probability);
        Assert.Equal(20, roullete.RespinCost);

        Roullete copy = roullete.Copy();
        Assert.Equal(20, copy.RespinCost);
        // A copy carries the respin cost but no items.
        Assert.Null(copy.Items);
    }

    [Fact]
    public void EmptyCellsAreCountedBackwardsWrappingToTheEnd()
    {
        Roullete roullete = NewRoullete(1, 1, 1, 1);
        roullete.Items[0].isTaken = true;
        // Taken cells and null cells both count as empty.
        roullete.Items[3] = null;

        // Counting back from 1: cell 0 is taken, then the count wraps to cell 3, which is null,
        // then stops at cell 2, which is full, giving 2. From 0, only cell 3 counts.
        Assert.Equal(2, roullete.GetEmptyCellsBefore(1));
        Assert.Equal(0, roullete.GetEmptyCellsBefore(2));
        Assert.Equal(1, roullete.GetEmptyCellsBefore(0));
    }

    [Fact]
    public void AnIslandKeepsACopyOfItsLevels()
    {
        int[] levels = { 4, 5, 6 };
        Island island = new Island(2, 2, "island", Island.IslandType.Default, 9, levels, new Vector2(0f, 700f), 0, 100f);
        // The constructor copies the array, and levelsId hands out a copy too, since neither
        // change shows.
        levels[0] = 99;
        island.levelsId[1] = 99;

        Assert.Equal(new[] { 4, 5, 6 }, island.levelsId);
        Assert.Equal(3, island.LevelsCount);
        Assert.Equal(6, island.GetNextLevelId(5));
        // The last level and an unknown id both give 0 as the next level.
        Assert.Equal(0, island.GetNextLevelId(6));
        Assert.Equal(0, island.GetNextLevelId(99));
        Assert.True(island.CompareTo(new Island { id = 1 }) > 0);
        // Islands order by id, and any island sorts after null.
        Assert.Equal(1, island.CompareTo(null));
    }
}
