/*
 * Sells a loot box. Buy checks the coins, gathers every ball and location the player lacks, picks
 * one at random, and in one PlayerData.Save takes the price and adds the prize. The screen then
 * shows the prize's sprite, its kind and the new balance. Show clears the last result and shows
 * the current money.
 */
using System.Collections.Generic;
using SimpleLocalization.Models;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loot box: for App.LootBoxPrice coins, a random ball or location not owned yet.
/// </summary>
public class ShopScreen : MyScreen
{
    [SerializeField] private Button _buyButton;
    [SerializeField] private Text _moneyText;
    [SerializeField] private Image _resultImage;
    [SerializeField] private Text _resultText;

    protected override void Awake()
    {
        base.Awake();
        // The button's label is the price, set once here.
        _buyButton.GetComponentInChildren<Text>().text = App.LootBoxPrice.ToString();
        _buyButton.onClick.AddListener(Buy);
    }

    public override float Show(object data)
    {
        _moneyText.text = PlayerData.Cached.Money.ToString();
        // A prize from an earlier visit is hidden each time the screen opens.
        _resultImage.SetActive(false);
        _resultText.text = string.Empty;
        return base.Show(data);
    }

    private void Buy()
    {
        PlayerData playerData = PlayerData.Cached;
        if (playerData.Money < App.LootBoxPrice)
        {
            MessageBox.Show(Sl.GetValue("DNoMoney"));
            return;
        }

        // Each prize is its folder and id: ("Balls", 3) is ball 3.
        List<KeyValuePair<string, int>> prizes = new List<KeyValuePair<string, int>>();
        // Ids run from 1 to the count, both included.
        for (int i = 1; i <= App.BallsCount; i++)
        {
            if (!playerData.HasBall(i))
            {
                prizes.Add(new KeyValuePair<string, int>("Balls", i));
            }
        }
        for (int i = 1; i <= App.LocationsCount; i++)
        {
            if (!playerData.HasLocation(i))
            {
                prizes.Add(new KeyValuePair<string, int>("Locations", i));
            }
        }
        // When everything is owned there is no prize and no coins are taken.
        if (prizes.Count == 0)
        {
            MessageBox.Show(Sl.GetValue("DShopEmpty"));
            return;
        }

        // Each missing item has the same chance, ball or location: with 2 balls and 1 location
        // missing, the location comes one time in three.
        KeyValuePair<string, int> prize = prizes.GetRandom();
        bool isBall = prize.Key == "Balls";
        PlayerData.Save(data =>
        {
            data.Money -= App.LootBoxPrice;
            // Adding marks the prize new.
            if (isBall)
            {
                data.AddBall(prize.Value);
            }
            else
            {
                data.AddLocation(prize.Value);
            }
        });

        // Sprites are named by a two-digit id: ball 3 loads "Balls/03".
        _resultImage.sprite = Resources.Load<Sprite>(prize.Key + "/" + prize.Value.ToString("00"));
        _resultImage.SetActive(true);
        _resultText.text = Sl.GetValue(isBall ? "ShopBall" : "ShopLocation");
        _moneyText.text = PlayerData.Cached.Money.ToString();
    }
}
