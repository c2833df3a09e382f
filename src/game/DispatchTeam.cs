/*
 * Tracks a team of characters sent to a block, planet or map chip, with its mode, target, timers,
 * members, captures, results and exploration state. Serialize and Deserialize write every list as
 * a count followed by its entries, in one order the two methods must keep matching. The power
 * methods add up each member's own power from the AppData character table, then pass the total and
 * head-count to a shared formula that adds a group bonus. ReturnHome switches the team to
 * MODE_RETURN and, except for planet teams, sends every member's Human home.
 */
using kairo;
using kairo.unity;
using kairo.unity.util;

namespace game {
public class DispatchTeam
{
	public const int ESTATE_NORMAL = 0;

	public const int ESTATE_START = 1;

	public const int ESTATE_EVENT = 2;

	public const int TYPE_BLOCK = 0;

	public const int TYPE_PLANET = 1;

	public const int TYPE_MAPCHIP = 2;

	public const int MODE_NONE = 0;

	public const int MODE_READY = 1;

	public const int MODE_GO = 2;

	public const int MODE_EXEC = 3;

	public const int MODE_RETURN = 4;

	public const int PRRESULT_COLONY = 0;

	public const int PRRESULT_EVENT = 1;

	public const int PRRESULT_RESULT = 2;

	public const int PRRESULT_END = 3;

	public const int PR_STAY_TIME = 172800;

	public int type_;

	public int mode_;

	public int toX_;

	public int toY_;

	public int toId_;

	public int time_;

	public int totalTime_;

	public int leader_;

	public java.util.Vector member_;

	public java.util.Vector result_;

	public java.util.Vector captures_;

	public int wait_;

	public int exploreWalkFrame_;

	public int exploreState_;

	public int[] exploreArg_;

	public long exploreProgress_;

	public int exploreSpeedRatio_;

	public java.util.Vector exploreRandomEvent_;

	public java.util.Vector occurredRandomEvent_;

	public DispatchTeam()
	{
		member_ = new java.util.Vector();
		result_ = new java.util.Vector();
		captures_ = new java.util.Vector();
		// The ratio starts at 100, and exploreArg_ starts as an empty array, so Serialize can
		// write its length without a null check.
		exploreSpeedRatio_ = 100;
		exploreArg_ = new int[0];
		occurredRandomEvent_ = new java.util.Vector();
		exploreRandomEvent_ = new java.util.Vector();
	}

	public void Serialize(java.io.OutputStream os)
	{
		StreamUtil.WriteInt(os, type_);
		StreamUtil.WriteInt(os, mode_);
		StreamUtil.WriteInt(os, toX_);
		StreamUtil.WriteInt(os, toY_);
		StreamUtil.WriteInt(os, toId_);
		StreamUtil.WriteInt(os, time_);
		StreamUtil.WriteInt(os, totalTime_);
		StreamUtil.WriteInt(os, leader_);
		// member_ and captures_ must hold JInteger values, or the casts throw.
		StreamUtil.WriteInt(os, member_.Size());
		for (int i = 0; i < member_.Size(); i++) {
			StreamUtil.WriteInt(os, ((java.lang.JInteger)member_.ElementAt(i)).IntValue());
		}
		StreamUtil.WriteInt(os, captures_.Size());
		for (int i = 0; i < captures_.Size(); i++) {
			StreamUtil.WriteInt(os, ((java.lang.JInteger)captures_.ElementAt(i)).IntValue());
		}
		StreamUtil.WriteInt(os, result_.Size());
		for (int i = 0; i < result_.Size(); i++) {
			// Each result_ entry must have at least three ints, and only the first three are
			// written.
			int[] ary = (int[])result_.ElementAt(i);
			StreamUtil.WriteInt(os, ary[0]);
			StreamUtil.WriteInt(os, ary[1]);
			StreamUtil.WriteInt(os, ary[2]);
		}
		StreamUtil.WriteInt(os, wait_);
		StreamUtil.WriteInt(os, exploreWalkFrame_);
		StreamUtil.WriteInt(os, exploreState_);
		StreamUtil.WriteInt(os, exploreSpeedRatio_);
		StreamUtil.WriteInt(os, exploreArg_.Length);
		for (int i = 0; i < exploreArg_.Length; i++) {
			StreamUtil.WriteInt(os, exploreArg_[i]);
		}
		StreamUtil.WriteInt(os, occurredRandomEvent_.Size());
		for (int i = 0; i < occurredRandomEvent_.Size(); i++) {
			int eventId = ((java.lang.JInteger)occurredRandomEvent_.ElementAt(i)).IntValue();
			StreamUtil.WriteInt(os, eventId);
		}
		// exploreProgress_ is written as a long between the two event lists, and Deserialize reads
		// it at the same point.
		StreamUtil.WriteLong(os, exploreProgress_);
		StreamUtil.WriteInt(os, exploreRandomEvent_.Size());
		for (int i = 0; i < exploreRandomEvent_.Size(); i++) {
			// exploreRandomEvent_ must hold JLong values.
			long date = ((java.lang.JLong)exploreRandomEvent_.ElementAt(i)).LongValue();
			StreamUtil.WriteLong(os, date);
		}
	}

	public void Deserialize(java.io.InputStream stream)
	{
		type_ = StreamUtil.ReadInt(stream);
		mode_ = StreamUtil.ReadInt(stream);
		toX_ = StreamUtil.ReadInt(stream);
		toY_ = StreamUtil.ReadInt(stream);
		toId_ = StreamUtil.ReadInt(stream);
		time_ = StreamUtil.ReadInt(stream);
		totalTime_ = StreamUtil.ReadInt(stream);
		leader_ = StreamUtil.ReadInt(stream);
		// Each list is replaced with a new Vector, so earlier contents are dropped rather than
		// appended to.
		member_ = new java.util.Vector();
		int num = StreamUtil.ReadInt(stream);
		for (int i = 0; i < num; i++) {
			int index = StreamUtil.ReadInt(stream);
			member_.AddElement(new java.lang.JInteger(index));
		}
		captures_ = new java.util.Vector();
		num = StreamUtil.ReadInt(stream);
		for (int i = 0; i < num; i++) {
			int index = StreamUtil.ReadInt(stream);
			captures_.AddElement(new java.lang.JInteger(index));
		}
		result_ = new java.util.Vector();
		num = StreamUtil.ReadInt(stream);
		for (int i = 0; i < num; i++) {
			int[] ary = new int[] {
				StreamUtil.ReadInt(stream),
				StreamUtil.ReadInt(stream),
				StreamUtil.ReadInt(stream)
			};
			result_.AddElement(ary);
		}
		wait_ = StreamUtil.ReadInt(stream);
		exploreWalkFrame_ = StreamUtil.ReadInt(stream);
		exploreState_ = StreamUtil.ReadInt(stream);
		exploreSpeedRatio_ = StreamUtil.ReadInt(stream);
		// The array is sized from the stream, and a negative count makes the allocation throw.
		exploreArg_ = new int[StreamUtil.ReadInt(stream)];
		for (int i = 0; i < exploreArg_.Length; i++) {
			exploreArg_[i] = StreamUtil.ReadInt(stream);
		}
		occurredRandomEvent_ = new java.util.Vector();
		num = StreamUtil.ReadInt(stream);
		for (int i = 0; i < num; i++) {
			int eventId = StreamUtil.ReadInt(stream);
			occurredRandomEvent_.AddElement(new java.lang.JInteger(eventId));
		}
		exploreProgress_ = StreamUtil.ReadLong(stream);
		exploreRandomEvent_ = new java.util.Vector();
		num = StreamUtil.ReadInt(stream);
		for (int i = 0; i < num; i++) {
			long date = StreamUtil.ReadLong(stream);
			exploreRandomEvent_.AddElement(new java.lang.JLong(date));
		}
	}

	public data.ExploreData GetExploreData()
	{
		// The target kind is mapped as block to 1, planet to 0 and map chip to 2. Any other type_
		// leaves kind and id at -1, which are still passed to SearchExploreData.
		int kind = -1;
		int id = -1;
		if (type_ == TYPE_BLOCK) {
			kind = 1;
			id = toId_;
		} else if (type_ == TYPE_PLANET) {
			kind = 0;
			id = toId_;
		} else if (type_ == TYPE_MAPCHIP) {
			kind = 2;
			id = toId_;
		}
		main.AppData data = main.AppData.GetInstance();
		return data.SearchExploreData(kind, id);
	}

	public int GetExplorePower()
	{
		main.AppData data = main.AppData.GetInstance();
		int total = 0;
		for (int i = 0; i < member_.Size(); i++) {
			int no = ((java.lang.JInteger)member_.ElementAt(i)).IntValue();
			// Member entries are used as indexes into the characters_ array, not as character ids.
			total += data.characters_[no].GetExplorePower();
		}
		return GetExplorePower(total, member_.Size());
	}

	public static int GetExplorePower(int[] list)
	{
		main.AppData data = main.AppData.GetInstance();
		int total = 0;
		for (int i = 0; i < list.Length; i++) {
			int no = list[i];
			total += data.characters_[no].GetExplorePower();
		}
		return GetExplorePower(total, list.Length);
	}

	public static int GetExplorePower(int[] list, bool[] select)
	{
		main.AppData data = main.AppData.GetInstance();
		// An empty list returns 0 before select is read. Otherwise select must be at least as long
		// as list, and only selected entries count toward the head-count.
		if (list.Length == 0) {
			return 0;
		}
		int num = 0;
		int total = 0;
		for (int i = 0; i < list.Length; i++) {
			if (!select[i]) {
				continue;
			}
			int no = list[i];
			total += data.characters_[no].GetExplorePower();
			num++;
		}
		return GetExplorePower(total, num);
	}

	private static int GetExplorePower(int total, int num)
	{
		// The result is the average power scaled up by 25% for each member beyond the first, plus
		// one, using integer division. For example, three members totalling 300 give 300*150 =
		// 45000, then 45000/300 = 150, so the result is 151. One member yields total+1, and no
		// members yield 0.
		if (num == 0) {
			return 0;
		}
		total *= 100 + 25 * (num - 1);
		total /= num * 100;
		return total + 1;
	}

	public int GetFightingPower()
	{
		main.AppData data = main.AppData.GetInstance();
		int total = 0;
		for (int i = 0; i < member_.Size(); i++) {
			int no = ((java.lang.JInteger)member_.ElementAt(i)).IntValue();
			total += data.characters_[no].GetFightingPower();
		}
		return GetFightingPower(total, member_.Size());
	}

	public static int GetFightingPower(int[] list)
	{
		main.AppData data = main.AppData.GetInstance();
		int total = 0;
		for (int i = 0; i < list.Length; i++) {
			int no = list[i];
			total += data.characters_[no].GetFightingPower();
		}
		return GetFightingPower(total, list.Length);
	}

	public static int GetFightingPower(int[] list, bool[] select)
	{
		main.AppData data = main.AppData.GetInstance();
		if (list.Length == 0) {
			return 0;
		}
		int num = 0;
		int total = 0;
		for (int i = 0; i < list.Length; i++) {
			if (!select[i]) {
				continue;
			}
			int no = list[i];
			total += data.characters_[no].GetFightingPower();
			num++;
		}
		return GetFightingPower(total, num);
	}

	private static int GetFightingPower(int total, int num)
	{
		// This uses the same group-bonus formula as the explore version. For example, two members
		// totalling 200 give 200*125/200 + 1 = 126.
		if (num == 0) {
			return 0;
		}
		total *= 100 + 25 * (num - 1);
		total /= num * 100;
		return total + 1;
	}

	public void ReturnHome()
	{
		mode_ = MODE_RETURN;
		// Both timers are reset, so the return trip's timing starts from zero.
		time_ = 0;
		totalTime_ = 0;
		main.AppData data = main.AppData.GetInstance();
		// Planet teams only get a popup, and their members' states and Humans are left unchanged.
		if (type_ == TYPE_PLANET) {
			data.AddPopupMessage(0, "探索隊が帰還準備に入りました");
			return;
		}
		for (int i = 0; i < member_.Size(); i++) {
			int no = ((java.lang.JInteger)member_.ElementAt(i)).IntValue();
			// The Human is found by the character's id_, while the characters_ array is indexed by
			// member number.
			Human human = data.SearchHuman(data.characters_[no].id_);
			data.characters_[no].ChangeState(3);
			// Positive stamina is cut to zero, and a negative value is left as it is.
			if (human.stamina_ > 0) {
				human.stamina_ = 0;
			}
			human.ClearScript();
			// The waits are staggered, so member 0 starts at once and member 2 waits 6.
			human.AddCommandWait(i * 3);
			human.ReturnHome(false);
			// This check runs for each member and fires the first-settle event while
			// CheckAlreadyEvent reports it has not run and this character fails Check(1).
			if (!data.CheckAlreadyEvent(main.AppData.EVENT_FIRST_SETTLE) && !data.characters_[no].Check(1)) {
				data.ExecEvent(main.AppData.EVENT_FIRST_SETTLE, null);
			}
		}
	}

	public static int GetRandomEventWait()
	{
		return 43200 + main.AppData.Random(57600);
	}

	public void AddResultEvent(int eventId, int result)
	{
		// The third value is totalTime_*7/86400 + 1, using integer division. For example, 0 gives
		// 1, 12343 gives 2 and 86400 gives 8.
		int[] ary = new int[] {
			eventId,
			result,
			totalTime_ * 7 / 86400 + 1
		};
		result_.AddElement(ary);
	}

	public void AddResultEvent(int[] ary)
	{
		// The array is stored as given, and Serialize later writes only its first three entries.
		result_.AddElement(ary);
	}
}
}
