// The start: builds the table scene, runs game time and passes typed commands to the buttons,
// as Unity would; it prints the screen each time what it shows changes.
using System;
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity.Example;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Set once in Main; Pressable and Screen read its fields anew on every call, so they always
    /// reflect the current scene.
    /// </summary>
    private static CardController table;
    /// <summary>
    /// The last screen printed; it starts null, so the first Show always prints.
    /// </summary>
    private static string shown;

    /// <summary>
    /// The optional argument is the 1-based table; one command a line follows on standard input.
    /// </summary>
    public static void Main(string[] args)
    {
        // int.Parse throws on a non-numeric argument; with no argument the first table is used.
        table = TableScene.Build(args.Length > 0 ? int.Parse(args[0]) : 1);
        Pay pay = null;
        // Runs at least one frame, then keeps going while any Start or coroutine is due, calling
        // Show after each frame so every step of an animation that changes the screen is printed.
        GameLoop.RunUntilIdle(Show);
        string line;
        // Input ends at end of stream or at a line that trims to quit.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            string command = line.Trim();
            Console.WriteLine("> " + command);
            if (command.StartsWith("pay "))
            {
                // One OnGUI pass types the product into the Pay screen's field and presses Call Pay.
                if (pay == null)
                {
                    // Made once and kept, so later pay commands reuse it and its LastResponse.
                    pay = new GameObject("Pay").AddComponent<Pay>();
                }
                // For example, "pay coins" types "coins"; TextField hands that to the field in the
                // next OnGUI pass.
                GUILayout.typing = command.Substring(4);
                GUILayout.pressing = "Call Pay";
                // One frame is enough, since both typing and pressing are consumed by the first
                // OnGUI pass that asks for them.
                GameLoop.Frame();
                Console.WriteLine("Pay: " + pay.LastResponse);
            }
            else
            {
                (string command, GameObject button, Action press) pressed = Pressable().FirstOrDefault(b => b.command == command);
                if (pressed.press == null)
                {
                    Console.WriteLine("There is no " + command + " button now.");
                }
                else
                {
                    pressed.press();
                }
            }
            // Lets the game react to the press before the next command is read.
            GameLoop.RunUntilIdle(Show);
        }
    }

    private static void Show()
    {
        string screen = Screen();
        if (screen != shown)
        {
            // The assignment updates shown in the same step, so an unchanged screen is not printed
            // again.
            Console.WriteLine(shown = screen);
        }
    }

    /// <summary>
    /// The buttons the scene wires to CardController; in split play the split buttons come first.
    /// </summary>
    private static IEnumerable<(string command, GameObject button, Action press)> Pressable()
    {
        var buttons = new List<(string command, GameObject button, Action press)>
        {
            ("1", table.c1.gameObject, table.coin1),
            ("10", table.c2.gameObject, table.coin10),
            ("100", table.c3.gameObject, table.coin100),
            ("500", table.c4.gameObject, table.coin500),
            ("reset", table.reset, table.func_reset),
            ("allin", table.allin, table.func_allin),
            ("deal", table.deal, table.func_deal),
            ("hit", table.hit_Split_btn, table.ButtonHitSplit),
            ("hit", table.hit_btn, table.func_Hit),
            ("stand", table.stand_Split_btn, table.ButtonStandSplit),
            ("stand", table.stand_btn, table.func_Stand),
            ("double", table.double_Split_btn, table.ButtonDoubleSplit),
            ("double", table.double_btn, table.func_Double),
            ("split", table.split_btn, table.ButtonSplit),
            ("yes", table.Panel_Insure, table.InsureAnsYes),
            ("no", table.Panel_Insure, table.InsureAnsNo),
        };
        // Chip buttons count only while their Button is interactable; objects with no Button, like
        // Panel_Insure for both yes and no, count whenever active.
        return buttons.Where(b => b.button.activeSelf && (b.button.GetComponent<Button>() == null || b.button.GetComponent<Button>().interactable));
    }

    private static string Screen()
    {
        // The second hand holds cards only after a split.
        bool split = table.cards_Player_2.Count > 0;
        var lines = new List<string>
        {
            "Balance " + table.Money_text.text + "   Bet " + string.Join("  ", new[] { table.MoneyBet_text, table.MoneyBetRight_text, table.MoneyBetLeft_text }
                .Where(t => t.gameObject.activeSelf).Select(t => t.text)),
            Hand("Banker", table.cards_Banker, table.b, table.b_Sum_text),
            Hand(split ? "Right " : "Player", table.cards_Player_1, split ? table.c : table.a, split ? table.c_Sum_text : table.a_Sum_text),
            Hand("Left  ", table.cards_Player_2, table.d, table.d_Sum_text),
        };
        if (table.Panel_Win_FireFlower.activeSelf)
        {
            lines.Add("WIN " + table.MoneyFireFlower_Text.text + (table.BLACKJACK_Text.gameObject.activeSelf ? "  BLACKJACK" : ""));
        }
        if (table.Panel_Win_FireFlower_SPLIT.activeSelf)
        {
            lines.Add("SPLIT WIN" + Won("right", table.C_name, table.C_BJ, table.C_money) + Won("left", table.D_name, table.D_BJ, table.D_money));
        }
        if (table.Panel_Insure.activeSelf)
        {
            lines.Add("Insurance? yes / no");
        }
        lines.Add("Buttons: " + string.Join(" ", Pressable().Select(b => b.command)));
        // Empty hands come back null from Hand and are dropped; the trailing newline separates one
        // printed screen from the next.
        return string.Join(Environment.NewLine, lines.Where(l => l != null)) + Environment.NewLine;
    }

    /// <summary>
    /// A hand's cards by their sprite, face or back, and its total while the total is shown.
    /// </summary>
    private static string Hand(string name, List<GameObject> cards, GameObject total, Text totalText)
    {
        if (cards.Count == 0)
        {
            return null;
        }
        // The total is shown only while the game keeps the total object active.
        return name + ": " + string.Join(" ", cards.Select(c => c.GetComponent<Image>().sprite.name)) + (total.activeSelf ? "   total " + totalText.text : "");
    }

    private static string Won(string hand, Text name, Text blackjack, Text money)
    {
        // An empty string when that hand's name is hidden, so only the hands the game shows
        // appear.
        return name.gameObject.activeSelf ? "  " + hand + " " + money.text + (blackjack.gameObject.activeSelf ? " BLACKJACK" : "") : "";
    }
}
