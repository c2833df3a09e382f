/*
 * Describes one exploration target loaded from a tab-separated record, together with its saved
 * progress and a list of child explorations. Load fills the fixed definition, including seven
 * scripts parsed by EventData.ReadScript; Serialize and Deserialize save only one progress counter
 * and the found flag. The progress helpers convert between a raw progress value and a percentage,
 * using a maximum set by difficulty_. GetAchievementRatio blends that percentage with how many
 * children have run. A static AppData instance, fetched on first construction, is shared by every
 * instance.
 */
using System;
using kairo.unity.util;
using java.lang;
using java.util;
using java.io;
using main;

namespace data
{

	//----------------------------------------------
	// 探索データ
	//----------------------------------------------
	public class ExploreData : BaseData
	{
		// 探索場所の種別
		public const int TYPE_PLANET = 0;
		public const int TYPE_BLOCK = 1;
		public const int TYPE_MAPCHIP = 2;

		public static AppData apdat_;

		// flagのビット
		public const int FLAG_STOP = 1;			//探索行為停止禁止
		public const int FLAG_BATTLE = 2;		//戦闘あり
		public const int FLAG_NOREPORT = 4;		//情報を報告しない
		public const int FLAG_INFINITY = 8;		//ひたすら実行

		public int place_;				// 番号
		public int type_;				// 種別
		public int resource_;			// 資源地 1~
		public int difficulty_;			// 難度 0~4
		public int humanNum_;			// 調査人員 初期人数として利用
		public int research_;			// 調査に必要な日数
		public string name_;			// 名前
		public int chara_;				// 遭遇キャラクタ
		public int worth_;				// 調査できる基本回数
		public int limit_;				// 調査回数の上限
		public int[] timing_;			// 遭遇タイミング（時間的）
		public int[][] occurTermScript_;	// 遭遇条件
		public int[][] startScript_;		// 開始スクリプト

		public int[][] failTermScript_;		// 失敗条件
		public int[][] failExecScript_;		// 失敗スクリプト
		public int[][] successScript_;		// 成功スクリプト
		public int[][] returnScript_;		// 成功で帰還したときのスクリプト
		public int[][] battleWinScript_;	// 戦闘に勝った時のスクリプト

		public bool find_;				// 発見済みフラグ

		public int executeCount_;		// 実行回数
		public long exploreProgress_;              // 探索進度 ((日数*24+時間)*60+分)*60+秒

		public ExploreData parent_;		// 親
		public Vector children_;			// 探索の場合は子供

		//--------------------------------------------------------------
		//
		//--------------------------------------------------------------
		public ExploreData(int no, string src)
		{
			if (apdat_ == null) apdat_ = AppData.GetInstance();

			this.id_ = no;
			Load(src);
			children_ = new Vector();
		}

		//--------------------------------------------------------------
		//
		//--------------------------------------------------------------
		public void Load(string src) {
			int p = 0;
			string[] strs = StringUtil.Split(src, "\t");

			place_ = JInteger.ParseInt(strs[p++]);
			type_ = JInteger.ParseInt(strs[p++]);
			resource_ = JInteger.ParseInt(strs[p++]);
			difficulty_ = JInteger.ParseInt(strs[p++]);
			humanNum_ = JInteger.ParseInt(strs[p++]);
			research_ = JInteger.ParseInt(strs[p++]);
			name_ = strs[p++];
			chara_ = JInteger.ParseInt(strs[p++]);
			worth_ = JInteger.ParseInt(strs[p++]);
			limit_ = JInteger.ParseInt(strs[p++]);

			timing_ = AppData.GetIntArray(strs[p++]);
			occurTermScript_ = EventData.ReadScript(strs[p++]);
			startScript_ = EventData.ReadScript(strs[p++]);
			failTermScript_ = EventData.ReadScript(strs[p++]);
			failExecScript_ = EventData.ReadScript(strs[p++]);
			successScript_ = EventData.ReadScript(strs[p++]);
			returnScript_ = EventData.ReadScript(strs[p++]);
			battleWinScript_ = EventData.ReadScript(strs[p++]);
			flag_ = JInteger.ParseInt(strs[p++]);
		}

		//--------------------------------------------------------------
		//
		//--------------------------------------------------------------
		public void Serialize(OutputStream os) {
			// The counter written depends on type_: -1 writes executeCount_ with WriteInt, and any
			// other type writes exploreProgress_ with WriteLong. One byte for find_ follows in
			// both cases. Deserialize branches the same way, so it must run on an instance with
			// the same type_ or the stream falls out of step.
			if (type_ == -1) {
				StreamUtil.WriteInt(os, executeCount_);
			}
			else {
				StreamUtil.WriteLong(os, exploreProgress_);
			}

			StreamUtil.WriteByte(os, (sbyte)(find_ ? 1 : 0));
		}

		//--------------------------------------------------------------
		//  
		//--------------------------------------------------------------
		public void Deserialize(InputStream stream) {
			if (type_ == -1) {
				executeCount_ = StreamUtil.ReadInt(stream);
			}
			else {
				exploreProgress_ = StreamUtil.ReadLong(stream);
			}
			find_ = StreamUtil.ReadByte(stream) == 1;
		}

		public long GetExploreMax() {
			int[] daysDiffs = new int[]{
				1, 20, 60, 120, 200
			};
			// Example: difficulty_ 2 picks 60, giving 60*4*24*60*60 = 20,736,000. The largest
			// entry gives 69,120,000, which still fits an int before it widens to long. A
			// difficulty_ outside 0..4 throws IndexOutOfRangeException.
			return daysDiffs[difficulty_] * 4 * 24 * 60 * 60;
		}

		/// <summary>
		/// 探索進度を百分率で返す
		/// </summary>
		public int GetExploreRatio(long progress) {
			// progress is multiplied by 100 as a long before the division, then clamped. With
			// difficulty_ 2, a progress of 10,368,000 gives 50, and anything past the maximum
			// gives 100.
			return AppData.Clamp((int)(progress*100/GetExploreMax()), 0, 100);
		}

		/// <summary>
		/// 百分率から探索進度に変換する
		/// </summary>
		public long GetExploreProgress(int ratio) {
			// Inverse of GetExploreRatio, clamped to 0..GetExploreMax(). With difficulty_ 2, a
			// ratio of 25 gives 5,184,000.
			return AppData.Clamp(ratio * GetExploreMax() / 100, 0L, GetExploreMax());
		}

		/// <summary>
		/// この探索の場所名を得る
		/// </summary>
		public string GetPlaceName() {
			if (type_ == TYPE_MAPCHIP) {
				return apdat_.chipModels_[place_].name_;
			}
			else if (type_ == TYPE_PLANET) {
				return apdat_.planetData_[place_].name_;
			}
			else if (type_ == TYPE_BLOCK) {
				return apdat_.map_.GetBlockName(place_);
			}
			return string.Empty;
		}


		/// <summary>
		/// この探索に必要な調査人員数を得る
		/// </summary>
		/// <returns>人数</returns>
		public int GetHumanNum() {
			// A humanNum_ of 0 in the data means "use the rocket's capacity".
			if (humanNum_== 0)
				return apdat_.save_.ints[AppData.SAVEI_ROCKET_CAPACITY];
			return humanNum_;
		}

		/// <summary>
		/// この探索の達成率を得る
		/// </summary>
		/// <returns>百分率</returns>
		public int GetAchievementRatio() {
			int reqNum = 0;
			int attainNum = 0;
			for (int i=0; i<children_.Size(); i++) {
				ExploreData ed = (ExploreData)children_.ElementAt(i);
				// Children with a research_ of -1 are left out of both counts.
				if (ed.research_ == -1) continue;
				reqNum++;
				if (ed.executeCount_ > 0)
					attainNum++;
			}

			int ratio = GetExploreRatio(exploreProgress_);

			if (reqNum > 0) {
				// The result averages the progress percentage with the percentage of counted
				// children whose executeCount_ is above zero, using integer division. Example: 50
				// percent progress with 2 of 3 children executed gives (50 + 66) / 2 = 58. With no
				// counted children, the progress percentage is returned alone.
				ratio = (ratio + attainNum * 100 / reqNum) / 2;
				
			}
			return ratio;
		}

		public BattleFieldData GetLastBattleField() {
			if (children_ == null || children_.Size() == 0) return null;
			// Scans from the last child back, skipping children with a research_ of -1 and those
			// for which Check(FLAG_BATTLE) is false. For the first child that passes, it returns
			// the battle field indexed by the integer after the first SCR_BATTLE command in that
			// child's successScript_. The result is null when no child qualifies.
			for (int i=children_.Size()-1; i>=0; i--) {
				ExploreData ed = (ExploreData)children_.ElementAt(i);
				if (ed.research_ == -1) continue;
				if (!ed.Check(FLAG_BATTLE)) continue;
				for (int j=0; j<ed.successScript_.Length; j++) {
					if (ed.successScript_[j][0] == EventData.SCR_BATTLE) {
						return apdat_.battleFieldData_[ed.successScript_[j][1]];
					}
				}
			}
			return null;
		}
	}
	
}
