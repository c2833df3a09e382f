using System;
using java.lang;
using java.io;
using kairo.unity.util;
using main;

namespace data
{
	//----------------------------------------------
	// キャラクター (住人・敵) の定義と状態
	//----------------------------------------------
	/// <summary>
	/// Row (28 columns): name TAB type TAB resourceId TAB defaultBody TAB motionSet TAB hp TAB
	/// fightingPower TAB workingPower TAB explorePower TAB hpMax TAB fightingPowerMax TAB
	/// workingPowerMax TAB explorePowerMax TAB baseOffence TAB baseDefence TAB moveMotion TAB
	/// attackMotion TAB bullet TAB margin TAB skills TAB ratio TAB size TAB capture TAB
	/// inviteCulturePoint TAB hometown TAB canvass TAB canvassCancel TAB flag.
	/// skills = "lv,skill&lv,skill" in rising level order (empty = none), kept as skills_[i] =
	/// {level, skill}. bullet -1 = no shot (unarmed melee). capture = chara gained by capturing
	/// this one, or -1. flag 1 first resident, 4 battle body, 8 can equip.
	/// </summary>
	public class Character : BaseData
	{
		// state_ 0 未知, 1 出会った, 2 勧誘済み, 3 マップに住む, 4 探索中: 住人か. A recruit (2) has no
		// Human until the rocket lands and makes it 3, and the resident windows draw every
		// resident's Human.
		public static readonly bool[] RESIDENT = { false, false, false, true, true };
		private const int MAX_LEVEL = 100;

		public string name_;
		public int type_;				// 0 住人, 1 敵, 2 観光船
		public int resourceId_;			// 頭の画像 (100..199 移動体)
		public int defaultBody_;
		public int motionSet_;
		public int hp_;
		public int fightingPower_;
		public int workingPower_;
		public int explorePower_;
		public int hpMax_;
		public int fightingPowerMax_;
		public int workingPowerMax_;
		public int explorePowerMax_;
		public int baseOffence_;
		public int baseDefence_;
		public int moveMotion_;			// 素手時の武器DATA相当
		public int attackMotion_;
		public int bullet_;
		public int margin_;
		public int[][] skills_;			// {レベル, スキル}
		public int ratio_;				// 無限坑道の出現比率
		public int size_;				// 0 小型, 1 大型
		public int capture_;
		public int inviteCulturePoint_;
		public int hometown_;
		public string canvass_;
		public string canvassCancel_;

		public int level_ = 1;
		public int state_;
		public int weapon_ = -1;
		public int armor_ = -1;
		public bool captured_;
		public int learningSkill_ = -1;
		public int skillLearningLevel_;

		public Character(int idx, string src) {
			this.id_ = idx;
			int p = 0;
			string[] strs = StringUtil.Split(src, "\t");
			name_ = strs[p++];
			type_ = JInteger.ParseInt(strs[p++]);
			resourceId_ = JInteger.ParseInt(strs[p++]);
			defaultBody_ = JInteger.ParseInt(strs[p++]);
			motionSet_ = JInteger.ParseInt(strs[p++]);
			hp_ = JInteger.ParseInt(strs[p++]);
			fightingPower_ = JInteger.ParseInt(strs[p++]);
			workingPower_ = JInteger.ParseInt(strs[p++]);
			explorePower_ = JInteger.ParseInt(strs[p++]);
			hpMax_ = JInteger.ParseInt(strs[p++]);
			fightingPowerMax_ = JInteger.ParseInt(strs[p++]);
			workingPowerMax_ = JInteger.ParseInt(strs[p++]);
			explorePowerMax_ = JInteger.ParseInt(strs[p++]);
			baseOffence_ = JInteger.ParseInt(strs[p++]);
			baseDefence_ = JInteger.ParseInt(strs[p++]);
			moveMotion_ = JInteger.ParseInt(strs[p++]);
			attackMotion_ = JInteger.ParseInt(strs[p++]);
			bullet_ = JInteger.ParseInt(strs[p++]);
			margin_ = JInteger.ParseInt(strs[p++]);
			skills_ = EventData.ReadScript(strs[p++]);
			ratio_ = JInteger.ParseInt(strs[p++]);
			size_ = JInteger.ParseInt(strs[p++]);
			capture_ = JInteger.ParseInt(strs[p++]);
			inviteCulturePoint_ = JInteger.ParseInt(strs[p++]);
			hometown_ = JInteger.ParseInt(strs[p++]);
			canvass_ = strs[p++];
			canvassCancel_ = strs[p++];
			flag_ = JInteger.ParseInt(strs[p++]);
		}

		private static int[] ItemOf(int item) {
			return AppData.GetInstance().itemData_[item].data_;
		}

		public int GetHP() { return hp_; }
		public int GetFightingPower() { return fightingPower_; }
		public int GetWorkingPower() { return workingPower_; }
		public int GetExplorePower() { return explorePower_; }

		public int GetOffence() { return GetOffence(weapon_, armor_); }

		/// <summary>
		/// Offence with the given weapon and armour (-1 none): baseOffence_ + fighting power / 2 +
		/// the weapon's attack. The armour does not change it.
		/// </summary>
		public int GetOffence(int weapon, int armor) {
			int v = baseOffence_ + GetFightingPower() / 2;
			if (weapon != -1) v += ItemOf(weapon)[ItemData.WEAPON_ATTACK];
			return v;
		}

		public int GetDefense() { return GetDefense(weapon_, armor_); }

		/// <summary>
		/// Defence % with the given weapon and armour: baseDefence_ + the armour's defence
		/// (cut), at most 99 (damage is scaled by 100 - defence).
		/// </summary>
		public int GetDefense(int weapon, int armor) {
			int v = baseDefence_;
			if (armor != -1) v += ItemOf(armor)[ItemData.ARMOR_CUT];
			return AppData.ClampMax(v, 99);
		}

		/// <summary>
		/// Frames between attacks: 40 - fighting power / 4, at least 10.
		/// </summary>
		public int GetAttackSpeed() {
			return AppData.ClampMin(40 - GetFightingPower() / 4, 10);
		}

		/// <summary>
		/// The weapon's range; unarmed 2 (shoots bullet_) or 1 (melee, bullet_ -1).
		/// </summary>
		public int GetAttackRange() {
			if (weapon_ != -1) return ItemOf(weapon_)[ItemData.WEAPON_RANGE];
			return bullet_ != -1 ? 2 : 1;
		}

		/// <summary>
		/// Money (万円) per member for setting out or going on: 10 + explore power.
		/// </summary>
		public int GetExploreCost() {
			return 10 + GetExplorePower();
		}

		/// <summary>
		/// Money (万円) for the next level: 100 + 10 × level², or -1 at the top level.
		/// </summary>
		public int GetLevelUpCost() {
			if (CheckMaxLevel()) return -1;
			return 100 + level_ * level_ * 10;
		}

		public bool CheckMaxLevel() {
			return level_ >= MAX_LEVEL;
		}

		public int GetSkill() { return GetSkill(level_); }

		/// <summary>
		/// The skill held at the level (-1 none): the last skills_ entry reached, replaced by a
		/// skill learned from a book (learningSkill_) from skillLearningLevel_ on until a later
		/// entry is reached.
		/// </summary>
		public int GetSkill(int level) {
			int skill = -1;
			int at = 0;
			for (int i = 0; i < skills_.Length; i++) {
				if (skills_[i][0] <= level) {
					skill = skills_[i][1];
					at = skills_[i][0];
				}
			}
			if (learningSkill_ != -1 && skillLearningLevel_ <= level && at <= skillLearningLevel_) {
				skill = learningSkill_;
			}
			return skill;
		}

		/// <summary>
		/// The motion set's sprite for the motion (MotionSetData.MOTION_*), ignoring the weapon.
		/// </summary>
		public int GetDefaultMotionSeb(int motion) {
			return AppData.GetInstance().motionSetData_[motionSet_].motion_[motion];
		}

		/// <summary>
		/// Battle move sprite: the weapon's move motion when armed, else the motion set's.
		/// </summary>
		public int GetBattleMoveSeb() {
			if (weapon_ != -1) return ItemOf(weapon_)[ItemData.WEAPON_MOVE_MOTION];
			return GetDefaultMotionSeb(MotionSetData.MOTION_BATTLE_MOVE);
		}

		public bool CheckResident() {
			return RESIDENT[state_];
		}

		/// <summary>
		/// Free to be given work or sent out: living on the map.
		/// </summary>
		public bool CheckIndicatePossible() {
			return state_ == 3;
		}

		public void ChangeState(int state) {
			state_ = state;
		}

		/// <summary>
		/// Takes over c's looks, battle data, skills, flags, stats, caps and level (not the name,
		/// state or equipment).
		/// </summary>
		public void CopyFrom(Character c) {
			resourceId_ = c.resourceId_;
			defaultBody_ = c.defaultBody_;
			motionSet_ = c.motionSet_;
			baseOffence_ = c.baseOffence_;
			baseDefence_ = c.baseDefence_;
			moveMotion_ = c.moveMotion_;
			attackMotion_ = c.attackMotion_;
			bullet_ = c.bullet_;
			margin_ = c.margin_;
			skills_ = c.skills_;
			flag_ = c.flag_;
			hp_ = c.hp_;
			fightingPower_ = c.fightingPower_;
			workingPower_ = c.workingPower_;
			explorePower_ = c.explorePower_;
			hpMax_ = c.hpMax_;
			fightingPowerMax_ = c.fightingPowerMax_;
			workingPowerMax_ = c.workingPowerMax_;
			explorePowerMax_ = c.explorePowerMax_;
			level_ = c.level_;
		}

		/// <summary>
		/// The name and the fields CopyFrom may change (except the caps, which LoadGame takes
		/// from a look-alike), then the live state. Deserialize reads the same order.
		/// </summary>
		public void Serialize(OutputStream os) {
			StreamUtil.WriteString(os, name_);
			int[] v = { resourceId_, defaultBody_, motionSet_, baseOffence_, baseDefence_, moveMotion_,
				attackMotion_, bullet_, margin_, flag_, level_, state_, hp_, fightingPower_, workingPower_,
				explorePower_, weapon_, armor_, captured_ ? 1 : 0, learningSkill_, skillLearningLevel_,
				skills_.Length };
			for (int i = 0; i < v.Length; i++) {
				StreamUtil.WriteInt(os, v[i]);
			}
			for (int i = 0; i < skills_.Length; i++) {
				StreamUtil.WriteInt(os, skills_[i][0]);
				StreamUtil.WriteInt(os, skills_[i][1]);
			}
		}

		public void Deserialize(InputStream stream) {
			name_ = StreamUtil.ReadString(stream);
			resourceId_ = StreamUtil.ReadInt(stream);
			defaultBody_ = StreamUtil.ReadInt(stream);
			motionSet_ = StreamUtil.ReadInt(stream);
			baseOffence_ = StreamUtil.ReadInt(stream);
			baseDefence_ = StreamUtil.ReadInt(stream);
			moveMotion_ = StreamUtil.ReadInt(stream);
			attackMotion_ = StreamUtil.ReadInt(stream);
			bullet_ = StreamUtil.ReadInt(stream);
			margin_ = StreamUtil.ReadInt(stream);
			flag_ = StreamUtil.ReadInt(stream);
			level_ = StreamUtil.ReadInt(stream);
			state_ = StreamUtil.ReadInt(stream);
			hp_ = StreamUtil.ReadInt(stream);
			fightingPower_ = StreamUtil.ReadInt(stream);
			workingPower_ = StreamUtil.ReadInt(stream);
			explorePower_ = StreamUtil.ReadInt(stream);
			weapon_ = StreamUtil.ReadInt(stream);
			armor_ = StreamUtil.ReadInt(stream);
			captured_ = StreamUtil.ReadInt(stream) != 0;
			learningSkill_ = StreamUtil.ReadInt(stream);
			skillLearningLevel_ = StreamUtil.ReadInt(stream);
			skills_ = new int[StreamUtil.ReadInt(stream)][];
			for (int i = 0; i < skills_.Length; i++) {
				skills_[i] = new int[] { StreamUtil.ReadInt(stream), StreamUtil.ReadInt(stream) };
			}
		}
	}
}
