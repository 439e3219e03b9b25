/*
 * Plays whole rounds on the built table and checks what lies around the play itself: the balance a
 * later table reads back, the card back chosen by the table number, the order of sounds and the
 * count of interstitial ad requests.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ControllerTests
{
    private static void WinARound(Table t)
    {
        t.Press(t.cc.coin100);
        // The player's 10 and 9 make 19 against the banker's 10 and 8, so standing wins, and a new
        // table later reads 1100 back.
        t.Deal(10, 10, 9, 8);
        t.Press(t.cc.func_Stand);
    }

    [Fact]
    public void AWonRoundIsSavedAndReadBackByANewTable()
    {
        WinARound(new Table());
        Assert.Equal(1100, new Table(freshDevice: false).Balance);
    }

    [Fact]
    public void TableTwoShowsItsOwnCardBack()
    {
        Table t = new Table(2);
        Assert.Same(t.cc.CardSprite[1], t.cc.backCorner.sprite);
        Assert.Equal("back2", t.cc.cards[0].GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void AWonRoundPlaysTheFlipThenTheWinSound()
    {
        Table t = new Table();
        WinARound(t);
        Assert.Equal(new[] { "flipCard", "win" }, AudioController.instance.audioSource.played.Select(clip => clip.name));
    }

    [Fact]
    public void AnAdIsAskedForEveryThirdRound()
    {
        Table t = new Table();
        int before = Ads.interstitialsRequested;
        WinARound(t);
        WinARound(t);
        Assert.Equal(before, Ads.interstitialsRequested);
        WinARound(t);
        Assert.Equal(before + 1, Ads.interstitialsRequested);
    }
}
