/*
 * Holds a named motion set loaded from a tab-separated line. The first field is the name, and the
 * second becomes the motion_ int array through AppData.GetIntArray. The id comes from the
 * constructor, not from the record.
 */
using System;
using java.lang;
using kairo.unity.util;
using main;

namespace data
{

	//----------------------------------------------
	// モーション設定
	//----------------------------------------------
	public class MotionSetData : BaseData
	{
		/// <summary>
		/// The codes run from 0 to 13, and MOTION_END equals 14, the number of codes before it.
		/// </summary>
		public const int MOTION_WALK_U = 0;
		public const int MOTION_WALK_R = 1;
		public const int MOTION_WALK_D = 2;
		public const int MOTION_WALK_L = 3;
		public const int MOTION_CARRY_U = 4;
		public const int MOTION_CARRY_R = 5;
		public const int MOTION_CARRY_D = 6;
		public const int MOTION_CARRY_L = 7;
		public const int MOTION_FARM = 8;
		public const int MOTION_HEAD = 9;
		public const int MOTION_BUSTUP = 10;
		public const int MOTION_BATTLE_MOVE = 11;
		public const int MOTION_BATTLE_ATTACK = 12;
		public const int MOTION_BATTLE_TRAINING = 13;
		public const int MOTION_END = 14;

		public string name_;
		public int[] motion_;

		public MotionSetData(int id, string src) {
			this.id_ = id;
			Load(src);
		}

		//------------------------------
		// 基本データ(スクリプト)を読み込む
		//------------------------------
		public void Load(string src) {
			int p = 0;
			string[] strs = StringUtil.Split(src, "\t");
			name_ = strs[p++];
			motion_ = AppData.GetIntArray(strs[p++]);
		}
	}
	
}
