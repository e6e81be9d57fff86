using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// attributes and newSkills stay null unless a caller supplies them, so code reading a HeroConfig
/// must allow for null.
/// </summary>
public class HeroConfig
{
    public class HERO_ATTRIBUTES
    {
        public float HP;
        public float Damage;
        public float Armor;
        public float Move;
        public float Ability;
        public float Range;

        public HERO_ATTRIBUTES(float hp, float damage, float armor, float move, float ability, float range)
        {
            HP = hp;
            Damage = damage;
            Armor = armor;
            Move = move;
            Ability = ability;
            Range = range;
        }
    }
    
    public class SKILL_REPLACE
    {
        public int index;
        //put this as string because we need to check all or only some chanracters, depending
        public string prefabName;
        public SKILL_REPLACE(int index, string prefabName)
		{
			this.index = index;
			this.prefabName = prefabName;
		}
    }
    
    //FIELDS (id to be used to find who gets modified:
    //on KYT, this is the heroId
    //on the single map editor, this is the HERO NAME
    public int level;
    public string id;
	public int skinID;
    public HERO_ATTRIBUTES attributes = null;//MASSIVE OPTIMIZATION, ONLY GIVE ME IF YOU REALLY WANT TO CHANGE STATS
    public SKILL_REPLACE[] newSkills = null;//MASSIVE OPTIMIZATION, ONLY GIVE ME IF YOU REALLY WANT TO CHANGE SHIT, DUDE

    public HeroConfig(string id, int level, int skinID, HERO_ATTRIBUTES attributes, SKILL_REPLACE[] newSkills)
	{
		this.id = id;
		this.level = level;
		this.skinID = skinID;
		this.attributes = attributes;
		this.newSkills = newSkills;
	}
}

/// <summary>
/// Map info loader. Provides all variables to control the map info
/// </summary>
public class MapInfoLoader : MonoBehaviour
{
    /// <summary>
    /// All of this map state is static. It is shared by every MapInfoLoader and keeps its values
    /// across scene loads until overwritten.
    /// </summary>
    public static int victoryBonus;
    public static bool isQuickMatch;
    public static string stageName;
    public static string unityMap;
    public static int matchTime;
	public static int id;
	
    public enum IluminationKind
    {
        DAY,
        NIGHT
    }

    /// <summary>
    /// An unassigned value reads as DAY, the first member.
    /// </summary>
    public static IluminationKind illumination;

    public enum PrimaryObjective
    {
        SOURCE,
        SURVIVAL,
        TIME_ATTACK,
        TUTORIAL
    }

    
    /// <summary>
    /// An unassigned value reads as SOURCE, the first member.
    /// </summary>
    public static PrimaryObjective primaryObjective;

    public enum SecondaryObjective
    {
        INVENCIBILITY,
        DOMINANCE,
        KEEP_TOWERS,
        ONE_TOWER_NO_DAMAGE,
        ALL_TOWERS_NO_DAMAGE,
        KILL_HERO,
        KILLING_SPREE,
        SOURCE_NO_DAMAGE
    }

    /// <summary>
    /// An unassigned secondary objective reads as INVENCIBILITY, value 0, because there is no
    /// "none" member.
    /// </summary>
    public static SecondaryObjective secondaryObjectiveOne;
    public static SecondaryObjective secondaryObjectiveTwo;
    public static string enemyHeroNameObjective;
    public static int killsHeroQuantityObjective;
    public static int killsSpreeQuantityObjective;
    public static int dominanceObjective;
    public static string secondaryDescription1;
    public static string secondaryDescription2;
    public static string secondaryBigDescription1;
    public static string secondaryBigDescription2;
    /// <summary>
    /// This is null rather than empty until a map sets it.
    /// </summary>
    public static string hint=null;

    /// <summary>
    /// This stays null until a map assigns a list, so iterating it before that throws.
    /// </summary>
    public static List<HeroConfig> enemyHeroes = null;
    
    public static string minionMeleeId;
    public static string minionRangedId;
    
    public static string enemyMinionMeleeId;
    public static string enemyMinionRangedId;
    
    public static int sourceLevel;

    public static int towerLevel;

    public static int minionLevel;
    

    public static int enemySourceLevel;
    public static int enemyTowerLevel;
    public static int enemyMinionLevel;
    public static int enemyLevelUpTimeSource;
    public static int enemyLevelUpTimeTower;
    public static int enemyLevelUpTimeMinion;
    public static int enemyLevelUpTimeHeroes;

    //ITEM WIN
	public static Rect itemWinIcon1;
	public static Rect itemWinIcon2;
	
	public static string itemWinName1;
    public static string itemWinName2;
	
	public static string itemWinDesc1;
	public static string itemWinDesc2;

    //ITEM LOSE
    public static Rect itemLoseIcon1;
	public static Rect itemLoseIcon2;
	
	public static string itemLoseName1;
	public static string itemLoseName2;
	
	public static string itemLoseDesc1;
	public static string itemLoseDesc2;
}
