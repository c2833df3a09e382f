/*
 * Loads one item from a tab-separated line: name, numeric settings, material entries, a processing
 * time, a data array, two scripts parsed by EventData.ReadScript, an explanation and a flag value.
 * A processing time of -1 is replaced by a value derived from the material entries. The remaining
 * methods are lookups. Category data comes through a static AppData instance shared by all items,
 * and price, cost and time values serve development.
 */
using System;
using java.lang;
using kairo.unity.util;
using main;

namespace data
{

	//----------------------------------------------
	// 情報データ
	//----------------------------------------------
	public class ItemData : BaseData
	{
		public static AppData apdat_;

		// フラッグビット
		public const int FLAG_CAPTURE = 1;			// 捕獲できる

		// 初期武器時のDATAデフォルト値
		public const int WEAPON_RESOURCE = 0;
		public const int WEAPON_MOVE_MOTION = 1;
		public const int WEAPON_ATTACK_MOTION = 2;
		public const int WEAPON_MARGIN = 3;
		public const int WEAPON_ATTACK = 4;
		public const int WEAPON_RANGE = 5;
		public const int WEAPON_BULLET = 6;

		// 初期防具時のDATAデフォルト値
		public const int ARMOR_RESOURCE = 0;
		public const int ARMOR_CUT = 1;
		public const int ARMOR_HEAD = 2;
		public const int ARMOR_CAPTURE = 3;

		public string name_;			// 情報名
		public int category_;			// 分類番号（CategoryData参照）
		public int price_;				// 更新・購入価格
		public int mapchipFrame_;		// マップチップフレーム
		public int researchCost_;		// 開発調査にかかる費用
		public int icon_;				// アイコン
		public int initNum_;			// 初めから用意する数
		public int[][] materials_;		// 必要な素材数と消費言語数
		public int plantTime_;			// 加工にかかる時間(秒)
		public int[] data_;				// データ
		public int[][] termsScript_;	// 発動条件
		public int[][] execsScript_;	// 発動スクリプト
		public string explain_;			// 説明・解説文

		//--------------------------------------------------------------
		//
		//--------------------------------------------------------------
		public ItemData(int no, string src)
		{
			if (apdat_ == null) apdat_ = AppData.GetInstance();

			this.id_ = no;
			Load(src);
		}
	
		//--------------------------------------------------------------
		// 基本データ(ItemData.dat)を読み込む
		//--------------------------------------------------------------
		public void Load(string src) {
			int p = 0;
			string[] strs = StringUtil.Split(src, "\t");

			name_ = strs[p++];
			category_ = JInteger.ParseInt(strs[p++]);
			price_ = JInteger.ParseInt(strs[p++]);
			mapchipFrame_ = JInteger.ParseInt(strs[p++]);
			researchCost_ = JInteger.ParseInt(strs[p++]);
			icon_ = JInteger.ParseInt(strs[p++]);
			initNum_ = JInteger.ParseInt(strs[p++]);
			int totalMatNum = 0;
			// Each "&"-separated part becomes one int array through AppData.GetIntArray, and its
			// element at index 1 is added to totalMatNum. So every material entry needs at least
			// two integers.
			string[] strs2 = StringUtil.Split(strs[p++], "&");
			materials_ = new int[strs2.Length][];
			for (int i=0; i<strs2.Length; i++) {
				materials_[i] = AppData.GetIntArray(strs2[i]);
				totalMatNum += materials_[i][1];
			}
			plantTime_ = JInteger.ParseInt(strs[p++]);

			data_ = AppData.GetIntArray(strs[p++]);
			termsScript_ = EventData.ReadScript(strs[p++]);
			execsScript_ = EventData.ReadScript(strs[p++]);

			explain_ = strs[p++];
			flag_ = JInteger.ParseInt(strs[p++]);

			// Runs after all fields are read, so it uses the full material total. Example: entries
			// whose index-1 values are 3 and 2 give 5 * 20 = 100. Any other stored value,
			// including 0, is kept as it is.
			if (plantTime_ == -1) plantTime_ = totalMatNum * 20;

		}

		/// <summary>
		/// 指定ランクの加工所要時間を取得
		/// </summary>
		public int GetPlantTime(int rank) {
			// Neither this method nor GetPrice uses rank; both return the loaded value for every
			// rank.
			return plantTime_;
		}

		/// <summary>
		/// 指定ランクでの費用を取得
		/// </summary>
		public int GetPrice(int rank) {
			return price_;
		}

		/// <summary>
		/// 情報の分類を取得
		/// </summary>
		public CategoryData GetCategoryData() {
			// category_ indexes apdat_.categoryData_ directly, so it must be a valid index into
			// that array.
			return apdat_.categoryData_[category_];
		}

		/// <summary>
		/// 所属する分類が対象フラッグをもっているか？
		/// </summary>
		public bool CheckCategory(int flag) {
			return GetCategoryData().Check(flag);
		}

		/// <summary>
		/// 開発情報名
		/// </summary>
		public string GetDevelopName() {
			return name_;
		}

		/// <summary>
		/// 開発調査情報費用
		/// </summary>
		public int GetDevelopCost() {
			if (category_ == 3
				|| category_ == 4) {
				// 武器防具なら価格をそのまま Rev048
				return price_;
			}
			else {
				return researchCost_;
			}
		}

		/// <summary>
		/// 開発調査所要時間
		/// </summary>
		public int GetDevelopTime() {
			return 10 * 60; // 2010.09.12 Rev081 2時間から10分へ変更
		}
	}
	
}
