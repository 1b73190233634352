/*
 * Drives the treasure chest through Program's scene helpers just as a player would: it shows the
 * chest, taps its buttons and lets time pass. The coins paid through the callback are collected in
 * paid. The tests check four things: one payout that matches the shown text, a close button that
 * works only after a delay, a switched-off chest that shows nothing, and a coin roll that reaches
 * both of its ends.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CWExtension;
using Xunit;

// The engine's objects are shared by the whole process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ChestTests
{
    private const string TapButton = "TreasureChest/TreatureBG/CrazyClickBtn";
    /// <summary>
    /// Gets one entry for each time the chest's callback pays coins.
    /// </summary>
    private readonly List<int> paid = new List<int>();

    /// <summary>
    /// xUnit makes a new instance for every test. Without Host.Clear, the previous scene's chest
    /// would still be active and listed first, and Instance would return that old chest.
    /// </summary>
    public ChestTests()
    {
        Host.Clear();
        Program.Build();
    }

    private static bool Active(string path) => Program.Find(path).activeInHierarchy;

    /// <summary>
    /// Keeps tapping, with 0.1 s between taps, until the tap button can no longer be tapped. The
    /// test fails after 20 taps.
    /// </summary>
    private void TapUntilOpen()
    {
        TreasureChestManager.Instance.ShowTreature(paid.Add);
        for (int taps = 0; Program.Click(TapButton); taps++)
        {
            Assert.True(taps < 20, "the chest never opened");
            Program.Wait(0.1f);
        }
    }

    [Fact]
    public void OpenAndCollectPaysTheShownCoinsOnce()
    {
        TapUntilOpen();
        Assert.True(Active("TreasureChest/TreatureOpenBG"));
        string shown = Program.Find("TreasureChest/TreatureOpenBG/GetCoinText").GetComponent<Text>().text;

        Assert.True(Program.Click("TreasureChest/TreatureOpenBG/CrazyClickBtn"));

        Assert.Single(paid);
        // The shown text has to carry the very number that was paid.
        Assert.Equal("恭喜你获得" + paid[0] + "金币", shown);
        Assert.False(Active("TreasureChest/BG") || Active("TreasureChest/TreatureBG") || Active("TreasureChest/TreatureOpenBG"));
    }

    [Fact]
    public void GiveUpClosesOnlyAfterTheDelayAndPaysNothing()
    {
        TreasureChestManager.Instance.ShowTreature(paid.Add);
        // Together these waits place the close button's delay between 1.9 and 2.1 seconds.
        Program.Wait(1.9f);
        Assert.False(Program.Click("TreasureChest/TreatureBG/CloseBtn"));

        Program.Wait(0.2f);
        Assert.True(Program.Click("TreasureChest/TreatureBG/CloseBtn"));

        Assert.Empty(paid);
        Assert.False(Active("TreasureChest/BG") || Active("TreasureChest/TreatureBG"));
        Assert.True(ZENDAZAManager.Instance.isHelperBannerShown);
    }

    [Fact]
    public void SwitchedOffChestShowsNothing()
    {
        // The ZENDAZAManager instance is process-wide, so the finally block turns the chest back
        // on for the tests that follow.
        ZENDAZAManager.Instance.isShowTreasureChest = false;
        try
        {
            TreasureChestManager.Instance.ShowTreature(paid.Add);
            Assert.False(Active("TreasureChest/BG") || Active("TreasureChest/TreatureBG"));
        }
        finally
        {
            ZENDAZAManager.Instance.isShowTreasureChest = true;
        }
    }

    [Fact]
    public void CoinRollReachesBothEnds()
    {
        // With a minimum of 7 and a maximum of 8, 40 rounds must produce both values. Only 7 would
        // appear if the maximum were excluded.
        TreasureChestManager.Instance.minGetCoinNum = 7;
        TreasureChestManager.Instance.maxGetCoinNum = 8;
        for (int i = 0; i < 40; i++)
        {
            TapUntilOpen();
            Program.Click("TreasureChest/TreatureOpenBG/CrazyClickBtn");
        }
        Assert.Equal(new[] { 7, 8 }, new SortedSet<int>(paid));
    }
}
