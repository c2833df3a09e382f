using System;

namespace data
{
	//----------------------------------------------
	// 全データ共通の基底
	//----------------------------------------------
	public class BaseData
	{
		public int id_;		// 行番号 (ID)
		public int flag_;	// フラッグビット

		/// <summary>
		/// True when any bit of flag is set in flag_.
		/// </summary>
		public bool Check(int flag) {
			return (flag_ & flag) != 0;
		}
	}
}
