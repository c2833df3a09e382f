/*
 * Parses one tab-separated event record into an id, a name, a type and two scripts (a condition
 * script and an execution script), each held as a jagged int array. ReadScript is the shared
 * script parser, and the other data classes here call it as well. It turns "&"-separated commands
 * of ","-separated integers into rows. CheckScript and Search are stateless lookups over scripts
 * and event arrays that are already parsed.
 */
using System;
using java.lang;
using kairo.unity.util;
using main;
using java.io;

namespace data
{

	//----------------------------------------------
	// イベントデータ
	//----------------------------------------------
	public class EventData : BaseData
	{
		// スクリプトの条件文
		public const int TYPE_SYSTEM = 0;		// type_ の値（0がシステムスクリプトで1は指定した場所の場合のみ発動する）

		/// <summary>
		/// Condition codes. Each is meant to be the first integer of a row in termsScript_, with
		/// the rest of the row as its operands; that first position is the one CheckScript
		/// compares.
		/// </summary>
		public const int TERM_MONEY = 0;
		public const int TERM_EVENT = 1;
		public const int TERM_YEAR = 2;
		public const int TERM_MONTH = 3;
		public const int TERM_WEEK = 4;
		public const int TERM_HOUR = 5;
		public const int TERM_FIND_ITEM = 6;
		public const int TERM_ITEM_NUM = 7;
		public const int TERM_FIND_ITEM_NUM = 8;
		public const int TERM_ITEM_RANK = 9;
		public const int TERM_FIND_CHIP = 10;
		public const int TERM_CHIP_NUM = 11;
		public const int TERM_FIND_CHIP_NUM = 12;
		public const int TERM_FIND_AREA = 13;
		public const int TERM_FIND_AREA_NUM = 14;
		public const int TERM_POPULATION = 15;
		public const int TERM_NG = 16;
		public const int TERM_TECHNIQUE = 17;
		public const int TERM_INVITE_ATTAIN = 18;
		public const int TERM_CULTURE_LEVEL = 19;
		public const int TERM_CULTUREREQ_FIND = 20;
		public const int TERM_CULTUREREQ_ATTAIN = 21;
		public const int TERM_VISITORS_TOTAL = 22;
		public const int TERM_CULTURE_POINT = 23;
		public const int TERM_ROCKET_RANGE = 24;
		public const int TERM_SPECIAL = 25;

		// スクリプト（発動すること）
		public const int SCR_MONEY = 0;
		/// <summary>
		/// Execution codes, stored the same way: as the first integer of each row of execsScript_
		/// and of the script arrays in ExploreData, ItemData and PlanetData.
		/// ExploreData.GetLastBattleField looks for SCR_BATTLE there and reads the next integer in
		/// that row.
		/// </summary>
		public const int SCR_EVENT = 1;
		public const int SCR_TALK = 2;
		public const int SCR_NEWS = 3;
		public const int SCR_EVTMSG = 4;
		public const int SCR_DELAY = 5;
		public const int SCR_FIND_ITEM = 6;
		public const int SCR_RESEARCH_ITEM = 7;
		public const int SCR_ITEM_NUM = 8;
		public const int SCR_ITEM_RANK = 9;
		public const int SCR_FIND_CHIP = 10;
		public const int SCR_FIND_AREA = 11;
		public const int SCR_POPULATION = 12;
		public const int SCR_WAIT = 13;
		public const int SCR_COLONY = 14;
		public const int SCR_SETTLE = 15;
		public const int SCR_TECHNIQUE = 16;
		public const int SCR_BUILD = 17;
		public const int SCR_CULTURE_POINT = 18;
		public const int SCR_SPIRIT = 19;
		public const int SCR_BATTLE = 20;
		public const int SCR_FLAG_ON = 21;
		public const int SCR_FLAG_OFF = 22;
		public const int SCR_BLOCK = 23;
		public const int SCR_ROCKET_RANGE = 24;
		public const int SCR_ROCKET_CAPACITY = 25;
		public const int SCR_EXPLORE_SPEED = 26;
		public const int SCR_LIFE_UP = 27;
		public const int SCR_FIGHTING_UP = 28;
		public const int SCR_WORKING_UP = 29;
		public const int SCR_EXPLORE_UP = 30;
		public const int SCR_PLANET_LEVEL_UP = 31;
		public const int SCR_PAY = 32;          //SAVEDATAデータの指定フィールドから指定値を減らす
		public const int SCR_EXPLORE_MONEY = 33;
		public const int SCR_EXPLORE_CULTURE = 34;
		public const int SCR_SPECIAL = 35;

		// 基本データ
		public string	name_;		// 名前
		public int		type_;
		public int[][]	termsScript_;	// 条件文
		public int[][]	execsScript_;	// 発動文

		//--------------------------------------------------------------
		//
		//--------------------------------------------------------------
		public EventData()
		{
		}
	
		//--------------------------------------------------------------
		//
		//--------------------------------------------------------------
		public EventData(string src)
		{
			Load(src);
		}

		/// <summary>
		/// スクリプト読み込み
		/// </summary>
		public void Load(string src) {
			// Fields are read by position: id, name, type, conditions, executions. The record
			// needs at least these five fields in this order, and any extra fields are ignored.
			int p = 0;
			string[] strs = StringUtil.Split(src, "\t");
			id_ = JInteger.ParseInt(strs[p++]);
			name_ = strs[p++];
			type_ = JInteger.ParseInt(strs[p++]);
			termsScript_ = ReadScript(strs[p++]);
			execsScript_ = ReadScript(strs[p++]);
		}

		/// <summary>
		/// スクリプトテキスト -> int[][]
		/// </summary>
		public static int[][] ReadScript(string source) {
			// A null or empty source gives a zero-length array rather than null, so callers can
			// loop over any parsed script without a null check.
			if (source == null || StringEx.Length(source) == 0) return  new int[0][];
			// For example, "1,5&21,3" splits into two commands and becomes {{1,5},{21,3}}. Rows
			// may differ in length.
			string[] terms = StringUtil.Split(source, "&");

			int[][] script = new int[terms.Length][];

			for (int i = 0; i < terms.Length; i++) {
				string[] nums = StringUtil.Split(terms[i], ",");
				script[i] = new int[nums.Length];

				for (int j = 0; j < nums.Length; j++) {
					script[i][j] = JInteger.ParseInt(nums[j]);
				}
			}
			return script;
		}

		/// <summary>
		/// スクリプトの含有チェック
		/// </summary>
		public static bool CheckScript(int[][] script, int scrId) {
			for (int i = 0; i < script.Length; i++) {
				// Only the first integer of each row, the command code, is compared, so operands
				// never take part in the match. An empty script returns false.
				if (script[i][0] == scrId) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// 対象IDが何番目にあるか探す（なければ-1）
		/// </summary>
		public static int Search(EventData[] events, int id)
		{
			int size = events.Length;
			// Linear scan that returns the first array position whose id_ matches. With duplicate
			// ids, the later entries are never found.
			for (int i=0; i<size; i++) {
				if (events[i].id_ == id) return i;
			}
			return -1;
		}
	}
	
}
