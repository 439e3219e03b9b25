/*
 * Runs a blackjack table in a Unity UI scene. It builds a 52-card deck of Card objects once, then
 * shuffles and deals it each round, animates cards and chips with DOTween, tracks the balance and
 * stakes, and settles each round against the banker. A round starts from the chip buttons and
 * func_deal, which run ienum_NewDeal. The player then hits, stands, doubles, takes insurance or
 * splits until a stand path calls LoadImage on the banker's last card. HitForBanker or
 * HitForBankerSplit then draws for the banker, checkWinSide or ienum_checkWinSideSplit settles,
 * and a recall coroutine resets the table for the next bet. Totals live in a_Sum, b_Sum, c_Sum and
 * d_Sum and are recomputed by countNum or countNum_Split, which also trigger automatic stands.
 * isShowCard blocks every player action once banker play begins, and isR and isL track which split
 * hand is still open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CardController : MonoBehaviour
{
    /// <summary>
    /// Set by MakeInstance to the first controller that runs Start; a later controller leaves it
    /// unchanged and is not destroyed.
    /// </summary>
    public static CardController instance;

    //game-obj
    public GameObject circlePos;
    public GameObject a;
    public GameObject b;
    public GameObject c;
    public GameObject d;
    /// <summary>
    /// Main-hand action buttons. ienum_NewDeal shows them when the deal animation ends, and the
    /// stand, double and split paths hide them again.
    /// </summary>
    public GameObject hit_btn;
    public GameObject stand_btn;
    public GameObject double_btn;
    public GameObject split_btn;

    /// <summary>
    /// Split-hand action buttons, shown by ienum_ButtonSplit and hidden once both split hands are
    /// closed or the left hand doubles.
    /// </summary>
    public GameObject hit_Split_btn;
    public GameObject stand_Split_btn;
    public GameObject double_Split_btn;
    /// <summary>
    /// Betting controls. They are hidden during a round and restored by the recall coroutines, and
    /// deal is shown only while money_bet is above zero.
    /// </summary>
    public GameObject deal;
    public GameObject allin;
    public GameObject reset;
    /// <summary>
    /// Deck spot: every card is created here and slides back here at the end of each round.
    /// </summary>
    public GameObject CardsPos;

    /// <summary>
    /// Parent of every spawned card, chip and floating money text.
    /// </summary>
    public GameObject Cards_Group;
    public GameObject prefab_card;
    public GameObject prefab_coin;
    public GameObject prefab_text;

    /// <summary>
    /// Player slots: pos1 and pos2 take the two dealt cards, and pos3 to pos5 take the third to
    /// fifth card of the hand.
    /// </summary>
    public GameObject pos1;
    public GameObject pos2;
    public GameObject pos3;
    public GameObject pos4;
    public GameObject pos5;

    /// <summary>
    /// Banker slots: pos6 and pos7 take the dealt cards, and pos8 to pos10 take the third to fifth
    /// banker card.
    /// </summary>
    public GameObject pos6;
    public GameObject pos7;
    public GameObject pos8;
    public GameObject pos9;
    public GameObject pos10;

    /// <summary>
    /// Right split hand (cards_Player_1) slots, from its first to its fifth card.
    /// </summary>
    public GameObject pos11;
    public GameObject pos12;
    public GameObject pos13;
    public GameObject pos14;
    public GameObject pos15;

    /// <summary>
    /// Left split hand (cards_Player_2) slots, from its first to its fifth card.
    /// </summary>
    public GameObject pos16;
    public GameObject pos17;
    public GameObject pos18;
    public GameObject pos19;
    public GameObject pos20;

    /// <summary>
    /// Start points of the floating texts for balance changes and stake changes.
    /// </summary>
    public GameObject MoneyWinPos;
    public GameObject MoneyBetPos;

    /// <summary>
    /// Win panels for normal and split rounds, and the panel that offers insurance.
    /// </summary>
    public GameObject Panel_Win_FireFlower;
    public GameObject Panel_Win_FireFlower_SPLIT;
    public GameObject Panel_Insure;

    /// <summary>
    /// Targets that the chips of the right and left split stakes slide to.
    /// </summary>
    public GameObject CircleRight;
    public GameObject CircleLeft;

    //button
    public Button c1;
    /// <summary>
    /// c1 to c4, in that order, give the sprite and start position of chips spawned with ids 1 to
    /// 4. coin1 to coin500 and the largest-first chip splitters map those ids to 1, 10, 100 and
    /// 500. All four buttons are locked while a round runs.
    /// </summary>
    public Button c2;
    public Button c3;
    public Button c4;
    public Button earnChip;
    /// <summary>
    /// Resting position of Panel_Insure, captured in Start. Each offer slides the panel in from 100
    /// units to its left and back out to there.
    /// </summary>
    public Vector3 CurrentPanelCenter;
    //id
    int indexCards;
    /// <summary>
    /// Balance not currently staked. Placing a chip takes its amount out at once, and Update
    /// refunds the main stake whenever the balance drops below zero.
    /// </summary>
    int money;
    int a_Sum;
    int b_Sum;
    int c_Sum;
    int d_Sum;
    /// <summary>
    /// Main stake. It is not cleared after a round but stays as the standing bet, so settlement
    /// only adds or removes an equal amount from money. func_reset returns it.
    /// </summary>
    int money_bet;
    /// <summary>
    /// Stake of the left split hand, copied from money_bet at the split. ResetDeal gives it back to
    /// money and zeroes it after settlement.
    /// </summary>
    int money_bet_2;
    /// <summary>
    /// Extra stakes from doubling: the first for the main or right hand, the second for the left
    /// hand. Both count in the settled amount and are returned to money by ResetDeal.
    /// </summary>
    int money_bet_double_1;
    int money_bet_double_2;
    /// <summary>
    /// Ever-growing sorting order, so each new chip or floating text draws above earlier ones. It
    /// is never reset.
    /// </summary>
    int idCoin;
    /// <summary>
    /// 1-based choice of card back. Start reads CardSprite[idMap - 1], so 1 selects the first
    /// sprite.
    /// </summary>
    int idMap = 1;
    /// <summary>
    /// Seconds for a card's move and rotate tween. restTimeOfCard is the pause between successive
    /// cards during deals and recalls.
    /// </summary>
    float speedCard;
    float restTimeOfCard;

    //condition
    public bool isShowCard;
    /// <summary>
    /// True while the right (cards_Player_1) or left (cards_Player_2) split hand still takes
    /// actions. Both start true in ienum_ButtonSplit, and the right hand is played first.
    /// </summary>
    private bool isR;
    private bool isL;
    /// <summary>
    /// Limits each insurance offer to one answer; CheckInsure clears it for every new offer.
    /// </summary>
    private bool isInsureAnswered;
    /// <summary>
    /// Stays true until the chips of the first split double have all spawned. It routes
    /// InsCoinDoubleSplit chips to CircleRight or CircleLeft, and ResetDeal sets it back to true.
    /// </summary>
    private bool FirstDouble = true;
    //text
    public Text Money_text;
    public Text MoneyBet_text;
    public Text MoneyBetRight_text;
    public Text MoneyBetLeft_text;
    public Text a_Sum_text;
    public Text b_Sum_text;
    public Text c_Sum_text;
    public Text d_Sum_text;
    public Text BLACKJACK_Text;
    public Text MoneyFireFlower_Text;
    /// <summary>
    /// Per-hand result labels for the split win panel; ShowPanelWinSplit shows only those of hands
    /// that won.
    /// </summary>
    public Text C_name;
    public Text C_BJ;
    public Text C_money;
    public Text D_name;
    public Text D_BJ;
    public Text D_money;

    //image
    public Image backCorner;
    /// <summary>
    /// Card back sprites, one for each idMap value.
    /// </summary>
    public Sprite[] CardSprite;

    //list_obj
    public List<GameObject> cards;
    /// <summary>
    /// Chip objects: coins_1 holds the main or right-hand stake, coins_2 the left split stake, and
    /// the Double lists the doubled stakes. Only coins_1 survives past a round.
    /// </summary>
    public List<GameObject> coins_1;
    public List<GameObject> coins_Double_1;
    public List<GameObject> coins_2;
    public List<GameObject> coins_Double_2;
    /// <summary>
    /// Hands of the current round. After a split, cards_Player_1 is the right hand and
    /// cards_Player_2 the left. All lists are cleared when the cards are recalled.
    /// </summary>
    public List<GameObject> cards_Player_1;
    public List<GameObject> cards_Player_2;
    public List<GameObject> cards_Banker;

    //-----------------------//

    #region System

    private void Start()
    {
        // MakeInstance runs first so instance is set before anything else here runs.
        MakeInstance();
        // Without a MoneyController the balance starts at 1000, and every later SetMoneyToDevice
        // call is skipped.
        if (MoneyController.instance != null)
        {
            money = MoneyController.instance.GetMoneyFromDevice();
        }
        else
        {
            money = 1000;
        }
        if (MapController.instance != null)
        {
            idMap = MapController.instance.GetIDMap();
        }
        else
        {
            idMap = 1;
        }
        cards = new List<GameObject>();
        cards_Player_1 = new List<GameObject>();
        cards_Banker = new List<GameObject>();
        // The back sprite uses the same CardSprite entry that InitCard gives to every card it
        // creates.
        backCorner.sprite = CardSprite[idMap - 1];
        isShowCard = false;
        speedCard = 0.6f;
        restTimeOfCard = 0.2f;
        // Captured before any slide, so every insurance offer returns the panel to its scene
        // position.
        CurrentPanelCenter = Panel_Insure.transform.position;
        InitCard();
        // money_bet is zero here, so this hides the deal button until a chip is placed.
        check_btn_deal();
    }

    #endregion

    #region Init

    /// <summary>
    /// Keeps only the first controller as instance.
    /// </summary>
    private void MakeInstance()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// Builds the deck once: four groups of thirteen give 52 cards, which every round reuses rather
    /// than recreates. indexCards is then set to point at the first card.
    /// </summary>
    private void InitCard()
    {
        // type
        for (int i = 0; i < 4; i++)
        {
            // num
            for (int j = 0; j < 13; j++)
            {
                CreateCard(i, j);
            }
        }
        indexCards = 0;
    }

    /// <summary>
    /// Creates one card at the deck spot with the back sprite and the deck's 43-degree tilt. i from
    /// 0 to 3 becomes material 1 to 4, and j from 0 to 12 becomes number 1 to 13. The totals treat
    /// number 1 as an ace and 11 to 13 as 10.
    /// </summary>
    private void CreateCard(int i, int j)
    {
        // Tao prefab_card
        GameObject card_tmp = Instantiate(prefab_card);

        // Gan sprite mat sau la
        card_tmp.GetComponent<Image>().sprite = CardSprite[idMap - 1];

        //set parent
        card_tmp.transform.SetParent(Cards_Group.transform);

        //set vi tri ban dau
        card_tmp.transform.localPosition = CardsPos.transform.localPosition;

        //set rotaion
        card_tmp.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 43));

        //set scale
        card_tmp.transform.localScale = new Vector3(0.78f, 0.78f, 0.78f);

        Card card = card_tmp.GetComponent<Card>();
        card.material = i + 1;
        card.number = j + 1;
        cards.Add(card_tmp);
    }

    #endregion

    #region Action

    /// <summary>
    /// Fisher-Yates shuffle of the whole deck. Unity's int Random.Range excludes its upper bound,
    /// hence n + 1, so the card at n may stay in place.
    /// </summary>
    private void randomCards()
    {
        int n = cards.Count;
        while (n > 1)
        {
            n--;
            int k = Random.Range(0, n + 1);
            GameObject value = cards[k];
            cards[k] = cards[n];
            cards[n] = value;
        }

        // Restacks draw order to match the new deck order: card i gets sortingOrder i, so cards
        // dealt later appear above earlier ones. The loop expects exactly the 52 cards made by
        // InitCard.
        for (int i = 0; i < 52; i++)
        {
            cards[i].GetComponent<Canvas>().sortingLayerName = "Card";
            cards[i].GetComponent<Canvas>().sortingOrder = i;
        }
    }

    /// <summary>
    /// Chip button: moves its amount from money to money_bet only when the balance covers it, shows
    /// both floating changes and spawns one chip; the deal check runs either way. With money 7, for
    /// example, coin10 changes nothing, while coin1 stakes 1.
    /// </summary>
    public void coin1()
    {
        if (money >= 1)
        {
            money_bet = money_bet + 1;
            money = money - 1;
            StartCoroutine(moneyWinFly(-1));
            StartCoroutine(moneyBetFly(+1));
            InsCoin(1);
        }
        check_btn_deal();
    }

    public void coin10()
    {
        if (money >= 10)
        {
            money_bet = money_bet + 10;
            money = money - 10;
            StartCoroutine(moneyWinFly(-10));
            StartCoroutine(moneyBetFly(+10));
            InsCoin(2);
        }
        check_btn_deal();
    }

    public void coin100()
    {
        if (money >= 100)
        {
            money_bet = money_bet + 100;
            money = money - 100;
            StartCoroutine(moneyWinFly(-100));
            StartCoroutine(moneyBetFly(+100));
            InsCoin(3);
        }
        check_btn_deal();
    }

    public void coin500()
    {
        if (money >= 500)
        {
            money_bet = money_bet + 500;
            money = money - 500;
            StartCoroutine(moneyWinFly(-500));
            StartCoroutine(moneyBetFly(+500));
            InsCoin(4);
        }
        check_btn_deal();
    }

    /// <summary>
    /// Returns the whole main stake to money and destroys its chips. Update also calls this
    /// whenever money drops below zero.
    /// </summary>
    public void func_reset()
    {
        //hoan tien
        if (money_bet >= 0)
        {
            money = money + money_bet;
            money_bet = 0;
            foreach (GameObject o in coins_1)
            {
                Destroy(o);
            }
            coins_1.Clear();
        }
        check_btn_deal();
    }

    /// <summary>
    /// Moves the entire balance into the main stake without spawning chips or floating texts.
    /// </summary>
    public void func_allin()
    {
        if (money >= 0)
        {
            money_bet = money_bet + money;
            money = 0;
        }
        check_btn_deal();
    }

    /// <summary>
    /// Starts a round; the deal button is only shown while money_bet is above zero.
    /// </summary>
    public void func_deal()
    {
        StartCoroutine(ienum_NewDeal());
    }

    /// <summary>
    /// Stand path for a player's two-card 21. It calls LoadImage on the banker's last card and
    /// settles at once, with no banker draws.
    /// </summary>
    public void func_Stand_BJ()
    {
        if (!isShowCard)//ko cho hit lien tuc
        {
            StartCoroutine(ienum_Stand_BJ());
        }
    }

    private IEnumerator ienum_Stand_BJ()
    {
        isShowCard = true;
        hit_btn.SetActive(false);
        stand_btn.SetActive(false);
        double_btn.SetActive(false);
        split_btn.SetActive(false);

        //xoay la bai
        func_Sound_FlipCard();
        cards_Banker[cards_Banker.Count - 1].GetComponent<Card>().LoadImage();
        StartCoroutine(ShowB());

        // Settles without HitForBanker, so the banker keeps only the two dealt cards.
        checkWinSide();
        yield return new WaitForSeconds(0.01f);
    }

    public void func_Stand()
    {
        if (!isShowCard)//ko cho hit lien tuc
        {
            StartCoroutine(ienum_Stand());
        }
    }

    /// <summary>
    /// Normal stand: blocks further actions, hides the buttons, calls LoadImage on the banker's
    /// last card and schedules the banker's draws.
    /// </summary>
    private IEnumerator ienum_Stand()
    {
        isShowCard = true;
        hit_btn.SetActive(false);
        stand_btn.SetActive(false);
        double_btn.SetActive(false);
        split_btn.SetActive(false);

        //xoay la bai
        func_Sound_FlipCard();
        cards_Banker[cards_Banker.Count - 1].GetComponent<Card>().LoadImage();
        StartCoroutine(ShowB());

        // The first banker draw comes 1.2 s later, after ShowB has updated the banker total.
        StartCoroutine(HitForBanker(1.2f));
        yield return new WaitForSeconds(0.01f);
    }

    /// <summary>
    /// Draws one banker card per call while the player is not bust and b_Sum is below 17. It then
    /// calls itself again after 1 s and settles once the banker stops or holds five cards. Example:
    /// banker 10 and 6 (16) against player 19 draws; a 5 gives 21, so the next check settles.
    /// </summary>
    IEnumerator HitForBanker(float wait)
    {
        yield return new WaitForSeconds(wait);
        if (a_Sum <= 21 && b_Sum < 17)
        {
            //them'
            cards_Banker.Add(cards[indexCards]);
            cards[indexCards].GetComponent<Card>().LoadImage();

            // Cards beyond the second go to pos8, pos9 or pos10 according to the new hand size.
            switch (cards_Banker.Count)
            {
                case 3:
                    cards[indexCards].transform.DORotate(pos8.transform.localRotation.eulerAngles, speedCard);
                    cards[indexCards].transform.DOMove(pos8.transform.position, speedCard);
                    break;
                case 4:
                    cards[indexCards].transform.DORotate(pos9.transform.localRotation.eulerAngles, speedCard);
                    cards[indexCards].transform.DOMove(pos9.transform.position, speedCard);
                    break;
                case 5:
                    cards[indexCards].transform.DORotate(pos10.transform.localRotation.eulerAngles, speedCard);
                    cards[indexCards].transform.DOMove(pos10.transform.position, speedCard);
                    break;
                default:
                    break;
            }
        }

        // Recomputes totals after the draw. A player total of 21 or more calls func_Stand here,
        // but isShowCard is already true, so that call does nothing.
        countNum();
        if (a_Sum <= 21 && b_Sum < 17 && cards_Banker.Count < 5)
        {
            // The new coroutine only waits on its first step, so the increment below still runs
            // before its next draw reads cards[indexCards].
            StartCoroutine(HitForBanker(1f));
        }
        else
        {
            checkWinSide();
        }
        // Runs on every call, including the last one, which draws nothing.
        indexCards++;
    }

    public void func_Hit()
    {
        if (!isShowCard)//ko cho hit lien tuc
        {
            StartCoroutine(ienum_Hit());
        }
    }

    /// <summary>
    /// Deals the next deck card to the player. The first hit also removes double and split, and
    /// countNum stands automatically at 21 or more.
    /// </summary>
    private IEnumerator ienum_Hit()
    {
        yield return new WaitForSeconds(0.01f);
        double_btn.SetActive(false);
        split_btn.SetActive(false);

        //them'
        cards_Player_1.Add(cards[indexCards]);
        cards[indexCards].GetComponent<Card>().LoadImage();

        switch (cards_Player_1.Count)
        {
            case 3:
                cards[indexCards].transform.DORotate(pos3.transform.localRotation.eulerAngles, speedCard);
                cards[indexCards].transform.DOMove(pos3.transform.position, speedCard);
                break;
            case 4:
                cards[indexCards].transform.DORotate(pos4.transform.localRotation.eulerAngles, speedCard);
                cards[indexCards].transform.DOMove(pos4.transform.position, speedCard);
                break;
            case 5:
                cards[indexCards].transform.DORotate(pos5.transform.localRotation.eulerAngles, speedCard);
                cards[indexCards].transform.DOMove(pos5.transform.position, speedCard);
                break;
            default:
                break;
        }
        // Must come after cards[indexCards] is used above and before countNum, whose stand can
        // start banker draws from indexCards.
        indexCards++;
        // A fifth card hides hit, because the slot switch has no place beyond pos5.
        if (cards_Player_1.Count >= 5)
        {
            hit_btn.SetActive(false);
        }
        countNum();
    }

    public void func_Double()
    {
        if (!isShowCard)//ko cho hit lien tuc
        {
            StartCoroutine(ienum_Double());
        }
    }

    /// <summary>
    /// Double, allowed only when money covers another main stake: it moves that amount into
    /// money_bet_double_1, spawns matching chips, deals exactly one card and stands. Without enough
    /// money nothing happens and the buttons stay.
    /// </summary>
    private IEnumerator ienum_Double()
    {
        if (money >= money_bet)
        {
            money = money - money_bet;
            // Settlement uses money_bet + money_bet_double_1, so a 50 bet doubled is settled as
            // 100.
            money_bet_double_1 = money_bet;
            StartCoroutine(moneyWinFly(-(money_bet_double_1)));
            StartCoroutine(moneyBetFly(+(money_bet_double_1)));
            StartCoroutine(Double_Inscoin(money_bet));

            yield return new WaitForSeconds(0.01f);

            //them'
            hit_btn.SetActive(false);
            double_btn.SetActive(false);
            split_btn.SetActive(false);
            cards_Player_1.Add(cards[indexCards]);
            cards[indexCards].GetComponent<Card>().LoadImage();

            switch (cards_Player_1.Count)
            {
                case 3:
                    cards[indexCards].transform.DORotate(pos3.transform.localRotation.eulerAngles, speedCard);
                    cards[indexCards].transform.DOMove(pos3.transform.position, speedCard);
                    break;
                case 4:
                    cards[indexCards].transform.DORotate(pos4.transform.localRotation.eulerAngles, speedCard);
                    cards[indexCards].transform.DOMove(pos4.transform.position, speedCard);
                    break;
                case 5:
                    cards[indexCards].transform.DORotate(pos5.transform.localRotation.eulerAngles, speedCard);
                    cards[indexCards].transform.DOMove(pos5.transform.position, speedCard);
                    break;
                default:
                    break;
            }
            indexCards++;
            if (cards_Player_1.Count > 5)
            {
                hit_btn.SetActive(false);
            }
            countNum();
            // If countNum above already stood on 21 or more, isShowCard is true and this call is
            // ignored.
            func_Stand();
        }
    }

    /// <summary>
    /// Round start: locks betting and shuffles. It deals deck cards 0 and 2 to the player and 1 and
    /// 3 to the banker, with restTimeOfCard pauses between them, then enables actions.
    /// </summary>
    private IEnumerator ienum_NewDeal()
    {
        // tat button cho chia bai
        hit_btn.SetActive(false);
        stand_btn.SetActive(false);
        double_btn.SetActive(false);
        split_btn.SetActive(false);
        deal.SetActive(false);
        allin.SetActive(false);
        reset.SetActive(false);
        c1.interactable = false;
        c2.interactable = false;
        c3.interactable = false;
        c4.interactable = false;

        randomCards();

        // The shuffle fixes the deck positions, so CheckEnableSplitButton reads cards[0] and
        // cards[2], CheckInsure reads cards[1], and CheckInsureAns reads cards[3] as the banker's
        // second card.
        cards_Player_1.Add(cards[0]);
        cards_Player_1.Add(cards[2]);

        cards_Banker.Add(cards[1]);
        cards_Banker.Add(cards[3]);
        // Points at the next card to draw, since cards 0 to 3 are now in play.
        indexCards = 4;

        //mo la bai cua nguoi choi
        for (int i = 0; i < cards_Player_1.Count; i++)
        {
            cards_Player_1[i].GetComponent<Card>().LoadImage();
        }
        //mo 1 la 
        for (int i = 0; i < cards_Banker.Count - 1; i++)
        {
            cards_Banker[i].GetComponent<Card>().LoadImage();
        }


        // Each card rotates and slides over speedCard seconds in its own tween; this coroutine
        // only runs the pauses between the cards.
        cards[0].transform.DORotate(pos1.transform.localRotation.eulerAngles, speedCard);
        cards[0].transform.DOMove(pos1.transform.position, speedCard);

        yield return new WaitForSeconds(restTimeOfCard);

        cards[1].transform.DORotate(pos6.transform.localRotation.eulerAngles, speedCard);
        cards[1].transform.DOMove(pos6.transform.position, speedCard);

        yield return new WaitForSeconds(restTimeOfCard);

        cards[2].transform.DORotate(pos2.transform.localRotation.eulerAngles, speedCard);
        cards[2].transform.DOMove(pos2.transform.position, speedCard);

        yield return new WaitForSeconds(restTimeOfCard);

        cards[3].transform.DORotate(pos7.transform.localRotation.eulerAngles, speedCard);
        cards[3].transform.DOMove(pos7.transform.position, speedCard);

        // Waits for the last card's tween before showing the player total and enabling actions.
        yield return new WaitForSeconds(speedCard);

        StartCoroutine(ShowA());

        //mo button cho chia bai
        hit_btn.SetActive(true);
        stand_btn.SetActive(true);
        // Double is offered only if money can cover a second stake equal to money_bet.
        if (money_bet <= money)
        {
            double_btn.SetActive(true);
        }
        CheckEnableSplitButton();

        // Cleared here, so player actions are accepted from now until a stand path sets it.
        isShowCard = false;

        // A dealt 21 stands at once through func_Stand_BJ, before the insurance check runs.
        countNum();
        // Offered only when the banker's first card, cards[1], is an ace.
        CheckInsure();
    }

    /// <summary>
    /// Ends a round after 2 s plus time. It hides the totals, returns extra stakes through
    /// ResetDeal and calls UnLoadImage on every card. It then slides each card back to the deck one
    /// by one, reopens betting and clears the hands.
    /// </summary>
    private IEnumerator ienum_CallCardBack(float time)
    {
        yield return new WaitForSeconds(2f + time);
        a.SetActive(false);
        b.SetActive(false);
        // ResetDeal only touches stakes, chips and totals, so the card lists are still intact for
        // the loops below.
        ResetDeal();

        // mo la ra de thu bai
        if (isShowCard)
        {
            for (int i = cards_Player_1.Count - 1; i >= 0; i--)
            {
                cards_Player_1[i].GetComponent<Card>().UnLoadImage();
            }

            for (int i = cards_Banker.Count - 1; i >= 0; i--)
            {
                cards_Banker[i].GetComponent<Card>().UnLoadImage();
            }
            yield return new WaitForSeconds(0.1f);
        }
        isShowCard = false;

        // Cards go back in reverse deal order with restTimeOfCard between them, the player's hand
        // before the banker's.
        for (int i = cards_Player_1.Count - 1; i >= 0; i--)
        {
            cards_Player_1[i].transform.DORotate(new Vector3(0, 0, 43), speedCard);
            cards_Player_1[i].transform.DOMove(CardsPos.transform.position, speedCard);
            yield return new WaitForSeconds(restTimeOfCard);
        }

        for (int i = cards_Banker.Count - 1; i >= 0; i--)
        {
            cards_Banker[i].transform.DORotate(new Vector3(0, 0, 43), speedCard);
            cards_Banker[i].transform.DOMove(CardsPos.transform.position, speedCard);
            yield return new WaitForSeconds(restTimeOfCard);
        }

        cards_Banker[cards_Banker.Count - 1].transform.DORotate(new Vector3(0, 0, 43), speedCard);
        cards_Banker[cards_Banker.Count - 1].transform.DOMove(CardsPos.transform.position, speedCard);
        yield return new WaitForSeconds(speedCard + 0.1f);

        // Called once per round, after the recall tweens have started.
        GameController.instance.func_CountAds();

        check_btn_deal();
        allin.SetActive(true);
        reset.SetActive(true);
        c1.interactable = true;
        c2.interactable = true;
        c3.interactable = true;
        c4.interactable = true;
        // The hands are emptied only after the recall loops have used them.
        cards_Player_1.Clear();
        cards_Banker.Clear();
        // Restores full color on every card, undoing the grey tint a split hand may have received.
        foreach (GameObject c in cards)
        {
            c.GetComponent<Image>().color = new Color(1f, 1f, 1f);
        }
    }

    /// <summary>
    /// Recomputes a_Sum for cards_Player_1 and b_Sum for the banker from every card in the hands,
    /// then writes both texts and stands automatically. Non-aces add their checkresult value, and
    /// aces are added last.
    /// </summary>
    private void countNum()
    {
        a_Sum = 0;
        b_Sum = 0;
        //find Ace
        int acee_count = 0;
        for (int i = 0; i < cards_Player_1.Count; i++)
        {
            if (cards_Player_1[i].GetComponent<Card>().number == 1)
            {
                acee_count++;
            }
            else
            {
                a_Sum = a_Sum + checkresult(cards_Player_1[i].GetComponent<Card>().number);
            }
        }
        //convert Ace
        if (acee_count == 1)
        {
            // A single ace counts 11 if the other cards total 10 or less, otherwise 1: A with 9
            // gives 20, and A with 9 and 5 gives 15.
            if (a_Sum <= 10)
            {
                a_Sum = a_Sum + 11;
            }
            else
            {
                a_Sum = a_Sum + 1;
            }
        }
        else if (acee_count > 1)
        {
            // With several aces at most one counts 11, and only if the total stays at 21 or less:
            // A, A, 9 gives 9 + 1 + 11 = 21, while A, A, 10 gives 12.
            if (a_Sum + acee_count <= 11)
            {
                a_Sum = a_Sum + (acee_count - 1) + 11;
            }
            else
            {
                a_Sum = a_Sum + acee_count;
            }
        }
        int acee_count_banker = 0;
        for (int i = 0; i < cards_Banker.Count; i++)
        {
            if (cards_Banker[i].GetComponent<Card>().number == 1)
            {
                acee_count_banker++;
            }
            else
            {
                b_Sum = b_Sum + checkresult(cards_Banker[i].GetComponent<Card>().number);
            }
        }
        // convert

        if (acee_count_banker == 1)
        {
            if (b_Sum <= 10)
            {
                b_Sum = b_Sum + 11;
            }
            else
            {
                b_Sum = b_Sum + 1;
            }
        }
        else if (acee_count_banker > 1)
        {
            if (b_Sum + acee_count_banker <= 11)
            {
                b_Sum = b_Sum + (acee_count_banker - 1) + 11;
            }
            else
            {
                b_Sum = b_Sum + acee_count_banker;
            }
        }
        a_Sum_text.text = a_Sum.ToString();
        b_Sum_text.text = b_Sum.ToString();

        // A two-card 21 takes the blackjack stand; any other total of 21 or more stands normally,
        // which also ends the hand on a bust. Both calls are ignored once isShowCard is set.
        if (a_Sum == 21 && cards_Player_1.Count == 2)
        {
            func_Stand_BJ();
        }
        else if (a_Sum >= 21)
        {
            func_Stand();
        }
    }

    /// <summary>
    /// Settles a non-split round by comparing a_Sum and b_Sum, updates money and the device
    /// balance, then starts the recall. After a win the recall is delayed a further 2 s so the win
    /// panel can show.
    /// </summary>
    void checkWinSide()
    {


        int temp_bet;
        // The settled amount includes a double: a bet of 20 doubled settles as 40.
        temp_bet = money_bet + money_bet_double_1;
        // countNum here can call a stand again, but isShowCard is already true, so that call does
        // nothing.
        countNum();
        float timeWait = 0;

        // Equal totals push unless they are 21. Two 21s push only when both or neither is a
        // two-card 21, so a player's three-card 21 loses to a banker's two-card 21.
        if (a_Sum == b_Sum && a_Sum != 21 && b_Sum != 21)
        {
            //hoa
        }

        else if (a_Sum == 21 && a_Sum == b_Sum && (cards_Player_1.Count == 2) == (cards_Banker.Count == 2))
        {
            //hoa
        }

        else if (a_Sum == 21 && cards_Player_1.Count == 2)
        {
            if (cards_Banker.Count != 2 || b_Sum != 21 )
            {
                // A two-card 21 pays 1.5 times the stake, cast down to int, so a stake of 15 pays
                // 22. This branch also covers a banker 21 made of three or more cards.
                money = money + (int)(temp_bet * 1.5f);
                if (MoneyController.instance != null)
                {
                    MoneyController.instance.SetMoneyToDevice((int)(temp_bet * 1.5f));
                }
                StartCoroutine(moneyWinFly((int)(temp_bet * 1.5f)));
                StartCoroutine(ShowPanelWin_BJ((int)(temp_bet * 1.5f)));
                timeWait = 2f;
            }
        }

        else if
            ((a_Sum > b_Sum && a_Sum <= 21) ||
            (b_Sum > 21 && a_Sum <= 21))
        {
            // Win when higher without busting, or when only the banker busts.
            money = money + temp_bet;
            if (MoneyController.instance != null)
            {
                MoneyController.instance.SetMoneyToDevice(temp_bet);
            }
            StartCoroutine(moneyWinFly(temp_bet));
            StartCoroutine(ShowPanelWin(temp_bet));
            timeWait = 2f;
        }
        else
        {
            // Every other case loses the stake, including any player bust whatever the banker
            // holds.
            money = money - temp_bet;
            if (MoneyController.instance != null)
            {
                MoneyController.instance.SetMoneyToDevice(-temp_bet);
            }
            StartCoroutine(moneyWinFly(-temp_bet));
        }

        // On a loss or push timeWait stays 0, so the recall starts after 2 s.
        StartCoroutine(ienum_CallCardBack(timeWait));
    }

    /// <summary>
    /// Value by card number: 2 to 10 count face value, 11 to 13 count 10, 1 counts 1 and anything
    /// else counts 0. The totals add aces separately, while CheckInsureAns gets 1 for an ace.
    /// </summary>
    private int checkresult(int number)
    {
        int num = 0;
        switch (number)
        {
            case 1:
                num = 1;
                break;
            case 2:
                num = 2;
                break;
            case 3:
                num = 3;
                break;
            case 4:
                num = 4;
                break;
            case 5:
                num = 5;
                break;
            case 6:
                num = 6;
                break;
            case 7:
                num = 7;
                break;
            case 8:
                num = 8;
                break;
            case 9:
                num = 9;
                break;
            case 10:
                num = 10;
                break;
            case 11:
                num = 10;
                break;
            case 12:
                num = 10;
                break;
            case 13:
                num = 10;
                break;
            default:
                num = 0;
                break;
        }
        return num;
    }

    #endregion

    #region Update

    /// <summary>
    /// Each frame it refunds the main stake if money has gone negative, then redraws the balance
    /// and the stake texts.
    /// </summary>
    private void Update()
    {
        if (money < 0)
        {
            func_reset();
        }
        // The main and right texts both show the main stake plus the first double; the left text
        // shows the left split stake plus the second double.
        MoneyBet_text.text = "$ " + (money_bet + money_bet_double_1).ToString();
        MoneyBetRight_text.text = "$ " + (money_bet + money_bet_double_1).ToString();
        MoneyBetLeft_text.text = "$ " + (money_bet_2 + money_bet_double_2).ToString();
        Money_text.text = "$ " + money.ToString();
    }

    #endregion

    #region Fly&Ins

    /// <summary>
    /// Spawns one main-stake chip at the c1 to c4 button chosen by id 1 to 4 and slides it to
    /// circlePos over 1 s. Any other id skips the sprite, position and move. The chip stays in
    /// coins_1 until func_reset destroys it.
    /// </summary>
    private void InsCoin(int id)
    {
        GameObject coin_tmp = Instantiate(prefab_coin);

        coin_tmp.transform.SetParent(Cards_Group.transform);
        coin_tmp.GetComponent<Canvas>().sortingLayerName = "Coin";
        coin_tmp.GetComponent<Canvas>().sortingOrder = idCoin++;
       

        //set rotaion
        coin_tmp.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));

        //set scale
        coin_tmp.transform.localScale = new Vector3(1, 1, 1);

        switch (id)
        {
            case 1:
                coin_tmp.GetComponent<Image>().sprite = c1.GetComponent<Image>().sprite;
                coin_tmp.transform.localPosition = c1.transform.localPosition;
                coin_tmp.transform.DOMove(circlePos.gameObject.transform.position, 1);
                break;
            case 2:
                coin_tmp.GetComponent<Image>().sprite = c2.GetComponent<Image>().sprite;
                coin_tmp.transform.localPosition = c2.transform.localPosition;
                coin_tmp.transform.DOMove(circlePos.gameObject.transform.position, 1);
                break;
            case 3:
                coin_tmp.GetComponent<Image>().sprite = c3.GetComponent<Image>().sprite;
                coin_tmp.transform.localPosition = c3.transform.localPosition;
                coin_tmp.transform.DOMove(circlePos.gameObject.transform.position, 1);
                break;
            case 4:
                coin_tmp.GetComponent<Image>().sprite = c4.GetComponent<Image>().sprite;
                coin_tmp.transform.localPosition = c4.transform.localPosition;
                coin_tmp.transform.DOMove(circlePos.gameObject.transform.position, 1);
                break;
            default:
                break;
        }
        coins_1.Add(coin_tmp);
    }

    /// <summary>
    /// Same as InsCoin, but the chip joins coins_Double_1, which ResetDeal removes after the round.
    /// </summary>
    private void InsCoin_Double(int id)
    {
        GameObject coin_tmp = Instantiate(prefab_coin);

        coin_tmp.transform.SetParent(Cards_Group.transform);
        coin_tmp.GetComponent<Canvas>().sortingLayerName = "Coin";
        coin_tmp.GetComponent<Canvas>().sortingOrder = idCoin++;

        //set rotaion
        coin_tmp.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));

        //set scale
        coin_tmp.transform.localScale = new Vector3(1, 1, 1);

        switch (id)
        {
            case 1:
                coin_tmp.GetComponent<Image>().sprite = c1.GetComponent<Image>().sprite;
                coin_tmp.transform.localPosition = c1.transform.localPosition;
                coin_tmp.transform.DOMove(circlePos.gameObject.transform.position, 1);
                break;
            case 2:
                coin_tmp.GetComponent<Image>().sprite = c2.GetComponent<Image>().sprite;
                coin_tmp.transform.localPosition = c2.transform.localPosition;
                coin_tmp.transform.DOMove(circlePos.gameObject.transform.position, 1);
                break;
            case 3:
                coin_tmp.GetComponent<Image>().sprite = c3.GetComponent<Image>().sprite;
                coin_tmp.transform.localPosition = c3.transform.localPosition;
                coin_tmp.transform.DOMove(circlePos.gameObject.transform.position, 1);
                break;
            case 4:
                coin_tmp.GetComponent<Image>().sprite = c4.GetComponent<Image>().sprite;
                coin_tmp.transform.localPosition = c4.transform.localPosition;
                coin_tmp.transform.DOMove(circlePos.gameObject.transform.position, 1);
                break;
            default:
                break;
        }
        coins_Double_1.Add(coin_tmp);
    }

    /// <summary>
    /// Spawns chips for a doubled amount, largest first, one every 0.1 s. Example: 1234 gives two
    /// 500 chips, two 100, three 10 and four 1, eleven chips over about 1.1 s.
    /// </summary>
    private IEnumerator Double_Inscoin(int _money)
    {
        if (_money >= 500)
        {
            int temp = _money / 500;
            for (int i = 0; i < temp; i++)
            {
                InsCoin_Double(4);
                yield return new WaitForSeconds(0.1f);
            }
            _money = _money - (500 * temp);
        }
        if (_money >= 100)
        {
            int temp = _money / 100;
            for (int i = 0; i < temp; i++)
            {
                InsCoin_Double(3);
                yield return new WaitForSeconds(0.1f);
            }
            _money = _money - (100 * temp);
        }
        if (_money >= 10)
        {
            int temp = _money / 10;
            for (int i = 0; i < temp; i++)
            {
                InsCoin_Double(2);
                yield return new WaitForSeconds(0.1f);
            }
            _money = _money - (10 * temp);
        }
        if (_money >= 1)
        {
            int temp = _money;
            for (int i = 0; i < temp; i++)
            {
                InsCoin_Double(1);
                yield return new WaitForSeconds(0.1f);
            }
            _money = _money - temp;
        }
    }
    

    /// <summary>
    /// Floating change text at MoneyWinPos: positive amounts show '+ $', zero and negative amounts
    /// show '- $' with the absolute value. The text drifts right and is destroyed after 1 s.
    /// </summary>
    private IEnumerator moneyWinFly(int temp_money)
    {
        GameObject o = Instantiate(prefab_text);

        o.transform.SetParent(Cards_Group.transform);
        o.transform.position = MoneyWinPos.transform.position;
        o.GetComponent<Canvas>().sortingLayerName = "Coin";
        o.GetComponent<Canvas>().sortingOrder = idCoin++;

        //set rotaion
        o.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));

        //set scale
        o.transform.localScale = new Vector3(1, 1, 1);

        Text text = o.GetComponent<Text>();
        if (temp_money > 0)
        {
            text.text = "+ $" + temp_money.ToString();
        }
        else
        {
            text.text = "- $" + Mathf.Abs(temp_money).ToString();
        }
        o.transform.DOMove(o.transform.position + new Vector3(50, 0, 0), 3f);

        yield return new WaitForSeconds(1f);
        Destroy(o);
    }

    /// <summary>
    /// Same floating text at MoneyBetPos, forced white, used for changes to the staked amount.
    /// </summary>
    private IEnumerator moneyBetFly(int temp_money)
    {
        GameObject o = Instantiate(prefab_text);
        o.GetComponent<Text>().color = Color.white;

        o.transform.SetParent(Cards_Group.transform);
        o.transform.position = MoneyBetPos.transform.position;
        o.GetComponent<Canvas>().sortingLayerName = "Coin";
        o.GetComponent<Canvas>().sortingOrder = idCoin++;

        //set rotaion
        o.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));

        //set scale
        o.transform.localScale = new Vector3(1, 1, 1);

        Text text = o.GetComponent<Text>();
        if (temp_money > 0)
        {
            text.text = "+ $" + temp_money.ToString();
        }
        else
        {
            text.text = "- $" + Mathf.Abs(temp_money).ToString();
        }
        o.transform.DOMove(o.transform.position + new Vector3(50, 0, 0), 3f);

        yield return new WaitForSeconds(1f);
        Destroy(o);
    }

    /// <summary>
    /// Shows the win panel 2 s after the call, with the blackjack label hidden and the amount
    /// without sign, and keeps it for 2 s.
    /// </summary>
    private IEnumerator ShowPanelWin(int temp_money)
    {
        yield return new WaitForSeconds(2f);
        func_Sound_Win();
        MoneyFireFlower_Text.text = "$"+ Mathf.Abs(temp_money).ToString();
        Panel_Win_FireFlower.SetActive(true);
        BLACKJACK_Text.gameObject.SetActive(false);
        yield return new WaitForSeconds(2f);
        Panel_Win_FireFlower.SetActive(false);
    }

    /// <summary>
    /// Blackjack variant: also shows BLACKJACK_Text and hides it again with the panel.
    /// </summary>
    private IEnumerator ShowPanelWin_BJ(int temp_money)
    {
        yield return new WaitForSeconds(2f);
        func_Sound_Win();
        MoneyFireFlower_Text.text = "$" + Mathf.Abs(temp_money).ToString();
        Panel_Win_FireFlower.SetActive(true);
        BLACKJACK_Text.gameObject.SetActive(true);
        yield return new WaitForSeconds(2f);
        Panel_Win_FireFlower.SetActive(false);
        BLACKJACK_Text.gameObject.SetActive(false);
    }

    #endregion

    /// <summary>
    /// Adds any amount, negative included, straight to money without spawning chips or calling
    /// MoneyController.
    /// </summary>
    public void AddMoney(int _money)
    {
        money = money + _money;
    }

    #region Sounds 

    /// <summary>
    /// Sound helpers do nothing when no AudioController instance exists.
    /// </summary>
    public void func_Sound_FlipCard()
    {
        if (AudioController.instance != null)
        {
            AudioController.instance.sound_FlipCard();
        }
    }

    public void func_Sound_Win()
    {
        if (AudioController.instance != null)
        {
            AudioController.instance.sound_Win();
        }
    }

    #endregion

    /// <summary>
    /// Deal is shown only while a positive main stake is placed.
    /// </summary>
    private void check_btn_deal()
    {
        if (money_bet <= 0)
        {
            deal.SetActive(false);
        }
        else
        {
            deal.SetActive(true);
        }
    }

    /// <summary>
    /// Clears per-round state before the cards come back: totals, split stake texts, the insurance
    /// panel and FirstDouble. Double and split chips drop and are destroyed, and every extra stake
    /// returns to money.
    /// </summary>
    private void ResetDeal()
    {
        Panel_Insure.SetActive(false);
        FirstDouble = true;
        a_Sum_text.text = "0";
        b_Sum_text.text = "0";
        a_Sum = 0;
        b_Sum = 0;
        c_Sum = 0;
        d_Sum = 0;
        MoneyBet_text.gameObject.SetActive(true);
        MoneyBetRight_text.gameObject.SetActive(false);
        MoneyBetLeft_text.gameObject.SetActive(false);
        //destroy lai cac coin
        foreach (GameObject o in coins_1)
        {
            // Main-stake chips slide back to circlePos and stay, because money_bet stays staked.
            o.transform.DOMove(circlePos.transform.position, 1f);
        }
        foreach (GameObject o in coins_Double_1)
        {
            o.transform.DOMove(o.transform.position - new Vector3(0f, 50f, 0f), 1);
            Destroy(o, 1);
        }
        foreach (GameObject o in coins_2)
        {
            o.transform.DOMove(o.transform.position - new Vector3(0f, 50f, 0f), 1);
            Destroy(o, 1);
        }
        foreach (GameObject o in coins_Double_2)
        {
            o.transform.DOMove(o.transform.position - new Vector3(0f, 50f, 0f), 1);
            Destroy(o, 1);
        }

        // coins_1 is not cleared, so its chips carry into the next round.
        coins_2.Clear();
        coins_Double_1.Clear();
        coins_Double_2.Clear();
        // Extra stakes left money when placed and were counted in settlement, so they come back
        // here. Example: money 900 with a 100 bet drops to 800 on a split; the right hand wins
        // (900), the left loses (800), and the returned 100 gives 900.
        money = money + money_bet_double_1;
        if (money_bet_double_1 > 0)
        {
            StartCoroutine(moneyWinFly(money_bet_double_1));
            StartCoroutine(moneyBetFly(-money_bet_double_1));
        }


        money = money + money_bet_2;
        if (money_bet_2 > 0)
        {
            StartCoroutine(moneyWinFly(money_bet_2));
        }

        money = money + money_bet_double_2;
        if (money_bet_double_2 > 0)
        {
            StartCoroutine(moneyWinFly(money_bet_double_2));
            StartCoroutine(moneyBetFly(-money_bet_double_2));
        }
        // Zeroed after the refunds, so the next round starts with only money_bet staked.
        money_bet_2 = 0;
        money_bet_double_1 = 0;
        money_bet_double_2 = 0;
        isR = false;
        isL = false;
    }

    /// <summary>
    /// ShowA to ShowD wait 0.15 s, then write the current total and show that total's object; the
    /// value shown is the one at that moment.
    /// </summary>
    private IEnumerator ShowA()
    {
        yield return new WaitForSeconds(0.15f);
        a_Sum_text.text = a_Sum.ToString();
        a.SetActive(true);
    }

    private IEnumerator ShowB()
    {
        yield return new WaitForSeconds(0.15f);
        b_Sum_text.text = b_Sum.ToString();
        b.SetActive(true);
    }

    private IEnumerator ShowC()
    {
        yield return new WaitForSeconds(0.15f);
        c_Sum_text.text = c_Sum.ToString();
        c.SetActive(true);
    }

    private IEnumerator ShowD()
    {
        yield return new WaitForSeconds(0.15f);
        d_Sum_text.text = d_Sum.ToString();
        d.SetActive(true);
    }

    #region Insurrance

    /// <summary>
    /// Offers insurance when the banker's first card is an ace and money covers another main stake.
    /// The panel slides in over 0.5 s from 100 units to the left and accepts one answer.
    /// </summary>
    private void CheckInsure()
    {
        // hien panel neu chu la la Ace
        if (cards[1].GetComponent<Card>().number == 1 && money >= money_bet)
        {
            Panel_Insure.transform.position = CurrentPanelCenter - new Vector3(100f, 0f, 0f);
            isInsureAnswered = false;
            Panel_Insure.SetActive(true);
            Panel_Insure.transform.DOMove(CurrentPanelCenter, 0.5f);
        }
    }

    /// <summary>
    /// Insurance costs the full bet. The panel takes one answer, then slides out.
    /// </summary>
    public void InsureAnsYes()
    {
        // Repeat presses are ignored, so the first answer wins.
        if (isInsureAnswered)
        {
            return;
        }
        isInsureAnswered = true;
        // Starts the slide-out before charging, so the panel leaves whatever the banker's second
        // card turns out to be.
        StartCoroutine(ienum_InsureAnsNo());
        // Insurance costs one full main stake, taken at once and passed to MoneyController as a
        // negative change.
        money = money - money_bet;
        if (MoneyController.instance != null)
        {
            MoneyController.instance.SetMoneyToDevice(-money_bet);
        }
        StartCoroutine(moneyWinFly(-money_bet));
        // Checks the banker's second card right away.
        StartCoroutine(CheckInsureAns());
    }

    /// <summary>
    /// Declining only closes the panel; no money moves.
    /// </summary>
    public void InsureAnsNo()
    {
        if (isInsureAnswered)
        {
            return;
        }
        isInsureAnswered = true;
        StartCoroutine(ienum_InsureAnsNo());
    }

    /// <summary>
    /// Slides the panel back 100 units to the left over 0.5 s, then hides it.
    /// </summary>
    IEnumerator ienum_InsureAnsNo()
    {
        Panel_Insure.transform.DOMove(CurrentPanelCenter - new Vector3(100f, 0f, 0f), 0.5f);
        yield return new WaitForSeconds(0.5f);
        Panel_Insure.SetActive(false);
    }

    /// <summary>
    /// If the banker's second card counts 10, actions stop, it gets LoadImage, and after 1 s one
    /// main stake is returned before the recall starts. checkWinSide is skipped, so the main bet
    /// neither wins nor loses. Example: with a 50 bet, insurance takes 50 and a king returns 50.
    /// Otherwise the insurance stake stays spent.
    /// </summary>
    IEnumerator CheckInsureAns()
    {
        if (checkresult(cards[3].GetComponent<Card>().number) == 10)
        {
            isShowCard = true;
            hit_btn.SetActive(false);
            stand_btn.SetActive(false);
            double_btn.SetActive(false);
            split_btn.SetActive(false);
            //xoay la bai
            hit_btn.SetActive(false);
            cards[3].GetComponent<Card>().LoadImage();
            StartCoroutine(ShowB());
            yield return new WaitForSeconds(1f);

            money = money + money_bet;
            if (MoneyController.instance != null)
            {
                MoneyController.instance.SetMoneyToDevice(money_bet);
            }
            StartCoroutine(moneyWinFly(money_bet));
            StartCoroutine(ienum_CallCardBack(0f));
        }
    }
    #endregion

    #region Split

    /// <summary>
    /// Split is offered when the first two player cards share the same number, so a king and a
    /// queen do not qualify, and money covers a second stake.
    /// </summary>
    void CheckEnableSplitButton()
    {
        if (cards[0].GetComponent<Card>().number == cards[2].GetComponent<Card>().number && money >= money_bet)
        {
            split_btn.SetActive(true);
        }
    }

    public void ButtonSplit()
    {
        if (!isShowCard)//ko cho hit lien tuc
        {
            StartCoroutine(ienum_ButtonSplit());
        }
    }

    /// <summary>
    /// Split: opens both hands, moves the main chips to CircleRight and spawns a new equal stake's
    /// chips at CircleLeft. It then separates the two cards and deals one more to each hand.
    /// </summary>
    IEnumerator ienum_ButtonSplit()
    {
        isR = true;
        isL = true;

        split_btn.SetActive(false);
        hit_btn.SetActive(false);
        double_btn.SetActive(false);
        stand_btn.SetActive(false);

        a.SetActive(false);
        MoneyBet_text.gameObject.SetActive(false);
        MoneyBetRight_text.gameObject.SetActive(true);
        MoneyBetLeft_text.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.01f);
        // Each main chip starts its slide 0.2 s after the previous one.
        foreach(GameObject o in coins_1)
        {
            o.transform.DOMove(CircleRight.transform.position, 1f);
            yield return new WaitForSeconds(0.2f);
        }


        StartCoroutine(InsCoinSplit(money_bet));
        money = money - money_bet;
        // The left stake is taken from money here; CheckEnableSplitButton checked the balance when
        // it showed the button.
        money_bet_2 = money_bet;
        StartCoroutine(moneyWinFly(-(money_bet)));

        hit_Split_btn.SetActive(true);

        // Double on a split hand is offered only if money still covers another stake.
        if (money >= money_bet)
        {
            double_Split_btn.SetActive(true);
        }
        stand_Split_btn.SetActive(true);

        // The first dealt card moves to the left hand; after the removal the right hand keeps the
        // second card at index 0.
        cards_Player_2.Add(cards_Player_1[0]);
        cards_Player_1.Remove(cards_Player_2[0]);

        cards_Player_1[0].transform.DOMove(pos11.transform.position, restTimeOfCard);
        cards_Player_1[0].transform.DORotate(pos11.transform.localRotation.eulerAngles, speedCard);
        yield return new WaitForSeconds(restTimeOfCard);
        cards_Player_2[0].transform.DOMove(pos16.transform.position, restTimeOfCard);
        cards_Player_2[0].transform.DORotate(pos16.transform.localRotation.eulerAngles, speedCard);
        yield return new WaitForSeconds(restTimeOfCard);

        // Each hand gets one new deck card: the right hand at pos12, the left at pos17.
        cards_Player_1.Add(cards[indexCards]);
        cards[indexCards].GetComponent<Card>().LoadImage();
        cards[indexCards].transform.DORotate(pos12.transform.localRotation.eulerAngles, speedCard);
        cards[indexCards].transform.DOMove(pos12.transform.position, speedCard);
        indexCards++;
        yield return new WaitForSeconds(restTimeOfCard);

        cards_Player_2.Add(cards[indexCards]);
        cards[indexCards].GetComponent<Card>().LoadImage();
        cards[indexCards].transform.DORotate(pos17.transform.localRotation.eulerAngles, speedCard);
        cards[indexCards].transform.DOMove(pos17.transform.position, speedCard);
        indexCards++;

        StartCoroutine(ShowC());
        StartCoroutine(ShowD());
        // Recomputes c_Sum and d_Sum, closes hands at 21 or over and greys the hand not in play.
        countNum_Split();
    }

    public void ButtonHitSplit()
    {
        if (!isShowCard)//ko cho hit lien tuc
        {
            StartCoroutine(ienum_ButtonHitSplit());
        }
    }

    /// <summary>
    /// Hit goes to the right hand while isR is true, otherwise to the left hand while isL is true.
    /// </summary>
    IEnumerator ienum_ButtonHitSplit()
    {
        yield return new WaitForSeconds(0.01f);

        if (isR)
        {
            //them'
            cards_Player_1.Add(cards[indexCards]);
            cards[indexCards].GetComponent<Card>().LoadImage();

            // Third to fifth cards of the right hand use pos13 to pos15.
            switch (cards_Player_1.Count)
            {
                case 3:
                    cards[indexCards].transform.DORotate(pos13.transform.localRotation.eulerAngles, speedCard);
                    cards[indexCards].transform.DOMove(pos13.transform.position, speedCard);
                    break;
                case 4:
                    cards[indexCards].transform.DORotate(pos14.transform.localRotation.eulerAngles, speedCard);
                    cards[indexCards].transform.DOMove(pos14.transform.position, speedCard);
                    break;
                case 5:
                    cards[indexCards].transform.DORotate(pos15.transform.localRotation.eulerAngles, speedCard);
                    cards[indexCards].transform.DOMove(pos15.transform.position, speedCard);
                    break;
                default:
                    break;
            }
        }
        else if (isL)
        {
            //them'
            cards_Player_2.Add(cards[indexCards]);
            cards[indexCards].GetComponent<Card>().LoadImage();

            // Third to fifth cards of the left hand use pos18 to pos20.
            switch (cards_Player_2.Count)
            {
                case 3:
                    cards[indexCards].transform.DORotate(pos18.transform.localRotation.eulerAngles, speedCard);
                    cards[indexCards].transform.DOMove(pos18.transform.position, speedCard);
                    break;
                case 4:
                    cards[indexCards].transform.DORotate(pos19.transform.localRotation.eulerAngles, speedCard);
                    cards[indexCards].transform.DOMove(pos19.transform.position, speedCard);
                    break;
                case 5:
                    cards[indexCards].transform.DORotate(pos20.transform.localRotation.eulerAngles, speedCard);
                    cards[indexCards].transform.DOMove(pos20.transform.position, speedCard);
                    break;
                default:
                    break;
            }
        }

        indexCards++;
  
        // countNum_Split may already have started banker play; the checks below also close a hand
        // that reached five cards or went over 21.
        countNum_Split();
        if (cards_Player_1.Count >= 5 || c_Sum > 21)
        {
            isR = false;
        }
        if (cards_Player_2.Count >= 5 || d_Sum > 21)
        {
            isL = false;
        }
    }

    public void ButtonDoubleSplit()
    {
        if (!isShowCard)//ko cho hit lien tuc
        {
            StartCoroutine(ienum_ButtonDoubleSplit());
        }
    }

    /// <summary>
    /// Split double: first closes any hand that already has more than two cards, so only a two-card
    /// hand is doubled. Then, if money covers another stake, it doubles the right hand if still
    /// open, otherwise the left.
    /// </summary>
    IEnumerator ienum_ButtonDoubleSplit()
    {
        if (cards_Player_1.Count > 2)
        {
            isR = false;
        }
        if (cards_Player_2.Count > 2)
        {
            isL = false;
        }
        if (money >= money_bet)
        {
            // The stake is taken before the wait and before either branch is chosen.
            money = money - money_bet;
            yield return new WaitForSeconds(0.01f);
            if (isR)
            {
                // Right-hand double: one card goes to pos13, the right hand closes, and play moves
                // to the left hand with the buttons still shown.
                money_bet_double_1 = money_bet;
                StartCoroutine(moneyWinFly(-(money_bet_double_1)));
                StartCoroutine(moneyBetFly(+(money_bet_double_1)));
                StartCoroutine(DoubleInscoinSplit(money_bet));
                cards_Player_1.Add(cards[indexCards]);
                cards[indexCards].GetComponent<Card>().LoadImage();
                switch (cards_Player_1.Count)
                {
                    case 3:
                        cards[indexCards].transform.DORotate(pos13.transform.localRotation.eulerAngles, speedCard);
                        cards[indexCards].transform.DOMove(pos13.transform.position, speedCard);
                        break;
                    default:
                        break;
                }
                indexCards++;
                countNum_Split();
                isR = false;
            }
            else
            {
                // Left-hand double: one card goes to pos18, the split buttons are hidden, the hand
                // closes and ButtonStandSplit starts banker play once both hands are closed.
                money_bet_double_2 = money_bet;
                StartCoroutine(moneyWinFly(-(money_bet_double_2)));
                StartCoroutine(moneyBetFly(+(money_bet_double_2)));
                StartCoroutine(DoubleInscoinSplit(money_bet));
                cards_Player_2.Add(cards[indexCards]);
                cards[indexCards].GetComponent<Card>().LoadImage();
                switch (cards_Player_2.Count)
                {
                    case 3:
                        cards[indexCards].transform.DORotate(pos18.transform.localRotation.eulerAngles, speedCard);
                        cards[indexCards].transform.DOMove(pos18.transform.position, speedCard);
                        break;
                    default:
                        break;
                }
                indexCards++;
                hit_Split_btn.SetActive(false);
                double_Split_btn.SetActive(false);
                countNum_Split();
                isL = false;
                ButtonStandSplit();
            }
        }
    }

    /// <summary>
    /// Split counterpart of countNum: recomputes c_Sum for the right hand, d_Sum for the left and
    /// b_Sum with the same ace rule, writes the three texts and closes hands automatically.
    /// </summary>
    private void countNum_Split()
    {
        c_Sum = 0;
        d_Sum = 0;
        // b_Sum is recomputed too, because the banker draws during split play and settlement reads
        // it.
        b_Sum = 0;
        //find Ace
        int acee_count = 0;
        for (int i = 0; i < cards_Player_1.Count; i++)
        {
            if (cards_Player_1[i].GetComponent<Card>().number == 1)
            {
                acee_count++;
            }
            else
            {
                c_Sum = c_Sum + checkresult(cards_Player_1[i].GetComponent<Card>().number);
            }
        }
        //convert Ace
        if (acee_count == 1)
        {
            if (c_Sum <= 10)
            {
                c_Sum = c_Sum + 11;
            }
            else
            {
                c_Sum = c_Sum + 1;
            }
        }
        else if (acee_count > 1)
        {
            if (c_Sum + acee_count <= 11)
            {
                c_Sum = c_Sum + (acee_count - 1) + 11;
            }
            else
            {
                c_Sum = c_Sum + acee_count;
            }
        }
        int acee_count_2 = 0;
        for (int i = 0; i < cards_Player_2.Count; i++)
        {
            if (cards_Player_2[i].GetComponent<Card>().number == 1)
            {
                acee_count_2++;
            }
            else
            {
                d_Sum = d_Sum + checkresult(cards_Player_2[i].GetComponent<Card>().number);
            }
        }
        //convert Ace
        if (acee_count_2 == 1)
        {
            if (d_Sum <= 10)
            {
                d_Sum = d_Sum + 11;
            }
            else
            {
                d_Sum = d_Sum + 1;
            }
        }
        else if (acee_count_2 > 1)
        {
            if (d_Sum + acee_count_2 <= 11)
            {
                d_Sum = d_Sum + (acee_count_2 - 1) + 11;
            }
            else
            {
                d_Sum = d_Sum + acee_count_2;
            }
        }
        int acee_count_banker = 0;
        for (int i = 0; i < cards_Banker.Count; i++)
        {
            if (cards_Banker[i].GetComponent<Card>().number == 1)
            {
                acee_count_banker++;
            }
            else
            {
                b_Sum = b_Sum + checkresult(cards_Banker[i].GetComponent<Card>().number);
            }
        }
        // convert

        if (acee_count_banker == 1)
        {
            if (b_Sum <= 10)
            {
                b_Sum = b_Sum + 11;
            }
            else
            {
                b_Sum = b_Sum + 1;
            }
        }
        else if (acee_count_banker > 1)
        {
            if (b_Sum + acee_count_banker <= 11)
            {
                b_Sum = b_Sum + (acee_count_banker - 1) + 11;
            }
            else
            {
                b_Sum = b_Sum + acee_count_banker;
            }
        }
        b_Sum_text.text = b_Sum.ToString();
        c_Sum_text.text = c_Sum.ToString();
        d_Sum_text.text = d_Sum.ToString();

        // Two split aces close both hands and start banker play at once, with no further cards.
        // Later calls repeat this, but ButtonStandSplit is ignored once isShowCard is set.
        if (cards_Player_1[0].GetComponent<Card>().number == 1 && cards_Player_2[0].GetComponent<Card>().number == 1)
        {
            isR = false;
            isL = false;
            ButtonStandSplit();
            return;
        }
        //check
        CheckStand();
        // Refreshes the grey tint after CheckStand may have closed a hand.
        CheckDim();
    }

    /// <summary>
    /// Closes a split hand at 21, two-card or not, or over 21; once both are closed, banker play
    /// starts through ButtonStandSplit.
    /// </summary>
    private void CheckStand()
    {
        if (c_Sum == 21 && cards_Player_1.Count == 2)
        {
            Debug.Log("1");
            isR = false;
        }
        else if (c_Sum == 21)
        {
            Debug.Log("2");
            isR = false;
        }
        else if(c_Sum > 21)
        {
            Debug.Log("3");
            isR = false;
        }

        if (d_Sum == 21 && cards_Player_2.Count == 2)
        {
            Debug.Log("4");
            isL = false;
        }
        else if (d_Sum == 21)
        {
            Debug.Log("5");
            isL = false;
        }
        else if (d_Sum > 21)
        {
            Debug.Log("6");
            isL = false;
        }
        if (isR == false && isL == false)
        {
                ButtonStandSplit();
        }
    }

    /// <summary>
    /// Ignored once banker play has begun; the repeated calls from countNum_Split during the
    /// banker's draws rely on this.
    /// </summary>
    public void ButtonStandSplit()
    {
        if (!isShowCard)//ko cho hit lien tuc
        {
            StartCoroutine(ienum_ButtonStandSplit());
        }
    }

    /// <summary>
    /// Each call closes one hand, right first, so the first press ends the right hand and the next
    /// the left. With both closed, it blocks actions, hides the split buttons, calls LoadImage on
    /// the banker's last card and schedules banker play after 1.2 s.
    /// </summary>
    IEnumerator ienum_ButtonStandSplit()
    {
        if (isR)
        {
            Debug.Log("Stand1");
            isR = false;
        }
        else if (isR == false && isL == true)
        {
            Debug.Log("Stand2");
            isL = false;
        }
        if (isR == false && isL == false)
        {
            Debug.Log("Stand3");
            isShowCard = true;
            hit_Split_btn.SetActive(false);
            stand_Split_btn.SetActive(false);
            double_Split_btn.SetActive(false);
            //xoay la bai
            func_Sound_FlipCard();
            cards_Banker[cards_Banker.Count - 1].GetComponent<Card>().LoadImage();
            StartCoroutine(ShowB());
            StartCoroutine(HitForBankerSplit(1.2f));
            yield return new WaitForSeconds(0.01f);
        }
        // Refreshes the tint on every call; with both hands closed, neither hand is grey.
        CheckDim();
    }

    /// <summary>
    /// Banker play after a split: draws while b_Sum is below 17 and at least one hand is not bust,
    /// up to five cards, then settles both hands. The next call is scheduled before indexCards
    /// advances but reads it only after its 1 s wait.
    /// </summary>
    IEnumerator HitForBankerSplit(float wait)
    {
        yield return new WaitForSeconds(wait);
        if (c_Sum <= 21 || d_Sum <= 21)
        {
            if (b_Sum < 17)
            {
                //them'
                cards_Banker.Add(cards[indexCards]);
                cards[indexCards].GetComponent<Card>().LoadImage();

                switch (cards_Banker.Count)
                {
                    case 3:
                        cards[indexCards].transform.DORotate(pos8.transform.localRotation.eulerAngles, speedCard);
                        cards[indexCards].transform.DOMove(pos8.transform.position, speedCard);
                        break;
                    case 4:
                        cards[indexCards].transform.DORotate(pos9.transform.localRotation.eulerAngles, speedCard);
                        cards[indexCards].transform.DOMove(pos9.transform.position, speedCard);
                        break;
                    case 5:
                        cards[indexCards].transform.DORotate(pos10.transform.localRotation.eulerAngles, speedCard);
                        cards[indexCards].transform.DOMove(pos10.transform.position, speedCard);
                        break;
                    default:
                        break;
                }
            }
        }
  
        countNum_Split();
        // If both hands are bust, the banker stops and settlement follows at once.
        if (c_Sum <= 21 || d_Sum <= 21)
        {
            if (b_Sum < 17 && cards_Banker.Count < 5)
            {
                StartCoroutine(HitForBankerSplit(1f));
            }
            else
            {
                checkWinSideSplit();
            }
        }
        else
        {
            checkWinSideSplit();
        }
        indexCards++;
    }

    /// <summary>
    /// Settlement runs as a coroutine so the left hand can be settled after a pause.
    /// </summary>
    void checkWinSideSplit()
    {
        StartCoroutine(ienum_checkWinSideSplit());
    }

    /// <summary>
    /// Settles the right hand (c_Sum, stake money_bet + money_bet_double_1), pauses, then settles
    /// the left hand (d_Sum, stake money_bet + money_bet_double_2) against the same b_Sum. The two
    /// states feed ShowPanelWinSplit.
    /// </summary>
    IEnumerator ienum_checkWinSideSplit()
    {
        //trang thai moi tay: 0 la hoa, 1 la BJ, 2 la thang, 3 la thua
        int C_state = 0;
        int D_state = 0;
        countNum_Split();
        float timeWait = 0;
        float timeWaitForNextHand = 0f;

        int temp_bet1;
        temp_bet1 = money_bet + money_bet_double_1;
        // Push only on equal totals under 21, so equal busted totals such as 22 against 22 fall
        // through to a loss.
        if (c_Sum == b_Sum && c_Sum < 21)
        {
            //hoa
        }

        else if (c_Sum == 21 && c_Sum == b_Sum && (cards_Player_1.Count == 2) == (cards_Banker.Count == 2))
        {
            //hoa
        }

        else if (c_Sum == 21 && cards_Player_1.Count == 2)
        {
            if (cards_Banker.Count != 2 || b_Sum != 21)
            {
                C_state = 1;
                // Same 1.5 times payout, cast down to int, as in checkWinSide.
                money = money + (int)(temp_bet1 * 1.5f);
                if (MoneyController.instance != null)
                {
                    MoneyController.instance.SetMoneyToDevice((int)(temp_bet1 * 1.5f));
                }
                StartCoroutine(moneyWinFly((int)(temp_bet1 * 1.5f)));
                timeWait = 2f;
                // A win or two-card 21 delays the left hand by 1 s and the recall by 2 s; a loss
                // delays the left hand by 0.5 s; a push adds no delay.
                timeWaitForNextHand = 1f;
            }
        }

        else if
            ((c_Sum > b_Sum && c_Sum <= 21) ||
            (b_Sum > 21 && c_Sum <= 21))
        {
            C_state = 2;
            money = money + temp_bet1;
            if (MoneyController.instance != null)
            {
                MoneyController.instance.SetMoneyToDevice(temp_bet1);
            }
            StartCoroutine(moneyWinFly(temp_bet1));
            timeWait = 2f;
            timeWaitForNextHand = 1f;
        }
        else
        {
            C_state = 3;
            money = money - temp_bet1;
            if (MoneyController.instance != null)
            {
                MoneyController.instance.SetMoneyToDevice(-temp_bet1);
            }
            StartCoroutine(moneyWinFly(-temp_bet1));
            timeWaitForNextHand = 0.5f;
        }
        yield return new WaitForSeconds(timeWaitForNextHand);
        int temp_bet2;
        // The left stake uses money_bet, which equals money_bet_2 because the split copied it.
        temp_bet2 = money_bet + money_bet_double_2;
        if (d_Sum == b_Sum && d_Sum < 21)
        {
            //hoa
        }

        else if (d_Sum == 21 && d_Sum == b_Sum && (cards_Player_2.Count == 2) == (cards_Banker.Count == 2))
        {
            //hoa
        }

        else if (d_Sum == 21 && cards_Player_2.Count == 2)
        {
            if (cards_Banker.Count != 2 || b_Sum != 21)
            {
                D_state = 1;
                money = money + (int)(temp_bet2 * 1.5f);
                if (MoneyController.instance != null)
                {
                    MoneyController.instance.SetMoneyToDevice((int)(temp_bet2 * 1.5f));
                }
                StartCoroutine(moneyWinFly((int)(temp_bet2 * 1.5f)));
                timeWait = 2f;
            }
        }

        else if
            ((d_Sum > b_Sum && d_Sum <= 21) ||
            (b_Sum > 21 && d_Sum <= 21))
        {
            D_state = 2;
            money = money + temp_bet2;
            if (MoneyController.instance != null)
            {
                MoneyController.instance.SetMoneyToDevice(temp_bet2);
            }
            StartCoroutine(moneyWinFly(temp_bet2));
            timeWait = 2f;
        }
        else
        {
            D_state = 3;
            money = money - temp_bet2;
            if (MoneyController.instance != null)
            {
                MoneyController.instance.SetMoneyToDevice(-temp_bet2);
            }
            StartCoroutine(moneyWinFly(-temp_bet2));
        }
        // The panel and the recall run side by side; the recall waits 2 s plus timeWait, which is
        // 2 when either hand won.
        StartCoroutine(ShowPanelWinSplit(C_state, D_state, temp_bet1, temp_bet2));
        StartCoroutine(ienum_CallCardBackSplit(timeWait));
    }

    /// <summary>
    /// After 2 s it shows the labels of each winning hand with its amount, 1.5 times the stake for
    /// a two-card 21. The panel and win sound appear for 2 s only if some hand won, and all labels
    /// are hidden at the end either way.
    /// </summary>
    private IEnumerator ShowPanelWinSplit(int _C_State, int _D_State, int _C_money, int _D_money)
    {
        yield return new WaitForSeconds(2f);
        if (_C_State == 1)
        {
            C_name.gameObject.SetActive(true);
            C_BJ.gameObject.SetActive(true);
            C_money.gameObject.SetActive(true);
            // The panel shows the 1.5 times amount cast down, as it was added to the balance: 15
            // shows as $22.
            C_money.text = "$" + Mathf.Abs((int)(_C_money * 1.5f)).ToString();
        }
        else if (_C_State == 2)
        {
            C_name.gameObject.SetActive(true);
            C_money.gameObject.SetActive(true);
            C_money.text = "$" + Mathf.Abs(_C_money).ToString();
        }

        if (_D_State == 1)
        {
            D_name.gameObject.SetActive(true);
            D_BJ.gameObject.SetActive(true);
            D_money.gameObject.SetActive(true);
            D_money.text = "$" + Mathf.Abs((int)(_D_money * 1.5f)).ToString();
        }
        else if (_D_State == 2)
        {
            D_name.gameObject.SetActive(true);
            D_money.gameObject.SetActive(true);
            D_money.text = "$" + Mathf.Abs(_D_money).ToString();
        }
        if (_C_State == 1 || _C_State == 2 || _D_State == 1 || _D_State == 2)
        {
            Panel_Win_FireFlower_SPLIT.SetActive(true);
            func_Sound_Win();
            yield return new WaitForSeconds(2f);
        }
        C_name.gameObject.SetActive(false);
        C_BJ.gameObject.SetActive(false);
        C_money.gameObject.SetActive(false);
        D_name.gameObject.SetActive(false);
        D_BJ.gameObject.SetActive(false);
        D_money.gameObject.SetActive(false);
        Panel_Win_FireFlower_SPLIT.SetActive(false);
    }

    /// <summary>
    /// Split version of the recall: hides the banker and both hand totals and returns stakes
    /// through ResetDeal. It then recalls the right, left and banker cards in reverse order,
    /// reopens betting and clears all three hands.
    /// </summary>
    private IEnumerator ienum_CallCardBackSplit(float time)
    {
        yield return new WaitForSeconds(2f + time);
        b.SetActive(false);
        c.SetActive(false);
        d.SetActive(false);
        ResetDeal();

        // mo la ra de thu bai
        if (isShowCard)
        {
            for (int i = cards_Player_1.Count - 1; i >= 0; i--)
            {
                cards_Player_1[i].GetComponent<Card>().UnLoadImage();
            }

            for (int i = cards_Player_2.Count - 1; i >= 0; i--)
            {
                cards_Player_2[i].GetComponent<Card>().UnLoadImage();
            }

            for (int i = cards_Banker.Count - 1; i >= 0; i--)
            {
                cards_Banker[i].GetComponent<Card>().UnLoadImage();
            }
            yield return new WaitForSeconds(0.1f);
        }
        isShowCard = false;

        for (int i = cards_Player_1.Count - 1; i >= 0; i--)
        {
            cards_Player_1[i].transform.DORotate(new Vector3(0, 0, 43), speedCard);
            cards_Player_1[i].transform.DOMove(CardsPos.transform.position, speedCard);
            yield return new WaitForSeconds(restTimeOfCard);
        }
        for (int i = cards_Player_2.Count - 1; i >= 0; i--)
        {
            cards_Player_2[i].transform.DORotate(new Vector3(0, 0, 43), speedCard);
            cards_Player_2[i].transform.DOMove(CardsPos.transform.position, speedCard);
            yield return new WaitForSeconds(restTimeOfCard);
        }
        for (int i = cards_Banker.Count - 1; i >= 0; i--)
        {
            cards_Banker[i].transform.DORotate(new Vector3(0, 0, 43), speedCard);
            cards_Banker[i].transform.DOMove(CardsPos.transform.position, speedCard);
            yield return new WaitForSeconds(restTimeOfCard);
        }

        cards_Banker[cards_Banker.Count - 1].transform.DORotate(new Vector3(0, 0, 43), speedCard);
        cards_Banker[cards_Banker.Count - 1].transform.DOMove(CardsPos.transform.position, speedCard);
        yield return new WaitForSeconds(speedCard + 0.1f);

        GameController.instance.func_CountAds();
        check_btn_deal();
        allin.SetActive(true);
        reset.SetActive(true);
        c1.interactable = true;
        c2.interactable = true;
        c3.interactable = true;
        c4.interactable = true;

        cards_Player_1.Clear();
        cards_Player_2.Clear();
        cards_Banker.Clear();
    }

    /// <summary>
    /// Spawns the left split stake's chips, largest first, one every 0.1 s, as Double_Inscoin does:
    /// a 250 stake gives two 100 chips and five 10 chips.
    /// </summary>
    IEnumerator InsCoinSplit(int _money)
    {
        if (_money >= 500)
        {
            int temp = _money / 500;
            for (int i = 0; i < temp; i++)
            {
                InsCoinSplit_mini(4);
                yield return new WaitForSeconds(0.1f);
            }
            _money = _money - (500 * temp);
        }
        if (_money >= 100)
        {
            int temp = _money / 100;
            for (int i = 0; i < temp; i++)
            {
                InsCoinSplit_mini(3);
                yield return new WaitForSeconds(0.1f);
            }
            _money = _money - (100 * temp);
        }
        if (_money >= 10)
        {
            int temp = _money / 10;
            for (int i = 0; i < temp; i++)
            {
                InsCoinSplit_mini(2);
                yield return new WaitForSeconds(0.1f);
            }
            _money = _money - (10 * temp);
        }
        if (_money >= 1)
        {
            int temp = _money;
            for (int i = 0; i < temp; i++)
            {
                InsCoinSplit_mini(1);
                yield return new WaitForSeconds(0.1f);
            }
            _money = _money - temp;
        }
    }

    /// <summary>
    /// Like InsCoin, but the chip slides to CircleLeft and joins coins_2, which ResetDeal destroys
    /// after the round.
    /// </summary>
    private void InsCoinSplit_mini(int id)
    {
        GameObject coin_tmp = Instantiate(prefab_coin);

        coin_tmp.transform.SetParent(Cards_Group.transform);
        coin_tmp.GetComponent<Canvas>().sortingLayerName = "Coin";
        coin_tmp.GetComponent<Canvas>().sortingOrder = idCoin++;

        //set rotaion
        coin_tmp.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));

        //set scale
        coin_tmp.transform.localScale = new Vector3(1, 1, 1);

        switch (id)
        {
            case 1:
                coin_tmp.GetComponent<Image>().sprite = c1.GetComponent<Image>().sprite;
                coin_tmp.transform.localPosition = c1.transform.localPosition;
                coin_tmp.transform.DOMove(CircleLeft.gameObject.transform.position, 1);
                break;
            case 2:
                coin_tmp.GetComponent<Image>().sprite = c2.GetComponent<Image>().sprite;
                coin_tmp.transform.localPosition = c2.transform.localPosition;
                coin_tmp.transform.DOMove(CircleLeft.gameObject.transform.position, 1);
                break;
            case 3:
                coin_tmp.GetComponent<Image>().sprite = c3.GetComponent<Image>().sprite;
                coin_tmp.transform.localPosition = c3.transform.localPosition;
                coin_tmp.transform.DOMove(CircleLeft.gameObject.transform.position, 1);
                break;
            case 4:
                coin_tmp.GetComponent<Image>().sprite = c4.GetComponent<Image>().sprite;
                coin_tmp.transform.localPosition = c4.transform.localPosition;
                coin_tmp.transform.DOMove(CircleLeft.gameObject.transform.position, 1);
                break;
            default:
                break;
        }
        coins_2.Add(coin_tmp);
    }

    /// <summary>
    /// Spawns chips for a split double and clears FirstDouble only afterwards, so every chip of the
    /// first double takes the FirstDouble branch and later doubles take the other.
    /// </summary>
    private IEnumerator DoubleInscoinSplit(int _money)
    {
        if (_money >= 500)
        {
            int temp = _money / 500;
            for (int i = 0; i < temp; i++)
            {
                InsCoinDoubleSplit(4);
                yield return new WaitForSeconds(0.1f);
            }
            _money = _money - (500 * temp);
        }
        if (_money >= 100)
        {
            int temp = _money / 100;
            for (int i = 0; i < temp; i++)
            {
                InsCoinDoubleSplit(3);
                yield return new WaitForSeconds(0.1f);
            }
            _money = _money - (100 * temp);
        }
        if (_money >= 10)
        {
            int temp = _money / 10;
            for (int i = 0; i < temp; i++)
            {
                InsCoinDoubleSplit(2);
                yield return new WaitForSeconds(0.1f);
            }
            _money = _money - (10 * temp);
        }
        if (_money >= 1)
        {
            int temp = _money;
            for (int i = 0; i < temp; i++)
            {
                InsCoinDoubleSplit(1);
                yield return new WaitForSeconds(0.1f);
            }
            _money = _money - temp;
        }
        // Cleared only after the last chip has spawned.
        FirstDouble = false;
    }

    /// <summary>
    /// While FirstDouble is true, chips slide to CircleRight and join coins_Double_1; afterwards
    /// they slide to CircleLeft and join coins_Double_2. ResetDeal destroys both lists.
    /// </summary>
    private void InsCoinDoubleSplit(int id)
    {
        if(FirstDouble == true)
        {
            GameObject coin_tmp = Instantiate(prefab_coin);

            coin_tmp.transform.SetParent(Cards_Group.transform);
            coin_tmp.GetComponent<Canvas>().sortingLayerName = "Coin";
            coin_tmp.GetComponent<Canvas>().sortingOrder = idCoin++;

            //set rotaion
            coin_tmp.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));

            //set scale
            coin_tmp.transform.localScale = new Vector3(1, 1, 1);

            switch (id)
            {
                case 1:
                    coin_tmp.GetComponent<Image>().sprite = c1.GetComponent<Image>().sprite;
                    coin_tmp.transform.localPosition = c1.transform.localPosition;
                    coin_tmp.transform.DOMove(CircleRight.gameObject.transform.position, 1);
                    break;
                case 2:
                    coin_tmp.GetComponent<Image>().sprite = c2.GetComponent<Image>().sprite;
                    coin_tmp.transform.localPosition = c2.transform.localPosition;
                    coin_tmp.transform.DOMove(CircleRight.gameObject.transform.position, 1);
                    break;
                case 3:
                    coin_tmp.GetComponent<Image>().sprite = c3.GetComponent<Image>().sprite;
                    coin_tmp.transform.localPosition = c3.transform.localPosition;
                    coin_tmp.transform.DOMove(CircleRight.gameObject.transform.position, 1);
                    break;
                case 4:
                    coin_tmp.GetComponent<Image>().sprite = c4.GetComponent<Image>().sprite;
                    coin_tmp.transform.localPosition = c4.transform.localPosition;
                    coin_tmp.transform.DOMove(CircleRight.gameObject.transform.position, 1);
                    break;
                default:
                    break;
            }
            coins_Double_1.Add(coin_tmp);
        }
        else
        {
            GameObject coin_tmp = Instantiate(prefab_coin);

            coin_tmp.transform.SetParent(Cards_Group.transform);
            coin_tmp.GetComponent<Canvas>().sortingLayerName = "Coin";
            coin_tmp.GetComponent<Canvas>().sortingOrder = idCoin++;

            //set rotaion
            coin_tmp.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));

            //set scale
            coin_tmp.transform.localScale = new Vector3(1, 1, 1);

            switch (id)
            {
                case 1:
                    coin_tmp.GetComponent<Image>().sprite = c1.GetComponent<Image>().sprite;
                    coin_tmp.transform.localPosition = c1.transform.localPosition;
                    coin_tmp.transform.DOMove(CircleLeft.gameObject.transform.position, 1);
                    break;
                case 2:
                    coin_tmp.GetComponent<Image>().sprite = c2.GetComponent<Image>().sprite;
                    coin_tmp.transform.localPosition = c2.transform.localPosition;
                    coin_tmp.transform.DOMove(CircleLeft.gameObject.transform.position, 1);
                    break;
                case 3:
                    coin_tmp.GetComponent<Image>().sprite = c3.GetComponent<Image>().sprite;
                    coin_tmp.transform.localPosition = c3.transform.localPosition;
                    coin_tmp.transform.DOMove(CircleLeft.gameObject.transform.position, 1);
                    break;
                case 4:
                    coin_tmp.GetComponent<Image>().sprite = c4.GetComponent<Image>().sprite;
                    coin_tmp.transform.localPosition = c4.transform.localPosition;
                    coin_tmp.transform.DOMove(CircleLeft.gameObject.transform.position, 1);
                    break;
                default:
                    break;
            }
            coins_Double_2.Add(coin_tmp);
        }
        
    }

    /// <summary>
    /// With _option true, greys the right hand and lowers its cards 3 units below their slots; with
    /// false, restores white and the exact slot positions.
    /// </summary>
    private void DimRightHand(bool _option)
    {
        StartCoroutine(ienum_DimRightHand(_option));
    }

    IEnumerator ienum_DimRightHand(bool _option)
    {
        if (_option)
        {
            for (int i = 0; i < cards_Player_1.Count; i++)
            {
                cards_Player_1[i].GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f);
                GameObject temp;
                switch (i + 1)
                {
                    case 1:
                        temp = pos11;
                        break;
                    case 2:
                        temp = pos12;
                        break;
                    case 3:
                        temp = pos13;
                        break;
                    case 4:
                        temp = pos14;
                        break;
                    case 5:
                        temp = pos15;
                        break;
                    // A card index of 5 or more falls back to the first slot.
                    default:
                        temp = pos11;
                        break;
                }
                cards_Player_1[i].transform.DOMove(temp.transform.position - new Vector3(0f, 3, 0f), speedCard + 0.05f);
            }
        }
        else
        {
            for (int i = 0; i < cards_Player_1.Count; i++)
            {
                cards_Player_1[i].GetComponent<Image>().color = new Color(1, 1, 1);
                GameObject temp;
                switch (i + 1)
                {
                    case 1:
                        temp = pos11;
                        break;
                    case 2:
                        temp = pos12;
                        break;
                    case 3:
                        temp = pos13;
                        break;
                    case 4:
                        temp = pos14;
                        break;
                    case 5:
                        temp = pos15;
                        break;
                    default:
                        temp = pos11;
                        break;
                }
                cards_Player_1[i].transform.DOMove(temp.transform.position, speedCard + 0.05f);
            }
        }
        yield return new WaitForSeconds(0.01f);
    }

    /// <summary>
    /// Left-hand version, using pos16 to pos20.
    /// </summary>
    private void DimLeftHand(bool _option)
    {
        StartCoroutine(ienum_DimLeftHand(_option));
    }

    IEnumerator ienum_DimLeftHand(bool _option)
    {
        if (_option)
        {
            for (int i = 0; i < cards_Player_2.Count; i++)
            {
                cards_Player_2[i].GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f);
                GameObject temp;
                switch (i + 1)
                {
                    case 1:
                        temp = pos16;
                        break;
                    case 2:
                        temp = pos17;
                        break;
                    case 3:
                        temp = pos18;
                        break;
                    case 4:
                        temp = pos19;
                        break;
                    case 5:
                        temp = pos20;
                        break;
                    default:
                        temp = pos16;
                        break;
                }
                cards_Player_2[i].transform.DOMove(temp.transform.position - new Vector3(0f, 3, 0f), speedCard + 0.05f);
            }
        }
        else
        {
            for (int i = 0; i < cards_Player_2.Count; i++)
            {
                cards_Player_2[i].GetComponent<Image>().color = new Color(1, 1, 1);
                GameObject temp;
                switch (i + 1)
                {
                    case 1:
                        temp = pos16;
                        break;
                    case 2:
                        temp = pos17;
                        break;
                    case 3:
                        temp = pos18;
                        break;
                    case 4:
                        temp = pos19;
                        break;
                    case 5:
                        temp = pos20;
                        break;
                    default:
                        temp = pos16;
                        break;
                }
                cards_Player_2[i].transform.DOMove(temp.transform.position, speedCard+0.05f);
            }
        }
        yield return new WaitForSeconds(0.01f);
    }

    /// <summary>
    /// Greys the hand not in play. With both hands open, the left waits while the right is played;
    /// with one open, the other is grey; with both closed, neither is.
    /// </summary>
    void CheckDim()
    {
        if (isR == true && isL == true)
        {
            DimRightHand(false);
            DimLeftHand(true);
        }
        else if (isR == false && isL == true)
        {
            // Only the left hand is open, so the right is grey.
            DimRightHand(true);
            DimLeftHand(false);
        }
        else if (isR == true && isL == false)
        {
            DimRightHand(false);
            DimLeftHand(true);
        }
        else if (isR == false && isL == false)
        {
            DimRightHand(false);
            DimLeftHand(false);
        }
    }

    #endregion
}
