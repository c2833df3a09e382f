/*
 * Holds a delayed event as an id, line, wait, hour and text argument, and round-trips it through a
 * stream as four ints followed by one string.
 */
using kairo;
using kairo.unity;
using kairo.unity.util;

namespace game {
public class DelayEvent
{
	public int delayId_;
	public int line_;
	public int wait_;
	public int hour_;

	public string arg_;

	public DelayEvent()
	{
		// Id and hour start at -1 and the argument starts empty rather than null.
		delayId_ = -1;
		line_ = 0;
		wait_ = 0;
		hour_ = -1;
		arg_ = string.Empty;
	}

	public DelayEvent(int delayId, int line, int wait, int hour, string arg)
	{
		delayId_ = delayId;
		line_ = line;
		wait_ = wait;
		hour_ = hour;
		arg_ = arg;
	}

	public void Serialize(java.io.OutputStream os)
	{
		StreamUtil.WriteInt(os, delayId_);
		StreamUtil.WriteInt(os, line_);
		StreamUtil.WriteInt(os, wait_);
		StreamUtil.WriteInt(os, hour_);
		// A null argument is written as an empty string, so WriteString always gets a value.
		StreamUtil.WriteString(os, arg_ ?? string.Empty);
	}

	public void Deserialize(java.io.InputStream stream)
	{
		delayId_ = StreamUtil.ReadInt(stream);
		line_ = StreamUtil.ReadInt(stream);
		wait_ = StreamUtil.ReadInt(stream);
		hour_ = StreamUtil.ReadInt(stream);
		arg_ = StreamUtil.ReadString(stream);
	}
}
}
