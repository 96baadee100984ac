/*
 * Static helpers for a Unity game: tag-based scene lookups, camera and screen coordinate
 * conversion, angle normalisation, and the balance formulas for money, crystals, monster counts,
 * wave timing, gun stats and damage tracking. Most formulas read shared static GameState, above
 * all sCurrentLevel. GetRandomAssistGunNameForLevel and SetNewDamegeTime also write to it. The
 * wave-size helpers always use GameState.sCurrentLevel rather than a level argument, so
 * CalcLevelRealMonsterAmount, and the money and crystal totals built on it, depend on the level
 * currently being played. Several results call UnityEngine.Random, so repeated calls with the same
 * input can differ.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 定义一些通用方法
/// </summary>
[Serializable]
public class CommonFunctions {
    [NonSerialized]
    private const float DODGE_STEP = 0.042130984f;

    [NonSerialized]
    private const float CHANCE_STEP = 0.023772808f;

    /// <summary>
    /// 根据Tag返回GameObject
    /// </summary>
    public static ArrayList GetGameObjectALByTag(string tag) {
        GameObject[] gos = GameObject.FindGameObjectsWithTag(tag);
        // Copies the found objects into a non-generic ArrayList, which is the list type
        // FindClosestGameObject takes.
        return new ArrayList(gos);
    }

    public static GameObject GetGameObjectByTag(string tag) {
        return GameObject.FindWithTag(tag);
    }

    /// <summary>
    /// Looks the component up by its type name string. Returns null when no object has the tag or
    /// the object lacks that component.
    /// </summary>
    public static Component GetComponentByTag(string tag, string componentName) {
        Component component = null;
        GameObject go = GameObject.FindWithTag(tag);
        if (go != null) {
            Component c = go.GetComponent(componentName);
            if (c != null) {
                component = c;
            }
        }
        return component;
    }

    public static bool GUITextureHitTest(GUITexture texture, Vector3 position) {
        return texture.HitTest(position) ? true : false;
    }

    /// <summary>
    /// Linear scan by straight-line distance. Returns null for an empty list. On a tie the first
    /// object wins because the comparison is strict. Each element is cast to GameObject by the
    /// foreach.
    /// </summary>
    public static GameObject FindClosestGameObject(Vector3 pos, ArrayList gameObjects) {
        GameObject closestGo = null;
        float minDistance = float.PositiveInfinity;
        foreach (GameObject go in gameObjects) {
            float dis = Vector3.Distance(go.transform.position, pos);
            if (dis < minDistance) {
                minDistance = dis;
                closestGo = go;
            }
        }

        return closestGo;
    }

    /// <summary>
    /// Converts a mouse EventType value into the matching TouchPhase value so mouse input can reuse
    /// touch handling. Any other value returns 0, which is the same integer as TouchPhase.Began.
    /// </summary>
    public static int WindowsPhaseToTouchPhase(int windowsPhase) {
        int phase = 0;
        if (windowsPhase == (int)EventType.MouseDown) {
            phase = (int)TouchPhase.Began;
        }
        else if (windowsPhase == (int)EventType.MouseDrag) {
            phase = (int)TouchPhase.Moved;
        }
        else if (windowsPhase == (int)EventType.MouseUp) {
            phase = (int)TouchPhase.Ended;
        }

        return phase;
    }

    /// <summary>
    /// World坐标转换为屏幕坐标
    /// </summary>
    public static Vector2 WorldToScreenPosition(Vector3 worldPosition) {
        Vector2 screenPosition = new Vector2();
        // Without a main camera the result stays (0,0).
        if (Camera.main) {
            Vector3 position = Camera.main.WorldToScreenPoint(worldPosition);
            // Screen space has its origin at the bottom left, while GUI coordinates start at the
            // top left, so y is flipped. For example, on a 480-pixel-high screen, screen y 100
            // becomes 380.
            screenPosition = new Vector2(position.x, (Screen.height) - position.y);
        }

        return screenPosition;
    }

    /// <summary>
    /// 获取真实的角度值在（-180～ 180）
    /// </summary>
    public static float GetConvertedAngle(float angle) {
        // Maps a 0–360 angle into (-180, 180]. For example, 270 becomes -90 and 180 stays 180.
        // Values outside 0–360 are not wrapped further.
        return angle <= 180 ? angle : angle - 360;
    }

    /// <summary>
    /// 根据名称判断是否是怪兽
    /// </summary>
    public static bool IsMonster(string name) {
        // Case-sensitive substring test. For example, "BossBirthPosition" contains "Boss" but is
        // excluded by "BirthPosition", so it is not a monster.
        if ((name.Contains("Monster") || name.Contains("Boss")) &&
            !(name.Contains("BirthPosition") || name.Contains("Venom"))) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 判断是否是地形targetName
    /// </summary>
    public static bool IsTerrain(string name) {
        // Exact name match only, so "Terrain (1)" is not terrain.
        return name == "Terrain" || name == "Cube" ? true : false;
    }

    /// <summary>
    /// 根据等级计算高级枪的时间
    /// </summary>
    public static float CalcAdvGunTime(int grade) {
        // Grade 1 gives 10.
        return 9 + grade;
    }

    public static Vector3 ConvertCamPosition(Camera sourceCam, Camera targetCam, Vector3 position) {
        // Goes through viewport space (0–1 on both axes) so a point seen by one camera lands at
        // the same relative screen spot under the other camera.
        Vector3 viewportPosition = sourceCam.WorldToViewportPoint(position);
        // Raises the point by 10% of the viewport height. Passing z 0 to ViewportToWorldPoint
        // places it on the target camera's near position.
        Vector3 converVector = new Vector3(viewportPosition.x, viewportPosition.y + 0.1f, 0);
        converVector = targetCam.ViewportToWorldPoint(converVector);
        converVector.z = 0; //保证位置同在Z轴上。
        return converVector;
    }

    /// <summary>
    /// 在0～360度之间计算2个vector间的夹角
    /// </summary>
    public static float GetAngle2D(Vector2 fromVector2, Vector2 toVector2) {
        float angle = Vector2.Angle(fromVector2, toVector2);
        // The Vector2 arguments convert to Vector3 with z 0. A positive cross z means the target
        // lies counter-clockwise, so the angle is reflected to measure clockwise. For example,
        // from (1,0) to (0,1): Angle gives 90, cross z is 1, and the result is 270.
        if (Vector3.Cross(fromVector2, toVector2).z > 0) {
            angle = 360 - angle;
        }

        return angle;
    }

    /// <summary>
    /// 计算防弹衣的作用。
    /// </summary>
    /// <param name="playerArmorLevel">Player armor level.</param>
    public static float CalcArmorEffect(int playerArmorLevel) {
        return 0; //根据需求变量Player armor是没有任何用处的
    }

    public static float CalcDodgeChance(int playerDodgeLevel) {
        // Grows about 4.2% per level from 0.1 at level 1, with no upper cap. For example, level 11
        // gives about 0.151.
        return 0.1f * Mathf.Pow(1.042131f, playerDodgeLevel - 1);
    }

    public static float CalcAdvGunUpGradeChance(int level) {
        // Same growth law from 0.01 at level 1, about 2.4% per level.
        return 0.01f * Mathf.Pow(1.0237728f, level - 1);
    }

    public static float CalcAdvGunChance(int level) {
        float chance = 0.01f * Mathf.Pow(1.0237728f, level - 1);

        // The gate uses the current game level, not the level argument.
        if (GameState.sCurrentLevel < 5) {
            chance = 0;
        }

        return chance;
    }

    /// <summary>
    /// 计算total水晶數量
    /// </summary>
    public static int CalcCrystalToLevel(int level) {
        int crystals = 0;
        // Sums the per-level crystal changes for levels 1 to level-1. For example, level 11 gives
        // nine levels at +2 plus level 10 at -2, which is 16. Level 51 gives 90 - 8 - 10 = 72.
        for (int i = 1; i < level; i++) {
            int crystal_i = CalcCrystalForALevel(i);
            crystals += crystal_i;
        }

        return crystals;
    }

    /// <summary>
    /// 计算总共得到的游戏币数量，显示取决于：1.杀死的怪兽；2.游戏关卡；
    /// </summary>
    /// <returns>The to level.</returns>
    /// <param name="level">Level.</param>
    public static int CalcMoneyToLevel(int level) {
        int golds = 0;
        // Sums the earnings of every finished level, 1 to level-1. Each call re-rolls the random
        // money, so totals vary.
        for (int i = 1; i < level; i++) {
            int gold_i = CalcMoneyForALevel(i);
            golds += gold_i;
        }

        return golds;
    }

    /// <summary>
    /// 计算每个关卡game中产生的游戏币
    /// </summary>
    /// <returns>The money for a level.</returns>
    /// <param name="level">Level.</param>
    public static int CalcMoneyForALevel(int level) {
        int monster_money = 0;
        int realMonsterAmount = CalcLevelRealMonsterAmount(level);
        // Every tenth level is a boss level: the counted monsters double and a boss reward is
        // added, with bigger boss health (9000) on every fiftieth level.
        if (level % 10 == 0) {
            realMonsterAmount = realMonsterAmount * 2;
            if (level % 50 == 0) {
                monster_money += (int)CalcMonsterMoney(9000, level);
            }
            else {
                monster_money += (int)CalcMonsterMoney(3000, level);
            }
        }

        // An average monster is priced as 60 health, which the 50-shot floor in CalcMonsterMoney
        // raises to 50.
        int avrMonsterMoney = (int)CalcMonsterMoney(60, level);
        int totalKillMoney = avrMonsterMoney * realMonsterAmount;
        int baseMonsterMoney = 200;
        int stageBonus = CalcStageBonus(level);

        int killBonus = CalcKillBonus(level, realMonsterAmount);

        monster_money += totalKillMoney + baseMonsterMoney + stageBonus + killBonus;
        return monster_money;
    }

    public static float CalcMonsterMoney(float maxBlood, int level) {
        float gunDamage = 1;
        // Damage is fixed at 1, so shots needed equals health, with a floor of 50.
        float needShotToKill = gunDamage * maxBlood;
        if (needShotToKill < 50)
            needShotToKill = 50;

        // Pays 10% of the shots, randomised ±20%, then scales by the money coefficient. For
        // example, 3000 health at coefficient 1 gives 240–360.
        float monsterMoney = needShotToKill * 0.1f *
                             UnityEngine.Random.Range(0.8f, 1.2f);
        return monsterMoney * CalcMoneyCoef(level);
    }

    public static int CalcStageBonus(int level) {
        // For example, level 10 gives 20 + 120 = 140 plus the boss bonus from GameState.
        float stageBonus = 20 + level * 12;
        if (level % 10 == 0)
            stageBonus += GameState.sStageBonusForBoss;

        return (int)stageBonus;
    }

    public static int CalcKillBonus(int level, int monsters) {
        // Counts at least 20 monsters.
        if (monsters < 20)
            monsters = 20;

        // The bonus is 5 per monster scaled by the money coefficient minus 100, never below the
        // monster count. For example, 20 monsters at coefficient 1 gives 0, which is then raised
        // to 20.
        int killBonus = (int)(monsters * 5 * CalcMoneyCoef(level) - 100);
        if (killBonus < monsters)
            killBonus = monsters;

        return killBonus;
    }

    /// <summary>
    /// 计算每关产生的水晶数量
    /// </summary>
    /// <returns>The crystal for level.</returns>
    /// <param name="level">Level.</param>
    public static int CalcCrystalNum(int level) {
        int crystals = 0;
        // Boss levels award more: 4 on every fiftieth level, 2 on other tenth levels, 1 otherwise.
        if (level % 10 == 0) {
            if (level % 50 == 0)
                crystals = 4;
            else
                crystals = 2;
        }
        else {
            crystals = 1;
        }

        return crystals;
    }

    public static int CalcCrystalForALevel(int level) {
        int crystals = 0;
        // Unlike CalcCrystalNum, this table charges crystals on boss levels (-10 or -2) and gains
        // 2 elsewhere.
        if (level % 10 == 0) {
            if (level % 50 == 0)
                crystals = -10;
            else
                crystals = -2;
        }
        else {
            crystals = 2;
        }

        return crystals;
    }

    /// <summary>
    /// 计算怪兽速度的系数
    /// </summary>
    /// <returns>The monster speed coef.</returns>
    public static float CalcMonsterSpeedCoef(int level) {
        float coef = 1f;
        // Level 1 is 0.15. Levels up to 10 run 0.41–0.5. Beyond that it rises by 1/290 per level
        // to reach 1.5 at level 300, after which the cap holds. Levels of 0 or below fall into the
        // middle branch.
        if (level == 1)
            coef = 0.15f;
        else if (level <= 10)
            coef = 0.4f + level * 0.01f;
        else
            coef = 0.5f + (level - 10.0f) * 1f / 290f;

        if (coef > 1.5f)
            coef = 1.5f;

        return coef;
    }

    /// <summary>
    /// 计算Atack Wait时间系数
    /// </summary>
    /// <returns>The monster attack wait coef.</returns>
    /// <param name="level">Level.</param>
    public static float CalcMonsterAttackWaitCoef(int level) {
        float coef = 1f;

        if (level == 1)
            coef = 1.5f;
        else if (level <= 10)
            coef = 1.5f;
        else {
            // Falls linearly from 1.5 at level 10 to 0 at level 300. For example, level 155 gives
            // 0.75. Later levels would go negative and are clamped to 0.
            coef = 1.5f - (level - 10) * 1.5f / (290);
        }

        if (coef < 0)
            coef = 0;

        return coef;
    }

    /// <summary>
    /// 计算精英怪出现的概率：10关之前不出现精英怪。
    /// </summary>
    /// <returns>The elite monster chanc.</returns>
    /// <param name="level">Level.</param>
    public static float CalcEliteMonsterChance(int level) {
        float chance = 0f;
        // Rises 0.005 per level from 0 at level 10 to 0.2 at level 50, then 0.0008 per level,
        // reaching the 0.4 cap at level 300.
        if (level < 10) {
            chance = 0;
        }
        else if (level <= 50) {
            chance = 0.005f * (level - 10);
        }
        else
        {
            chance = 0.2f + 0.0008f * (level - 50);
        }

        if (chance > 0.4f)
            chance = 0.4f;

        return chance;
    }

    public static int CalcJiangYouWaveAmount() {
        int jiangYouWaveAmount = 0;
        return jiangYouWaveAmount;
    }

    /// <summary>
    /// 根据每一波怪兽的数量，计算怪兽之间的等待时间.
    /// </summary>
    /// <returns>The wave wait time.</returns>
    /// <param name="waveAmount">Monsters.</param>
    public static float CalcWaveWaitTime(int waveAmount) {
        // Starts at 1.0–1.5 seconds per monster, then adds a fixed pause that grows with wave
        // size. For example, a 4-monster wave waits 8–10 seconds.
        float waitTime = waveAmount * UnityEngine.Random.Range(1.0f, 1.5f);
        if (waveAmount == 1)
            waitTime = UnityEngine.Random.Range(2.0f, 3.0f);
        else if (waveAmount == 2)
            waitTime += 1;
        else if (waveAmount == 3)
            waitTime += 2;
        else if (waveAmount == 4)
            waitTime += 4;
        else if (waveAmount == 5)
            waitTime += 6;
        else if (waveAmount == 6)
            waitTime += 8;
        else if (waveAmount == 7)
            waitTime += 8;
        else if (waveAmount == 8)
            waitTime += 9;
        else if (waveAmount == 9)
            waitTime += 10;
        else if (waveAmount == 10)
            waitTime += 11;
        else
            waitTime += 11;

        float speedCoe = CalcMonsterSpeedCoef(GameState.sCurrentLevel);
        // Speed only shortens the wait once the coefficient exceeds 1, which happens past level
        // 160. At most it divides by 1.5.
        if (speedCoe > 1)
            waitTime = waitTime / speedCoe;

        // Level 1 gets 50% longer waits. For example, a single monster waits 3–4.5 seconds.
        if (GameState.sCurrentLevel == 1) {
            waitTime *= 1.5f;
        }

        return waitTime;
    }

    /// <summary>
    /// 根据等级选择辅助枪名字：优先显示尚未显示过的枪，否则随机选择。
    /// </summary>
    /// <returns>The random assist gun name for level.</returns>
    /// <param name="level">Level.</param>
    public static string GetRandomAssistGunNameForLevel(int level) {
        if (level < 5)
            return string.Empty;

        // Rounds level/10 to the nearest whole number and subtracts 1. For example, level 5 gives
        // 0, 14 gives 0 and 15 gives 1. The result is capped at the last gun name.
        int idx = (int)(level / 10f + 0.5f - 1);
        if (idx > Constants.sAssistanceGunNames.Count - 1)
            idx = Constants.sAssistanceGunNames.Count - 1;

        int index = 0;
        // Reveals guns one at a time: each call that finds an unrevealed gun in reach returns the
        // next one and advances the shared counter.
        if (idx > GameState.sShownGunMaxIdx) {
            index = GameState.sShownGunMaxIdx + 1;
            GameState.sShownGunMaxIdx += 1;
        }
        else {
            // The integer Random.Range excludes its upper bound, so it picks among indices below
            // idx. When idx is 0 it returns 0.
            index = UnityEngine.Random.Range(0, idx);
        }

        return (string)Constants.sAssistanceGunNames[index];
    }

    /// <summary>
    /// 根据枪的等级计算枪每次射出的子弹数目
    /// </summary>
    /// <returns>The multi shots.</returns>
    /// <param name="level">Level.</param>
    public static int CalcMultiShots(int level) {
        // Returns 0 for levels outside 1–10.
        if (level == 1)
            return 1;
        else if (level >= 2 && level <= 5)
            return 2;
        else if (level >= 6 && level <= 10)
            return 3;

        return 0;
    }

    /// <summary>
    /// 计算枪每次射击的杀伤力，其中level是枪的等级；
    /// </summary>
    /// <returns>The gun damage.</returns>
    /// <param name="level">Level.</param>
    public static int CalGunDamage(int level) {
        // Adds the unlocked default-gun tier to the gun level before scaling, and truncates to
        // int.
        return (int)(Constants.BASIC_GUN_DAMAGE + Constants.GUN_DAMAGE_INCREASE_STEP *
                     (level + CalcCurrentDefaultGunEffect()));
    }

    /// <summary>
    /// 计算枪的射击速度；
    /// </summary>
    /// <returns>The shooting speed.</returns>
    /// <param name="level">枪的等级.</param>
    public static int CalcGunFiringRate(int level) {
        return (int)(Constants.BASIC_FIRES_PER_SECOND + 5f * (level + CalcCurrentDefaultGunEffect()));
    }

    /// <summary>
    /// 计算多发射击时每颗子弹的杀伤力；
    /// </summary>
    /// <returns>The multi shot damage.</returns>
    /// <param name="level">Level.</param>
    public static float CalcMultiShotDamage(int level) {
        int bullets = CalcMultiShots(level);
        float damage = 1.0f;

        // Per-bullet damage is split so the total grows steadily. For example, level 5 gives 1.4/2
        // = 0.7, level 6 gives 1.5/3 = 0.5, and level 10 gives 2.1/3 = 0.7. Other levels keep 1.0.
        if (level == 1)
            damage = 1;
        else if (level >= 2 && level <= 5)
            damage = (1.0f + 0.1f * (level - 1)) / bullets;
        else if (level >= 6 && level <= 10)
            damage = (1.5f + 0.15f * (level - 6)) / bullets;

        return damage;
    }

    /// <summary>
    /// 读取当前默认Gun的名字
    /// </summary>
    /// <returns>The current default gune name.</returns>
    public static string CalcCurrentDefaultGuneName() {
        int i = 0;
        // Finds the first unlock level at or above the current level. If the current level exceeds
        // every entry, i equals the array length.
        for (; i < GameState.sDefaultGunUnlockLevels.Length; i++)
            if (GameState.sCurrentLevel <= GameState.sDefaultGunUnlockLevels[i])
                break;

        return "Gun_2_" + i;
    }

    /// <summary>
    /// 读取当前的GUn的效果
    /// </summary>
    /// <returns>The current default gun effect.</returns>
    public static int CalcCurrentDefaultGunEffect() {
        // Same search as CalcCurrentDefaultGuneName, so the name suffix and this effect value
        // always match.
        int i = 0;
        for (; i < GameState.sDefaultGunUnlockLevels.Length; i++)
            if (GameState.sCurrentLevel <= GameState.sDefaultGunUnlockLevels[i])
                break;

        return i;
    }

    /// <summary>
    /// 重置游戏中的UI，不再显示ForceProgress等。
    /// </summary>
    public static void ResetPlayingUI() {
        // Only sBossForceProgress is tested. The other UI fields are used without their own null
        // check.
        if (GameState.sBossForceProgress != null) {
            GameState.sBossForceProgress.SetActiveRecursively(false);
            GameState.sGunTimeProgress.SetActiveRecursively(false);
            GameState.sEliteIconContainer.Reset();
            GameState.sFatalContainer.Reset();
            GameState.sBloodBars.Reset();
            GameState.sBossComing.SetActiveRecursively(false);
            GameState.sShootTheBossNow.SetActiveRecursively(false);
            GameState.sScreenBloodsScript.Reset();
            GameState.sUnderAttack.SetActiveRecursively(false);
            GameState.sMissContainer.Reset();
        }
    }

    /// <summary>
    /// 计算两个怪兽出现要等待的时间
    /// </summary>
    /// <returns>The random monster insterval.</returns>
    /// <param name="level">Level.</param>
    public static float CalcRandomMonsterInsterval(int level) {
        // Spawn rate grows linearly with level. For example, level 1 gives about 8.82 seconds and
        // level 100 about 4.14 seconds.
        return 1.0f / (0.001293f * level + 0.11207f);
    }

    /// <summary>
    /// 根据能获得的怪兽金钱计算钱的系数。
    /// </summary>
    /// <returns>The money coef.</returns>
    /// <param name="level">Level.</param>
    public static float CalcMoneyCoef(int level) {
        // The ratio of the nominal monster count to the count actually spawned. It rescales
        // per-monster money so earnings follow the nominal count.
        return CaclLevelFakeMonsterAmount(level) * 1.0f / CalcLevelRealMonsterAmount(level);
    }

    /// <summary>
    /// 计算关卡中用于计算金钱的怪兽数量
    /// </summary>
    /// <returns>The fake money mon amount.</returns>
    /// <param name="level">Level.</param>
    public static int CaclLevelFakeMonsterAmount(int level) {
        return (int)(Constants.FIRST_LEVEL_MONSTERS + level * Constants.LEVEL_INCREASE_MONSTER_STEP);
    }

    public static int CalcLevelRealMonsterAmount(int level) {
        int realMonsterAmount = 0;

        // The five wave sizes come from the current game level, whatever level is passed.
        realMonsterAmount += CalcFirstWaveAmount();
        realMonsterAmount += CalcSecondWaveAmount();
        realMonsterAmount += CalcThirdWaveAmount();
        realMonsterAmount += CalcFourthWaveAmount();
        realMonsterAmount += CalcFifthWaveAmount();

        // Adds the random spawns expected over 90 seconds. For example, at level 1 with the
        // current level also 1, the waves give 2+2+2+3+4 = 13 and the spawns give 10, for 23.
        realMonsterAmount += (int)(90.0f / CalcRandomMonsterInsterval(level));
        return realMonsterAmount;
    }

    /// <summary>
    /// 根据波的序号计算一波中怪兽的数量
    /// </summary>
    /// <returns>The wave monster amount.</returns>
    /// <param name="amountIdx">Amount index.</param>
    public static int CalcWaveMonsterAmount(int amountIdx) {
        int amount = 0;
        // Wave indices cycle every five. Index 0, multiples of 5 and negative remainders all fall
        // to the fifth-wave size.
        amountIdx = amountIdx % 5;
        if (amountIdx == 1) {
            amount = CalcFirstWaveAmount();
        }
        else if (amountIdx == 2) {
            amount = CalcSecondWaveAmount();
        }
        else if (amountIdx == 3) {
            amount = CalcThirdWaveAmount();
        }
        else if (amountIdx == 4) {
            //第2到5关第四波使用第五波的数量
            if (GameState.sCurrentLevel > 1 && GameState.sCurrentLevel <= 5)
                amount = CalcFifthWaveAmount();
            else
                amount = CalcFourthWaveAmount();
        }
        else {
            amount = CalcFifthWaveAmount();
        }

        return amount;
    }

    /// <summary>
    /// 计算一关中波的数量；show in screen；
    /// </summary>
    /// <returns>The level wave amount.</returns>
    /// <param name="level">Level.</param>
    public static int CalcLevelWaveAmount(int level) {
        int waveAmount;
        if (level == 1)
            waveAmount = 5;
        else if (level <= 5)
            waveAmount = 4;
        else
            waveAmount = 5;

        // Boss levels override the count with 3 waves, including level 0.
        if (level % 10 == 0)
            waveAmount = 3; //BOSS波

        return waveAmount;
    }

    /// <summary>
    /// 计算一波中最多的Monster数量
    /// </summary>
    /// <returns>The most one wave monsters.</returns>
    /// <param name="level">Level.</param>
    public static int CalcMostOneWaveMonsters(int level) {
        int mostMonsters = 0;
        // Integer division makes this step-wise. For example, level 5 gives 6, level 10 gives 8,
        // level 240 gives 14, level 300 gives 15 and level 400 gives 16.
        if (level == 1)
            mostMonsters = 4;
        else if (level <= 10)
            mostMonsters = 4 + level * 4 / 10; //new content: the forst wave from 4==>8
        else if (level <= 240)
            mostMonsters = 8 + level / 40;
        else if (level <= 360)
            mostMonsters = 14 + (level - 240) / 60;
        else
            mostMonsters = 16 + (level - 360) / 80;

        return mostMonsters;
    }

    /// <summary>
    /// 计算怪兽最多一波中的怪兽的数量
    /// </summary>
    /// <returns>The peak wave amount.</returns>
    public static int CalcPeakWaveAmount() {
        int monsters = CalcMostOneWaveMonsters(GameState.sCurrentLevel);

        // The integer Random.Range excludes the upper bound, so this always returns monsters.
        return UnityEngine.Random.Range(monsters, monsters + 1);
    }

    public static int CalcFirstWaveAmount() {
        // Each wave is a fixed fraction of the peak, rounded. With a peak of 4 the waves are 2, 2,
        // 2, 3 and 4.
        return Mathf.RoundToInt(CalcPeakWaveAmount() * 0.6f);
    }

    public static int CalcSecondWaveAmount() {
        return Mathf.RoundToInt(CalcPeakWaveAmount() * 0.5f);
    }

    public static int CalcThirdWaveAmount() {
        return Mathf.RoundToInt(CalcPeakWaveAmount() * 0.5f);
    }

    public static int CalcFourthWaveAmount() {
        return Mathf.RoundToInt(CalcPeakWaveAmount() * 0.75f);
    }

    public static int CalcFifthWaveAmount() {
        return CalcPeakWaveAmount();
    }

    public static void ChangeUIToCoverCamera() {
        // Turns off the UI, UI-root and main cameras before enabling the cover camera, so only the
        // cover view renders while its animation plays.
        GameState.sUICamera.camera.active = false;
        GameState.sUIRootCamera.camera.active = false;
        GameState.sMainCamera.camera.active = false;
        GameState.sCoverCamera.camera.active = true;
        GameState.sCoverCamera.animation.Play("CameraSlowlyShifting");
    }

    /// <summary>
    /// 记录当前怪兽攻击的时间
    /// </summary>
    public static void SetNewDamegeTime() {
        // Stores the hit time in a three-slot ring buffer, overwriting the oldest slot. The index
        // cycles 0, 1, 2.
        GameState.sDamageTimeDurTwoSecArray[GameState.sDamegeTimeUpdateIndex] = Time.time;
        GameState.sDamegeTimeUpdateIndex = (GameState.sDamegeTimeUpdateIndex + 1) % 3;
    }

    /// <summary>
    /// 判断在2秒中是否有3次怪兽的攻击
    /// </summary>
    /// <returns><c>true</c>, if have three monster damage was ised, <c>false</c> otherwise.</returns>
    public static bool IsHaveThreeMonsterDamage() {
        for (int i = 0; i < 3; i++) {
            // True only when all three stored hits happened within the last 2 seconds. A single
            // older entry makes it false.
            if ((Time.time - GameState.sDamageTimeDurTwoSecArray[i]) > 2f)
                return false;
        }

        return true;
    }
}
