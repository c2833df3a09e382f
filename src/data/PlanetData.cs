/*
 * Represents a planet. Load fills fixed values from a tab-separated record, and NewGame resets the
 * per-game state. Serialize and Deserialize write and read the five per-game ints in the same
 * order. Friendship drives the rest: its cap is friendDifficulty_ * 10, and ranks 0 to 3 are
 * thresholds set at a percentage of that cap. The rank sets both the tourist wait and the tourist
 * count.
 */
using System;
using java.lang;
using java.util;
using java.io;
using kairo.unity.util;
using kairo.unity.ui;
using main;

namespace data
{

	//----------------------------------------------
	// 惑星データ
	//----------------------------------------------
	public class PlanetData : BaseData
	{
		public const int STATE_UNFINDED = 0;		//未発見
		public const int STATE_OCCUPATION = 1;		//発見したが帰還していない
		public const int STATE_OPENED = 2;			//発見して帰還を完了

		// 距離単位
		public const int DISTANCE = 21600; //10倍する Rev064 Rev076

		public static AppData apdat_;
		public string name_;			// 名前
		public int resource_;			// 資源度 (1~)
		public int friendDifficulty_;	// 友好化難度 (1~)
		public int distance_;			// 距離（光速）
		public int vehicle_;			// 救援艇
		public int crew_;				// 救援に向かわせる人数
		public int rescueX_;			// 救助艇の座標
		public int rescueY_;			// 救助艇の座標
		public int[][] rescueScript_;	// 救助スクリプト（基地帰還まで固有）
		public string explain_;			// 解説文
		public int research_;			// 作った日付
		public int friendship_;			// 友好度 0~難度*20=最大
		public int touristWait_;		// 観光客の訪問までの時間
		public int decimalFriendship_;	// 友好度の端数
		public int state_;				// どういう状態になっているか

		public PlanetData(int no, string src)
		{
			if (apdat_ == null) apdat_ = AppData.GetInstance();

			this.id_ = no;
			Load(src);
		}
	
		//--------------------------------------------------------------
		//
		//--------------------------------------------------------------
		public void Load(string src) {
			int p = 0;
			string[] strs = StringUtil.Split(src, "\t");
			name_ = strs[p++];
			resource_ = JInteger.ParseInt(strs[p++]);
			friendDifficulty_ = JInteger.ParseInt(strs[p++]);
			distance_ = JInteger.ParseInt(strs[p++]);
			vehicle_ = JInteger.ParseInt(strs[p++]);
			crew_ = JInteger.ParseInt(strs[p++]);
			rescueX_ = JInteger.ParseInt(strs[p++]);
			rescueY_ = JInteger.ParseInt(strs[p++]);
			rescueScript_ = EventData.ReadScript(strs[p++]);
			explain_ = strs[p++];
		}

		public void NewGame() {
			friendship_ = 0;		//友好度 0~難度*10=最大
			decimalFriendship_ = 0;	//端数
			research_ = 0;			//探索完了日時（調査を始めた日ではなくて、調査を終えた日）
			// friendship_ is reset first, so the wait is computed from the rank of friendship 0.
			// At rank 0 that gives coeff 120 and spread 20, so 100 plus AppData.Random(40).
			touristWait_ = GetTouristWait();	//観光者到着までの日数（体在するカウント用）
			state_ = STATE_UNFINDED;	//状態
		}
	
		//--------------------------------------------------------------
		//
		//--------------------------------------------------------------
		public void Serialize(OutputStream os) {
			// Only per-game state is saved, and Load rebuilds the other values from the record.
			// Deserialize reads the same five ints in the same order, so the two methods must
			// change together.
			StreamUtil.WriteInt(os, friendship_);
			StreamUtil.WriteInt(os, decimalFriendship_);
			StreamUtil.WriteInt(os, research_);
			StreamUtil.WriteInt(os, touristWait_);
			StreamUtil.WriteInt(os, state_);
		}

		//--------------------------------------------------------------
		// 内部データを読み込み
		//--------------------------------------------------------------
		public void Deserialize(InputStream stream) {
			this.friendship_ = StreamUtil.ReadInt(stream);
			this.decimalFriendship_ = StreamUtil.ReadInt(stream);
			this.research_ = StreamUtil.ReadInt(stream);
			this.touristWait_ = StreamUtil.ReadInt(stream);
			this.state_ = StreamUtil.ReadInt(stream);
		}
		
		public static readonly string[] FRIENDSHIP_NAME = new string[]{
			"疎遠","普通","良好","親密"
		};
		public static readonly int[] FRIENDSHIP_COLOR = new int[]{
			Graphics.GetColorOfRGB(64,64,64),
			Graphics.GetColorOfRGB(30,30,30), //Rev016
			Graphics.GetColorOfRGB(0,64,64),
			Graphics.GetColorOfRGB(0,128,128),
			Graphics.GetColorOfRGB(0,200,200)
		};

		/// <summary>
		/// 友好度のランクを得る
		/// </summary>
		/// <returns>ランク</returns>
		public int GetFriendshipRank() {
			return GetFriendshipRank(friendship_);
		}
		public int GetFriendshipRank(int friendship) {
			// Tests ranks from highest to lowest and returns the first whose threshold is reached.
			// Example: a planet other than id 0 with friendDifficulty_ 5 has cap 50 and thresholds
			// 0, 12, 30, 50, so friendship 35 gives rank 2.
			for (int i=FRIENDSHIP_NAME.Length-1; i>=0; i--) {
				int cmp = GetFriendRankPoint(i);
				if (friendship >= cmp) return i;
			}
			return 0;
		}

		/// <summary>
		/// 友好度の上限
		/// </summary>
		public int GetFriendshipMax() {
			return friendDifficulty_ * 10;
		}

		/// <summary>
		/// 友好度を増やす
		/// </summary>
		/// <param name="value">増やす数</param>
		public void FriendshipUp(int value) {
			// value may be negative; the result always stays between 0 and the cap.
			friendship_ = AppData.Clamp(friendship_ + value, 0, GetFriendshipMax());
		}

		/// <summary>
		/// 友好度端数の上限値
		/// </summary>
		public int GetFriendshipDecimalMax() {
			return 30;
		}

		/// <summary>
		/// 観光客の滞在期間
		/// </summary>
		/// <returns></returns>
		public int GetTouristWait(){
			int rank = GetFriendshipRank();
			int coeff = 120 - (rank * 10);//Rev028
			int rand  = coeff/6;//Rev028
			// Example: rank 2 gives coeff 100 and spread 16, so the wait is 84 plus
			// AppData.Random(32).
			return coeff - rand + AppData.Random(rand*2);//Rev028
		}

		/// <summary>
		/// 観光客の数
		/// </summary>
		/// <returns></returns>
		public int GetTouristMax(){
			int rank = GetFriendshipRank();
			int[] value = {1,2,3,4};//Rev028
			// Indexed by rank, so this relies on GetFriendshipRank returning 0 to 3.
			return value[rank];
		}
		public int GetFriendRankPoint(int rank) {
			return GetFriendshipMax() * GetFriendRankRatio(rank) / 100;
		}
		public int GetFriendRankRatio(int rank) {
			// With cap 50, these ratios give thresholds 0, 0, 20, 50. Any friendship therefore
			// counts as at least rank 1 on this planet.
			if (id_ == 0) {
				// クイックエーとは普通が1％
				int[] npcRatio = new int[]{	0, 1, 40, 100 };
				return npcRatio[rank];
			}
			else {
				int[] pcRatio = new int[]{	0, 25, 60, 100 };
				return pcRatio[rank];
			}
		}
	}
	
}
