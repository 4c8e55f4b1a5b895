/*
 * Tracks when the next free gift becomes available and stores that time, plus the number of gifts
 * collected, in an ES2 file. On each CollectGift the controller picks the next delay and saves.
 * The first gifts take their delays from a per-gift list, and later gifts use one fixed delay.
 */
using UnityEngine;
using System;

[System.Serializable]
public class GiftState
{
    /// <summary>
    /// The next gift time in DateTime.ToBinary form. A new state uses the current time, so the
    /// first gift is available almost at once.
    /// </summary>
    public long nextGift;
    public int giftNumber;

    public GiftState()
    {
        nextGift = DateTime.Now.ToBinary();
        giftNumber = 0;
    }
}


public class GiftController : MonoBehaviour
{

    const string giftStateFileName = "gSt.hurr";

    public bool debugMode;
    public static GiftController instance;
    /// <summary>
    /// Delays in minutes for the first gifts, indexed by how many gifts have been collected;
    /// giftDelay applies once the list runs out.
    /// </summary>
    public double[] earlyGiftDelay;

    public double giftDelay;
    private DateTime nextGift;

    public TimeSpan timeToNextGift
    {
        // Becomes negative once the gift time has passed.
        get { return nextGift - DateTime.Now; }
    }

    public bool isGiftAvailable
    {
        get { return DateTime.Now > nextGift; }
    }

    GiftState state;

    void Start()
    {
        // instance is set in Start, not Awake, so it is still null during other objects' Awake.
        instance = this;
        Load();
    }

    public void Load()
    {
        if (ES2.Exists(giftStateFileName))
        {
            state = ES2.Load<GiftState>(giftStateFileName);
        }
        else
        {
            state = new GiftState();
        }
        nextGift = DateTime.FromBinary(state.nextGift);
    }

    public void Save()
    {
        state.nextGift = nextGift.ToBinary();
        ES2.Save(state, giftStateFileName);
    }

    /// <summary>
    /// With earlyGiftDelay {5, 30} and giftDelay 240, the first collection waits 5 minutes, the
    /// second 30, and every later one 240.
    /// </summary>
    public void CollectGift()
    {
        double timeForNext = 0;
        if (state.giftNumber < earlyGiftDelay.Length)
        {
            timeForNext = earlyGiftDelay[state.giftNumber];
        }
        else
        {
            timeForNext = giftDelay;
        }

        state.giftNumber++;
        // The delay is measured from now, not from the previous gift time, so collecting late
        // never shortens the next wait.
        nextGift = DateTime.Now.AddMinutes(timeForNext);
        if(debugMode) Debug.Log("Next gift @ " + nextGift.ToString());
        Save();
    }
}
