using System;
using java.lang;
using java.io;
using kairo.unity.util;
using main;

namespace data
{
	//----------------------------------------------
	// 戦場データ
	//----------------------------------------------
	/// <summary>
	/// Row: name TAB tag TAB breed TAB enemies TAB flag.
	/// enemies = "chara,chara,..." (characters_ indexes, one enemy each); breed = respawn
	/// capacity (0 none); flag 1 = endless shaft. breedCount_/giveTimeCount_ are runtime (saved).
	/// </summary>
	public class BattleFieldData : BaseData
	{
		public string name_;
		public string tag_;
		public int breed_;
		public int[] enemies_;
		public int breedCount_;
		public int giveTimeCount_;

		public BattleFieldData(int id, string src) {
			this.id_ = id;
			int p = 0;
			string[] strs = StringUtil.Split(src, "\t");
			name_ = strs[p++];
			tag_ = strs[p++];
			breed_ = JInteger.ParseInt(strs[p++]);
			enemies_ = AppData.GetIntArray(strs[p++]);
			flag_ = JInteger.ParseInt(strs[p++]);
		}

		public void Serialize(OutputStream os) {
			StreamUtil.WriteInt(os, breedCount_);
			StreamUtil.WriteInt(os, giveTimeCount_);
		}

		public void Deserialize(InputStream stream) {
			breedCount_ = StreamUtil.ReadInt(stream);
			giveTimeCount_ = StreamUtil.ReadInt(stream);
		}
	}
}
