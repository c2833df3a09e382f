using System;
using java.lang;
using kairo.unity.util;

namespace data
{
	//----------------------------------------------
	// class CategoryData -> 情報の分類
	//----------------------------------------------
	/// <summary>
	/// Row: id TAB name TAB flag. The id column is ignored; id_ is the row index.
	/// Flag 1 = producible goods.
	/// </summary>
	public class CategoryData : BaseData
	{
		public string name_;

		public CategoryData(int id, string src) {
			this.id_ = id;
			string[] strs = StringUtil.Split(src, "\t");
			name_ = strs[1];
			flag_ = JInteger.ParseInt(strs[2]);
		}
	}
}
