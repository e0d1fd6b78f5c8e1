/*
 * Defines the game's data model and the config store that fills it. The model covers an
 * XML-serialized local setting, hero and monster configs with their runtime info, battle
 * attributes and a per-battle gold and kill record. Large quantities use Integer, which holds
 * base-1000 groups with the lowest group first; its display text takes unit names that
 * Manager_Data builds from the UOfM enum. MonsterConfig turns parameter lists into Integer stats
 * through the formula constructors, and ActorAttribute uses Integer arithmetic for damage and HP.
 * Manager_Data.Init must run before the loaders returned by LoadConfigAsync, and those loaders
 * must run in list order, because the sign-in loader looks up prop configs.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// XmlSerializer reads and writes this as one GS element. Fields tagged XmlAttribute become its
/// attributes, while soundVolume, dialogVolume and UIVolume have no tag and go out as child
/// elements named after the field. Deserialization starts from the parameterless constructor, so
/// any attribute missing from a saved file keeps the initializer shown here; for example, language
/// stays 1.
/// </summary>
[XmlRoot ("GS")]
public class GameSetting{
	//帐号信息
	[XmlAttribute ("Acount")]
	public string account;

	[XmlAttribute ("Password")]
	public string password;

	//账户列表
	[XmlAttribute ("AcountList")]
	public string accountList;

	//密码列表
	[XmlAttribute ("PasswordList")]
	public string passwordList;

	//登陆服务器
	[XmlAttribute ("LoginServer")]
	public int serverID;

	//一键上阵位置
	[XmlAttribute ("OneClickID")]
	public string oneClickIDs;

	//选择军团
	[XmlAttribute ("ArmyID")]
	public int armyID;

	//选择政策
	[XmlAttribute ("PolicyID")]
	public int policyID;

	//音量设置
	[XmlAttribute ("MaV")]
	public float mainVolume = 1.0f;
	
	[XmlAttribute ("MuV")]
	public float musicVolume = 1.0f;
	public float soundVolume = 1.0f;
	public float dialogVolume = 1.0f;
	public float UIVolume = 1.0f;
	
	[XmlAttribute ("Language")]
	public int language = 1;

	[XmlAttribute ("BGM")]
	public int BGM = 1;

	[XmlAttribute ("SoundEffect")]
	public int sEffect = 1;
}
/// <summary>
/// 局部数据
/// </summary>
public class Artifact{
	//圣物编号
	public int propID;
	//等级
	public int level;
	//5条属性
	public Dictionary<int, int> attribute;
	//三阶
	public ArtifactUpgradeConfig upConfig;
}
/// <summary>
/// 外传属性
/// </summary>
public class WZXCAttribute{
	//幻化编号
	public int propID;
	//等级
	public int level;
	//当前收益属性值
	public int addValue;
	//加成的属性编号
	public int addKey;
	//总经验
	public int exp;
}

/// <summary>
/// Runtime view of one hero built from a HeroConfig. It is Serializable because Copy relies on
/// BinaryFormatter, and IComparable so a list of heroes can be sorted through CompareTo.
/// </summary>
[System.Serializable]
public class HeroInfo:System.IComparable{
	public int ID;
	public bool own;
	//0站立,1死亡,2复活等待,3部分复活
	public int state;
	//阵营ID
	public int camp;
	public HeroConfig config;
	public Dictionary<int,int> attribute;
	//深度拷贝
	public HeroInfo Copy(){
		object o = new object();
		using (System.IO.Stream stream = new System.IO.MemoryStream()) {
			System.Runtime.Serialization.IFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();  
			// Writing this object to a memory stream and reading it back builds a fresh object
			// graph, so the copy gets its own config, attribute dictionary and everything they
			// reach, not the objects held in the config table. Every type reachable from the
			// fields must carry Serializable, or Serialize throws.
			formatter.Serialize (stream, this);
			// Rewinding is required: after Serialize the position is at the end of the stream, and
			// Deserialize reads from the current position.
			stream.Seek(0, System.IO.SeekOrigin.Begin);  
			o = formatter.Deserialize (stream);
			stream.Close();  
		}
		return (HeroInfo)o;
	}
	/// <summary>
	/// Sort order: owned heroes come before unowned ones, then the higher camp before the lower.
	/// Among unowned heroes of one camp, those whose lastNumber reaches the unlock propAmount come
	/// first, then those with lastNumber above 0, then the rest. Inside each group the higher rare
	/// comes first, then the lower ID. For example, two owned camp-1 heroes with rare 5 and rare 3
	/// give -1 for the rare-5 one. No branch returns 0. obj must be a HeroInfo, and unowned heroes
	/// need config.unlockCost set.
	/// </summary>
	public int CompareTo(object obj){
		HeroInfo heroInfo = obj as HeroInfo;

		if (own == heroInfo.own) {
			//解锁状态相同
			if (own) {
				//一起解锁
				if (camp == heroInfo.camp) {
					//同一阵营
					if (config.rare == heroInfo.config.rare) {
						//同一星级，比较ID
						if (ID < heroInfo.ID) {
							return -1;
						}else{
							return 1;
						}
					}else{
						//比较星级
						if (config.rare < heroInfo.config.rare) {
							return 1;
						} else {
							return -1;
						}
					}
				} else {
					//比较阵营
					if (camp < heroInfo.camp) {
						return 1;
					} else {
						return -1;
					}
				}
			} else {
				//一起没解锁
				if (camp == heroInfo.camp) {
					//同一阵营
					bool ownCost = this.config.unlockCost.lastNumber >= this.config.unlockCost.propAmount;
					bool otherCost = heroInfo.config.unlockCost.lastNumber >= heroInfo.config.unlockCost.propAmount;
					
					if (ownCost == otherCost) {
						//同一解锁状态
						if (ownCost) {
							//这两个武将种族等级应该一致就是星级一致
							if (config.rare == heroInfo.config.rare) {
								//同一星级，比较ID
								if (ID < heroInfo.ID) {
									return -1;
								}else{
									return 1;
								}
							}else{
								//比较星级
								if (config.rare < heroInfo.config.rare) {
									return 1;
								} else {
									return -1;
								}
							}
						}else{
							// ownNumberZero is true when lastNumber is above 0. Among heroes that
							// cannot unlock yet, those holding some pieces sort before those
							// holding none.
							bool ownNumberZero = this.config.unlockCost.lastNumber > 0;
							bool otherNumberZero = heroInfo.config.unlockCost.lastNumber > 0;

							if (ownNumberZero == otherNumberZero) {
							
								if (config.rare == heroInfo.config.rare) {
									//同一星级，比较ID
									if (ID < heroInfo.ID) {
										return -1;
									}else{
										return 1;
									}
								}else{
									//比较星级
									if (config.rare < heroInfo.config.rare) {
										return 1;
									} else {
										return -1;
									}
								}
							}else{
								if (ownNumberZero) {
									return -1;
								}else{
									return 1;
								}
							}
						}
					} else {
						if (ownCost) {
							return -1;
						} else {
							return 1;
						}
					}
					
				} else {
					//比较阵营
					if (camp < heroInfo.camp) {
						return 1;
					} else {
						return -1;
					}
				}
			}
		} else {
			if (own) {
				return -1;
			} else {
				return 1;
			}
		}
	}
}
/// <summary>
/// Per-level monster stats made by MonsterConfig.ConfigToInfo. Copy works like HeroInfo.Copy, so
/// Integer and MonsterConfig must be Serializable, which both are.
/// </summary>
[System.Serializable]
public class MonsterInfo{
	public int ID;
	public string resourceID;

	public Integer HP;
	public Integer ATK;
	public Integer HPRecover;
	public Integer GoldDrop;

	public MonsterConfig config;

	//深度拷贝
	public MonsterInfo Copy(){
		object o = new object();
		using (System.IO.Stream stream = new System.IO.MemoryStream()) {
			System.Runtime.Serialization.IFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();  
			formatter.Serialize (stream, this);
			stream.Seek(0, System.IO.SeekOrigin.Begin);  
			o = formatter.Deserialize (stream);
			stream.Close();  
		}
		return (MonsterInfo)o;
	}
}
public class ActorInfo{
	public int ID;
	public ActorAttribute attribute;
}
[System.Serializable]
public class SpriteAction{
	public string behaviorID;
	public ActorStatus status;

	//贴图动画播放速度 FBS=Number of frames per second
	public float FBS;
	public bool loop;
	public bool forward =true;
	public List<Sprite>spriteNames;
	public int FrameCount{
		get{ 
			return spriteNames.Count;
		}
	}
}
/// <summary>
/// 生物体的天生属性
/// </summary>
[System.Serializable]
public class ActorAttribute{
	//移动速度
	public float moveSpeed;
	//暴击率(百分比)
	public int criticalStrike;
	//暴击伤害(百分比)
	public int strikeDamage;
	//最终攻击力	占位计量符1位，数值3位
	//第2千位无效数字
	public Integer attack;
	//血量值  占位计量符1位，数值3位
	//第2千位无效数字
	public Integer HP;
	//血量值 临时态，战斗用来计算血量剩余 占位计量符1位，数值3位
	//第2千位无效数字
	public Integer currentHP;
	//恢复时间
	public float recoveInterval;
	//每次生命恢复 占位计量符1位，数值3位
	//第2千位无效数字
	public Integer HPRecover;
	//击杀掉落 占位计量符1位，数值3位
	//第2千位无效数字
	public Integer Drop;

	/// <summary>
	/// Reused by Damage. Each call replaces it with a new copy of attack, so a value returned
	/// earlier is not changed by later calls.
	/// </summary>
	Integer damage;
	/// <summary>
	/// Creates zero-valued Integers for attack, HP, currentHP and HPRecover, so IsDied, Damage and
	/// the HP helpers work on a fresh object. Drop stays null until it is assigned.
	/// </summary>
	public ActorAttribute(){
		attack = new Integer();
		HP = new Integer();
		currentHP = new Integer();
		HPRecover = new Integer();
	}
	/// <summary>
	/// Dead when currentHP is in the empty below-one form that Shift and Sub produce (unit -1), or
	/// when it has unit 0 with no group or a single group that is not above 0. Any value with unit
	/// 1 or more counts as alive.
	/// </summary>
	public bool IsDied(){
		//HP数值为空
		if (currentHP.unitOfMeasurement == -1) {
			return true;
		}
		//HP为空时,25年中数量级最小为个，0<x<1000，最大4位的数值
		if (currentHP.unitOfMeasurement == 0) {
			if(currentHP.numberList.Count ==0){
				return true;
			}else if(currentHP.numberList.Count ==1 && currentHP.numberList[0]<=0){
				return true;
			}
		}
		return false;
	}
	//返回一次物理伤害
	public Integer Damage(){
		// Starts from a copy so attack itself is never scaled.
		damage = attack.Copy ();
		// Random.Range with ints excludes the upper bound, so it yields 0 to 99 and criticalStrike
		// works as a percent chance: 0 never crits, and 100 or more always does.
		if(Random.Range (0,100)<criticalStrike){
				// Multiplying by 1000 + strikeDamage*10 and then dropping the lowest group divides
				// by 1000, giving attack*(1 + strikeDamage/100). For example, with strikeDamage 50
				// an attack of 2,400 ([400, 2]) is multiplied by 1500 and shifted back, giving
				// [600, 3], i.e. 3,600.
				damage.Multiply(1000 + strikeDamage*10);
				damage.Shift (1, false);
		}

		return damage;
	}
	//生物HP 百分比
	public int HPPercentage{
		get{ 
			// Percent of current HP to full HP, clamped to 0..100 by Integer.Percentage.
			return currentHP.Percentage (HP);
		}
	}
	/// <summary>
	/// Passes through Integer.CompareTo of current HP against full HP. It returns 0 when they are
	/// equal, -1 when current is larger and 1 when it is smaller, so full HP reads as 0.
	/// </summary>
	public int IsFullHP(){
		return currentHP.CompareTo(HP);
	}
}
/// <summary>
/// 每场战斗的金币记录
/// </summary>
public class GoldRecord{
	//使用的金币倍率倍数
	public List<Integer>goldDrop;
	//用于显示使用不同金币倍率对应的杀怪数 e.g.[100]=10 代表使用100倍率金币击杀了10只怪物
	public List<Dictionary<int,Dictionary<int,int>>>monsterKilled;
	
	/// <summary>
	/// goldDrop and monsterKilled are parallel lists. Entry i of monsterKilled maps level ID to
	/// monster ID to kill count for gold rate goldDrop[i], and the last entry belongs to the rate
	/// in use now.
	/// </summary>
	public GoldRecord(){
		goldDrop = new List<Integer>();
		monsterKilled = new List<Dictionary<int, Dictionary<int, int>>>();
	}
	
	//转换
	public GoldPackage ConvertToGoldPackage(){
		// Flattens the record into arrays. goldDrop[i] becomes IntegerData, index[i] holds the
		// running total of level entries through rate i, and levelKill lists those level entries
		// in the same order, each with parallel monsterID and number arrays.
		GoldPackage goldPackage = new GoldPackage ();
		goldPackage.goldDrop =new IntegerData[goldDrop.Count];
		for(int i=0;i<goldDrop.Count;i++){
			goldPackage.goldDrop [i]=goldDrop [i].ConvertToIntegerData();
		}
		int index =0;
		goldPackage.index = new int[goldDrop.Count];
		for(int i =0;i<monsterKilled.Count;i++){
			// Example: rate A with levels 1 and 2 and rate B with level 3 give index [2, 3]. Rate
			// i then owns levelKill from index[i-1], or from 0 for the first rate, up to
			// index[i]-1.
			index =index + monsterKilled [i].Count;
			goldPackage.index[i] = index;
		}

		// With no kills at all, levelKill is null rather than an empty array.
		if (index == 0) {
			goldPackage.levelKill = null;
		} else {
			goldPackage.levelKill = new LevelKill[index];
		
			int levelKillIndex =0;
			// Walks the dictionaries in the same order as the counting loop above, so
			// levelKillIndex fills exactly the total number of slots counted there.
			for(int i =0;i<monsterKilled.Count;i++){
				//Level
				foreach(int levelID in monsterKilled [i].Keys){
					goldPackage.levelKill [levelKillIndex] =new LevelKill ();
					goldPackage.levelKill [levelKillIndex].levelID = levelID;
					//monster
					goldPackage.levelKill [levelKillIndex].monsterID =new int[monsterKilled [i][levelID].Count];
					goldPackage.levelKill [levelKillIndex].number = new int[monsterKilled [i][levelID].Count];
				
					int monsterIndex =0;
					foreach(int monsterID in monsterKilled [i][levelID].Keys){
						goldPackage.levelKill [levelKillIndex].monsterID [monsterIndex] = monsterID;
						goldPackage.levelKill [levelKillIndex].number [monsterIndex] = monsterKilled [i] [levelID] [monsterID];
						monsterIndex ++;
					}
					levelKillIndex ++;
				}
			}
		}
		return goldPackage;
	}
	//新的伤害倍率
	public void NewGoldDrop(Integer drop){
		// FindIndex compares with ==, which on Integer is reference equality, so only the same
		// instance counts as a known rate. An equal value in a new object is appended as a fresh
		// rate.
		int index =goldDrop.FindIndex (o => {return o == drop;});
		if (index == -1) {
			goldDrop.Add (drop);
			monsterKilled.Add (new Dictionary<int, Dictionary<int, int>> ());
		}else{
			// A known rate moves to the end together with its kill counts, so MonsterKilled, which
			// writes only to the last entry, credits it again. The outer dictionary is rebuilt,
			// but the per-level dictionaries inside are the same objects.
			goldDrop.RemoveAt(index);
			goldDrop.Add(drop);

			Dictionary<int, Dictionary<int, int>>dict = new Dictionary<int, Dictionary<int, int>> ();
			foreach(int levelID in monsterKilled[index].Keys){
				dict.Add(levelID,monsterKilled[index][levelID]);
			}
			monsterKilled.RemoveAt(index);
			monsterKilled.Add(dict);
		}

	}
	//计算杀怪数量
	public void MonsterKilled(int levelID,int monsterID){
		// Counts into the last entry of monsterKilled, so NewGoldDrop must have been called first;
		// with an empty list the index is -1 and the call throws. For example, two kills of
		// monster 7 on level 3 leave [3][7] equal to 2.
		if(! monsterKilled[monsterKilled.Count-1].ContainsKey(levelID)){
			monsterKilled[monsterKilled.Count-1].Add(levelID,new Dictionary<int, int>());
		}
		if (!monsterKilled [monsterKilled.Count - 1] [levelID].ContainsKey (monsterID)) {
			monsterKilled [monsterKilled.Count - 1] [levelID].Add (monsterID, 0);
		}
		
		monsterKilled [monsterKilled.Count - 1] [levelID] [monsterID] ++;
	}
}
/// <summary>
/// Large non-negative number stored as base-1000 groups, lowest group first, with unitOfMeasurement
/// normally the index of the top group. For example, 1,234,567 is [567, 234, 1] with unit 2. Unit
/// -1 with an empty list is the below-one form that Shift and Sub produce. Most operations end by
/// calling Value to refresh the display text.
/// </summary>
[System.Serializable]
public class Integer:System.IComparable{
	/// <summary>
	/// Display text built by Value. The arithmetic reads only numberList and unitOfMeasurement,
	/// never this text.
	/// </summary>
	public string value;
	//计量范围 -1小于1 0≤x<1000 1≤x<1000000 2≤x≤1000000
	public int unitOfMeasurement;
	//数字表示 iVar = 计量单位*1000+数字
	public List<int> numberList;
	/// <summary>
	/// Zero here is a single group holding 0 with unit 0, not the empty unit -1 form; IsZero
	/// accepts both.
	/// </summary>
	public Integer(){
		unitOfMeasurement = 0;
		numberList = new List<int>();
		numberList.Add (0);
		Value ();
	}
	public Integer(int intValue){
		unitOfMeasurement = 0;
		numberList = new List<int>();

		int killo = 0;
		int subNumber = 0;

		// Each pass takes off the low three digits. For example, 1,234,567 gives groups 567, 234
		// and 1 with unit 2, while 0 gives [0] with unit 0.
		while (true) {
			killo = intValue / 1000;
			subNumber = intValue % 1000;
			numberList.Add (subNumber);

			if (killo <= 0) {
				break;
			} else {
				unitOfMeasurement++;
				intValue = killo;
			}
		}
		Value ();
	}
	public Integer(string txt){
		// Splitting on unit names leaves the digit runs, and splitting on digits leaves the unit
		// names. For example, if X is the unit name at index 1, "3X250" yields numbers ["3",
		// "250"] and units ["X"].
		string[] arrayString = txt.Split (Manager_Data .UNITOFMEASUREMENTARRAY,System.StringSplitOptions.RemoveEmptyEntries);
		string[] _arrayMeasure = txt.Split (Manager_Data.NUMBERARRAY, System.StringSplitOptions.RemoveEmptyEntries);
		unitOfMeasurement = 0;
		
		//初始化numberList
		numberList = new List<int>();
		numberList.Add (0);
		
		List<int>arrayMeasure = new List<int>();
		//查找单位
		for (int i = 0; i < _arrayMeasure.Length; i++) {
			arrayMeasure.Add(Manager_Data.UNITOFMEASUREMENT.FindIndex(s => s ==_arrayMeasure[i] ));
			if(unitOfMeasurement< arrayMeasure[i]){
				unitOfMeasurement = arrayMeasure[i];
			}
			if(numberList.Count -1 < arrayMeasure[i]){
				for(int w = numberList.Count -1;w <arrayMeasure[i] ;w ++){
					numberList.Add(0);
				}
			}
		}
		// A trailing number with no unit after it is the ones group, so index 0 is appended. With
		// more numbers than that, the text is logged and the constructor returns without calling
		// Value, leaving value unset and the groups at zero.
		if (arrayMeasure.Count < arrayString.Length) {
			if(arrayMeasure.Count == arrayString.Length -1){
				arrayMeasure.Add (0);
			}else{
				Debug.LogError("单位和数字不合理： "+txt);
				return;
			}
		}
		// Writes each number into the group its unit names, giving [250, 3] for "3X250", i.e.
		// 3,250. Parsing goes through Game.Data, so the data manager must already exist.
		for (int i = 0; i < arrayString.Length; i++) {
			if(arrayMeasure.Count > i){
				numberList[arrayMeasure[i]] = Game.Data.ConvertToInt("txt",arrayString[i]);
			}
		}
		arrayMeasure.Clear ();
		Value ();
	}
	/// <summary>
	/// 构造函数
	/// </summary>
	/// <param name="floatValue">正常的4位数 - 25年中数量级</param>
	/// <param name="UOFM">从1开始,25年中数量级对应的单位</param>
	public Integer(float floatValue, int UOFM){
		unitOfMeasurement = UOFM;
		numberList = new List<int> ();
		for (int i = 0; i <= UOFM; i++) {
			numberList.Add (0);
		}
		
		if (unitOfMeasurement == 0) {
			numberList[0] = (int)floatValue;
		} else {
			// Rounding to three decimals lets the fraction map onto the next group down. For
			// example, 1.5 with UOFM 2 gives top group 1 and next group 500, i.e. [0, 500, 1] =
			// 1,500,000. This branch writes two groups, so UOFM must be at least 1 here.
			floatValue =(float)System.Math.Round(floatValue,3);
			numberList[numberList.Count - 1] = (int)floatValue;
			numberList[numberList.Count - 2] = (int)((floatValue - (int)floatValue)* 1000);
		}
		Value ();
	}

	//公式等级系统计算属性
	//formula3 最终属性较小值，=0表示属性平淡不变化
	public Integer(List<float> formula, int level){
		// The low part is the quadratic formula[0]*level² + formula[1]*level + formula[2],
		// truncated to int. The high part is formula[3] times 10 to the power formula[5]*level, so
		// the list needs at least six entries.
		int addKeyInt = (int)(formula[0] * level * level + formula[1] * level + formula[2]);
		float mult_number = formula [5] * level;
		
		// Splits the exponent into whole thousands (kilo) and a remainder below 3 digits. For
		// example, formula[5] 0.5 at level 10 gives exponent 5, kilo 1 and floatRand =
		// formula[3]*100; with formula[3] 2 that builds [0, 200] = 200,000.
		int kilo = (int)(mult_number / 3);
		float floatRand = (formula[3]) * UnityEngine.Mathf.Pow(10, (mult_number - kilo * 3));
		// A mantissa of 1000 or more moves up one unit so Integer(float, int) receives a value
		// below 1000. For example, formula[3] 20 with exponent 5 gives 2000, stored as 2 at unit
		// 2, i.e. 2,000,000.
		if ((int)floatRand / 1000 > 0) {
			floatRand = floatRand / 1000;
			kilo++;
		}
		
		Integer addKeyIntegerLow = new Integer(addKeyInt);
		Integer addKeyIntegerHigh = new Integer (floatRand, kilo);
		
		// The low part is added only when the high part is at most four units above it; otherwise
		// the result is the high part alone.
		if (addKeyIntegerHigh.unitOfMeasurement - 4 <= addKeyIntegerLow.unitOfMeasurement) {
			addKeyIntegerHigh.Add (addKeyIntegerLow, 0);
		}
		// Copies the groups instead of keeping addKeyIntegerHigh's list, so this object owns its
		// own list.
		unitOfMeasurement = addKeyIntegerHigh.unitOfMeasurement;
		numberList = new List<int> ();
		for (int i = 0; i < addKeyIntegerHigh.numberList.Count; i++) {
			numberList.Add (addKeyIntegerHigh.numberList [i]);
		}
		Value ();
	}
	//战斗过程数值计算
	public Integer(List<Integer> formula, float pc, int level,bool breakLevel = false){
		// Same shape as the float formula but with Integer terms: low = formula[0]*level² +
		// formula[1]*level + formula[2], summed with Integer.Add.
		Integer addKeyIntegerLow =formula[0].Copy ();
		addKeyIntegerLow.Multiply (level * level);
		Integer play_level =  formula[1].Copy ();
		play_level.Multiply (level);
		addKeyIntegerLow.Add (play_level, 0);
		addKeyIntegerLow.Add (formula [2], 0);
		
		Integer addKeyIntegerHigh = formula [3].Copy ();
		float mult_number = pc * level;
		
		int kilo = (int)(mult_number / 3);
		// The fractional power of ten is scaled by 1000 to keep three decimals in an int. For
		// example, pc 0.5 at level 10 gives exponent 5, kilo 1 and floatRand 100 * 1000 = 100,000.
		int floatRand = (int)(UnityEngine.Mathf.Pow (10, (mult_number - kilo * 3)) * 1000);
		addKeyIntegerHigh.Multiply (floatRand);
		// Shifting right by kilo multiplies by 1000 per step, and the single left shift removes
		// the ×1000 scale of floatRand. In the example, formula[3] ends up multiplied by 100,000,
		// i.e. 10⁵.
		addKeyIntegerHigh.Shift (kilo, true);
		addKeyIntegerHigh.Shift (1, false);
		if (addKeyIntegerHigh.unitOfMeasurement - 4 <= addKeyIntegerLow.unitOfMeasurement) {
			addKeyIntegerHigh.Add (addKeyIntegerLow, 0);
		}
		unitOfMeasurement = addKeyIntegerHigh.unitOfMeasurement;
		numberList = new List<int> ();
		for (int i = 0; i < addKeyIntegerHigh.numberList.Count; i++) {
			numberList.Add (addKeyIntegerHigh.numberList [i]);
		}
		Value ();
	}
	//向右或向左移动
	public void Shift(int step,bool rightDirect){
		// Shifting right multiplies by 1000 per step by inserting zero groups at the low end.
		// Shifting left divides by 1000 per step by dropping the lowest groups; for example, [500,
		// 2] shifted left once becomes [2].
		if (rightDirect) {
			unitOfMeasurement += step;
			for (int i = 0; i < step; i++) {
				numberList.Insert (0, 0);
			}
		} else {
			// Shifting past the top group leaves the empty unit -1 form, which IsZero and IsDied
			// treat as zero.
			if(unitOfMeasurement<step){
				unitOfMeasurement = -1;
				numberList.Clear();
			}else{
				unitOfMeasurement -= step;
				for (int i = 0; i < step; i++) {
					numberList.RemoveAt(0);
				}
			}
		}
		Value ();
	}
	//相减
	//只有other值比自身小的时候使用
	public void Sub(Integer other,int startIndex = 0){
		

		//自身计量比other小时
		if (numberList.Count < other.numberList.Count) {
			unitOfMeasurement = -1;
			numberList.Clear();
			return;
		}

		// getOne false means the previous group borrowed 1000 and the borrow must still be taken
		// from this group. Zero groups on the way up become 999 until a non-zero group pays it.
		bool getOne = true;
		for (int i = startIndex; i < numberList.Count; i++) {
			
			if(!getOne){
				int j = i;
				while(numberList[j] == 0 && j < numberList.Count -1){
					numberList[j] = 999;
					j++;
				}
				numberList[j]--;
				getOne =true;
			}
			//other循环完毕
			if(other.numberList.Count -1 < i ){
				getOne =true;
			}else  if(other.numberList[i] == 0){
				//other对应位为0时
				getOne = true;
			}else{
				//小数
				if(numberList[i] < other.numberList[i]){
					//总计量循环完毕,相减小于0
					if (i == numberList.Count -1) {
						// A top group smaller than other's means other is larger overall, so the
						// result becomes the empty unit -1 form.
						unitOfMeasurement = -1;
						numberList.Clear();
						return;
					}
					
					getOne = false;
					// Borrow case: for [200, 1] minus [500], group 0 becomes 1200 - 500 = 700, the
					// next pass takes 1 from the top group, and after trimming the result is
					// [700], i.e. 700.
					numberList[i] = numberList[i] +1000;
				}
				
				numberList[i] = numberList[i] - other.numberList[i];
			}
		}
		// Trims zero groups from the top and sets the unit to the new top index. If every group
		// was zero, the list ends empty and the unit becomes -1.
		int top = numberList.Count;
		unitOfMeasurement = 0;
		if (top > 0) {
			for (; top != 0 && numberList[top - 1] == 0; top = numberList.Count) {
				numberList.RemoveAt (top - 1);
			}
			unitOfMeasurement = numberList.Count -1;
		}
		
		Value ();
	}
	//相加
	public void Add(Integer other,int startIndex = 0){
		// Adds group by group from startIndex with carry; groups below startIndex are left as they
		// are.
		int addOne = 0;
		//other计量
		int otherTop = other.numberList.Count;

		// The loop runs over other's groups only, growing this list with zeros when other is
		// longer.
		for (int i = startIndex; i < other.numberList.Count; i++) {
			//this计量循环超标
			if(numberList.Count-1 < i ){
				numberList.Add(0);
			}

			if (addOne != 0) {
				//前一次进1 
				numberList[i] = numberList[i] + addOne;
			}
			addOne = 0;
			//other数值
			if(other.numberList[i] != 0){
				numberList[i] =numberList[i] + other.numberList[i];
				while(numberList[i] >= 1000){
					addOne ++;
					numberList[i] -= 1000;
				}
			}
		}
		// A carry left after other's top group goes into the next group of this value. For
		// example, [999] + [1] ends the loop with [0] and carry 1; this value has no further
		// group, so 1 is appended, giving [0, 1] = 1000.
		if (addOne > 0) {
			//other计量未超标
			if(numberList.Count > otherTop){
				numberList[otherTop] = numberList[otherTop] + addOne;
				addOne = 0;
				if(numberList[otherTop] >= 1000){
					numberList[otherTop] -= 1000;
					addOne ++;
					otherTop ++;
					if(numberList.Count > otherTop){
						numberList[otherTop] = numberList[otherTop] + addOne;
					}else{
						numberList.Add(addOne);
					}
				}
			}else{
				//other计量超标
				numberList.Add(addOne);
			}
		}

		// The unit is reset from the list length, so it matches the top group afterwards, even
		// when this value started in the empty unit -1 form.
		unitOfMeasurement = numberList.Count - 1;
		
		Value ();
	}
	//只能与整型数相乘
	public void Multiply(int other){
		// Splits other into a factor below 1000 and a power of 1000. addOne counts the thousands,
		// and realFloat is other / 1000^addOne rounded to three decimals; for example, 1500 gives
		// addOne 1 and 1.5.
		int oriFloat = other;

		int license = 0;
		int addOne = 0;
		while (true) {
			license = oriFloat / 1000;
			if (license > 0) {
				addOne++;
				oriFloat = license;
			} else {
				break;
			}
		}
		
		float realFloat = other / Mathf.Pow (10.0f, 3 * addOne);
		realFloat =(float) System.Math.Round(realFloat,3);

		license = 0;
		int remainder = 0;
		float floatVar =0;
		// Multiplies each group by realFloat from the lowest group up. license carries into the
		// next group, and the fraction of a group's product, times 1000, is pushed into the group
		// below. Each product is a float, so it has float precision.
		for (int i = 0; i < numberList.Count; i++) {
			floatVar = numberList [i] * realFloat;
			
			if (i == 0) {
				remainder = 0;
				license = (int)floatVar / 1000;
				numberList [i] = (int)floatVar - 1000 * license;
			} else {

				floatVar = floatVar + license;
				remainder = (int)((floatVar - (int)floatVar) * 1000);
				
				numberList [i - 1] = numberList [i - 1] + remainder;
				
				if (numberList [i - 1] > 1000) {
					floatVar = floatVar + 1 ;
					numberList [i - 1] = numberList [i - 1] - 1000 ;
				}
				license = (int)floatVar / 1000;
				numberList [i] = (int)floatVar - 1000 * license;
			}
			// A carry out of the top group adds a new group. For example, 2,500 ([500, 2]) times
			// 3: group 0 becomes 1500, kept as 500 with carry 1; group 1 becomes 2*3 + 1 = 7; the
			// result is [500, 7].
			if (i == numberList.Count - 1 && license > 0) {
				numberList.Add (license);
				unitOfMeasurement++;
				break;
			}
		}
		// Restores the powers of 1000 split off at the start. For example, 2,500 times 1500
		// multiplies by 1.5 to get [750, 3], then shifts to [0, 750, 3] = 3,750,000.
		Shift (addOne, true);
	}
	//自身类型的相乘
	public void Multiply(Integer other){
		//待加的数
		List<Integer>intList = new List<Integer> ();
		// Long multiplication: for each group i of other, a copy of this value is shifted i groups
		// up and multiplied by that group, and the partial products are then summed. For example,
		// 2,500 times 1,002 ([2, 1]) adds 5,000 and 2,500,000.
		for(int i = 0;i < other.numberList.Count;i++){
			intList.Add(new Integer());
			intList[i] = this.Copy();
			//移动到同一量级
			intList[i].Shift(i, true);
			//量级对应的自身数值倍乘
			intList[i].Multiply(other.numberList[i]);
		}

		// This value is reset to zero only after all copies are made, so the partial products come
		// from the original value.
		numberList = new List<int> ();
		numberList.Add (0);
		unitOfMeasurement = 0;
		for(int i = 0;i < intList.Count;i++){
			this.Add(intList[i],0);
		}
	}
	/// <summary>
	/// 比较两个 Integer 数据，自身值除以 other 百分比，计量误差为0~999
	/// </summary>
	/// <param name="other">除数</param>
	public int Percentage(Integer other){
		// Compares magnitudes using only the top one or two groups on each side, so the result is
		// approximate; it is clamped to 0..100 at the end.
		int result = 0;
		//自身量级大于other量级
		if (unitOfMeasurement > other.unitOfMeasurement) {
			result = 100;
		} else {
			//自身量级等于other量级
			if(unitOfMeasurement == other.unitOfMeasurement){
				//量级为0
				if(unitOfMeasurement == 0){
					// Both values have unit 0, so the single groups divide directly; for example,
					// 40 against 80 gives 50.
					result = TopNumber () * 100 / other.TopNumber ();
				}else{
					//量级不为0
					int thisTopNumber = numberList[numberList.Count -1]*1000 + numberList[numberList.Count -2];
					int otherTopNumber = other.numberList[other.numberList.Count -1]*1000 + other.numberList[other.numberList.Count -2];

					result = thisTopNumber*100  /  otherTopNumber;
				}
			}else if(unitOfMeasurement - other.unitOfMeasurement == -1){
				// One unit below other: this side uses its top one or two groups, other uses its
				// top one or two, and the unit -1 form counts as 0.
				int thisTopNumber = 0;
				if(unitOfMeasurement == -1){
					thisTopNumber = 0;
				}else if(unitOfMeasurement == 0){
					if(numberList.Count == 0){
						thisTopNumber = 0;
			
					}else{
						thisTopNumber = numberList[numberList.Count -1];
					}
					
				}else{
					thisTopNumber = numberList[numberList.Count -1]*1000 + numberList[numberList.Count -2];
				}
				int otherTopNumber;
				if(other.numberList .Count == 1){
					otherTopNumber = other.numberList[other.numberList.Count -1];
				}else{
					otherTopNumber = other.numberList[other.numberList.Count -1]*1000 + other.numberList[other.numberList.Count -2];
				}
				
				result = thisTopNumber*100  /  otherTopNumber;
			}else{
				// Two or more units below other: any non-zero value reports 1, and zero reports 0.
				if(! this.IsZero()){
					result = 1;
				}
			}
		}
		if (result > 100) {
			result = 100;
		}
		if (result < 0) {
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Zero in either form: unit -1, or unit 0 with no group or a single 0 group. A list of zero
	/// groups under a higher unit, such as [0, 0] with unit 1, is not treated as zero.
	/// </summary>
	public bool IsZero(){
		if (unitOfMeasurement == -1) {
			return true;
		} else if (unitOfMeasurement == 0) {
			if(numberList.Count == 0){
				return true;
			}else if(numberList.Count == 1 && numberList[0] == 0){
				return true;
			}
		}
		return false;
	}
    /// <summary>
    /// Replaces the groups with a copy of list but leaves unitOfMeasurement unchanged, so Value
    /// reads the new groups at the old unit index.
    /// </summary>
    public void SetValue(List<int> list)
    {
        numberList.Clear();

        for (int i = 0; i < list.Count; i++)
        {
            numberList.Add(list[i]);
        }
        Value();
    }
    //设置显示量
    public void Value(){
		// An empty list shows "0", and a single group shows as a plain number. Otherwise only the
		// top two groups appear, each followed by its unit name (index 0 has the empty name), and
		// lower groups are not shown.
		if (numberList.Count == 0) {
			value = "0";
		} else if (numberList.Count == 1) {
			value = numberList[0].ToString();
		} else {
			// A unit beyond the list of unit names logs an error and leaves value as it was.
			if(Manager_Data.UNITOFMEASUREMENT.Count > unitOfMeasurement){
				value =  numberList[unitOfMeasurement].ToString() + Manager_Data.UNITOFMEASUREMENT[unitOfMeasurement] + numberList [unitOfMeasurement - 1].ToString() + Manager_Data.UNITOFMEASUREMENT [unitOfMeasurement - 1];
			}else{
				Debug.LogError("超出计量范围：" + unitOfMeasurement);
			}
			
		}
	}
	//获取高位数字
	public int TopNumber(){
		// The top group, or 0 for the empty form.
		if (numberList.Count > 0) {
			return numberList [numberList.Count - 1];
		} else {
			return 0;
		}
	}
	//比较两个Integer值
	public int CompareTo(object obj){
		//实现自定义数值类型的比较方法

		Integer other = obj as Integer;
		// Orders by size with the sign reversed: -1 when this value is larger, 1 when it is
		// smaller, 0 when equal, so sorting by this puts the largest first. The unit is compared
		// first, then groups from the top down; when this value has a group that other lacks at
		// the same unit, this value counts as larger.
		try{
		//自身量级大于other量级
		if (unitOfMeasurement > other.unitOfMeasurement) {
			return -1;
		} else if (unitOfMeasurement < other.unitOfMeasurement) {
			return 1;
		}else {
			//量级相同
			int resultInt = 0;
			for (int i = numberList.Count - 1; i >= 0; i--) {
				if(other.numberList.Count > i){
					if (numberList[i] > other.numberList[i]) {
						resultInt = -1;
						break;
					} else if (numberList[i] < other.numberList[i]) {
						resultInt = 1;
						break;
					}
				}else{
					resultInt = -1;
					break;
				}
			}
			return resultInt;
		}

		}catch(System.Exception e){
			// Any failure, such as a null or non-Integer obj, is rethrown as a plain Exception
			// that carries only the message.
			throw new System.Exception(e.Message);

		}
	}
	//深度拷贝
	public Integer Copy(){
		// The copy gets its own list, so arithmetic on it never touches this value; the display
		// text is copied as it is.
		Integer copy = new Integer ();
		copy.unitOfMeasurement = unitOfMeasurement;
		copy.numberList = numberList == null ? null : new List<int> (numberList);
		copy.value = value;
		return copy;
	}
	/// <summary>
	/// Packs the value for transfer: the unit -1 form becomes unit 0 with numbers null, and each
	/// group is cast to uint.
	/// </summary>
	public IntegerData ConvertToIntegerData(){
		IntegerData integerData = new IntegerData ();
		integerData.unit = (uint)(unitOfMeasurement < 0 ? 0 : unitOfMeasurement);
		integerData.numbers = null;
		if (numberList.Count > 0) {
			integerData.numbers = new List<uint>();
			for(int i=0;i<numberList.Count;i++){
				integerData.numbers.Add((uint)numberList[i]);
			}
		}
		return integerData;
	}
}
/// <summary>
/// Each string constant and its Color property hold the same color, the string in hex and the
/// property as channels over 255. Each property builds a new opaque Color on every read.
/// </summary>
public class ColorDefine{
	public const string stringBlackText =  "#291a10";
	public static Color colorBlackText{
		get{
			return new Color (41.0f / 255.0f, 26.0f / 255.0f, 16.0f / 255.0f,1);
		}
	}
	
	public const string stringWhiteText =  "#fbe8bf";
	public static Color colorWhiteText{
		get{
			return new Color (251.0f / 255.0f, 232.0f / 255.0f, 191.0f / 255.0f,1);
		}
	}
	
	public const string stringGrayText =  "#4d1a12";
	public static Color colorGrayText{
		get{
			return new Color (77.0f / 255.0f, 26.0f / 255.0f, 18.0f / 255.0f,1);
		}
	}
	
	public const string stringYellowText =  "#ffb856";
	public static Color colorYellowText{
		get{
			return new Color (255.0f / 255.0f, 184.0f / 255.0f, 86.0f / 255.0f,1);
		}
	}
	
	public const string stringHuiSeText =  "#765e45";
	public static Color colorHuiSeText{
		get{
			return new Color (118.0f / 255.0f, 94.0f / 255.0f, 69.0f / 255.0f,1);
		}
	}
	
	public const string stringOrangeText =  "#ffc950";
	public static Color colorOrangeText{
		get{
			return new Color (255.0f / 255.0f, 201.0f / 255.0f, 80.0f / 255.0f,1);
		}
	}
	
	public const string stringRedText =  "#ff4038";
	public static Color colorRedText{
		get{
			return new Color (255.0f / 255.0f, 64.0f / 255.0f, 56.0f / 255.0f,1);
		}
	}

	public const string stringGreenText =  "#46c500";
	public static Color colorGreenText{
		get{
			return new Color (70.0f / 255.0f, 197.0f / 255.0f, 0.0f / 255.0f,1);
		}
	}
	
	
	public const string stringBlueText =  "#0bdef4";
	public static Color colorBlueText{
		get{
			return new Color (11.0f / 255.0f, 222.0f / 255.0f, 244.0f / 255.0f,1);
		}
	}

	public const string stringPurpleText =  "#cc6bff";
	public static Color colorPurpleText{
		get{
			return new Color (204.0f / 255.0f, 107.0f / 255.0f, 255.0f / 255.0f,1);
		}
	}
	
	public const string stringButtonNormalText =  "#570c00";
	public static Color colorButtonNormalText{
		get{
			return new Color (87.0f/ 255.0f, 12.0f/ 255.0f, 0.0f/ 255.0f,1);
		}
	}
	
	public const string stringButtonHighText =  "#b3250e";
	public static Color colorButtonHighText{
		get{
			return new Color (179.0f/ 255.0f, 37.0f/ 255.0f, 14.0f/ 255.0f,1);
		}
	}
}
/// <summary>
/// UI sprite names. HeroQulity maps keys made of "rare" plus a star number to a portrait frame
/// sprite.
/// </summary>
public class SpriteDefine{
	public const string buttonGreenNor ="Button_LvSe_Nor";
	public const string buttonGrayNor ="Button_HuiSe_Nor";
	public const string buttonGreenLar ="Button_LvSe_Lar";
	public const string buttonGrayLar ="Button_HuiSe_Lar";
	public const string buttonGreenLong ="Button_LvSe_Long";
	public const string buttonGrayLong ="Button_HuiSe_Long";
	public const string gold ="1";
	public const string diamond ="2";

	//按角色的种族和星级显示相应的头像框
	public static Dictionary<string,string> HeroQulity = new Dictionary<string, string>(){
		{"rare1","Frame_TouXiang_BaiSe"},
		{"rare2","Frame_TouXiang_LvSe"},
		{"rare3","Frame_TouXiang_LanSe"},
		{"rare4","Frame_TouXiang_ZiSe"},
		{"rare5","Frame_TouXiang_ChengSe"}
	};
}
public class LanguageSettingConfig{
	//语言编号
	public int ID;
	//语言标志
	public string language;
	//对应假字体名
	public string TTFName;
	//对应字体图集名
	public string altasName;
	//简写
	public string abbreviatio;
	//标题大小
	public int titleFontSize;
	//描述大小
	public int descriptionFontSize;
	//提示文字大小
	public int noticeFontSize;
	//单字对应最佳距离
	public int spaceBetweenNumber;
	//自定义字符间距
	public int spaceX;
	//自定义行间距
	public int spaceY;
}
/// <summary>
/// One blocked word. firstChar lets GetMaskString skip the word cheaply when that character does
/// not appear in the text.
/// </summary>
public class MaskWorkConfig{
	//关键字的第一个字符
	public char firstChar;
	//包含关键字的整个字符串
	public string words;
}

/// <summary>
/// Defaults used by Manager_Data through ExtraSet. SpeedUpCost charges speedUpCostAmount for each
/// started speedUpCostPerInterval seconds, i.e. 2 per 600 seconds.
/// </summary>
public class ExtraSettingConfig{
	//服务器开服时间
	public System.DateTime serversOpenTime;
	public int maxPhysical = 120;
	public int speedUpCostAmount;
	public int physicalRecoverInterval =10;
	public int speedUpCostPerInterval;
	
	public ExtraSettingConfig(){
		speedUpCostAmount =2;
		speedUpCostPerInterval = 10*60;
	}
}
public class SystemUnlockConfig{
	public int ID;
	public int systemID;
	public string name;
	public TaskAim unlockDetail;
	public string describe;
	public bool ok;
}
[System.Serializable]
public class BuffConfig{
	//buffID
	public int ID;
	//buff属性加减类型
	public int type;
	//属性ID
	public int addKey;
}
public class SkillConfig{
	//技能ID
	public int ID;
	//技能名
	public string name;
	//技能类型 属性加减类型
	public int type;
	//技能图标
	public string sprite;
	public Dictionary<int,int>dict;
	//cd 冷却时间
	public float coolDown;
	//技能计时（只用作当前技能计时，不在配表中设置）
	public float timer;
	//buff提升类型
	public int buffAddType;
}
public class ShopConfig{
	//商品编号
	public int ID;
	//购买类型 附带一个参数
	public int type;
	public string  parameter;
	//商品名
	public string name;
	//商品图片
	public string sprite;
	//该商品是否已开启
	public bool open;
	//商品价格
	public PropData cost;
	public Integer costAmount;
	//限购类型
	public int limitType;
	//限购数量
	public int limitAmount;
	//购买金币buffID
	public int buffID;
	//限时剩余时间
	public float timeLeft;
}
public class AreaConfig{
	//关卡id
	public int levelID;
	//刷怪表
	public List<int> bornPoint;
	//组队信息
	public List<int> monsterGroup;
	//首次掉落
	public List<DropDetail> firstDrop;
	//再次掉落
	public List<DropDetail> rechallengeDrop;
	/// <summary>
	/// All lists start empty, so table code can add to them without null checks.
	/// </summary>
	public AreaConfig(){
		bornPoint = new List<int>();
		monsterGroup = new List<int> ();
		firstDrop = new List<DropDetail> ();
		rechallengeDrop = new List<DropDetail>();
	}
}
public class CopyConfig{
	//地图id
	public int mapID;
	//副本编号 battleType
	public int type;
	//解锁条件
	public string condition;
	//进入花费
		public Dictionary<int,int>enterDict;
}
/// <summary>
/// One row of the HeroConfig table, filled by LoadHeroConfig, which also calls Init to set Inited.
/// own and newItem hold per-player flags on the same object.
/// </summary>
[System.Serializable]
public class HeroConfig{
	//角色ID
	public int ID;
	//角色名字、角色界面属性
	public string describe;
	//角色头像、出阵的头像和血条、角色界面属性
	public string sprite;
	//角色预制体
	public string resourceID;
	//星级
	public int rare;
	//阵营
	public int camp;
	//解锁消费物开启/产生ID的icon
	public PropData unlockCost;
	//血量ID、角色界面属性
	public Dictionary<int,int> attribute;
	//技能ID
	public List<int>skills;
	//角色配表文件初始化完毕
	public bool Inited;
	//是否拥有
	public bool own;
	//新获得的武将
	public bool newItem;
	public void Init(){
		Inited = true;
	}
	//为战斗安排的武将的数据模型
	public HeroInfo ConfigToInfo(int level){
		HeroInfo heroInfo = new HeroInfo ();
		// The info keeps a reference to this table object, not a copy, so config fields such as
		// own and newItem are shared with every HeroInfo built from it. attribute on the info
		// stays null.
		heroInfo.config = this;
		heroInfo.ID = ID;
		return heroInfo;
	}
}
/// <summary>
/// Each parameter list feeds Integer(List&lt;float&gt;, int), so it needs at least six entries:
/// three for the quadratic part, plus formula[3] and formula[5] for the power-of-ten part.
/// </summary>
[System.Serializable]
public class MonsterConfig{
	public int ID;
	public string name;
	public int type;

	//血量属性的计算参数
	public List<float> HPParameters;
	//回血属性的计算参数
	public List<float> RecoverParameters;
	//攻击属性的计算参数
	public List<float> ATKParameters;
	//金币掉落属性的计算参数
	public List<float> DPParameters;
	//回血间隔
	public int recoverInterval;
	//攻击间隔
	public float coolDown;
	//资源（图片名称）
	public string resourceID;

	//转换成模型数据
	public MonsterInfo ConfigToInfo(int level){
		MonsterInfo monsterInfo = new MonsterInfo ();
		monsterInfo.ID = ID;
		monsterInfo.config = this;
		monsterInfo.resourceID = monsterInfo.config.resourceID;
		// Stats are recomputed as new Integers on every call; the info shares this config object.
		monsterInfo.HP = new Integer(HPParameters,level);
		monsterInfo.ATK = new Integer(ATKParameters,level);
		monsterInfo.HPRecover = new Integer(RecoverParameters,level);
		monsterInfo.GoldDrop = new Integer(DPParameters,level);

		return monsterInfo;
	}

}
public class MonsterGroupConfig{
	//怪物组编号
	public int groupID;
	//怪物列表
	public List<int> monsterIDs;
}
public class FateConfig{
	//羁绊ID
	public int ID;
	//羁绊名字
	public string name;
	//主武将ID
	public int heroID;
	//已激活武将ID
	public List<int>linkedHeroIDs;
	//已激活武将的拥有状态
	public List<bool> ownList;
	//属性编号
	public int attriID;
	//羁绊生效机制
	public int attriAmount;

	public FateConfig(){
		linkedHeroIDs = new List<int> ();
		ownList = new List<bool> ();
		
	}
}

/// <summary>
/// Holds the config tables (CSV files under Resources/Data/ConfigData, one loader each) and the
/// local game setting. Cells that hold several values use ';' between items and ':' inside an
/// item, e.g. a prop dictionary "1:100;2:50", a PropData "2501:10" and a TaskAim "type:M:N".
/// </summary>
public class Manager_Data
{
	//计量单位: index = unit, "" for none
	public static List<string> UNITOFMEASUREMENT;
	//计量单位, the longest first so that "aa" is split before "a"
	public static string[] UNITOFMEASUREMENTARRAY;
	/// <summary>
	/// Splitting text on these digits leaves only the unit names, which Integer(string) needs.
	/// </summary>
	public static string[] NUMBERARRAY = new string[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" };

	/// <summary>
	/// Builds the unit names once for the type. Index 0 is the empty name for the ones group, and
	/// index n is the nth UOfM name in value order, so a unit index from Integer maps straight to
	/// its name.
	/// </summary>
	static Manager_Data()
	{
		UNITOFMEASUREMENT = new List<string> ();
		UNITOFMEASUREMENT.Add ("");
		System.Array values = System.Enum.GetValues (typeof(UOfM));
		// Sorting by underlying value fixes which index each name gets.
		System.Array.Sort (values);
		foreach (UOfM unit in values) {
			UNITOFMEASUREMENT.Add (unit.ToString ());
		}
		// The empty name at index 0 is left out of the split array.
		List<string> units = UNITOFMEASUREMENT.GetRange (1, UNITOFMEASUREMENT.Count - 1);
		units.Sort ((a, b) => b.Length.CompareTo (a.Length));
		UNITOFMEASUREMENTARRAY = units.ToArray ();
	}

	/// <summary>
	/// Read and written through Game.Resource local data under this name.
	/// </summary>
	const string gameSettingFile = "GameSetting.xml";

	/// <summary>
	/// Init sets this to false; none of the loaders in this class change it.
	/// </summary>
	public bool ConfigLoaded { get; set; }
	public ExtraSettingConfig ExtraSet;
	//AssetBundleType名 -> 包文件名(不含.rp)
	public Dictionary<string, string> AssetBundleConfig;

	Dictionary<int, PropConfig> mPropConfig;
	Dictionary<int, EventConfig> mEventConfig;
	Dictionary<int, EventTimeConfig> mEventTimeConfig;
	Dictionary<int, EventCountConfig> mEventCountConfig;
	Dictionary<int, ActivitySettingConfig> mActivitySettingConfig;
	List<ActivityRewardConfigOfSignIn> mActivityRewardSignIn;
	List<ActivityRewardConfigOfList> mActivityRewardList;
	List<ActivityRewardConfigOfBuy> mActivityRewardBuy;
	Dictionary<int, TaskConfig> mTaskConfig;
	Dictionary<int, HeroConfig> mHeroConfig;
	Dictionary<int, MonsterConfig> mMonsterConfig;
	Dictionary<int, UnlockCostConfig> mUnlockCostConfig;
	Dictionary<int, ExchangeConfig> mExchangeConfig;
	List<ArtifactUpgradeConfig> mArtifactUpgradeConfig;
	List<WZXCAttributeConfig> mWZXCAttributeConfig;
	List<MaskWorkConfig> mMaskWorkConfig;
	List<PlayerNameConfig> mPlayerNameConfig;
	List<SignRewardConfig> mSignRewardConfig;
	List<RankRewardConfig> mRankRewardConfig;
	Dictionary<int, MailConfig> mMailConfig;
	List<ChargeConfig> mChargeConfig;
	Dictionary<int, BuffConfig> mBuffConfig;
	Dictionary<int, RandomEventConfig> mRandomEventConfig;
	List<EquipSuitConfig> mEquipSuitConfig;
	List<BattleFieldConfig> mBattleFieldConfig;
	List<GuideStep> mGuideConfig;
	Dictionary<int, FightOrderConfig> mFightOrderConfig;

	/// <summary>
	/// Must run before the loaders and lookups. It creates every table empty, resets ConfigLoaded,
	/// and maps each AssetBundleType name to itself as the default bundle file name. Calling it
	/// again drops all loaded tables.
	/// </summary>
	public void Init()
	{
		ConfigLoaded = false;
		ExtraSet = new ExtraSettingConfig ();
		AssetBundleConfig = new Dictionary<string, string> ();
		foreach (string name in System.Enum.GetNames(typeof(AssetBundleType))) {
			AssetBundleConfig.Add (name, name);
		}

		mPropConfig = new Dictionary<int, PropConfig> ();
		mEventConfig = new Dictionary<int, EventConfig> ();
		mEventTimeConfig = new Dictionary<int, EventTimeConfig> ();
		mEventCountConfig = new Dictionary<int, EventCountConfig> ();
		mActivitySettingConfig = new Dictionary<int, ActivitySettingConfig> ();
		mActivityRewardSignIn = new List<ActivityRewardConfigOfSignIn> ();
		mActivityRewardList = new List<ActivityRewardConfigOfList> ();
		mActivityRewardBuy = new List<ActivityRewardConfigOfBuy> ();
		mTaskConfig = new Dictionary<int, TaskConfig> ();
		mHeroConfig = new Dictionary<int, HeroConfig> ();
		mMonsterConfig = new Dictionary<int, MonsterConfig> ();
		mUnlockCostConfig = new Dictionary<int, UnlockCostConfig> ();
		mExchangeConfig = new Dictionary<int, ExchangeConfig> ();
		mArtifactUpgradeConfig = new List<ArtifactUpgradeConfig> ();
		mWZXCAttributeConfig = new List<WZXCAttributeConfig> ();
		mMaskWorkConfig = new List<MaskWorkConfig> ();
		mPlayerNameConfig = new List<PlayerNameConfig> ();
		mSignRewardConfig = new List<SignRewardConfig> ();
		mRankRewardConfig = new List<RankRewardConfig> ();
		mMailConfig = new Dictionary<int, MailConfig> ();
		mChargeConfig = new List<ChargeConfig> ();
		mBuffConfig = new Dictionary<int, BuffConfig> ();
		mRandomEventConfig = new Dictionary<int, RandomEventConfig> ();
		mEquipSuitConfig = new List<EquipSuitConfig> ();
		mBattleFieldConfig = new List<BattleFieldConfig> ();
		mGuideConfig = new List<GuideStep> ();
		mFightOrderConfig = new Dictionary<int, FightOrderConfig> ();
	}

	#region GameSetting
	/// <summary>
	/// Replaces Game.Setting only when the file exists, is non-empty and parses. Otherwise
	/// Game.Setting keeps whatever it held, and a parse failure is logged.
	/// </summary>
	public void LoadGameSetting()
	{
		string data;
		if (Game.Resource.LoadLocalData (gameSettingFile, out data) && !string.IsNullOrEmpty (data)) {
			try {
				XmlSerializer serializer = new XmlSerializer (typeof(GameSetting));
				using (System.IO.StringReader reader = new System.IO.StringReader (data)) {
					Game.Setting = (GameSetting)serializer.Deserialize (reader);
				}
			} catch (System.Exception e) {
				Debug.LogError ("GameSetting: " + e.Message);
			}
		}
	}

	/// <summary>
	/// Writes the whole Game.Setting as XML over the previous file.
	/// </summary>
	public void SaveGameSetting()
	{
		XmlSerializer serializer = new XmlSerializer (typeof(GameSetting));
		using (System.IO.StringWriter writer = new System.IO.StringWriter ()) {
			serializer.Serialize (writer, Game.Setting);
			Game.Resource.SaveLocalData (gameSettingFile, writer.ToString ());
		}
	}
	#endregion

	#region 读表
	/// <summary>
	/// One loader per table, in the order Panel_Start runs them.
	/// </summary>
	public List<Callback> LoadConfigAsync()
	{
		// Returns the loaders as delegates without running them, so the caller decides when each
		// one runs. Order matters: LoadSignRewardConfig looks up prop configs, so LoadPropConfig
		// must run before it.
		return new List<Callback> {
			LoadPropConfig,
			LoadEventConfig,
			LoadEventTimeConfig,
			LoadEventCountConfig,
			LoadActivitySettingConfig,
			LoadActivityRewardConfigOfSignIn,
			LoadActivityRewardConfigOfList,
			LoadActivityRewardConfigOfBuy,
			LoadTaskConfig,
			LoadHeroConfig,
			LoadMonsterConfig,
			LoadUnlockCostConfig,
			LoadExchangeConfig,
			LoadArtifactUpgradeConfig,
			LoadWZXCAttributeConfig,
			LoadMaskWorkConfig,
			LoadPlayerNameConfig,
			LoadSignRewardConfig,
			LoadRankRewardConfig,
			LoadMailConfig,
			LoadChargeConfig,
			LoadBuffConfig,
			LoadRandomEventConfig,
			LoadEquipSuitConfig,
			LoadBattleFieldConfig,
			LoadGuideConfig,
			LoadFightOrderConfig,
		};
	}

	/// <summary>
	/// Each row is a map from column name to value produced by CSVReader; the table text comes from
	/// ConfigData/ under the config resource type.
	/// </summary>
	List<Dictionary<string, object>> ReadTable(string tableName)
	{
		return CSVReader.Read (Game.Resource.LoadText (ResourceType.Config, "ConfigData/", tableName));
	}

	/// <summary>
	/// A missing column reads as an empty string, which the converters turn into 0, an empty list,
	/// an empty dictionary or null.
	/// </summary>
	static string Cell(Dictionary<string, object> row, string key)
	{
		if (!row.ContainsKey (key)) {
			return "";
		}
		return System.Convert.ToString (row [key], System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Empty text gives 0. Text that is not an integer is logged with the field name and also gives
	/// 0, since TryParse leaves value at 0 on failure.
	/// </summary>
	public int ConvertToInt(string field, string text)
	{
		if (string.IsNullOrEmpty (text)) {
			return 0;
		}
		int value;
		if (!int.TryParse (text, out value)) {
			Debug.LogError (field + " 不是整数: " + text);
		}
		return value;
	}

	/// <summary>
	/// The column name doubles as the field name in the error log.
	/// </summary>
	int Int(Dictionary<string, object> row, string key)
	{
		return ConvertToInt (key, Cell (row, key));
	}

	/// <summary>
	/// Integers separated by ';'; empty entries are skipped, so "1;;2;" gives [1, 2].
	/// </summary>
	List<int> IntList(string text)
	{
		List<int> list = new List<int> ();
		foreach (string s in text.Split(new char[]{';'}, System.StringSplitOptions.RemoveEmptyEntries)) {
			list.Add (ConvertToInt ("list", s));
		}
		return list;
	}

	/// <summary>
	/// Unlike the integer helpers, a bad number throws from float.Parse instead of being logged as
	/// 0. Invariant culture keeps '.' as the decimal point.
	/// </summary>
	List<float> FloatList(string text)
	{
		List<float> list = new List<float> ();
		foreach (string s in text.Split(new char[]{';'}, System.StringSplitOptions.RemoveEmptyEntries)) {
			list.Add (float.Parse (s, System.Globalization.CultureInfo.InvariantCulture));
		}
		return list;
	}

	/// <summary>
	/// Parses "key:value;key:value", e.g. "1:100;2:50" gives {1:100, 2:50}. An item without ':'
	/// throws on pair[1], and a repeated key throws from Dictionary.Add.
	/// </summary>
	Dictionary<int, int> IntDict(string text)
	{
		Dictionary<int, int> dict = new Dictionary<int, int> ();
		foreach (string s in text.Split(new char[]{';'}, System.StringSplitOptions.RemoveEmptyEntries)) {
			string[] pair = s.Split (':');
			dict.Add (ConvertToInt ("key", pair [0]), ConvertToInt ("value", pair [1]));
		}
		return dict;
	}

	//"propID:amount", null when empty
	PropData Prop(string text)
	{
		if (string.IsNullOrEmpty (text)) {
			return null;
		}
		// Needs both parts; a cell with no ':' throws on pair[1].
		string[] pair = text.Split (':');
		PropData prop = new PropData ();
		prop.propID = ConvertToInt ("propID", pair [0]);
		prop.propAmount = ConvertToInt ("propAmount", pair [1]);
		return prop;
	}

	//"type:M:N", null when empty
	TaskAim Aim(string text)
	{
		if (string.IsNullOrEmpty (text)) {
			return null;
		}
		// Needs all three parts; for example, "1:10:3" gives type 1, M 10 and N 3.
		string[] parts = text.Split (':');
		TaskAim aim = new TaskAim ();
		aim.type = ConvertToInt ("type", parts [0]);
		aim.M = ConvertToInt ("M", parts [1]);
		aim.N = ConvertToInt ("N", parts [2]);
		return aim;
	}

	void LoadPropConfig()
	{
		foreach (Dictionary<string, object> row in ReadTable("PropConfig")) {
			PropConfig config = new PropConfig ();
			config.ID = Int (row, "ID");
			config.name = Cell (row, "name");
			config.describe = Cell (row, "describe");
			config.income = Cell (row, "income");
			config.sprite = Cell (row, "sprite");
			config.type = Int (row, "type");
			config.quality = Int (row, "quality");
			config.camp = Int (row, "camp");
			config.position = Int (row, "position");
			config.maxAmount = Int (row, "maxAmount");
			config.buff = IntDict (Cell (row, "buff"));
			config.skill = IntList (Cell (row, "skill"));
			config.sellReward = IntDict (Cell (row, "sellReward"));
			config.shortNotice = Cell (row, "shortNotice");
			config.attribute = IntDict (Cell (row, "attribute"));
			// Dictionary.Add throws on a repeated ID, so the key column of every table loaded into
			// a dictionary must be unique.
			mPropConfig.Add (config.ID, config);
		}
	}

	void LoadEventConfig()
	{
		foreach (Dictionary<string, object> row in ReadTable("EventConfig")) {
			EventConfig config = new EventConfig ();
			config.eventID = Int (row, "eventID");
			config.type = Int (row, "type");
			config.type2 = Int (row, "type2");
			config.connectID = Int (row, "connectID");
			config.timeConfigID = Int (row, "timeConfigID");
			config.countConfigID = Int (row, "countConfigID");
			config.propCost = IntDict (Cell (row, "propCost"));
			config.propReward = IntDict (Cell (row, "propReward"));
			config.positionID = Int (row, "positionID");
			config.name = Cell (row, "name");
			config.describe = Cell (row, "describe");
			mEventConfig.Add (config.eventID, config);
		}
	}

	void LoadEventTimeConfig()
	{
		foreach (Dictionary<string, object> row in ReadTable("EventTimeConfig")) {
			EventTimeConfig config = new EventTimeConfig ();
			config.timeID = Int (row, "timeID");
			config.describe = Cell (row, "describe");
			config.type = Int (row, "type");
			config.parameter1 = Int (row, "parameter1");
			config.intList = IntList (Cell (row, "intList"));
			config.parameter2 = Int (row, "parameter2");
			config.totalTime = Int (row, "totalTime");
			config.eventID = Int (row, "eventID");
			mEventTimeConfig.Add (config.timeID, config);
		}
	}

	void LoadEventCountConfig()
	{
		foreach (Dictionary<string, object> row in ReadTable("EventCountConfig")) {
			EventCountConfig config = new EventCountConfig ();
			config.countID = Int (row, "countID");
			config.describe = Cell (row, "describe");
			config.limitAmount = Int (row, "limitAmount");
			config.freeAmount = Int (row, "freeAmount");
			config.buyLimit = Int (row, "buyLimit");
			config.timeConfigID = Int (row, "timeConfigID");
			config.shopID = Int (row, "shopID");
			mEventCountConfig.Add (config.countID, config);
		}
	}

	void LoadActivitySettingConfig()
	{
		foreach (Dictionary<string, object> row in ReadTable("ActivitySettingConfig")) {
			ActivitySettingConfig config = new ActivitySettingConfig ();
			config.ID = Int (row, "ID");
			// Table integers are cast straight to the enums; a value with no matching member stays
			// a plain number and falls through the switch in GetActivityRewardConfigIDList.
			config.activityType = (ActivityType)Int (row, "activityType");
			config.rewardType = (ActivityRewardType)Int (row, "rewardType");
			config.textureLabel1 = Cell (row, "textureLabel1");
			config.textureLabel2 = Cell (row, "textureLabel2");
			// Each ';'-separated item is one "type:M:N" aim, appended to the list the config
			// already holds.
			foreach (string aim in Cell(row, "taskAims").Split(new char[]{';'}, System.StringSplitOptions.RemoveEmptyEntries)) {
				config.taskAims.Add (Aim (aim));
			}
			config.unlockCondition = IntDict (Cell (row, "unlockCondition"));
			config.startTime = Int (row, "startTime");
			config.endTime = Int (row, "endTime");
			mActivitySettingConfig.Add (config.ID, config);
		}
	}

	void LoadActivityRewardConfigOfSignIn()
	{
		foreach (Dictionary<string, object> row in ReadTable("ActivityRewardConfigOfSignIn")) {
			ActivityRewardConfigOfSignIn config = new ActivityRewardConfigOfSignIn ();
			config.ID = Int (row, "ID");
			config.configID = Int (row, "configID");
			config.index = Int (row, "index");
			config.taskAim = Aim (Cell (row, "taskAim"));
			// Any non-zero value means true.
			config.get = Int (row, "get") != 0;
			config.rewardProps = IntDict (Cell (row, "rewardProps"));
			mActivityRewardSignIn.Add (config);
		}
	}

	void LoadActivityRewardConfigOfList()
	{
		foreach (Dictionary<string, object> row in ReadTable("ActivityRewardConfigOfList")) {
			ActivityRewardConfigOfList config = new ActivityRewardConfigOfList ();
			config.ID = Int (row, "ID");
			config.configID = Int (row, "configID");
			config.index = Int (row, "index");
			config.taskAim = Aim (Cell (row, "taskAim"));
			config.rewardProps = IntDict (Cell (row, "rewardProps"));
			mActivityRewardList.Add (config);
		}
	}

	void LoadActivityRewardConfigOfBuy()
	{
		foreach (Dictionary<string, object> row in ReadTable("ActivityRewardConfigOfBuy")) {
			ActivityRewardConfigOfBuy config = new ActivityRewardConfigOfBuy ();
			config.ID = Int (row, "ID");
			config.configID = Int (row, "configID");
			config.index = Int (row, "index");
			config.discount = Int (row, "discount");
			config.price = Prop (Cell (row, "price"));
			config.rewardProps = IntDict (Cell (row, "rewardProps"));
			mActivityRewardBuy.Add (config);
		}
	}

	void LoadTaskConfig()
	{
		foreach (Dictionary<string, object> row in ReadTable("TaskConfig")) {
			TaskConfig config = new TaskConfig ();
			config.ID = Int (row, "ID");
			config.type = Int (row, "type");
			config.groupID = Int (row, "groupID");
			config.minLevel = Int (row, "minLevel");
			config.maxLevel = Int (row, "maxLevel");
			config.percentage = Int (row, "percentage");
			config.preTaskID = Int (row, "preTaskID");
			config.sprite = Cell (row, "sprite");
			config.describe = Cell (row, "describe");
			config.describeType = Int (row, "describeType");
			config.taskAim = Aim (Cell (row, "taskAim"));
			config.gold = Int (row, "gold");
			config.diamond = Int (row, "diamond");
			config.drops = IntList (Cell (row, "drops"));
			mTaskConfig.Add (config.ID, config);
		}
	}

	void LoadHeroConfig()
	{
		foreach (Dictionary<string, object> row in ReadTable("HeroConfig")) {
			HeroConfig config = new HeroConfig ();
			config.ID = Int (row, "ID");
			config.describe = Cell (row, "describe");
			config.sprite = Cell (row, "sprite");
			config.resourceID = Cell (row, "resourceID");
			config.rare = Int (row, "rare");
			config.camp = Int (row, "camp");
			config.unlockCost = Prop (Cell (row, "unlockCost"));
			config.attribute = IntDict (Cell (row, "attribute"));
			config.skills = IntList (Cell (row, "skills"));
			config.Init ();
			mHeroConfig.Add (config.ID, config);
		}
	}

	void LoadMonsterConfig()
	{
		foreach (Dictionary<string, object> row in ReadTable("MonsterConfig")) {
			MonsterConfig config = new MonsterConfig ();
			config.ID = Int (row, "ID");
			config.name = Cell (row, "name");
			config.type = Int (row, "type");
			config.HPParameters = FloatList (Cell (row, "HPParameters"));
			config.RecoverParameters = FloatList (Cell (row, "RecoverParameters"));
			config.ATKParameters = FloatList (Cell (row, "ATKParameters"));
			config.DPParameters = FloatList (Cell (row, "DPParameters"));
			config.recoverInterval = Int (row, "recoverInterval");
			// Only the first number of coolDown is used; an empty cell throws here because the
			// list has no element.
			config.coolDown = FloatList (Cell (row, "coolDown")) [0];
			config.resourceID = Cell (row, "resourceID");
			mMonsterConfig.Add (config.ID, config);
		}
	}

	void LoadUnlockCostConfig()
	{
		foreach (Dictionary<string, object> row in ReadTable("UnlockCostConfig")) {
			UnlockCostConfig config = new UnlockCostConfig ();
			config.ID = Int (row, "ID");
			config.fromID = Int (row, "fromID");
			config.propAmount = Int (row, "propAmount");
			mUnlockCostConfig.Add (config.ID, config);
		}
	}

	void LoadExchangeConfig()
	{
		foreach (Dictionary<string, object> row in ReadTable("ExchangeConfig")) {
			ExchangeConfig config = new ExchangeConfig ();
			config.ID = Int (row, "ID");
			config.form = Prop (Cell (row, "form"));
			config.to = Prop (Cell (row, "to"));
			config.prePropID = Int (row, "prePropID");
			config.keepFrom = Int (row, "keepFrom");
			mExchangeConfig.Add (config.ID, config);
		}
	}

	void LoadArtifactUpgradeConfig()
	{
		foreach (Dictionary<string, object> row in ReadTable("ArtifactUpgradeConfig")) {
			ArtifactUpgradeConfig config = new ArtifactUpgradeConfig ();
			config.propID = Int (row, "propID");
			config.level = Int (row, "level");
			config.upgradeCost = IntDict (Cell (row, "upgradeCost"));
			config.resetReward = IntDict (Cell (row, "resetReward"));
			config.attribute = IntDict (Cell (row, "attribute"));
			mArtifactUpgradeConfig.Add (config);
		}
	}

	void LoadWZXCAttributeConfig()
	{
		foreach (Dictionary<string, object> row in ReadTable("WZXCAttributeConfig")) {
			WZXCAttributeConfig config = new WZXCAttributeConfig ();
			config.ID = Int (row, "ID");
			config.level = Int (row, "level");
			config.value = Int (row, "value");
			config.exp = Int (row, "exp");
			mWZXCAttributeConfig.Add (config);
		}
	}

	void LoadMaskWorkConfig()
	{
		foreach (Dictionary<string, object> row in ReadTable("MaskWorkConfig")) {
			MaskWorkConfig config = new MaskWorkConfig ();
			config.words = Cell (row, "words");
			// Rows with no words are skipped, since firstChar needs at least one character.
			if (config.words.Length == 0) {
				continue;
			}
			config.firstChar = config.words [0];
			mMaskWorkConfig.Add (config);
		}
	}

	void LoadPlayerNameConfig()
	{
		foreach (Dictionary<string, object> row in ReadTable("PlayerNameConfig")) {
			PlayerNameConfig config = new PlayerNameConfig ();
			config.ID = Int (row, "ID");
			config.type = Int (row, "type");
			config.content = Cell (row, "content");
			config.gender = Int (row, "gender");
			mPlayerNameConfig.Add (config);
		}
	}

	void LoadSignRewardConfig()
	{
		foreach (Dictionary<string, object> row in ReadTable("SignRewardConfig")) {
			SignRewardConfig config = new SignRewardConfig ();
			config.ID = Int (row, "ID");
			config.days = Int (row, "days");
			// reward is required: an empty cell gives a null PropData, and the next line throws.
			// The prop config lookup below needs LoadPropConfig to have run already.
			PropData prop = Prop (Cell (row, "reward"));
			config.reward = new PropInfo ();
			config.reward.ID = prop.propID;
			config.reward.amount = prop.propAmount;
			config.reward.config = GetPropConfig (prop.propID);
			// propType falls back to 0 when the prop ID has no config.
			config.reward.propType = config.reward.config == null ? 0 : config.reward.config.type;
			config.mouth = IntList (Cell (row, "mouth"));
			config.extraReward = IntDict (Cell (row, "extraReward"));
			mSignRewardConfig.Add (config);
		}
		// Sorted by days so GetSignRewardConfigs returns rows in day order.
		mSignRewardConfig.Sort ((a, b) => a.days.CompareTo (b.days));
	}

	void LoadRankRewardConfig()
	{
		foreach (Dictionary<string, object> row in ReadTable("RankRewardConfig")) {
			RankRewardConfig config = new RankRewardConfig ();
			config.ID = Int (row, "ID");
			config.type = Int (row, "type");
			config.from = Int (row, "from");
			config.to = Int (row, "to");
			config.reward = IntDict (Cell (row, "reward"));
			mRankRewardConfig.Add (config);
		}
	}

	void LoadMailConfig()
	{
		foreach (Dictionary<string, object> row in ReadTable("MailConfig")) {
			MailConfig config = new MailConfig ();
			config.ID = Int (row, "ID");
			config.title = Cell (row, "title");
			config.content = Cell (row, "content");
			mMailConfig.Add (config.ID, config);
		}
	}

	void LoadChargeConfig()
	{
		foreach (Dictionary<string, object> row in ReadTable("ChargeConfig")) {
			ChargeConfig config = new ChargeConfig ();
			config.ID = Int (row, "ID");
			config.eventID = Int (row, "eventID");
			config.describe = Cell (row, "describe");
			config.price = Int (row, "price");
			config.rewardAmount = Int (row, "rewardAmount");
			mChargeConfig.Add (config);
		}
	}

	void LoadBuffConfig()
	{
		foreach (Dictionary<string, object> row in ReadTable("BuffConfig")) {
			BuffConfig config = new BuffConfig ();
			config.ID = Int (row, "ID");
			config.type = Int (row, "type");
			config.addKey = Int (row, "addKey");
			mBuffConfig.Add (config.ID, config);
		}
	}

	void LoadRandomEventConfig()
	{
		foreach (Dictionary<string, object> row in ReadTable("RandomEventConfig")) {
			RandomEventConfig config = new RandomEventConfig ();
			config.ID = Int (row, "ID");
			config.eventName = Cell (row, "eventName");
			config.eventDescribe = Cell (row, "eventDescribe");
			mRandomEventConfig.Add (config.ID, config);
		}
	}

	void LoadEquipSuitConfig()
	{
		foreach (Dictionary<string, object> row in ReadTable("EquipSuitConfig")) {
			EquipSuitConfig config = new EquipSuitConfig ();
			config.ID = Int (row, "ID");
			config.suitID = Int (row, "suitID");
			config.equipNumber = Int (row, "equipNumber");
			config.attribute = IntDict (Cell (row, "attribute"));
			config.describe = Cell (row, "describe");
			mEquipSuitConfig.Add (config);
		}
	}

	void LoadBattleFieldConfig()
	{
		foreach (Dictionary<string, object> row in ReadTable("BattleFieldConfig")) {
			BattleFieldConfig config = new BattleFieldConfig ();
			config.ID = Int (row, "ID");
			config.campIn = IntList (Cell (row, "campIn"));
			config.name = Cell (row, "name");
			config.sprite = Cell (row, "sprite");
			mBattleFieldConfig.Add (config);
		}
	}

	void LoadGuideConfig()
	{
		foreach (Dictionary<string, object> row in ReadTable("GuideConfig")) {
			GuideStep step = new GuideStep ();
			step.guideID = Int (row, "guideID");
			step.stepID = Int (row, "stepID");
			step.targtePath = Cell (row, "targtePath");
			List<float> position = FloatList (Cell (row, "iconPosition"));
			// iconPosition must hold at least two numbers, x then y.
			step.iconPosition = new Vector2 (position [0], position [1]);
			step.arrowDirection = Int (row, "arrowDirection");
			step.message = Cell (row, "message");
			step.eventID = Int (row, "eventID");
			step.responseID = Int (row, "responseID");
			mGuideConfig.Add (step);
		}
	}

	void LoadFightOrderConfig()
	{
		foreach (Dictionary<string, object> row in ReadTable("FightOrderConfig")) {
			FightOrderConfig config = new FightOrderConfig ();
			config.position = Int (row, "position");
			config.round1 = Int (row, "round1");
			config.round2 = Int (row, "round2");
			config.round3 = Int (row, "round3");
			config.round4 = Int (row, "round4");
			config.round5 = Int (row, "round5");
			// Builds the round lookup used by the fight-order queries. Only rounds 1 to 5 are
			// present, so lookups for other rounds give 0 or nothing.
			config.round = new Dictionary<int, int> {
				{ 1, config.round1 },
				{ 2, config.round2 },
				{ 3, config.round3 },
				{ 4, config.round4 },
				{ 5, config.round5 },
			};
			mFightOrderConfig.Add (config.position, config);
		}
	}
	#endregion

	#region 道具
	public PropConfig GetPropConfig(int propID)
	{
		PropConfig config;
		// TryGetValue leaves config null on a miss, so lookups of this shape return null for
		// unknown IDs.
		mPropConfig.TryGetValue (propID, out config);
		return config;
	}

	public List<PropConfig> GetPropConfigs(int propType)
	{
		List<PropConfig> list = new List<PropConfig> ();
		foreach (PropConfig config in mPropConfig.Values) {
			if (config.type == propType) {
				list.Add (config);
			}
		}
		// Dictionary order is not defined, so the result is sorted by ID; GetRank relies on this
		// order.
		list.Sort ((a, b) => a.ID.CompareTo (b.ID));
		return list;
	}

	/// <summary>
	/// The pieces that unlock the prop, as a new PropData; null when it has no unlock cost.
	/// </summary>
	public PropData GetUnlockCost(int propID)
	{
		UnlockCostConfig config;
		if (!mUnlockCostConfig.TryGetValue (propID, out config)) {
			return null;
		}
		// A new PropData on each call, so callers may change it without touching the table.
		PropData prop = new PropData ();
		prop.propID = config.fromID;
		prop.propAmount = config.propAmount;
		return prop;
	}

	public UnlockCostConfig GetUnlockCostByFromID(int fromID)
	{
		// Linear scan; if several rows share fromID, the first one in dictionary order is
		// returned.
		foreach (UnlockCostConfig config in mUnlockCostConfig.Values) {
			if (config.fromID == fromID) {
				return config;
			}
		}
		return null;
	}

	public ExchangeConfig GetExchangeConfig(int propID)
	{
		ExchangeConfig config;
		mExchangeConfig.TryGetValue (propID, out config);
		return config;
	}

	//null past the max level
	public ArtifactUpgradeConfig GetArtifactUpgradeConfig(int propID, int level)
	{
		return mArtifactUpgradeConfig.Find (o => o.propID == propID && o.level == level);
	}

	public Dictionary<int, int> GetArtifactAttribute(int propID, int level)
	{
		// Returns a fresh copy, empty when no row exists for that level, so callers may modify it.
		Dictionary<int, int> attribute = new Dictionary<int, int> ();
		ArtifactUpgradeConfig config = GetArtifactUpgradeConfig (propID, level);
		if (config != null) {
			foreach (int key in config.attribute.Keys) {
				attribute.Add (key, config.attribute [key]);
			}
		}
		return attribute;
	}

	public WZXCAttributeConfig GetWZXCAttributeConfig(int ID, int level)
	{
		return mWZXCAttributeConfig.Find (o => o.ID == ID && o.level == level);
	}

	public int GetWZXCAttributeConfigAddValue(int ID, int level)
	{
		WZXCAttributeConfig config = GetWZXCAttributeConfig (ID, level);
		return config == null ? 0 : config.value;
	}

	/// <summary>
	/// The rank prop of the type for the points: ranks go by ID, a rank holds the points below its
	/// maxAmount, and the last rank holds the rest. 0 points give the lowest rank.
	/// </summary>
	int GetRank(int propType, int points)
	{
		List<PropConfig> ranks = GetPropConfigs (propType);
		if (ranks.Count == 0) {
			return 0;
		}
		// For example, with ranks whose maxAmount is 100, 500 and 2000, 99 points give the first
		// rank, 100 points the second and 5000 points the last. Returns 0 when the type has no
		// props.
		for (int i = 0; i < ranks.Count; i++) {
			if (points < ranks [i].maxAmount) {
				return ranks [i].ID;
			}
		}
		return ranks [ranks.Count - 1].ID;
	}

	//官职(俸禄)
	public int GetOfficePosition(int points)
	{
		return GetRank ((int)PropType.FengLu, points);
	}

	//爵位
	public int GetPersonTitle(int points)
	{
		return GetRank ((int)PropType.JueWei, points);
	}
	#endregion

	#region 事件
	public EventConfig GetEventConfig(int eventID)
	{
		EventConfig config;
		mEventConfig.TryGetValue (eventID, out config);
		return config;
	}

	/// <summary>
	/// The events that sit in the slot eventID (their positionID), e.g. the goods of slot 93.
	/// </summary>
	public List<EventConfig> GetEventConfigs(int eventID)
	{
		List<EventConfig> list = new List<EventConfig> ();
		foreach (EventConfig config in mEventConfig.Values) {
			if (config.positionID == eventID) {
				list.Add (config);
			}
		}
		list.Sort ((a, b) => a.eventID.CompareTo (b.eventID));
		return list;
	}

	public EventTimeConfig GetEventTimeConfig(int timeID)
	{
		EventTimeConfig config;
		mEventTimeConfig.TryGetValue (timeID, out config);
		return config;
	}

	public EventCountConfig GetEventCountConfig(int countID)
	{
		EventCountConfig config;
		mEventCountConfig.TryGetValue (countID, out config);
		return config;
	}

	/// <summary>
	/// 加速花费: speedUpCostAmount diamonds for each started speedUpCostPerInterval seconds left.
	/// </summary>
	public PropData SpeedUpCost(int seconds)
	{
		PropData prop = new PropData ();
		prop.propID = (int)PropType.Diamond;
		// Rounds up to whole intervals. With the defaults (600 seconds, 2 diamonds), 1 second
		// costs 2, 600 seconds cost 2, 601 seconds cost 4, and 0 or less costs nothing.
		// speedUpCostPerInterval must not be 0.
		int intervals = seconds <= 0 ? 0 : (seconds + ExtraSet.speedUpCostPerInterval - 1) / ExtraSet.speedUpCostPerInterval;
		prop.propAmount = intervals * ExtraSet.speedUpCostAmount;
		return prop;
	}
	#endregion

	#region 活动
	public ActivitySettingConfig GetActivitySettingConfig(int activityID)
	{
		ActivitySettingConfig config;
		mActivitySettingConfig.TryGetValue (activityID, out config);
		return config;
	}

	public List<int> AllActivityIDs()
	{
		// A copy of the keys, in dictionary order.
		return new List<int> (mActivitySettingConfig.Keys);
	}

	/// <summary>
	/// The reward IDs of the activity, by index, from the table its rewardType names.
	/// </summary>
	public List<int> GetActivityRewardConfigIDList(int activityID)
	{
		List<int> list = new List<int> ();
		ActivitySettingConfig config = GetActivitySettingConfig (activityID);
		if (config == null) {
			return list;
		}
		// Each reward kind lives in its own table; a rewardType outside the three cases leaves the
		// list empty.
		switch (config.rewardType) {
		case ActivityRewardType.RewardOfSignIn:
			List<ActivityRewardConfigOfSignIn> signIns = mActivityRewardSignIn.FindAll (o => o.configID == activityID);
			signIns.Sort ((a, b) => a.index.CompareTo (b.index));
			signIns.ForEach (o => list.Add (o.ID));
			break;
		case ActivityRewardType.ReawardOfList:
			List<ActivityRewardConfigOfList> lists = mActivityRewardList.FindAll (o => o.configID == activityID);
			lists.Sort ((a, b) => a.index.CompareTo (b.index));
			lists.ForEach (o => list.Add (o.ID));
			break;
		case ActivityRewardType.RewardOfBuy:
			List<ActivityRewardConfigOfBuy> buys = mActivityRewardBuy.FindAll (o => o.configID == activityID);
			buys.Sort ((a, b) => a.index.CompareTo (b.index));
			buys.ForEach (o => list.Add (o.ID));
			break;
		}
		return list;
	}

	public Dictionary<int, int> GetActivityRewardConfigReward(int activityID, int rewardID)
	{
		// Tables are searched sign-in, then list, then buy, and the first match wins. The
		// dictionary returned is the one stored in the table, not a copy.
		ActivityRewardConfigOfSignIn signIn = mActivityRewardSignIn.Find (o => o.configID == activityID && o.ID == rewardID);
		if (signIn != null) {
			return signIn.rewardProps;
		}
		ActivityRewardConfigOfList list = mActivityRewardList.Find (o => o.configID == activityID && o.ID == rewardID);
		if (list != null) {
			return list.rewardProps;
		}
		ActivityRewardConfigOfBuy buy = mActivityRewardBuy.Find (o => o.configID == activityID && o.ID == rewardID);
		if (buy != null) {
			return buy.rewardProps;
		}
		return null;
	}

	//null when the reward has no price
	public PropData GetActivityRewardConfigCost(int activityID, int rewardID)
	{
		ActivityRewardConfigOfBuy buy = mActivityRewardBuy.Find (o => o.configID == activityID && o.ID == rewardID);
		if (buy == null || buy.price == null) {
			return null;
		}
		// A copy of the stored price, so the caller may change it.
		PropData cost = new PropData ();
		cost.propID = buy.price.propID;
		cost.propAmount = buy.price.propAmount;
		return cost;
	}

	public TaskAim GetActivityRewardConfigTaskAim(int activityID, int rewardID)
	{
		// Only sign-in and list rewards carry an aim, so buy rewards give null.
		ActivityRewardConfigOfSignIn signIn = mActivityRewardSignIn.Find (o => o.configID == activityID && o.ID == rewardID);
		if (signIn != null) {
			return signIn.taskAim;
		}
		ActivityRewardConfigOfList list = mActivityRewardList.Find (o => o.configID == activityID && o.ID == rewardID);
		if (list != null) {
			return list.taskAim;
		}
		return null;
	}

	public TaskConfig GetTaskConfig(int taskID)
	{
		TaskConfig config;
		mTaskConfig.TryGetValue (taskID, out config);
		return config;
	}

	/// <summary>
	/// The rows for the days of date's month, by day; mouth names the months whose full
	/// attendance gives the row's extraReward.
	/// </summary>
	public List<SignRewardConfig> GetSignRewardConfigs(System.DateTime date)
	{
		// Rows whose days exceed the month's length are dropped, e.g. a day-31 row in a 30-day
		// month. The list keeps the day order set at load time.
		int days = System.DateTime.DaysInMonth (date.Year, date.Month);
		return mSignRewardConfig.FindAll (o => o.days <= days);
	}

	public List<RankRewardConfig> GetRankRewardConfigs(int type)
	{
		return mRankRewardConfig.FindAll (o => o.type == type);
	}

	public MailConfig GetMailConfig(int mailID)
	{
		MailConfig config;
		mMailConfig.TryGetValue (mailID, out config);
		return config;
	}

	public ChargeConfig GetChargeConfigByEventID(int eventID)
	{
		return mChargeConfig.Find (o => o.eventID == eventID);
	}

	public ChargeConfig GetChargeConfig(int chargeID)
	{
		return mChargeConfig.Find (o => o.ID == chargeID);
	}

	public BuffConfig GetBuffConfig(int buffID)
	{
		BuffConfig config;
		mBuffConfig.TryGetValue (buffID, out config);
		return config;
	}

	public RandomEventConfig GetRandomEventConfig(int ID)
	{
		RandomEventConfig config;
		mRandomEventConfig.TryGetValue (ID, out config);
		return config;
	}

	//套装, by suitID (the equipment's prop type)
	public EquipSuitConfig GetEquipSuitConfig(int type)
	{
		return mEquipSuitConfig.Find (o => o.suitID == type);
	}

	public List<BattleFieldConfig> GetBattleFieldConfigs(int camp)
	{
		// Battle fields whose campIn lists the camp, in table order.
		return mBattleFieldConfig.FindAll (o => o.campIn.Contains (camp));
	}

	public List<GuideStep> GetGuideConfig(int guideID)
	{
		List<GuideStep> steps = mGuideConfig.FindAll (o => o.guideID == guideID);
		// Steps are sorted by stepID so the guide runs in step order whatever the table order.
		steps.Sort ((a, b) => a.stepID.CompareTo (b.stepID));
		return steps;
	}
	#endregion

	#region 武将
	public HeroConfig GetHeroConfig(int heroID)
	{
		HeroConfig config;
		mHeroConfig.TryGetValue (heroID, out config);
		return config;
	}

	//碎片对应的武将
	public HeroConfig GetHeroConfigByPiece(int pieceID)
	{
		// Returns the first hero in dictionary order whose unlockCost uses the piece; heroes
		// without an unlock cost are skipped.
		foreach (HeroConfig config in mHeroConfig.Values) {
			if (config.unlockCost != null && config.unlockCost.propID == pieceID) {
				return config;
			}
		}
		return null;
	}

	public List<HeroConfig> GetCampHeroList(int camp)
	{
		List<HeroConfig> list = new List<HeroConfig> ();
		foreach (HeroConfig config in mHeroConfig.Values) {
			if (config.camp == camp) {
				list.Add (config);
			}
		}
		return list;
	}

	public List<int> AllHeroList()
	{
		return new List<int> (mHeroConfig.Keys);
	}

	//a new HeroInfo on each call
	public HeroInfo GetHeroInfo(int heroID, int level)
	{
		// Gives null for an unknown hero.
		HeroConfig config = GetHeroConfig (heroID);
		return config == null ? null : config.ConfigToInfo (level);
	}

	public MonsterConfig GetMonsterConfig(int monsterID)
	{
		MonsterConfig config;
		mMonsterConfig.TryGetValue (monsterID, out config);
		return config;
	}
	#endregion

	#region 名字
	/// <summary>
	/// Each blocked word found in the text is replaced by as many '*'.
	/// </summary>
	public string GetMaskString(string text)
	{
		for (int i = 0; i < mMaskWorkConfig.Count; i++) {
			// The firstChar test is a quick check before the full Contains. Words are replaced in
			// table order, so text masked by an earlier word can stop a later word from matching.
			// A matched three-character word becomes "***".
			if (text.IndexOf (mMaskWorkConfig [i].firstChar) != -1 && text.Contains (mMaskWorkConfig [i].words)) {
				text = text.Replace (mMaskWorkConfig [i].words, new string ('*', mMaskWorkConfig [i].words.Length));
			}
		}
		return text;
	}

	/// <summary>
	/// A random surname (type 1) followed by a random given name (type 2).
	/// </summary>
	public string GetRandomPlayerName()
	{
		List<PlayerNameConfig> first = mPlayerNameConfig.FindAll (o => o.type == 1);
		List<PlayerNameConfig> second = mPlayerNameConfig.FindAll (o => o.type == 2);
		string name = "";
		if (first.Count > 0) {
			// Random.Range with ints excludes the max, so any entry can be picked. A part with no
			// entries is left out, so the name can be empty.
			name += first [Random.Range (0, first.Count)].content;
		}
		if (second.Count > 0) {
			name += second [Random.Range (0, second.Count)].content;
		}
		return name;
	}
	#endregion

	#region 战斗顺序
	public int MarchInRound(int position, int round)
	{
		FightOrderConfig config;
		// Gives 0 when the position or round is absent, which the other queries also treat as no
		// march.
		if (mFightOrderConfig.TryGetValue (position, out config) && config.round.ContainsKey (round)) {
			return config.round [round];
		}
		return 0;
	}

	//the positions whose march in the round is march
	public List<int> PositionWithTargetRoundAndMarch(int round, int march)
	{
		List<int> positions = new List<int> ();
		foreach (FightOrderConfig config in mFightOrderConfig.Values) {
			// Sorted positions; the list is empty when no position has that march in the round.
			if (config.round.ContainsKey (round) && config.round [round] == march) {
				positions.Add (config.position);
			}
		}
		positions.Sort ();
		return positions;
	}

	public List<int> GetFightOrder(int round, int march)
	{
		return PositionWithTargetRoundAndMarch (round, march);
	}

	public List<int> GetMarchInRound(int round)
	{
		List<int> marches = new List<int> ();
		foreach (FightOrderConfig config in mFightOrderConfig.Values) {
			// Distinct non-zero marches of the round, sorted in ascending order.
			if (config.round.ContainsKey (round) && config.round [round] != 0 && !marches.Contains (config.round [round])) {
				marches.Add (config.round [round]);
			}
		}
		marches.Sort ();
		return marches;
	}

	//the marches of round-1 that lead into march
	public List<int> MarchBeforeTargetMarch(int round, int march)
	{
		List<int> marches = new List<int> ();
		foreach (int position in PositionWithTargetRoundAndMarch(round, march)) {
			// Round 0 is never in the lookup, so for round 1 every position contributes 0.
			// Duplicates are removed and the list is sorted.
			int before = MarchInRound (position, round - 1);
			if (!marches.Contains (before)) {
				marches.Add (before);
			}
		}
		marches.Sort ();
		return marches;
	}
	#endregion
}
