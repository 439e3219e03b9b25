/*
 * Runs the blackjack table through its buttons and the clock, covering chips and reset, the deal,
 * hits and busts, the banker's draw, blackjack, double, insurance, split, card faces and ace
 * values. Across these tests the balance label reads as the saved balance less the stake carried
 * into the next deal.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TableTests
{
    [Fact]
    public void OpensWithTheDeviceBalanceOneDeckOfBacksAndNoDeal()
    {
        Table t = new Table();
        Assert.Equal(1000, t.Balance);
        Assert.Equal("back1", t.cc.backCorner.sprite.name);
        // Number times ten plus material gives 52 distinct keys, so no two cards share both number
        // and material.
        Assert.Equal(52, t.cc.cards.Select(c => c.GetComponent<Card>().number * 10 + c.GetComponent<Card>().material).Distinct().Count());
        Assert.All(t.cc.cards, c => Assert.Equal("back1", c.GetComponent<Image>().sprite.name));
        Assert.False(t.cc.deal.activeSelf);
    }

    [Fact]
    public void ChipsMoveTheirValueToTheBetOnlyWhenTheBalanceCoversIt()
    {
        Table t = new Table();
        t.Press(t.cc.coin500);
        t.Press(t.cc.coin100);
        t.Press(t.cc.coin10);
        t.Press(t.cc.coin1);
        // 500 + 100 + 10 + 1 = 611 moves to the bet, leaving 389; another 500 is more than 389, so
        // nothing changes.
        Assert.Equal(389, t.Balance);
        Assert.Equal("$ 611", t.Bet);
        Assert.True(t.cc.deal.activeSelf);
        t.Press(t.cc.coin500);
        Assert.Equal(389, t.Balance);
        Assert.Equal("$ 611", t.Bet);
    }

    [Fact]
    public void ResetReturnsTheBetAndHidesDeal()
    {
        Table t = new Table();
        t.Press(t.cc.coin100);
        t.Press(t.cc.coin10);
        t.Press(t.cc.func_reset);
        Assert.Equal(1000, t.Balance);
        Assert.Equal("$ 0", t.Bet);
        // Reset also empties the stacked chip list, not just the two labels.
        Assert.Empty(t.cc.coins_1);
        Assert.False(t.cc.deal.activeSelf);
    }

    [Fact]
    public void AllInBetsTheWholeBalanceSoDoubleIsNotOffered()
    {
        Table t = new Table();
        t.Press(t.cc.coin10);
        // All in moves the whole balance, the 10 already bet included, for a 1000 bet; with
        // nothing left, double is hidden while hit stays.
        t.Press(t.cc.func_allin);
        Assert.Equal(0, t.Balance);
        Assert.Equal("$ 1000", t.Bet);
        t.Deal(10, 10, 9, 7);
        Assert.True(t.cc.hit_btn.activeSelf);
        Assert.False(t.cc.double_btn.activeSelf);
    }

    [Fact]
    public void DealGivesTwoCardsEachWithTheHoleCardDown()
    {
        Table t = new Table();
        t.Press(t.cc.coin100);
        // The player gets 10 and 9 for 19; the banker shows 10 with the 7 face down, so there is
        // no ace for insurance and no pair to split.
        t.Deal(10, 10, 9, 7);
        Assert.Equal(2, t.cc.cards_Player_1.Count);
        Assert.StartsWith("9", t.cc.cards_Player_1[1].GetComponent<Image>().sprite.name);
        Assert.StartsWith("10", t.cc.cards_Banker[0].GetComponent<Image>().sprite.name);
        Assert.Equal("back1", t.cc.cards_Banker[1].GetComponent<Image>().sprite.name);
        Assert.Equal("19", t.cc.a_Sum_text.text);
        Assert.True(t.cc.hit_btn.activeSelf && t.cc.stand_btn.activeSelf && t.cc.double_btn.activeSelf);
        Assert.False(t.cc.split_btn.activeSelf);
        Assert.False(t.cc.deal.activeSelf || t.cc.c1.interactable || t.cc.Panel_Insure.activeSelf);
    }

    [Fact]
    public void HitToABustLosesWithoutTheBankerDrawingAndStopsAtFiveCards()
    {
        Table t = new Table();
        t.Press(t.cc.coin100);
        // The player's 10 and 6 hit the 9 for 25 and bust, the banker keeps two cards, and the
        // label ends at 800.
        t.Deal(10, 10, 6, 7, 9, 5);
        t.cc.func_Hit();
        GameLoop.Run(3f);
        Assert.Equal("25", t.cc.a_Sum_text.text);
        Assert.Equal(2, t.cc.cards_Banker.Count);
        Assert.False(t.cc.hit_btn.activeSelf);
        GameLoop.RunUntilIdle();
        Assert.Equal(800, t.Balance);

        // Three hits of 2, 2 and 3 on the player's 2 and 2 make 11 in five cards, where hit is
        // withdrawn but stand stays.
        t.Deal(2, 10, 2, 7, 2, 2, 3);
        for (int i = 0; i < 3; i++)
        {
            t.Press(t.cc.func_Hit);
        }
        Assert.Equal("11", t.cc.a_Sum_text.text);
        Assert.False(t.cc.hit_btn.activeSelf);
        Assert.True(t.cc.stand_btn.activeSelf);
    }

    [Fact]
    public void StandLetsTheBankerDrawTo17AndSettlesWinLossAndPushWithTheBetCarried()
    {
        Table t = new Table();
        t.Press(t.cc.coin100);
        // The player stands on 19; the banker's 10 and 6 make 16, draw the 2 and stop at 18, so
        // the player wins $100.
        t.Deal(10, 10, 9, 6, 2);
        t.cc.func_Stand();
        GameLoop.Run(3f);
        Assert.Equal(3, t.cc.cards_Banker.Count);
        Assert.Equal("18", t.cc.b_Sum_text.text);
        GameLoop.RunUntilIdle();
        Assert.Equal(1000, t.Balance);
        Assert.Equal("$100", t.cc.MoneyFireFlower_Text.text);
        Assert.Empty(t.cc.cards_Banker);
        Assert.True(t.cc.deal.activeSelf && t.cc.c1.interactable);

        // The 100 bet rides into each deal: 17 loses to 18, then 18 against 18 leaves the balance
        // at 900.
        t.Deal(10, 10, 7, 8);
        t.Press(t.cc.func_Stand);
        Assert.Equal(900, t.Balance);
        t.Deal(10, 10, 8, 8);
        t.Press(t.cc.func_Stand);
        Assert.Equal(900, t.Balance);
        Assert.Equal("$ 100", t.Bet);
        // 5 and 6 make 11 and the hit's 10 makes 21; the balance still reads 900.
        t.Deal(5, 10, 6, 4, 10, 7);
        t.Press(t.cc.func_Hit);
        Assert.Equal(900, t.Balance);
    }

    [Fact]
    public void NaturalBlackjackPaysThreeToTwoWithTheCaption()
    {
        Table t = new Table();
        t.Press(t.cc.coin100);
        // Ace and 13 make a natural; 3:2 on 100 is $150, so 900 + 250 = 1150 is saved and the
        // label shows 1050.
        t.Deal(1, 10, 13, 7);
        GameLoop.Run(2f);
        Assert.True(t.cc.Panel_Win_FireFlower.activeSelf && t.cc.BLACKJACK_Text.gameObject.activeSelf);
        Assert.Equal("$150", t.cc.MoneyFireFlower_Text.text);
        GameLoop.RunUntilIdle();
        Assert.Equal(1050, t.Balance);
    }

    [Fact]
    public void DoubleTakesASecondStakeOneCardAndStands()
    {
        Table t = new Table();
        t.Press(t.cc.coin100);
        // Double takes a second 100 (900 to 800), draws the 9 for 20 and stands against the
        // banker's 18; the bet label returns to the single 100.
        t.Deal(5, 10, 6, 8, 9);
        t.cc.func_Double();
        GameLoop.Run(1f);
        Assert.Equal(800, t.Balance);
        Assert.Equal(3, t.cc.cards_Player_1.Count);
        Assert.Equal("20", t.cc.a_Sum_text.text);
        GameLoop.RunUntilIdle();
        Assert.Equal(1100, t.Balance);
        Assert.Equal("$ 100", t.Bet);
    }

    [Fact]
    public void InsuranceIsRepaidOverATenLostOverAnyOtherAndNoKeepsPlaying()
    {
        Table t = new Table();
        t.Press(t.cc.coin100);
        // The banker's ace up card opens insurance; the 13 in the hole counts ten, so the round
        // ends at once and deal is back.
        t.Deal(10, 1, 9, 13);
        Assert.True(t.cc.Panel_Insure.activeSelf);
        t.Press(t.cc.InsureAnsYes);
        Assert.Equal(900, t.Balance);
        Assert.False(t.cc.Panel_Insure.activeSelf);
        Assert.True(t.cc.deal.activeSelf);

        // With a 7 in the hole the banker has no blackjack, so play goes on to stand.
        t.Deal(10, 1, 9, 7);
        t.Press(t.cc.InsureAnsYes);
        Assert.Equal(800, t.Balance);
        Assert.True(t.cc.stand_btn.activeSelf);
        t.Press(t.cc.func_Stand);

        // Declining closes the panel and keeps play going; a new table reads 1000 saved while this
        // round's 100 shows as taken.
        t.Deal(10, 1, 9, 7);
        t.Press(t.cc.InsureAnsNo);
        Assert.False(t.cc.Panel_Insure.activeSelf);
        Assert.Equal(900, t.Balance);
        Assert.True(t.cc.stand_btn.activeSelf);
        Assert.Equal(1000, new Table(freshDevice: false).Balance);
    }

    [Fact]
    public void SplitPlaysTwoHandsAndSettlesEach()
    {
        Table t = new Table();
        t.Press(t.cc.coin100);
        // A pair of 8s against the banker's 10 and 7 can split; the second 100 stake leaves 800,
        // and the drawn 3 and 2 make hands of 11 and 10.
        t.Deal(8, 10, 8, 7, 3, 2, 10);
        Assert.True(t.cc.split_btn.activeSelf);
        t.Press(t.cc.ButtonSplit);
        Assert.Equal(800, t.Balance);
        Assert.Equal("11", t.cc.c_Sum_text.text);
        Assert.Equal("10", t.cc.d_Sum_text.text);
        Assert.True(t.cc.hit_Split_btn.activeSelf && t.cc.double_Split_btn.activeSelf);
        // Hitting the first hand draws the 10 for 21 while the second keeps two cards; after
        // standing, only the first hand's $100 win shows against the banker's 17.
        t.Press(t.cc.ButtonHitSplit);
        Assert.Equal("21", t.cc.c_Sum_text.text);
        Assert.Equal(2, t.cc.cards_Player_2.Count);
        t.cc.ButtonStandSplit();
        GameLoop.Run(5f);
        Assert.True(t.cc.Panel_Win_FireFlower_SPLIT.activeSelf && t.cc.C_money.gameObject.activeSelf);
        Assert.Equal("$100", t.cc.C_money.text);
        Assert.False(t.cc.D_money.gameObject.activeSelf);
        GameLoop.RunUntilIdle();
        Assert.Equal(900, t.Balance);
        Assert.Empty(t.cc.cards_Player_2);

        // Two more split rounds, each against a banker 16, both leave the balance at 800.
        t.Deal(8, 10, 8, 6, 3, 2, 10, 9, 5);
        t.Press(t.cc.ButtonSplit);
        t.Press(t.cc.ButtonHitSplit);
        t.Press(t.cc.ButtonHitSplit);
        t.Press(t.cc.ButtonStandSplit);
        Assert.Equal(800, t.Balance);
        t.Deal(8, 10, 8, 6, 6, 10, 10, 8);
        t.Press(t.cc.ButtonSplit);
        t.Press(t.cc.ButtonHitSplit);
        t.Press(t.cc.ButtonStandSplit);
        Assert.Equal(800, t.Balance);
    }

    [Fact]
    public void ACardTurnsToItsFaceAndBack()
    {
        Table t = new Table();
        Card card = t.cc.cards[0].GetComponent<Card>();
        // The face sprite is named by the number followed by the material; unloading goes back to
        // table one's back.
        card.LoadImage();
        GameLoop.RunUntilIdle();
        Assert.Equal(card.number.ToString() + card.material, card.image.sprite.name);
        card.UnLoadImage();
        GameLoop.RunUntilIdle();
        Assert.Equal("back1", card.image.sprite.name);
    }

    [Fact]
    public void AnAceCountsElevenUnlessThatBustsTheHand()
    {
        Table t = new Table();
        t.Press(t.cc.coin100);
        // Ace and 6 count 17 with the ace as eleven; after the 10 is hit the ace drops to one, 1 +
        // 6 + 10 = 17 again.
        t.Deal(1, 10, 6, 7, 10);
        Assert.Equal("17", t.cc.a_Sum_text.text);
        t.cc.func_Hit();
        GameLoop.Run(0.1f);
        Assert.Equal("17", t.cc.a_Sum_text.text);
        t.Press(t.cc.func_Stand);

        // Two aces make 12 with one counted eleven; hitting the 9 gives 11 + 1 + 9 = 21.
        t.Deal(1, 10, 1, 7, 9);
        Assert.Equal("12", t.cc.a_Sum_text.text);
        t.cc.func_Hit();
        GameLoop.Run(0.1f);
        Assert.Equal("21", t.cc.a_Sum_text.text);
    }

    [Fact]
    public void AddMoneyAddsToTheBalance()
    {
        Table t = new Table();
        // AddMoney goes straight to the balance label: 1000 + 50.
        t.Press(() => t.cc.AddMoney(50));
        Assert.Equal(1050, t.Balance);
    }
}
