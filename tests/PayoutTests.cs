/*
 * Checks that blackjack payouts reach the saved balance, for one hand and for both hands of a
 * split.
 */
using UnityEngine;
using Xunit;

public class PayoutTests
{
    [Fact]
    public void ABlackjackSavesTheAmountPaid()
    {
        Table t = new Table();
        t.Press(t.cc.coin100);
        t.Deal(1, 10, 13, 7);
        GameLoop.RunUntilIdle();
        Assert.Equal(1150, new Table(freshDevice: false).Balance);
    }

    [Fact]
    public void SplitHandsBlackjacksShowAndSaveTheAmountPaid()
    {
        Table t = new Table();
        t.Press(t.cc.coin10);
        for (int i = 0; i < 5; i++)
        {
            t.Press(t.cc.coin1);
        }
        // Two aces split against a banker 10 draw 13 and 12, each a blackjack paying $22 on 15:
        // saved is 1000 − 30 + 2 × 37 = 1044, and the label, less the carried 15 bet, shows 1029.
        t.Deal(1, 10, 1, 7, 13, 12);
        t.cc.ButtonSplit();
        GameLoop.Run(7f);
        Assert.True(t.cc.C_BJ.gameObject.activeSelf && t.cc.D_BJ.gameObject.activeSelf);
        Assert.Equal("$22", t.cc.C_money.text);
        Assert.Equal("$22", t.cc.D_money.text);
        GameLoop.RunUntilIdle();
        Assert.Equal(1029, t.Balance);
        Assert.Equal(1044, new Table(freshDevice: false).Balance);
    }
}
