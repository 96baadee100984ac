/*
 * Holds the game's shared tuning values as public static fields, so any script can read them
 * without an instance. Those set from Screen.width are computed once, when the class's static
 * fields are first initialized. sAssistanceGunNames is empty (null) until Init runs, so Init must
 * be called before the list is read.
 */
using UnityEngine;
using System.Collections;

public class Constants : MonoBehaviour
{
    public static int levelSelectionRows = 1;
    public static int levelSelectionCols = 2;

    public static int levelTextureDrawNum = 4;

    public static int itemColNumPerScreen = 6;

    /// <summary>
    /// Integer division on the screen width at initialization time: an 800-pixel-wide screen gives
    /// 100 for the item size and 133 for the intervals. A later resolution change does not update
    /// these values.
    /// </summary>
    public static int itemWidth = Screen.width / 8;
    public static int itemHeight = Screen.width / 8;
    public static int intervalWidth = Screen.width / 6;
    public static int intervalHeight = Screen.width / 6;

    public static int HEAD_SHOT_NUM = 10;

    public static int GAME_TIME = 70;

    public static int TOTAL_LEVEL = 5;

    public static int KILL_ONE_CLOSEATTACKMONSTER_REWARD = 14;
    public static int KILL_ONE_DISTANCEATTACKMONSTER_REWARD = 15;
    public static int KILL_ONE_BOSS_REWARD = 16;
    public static int KILL_ONE_MONSTER_REWARD = 1;
    public static int HEAD_SHOT_REWARD = 5;
    public static int LIFE_REWARD = 1;

    /// <summary>
    /// These are two distinct flag values, 1 and 2, so code that compares against them can tell the
    /// two states apart.
    /// </summary>
    public static int ISMINE = 1;
    public static int UNLOCK = 2;

    //buy items
    public static int GUN2_PRICE = 10;
    public static int GUN3_PRICE = 20;
    public static int GUN4_PRICE = 30;

    public static int ITEMBOMB_PRICE = 100;
    public static int ITEMBLOOD_PRICE = 100;


    //upgrade items's price
    public static int LIFE_UPGRADE_PRICE = 1000;//life restore upgrade
    public static int GUN_DAMAGE_UPGRADE_PRICE = 500;//gun upgrade
    public static int GUN_FIRINGRATE_UPGRADE_PRICE = 500;//gun firing rate upgrade
    public static int GUN_MULTIPLEATTACKS_UPGRADE_PRICE = 10000;//gun multiple attacks
    public static int GUN_THE_TIME_UPGRADE_PRICE = 5000;//gun duty time increment

    /// <summary>
    /// This stays null until Init assigns a new list.
    /// </summary>
    public static ArrayList sAssistanceGunNames = null;

    public static ArrayList sCritHitGunConfig;
    public static ArrayList sHeavyGunConfig;
    public static ArrayList sFastGunConfig;
    public static ArrayList sFreezeGunConfig;
    public static ArrayList sLaserGunConfig;
    public static ArrayList sShortGunConfig;
    public static ArrayList sFireGunConfig;
    public static ArrayList sLighteningGunConfig;
	
    /// <summary>
    /// This count matches the two indices below, with 0 for bomb and 1 for blood.
    /// </summary>
    public static int ASSISTANCE_TYPES = 2;
    public static int ASSISTANCE_BLOOD_INDEX = 1; 
    public static int ASSISTANCE_BOMB_INDEX = 0;    
    /// <summary>
    /// The logo and level-selection screens use negative codes and the rest run from 1 to 10.
    /// CURRENT_UI_LOADING has no initializer, so it holds 0, which no other screen code here uses.
    /// </summary>
    public static int CURRENT_UI_LOGO = -2;
    public static int CURRENT_UI_LEVEL_SELECTION = -1;
    public static int CURRENT_UI_COVER = 1;
    public static int CURRENT_UI_PLAYING = 2;
    public static int CURRENT_UI_REWARD_CALC = 3;
    public static int CURRENT_UI_GAMEOVER = 4;
    public static int CURRENT_UI_GUNUPGRADE = 5;
    public static int CURRENT_UI_ARMORUPGRADE = 6;
    public static int CURRENT_UI_ITEMPURCHASE = 7;
    public static int CURRENT_UI_SHOP = 8;
    public static int CURRENT_UI_SHOWHELP = 9;
    public static int CURRENT_UI_GETNEWGUN = 10;

    public static int CURRENT_UI_LOADING;	
	
    public static int SHOW_SHOOT_HELP = 1;
    public static int SHOW_AIR_FORCE_ASSISTANCE_HELP = 2;
    public static int SHOW_SHOOT_MONSTER_HEAD = 3;
    public static int SHOW_SHOW_MAP_HELP = 4;
    public static int SHOW_CHARGE_HELP = 5;
    /// <summary>
    /// Fields without an initializer hold 0, because the values 6 and 7 are not assigned in this
    /// sequence.
    /// </summary>
    public static int SHOW_SPEED_GUN_HELP;
    public static int SHOW_FLAME_GUN_HELP;
    public static int SHOW_EQUIP_GUN_HELP = 8;
    public static int SHOW_GUN_TIME_HELP = 9;
    public static int SHOW_QUICKLY_MONSTER = 10;
	
    public static int SHOW_TIP_OF_BOMB = 11;
    public static int SHOW_SHORT_GUN_HELP;
    public static int SHOW_CRIT_GUN_HELP;
    public static int SHOW_LASER_GUN_HELP;
    public static int SHOW_HEAVY_POLICE_GUN_HELP;
    public static int SHOW_LIGHTING_GUN_HELP;
	
    public static float MONSTER_PLAYER_MIN_DISTANCE = 5f;

    public static int SCENE_AMOUNT = 9;
    public static float FREEZE_EFFECT_LENGTH = 5F;
    public static float BASIC_GUN_DAMAGE = 20f;
    public static float GUN_DAMAGE_INCREASE_STEP = 7f;
    public static float BASIC_FIRES_PER_SECOND = 145f;
    public static float MIN_CD_TIME = 0.1f;
    /// <summary>
    /// With no initializer this index is 0, so the gun indices run from 0 through 7.
    /// </summary>
    public static int CRITHIT_GUN_IDX;
    /// <summary>
    /// Like the item sizes, this is fixed from the screen width at initialization, so a
    /// 1280-pixel-wide screen gives 128.
    /// </summary>
    public static float BASIC_FIREGUN_RANGE = Screen.width * 0.1f;
    public static float PLAYER_SHIELD_TAKE_DAMAGER_PERCENT = 0.6f;
    public static float MONSTER_BLOOD_INCREASE_COEF = 0.13f;
    public static int TOTAL_LEVELS = 150;
    public static float MAX_PUTONGQIANG_HAND_ANIM_TIME = 0.3f;
    public static int HEAVY_GUN_IDX = 1;
    public static int FAST_GUN_IDX = 2;
    public static int FIRE_GUN_IDX = 3;
    public static int SHORT_GUN_IDX = 4;
    public static int FREEZE_GUN_IDX = 5;
    public static int LASER_GUN_IDX = 6;
    public static int LIGHTENING_GUN_IDX = 7;
    public static float GUN_LIFE_TIME = 300F;
    /// <summary>
    /// These are const, unlike the static fields above. They are compile-time constants that cannot
    /// be reassigned at runtime.
    /// </summary>
    public const int MAX_MONSTERS = 18;
    public const int FIRST_LEVEL_MONSTERS = 26;
    public const float LEVEL_INCREASE_MONSTER_STEP = 0.5F;
    public const float MIN_ONE_MONSTERS_WAIT_TIME = 1f;
    public const int MAX_ONE_MONSTERS_WAIT_TIME = 2;
    public const float BOSS_FORCE_LENGTH = 1.5f;

//ad	
    public const int AD_NOT_SHOWING = 0;
    public const int AD_SHOWING_TOP = 1;
    public const int AD_SHOWING_BOTTOM = 2;
    public const int AD_SHOWING_BOTTOM_LEFT = 3;
	
    public const int PAUSE = 0;
    public const int RESUME = 1;

    /// <summary>
    /// Each call builds a fresh list and replaces any earlier one. The list holds seven names in
    /// order, so index 0 is Assistance_Gun_3 and index 6 is Assistance_Gun_9.
    /// </summary>
    public static void Init()
    {

        sAssistanceGunNames = new ArrayList();
        sAssistanceGunNames.Add("Assistance_Gun_3");
        sAssistanceGunNames.Add("Assistance_Gun_4");
        sAssistanceGunNames.Add("Assistance_Gun_5");
        sAssistanceGunNames.Add("Assistance_Gun_6");
        sAssistanceGunNames.Add("Assistance_Gun_7");
        sAssistanceGunNames.Add("Assistance_Gun_8");
        sAssistanceGunNames.Add("Assistance_Gun_9");
    }

}
