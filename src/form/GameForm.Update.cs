/*
 * Runs the per-frame logic of the game form: the formation screen, a queue of script commands, the
 * main Update step and cursor placement. The formation screen uses states 6 to 8. State 6 moves a
 * cursor over the player grid plus one command row, state 7 carries a picked-up cell for a swap,
 * and state 8 browses the enemy grid. Script commands are int arrays whose first element is a type
 * code; the AddCommand methods append them and Script consumes them from the front. Update picks
 * how many UpdateFrame passes to run from save settings, state, debug keys and touch skipping,
 * then performs any pending auto-save.
 */
using java.lang;
using java.util;
using kairo.common.cfg;
using kairo.unity.form;
using kairo.unity.ui;
using kairo.unity;
using main;
using game;

namespace form
{
	public partial class GameForm: MyFormBase {

			// 人数編成
			private void RanksEditUpdate(int frameCount)
			{
				apdat_.resCom_.seb[1].Frame();

				// 編成
				if (state_ == 6 || state_ == 7)
				{
					// In state 6 there is one extra row below the grid for the three commands.
					// With 3 grid rows, cmdNum is 4 and row 3 is the command row; stepping down
					// from row 3 wraps to row 0. In state 7 the cursor cannot reach the command
					// row by keys.
					int  cmdNum = ranksEdit_.Length;
					if (state_== 6) cmdNum ++;

					// 最初の１フレーム目のみ入力処理
					if (frameCount == 0)
					{
						// タッチ項目の反応
						if (select_ > -1)
						{
							// A touch packs the row into bits 8 to 15 and the column into the low
							// 8 bits, so 0x0102 selects row 1, column 2.
							ranksEditY_= (select_ >> 8) & 255;
							if (ranksEditY_ < ranksEdit_.Length)
							{
								ranksEditX_ = select_ & 255;
							}
							else if (state_ == 7)
							{
								// Touching the command row while carrying a cell drops the carried
								// cell and returns to state 6 with that command selected.
								ChangeState(6);
								ranksEditDrag_ = null;
								ranksCmd_ = select_ & 255;
							}
							else
							{
								ranksCmd_ = select_ & 255;
							}
							// Resetting select_ to -1 makes each touch apply only once.
							select_ = -1;
						}

						if (canvas_.CheckKeyRepeat(131072))
						{
							ranksEditY_= (ranksEditY_ + 1 + cmdNum)% cmdNum;
						}
						if (canvas_.CheckKeyRepeat(524288))
						{
							ranksEditY_= (ranksEditY_ - 1 + cmdNum)% cmdNum;
						}

						if (ranksEditY_ < ranksEdit_.Length)
						{
							if (canvas_.CheckKeyRepeat(65536))
							{
								ranksEditX_= (ranksEditX_ + 1 + ranksEdit_[ranksEditY_].Length)% ranksEdit_[ranksEditY_].Length;
							}
							if (canvas_.CheckKeyRepeat(262144))
							{
								ranksEditX_= (ranksEditX_ - 1 + ranksEdit_[ranksEditY_].Length)% ranksEdit_[ranksEditY_].Length;
							}
						}
						else
						{
							if (canvas_.CheckKeyRepeat(65536))
							{
								// The command cursor wraps over three entries; adding 3 before the
								// modulo keeps 0 - 1 at 2 instead of -1.
								ranksCmd_= (ranksCmd_ - 1 + 3)% 3;
							}
							if (canvas_.CheckKeyRepeat(262144))
							{
								ranksCmd_= (ranksCmd_ + 1 + 3)% 3;
							}
						}
					}
				}

				// 敵編成
				else if (state_ == 8)
				{
					// 最初の１フレーム目のみ入力処理
					if (frameCount == 0)
					{
						// タッチ項目の反応
						if (select_ > -1)
						{
							ranksEnemyY_= (select_ >> 8) & 255;
							if (ranksEnemyY_ < ranksEnemy_.Length)
							{
								ranksEnemyX_ = select_ & 255;
							}
							select_ = -1;
						}

						if (canvas_.CheckKeyRepeat(131072))
						{
							ranksEnemyY_= (ranksEnemyY_ + 1 + ranksEnemy_.Length)% ranksEnemy_.Length;
						}
						if (canvas_.CheckKeyRepeat(524288))
						{
							ranksEnemyY_= (ranksEnemyY_ - 1 + ranksEnemy_.Length)% ranksEnemy_.Length;
						}

						if (canvas_.CheckKeyRepeat(65536))
						{
							// On the enemy grid this key steps the column in the opposite
							// direction from the player grid.
							ranksEnemyX_= (ranksEnemyX_ - 1 + ranksEnemy_[ranksEnemyY_].Length)% ranksEnemy_[ranksEnemyY_].Length;
						}
						if (canvas_.CheckKeyRepeat(262144))
						{
							ranksEnemyX_= (ranksEnemyX_ + 1 + ranksEnemy_[ranksEnemyY_].Length)% ranksEnemy_[ranksEnemyY_].Length;
						}

						// The enemy view scroll always follows the cursor column.
						ranksEnemyScroll_= ranksEnemyX_;
					}
				}

				// ボタン処理
				if (frameCount == 0)
				{
					if (canvas_.CheckKeyPulse(1048576))
					{
						if (state_ == 6)
						{
							if (ranksEditY_ < ranksEdit_.Length)
							{
								// Records the picked-up cell as {column, row}; this order matters
								// when the swap reads it back in state 7.
								ranksEditDrag_ = new int[]{ranksEditX_, ranksEditY_};
								ChangeState(7);
							}

							// メニュー項目を生成
							else if (ranksCmd_ == 1)
							{
								// Commands 1 and 0 open different sub forms. Both pass the battle
								// team member indices, converted from boxed integers into an int
								// array.
								SubForm  form = new SubForm(21);
									Vector  inventry = new Vector();
									for (int i = 0; i < battleTeam_.member_.Size(); i ++)
									{
										int  index = ((JInteger)battleTeam_.member_.ElementAt(i)).IntValue();
										inventry.AddElement(new JInteger(index));
									}
								form.list1_ = apdat_.IntegerVectorToIntAry(inventry);
								Push(form);
							}
							else if (ranksCmd_ == 0)
							{
								SubForm  form = new SubForm(50);
									Vector  inventry = new Vector();
									for (int i = 0; i < battleTeam_.member_.Size(); i ++)
									{
										int  index = ((JInteger)battleTeam_.member_.ElementAt(i)).IntValue();
										inventry.AddElement(new JInteger(index));
									}
								form.list1_ = apdat_.IntegerVectorToIntAry(inventry);
								Push(form);
							}
							else
							{
								dialog_ = SubForm.MakeDialog("戦闘を開始します", "はい\tいいえ");
								dialog_.dialogId_ = DLGID_RANKS_EDIT;
								Push(dialog_);
							}
						}
						else if (state_ == 7)
						{
							if (ranksEditDrag_ != null)
							{
								// 配置交換
								Human  temp = ranksEdit_[ranksEditY_][ranksEditX_];
								// Swaps the carried cell with the cell under the cursor. With drag
								// {0,1} and cursor (2,0), the units at row 1 col 0 and row 0 col 2
								// trade places.
								ranksEdit_[ranksEditY_][ranksEditX_] = ranksEdit_[ranksEditDrag_[1]][ranksEditDrag_[0]];
								ranksEdit_[ranksEditDrag_[1]][ranksEditDrag_[0]] = temp;
								ranksEditDrag_ = null;
							}
							ChangeState(6);
						}
					}
					else if (apdat_.IsPushSoftLabel(39))
					{
						// 自動編成
						apdat_.soldierForce_ = MakeAutoForces(apdat_.soldiers_, 0, ranksLines_);
						// The two MakeAutoForces calls use flag 0 for the soldiers and flag 1 for
						// the enemies.
						apdat_.enemyForce_ = MakeAutoForces(apdat_.enemies_, 1, ranksLines_);

						// 味方の1行目に人が寄っていないので調整
						ranksEdit_ = JTool.MakeArray<Human[][]>(new int[]{ranksLines_, 4});
						// Forces are copied in reverse order, so the last force fills row 0. Each
						// row has 4 slots.
						for (int i = 0; i < apdat_.soldierForce_.Size(); i ++)
						{
							Force  item = (Force)apdat_.soldierForce_.ElementAt(apdat_.soldierForce_.Size()- i - 1);
							for (int j = 0; j < item.humans_.Size(); j ++)
							{
								Human  human = (Human)item.humans_.ElementAt(j);
								ranksEdit_[i][j] = human;
							}
						}
					}
					else if (apdat_.IsPushSoftLabel(3))
					{
						// This soft label only cancels a pick-up; the grid is left unchanged.
						ranksEditDrag_ = null;
						ChangeState(6);
					}

					else if (apdat_.IsPushSoftLabel(38))
					{
						// 敵編成へ
						ranksEnemyScroll_ = 0;
						ranksEnemyX_ = ranksEnemyY_ = 0;
						// This overload builds the enemy forces against the current player layout.
						apdat_.enemyForce_ = MakeAutoForces(apdat_.enemies_, ranksEdit_);

						// 敵編成の生成
						int  humanC = 0;
						for(int i = 0;i < apdat_.enemyForce_.Size();i ++)
						{
							Force  force = (Force)apdat_.enemyForce_.ElementAt(i);
							if (humanC< force.humans_.Size()) humanC= force.humans_.Size();
						}
						// The enemy grid has as many rows as the player grid and as many columns
						// as the largest enemy force. Each force is placed in row yi_.
						ranksEnemy_ = JTool.MakeArray<Human[][]>(new int[]{ranksEdit_.Length, humanC});
						for(int i = 0;i < apdat_.enemyForce_.Size();i ++)
						{
							Force  force = (Force)apdat_.enemyForce_.ElementAt(i);
							for(int j = 0;j < force.humans_.Size();j ++)
							{
								ranksEnemy_[force.yi_][j] = (Human)force.humans_.ElementAt(j);
							}
						}

						ChangeState(8);
					}
				}
			}

			/**
			 *	スクリプト実行
			 */
			public int[] GetFirstScript()
			{
				if (script_.Size()== 0) return null;
				// Returns the front command without removing it; the result is null when the queue
				// is empty.
				return (int[])script_.FirstElement();
			}
			public void  ClearScript()
			{
				script_.RemoveAllElements();
			}
			public void  AddCommandWait(int wait)
			{
				script_.AddElement(new int[]{SCR_WAIT, wait});
			}
			public void  AddCommandEvent(int evtId)
			{
				script_.AddElement(new int[]{SCR_EVENT, evtId});
			}
			public void  AddCommandScene(int on)
			{
				script_.AddElement(new int[]{SCR_SCENE, on});
			}
			public void  AddCommandCatchMapChip(int x, int y)
			{
				script_.AddElement(new int[]{SCR_CATCH_MAPCHIP, x, y});
			}
			public void  AddCommandBattle(int battleField)
			{
				AddCommandBattle(battleField, apdat_.scriptArgExploreEvent_);
			}
			public void  AddCommandBattle(int battleField, int exploreEvent)
			{
				script_.AddElement(new int[]{SCR_BATTLE, battleField, exploreEvent});
			}
			public void  AddCommandSpecial(int[] arg)
			{
				// A null argument becomes an empty array, so {5,7} is queued as {SCR_SPECIAL,5,7}
				// and null as {SCR_SPECIAL}.
				if (arg== null) arg = new int[0];
					int[]  p = new int[arg.Length+ 1];
						p[0]=SCR_SPECIAL;
					if (arg.Length > 0) JSystem.Arraycopy(arg, 0, p, 1, arg.Length);
				script_.AddElement(p);
			}
			public void  Script()
			{
				// Scene commands use continue and are all consumed in a row. Every other handled
				// command is removed and then the break below ends the call. The queue {SCENE 1,
				// WAIT 10, EVENT 3} therefore sets scene mode, pushes the wait and leaves EVENT
				// for a later call. An unrecognized code is not removed.
				while(script_.Size() > 0)
				{
					int[]  p = GetFirstScript();

					switch(p[0])
					{
						// WAIT
						case SCR_WAIT:
							Push(SubForm.MakeWait(p[1]));
							script_.RemoveElementAt(0);
							break;

						// イベント
						case SCR_EVENT:
							apdat_.ExecEvent(p[1], apdat_.save_.strs[0]);
							script_.RemoveElementAt(0);
					break;

						// シーンモード
						case SCR_SCENE:
							sceneMode_ = p[1]== 1;
							script_.RemoveElementAt(0);
							continue;

						// マップチップを捕獲
						case SCR_CATCH_MAPCHIP:
							// The map chip array is indexed as [y][x], so p[2] selects the row.
							StartCatch(apdat_.map_.mapchips_[p[2]][p[1]]);
							script_.RemoveElementAt(0);
					break;

						// バトルモード
						case SCR_BATTLE:
							BattleMode(p[1], p[2]);
							script_.RemoveElementAt(0);
					break;

						// special
						case SCR_SPECIAL:
							script_.RemoveElementAt(0);
							break;
				}
				break;
				}
			}
			// フレーム更新
			public override bool Update() {
				base.Update();

				// 体験版の制限超過
				if (dialog_!= null && dialog_.dialogId_== DLGID_TESTLIMIT)
				{
					formMan_.RemoveAllForms();
					string  url = IApplication.GetCurrentApp().GetPackageName();
						// Drops the final character of the package name; the result is used twice
						// in the store query.
						url = StringEx.SubstringJ(url, 0, StringEx.Length(url)-1);
					Canvas.OpenBrowser("market://details?id=" + url + "&referrer=utm_source%3Dappli%26utm_medium%3Dhouse_ad%26utm_content%3D" + url + "_lite%26utm_campaign%3Dbanner");
							return true;
				}

				if (Config.DEBUG_CMD_DEV && !Config.PTW && canvas_.CheckKeyPulse(1))
				{
					return formMan_.Push(new DebugForm());
				}

				// 高速化スイッチ
				if (canvas_.CheckKeyPulse(4) && apdat_.sysSave_.ints[AppData.SYSSAVEI_OPEN_HIGHSPEED]== 1)
				{
					// This key toggles save slot 32 between 0 and 1, but only once the high-speed
					// option is unlocked in the system save.
					apdat_.save_.ints[32] = (apdat_.save_.ints[32] + 1) % 2;
				}

				// 複数回フレーム更新
				int  frameRate = 1;
				if (apdat_.save_.ints[32]== 1)
				{
					frameRate = 2;
				}
				// Any state other than 0 cancels the double speed. State 3 can then set a rate of
				// its own from save slot 36 when its explore parent passes Check(8) and slot 38 is
				// 1.
				if (state_ != 0) frameRate = 1;
				if (state_ == 3 && apdat_.exploreData_[battleExplore_].parent_.Check(8)
					&& apdat_.save_.ints[38]== 1)
				{
					frameRate = apdat_.save_.ints[36];
				}

				// デバッグ用高速化
				if (Config.DEBUG_CMD && canvas_.CheckKeyState(16))
				{
					frameRate = 20;
					if (canvas_.CheckKeyState(32))
					{
						// In debug builds the first key gives 20 passes, and holding the second
						// key as well gives 400.
						frameRate *= 20;
					}
				}

				// エラー関数の記録
				errFunc_ = 1;
				errLine_ = 0;

				// タッチスキップ
				bool  s = touchSkip_;
				touchSkip_ = false;

				// スキップ
				if (s) frameRate = 1;

				// メニュー呼び出し
				if (apdat_.IsPushSoftLabel(8))
				{
					return Push(this.menu_);
				}
				else if (apdat_.IsPushSoftLabel(7))
				{
					return Push(new SubForm(10));
				}

				// フレーム単位の実行
				for(int frame = 0;frame < frameRate;frame ++)
				{
					// Frame numbers start at 0 on each Update; code that checks for frame 0 reacts
					// once per call.
					UpdateFrame(frame);
				}

				// オートセーブ
				if (autoSave_)
				{
					apdat_.SaveGame(true);
					// The flag is cleared after saving, so each request produces a single save.
					autoSave_= false;
				}

				// エラー関数の記録
				errFunc_ = -1;

				return true;
			}

			// カーソルを始点に
			public void  SetCursor(int x, int y)
			{
				Map  map = apdat_.map_;
					int  mapRight = map.viewX_ + map.viewW_;
					int  mapBottom = map.viewY_ + map.viewH_;
				// The cursor is kept at least six pixels inside the right and bottom view edges;
				// the camera then centres on it but stays within the view rectangle.
				apdat_.save_.ints[14] = AppData.Clamp(x, map.viewX_, mapRight -6);
				// Save slots 14 and 15 keep the cursor position.
				apdat_.save_.ints[15] = AppData.Clamp(y, map.viewY_, mapBottom-6);
				// Example: view 0 to 320 wide, game width 240, x 300. The cursor stays at 300,
				// since the limit is 314. The centred camera value 180 is clamped to 80, so the
				// view still ends at 320.
				camX_ = AppData.Clamp(apdat_.save_.ints[14] - GetGameWidth()/2, map.viewX_, mapRight - GetGameWidth());
				camY_ = AppData.Clamp(apdat_.save_.ints[15] - GetGameHeight()/2, map.viewY_, mapBottom - GetGameHeight());
			}
	}
}
