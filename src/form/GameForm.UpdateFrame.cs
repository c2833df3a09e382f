/*
 * Advances the game screen by one update step and reports whether it needs redrawing. Before
 * anything else it refreshes the view size, resets script arguments and picks the music. It then
 * settles any dialog result, fires one-shot story events, and hands off to battle or ranks-edit
 * updates when those states are active. Otherwise it runs the state machine in `state_`: normal
 * play, building, demolishing and line-building. When a frame runs several updates, `frameCount`
 * above 0 marks the extra passes, and most input handling is limited to pass 0. `errLine_` is set
 * to a rising stage number as the work proceeds, so its value shows how far the last update got.
 */
namespace form {
	using System;
	using data;
	using form;
	using game;
	using kairo.common;
	using kairo.unity;
	using kairo.unity.form;
	using kairo.unity.graph;
	using kairo.unity.math;
	using kairo.unity.ui;
	using kairo.unity.util;
	using main;
	using Config = kairo.common.cfg.Config;
	using Vector = java.util.Vector;
	using JInteger = java.lang.JInteger;
	using JLong = java.lang.JLong;
	using JString = java.lang.JString;

	/// <summary>
	/// ゲーム画面のフォーム
	/// </summary>
	public partial class GameForm : MyFormBase {

		/** 更新
		  @param frameCount 1フレームで複数回更新する場合、最初の更新は0、2回目は1、…となる
		  @return 描画が必要なら true */
		private bool UpdateFrame(int frameCount) {
			// The view size is recomputed on every update, so a resized game area takes effect on
			// the next step; the height excludes the band above `VIEW_Y`.
			VIEW_W = view_.GetGameWidth();
			VIEW_H = view_.GetGameHeight() - VIEW_Y;

			errLine_ = 1;

			// These script arguments are reset on every update, so a value left from an earlier
			// script never leaks into the next one.
			apdat_.scriptArgCharacter_ = -1;
			apdat_.scriptArgExploreEvent_ = -1;
			apdat_.scriptArgIsExplore_ = 0;
			if (state_ == 3) {
				apdat_.PlayBgm(AppData.RESSOUND_SND_BATTLE);
			} else {
				apdat_.PlayBgm(apdat_.GetMainBGM());
			}

			errLine_ = 2;

			// A finished dialog is handled only on the first pass of a frame. The finally block
			// clears `dialog_` on every path out of the try, including the early returns, so each
			// result is acted on exactly once.
			if (dialog_ != null) {
				if (0 < frameCount) {
					//最初の処理のみ行う
					return true;
				}
				try {
					int dlgId = dialog_.dialogId_;
					// For the canvass dialog, only result 0 is handled. Any other result falls
					// through the chain below without matching a branch.
					if (dlgId == DLGID_CANVASS) {
						if (dialog_.result_ == 0) {
							dialog_.team_.ReturnHome();
							return true;
						}
					}
					if (dlgId == DLGID_RANKS_EDIT) {
						if (dialog_.result_ == 0) {
							ChangeState(9);
							return true;
						}
					}
					else if (dlgId == DLGID_EXPLORE_CONTINUE) {
						// Explore-continue always acts on the first dispatch team. Result 0 sends
						// it out again, and any other result fires event 166 and brings it home.
						DispatchTeam team = (DispatchTeam)apdat_.dispatchTeam_.FirstElement();
						if (dialog_.result_ == 0) {
							//出航
							int cost = 0;
							// The departure cost is the sum of `GetExploreCost` over the team
							// members. It is deducted and reported before the exploration timers
							// are reset.
							for (int i = 0; i < team.member_.Size(); i++) {
								Character character = apdat_.characters_[((JInteger)team.member_.ElementAt(i)).IntValue()];
								cost += character.GetExploreCost();
							}
							apdat_.SubMoney(cost);
							apdat_.AddReport(1, 1, cost);
							apdat_.ExecEvent(165, null);
							team.time_ = 0;
							team.exploreSpeedRatio_ = 100;
							ExploreData exploreData = team.GetExploreData();
							if (!exploreData.Check(8)) {
								// Random event points continue from the last one already queued,
								// or from the current progress if none is queued. New points are
								// added until four are queued or the exploration maximum is
								// reached.
								long rndProgress = team.exploreProgress_;
								if (0 < team.exploreRandomEvent_.Size()) {
									rndProgress = ((JLong)team.exploreRandomEvent_.LastElement()).LongValue();
								}
								for (int i = team.exploreRandomEvent_.Size(); i < 4; i++) {
									rndProgress += team.GetExplorePower() * DispatchTeam.GetRandomEventWait();
									if (exploreData.GetExploreMax() <= rndProgress)break;
									// A point is stored as raw progress, but duplicates are
									// checked by whole percent. For example, a maximum of 1000 and
									// a progress of 250 give 25. That point is rejected if an
									// existing event or a child's `research_` is also 25. A
									// rejected point still advances `rndProgress`.
									long percent = rndProgress * 100 / exploreData.GetExploreMax();
									bool accept = true;
									for (int j = 0; j < team.exploreRandomEvent_.Size(); j++) {
										long progress = ((JLong)team.exploreRandomEvent_.ElementAt(j)).LongValue();
										if (progress == percent)accept = false;
									}
									for (int j = 0; j < exploreData.children_.Size(); j++) {
										ExploreData data = (ExploreData)exploreData.children_.ElementAt(j);
										if (data.research_ == percent ) accept = false;
									}
									if (accept) {
										team.exploreRandomEvent_.AddElement(new JLong(rndProgress));
									}
								}
							}
							// The list of events that have already occurred is cleared on every
							// departure, so the newly queued points can fire on this run.
							team.occurredRandomEvent_.RemoveAllElements();
						}
						else{
							//帰還
							apdat_.ExecEvent(166, null);
							team.ReturnHome();
						}
						return true;
					}
					else if (dlgId == DLGID_INFINITY_CONTINUE) {
						// All battle lists are emptied and `humans_` is swapped back to `backup_`,
						// which restores the pre-battle population. This happens before the
						// branch, so both another round and quitting start from the same state.
						apdat_.humans_.RemoveAllElements();
						apdat_.soldiers_.RemoveAllElements();
						apdat_.enemies_.RemoveAllElements();
						apdat_.battleLog_.RemoveAllElements();
						apdat_.soldierForce_.RemoveAllElements();
						apdat_.enemyForce_.RemoveAllElements();
						apdat_.humans_ = backup_;
						if (dialog_.result_ == 0) {
							//回復したのでもう一戦
							BattleMode(battleField_.id_, battleExplore_, true);
						}
						else {
							ChangeState(0);
							// Quitting disposes the battle resources and nulls the reference, so a
							// later battle does not reuse them.
							if(apdat_.resBattle_!=null)apdat_.resBattle_.Dispose();
							apdat_.resBattle_ = null;
							battleTeam_.ReturnHome();
						}
					}
					else if (dlgId == DLGID_ESCAPE) {
						if (dialog_.result_ == 0) {
							//脱出
							for (int i = 0; i < apdat_.soldiers_.Size(); i++) {
								Human soldier = (Human)apdat_.soldiers_.ElementAt(i);
								soldier.dir_ = 3;
								soldier.Escape();
							}
							apdat_.soldierForce_.RemoveAllElements();
							apdat_.soldiers_.RemoveAllElements();
							escape_ = true;
							base.SetSoftLabel(AppData.softLabels_[0], AppData.softLabels_[0], null, null);
						}
					}
				}finally{
					dialog_ = null;
				}
			}

			errLine_ = 3;

			// While bit 2 of save int 18 is set, the first chip placed with model 147 gets balloon
			// 22 for 2 ticks. The flag is renewed on every update, so the balloon stays up for as
			// long as the bit is set.
			if(BitUtil.Check( apdat_.save_.ints[18],2)){
				MapChip mapChip = (MapChip)apdat_.map_.modelTable_[147].FirstElement();
				mapChip.fukidashiNo_ = 22;
				mapChip.fukidashiTime_ = 2;
			}
			// When money is below 500, event 133 runs first. Event 134 runs only after 133 has
			// already happened.
			if (apdat_.save_.lngs[0] < 500) {
				if(!apdat_.CheckAlreadyEvent(133)){
					apdat_.ExecEvent(133, null);
				}else if(!apdat_.CheckAlreadyEvent(134)){
					apdat_.ExecEvent(134, null);
				}
			}
			
			//開拓出来ない可能性を示唆
			if (!apdat_.CheckAlreadyEvent(135) && apdat_.dispatchTeam_.Size()==0 && 5 <= apdat_.GetResidentTotal()) {
				apdat_.ExecEvent(135, null);
			}
			
			//開拓率が○○％に到達したら
			if(apdat_.GetPlanetCultivationRatio() / 10 > apdat_.save_.ints[30]){
				int n=apdat_.save_.ints[30]+1;
				apdat_.ExecEvent( 168+n-1, JString.ValueOf(n*10)+"\t"+n );
			}

			// The modulo wraps the counter without overflow: when `frame_` is `int.MaxValue` - 1,
			// the next value is `int.MaxValue` % `int.MaxValue` = 0.
			frame_ = (frame_ + 1) % int.MaxValue; //オーバーしてもOK
			errLine_ = 4;
			apdat_.UpdatePassiveScript();

			errLine_ = 5;

			// Later passes in the same frame stop here, returning false, when another form is on
			// top. This keeps the game from running beneath an open form.
			if (0 < frameCount) {
				//最初の処理のみ行う
				if (formMan_.GetTopForm() != this)return false;
			}
			// Until event 100 has run, every update only starts it and reports that no draw is
			// needed. Nothing below this point runs before that.
			if (!apdat_.CheckAlreadyEvent(100)) {
				apdat_.ExecEvent(100, null);
				return false;
			}

			// The wave frame cycles from 0 to 39.
			seaWaveFrame_ = (seaWaveFrame_ + 1) % 40;

			apdat_.UpdateEffect();

			errLine_ = 6;
			// Battle and ranks-edit states do their own updating and skip everything below,
			// including the popup update at the end.
			if (state_ == 3) {
				BattleUpdate(frameCount);
				return true;
			}
			errLine_ = 7;
			if (state_ == 6 || state_ == 7 || state_ == 8) {
				RanksEditUpdate(frameCount);
				return true;
			}
			else if (state_ == 9) {
				if (20 <= frame_) {
					BattleStart();
				}
			}

			// Key pulse 2 toggles save int 16 between 0 and 1.
			if( canvas_.CheckKeyPulse( 2 ) ){
				apdat_.save_.ints[16]=(apdat_.save_.ints[16]+1)%2;
			}

			errLine_ = 8;

			//catch位置の更新
			if (state_ == 5 || isBuildTrack_) {
				//マウス位置あげる
				int x;
				int y;
				// The cursor eases toward the target over six steps. The target is 10 pixels above
				// the caught human, or an offset of (20, 10) from the caught chip's draw position.
				// Once `catchFrame_` reaches 6, state 5 returns to state 0, or the build-track
				// flag is cleared.
				if (catchHuman_ != null) {
					x = (int)catchHuman_.x_;
					y = (int)catchHuman_.y_ - 10;
				}
				else {
					x = catchMapChip_.drawX_ + 20;
					y = catchMapChip_.drawY_ + 10;
				}
				x = Graph.Easing(catchStartCursorX_, x, 5, catchFrame_);
				y = Graph.Easing(catchStartCursorY_, y, 5, catchFrame_);
				SetCursor(x, y);
				cursorHideWait_ = CURSOR_HIDE_WAIT;
				if ((++catchFrame_) >= 6) {
					if (state_ == 5) {
						ChangeState(0);
					}
					else {
						isBuildTrack_ = false;
					}
				}
			}

			//ビルドトラックの場合、これで終了
			if (isBuildTrack_)return true;

			errLine_ = 9;

			if (state_ == 0) {
				errLine_ = 10;
				// Queued scripts run first. If any script is still pending, or a script changed
				// the state, the normal simulation waits for a later update.
				Script();

				errLine_ = 11;
				if (0 < script_.Size() || state_ != 0) {
					return true;
				}

				errLine_ = 12;
				//通常の処理


				//タイマー
				for (int i = 0; i < apdat_.delayEvents_.Size(); i++) {
					DelayEvent de = (DelayEvent)apdat_.delayEvents_.ElementAt(i);
					if (de.hour_ != -1) {
						int hour = apdat_.save_.ints[3] / 3600;
						if (hour == de.hour_) {
							de.hour_ = -1;
						}
						else continue;
					}
					de.wait_ -= 1;
					if (de.wait_ <= 0) {
						// `i--` keeps the loop index correct after the removal. Only one timer
						// script is started per update, and returning false ends this update
						// immediately.
						apdat_.delayEvents_.RemoveElementAt(i);
						i--;
						//タイマースクリプトを直接起動する
						//タイムリーなアクセスが出来ないと必要なスクリプトが
						//起動できないことがあるためだ
						apdat_.ExecuteScript(apdat_.GetDelayScript(de.delayId_), true,de.arg_,de.line_);
						return false;
					}
				}

				errLine_ = 13;

				//海のアニメーション
				if (frameCount == 0) {
					// The sea animation advances once per frame, not once per pass.
					apdat_.resCom_.seb[0].Frame();
					apdat_.resCom_.seb[1].Frame();
				}


				//時間の経過
				int span = AROUNDWND_WIDTH;

				ProgressTime(span, frameCount);

				errLine_ = 14;

				//体験版の期限に到達したら終了
				if (Config.TRIAL_VERSION &&
					apdat_.save_.ints[0] >= 1 &&
					apdat_.save_.ints[1] >= 2 &&
					apdat_.save_.ints[2] >= 3 &&
					apdat_.save_.ints[3] + span >= 24 * 3600
					) {
					base.Push(SubForm.MakeTalkForm(0, "おつかれさまでした。\nここでLite版は終了となります",null));
					base.Push(SubForm.MakeTalkForm(0, "なお製品版では年数制限なく心ゆくまでゲームが遊べ、惑星のすみずみまで開拓できます。",null));
					base.Push(SubForm.MakeTalkForm(0, "このあと正式版のサイトにアクセスすることが出来ます。",null));
					// Only the last talk form is kept as `dialog_` and tagged, so its result can
					// be recognised when it closes.
					dialog_ = SubForm.MakeTalkForm(0, "それではまた会いましょう。",null);
					dialog_.dialogId_ = DLGID_TESTLIMIT;
					return base.Push(dialog_);
				}
				//15年目に到達したら
				if (apdat_.save_.ints[35] == 0 &&
					apdat_.save_.ints[0] >= 15 &&
					apdat_.save_.ints[1] >= 2 &&
					apdat_.save_.ints[2] >= 3 &&
					apdat_.save_.ints[3] + span >= 24 * 3600
				) {
					apdat_.save_.ints[35] = 1;
					apdat_.sysSave_.ints[AppData.SYSSAVEI_OPEN_HIGHSPEED] = 1;
					apdat_.SaveSystem();
					apdat_.ExecEvent(152, apdat_.save_.strs[0]+"\t"+15);
					return base.Push(new SubForm(13));
				}

				errLine_ = 15;

				//アイテムの発見通知
				apdat_.save_.ints[22]--;
				if (apdat_.save_.ints[22] <= 0 && apdat_.popupMessages_.Size() == 0) {
					bool add = apdat_.UpdateFindItems(true, true);
					if (add) {
						//60分経過
						apdat_.save_.ints[22] = 60;
					}
					else {
						//20分経過
						apdat_.save_.ints[22] = 20;
					}
				}

				errLine_ = 16;

				//発明に着手しているか
				if (apdat_.save_.ints[20] != -1) {
					ItemData itemData = apdat_.itemData_[apdat_.save_.ints[20]];
					apdat_.save_.ints[21]++;
					if (apdat_.save_.ints[21] >= itemData.GetDevelopTime()) {
						if (itemData.CheckCategory(1) || itemData.category_ == 2) {
							String mes = LT("『<co=000080><0></co>』の開発が完了");
							mes = StringUtil.Replace(mes, "<0>", itemData.name_);
							apdat_.AddPopupMessage(0, mes);
							apdat_.SetFindItem(itemData.id_, false);
						} else {
							String mes = LT("『<co=000080><0></co>』が完成しました");
							mes = StringUtil.Replace(mes, "<0>", itemData.name_);
							apdat_.AddPopupMessage(0, mes);
							apdat_.stock_[itemData.id_]++;
						}
						apdat_.save_.ints[20] = -1;
						apdat_.save_.ints[21] = 0;
					}
				}

				errLine_ = 17;

				//惑星観光
				for (int i = 0;i < apdat_.planetData_.Length; i++) {
					PlanetData planet = apdat_.planetData_[i];
					// Only planets in state 2 send tourists. Each planet keeps its own countdown,
					// which is refilled from `GetTouristWait` when it runs out.
					if (planet.state_ != 2)continue;
					planet.touristWait_--;
					if (planet.touristWait_ > 0)continue;
					planet.touristWait_ = planet.GetTouristWait();
					
					// Visitors are counted as humans of type 5 whose character comes from this
					// planet. A new visitor is spawned only while that count is below the planet's
					// maximum.
					int artNum=0;
					for (int j = 0; j < apdat_.humans_.Size(); j++) {
						Human human = (Human)apdat_.humans_.ElementAt(j);
						if (human.type_ != 5)continue;
						
						Character resident = human.GetCharacter();
						if (resident.hometown_ == planet.id_){
							artNum+=1;
						}
					}
					if (artNum< planet.GetTouristMax()) {
						//宇宙港の座標をランダムで取る
						MapChip chip=null;
						MapChip port=null;
						
						MapChip[] hotels=apdat_.GetHotels();
						// The first hotel with a space port is preferred. Otherwise a random port
						// is chosen, and the visitor appears on a neighbouring cell one step away
						// diagonally, clamped to the map edges. If no port exists, event 155 runs
						// once instead.
						for (int j = 0; j < hotels.Length; j++) {
							MapChip pt = apdat_.GetSpacePort(hotels[j].xi_, hotels[j].yi_);
							if (pt == null) continue;
							chip = hotels[j];
							port = pt;
							break;
						}
						MapChip target = chip;
						if (target == null) {
							MapChip[] ports = apdat_.map_.GetMapChips(    0x200000);
							if (0 < ports.Length) {
								port = ports[AppData.Random(ports.Length)];
								int chipx=AppData.Clamp(port.xi_ + AppData.Random(2) * 2 - 1, 0, apdat_.map_.GetWidthNum() - 1);
								int chipy=AppData.Clamp(port.yi_ + AppData.Random(2) * 2 - 1, 0, apdat_.map_.GetHeightNum() - 1);
								
								target = apdat_.map_.mapchips_[chipy][chipx];
							}
						}
						if (target != null) {
							Human human = new Human(5, planet.vehicle_);
							int[] loc = apdat_.GetCellCenter(target.xi_, target.yi_);
							human.ChangeState(1);
							human.x_ = loc[0];
							human.y_ = loc[1];
							human.h_ = 100;
							human.hotel_ = chip;
							// The visitor starts 100 units high, descends, and is queued to head
							// for the port cell. `hotel_` is null when the visitor was placed
							// beside a random port.
							human.AddCommandAscendDescent(50, 3);
							human.SetQueue(3, port.xi_, port.yi_, 0);
							apdat_.humans_.AddElement(human);
						}
						else{
							if (!apdat_.CheckAlreadyEvent(155)) {
								apdat_.ExecEvent(155, null);
							}
						}
					}
				}
				errLine_ = 18;
				//ヒューマンの制御
				for (int i = 0; i < apdat_.humans_.Size(); i++) {
					Human human = (Human)apdat_.humans_.ElementAt(i);
					human.Control(-1);
				}

				errLine_ = 19;
				//ヒューマンの更新
				for (int i = 0; i < apdat_.humans_.Size(); i++) {
					Human human = (Human)apdat_.humans_.ElementAt(i);
					human.Update(-1);
				}

				errLine_ = 20;
				//マップチップの更新
				MapChip[][] mapchips = apdat_.map_.mapchips_;
				for (int y = 0; y < mapchips.Length; y++) {
					for (int x = 0; x < mapchips[y].Length; x++) {
						MapChip mapChip = mapchips[y][x];
						mapChip.Update();
					}
				}

				errLine_ = 21;

				//爆発エフェクトとかの更新
				for (int i = apdat_.containers_.Size() - 1; 0 <= i; i--) {
					int[] a = (int[])apdat_.containers_.ElementAt(i);
					a[2] += a[3];
					if ((a[2] / 10000) >= 100) {
						apdat_.containers_.RemoveElementAt(i);
					}
				}

				errLine_ = 22;

				//フレームドリブンでないことを確認(画面スクロールを避けるため)
				if (frameCount == 0 && state_ == 0) {
					focusWait_--;

					bool move = MoveCursor();

					Vector humans = apdat_.humans_;
					// Moving the cursor by key clears the focus and its tracking, then picks the
					// first visible human whose character is in state 3 and who lies under the
					// cursor. While the cursor is idle, a hit only replaces the focus and never
					// clears it.
					if (move) {
						//キー操作のとき
						focus_ = null;
						trackingFocus_ = false;
						int cx = apdat_.save_.ints[AppData.SAVEI_CURSOR_X];
						int cy = apdat_.save_.ints[AppData.SAVEI_CURSOR_Y];
						for (int i = 0; i < humans.Size(); i++) {
							Human human = (Human)humans.ElementAt(i);
							Character chara=human.GetCharacter();
							if (human.Visible() &&
							    chara.state_==3 &&
								KairoMath.CheckHitPointRect(cx, cy, (int)human.x_ - 12, (int)(human.y_ - 22 - human.h_), 24, 30)) {
								focus_ = human;
								break;
							}
						}
						if (focus_ != null) {
							focusWait_ = 6;
						}
					}else if (!trackingFocus_ && 0 < cursorHideWait_) {
						Human nexthuman = null;
						int cx = apdat_.save_.ints[AppData.SAVEI_CURSOR_X];
						int cy = apdat_.save_.ints[AppData.SAVEI_CURSOR_Y];
						for (int i = 0; i < humans.Size(); i++) {
							Human human = (Human)humans.ElementAt(i);
							Character chara=human.GetCharacter();
							if (human.Visible() &&
							    chara.state_==3 &&
								KairoMath.CheckHitPointRect(cx, cy, (int)human.x_ - 12, (int)(human.y_ - 22 - human.h_), 24, 30)) {
								nexthuman = human;
								break;
							}
						}
						if (nexthuman != null) {
							focus_ = nexthuman;
							focusWait_ = 6;
						}
					}

					//マウスの追跡
					if (trackingFocus_) {
						if (focus_ == null) {
							trackingFocus_ = false;
						}
						else {
							SetCursor((int)focus_.x_, (int)(focus_.y_ - 10 - focus_.h_));
						}
					}
					
					// Confirming opens the focused human if there is one. Otherwise it opens by
					// the cell's block state: 2 opens the cell's chip, and 1 opens the block chip.
					// Block coordinates are the cell coordinates divided by 3, so cell (7, 4) maps
					// to block (2, 1).
					if (canvas_.CheckKeyPulse(1048576)) {
						if (focus_ != null) {
							SubForm sf = new SubForm(25);
							sf.human_ = focus_;
							return base.Push(sf);
						}
						int[] cell = GetCurCellLocation();
						if (apdat_.map_.CheckRange(cell[0], cell[1])) {
							int bi = apdat_.map_.GetBlockInfo(cell[0], cell[1]);
							if (bi == 2) {
								SubForm subf = new SubForm(19);
								subf.mapchip_ = apdat_.map_.mapchips_[cell[1]][cell[0]];
								return base.Push(subf);
							}
							else if (bi == 1) {
								SubForm subf = new SubForm(24);
								subf.mapchip_ = apdat_.map_.GetMapChipFromBlock(cell[0] / 3, cell[1] / 3);
								return base.Push(subf);
							}
						}
					}
				}
			}
			else if (state_ == 1) {
				//マップ状態
				if (0 < buildEffectWait_) {
					buildEffectWait_--;
				}
				if (frameCount == 0) {
					MoveCursor();
					int[] cell = GetCurCellLocation();

					//イフェクトの消失
					if (0 < buildEffectWait_) {
						// The build highlight is cancelled as soon as the cursor leaves the cell
						// it marks.
						if (cell[0] != buildEffectX_ ||
							cell[1] != buildEffectY_) {
							buildEffectWait_ = 0;
						}
					}

					//ビルド決定
					if (canvas_.CheckKeyPulse(1048576)) {
						ChipModel model = apdat_.chipModels_[buildNo_];

						// `flag` is true when the cell is outside the permission grid or its block
						// state is 0. Such presses are ignored silently, without a dialog.
						bool flag = cell[1] < 0 || buildPermissions_.Length <= cell[1] || cell[0] < 0 || buildPermissions_[0].Length <= cell[0];
						if (!flag && apdat_.map_.GetBlockInfo(cell[0], cell[1]) == 0) {
							flag = true;
						}
						if (!flag) {
							if (apdat_.map_.GetBlockInfo(cell[0], cell[1]) != 2) {
								return base.Push(SubForm.MakeDialog("未制圧の区画です"));
							}

							//陸地でつながってない
							if (!apdat_.map_.findMapChips_[cell[1]][cell[0]] && IsBuildPossible2(buildNo_, cell[0], cell[1])) {
								return base.Push(SubForm.MakeDialog("陸地がつながっていないため\nそこには建てられません"));
							}

							if (buildPermissions_[cell[1]][cell[0]]) {

								//お金の減少
								int moneyCost = model.price_;
								// The cost is checked against save long 0 and deducted before the
								// map changes. The check uses strictly greater, so having exactly
								// the price is enough.
								if (moneyCost > apdat_.save_.lngs[0]) {
									return base.Push(
										SubForm.MakeDialog("資金が足りません")
									);
								}
								apdat_.SubMoney(moneyCost);
								apdat_.AddReport(1, 2, moneyCost);

								BuildBefore();
								MapChip chip = apdat_.map_.mapchips_[cell[1]][cell[0]];
								// An existing model is pushed to the front of `underStack_` so it
								// is kept beneath the new one. Models with flag 16384 and empty
								// chips (-1) are not kept.
								if (chip.GetModelId() != -1 && !chip.Check(16384)) {
									chip.underStack_.InsertElementAt(new short[] { (short)chip.GetModelId(), (short)chip.GetFrame() }, 0);
								}
								apdat_.map_.Build(buildNo_, cell[0], cell[1], false);
								// For a model with flag 8, building stops once the placed count
								// reaches the number owned. Otherwise build mode is re-entered for
								// another placement.
								if (apdat_.chipModels_[buildNo_].Check(8) && apdat_.haveChipModels_[buildNo_] <= apdat_.map_.modelTable_[buildNo_].Size()) {
									ChangeState(0);
								}
								else {
									BuildMode(buildNo_);
								}
								buildEffectX_ = cell[0];
								buildEffectY_ = cell[1];
								buildEffectWait_ = 40;
								BuildAfter();
							}
							else {
								return base.Push(
									SubForm.MakeDialog("そこには建てられません")
								);
							}
						}
					}
					else if (apdat_.IsPushSoftLabel(3)) {
						ChangeState(0);
					}
				}
			}
			else if (state_ == 2) {
				if (frameCount == 0) {
					MoveCursor();
					if (canvas_.CheckKeyPulse(1048576)) {
						bool moneyShortage = false;
						int[] cell = GetCurCellLocation();

						// Models with flag 16384, except id 46, are removed in two presses. The
						// first press records the model and start cell; the second charges
						// `GetDestructRoadPrice` and removes the listed cells that hold that same
						// model.
						if (buildRoadStartX_ != -1) {
							int moneyCost = GetDestructRoadPrice(destructRoadModel_);
							// A zero or negative cost is never treated as a shortage, so such
							// removals always go ahead.
							if (0 < moneyCost && moneyCost > apdat_.save_.lngs[0]) {
								moneyShortage = true;
							}
							else {
								BuildBefore();
								apdat_.SubMoney(moneyCost);
								apdat_.AddReport(1, 2, moneyCost);
								Vector locs = GetBuildRoadList();
								for (int i = 0; i < locs.Size(); i++) {
									int[] loc = (int[])locs.ElementAt(i);
									MapChip mapchip = apdat_.map_.mapchips_[loc[1]][loc[0]];
									ChipModel model = mapchip.GetModel();

									if (model.id_ == destructRoadModel_) {
										apdat_.map_.Destruct(mapchip);
									}
								}
								DestructMode();
								BuildAfter();
							}
						}
						else {
							bool flag = cell[1] < 0 || buildPermissions_.Length <= cell[1] || cell[0] < 0 || buildPermissions_[0].Length <= cell[0];
							if (!flag && apdat_.map_.GetBlockInfo(cell[0], cell[1]) == 0) {
								flag = true;
							}
							if (!flag && buildPermissions_[cell[1]][cell[0]]) {
								MapChip mapchip = apdat_.map_.mapchips_[cell[1]][cell[0]];
								ChipModel model = mapchip.GetModel();
								if (BitUtil.Check( model.flag_,16384) && model.id_ != 46) {
									destructRoadModel_ = model.id_;
									buildRoadStartX_ = cell[0];
									buildRoadStartY_ = cell[1];
								}
								else {
									int moneyCost = mapchip.GetDestructCost();
									if (0 < moneyCost && moneyCost > apdat_.save_.lngs[0]) {
										moneyShortage = true;
									}
									else {
										BuildBefore();
										apdat_.SubMoney(moneyCost);
										apdat_.AddReport(1, 2, moneyCost);
										apdat_.map_.Destruct(mapchip);
										DestructMode();
										BuildAfter();
									}
								}
							}
						}
						if (moneyShortage) {
							return base.Push(
								SubForm.MakeDialog("資金が足りません")
							);
						}
					}
					else if (apdat_.IsPushSoftLabel(3)) {
						ChangeState(0);
					}
				}
			}
			else if (state_ == 4) {
				if (frameCount == 0) {
					MoveCursor();
					int[] cell = GetCurCellLocation();

					//水計画とかの実行
					if (canvas_.CheckKeyPulse(1048576)) {
						bool flag = cell[1] < 0 || buildPermissions_.Length <= cell[1] || cell[0] < 0 || buildPermissions_[0].Length <= cell[0];
						if (!flag && apdat_.map_.GetBlockInfo(cell[0], cell[1]) == 0) {
							flag = true;
						}
						// The first confirm anchors the start cell, which must be in a block with
						// state 2, and shows soft label 47 for cancelling. The next confirm
						// charges and builds along the listed cells.
						if (buildRoadStartX_ == -1) {
							if (!flag) {
								if (apdat_.map_.GetBlockInfo(cell[0], cell[1]) != 2) {
									return base.Push(SubForm.MakeDialog("探索が終わっていません"));
								}
								buildRoadStartX_ = cell[0];
								buildRoadStartY_ = cell[1];
								base.SetSoftLabel(AppData.softLabels_[0], AppData.softLabels_[47], null, null);
							}
						}
						else {
							// The line is charged once up front, only for the cells that pass
							// IsBuildPossible; the others are skipped.
							int moneyCost = GetBuildRoadPrice(buildNo_);
							if (moneyCost > apdat_.save_.lngs[0]) {
								return base.Push(
									SubForm.MakeDialog("資金が足りません")
								);
							}
							apdat_.SubMoney(moneyCost);
							apdat_.AddReport(1, 2, moneyCost);
							BuildBefore();
							Vector locs = GetBuildRoadList();
							for (int i = 0; i < locs.Size(); i++) {
								int[] loc = (int[])locs.ElementAt(i);
								MapChip mapchip = apdat_.map_.mapchips_[loc[1]][loc[0]];
								if (IsBuildPossible(apdat_.chipModels_[buildNo_].id_, mapchip.xi_, mapchip.yi_)) {

									//元のマップチップを下に積む
									if (mapchip.GetModelId() != -1 && !mapchip.Check(16384)) {
										mapchip.underStack_.InsertElementAt(new short[] { (short)mapchip.GetModelId(), (short)mapchip.GetFrame() }, 0);
									}
									mapchip = apdat_.map_.Build(buildNo_, loc[0], loc[1], false);
								}
							}
							BuildMode(buildNo_);
							BuildAfter();
						}
					}
					else if (apdat_.IsPushSoftLabel(3)) {
						ChangeState(0);
					}
					else if (apdat_.IsPushSoftLabel(47)) {
						// Cancelling clears the anchor and the popups with id 100, and restores
						// the normal soft labels.
						apdat_.RemovePopupMessages(100);
						buildRoadStartX_ = -1;
						buildRoadStartY_ = -1;
						base.SetSoftLabel(AppData.softLabels_[0], AppData.softLabels_[3], null, null);
					}
				}
			}
			// Menu, sub-form, offscreen-reset and overlay-toggle labels are read once per frame,
			// after the state handling.
			if (frameCount == 0) {
				if (apdat_.IsPushSoftLabel(8)) {
					return formMan_.Push(menu_);
				}
				if (apdat_.IsPushSoftLabel(7)) {
					return base.Push(new SubForm(10));
				}
				if (apdat_.IsPushSoftLabel(36)) {
					ResetOffscreen();
				}
				else if (apdat_.IsPushSoftLabel(40)) {
					// Save int 33 toggles between 0 and 1. The matching popup uses id 100, so
					// switching off removes it by that id.
					apdat_.save_.ints[33] = (apdat_.save_.ints[33] + 1) % 2;
					if (apdat_.save_.ints[33] == 1) {
						if (state_ == 1 || state_ == 4) {
							apdat_.AddPopupMessage(0, "建築出来る場所に黄枠を表示します", 100, 10, 44, 0);
						}
						else {
							apdat_.AddPopupMessage(0, "撤去出来る場所に黄枠を表示します", 100, 10, 44, 0);
						}
					}
					else {
						apdat_.RemovePopupMessages(100);
					}
				}
			}
			errLine_ = 23;
			apdat_.UpdatePopupMessage();
			errLine_ = 24;
			return true;
		}

	}
}
