/*
 * Holds the game's shared configuration as one ScriptableObject asset reached through
 * SingletonScriptableObject<DataManager>.Instance. It covers gift tables, planes and enemies,
 * power-up settings, stages, energy values, achievements, daily quests, sounds and popup prefabs.
 * The small classes above it give each generic serializable dictionary a concrete type, so every
 * enum-keyed map can be stored and edited as a field. Other classes read these public fields
 * directly.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


[System.Serializable]
public class CurrencySprite : SerializableDictionaryBase<CurrencyType, Sprite> { }

[System.Serializable]
public class PowerUpData : SerializableDictionaryBase<PowerUpType, PowerUp> { }

[System.Serializable]
public class PreItemSprite : SerializableDictionaryBase<UpgradeCategory, Sprite> { }

[System.Serializable]
public class DefaultSound : SerializableDictionaryBase<SoundId, AudioClip> { }

[System.Serializable]
public class StageBackgroundData : SerializableDictionaryBase<StageBackground, LevelEnviroment> { }

[CreateAssetMenu(menuName = "Custom/Data Manager")]
public class DataManager : SingletonScriptableObject<DataManager> {
    public OnlineGift[] onlineGifts;
    public Giftable[] dailyGifts;
    public WeightedWinGiftGroup[] winGifts;

    [Header("Invite")]
    public InviteGift[] inviteGifts;
    public GameCurrency inviteDailyReward;

    [Header("Airplane")]
    public PlayerPlane[] playerPlanes;
    public Airplane[] enemies;

    [Header("Powerup")]
    public PowerUpData powerUps;
    [Header("PowerUp")]
    public float powerupAmmoDuration = 5;
    public float powerupShieldDuration = 7;
    public float powerupSkillDuration = 10;
    public float powerupBoostDuration = 3;
    public float powerupBoostValue = 5;

    [Header("Level")]
    public StageData[] gameLevels;
    public EndlessData endlessData;

    [Header("Default Value")]
    public CurrencySprite currencySprites;
    public PreItemSprite preitemSprites;
    public StageBackgroundData enviroments;

    [Header("Energy")]
    public int maxEnergy = 20;
    public int energyDeltaSec = 180;
    public int energyCostNormal = 1;
    public int energyCostSpecial = 2;

    [Header("Achievements")]
    public AchievementGroup[] achievements;
    /// <summary>
    /// DailyQuestManager saves positions in this array, so reordering or removing entries changes
    /// or drops the quests that saved progress refers to.
    /// </summary>
    public DailyQuest[] dailyQuests;

    [Header("Sounds")]
    public DefaultSound defaultSounds;

    [Header("Popup Prefab")]
    public GiftPopup giftPopupPrefab;
    public InfoPopup infoPopupPrefab;
    public DailyInAppPopup dailyInAppPopupPrefab;

    [Header("Gift")]
    public int videoGiftWinRequired = 1;
    public int dailyInviteMax = 20;
    public int endlessStarRequired = 48;
}
