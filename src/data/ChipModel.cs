using System;
using java.lang;
using kairo.unity.util;
using main;

namespace data
{
	//----------------------------------------------
	// マップチップのモデル
	//----------------------------------------------
	/// <summary>
	/// Row: name TAB category TAB seb TAB frame TAB depth TAB flag TAB price TAB upkeep TAB removal
	/// TAB capacity TAB sightseeing TAB data TAB mining TAB destructAfter TAB jointMapChip TAB
	/// parentMapChip TAB sort TAB centerOffsetX TAB centerOffsetY TAB findScript TAB
	/// removalTermScript TAB explain. data and mining are "a,b,c" lists; the scripts are
	/// EventData.ReadScript texts. id_ is the row index.
	/// </summary>
	public class ChipModel : BaseData
	{
		// 平地チップ: 静的オフスクリーンに描く (奥行きソートしない)
		public const int FLAG_DRAW = 2;

		public string name_;
		public int category_;			// 建設メニューのタブ 0..2
		public int seb_;				// resChip_ のSEB (100以上は resChipSeason_)
		public int frame_;				// 既定フレーム (-1 乱数)
		public int depth_;				// 奥行き補正
		public int price_;				// 建設費
		public int upkeep_;				// 維持費
		public int removal_;			// 撤去費
		public int capacity_;			// 在庫容量
		public int sightseeing_;		// 観光値
		public int[] data_;
		public int[] mining_;			// 採掘できる情報
		public int destructAfter_;		// 撤去後のモデル (-1 なし)
		public int jointMapChip_;
		public int parentMapChip_;
		public int sort_;
		public int centerOffsetX_;
		public int centerOffsetY_;
		public int[][] findScript_;		// 発見スクリプト
		public int[][] removalTermScript_;	// 撤去条件
		public string explain_;

		public ChipModel(int id, string src) {
			this.id_ = id;
			int p = 0;
			string[] strs = StringUtil.Split(src, "\t");
			name_ = strs[p++];
			category_ = JInteger.ParseInt(strs[p++]);
			seb_ = JInteger.ParseInt(strs[p++]);
			frame_ = JInteger.ParseInt(strs[p++]);
			depth_ = JInteger.ParseInt(strs[p++]);
			flag_ = JInteger.ParseInt(strs[p++]);
			price_ = JInteger.ParseInt(strs[p++]);
			upkeep_ = JInteger.ParseInt(strs[p++]);
			removal_ = JInteger.ParseInt(strs[p++]);
			capacity_ = JInteger.ParseInt(strs[p++]);
			sightseeing_ = JInteger.ParseInt(strs[p++]);
			data_ = AppData.GetIntArray(strs[p++]);
			mining_ = AppData.GetIntArray(strs[p++]);
			destructAfter_ = JInteger.ParseInt(strs[p++]);
			jointMapChip_ = JInteger.ParseInt(strs[p++]);
			parentMapChip_ = JInteger.ParseInt(strs[p++]);
			sort_ = JInteger.ParseInt(strs[p++]);
			centerOffsetX_ = JInteger.ParseInt(strs[p++]);
			centerOffsetY_ = JInteger.ParseInt(strs[p++]);
			findScript_ = EventData.ReadScript(strs[p++]);
			removalTermScript_ = EventData.ReadScript(strs[p++]);
			explain_ = strs[p++];
		}
	}
}
