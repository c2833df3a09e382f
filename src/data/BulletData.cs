using System;
using java.lang;
using kairo.unity.util;

namespace data
{
	//----------------------------------------------
	// 弾データ
	//----------------------------------------------
	/// <summary>
	/// Row: type TAB resource TAB animation TAB shadow(0/1).
	/// type 1/3 = arc (3 hits one target), 4 = explosion, other = straight; resource = seb in
	/// resBullet_; animation 0 loop, 1 frame by vertical speed, 2 play once.
	/// </summary>
	public class BulletData : BaseData
	{
		public int type_;
		public int resource_;
		public int animation_;
		public bool shadow_;

		public BulletData(int id, string src) {
			this.id_ = id;
			int p = 0;
			string[] strs = StringUtil.Split(src, "\t");
			type_ = JInteger.ParseInt(strs[p++]);
			resource_ = JInteger.ParseInt(strs[p++]);
			animation_ = JInteger.ParseInt(strs[p++]);
			shadow_ = JInteger.ParseInt(strs[p++]) != 0;
		}
	}
}
