/*
 * Places a side's humans in rows, where type_ 0 mirrors x to the negative side. For example, with
 * type 1, xi 0, yi 1 and queue index 2, y is -10 and x is 245.
 */
using kairo;
using kairo.unity;
using kairo.unity.util;

namespace game {
public class Force
{
	public const int LINE_Y_SPACE = 10;

	public const int LINE_X_SPACE = 5;

	public const int QUEUE_SPACE = 50;

	public int type_;
	public int xi_ = -1;
	public int yi_ = -1;

	public java.util.Vector humans_ = new java.util.Vector();

	public Force()
	{
	}

	public void InitPosition()
	{
		int power = 1;
		if (type_ == 0) {
			power = -1;
		}
		for (int i = 0; i < humans_.Size(); i++) {
			Human human = (Human)humans_.ElementAt(i);
			human.y_ = -yi_ * LINE_Y_SPACE;
			human.x_ = (140 + yi_ * LINE_X_SPACE + xi_ * 60 + i * QUEUE_SPACE) * power;
		}
	}
}
}
