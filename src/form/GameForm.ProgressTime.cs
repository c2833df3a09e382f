/*
 * Advances the saved game clock and runs the work that hangs off it each time ProgressTime is
 * called. The counter in save ints[3] rolls over into ints[2], then ints[1], then ints[0]. Those
 * changes then drive report resets, monthly upkeep, autosave and balloon prompts on map chips.
 * Between those steps it moves the first dispatch team through its modes and a rocket phase kept
 * in ints[10], firing exploration events, completion effects and returns. State is shared through
 * apdat_ and the team object, so the order of steps matters.
 */
using game;
using kairo.unity.form;
using kairo.unity.ui;
using main;
using data;
using java.lang;
using java.util;
using kairo.unity.util;
using System;
using java;
namespace form{
	public partial class GameForm : MyFormBase {
		/// <summary>
		/// add is the amount added to ints[3] and to team timers this call, and frameCount only
		/// gates the leader walk animation, which advances when it is 0.
		/// </summary>
		public void ProgressTime(int add, int frameCount) {
			// Old values are captured before the carry loop so every later check can tell which
			// units rolled over during this call.
			int old_day = apdat_.save_.ints[3];
			int old_year = apdat_.save_.ints[0];
			int old_month = apdat_.save_.ints[1];
			int old_week = apdat_.save_.ints[2];
			apdat_.save_.ints[3] += add;
			// The loop carries as many times as needed, so one large add can cross several units.
			// Example: ints[3] = 0x15100 plus add 0x100 gives 0x15200, one pass leaves 0x80 and
			// increments ints[2].
			while(apdat_.save_.ints[3] >= 0x15180) {
				apdat_.save_.ints[2]++;
				apdat_.save_.ints[3] -= 0x15180;
				if(apdat_.save_.ints[2] >= 4) {
					apdat_.save_.ints[2] = 0;
					apdat_.save_.ints[1]++;
					if(apdat_.save_.ints[1] >= 12) {
						apdat_.save_.ints[1] = 0;
						apdat_.save_.ints[0]++;
					}
				}
			}
			if(old_week != apdat_.save_.ints[2]) {
				autoSave_ = true;
			}
			// Report buckets 0, 1 and 2 follow week, month and year. Since ints[1] only moves when
			// ints[2] wraps, a year change also clears the month and week buckets.
			if(old_week != apdat_.save_.ints[2]) {
				for(int i = 0; i < apdat_.recordReports_[0].Length; i++) {
					for(int j = 0; j < apdat_.recordReports_[0][i].Length; j++) {
						apdat_.recordReports_[0][i][j] = 0;
					}
				}
			}
			if(old_month != apdat_.save_.ints[1]) {
				for(int i = 0; i < apdat_.recordReports_[1].Length; i++) {
					for(int j = 0; j < apdat_.recordReports_[1][i].Length; j++) {
						apdat_.recordReports_[1][i][j] = 0;
					}
				}
			}
			if(old_year != apdat_.save_.ints[0]) {
				for(int i = 0; i < apdat_.recordReports_[2].Length; i++) {
					for(int j = 0; j < apdat_.recordReports_[2][i].Length; j++) {
						apdat_.recordReports_[2][i][j] = 0;
					}
				}
			}
			// Upkeep is charged once per call in which the month value differs, however many
			// months the loop crossed.
			if(old_month != apdat_.save_.ints[1]) {
				int upkeep = apdat_.GetTotalUpkeep();
				if(upkeep > 0) {
					apdat_.SubMoney(upkeep);
					apdat_.AddReport(1, 3, upkeep);
					string text = LT("維持費が <0> ひかれました");
					text = StringUtil.Replace(text, "<0>", YEN("万", upkeep));
					apdat_.AddPopupMessage(0, text);
				}
			}
			// Only the first element of dispatchTeam_ is processed. When the list is empty, team
			// stays null and every team step below is skipped.
			DispatchTeam team = null;
			if(apdat_.dispatchTeam_.Size() > 0) {
				team = (DispatchTeam)apdat_.dispatchTeam_.FirstElement();
			}
			int[] ints = apdat_.save_.ints;
			// A planet team in READY launches only when every member found by SearchHuman has
			// state_ 10. Ids that no longer resolve to a human do not block it.
			if(team != null && team.type_ == DispatchTeam.TYPE_PLANET && team.mode_ == DispatchTeam.MODE_READY) {
				bool all_safed = true;
				for(int i = 0; i < team.member_.Size(); i++) {
					int member_id = ((JInteger)team.member_.ElementAt(i)).IntValue();
					Human human = apdat_.SearchHuman(member_id);
					if(human != null && human.state_ != 10) {
						all_safed = false;
					}
				}
				if(all_safed) {
					apdat_.StartRocket();
					team.mode_ = DispatchTeam.MODE_GO;
				}
			}
			// ints[10] holds the rocket phase, tracked by position ints[6], velocity ints[7] and a
			// countdown ints[8]: 1 climbs, 2 is away, 3 descends, 4 lands, 0 idle.
			if(ints[10] == 1) {
				ints[6] += ints[7];
				// The velocity grows by a third plus 500 each call, for example 3000 becomes 4500.
				// Phase 2 begins once ints[6] exceeds ints[5] by more than 1200000, and ints[9]
				// counts the calls spent climbing.
				ints[7] += ints[7] / 3 + 500;
				if(ints[5] - ints[6] < -1200000) {
					ints[10] = 2;
					team.mode_ = DispatchTeam.MODE_GO;
					apdat_.AddPopupMessage(0, "探索隊が出発しました");
				}
				ints[9]++;
			} else if(ints[10] == 3) {
				ints[6] += ints[7];
				// Passing below zero snaps the position to 0, resets the frame of the first chip
				// in modelTable_[12] and moves on to phase 4.
				if(ints[6] < 0) {
					MapChip mapchip = (MapChip)apdat_.map_.modelTable_[12].FirstElement();
					mapchip.SetFrame(0);
					ints[6] = 0;
					ints[10] = 4;
				} else if(ints[6] < 300000) {
					// Lower bands brake harder, but the velocity is capped so it never rises above
					// -5000 here or -20000 in the higher band. Example: -22000 + 5000 = -17000,
					// which is capped back to -20000. At 1400000 or above the velocity is left
					// unchanged.
					ints[7] += 900;
					if(ints[7] > -5000) {
						ints[7] = -5000;
					}
				} else if(ints[6] < 1400000) {
					ints[7] += 5000;
					if(ints[7] > -20000) {
						ints[7] = -20000;
					}
				}
			} else if(ints[10] == 4) {
				// The landing countdown in ints[8] decreases once per call. At zero the results
				// are applied and the team is dismantled.
				ints[8]--;
				if(ints[8] <= 0) {
					ExploreResult();
					MapChip mapchip = (MapChip)apdat_.map_.modelTable_[12].FirstElement();
					int[][][] route_map = apdat_.map_.GetRouteMap(mapchip.xi_, mapchip.yi_);
					// Chips matching flag 32768 are filtered by AdjustLinkedMapChip against a
					// route map taken from the landing chip. They become candidate homes for new
					// settlers.
					MapChip[] senior_adjusts = apdat_.map_.GetMapChips(32768);
					senior_adjusts = apdat_.AdjustLinkedMapChip(senior_adjusts, route_map, false);
					int wait = 0;
					// Members appear at the landing cell with their waits staggered by 10 each.
					// Their stamina is lowered to at most 0 before they are sent home.
					for(int i = 0; i < team.member_.Size(); i++) {
						int member_id = ((JInteger)team.member_.ElementAt(i)).IntValue();
						Human human = apdat_.SearchHuman(member_id);
						if(human != null) {
							int[] p = apdat_.GetCellCenter(mapchip.xi_, mapchip.yi_);
							human.x_ = p[0];
							human.y_ = p[1];
							human.ClearScript();
							if(human.stamina_ > 0) {
								human.stamina_ = 0;
							}
							human.AddCommandWait(wait);
							human.AddCommandState(1);
							human.AddCommandCharaState(3);
							human.ReturnHome(false);
							wait += 10;
						}
					}
					if(team.type_ == DispatchTeam.TYPE_PLANET) {
						for(int i = 0; i < team.result_.Size(); i++) {
							int[] ex_data = (int[])team.result_.ElementAt(i);
							if(ex_data[0] == -1) {
								continue;
							}
							ExploreData ex = apdat_.exploreData_[ex_data[0]];
							// Only result entries whose second value is 1 and whose explore data
							// names a chara_ create a new Human. Entries with id -1 are skipped.
							if(ex.chara_ != -1 && ex_data[1] == 1) {
								int chara_id = ex.chara_;
								MapChip home = null;
								// The first candidate with no humans becomes the home. Adding the
								// settler to home.humans_ makes the next settler skip that chip.
								// When none is free the settler camps out.
								for(int j = 0; j < senior_adjusts.Length; j++) {
									if(senior_adjusts[j].humans_.Size() > 0) {
										continue;
									}
									home = senior_adjusts[j];
									break;
								}
								Human human = new Human(3, chara_id);
								int[] p = apdat_.GetCellCenter(mapchip.xi_, mapchip.yi_);
								human.x_ = p[0];
								human.y_ = p[1];
								human.home_ = home;
								if(home != null) {
									home.humans_.AddElement(human);
								}
								apdat_.humans_.AddElement(human);
								human.ChangeState(10);
								human.AddCommandWait(wait);
								human.AddCommandFukidashi(9, 20);
								human.AddCommandState(1);
								human.AddCommandMove((int)human.x_ - 8, (int)human.y_ + 4, human.GetMoveSpeed());
								human.AddCommandWait(20);
								human.AddCommandSettlerSpeech();
								human.AddCommandCharaState(3);
								if(home != null) {
									human.SetQueue(0, home.xi_, home.yi_, 0, -1);
								} else {
									human.Campout();
								}
							}
						}
					}
					// The team is removed and ints[10] returns to 0, which ends the landing
					// sequence.
					apdat_.dispatchTeam_.RemoveElement(team);
					ints[10] = 0;
				}
			}
			if(team != null) {
				// Block and mapchip teams switch from READY to EXEC once every resolvable member
				// has state_ 13.
				if(team.type_ == DispatchTeam.TYPE_BLOCK || team.type_ == DispatchTeam.TYPE_MAPCHIP) {
					if(team.mode_ == DispatchTeam.MODE_READY) {
						bool all_safed = true;
						for(int i = 0; i < team.member_.Size(); i++) {
							int member_id = ((JInteger)team.member_.ElementAt(i)).IntValue();
							Human human = apdat_.SearchHuman(member_id);
							if(human != null && human.state_ != 13) {
								all_safed = false;
							}
						}
						if(all_safed) {
							team.mode_ = DispatchTeam.MODE_EXEC;
						}
					}
				}
				// exploreState_ 0 means normal travel or exploration, and 2 means an event is
				// waiting to run.
				if(team.exploreState_ == 0) {
					if(team.mode_ == DispatchTeam.MODE_GO) {
						// Planet travel time only accumulates while the rocket is away (phase 2).
						// At 21600 the team begins EXEC and its timer restarts.
						if(team.type_ == DispatchTeam.TYPE_PLANET && ints[10] == 2) {
							team.time_ += add;
							if(21600 <= team.time_) {
								team.mode_ = DispatchTeam.MODE_EXEC;
								team.time_ = 0;
							}
						}
					} else if(team.mode_ == DispatchTeam.MODE_EXEC) {
						team.time_ += add;
						team.totalTime_ += add;
						ExploreData ex = team.GetExploreData();
						// The arithmetic is done in long. Example: power 50, ratio 120, add 10
						// gives 50*120/100 = 60, times 10 = 600 progress.
						long energy = (long)team.GetExplorePower() * team.exploreSpeedRatio_ / 100 * add;
						long progress_save = team.exploreProgress_;
						long progress_save_rate = team.exploreProgress_ * 100 / ex.GetExploreMax();
						// The progress is limited to GetExploreMax, so the equality test further
						// down can detect completion.
						long progress = AppData.ClampMax(team.exploreProgress_ + energy, ex.GetExploreMax());
						long rate = progress * 100 / ex.GetExploreMax();
						team.exploreProgress_ = progress;
						if(frameCount == 0) {
							Character chara = apdat_.characters_[team.leader_];
							ResourceManager rm = apdat_.resNBody_;
							if(chara.Check(4)) {
								rm = apdat_.resBBody_;
							}
							// The walk frame wraps modulo the frame count of the leader's default
							// motion. Leaders passing Check(4) use the resBBody_ resource set.
							team.exploreWalkFrame_ = (team.exploreWalkFrame_ + 1) % rm.seb[apdat_.characters_[team.leader_].GetDefaultMotionSeb(1)].GetMaxFrame();
						}
						apdat_.save_.ints[27] = team.leader_;
						bool occur = false;
						for(int i = 0; i < ex.children_.Size(); i++) {
							ExploreData child = (ExploreData)ex.children_.ElementAt(i);
							if(child.research_ == -1) {
								continue;
							}
							if(child.executeCount_ > 0) {
								continue;
							}
							// Fixed events compare percentages, and a threshold equal to the
							// starting percentage still fires. Example: 19% moving to 25% triggers
							// research_ 20. If the child passes Check(1), progress is rolled back
							// so the team stops short of it.
							if(progress_save_rate <= child.research_ && child.research_ < rate) {
								if(child.Check(1)) {
									team.exploreProgress_ = progress_save;
								}
								team.exploreState_ = 2;
								team.exploreArg_ = new int[]{child.id_};
								team.wait_ = 0;
								team.exploreWalkFrame_ = 0;
								occur = true;
								break;
							}
						}
						if(!occur) {
							int occur_idx = -1;
							// exploreRandomEvent_ holds progress positions. The first one crossed
							// in [progress_save, progress) triggers a draw.
							for(int i = 0; i < team.exploreRandomEvent_.Size(); i++) {
								long random_research = ((JLong)team.exploreRandomEvent_.ElementAt(i)).LongValue();
								if(progress_save <= random_research && random_research < progress) {
									occur_idx = i;
									break;
								}
							}
							if(occur_idx != -1) {
								Vector ok_childs = new Vector();
								for(int i = 0; i < ex.children_.Size(); i++) {
									ExploreData child = (ExploreData)ex.children_.ElementAt(i);
									if(child.research_ != -1) {
										continue;
									}
									if(child.limit_ != -1 && child.executeCount_ >= child.limit_) {
										continue;
									}
									if(!apdat_.CheckTermScript(child.occurTermScript_)) {
										continue;
									}
									if(child.timing_.Length > 0) {
										// Timing entries pick 30-point windows of team.time_ as a
										// percentage of 172800. For example, timing 1 accepts 30
										// to 59.
										int progress_percent = team.time_ * 100 / 172800;
										bool ok = false;
										for(int j = 0; j < child.timing_.Length; j++) {
											if(child.timing_[j] * 30 <= progress_percent && progress_percent < child.timing_[j] * 30 + 30) {
												ok = true;
												break;
											}
										}
										if(!ok) {
											continue;
										}
									}
									// While ints[26] is -2 or lower, children with negative worth_
									// are excluded.
									if(apdat_.save_.ints[26] <= -2 && child.worth_ < 0) {
										continue;
									}
									bool isNew = true;
									for(int j = 0; j < team.occurredRandomEvent_.Size(); j++) {
										int occurredId = ((JInteger)team.occurredRandomEvent_.ElementAt(j)).IntValue();
										if(occurredId == child.id_) {
											isNew = false;
										}
									}
									if(!isNew) {
										continue;
									}
									ok_childs.AddElement(child);
								}
								// The crossed position is removed only when a child is chosen. If
								// no candidate qualifies, the marker is left in the list.
								if(ok_childs.Size() > 0) {
									int idx = AppData.Random(ok_childs.Size());
									ExploreData child = (ExploreData)ok_childs.ElementAt(idx);
									team.occurredRandomEvent_.AddElement(new JInteger(child.id_));
									if(child.Check(1)) {
										team.exploreProgress_ = progress_save;
									}
									team.exploreState_ = 2;
									team.exploreArg_ = new int[]{child.id_};
									team.wait_ = 0;
									team.exploreWalkFrame_ = 0;
									team.exploreRandomEvent_.RemoveElementAt(occur_idx);
								}
							}
						}
						// ex.exploreProgress_ keeps the highest progress any team has reached on
						// this explore data.
						if(team.exploreProgress_ > ex.exploreProgress_) {
							ex.exploreProgress_ = team.exploreProgress_;
						}
						// Completion is handled only when no event is pending. An event that
						// rolled progress back delays it.
						if(team.exploreState_ == 0 && team.exploreProgress_ == ex.GetExploreMax()) {
							team.ReturnHome();
							if(team.type_ == DispatchTeam.TYPE_BLOCK) {
								ExploreData e = team.GetExploreData();
								apdat_.map_.OpenBlock(team.toX_, team.toY_);
								apdat_.map_.UpdateFindMapChips();
								apdat_.map_.UpdateFindBlock();
								// UpdateFindMapChips runs both before and after UpdateFindBlock so
								// chip discovery reflects the newly found blocks.
								apdat_.map_.UpdateFindMapChips();
								apdat_.map_.UpdateViewRange();
								apdat_.map_.MakeBBViewList();
								ResetOffscreen();
								apdat_.ExecEvent(125, apdat_.map_.blockName_[team.toY_][team.toX_]);
								if(team.toX_ == 0 && team.toY_ == 0) {
									apdat_.ExecEvent(124, null);
								}
								if(!apdat_.CheckAlreadyEvent(141) && apdat_.map_.modelTable_[12].Size() > 0) {
									apdat_.ExecEvent(141, null);
								}
								if(e.resource_ == 6 && !apdat_.CheckAlreadyEvent(150)) {
									apdat_.ExecEvent(150, null);
								}
								for(int i = 0; i < apdat_.planetData_.Length; i++) {
									if(apdat_.planetData_[i].state_ != 0) {
										continue;
									}
									// Rescue coordinates are divided by 3 to match block
									// coordinates, and only planets with state_ 0 are checked.
									int rescue_x = apdat_.planetData_[i].rescueX_ / 3;
									int rescue_y = apdat_.planetData_[i].rescueY_ / 3;
									if(team.toX_ == rescue_x && team.toY_ == rescue_y) {
										apdat_.ExecuteScript(apdat_.planetData_[i].rescueScript_, false, null, 0);
									}
								}
								RecalcSelectNodeMap();
							} else if(team.type_ == DispatchTeam.TYPE_MAPCHIP) {
								apdat_.map_.Destruct(apdat_.map_.mapchips_[team.toY_][team.toX_]);
								if(!apdat_.CheckAlreadyEvent(139)) {
									apdat_.ExecEvent(139, team.GetExploreData().GetPlaceName());
								}
							}
							if(team.type_ == DispatchTeam.TYPE_BLOCK || team.type_ == DispatchTeam.TYPE_MAPCHIP) {
								// Every battlefield with breed_ set receives breed count. The last
								// battlefield of this explore data gets 100 and has its timer
								// reset. The others get 33 only when giveTimeCount_ is 0;
								// otherwise that count drops by one. Example: breed_ 200 with
								// count 150 plus 100 gives 200.
								BattleFieldData bf = ex.GetLastBattleField();
								if(bf != null) {
									for(int j = 0; j < apdat_.battleFieldData_.Length; j++) {
										BattleFieldData battleField = apdat_.battleFieldData_[j];
										if(battleField.breed_ == 0) {
											continue;
										}
										int add_value = 33;
										if(battleField == bf) {
											add_value = 100;
											battleField.giveTimeCount_ = 0;
										}
										if(battleField.giveTimeCount_ == 0) {
											battleField.breedCount_ = AppData.ClampMax(battleField.breedCount_ + add_value, battleField.breed_);
										} else {
											battleField.giveTimeCount_ = AppData.ClampMin(battleField.giveTimeCount_ - 1, 0);
										}
									}
								}
							}
						} else if(172800 <= team.time_) {
							int cost = 0;
							for(int i = 0; i < team.member_.Size(); i++) {
								Character c = apdat_.characters_[((JInteger)team.member_.ElementAt(i)).IntValue()];
								cost += c.GetExploreCost();
							}
							apdat_.save_.ints[27] = team.leader_;
							apdat_.ExecEvent(112, team.GetExploreData().GetPlaceName() + "\t" + apdat_.characters_[team.leader_].name_);
							if(cost <= apdat_.save_.lngs[0]) {
								apdat_.ExecEvent(163, AppData.CommaSeparate(cost));
								string text = LT("<0>を支払い\n探索を続行します");
								text = StringUtil.Replace(text, "<0>", YEN("万円", cost));
								dialog_ = SubForm.MakeDialog(text, "はい\tいいえ");
								dialog_.dialogId_ = DLGID_EXPLORE_CONTINUE;
								Push(dialog_);
							} else {
								apdat_.ExecEvent(164, AppData.CommaSeparate(cost));
								team.ReturnHome();
							}
						}
					} else if(team.mode_ == DispatchTeam.MODE_RETURN) {
						bool rocket_return = false;
						// A planet team returns after another 21600 of phase-2 time. Other teams
						// finish at once and clear the whole dispatch list.
						if(team.type_ == DispatchTeam.TYPE_PLANET) {
							if(ints[10] == 2) {
								team.time_ += add;
								if(21600 <= team.time_) {
									team.time_ = 0;
									apdat_.ReturnRocket();
									rocket_return = true;
								}
							}
						} else {
							Push(SubForm.MakeWait(5));
							ExploreResult();
							rocket_return = true;
							apdat_.dispatchTeam_.RemoveAllElements();
						}
						if(rocket_return) {
							apdat_.AddPopupMessage(0, "探索隊が帰還しました");
						}
					}
				} else if(team.exploreState_ == 2) {
					team.wait_++;
					// Events wait 40 calls before running. A retained event moves ints[26] by the
					// sign of its worth_, and a declined event passing Check(1) sends the team
					// home.
					if(team.wait_ >= 40) {
						ExploreData ex = apdat_.exploreData_[team.exploreArg_[0]];
						bool retained = ExecuteExploreEvent(ex, team);
						if(retained) {
							if(ex.worth_ > 0) {
								apdat_.save_.ints[26]++;
							} else if(ex.worth_ < 0) {
								apdat_.save_.ints[26]--;
							}
						} else {
							if(ex.Check(1)) {
								team.ReturnHome();
							}
						}
						team.exploreState_ = 0;
					}
				}
			}
			// Prompts refresh on a week change, or when ints[3] crosses 43200 from below during
			// this call.
			if(old_week != apdat_.save_.ints[2] || (old_day < 43200 && 43200 <= apdat_.save_.ints[3])) {
				MapChip[] seed_mapchips = apdat_.map_.GetMapChips(0x3040080);
				for(int i = 0; i < seed_mapchips.Length; i++) {
					if(seed_mapchips[i].IsConstructing()) {
						continue;
					}
					if(seed_mapchips[i].GetPlantItem() == -1) {
						seed_mapchips[i].fukidashiNo_ = AppData.FUKIDASHI_MISETTEI;
						seed_mapchips[i].fukidashiTime_ = 80;
					}
				}
				// A chip gets the FUKIDASHI_MICHIGANAI balloon when no in-range DIRECT1 neighbour
				// has flag 0x4000.
				seed_mapchips = apdat_.map_.GetMapChips(0x3448880);
				for(int i = 0; i < seed_mapchips.Length; i++) {
					if(seed_mapchips[i].IsConstructing()) {
						continue;
					}
					bool find = false;
					for(int j = 0; j < AppData.DIRECT1.Length; j++) {
						int nx = seed_mapchips[i].xi_ + AppData.DIRECT1[j][0];
						int ny = seed_mapchips[i].yi_ + AppData.DIRECT1[j][1];
						if(!apdat_.map_.CheckRange(nx, ny)) {
							continue;
						}
						if(apdat_.map_.mapchips_[ny][nx].Check(0x4000)) {
							find = true;
							break;
						}
					}
					if(!find) {
						seed_mapchips[i].fukidashiNo_ = AppData.FUKIDASHI_MICHIGANAI;
						seed_mapchips[i].fukidashiTime_ = 40;
					}
				}
			}
			return;
		}
	}
}
