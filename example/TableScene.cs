// The table scene, built in code as Unity's scene file would hold it (a stand-in for the scene).
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class TableScene
{
    /// <summary>
    /// Adds the four controllers, then the table: each GameObject, Text, Image and Button field of
    /// CardController gets an object of its own at a distinct position, the chip buttons an Image
    /// with a chip sprite. idMap is the 1-based table, one placeholder card back a table.
    /// </summary>
    public static CardController Build(int idMap)
    {
        new GameObject("MoneyController").AddComponent<MoneyController>();
        new GameObject("MapController").AddComponent<MapController>().idMap = idMap;
        AudioController audio = new GameObject("AudioController").AddComponent<AudioController>();
        audio.audioSource = audio.gameObject.AddComponent<AudioSource>();
        audio.flipCard = new AudioClip { name = "flipCard" };
        audio.win = new AudioClip { name = "win" };
        new GameObject("GameController").AddComponent<GameController>();

        CardController table = new GameObject("CardController").AddComponent<CardController>();
        int position = 0;
        foreach (FieldInfo field in typeof(CardController).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (field.FieldType == typeof(List<GameObject>))
            {
                field.SetValue(table, new List<GameObject>());
                continue;
            }
            if (field.FieldType != typeof(GameObject) && !field.FieldType.IsSubclassOf(typeof(Component)))
            {
                continue;
            }
            GameObject o = new GameObject(field.Name);
            o.transform.position = new Vector3(10 * position++, 0, 0);
            if (field.FieldType == typeof(Button))
            {
                o.AddComponent<Image>().sprite = new Sprite { name = "chip_" + field.Name };
            }
            field.SetValue(table, field.FieldType == typeof(GameObject) ? o : o.AddComponent(field.FieldType));
        }
        table.prefab_card.AddComponent<Image>();
        table.prefab_card.AddComponent<Canvas>();
        table.prefab_card.AddComponent<Card>();
        table.prefab_coin.AddComponent<Image>();
        table.prefab_coin.AddComponent<Canvas>();
        table.prefab_text.AddComponent<Text>();
        table.prefab_text.AddComponent<Canvas>();
        table.CardSprite = new[] { new Sprite { name = "back1" }, new Sprite { name = "back2" }, new Sprite { name = "back3" } };

        // What the scene holds hidden until the game shows it.
        foreach (GameObject o in new[] { table.a, table.b, table.c, table.d, table.hit_btn, table.stand_btn, table.double_btn, table.split_btn,
            table.hit_Split_btn, table.stand_Split_btn, table.double_Split_btn, table.deal, table.Panel_Win_FireFlower, table.Panel_Win_FireFlower_SPLIT,
            table.Panel_Insure, table.MoneyBetRight_text.gameObject, table.MoneyBetLeft_text.gameObject, table.BLACKJACK_Text.gameObject,
            table.C_name.gameObject, table.C_BJ.gameObject, table.C_money.gameObject, table.D_name.gameObject, table.D_BJ.gameObject, table.D_money.gameObject })
        {
            o.SetActive(false);
        }
        return table;
    }
}
