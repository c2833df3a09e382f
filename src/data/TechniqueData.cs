/*
 * Loads one technique from a tab-separated line of name, icon, initial level, explanation and a
 * level-up cost array. Its id comes from the constructor.
 */
using System;
using main;
using kairo.unity.util;
using java.lang;
using kairo;

namespace data
{
	//-------------------------------------------------------------
	// 技術ごとのデータ
	//------------------------------------------------------------
	public class TechniqueData : BaseData
	{
		public string name_;			//技術名
		public int icon_;				//アイコン
		public int initLevel_;			//初期レベル
		public string explain_;			//説明文
		public int[] levelup_;			//レベルアップのコスト[ 初期, レベルごとの増加 ]

		//------------------------------
		// 基本データ(スクリプト)を読み込む
		//------------------------------
		public TechniqueData(int id, string src) {
			this.id_ = id;
			Load(src);
		}
		public void Load(string src) {
			int p = 0;
			string[] strs = StringUtil.Split(src, "\t");
			name_ = strs[p++];
			icon_ = JInteger.ParseInt(strs[p++]);
			initLevel_ = JInteger.ParseInt(strs[p++]);
			explain_ = strs[p++];
			// Parsed by AppData.GetIntArray from the fifth field; any fields after it are ignored.
			levelup_ = AppData.GetIntArray(strs[p++]);
		}
	}
	
}
