/*
 * Loads one vehicle from a tab-separated line. The first field is its name, the second becomes the
 * animMove_ int array through AppData.GetIntArray, and the id comes from the constructor.
 */
using System;
using java.lang;
using kairo.unity.util;
using main;

namespace data
{

	//----------------------------------------------
	// 移動体データ
	//----------------------------------------------
	public class VehicleData : BaseData
	{
		public string name_;
		public int[] animMove_;

		public VehicleData(int id, string src) {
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
			animMove_ = AppData.GetIntArray(strs[p++]);
		}
	}
	
}
