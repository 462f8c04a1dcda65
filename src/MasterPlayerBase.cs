/*
 * Holds the master player's mana and money and caches its sibling components so other scripts can
 * reach them. The setters for current mana, maximum mana and money all raise OnCurrencyChanged
 * with this object. The mana bar, money panel and mini players manager listen to that event. Mana
 * starts full in Start, which runs after every Awake has cached its references.
 */
using UnityEngine;
using System;
using Assets.Scripts.GUI.GameGui;
using Assets.Scripts.GUI;

public class MasterPlayerBase : MonoBehaviour, IGUIPlayerInterface, IGUIPlayerCurrency
{
    
    public MasterPlayerBody Body { get; private set; }
    public MasterPlayerMovement Movement { get; private set; }
    public MiniPlayersHangar Hangar { get; private set; }
    public MiniPlayersManager Manager { get; private set; }
    public float HealingPointsPerSecond = 10f;

    [SerializeField]
    private int maxMana;
    [SerializeField]
    private int currentMoney;
    private int currentMana;
    /// <summary>
    /// Raised on every assignment, even when the new value equals the old one.
    /// </summary>
    public event Action<IGUIPlayerCurrency> OnCurrencyChanged;

    public int CurrentMana
    {
        get
        {
            return currentMana;
        }
        set
        {

            currentMana = value;
            if (OnCurrencyChanged != null) OnCurrencyChanged(this);
        }
    }

    public int MaxMana
    {
        get
        {
            return maxMana;
        }
        set
        {
            maxMana = value;
            if (OnCurrencyChanged != null) OnCurrencyChanged(this);
        }
    }

    public int CurrentMoney
    {
        get
        {
            return currentMoney;
        }
        set
        {
            currentMoney = value;
            if (OnCurrencyChanged != null) OnCurrencyChanged(this);
        }
    }

    public void AddMana(int value)
    {
        // Clamps to the range 0 to MaxMana. For example, 95 + 10 with a maximum of 100 gives 100,
        // and a large negative value stops at 0.
        CurrentMana = Mathf.Clamp(CurrentMana + value, 0, MaxMana);
    }

    void Awake()
    {
        // Filled in Awake so that other scripts' Start methods, such as the GUI getters that go
        // through Manager, find these references already set.
        Body = GetComponent<MasterPlayerBody>();
        Movement = GetComponent<MasterPlayerMovement>();
        Hangar = GetComponent<MiniPlayersHangar>();
        Manager = GetComponent<MiniPlayersManager>();
    }

    void Start()
    {
        // Goes through the setter, so listeners subscribed by now get an initial notification.
        CurrentMana = MaxMana;
    }
}
