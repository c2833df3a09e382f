/*
 * Loads one skill from a tab-separated line. Its id comes from the record here, not from the
 * constructor. Conditions, effects and orders are int arrays read by AppData.GetIntArray.
 */
using System;
using kairo;
using kairo.unity.util;
using java.lang;
using java.util;
using main;

namespace data
{
	//-------------------------------------------------------------
	// スキル基本データ
	//------------------------------------------------------------
	public class SkillData : BaseData
	{
		// スキルの種別
		public const int FLAG_NO_ATTACK = 1;	//攻撃開始判定時にスキルの存在を情報に含めない
		public const int FLAG_SRANGE = 2;		//攻撃範囲短
		public const int FLAG_LRANGE = 4;		//射程距離長
		// 発動条件
		public const int TERM_TIME = 0;
		public const int TERM_HP = 1;
		public const int TERM_FRONT_HP = 2;
		// 効果の種類
		public const int EFF_OFFENCE = 0;
		public const int EFF_DEFENCE = 1;
		public const int EFF_HEAL = 2;
		public const int EFF_ATTACK = 3;
		public const int EFF_SHOOT = 4;
		public const int EFF_LSHOOT = 5;
		public const int EFF_THROW = 6;
		// 効果の範囲
		public const int RANGE_MY = 0;
		public const int RANGE_FRONT = 1;
		public const int RANGE_NEIGHBOR = 2;

		public int type_;			//種別
		public string name_;		//名前
		public int[] term_;			//発動条件[ 種類, 値 ]
		public int time_;			//攻撃開始時間
		public int[] effect_;		//効果 [刃>Offence, 打>Defence, 回復>Heal, 打撃>Attack, 刃>Miss, 術>Magic]
		public int effectRange_;	//効果範囲0:自身、1:前方4　正面5のみ
		public int use_;			//使用上限数
		public int[] order_;		//アタッチ命令ID[無条件, 射程短, 射程長]
		public string explain_;		//説明文
		public int flag_;

		//------------------------------
		// 基本データ(スクリプト)を読み込む
		//------------------------------
		public SkillData(string src) {
			Load(src);
		}
		public void Load(string src) {
			int p = 0;
			string[] strs = StringUtil.Split(src, "\t");
			// Field order is fixed: id, type, name, condition, time, effects, range, use limit,
			// orders, explanation, flags. At least eleven fields are required.
			id_ = JInteger.ParseInt(strs[p++]);
			type_ = JInteger.ParseInt(strs[p++]);	// 種別
			name_ = strs[p++];
			term_ = AppData.GetIntArray( strs[p++] );
			time_ = JInteger.ParseInt( strs[p++] ); //Rev025
			effect_ = AppData.GetIntArray( strs[p++] );
			effectRange_ = JInteger.ParseInt( strs[p++] ); //Rev025
			use_ = JInteger.ParseInt( strs[p++] ); //Rev025
			order_ = AppData.GetIntArray( strs[p++] ); //Rev025
			explain_ = strs[p++];
			flag_ = JInteger.ParseInt(strs[p++]);
			// When the first effect value is EFF_HEAL, StringUtil.Replace swaps "%" for an empty
			// string in the explanation. The length check keeps an empty effect array from
			// throwing.
			if (effect_.Length > 0 && effect_[0] == EFF_HEAL) {
				explain_ = StringUtil.Replace(explain_, "%", string.Empty);
			}
		}
	}
	
}
