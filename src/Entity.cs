/*
 * Holds game-wide state in static fields, and its static constructor fills the persisted ones from
 * PlayerPrefs the first time any member is touched. Scores, tutorial and rating markers, sound
 * level and achievement markers come from stored keys named like their fields, and each falls back
 * to its default when its key is absent. The ad, login and current-score fields are never loaded
 * and restart at their initializers on each launch. Nothing here writes to PlayerPrefs, so changes
 * last across sessions only if other code saves them under the same keys.
 */
using UnityEngine;

public static class Entity 
{
    public static int BestScore;

    public static int CurrentScore;

    public static int IsTutorial;

    public static int IsRateUsAble;

    public static int IsItemMagneticAble;

    /// <summary>
    /// Float despite its prefix; the initializer and the load in the static constructor both use
    /// 0.5, so an unsaved key still yields 0.5.
    /// </summary>
    public static float IsSoundSave = 0.5f;

    public static int PlayCounter;



    /// <summary>
    /// These flags start true on every launch; no stored key overrides them.
    /// </summary>
    public static bool google_login_flag = true;

    public static bool admob_banner_flag = true;

    public static bool admob_InterstitialAd_flag = true;
    /// <summary>
    /// Starts at 0 each launch, since no stored value is read for it.
    /// </summary>
    public static int admob_InterstitialAd_counter;
    public static bool admob_rewardAd_flag = true;



    /// <summary>
    /// Each achievement marker reads the key with its own name and defaults to 0 when it was never
    /// saved.
    /// </summary>
    public static int achievement_1st_combo;
    public static int achievement_1st_block_remove;
    public static int achievement_bomberman;
    public static int achievement_miner;

    public static int achievement_5_combo_complete;
    public static int achievement_10_combo_complete;
    public static int achievement_15_combo_complete;
    public static int achievement_20_combo_complete;

    public static int achievement_elementary_level_license;
    public static int achievement_junior_level_license;
    public static int achievement_senior_level_license;
    public static int achievement_expert_level_license;

    public static int achievement_master_of_block;
    public static int achievement_god_of_block;

    public static int achievement_thank_you;
    public static int achievement_god_bless_you;
    public static int achievement_we_love_you_so_much;


    static Entity()
    {
        BestScore = PlayerPrefs.GetInt("BestScore", 0);
        PlayCounter = PlayerPrefs.GetInt("PlayCounter", 0);
        IsTutorial = PlayerPrefs.GetInt("IsTutorial", 0);
        IsRateUsAble = PlayerPrefs.GetInt("IsRateUsAble", 0);
        IsSoundSave = PlayerPrefs.GetFloat("IsSoundSave", 0.5f);
        IsItemMagneticAble = PlayerPrefs.GetInt("IsItemMagneticAble", 0);

        
        achievement_1st_combo = PlayerPrefs.GetInt("achievement_1st_combo", 0);
        achievement_1st_block_remove = PlayerPrefs.GetInt("achievement_1st_block_remove", 0);
        achievement_bomberman = PlayerPrefs.GetInt("achievement_bomberman", 0);
        achievement_miner = PlayerPrefs.GetInt("achievement_miner", 0);

        achievement_5_combo_complete = PlayerPrefs.GetInt("achievement_5_combo_complete", 0);
        achievement_10_combo_complete = PlayerPrefs.GetInt("achievement_10_combo_complete", 0);
        achievement_15_combo_complete = PlayerPrefs.GetInt("achievement_15_combo_complete", 0);
        achievement_20_combo_complete = PlayerPrefs.GetInt("achievement_20_combo_complete", 0);

        achievement_elementary_level_license = PlayerPrefs.GetInt("achievement_elementary_level_license", 0);
        achievement_junior_level_license = PlayerPrefs.GetInt("achievement_junior_level_license", 0);
        achievement_senior_level_license = PlayerPrefs.GetInt("achievement_senior_level_license", 0);
        achievement_expert_level_license = PlayerPrefs.GetInt("achievement_expert_level_license", 0);

        achievement_master_of_block = PlayerPrefs.GetInt("achievement_master_of_block", 0);
        achievement_god_of_block = PlayerPrefs.GetInt("achievement_god_of_block", 0);

        achievement_thank_you = PlayerPrefs.GetInt("achievement_thank_you", 0);
        achievement_god_bless_you = PlayerPrefs.GetInt("achievement_god_bless_you", 0);
        achievement_we_love_you_so_much = PlayerPrefs.GetInt("achievement_we_love_you_so_much", 0);

    }
}
