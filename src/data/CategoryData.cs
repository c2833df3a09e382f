using System;
using java.lang;
using kairo.unity.util;

namespace data
{
	//----------------------------------------------
	// 情報の分類
	//----------------------------------------------
	/// <summary>
	/// Row: id TAB name TAB flag. Only flag is read; id_ is the row index.
	/// Flag 1 = producible goods.
	/// </summary>
	public class CategoryData : BaseData
	{
		public CategoryData(int id, string src) {
			this.id_ = id;
			flag_ = JInteger.ParseInt(StringUtil.Split(src, "\t")[2]);
		}
	}
}
