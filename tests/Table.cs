using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in's clock and the controllers' instances are shared: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The table as the start builds it, read through its labels, with time run on the clock.
/// </summary>
public class Table
{
    public readonly CardController cc;

    public Table(int idMap = 1, bool freshDevice = true)
    {
        if (freshDevice)
        {
            File.Delete(PlayerPrefs.file);
        }
        GameLoop.Clear();
        MoneyController.instance = null;
        MapController.instance = null;
        AudioController.instance = null;
        GameController.instance = null;
        cc = TableScene.Build(idMap);
        GameLoop.RunUntilIdle();
    }

    public int Balance
    {
        get { return int.Parse(cc.Money_text.text.Substring(2)); }
    }

    public string Bet
    {
        get { return cc.MoneyBet_text.text; }
    }

    public void Press(Action button)
    {
        button();
        GameLoop.RunUntilIdle();
    }

    /// <summary>
    /// Deals, gives the shuffled deck these numbers (cards 0 and 2 the player's, 1 the banker's up
    /// card, 3 its hole card, then the draws) and runs the deal's 2 s.
    /// </summary>
    public void Deal(params int[] numbers)
    {
        cc.func_deal();
        for (int i = 0; i < numbers.Length; i++)
        {
            cc.cards[i].GetComponent<Card>().number = numbers[i];
        }
        GameLoop.Run(2f);
    }
}
