/*
 * Advances the battle by one frame. It ticks the effect animation, ages and trims the battle log,
 * moves bullets and applies their hits, then has every human in both sides act, collide and
 * update. Forces with no opponent on their row are merged or moved to a row, and the frame ends by
 * checking for the end of battle and reading soft-label input. Bullet damage is settled before
 * humans run Control and Update, and Collision runs between those two passes. Fields such as
 * battleLogSize_, battleLogFrame_, battleResultFrame_ and escape_ carry state from one frame to
 * the next.
 */
using System;
using System.Linq;



// ゲーム画面
namespace form
{
	public partial class GameForm : MyFormBase
	{
		// 戦闘更新
		private void BattleUpdate(int frameCount)
		{
			// debugId is raised as each stage begins, so the catch block can report the last stage
			// reached.
			int debugId = 0;
			try
			{
				// エフェクト
				apdat_.resCom_.seb[1].Frame();
				debugId = 1;

				debugId = 2;
				// A log line that stays unchanged for more than 10 frames gets an
				// empty entry pushed after it, so old lines scroll away even when nothing new is
				// logged.
				if (apdat_.battleLog_.Size() == battleLogSize_)
				{
					battleLogFrame_++;
					if (battleLogFrame_ > 10)
					{
						apdat_.battleLog_.AddElement(string.Empty);
					}
				}
				else
				{
					// Any size change, including the blank line just appended, resets the counter,
					// so an idle log gains one blank entry every 12 frames (the reset frame plus
					// 11 counted frames).
					battleLogSize_ = apdat_.battleLog_.Size();
					battleLogFrame_ = 0;
				}

				// Only the last 4 entries are kept, removed from the front; for example, a size of
				// 6 drops 2. Resetting battleLogSize_ to 4 keeps the next frame's size comparison
				// from treating the trim as new output.
				if (apdat_.battleLog_.Size() > 4)
				{
					int num = apdat_.battleLog_.Size() - 4;
					for (int j = 0; j < num; j++)
					{
						apdat_.battleLog_.RemoveElementAt(0);
					}
					battleLogSize_ = 4;
					battleLogFrame_ = 0;
				}

				debugId = 3;

				debugId = 4;
				// The loop walks backward, so RemoveElementAt(idx) only shifts bullets that have
				// already been visited.
				for (int idx = apdat_.bullets_.Size() - 1; idx >= 0; idx--)
				{
					game.Bullet bullet = (game.Bullet)apdat_.bullets_.ElementAt(idx);
					debugId = 5;
					data.BulletData bulletData = apdat_.bulletData_[bullet.model_];
					// Type 4 bullets deal area damage and are not removed on a hit; types 1 and 3
					// are pulled down by gravity further below.
					bool bulletExplosion = bulletData.type_ == 4;
					debugId = 6;
					bullet.x_ += bullet.vx_;
					bullet.y_ += bullet.vy_;
					bullet.height_ += bullet.vh_;

					debugId = 7;
					// A bullet is dropped once its height falls below -15. Type 3 bullets also
					// leave a trail animation where they land.
					if (bullet.height_ < -15.0f)
					{
						// 着弾点に残像表示
						if (apdat_.bulletData_[bullet.model_].type_ == 3)
						{
							apdat_.AddEffectBattleAnimation(-1, (int)bullet.x_, (int)bullet.y_, 8, (int)bullet.y_ + 3);
						}

						apdat_.bullets_.RemoveElementAt(idx);
						continue;
					}

					debugId = 8;
					// Animation 1 picks the frame from vertical speed: above 0.5 gives frame 1,
					// below -1.5 gives 4, below -0.5 gives 3, and anything else gives 2. Animation
					// 0 loops through the resource's frames, and animation 2 stops on the last
					// frame.
					if (bulletData.animation_ == 1)
					{
						if (bullet.vh_ > 0.5f)
						{
							bullet.frame_ = 1;
						}
						else if (bullet.vh_ < -1.5f)
						{
							bullet.frame_ = 4;
						}
						else if (bullet.vh_ < -0.5f)
						{
							bullet.frame_ = 3;
						}
						else
						{
							bullet.frame_ = 2;
						}
					}
					else if (bulletData.animation_ == 0)
					{
						bullet.frame_ = (bullet.frame_ + 1) % apdat_.resBullet_.seb[bulletData.resource_].GetMaxFrame();
					}
					else if (bulletData.animation_ == 2)
					{
						bullet.frame_ = main.AppData.ClampMax(bullet.frame_ + 1, apdat_.resBullet_.seb[bulletData.resource_].GetMaxFrame() - 1);
					}

					debugId = 9;
					// Gravity takes 0.35 off the vertical speed each frame, so these bullets arc
					// and eventually fall past the -15 height cut-off.
					if (bulletData.type_ == 1 || bulletData.type_ == 3)
					{
						bullet.vh_ -= 0.35f;
					}

					debugId = 10;
					// Bullets that leave the horizontal field of ±240 are removed.
					if (bullet.x_ < -240.0f || 240.0f < bullet.x_)
					{
						apdat_.bullets_.RemoveElementAt(idx);
						continue;
					}

					debugId = 11;
					// Zero-damage bullets still fly and animate but never hit anything.
					if (bullet.damage_ == 0)
					{
						continue;
					}

					debugId = 12;
					// hitWait counts down to 0, and hit checks run only at 0. After an explosion
					// sets it to 3, the bullet rechecks every third frame.
					bullet.hitWait = main.AppData.ClampMin(bullet.hitWait - 1, 0);
					if (bullet.hitWait > 0)
					{
						continue;
					}

					debugId = 13;
					// A bullet with fromType_ 1 targets force type 0, and every other bullet
					// targets type 1. Only an opposing force on the bullet's row (yi_) can be hit.
					int hostileForceType = 1;
					if (bullet.fromType_ == 1)
					{
						hostileForceType = 0;
					}

					debugId = 14;
					game.Force hostileForce = apdat_.SearchForce(hostileForceType, 0, bullet.yi_);
					if (hostileForce != null)
					{
						debugId = 15;
						if (bulletExplosion)
						{
							debugId = 16;

							// An explosion covers 45 units on the side the human faces. Each human
							// hit takes a third of the remaining damage, or all of it once a third
							// rounds to 0. For example, 10 deals 3, then 2, 1, 1, 1, and the final
							// 2, after which the loop stops at 0.
							for (int j = 0; j < hostileForce.humans_.Size() && bullet.damage_ > 0; j++)
							{
								game.Human human = (game.Human)hostileForce.humans_.ElementAt(j);

								bool hit = false;
								if (human.type_ == 1)
								{
									hit = bullet.x_ - 45.0f <= human.x_ && human.x_ < bullet.x_;
								}
								if (human.type_ == 0)
								{
									hit = bullet.x_ <= human.x_ && human.x_ < bullet.x_ + 45.0f;
								}
								if (hit)
								{
									int damage = bullet.damage_ / 3;
									if (damage == 0 && bullet.damage_ > 0)
									{
										damage = bullet.damage_;
									}
									human.Damage(damage, null);
									bullet.damage_ = main.AppData.ClampMin(bullet.damage_ - damage, 0);
								}
							}

							debugId = 17;
							// The explosion bullet keeps flying and can hit again once the wait
							// runs out, until its damage pool is used up.
							bullet.hitWait = 3;
						}
						else if (bulletData.type_ == 3)
						{
							debugId = 18;
							for (int j = 0; j < hostileForce.humans_.Size(); j++)
							{
								game.Human human = (game.Human)hostileForce.humans_.ElementAt(j);

								// A type 3 bullet hits the first human within ±6 horizontally
								// whose top (y minus the GetHumanWidth value minus 5) lies above
								// the bullet's drawn y. Hitting removes the bullet, and break
								// stops the loop from using the removed index.
								bool hit = bullet.x_ - 6.0f <= human.x_ && human.x_ < bullet.x_ + 6.0f;
								if (!hit)
								{
									continue;
								}

								int humanHeight = apdat_.GetHumanWidth(human.GetCharacter());
								hit = bullet.y_ - bullet.height_ > human.y_ - humanHeight - 5.0f;
								if (hit)
								{
									// 残像表示
									apdat_.AddEffectBattleAnimation(-1, (int)human.x_, (int)human.y_ - 8, 8, (int)human.y_ + 3);

									human.Damage(bullet.damage_, null);
									apdat_.bullets_.RemoveElementAt(idx);
									break;
								}
							}
							debugId = 19;
						}
						else
						{
							debugId = 20;

							// 最も前にいる兵士から攻撃を受ける
							game.Human human = (game.Human)hostileForce.humans_.FirstElement();
							// Other bullets only hit the front human of the force, once the bullet
							// has reached or passed that human's x in the direction given by the
							// human's type.
							if ((human.type_ == 1 && human.x_ <= bullet.x_) || (human.type_ == 0 && bullet.x_ <= human.x_))
							{
								int damage = bullet.damage_;
								if (bulletData.type_ == 3)
								{
									// 残像表示
									apdat_.AddEffectBattleAnimation(-1, (int)human.x_, (int)human.y_ - 8, 8, (int)human.y_ + 3);
								}
								human.Damage(damage, null);
								apdat_.bullets_.RemoveElementAt(idx);
							}

							debugId = 21;
						}

						debugId = 22;
					}

					debugId = 23;
				}

				debugId = 24;
				// Index 0 holds the soldier side and index 1 the enemy side, so (j + 1) % 2 always
				// selects the opposing side.
				java.util.Vector[] forces = new java.util.Vector[]{ apdat_.soldierForce_, apdat_.enemyForce_ };

				debugId = 25;
				for (int j = 0; j < forces.Length; j++)
				{
					for (int idx = 0; idx < forces[j].Size(); idx++)
					{
						game.Force force = (game.Force)forces[j].ElementAt(idx);
						for (int human_idx = 0; human_idx < force.humans_.Size(); human_idx++)
						{
							game.Human human = (game.Human)force.humans_.ElementAt(human_idx);
							// Control receives the human's position within its force; escaping
							// humans from apdat_.humans_ receive -1 instead.
							human.Control(human_idx);
						}
					}
				}

				// 逃走中
				if (escape_)
				{
					for (int j = 0; j < apdat_.humans_.Size(); j++)
					{
						game.Human human = (game.Human)apdat_.humans_.ElementAt(j);
						if (human.escape_)
						{
							human.Control(-1);
						}
					}
				}

				debugId = 26;
				for (int j = 0; j < forces.Length; j++)
				{
					for (int idx = 0; idx < forces[j].Size(); idx++)
					{
						game.Force force = (game.Force)forces[j].ElementAt(idx);
						game.Human human = (game.Human)force.humans_.FirstElement();
						// Only the front human of each force runs Collision.
						human.Collision();
					}
				}

				debugId = 27;
				for (int j = 0; j < forces.Length; j++)
				{
					for (int idx = 0; idx < forces[j].Size(); idx++)
					{
						game.Force force = (game.Force)forces[j].ElementAt(idx);
						for (int human_idx = 0; human_idx < force.humans_.Size(); human_idx++)
						{
							game.Human human = (game.Human)force.humans_.ElementAt(human_idx);
							human.Update(human_idx);
						}
					}
				}

				// 逃走中
				if (escape_)
				{
					for (int j = 0; j < apdat_.humans_.Size(); j++)
					{
						game.Human human = (game.Human)apdat_.humans_.ElementAt(j);
						if (human.escape_)
						{
							human.Update(-1);
						}
					}
				}

				debugId = 28;
				// This pass applies only to a side with two or more forces while the other side
				// still has forces. Each force with no opponent on its row is passed to MergeForce
				// with the same-side force that has the lowest score of row distance times 10 plus
				// head count. For example, a force 2 rows away with 3 humans scores 23 and beats
				// one 1 row away with 15 humans, which scores 25.
				for (int j = 0; j < forces.Length; j++)
				{
					if (forces[j].Size() <= 1)
					{
						continue;
					}

					if (forces[(j + 1) % 2].Size() == 0)
					{
						continue;
					}

					debugId = 29;
					for (int idx = forces[j].Size() - 1; idx >= 0; idx--)
					{
						debugId = 30;
						game.Force force = (game.Force)forces[j].ElementAt(idx);

						debugId = 31;
						int hostileForceType = 1;
						if (force.type_ == 1)
						{
							hostileForceType = 0;
						}
						game.Force hostileForce = apdat_.SearchForce(hostileForceType, 0, force.yi_);

						if (hostileForce != null)
						{
							continue;
						}

						debugId = 32;
						int nearestForceGap = int.MaxValue;
						int nearestForceIdx = -1;
						for (int tmpIdx = 0; tmpIdx < forces[j].Size(); tmpIdx++)
						{
							if (tmpIdx == idx)
							{
								continue;
							}
							game.Force tmpForce = (game.Force)forces[j].ElementAt(tmpIdx);
							int forceGap = java.lang.JMath.Abs(force.yi_ - tmpForce.yi_) * 10 + tmpForce.humans_.Size();
							if (forceGap < nearestForceGap)
							{
								nearestForceGap = forceGap;
								nearestForceIdx = tmpIdx;
							}
						}

						debugId = 33;
						if (nearestForceIdx != -1)
						{
							apdat_.MergeForce(force, (game.Force)forces[j].ElementAt(nearestForceIdx), force.humans_.Size(), 1);
						}

						debugId = 34;
					}

					debugId = 35;
				}

				// A force with no opponent on its row moves to the row of the first hostile force
				// whose row has no force of its own side. If every hostile row is taken, it moves
				// to the last hostile force's row. If the hostile side is empty, hostileForce
				// stays null and the force does not move.
				for (int j = 0; j < forces.Length; j++)
				{
					for (int idx = forces[j].Size() - 1; idx >= 0; idx--)
					{
						game.Force force = (game.Force)forces[j].ElementAt(idx);

						int forceType = 1;
						if (force.type_ == 1)
						{
							forceType = 0;
						}

						// 縦軸が同じ敵勢力がいる場合、何もしない
						game.Force hostileForce = apdat_.SearchForce(forceType, 0, force.yi_);
						if (hostileForce != null)
						{
							continue;
						}

						// 縦軸を詰める
						java.util.Vector hostileForces = forces[(j + 1) % 2];
						for (int tmpIdx = 0; tmpIdx < hostileForces.Size(); tmpIdx++)
						{
							hostileForce = (game.Force)hostileForces.ElementAt(tmpIdx);
							if (apdat_.SearchForce(force.type_, 0, hostileForce.yi_) == null)
							{
								break;
							}
						}

						if (hostileForce != null)
						{
							force.yi_ = hostileForce.yi_;
						}
					}
				}

				debugId = 36;
				// どちらかの勢力が全滅した
				bool battleResult = apdat_.soldierForce_.Size() == 0 || apdat_.enemyForce_.Size() == 0;
				// The jingle plays only on the first result frame. When both sides are empty, the
				// win jingle plays. After 60 frames BattleEnd runs, and the return skips input
				// handling.
				if (battleResult)
				{
					if (battleResultFrame_ == 0)
					{
						// 戦闘に勝利して終了
						if (apdat_.enemyForce_.Size() == 0)
						{
							apdat_.PlayJingle(main.AppData.RESSOUND_SND_WIN);
						}
						else
						{
							// 戦闘に敗北して終了
							apdat_.PlayJingle(main.AppData.RESSOUND_SND_LOSE);
						}
					}
					battleResultFrame_++;

					if (battleResultFrame_ >= 60)
					{
						BattleEnd();
						return;
					}
				}

				debugId = 37;
				// Soft-label input is read only when frameCount is 0. Retreat cannot be requested
				// again while escape_ is already set.
				if (frameCount == 0)
				{
					// 戦闘の逃走
					if (apdat_.IsPushSoftLabel(44) && !escape_)
					{
						// Yes/No ダイアログ
						dialog_ = SubForm.MakeDialog("戦闘から退却します", "はい\tいいえ");
						dialog_.dialogId_ = DLGID_ESCAPE;
						Push(dialog_);
					}
					// 回復魔法
					else if (apdat_.IsPushSoftLabel(45))
					{
						apdat_.save_.ints[36] = 2;
						SetStateSoftLabel(state_);
					}
					// 足止め魔法
					else if (apdat_.IsPushSoftLabel(46))
					{
						apdat_.save_.ints[36] = 1;
						SetStateSoftLabel(state_);
					}
				}
			}
			catch (Exception e)
			{
				// The inner exception's full text and the last debugId are folded into a single
				// new exception message.
				throw new Exception("(UPD EXCEPTION=" + e.ToString() + ",err=" + debugId + ")");
			}
		}
	}
}
