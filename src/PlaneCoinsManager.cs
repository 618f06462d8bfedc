/*
 * Drives a row of up to six digit planes from game counts. In Start it counts, once, either the
 * EnemyManager objects or the coin pickups in the scene and writes that total into slots 4 to 6.
 * Each Update reads the live value, dead enemies from GameChallenge or collected coins from
 * TikratorProperties, into slots 1 to 3. ChangeCount splits a value into digits and hands one to
 * the slot's PlaneCounter, so every assigned slot needs that component. With type NONE neither
 * count is read, and slots 1 to 3 keep showing zero.
 */
using System;
using UnityEngine;

[System.Serializable]
[AddComponentMenu("TKR_GAME/Scripts/Plane/Counter3Digit")]
public class PlaneCoinsManager : MonoBehaviour
{
    public PlaneCoinsManager()
    {
        // Stays NONE until set in the Inspector, which leaves both counts unread.
        this.type = TypeOfCounter.NONE;
    }

    public TypeOfCounter type;
    public GameObject coin_digit_1;
    public GameObject coin_digit_2;
    public GameObject coin_digit_3;
    public GameObject coin_digit_4;
    public GameObject coin_digit_5;
    public GameObject coin_digit_6;
    private int total_coins;
    private int current_count;
    private int index;
    private TikratorProperties tikra_props;
    private GameChallenge GMC;

    public virtual void Start()
    {
        // Both lookups happen only here, and Update uses GMC for ENEMIS and tikra_props for COINS,
        // so the matching object has to exist when Start runs.
        this.tikra_props = UnityEngine.Object.FindObjectOfType(typeof(TikratorProperties)) as TikratorProperties;
        this.GMC = UnityEngine.Object.FindObjectOfType(typeof(GameChallenge)) as GameChallenge;
        if (this.type == TypeOfCounter.ENEMIS)
        {
            this.total_coins = UnityEngine.Object.FindObjectsOfType(typeof(EnemyManager)).Length;
            // A total of zero leaves slots 4 to 6 at whatever index their PlaneCounter starts
            // with.
            if (total_coins > 0)
            {
                if (this.coin_digit_4)
                    this.ChangeCount(this.coin_digit_4, "coin_digit_4", this.total_coins);
                if (this.coin_digit_5)
                    this.ChangeCount(this.coin_digit_5, "coin_digit_5", this.total_coins);
                if (this.coin_digit_6)
                    this.ChangeCount(this.coin_digit_6, "coin_digit_6", this.total_coins);
            }
        }
        if (this.type == TypeOfCounter.COINS)
        {
            int i = 0;
            // Only pickups whose type is COINS are counted, so other item types in the scene do
            // not raise the total.
            ItemPickup[] pickups = (ItemPickup[]) UnityEngine.Object.FindObjectsOfType(typeof(ItemPickup));
            for (int pickup_count = pickups.Length; i < pickup_count; i++)
                if (pickups[i].type == ItemsType.COINS)
                    this.total_coins++;
            if (total_coins > 0)
            {
                if (this.coin_digit_4)
                    this.ChangeCount(this.coin_digit_4, "coin_digit_4", this.total_coins);
                if (this.coin_digit_5)
                    this.ChangeCount(this.coin_digit_5, "coin_digit_5", this.total_coins);
                if (this.coin_digit_6)
                    this.ChangeCount(this.coin_digit_6, "coin_digit_6", this.total_coins);
            }
        }
    }

    public virtual void Update()
    {
        if (this.type == TypeOfCounter.NONE)
        {
        }
        else if (this.type == TypeOfCounter.ENEMIS)
            this.current_count = this.GMC.GetDeadEnemis();
        else if (this.type == TypeOfCounter.COINS)
            this.current_count = this.tikra_props.GetCoins();
        // Slots 1 to 3 are refreshed every frame; each is optional and skipped when unassigned.
        if (this.coin_digit_1)
            this.ChangeCount(this.coin_digit_1, "coin_digit_1", this.current_count);
        if (this.coin_digit_2)
            this.ChangeCount(this.coin_digit_2, "coin_digit_2", this.current_count);
        if (this.coin_digit_3)
            this.ChangeCount(this.coin_digit_3, "coin_digit_3", this.current_count);
    }

    /// <summary>
    /// Splits the value into units, tens and hundreds: for 123, u1 = 3, t1 = 120 / 10 % 10 = 2 and
    /// h1 = 120 / 100 % 10 = 1. Digits above the hundreds are dropped, so 1234 shows as 234.
    /// </summary>
    private void ChangeCount(GameObject counter, string digit, int index_value)
    {
        int u1 = index_value % 10;
        int t1 = (index_value - u1) / 10 % 10;
        int h1 = (index_value - u1) / 100 % 10;
        // Slot 1 takes the units and slot 3 the hundreds, while slot 4 takes the hundreds and slot
        // 6 the units, so the two groups are numbered in opposite orders.
        if (digit == "coin_digit_1")
            ((PlaneCounter) counter.GetComponent(typeof(PlaneCounter))).SetIndex(u1);
        if (digit == "coin_digit_2")
            ((PlaneCounter) counter.GetComponent(typeof(PlaneCounter))).SetIndex(t1);
        if (digit == "coin_digit_3")
            ((PlaneCounter) counter.GetComponent(typeof(PlaneCounter))).SetIndex(h1);
        if (digit == "coin_digit_4")
            ((PlaneCounter) counter.GetComponent(typeof(PlaneCounter))).SetIndex(h1);
        if (digit == "coin_digit_5")
            ((PlaneCounter) counter.GetComponent(typeof(PlaneCounter))).SetIndex(t1);
        if (digit == "coin_digit_6")
            ((PlaneCounter) counter.GetComponent(typeof(PlaneCounter))).SetIndex(u1);
    }

    public virtual void Main()
    {
    }
}
