/*
 * Holds shared constants: a reusable one-second wait, external links, a shader texture property
 * name, trigger names, GameObject tags, scene names, preference keys and two save paths. The
 * static fields are initialized once, when the class is first used, and every caller then reads
 * those same values.
 */
using UnityEngine;

public class GameConstants
{
    /// <summary>
    /// A single instance is shared by all coroutines that yield it, instead of a new wait being
    /// allocated for each yield.
    /// </summary>
    public static WaitForSeconds OneSecondWait = new WaitForSeconds(1);

    public const string StoreUrl = "https://play.google.com/store/apps/details?id=com.example.spaceshooter";
    public const string FacebookUrl = "https://www.facebook.com/example.spaceshooter/";

    public const string MainTexProperty = "_MainTex";

    public const string FireTrigger = "fire";
    public const string UseSkillTrigger = "useSkill";
    public const string HitTrigger = "hit";
    public const string DieTrigger = "die";
    public const string PoseTrigger = "pose";
    public const string SwitchTrigger = "switch";
    public const string ActivateTrigger = "activate";
    public const string WarningEndTrigger = "warningEnd";
    public const string UpgradeTrigger = "upgrade";
    public const string OpenTrigger = "open";
    public const string AttackTrigger = "attack";
    public const string PresentTrigger = "present";

    public const string PlayerBulletHitableTag = "PlayerBulletHitable";
    public const string PlayerBulletTag = "PlayerBullet";
    public const string PlayerTag = "Player";
    public const string AiTag = "AI";
    public const string ShieldTag = "Shield";
    public const string ItemTag = "Item";
    public const string EnemyBulletHitableTag = "EnemyBulletHitable";
    public const string EnemyBulletTag = "EnemyBullet";
    public const string EnemyTag = "Enemy";

    public const string MenuSceneName = "Menu";
    public const string MainPlaySceneName = "MainPlay";
    public const string EndlessSceneName = "Endless";
    public const string TryOutSceneName = "TryOut";

    public const string StarKey = "STAR";
    public const string AchieveValueKey = "ACHIVE_VALUE";

    /// <summary>
    /// Both paths sit in the same folder under the platform's persistent data directory and differ
    /// only in the final file name.
    /// </summary>
    public static string SaveFilePath = Application.persistentDataPath + "/0a0818eb" + "/b108b4813d14";
    public static string BackupFilePath = Application.persistentDataPath + "/0a0818eb" + "/7b511611d0d2";
}
