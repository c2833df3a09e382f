/*
 * Holds one bullet's model, position, height, velocity, damage, source type and frame, and writes
 * them to or reads them from a stream in one fixed order. Serialize and Deserialize must keep the
 * same order and widths. vh_, yi_ and hitWait are not part of that record.
 */
using kairo;
using kairo.unity;
using kairo.unity.util;

namespace game {
public class Bullet
{
	public int model_;
	public float x_;
	public float y_;
	public float height_;
	public float vx_;
	public float vy_;
	public float vh_;
	public int damage_;
	public int fromType_;
	public int yi_;
	public int frame_;
	public int hitWait;

	public Bullet()
	{
	}

	public void Serialize(java.io.OutputStream os)
	{
		// model_ is cast to sbyte, so only its low eight bits are stored.
		StreamUtil.WriteByte(os, (sbyte)model_);
		StreamUtil.WriteFloat(os, x_);
		StreamUtil.WriteFloat(os, y_);
		StreamUtil.WriteFloat(os, height_);
		StreamUtil.WriteFloat(os, vx_);
		StreamUtil.WriteFloat(os, vy_);
		StreamUtil.WriteInt(os, damage_);
		StreamUtil.WriteInt(os, fromType_);
		StreamUtil.WriteInt(os, frame_);
	}

	public void Deserialize(java.io.InputStream stream)
	{
		model_ = StreamUtil.ReadByte(stream);
		x_ = StreamUtil.ReadFloat(stream);
		y_ = StreamUtil.ReadFloat(stream);
		height_ = StreamUtil.ReadFloat(stream);
		vx_ = StreamUtil.ReadFloat(stream);
		vy_ = StreamUtil.ReadFloat(stream);
		damage_ = StreamUtil.ReadInt(stream);
		fromType_ = StreamUtil.ReadInt(stream);
		frame_ = StreamUtil.ReadInt(stream);
	}
}
}
