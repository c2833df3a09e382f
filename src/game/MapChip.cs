/*
 * Models one map tile: its chip model and animation frame, construction countdown, stored items,
 * chosen plant item, resident humans and a list of (model id, frame) entries that demolition steps
 * through. Update runs once per tick and advances the construction countdown, the speech-bubble
 * timer, the stock-level frame and, for models with flag 4096, a cycle that sells stock from
 * adjacent tiles. BuildEnd and DestructEnd finish construction and demolition: they switch models,
 * pick a plant item and re-merge the four neighbours through MergeAround. A 15×15 bitmask of
 * reachable tiles around this one is built lazily; BuildEnd clears it on every tile of the map.
 * Serialize and Deserialize must use the same field order.
 */
using System;
using kairo.unity.util;
using kairo.unity.ui;
using main;
using data;

namespace game {
	public class MapChip {
		/// <summary>
		/// Tick at which the sell cycle in Update pays out; the frame animation then runs for 12
		/// more ticks.
		/// </summary>
		public const int LIVING_WAIT = 40;
		
		/// <summary>
		/// Shared by all tiles and set on the first MapChip(int, int) construction; every other
		/// method dereferences it, so one such construction must come first.
		/// </summary>
		static AppData apdat_;
		/// <summary>
		/// Cached together with apdat_ on first construction.
		/// </summary>
		private static ChipModel[] chipModels_;
		ChipModel model_;
		int frame_;
		/// <summary>
		/// 0 means the sell cycle is idle; from 1 it counts ticks up to LIVING_WAIT and beyond for
		/// the animation.
		/// </summary>
		public int worktime_;

		#region キャッシュ
		/// <summary>
		/// Leaves apdat_, humans_ and underStack_ unset, so most methods need the two-argument
		/// constructor or Deserialize first.
		/// </summary>
		public MapChip() {
		}

		public MapChip(int xi, int yi) {
			if (apdat_ == null) {
				apdat_ = main.AppData.GetInstance();
				chipModels_ = apdat_.chipModels_;
			}

			xi_ = xi;
			yi_ = yi;
			// Screen position is fixed from the grid position once and reused for effects in
			// Update and DestructEnd.
			drawX_ = apdat_.GetIsometricX(xi, yi);
			drawY_ = apdat_.GetIsometricY(xi, yi);
			humans_ = new java.util.Vector();
			stock_ = null;
			underStack_ = new java.util.Vector();
			plantItem_ = -1;

			moveRangeCache_ = null;
		}
	
		public int cultureDecimal_;
		public int fukidashiTime_;
		public int fukidashiNo_;
		public int drawFukidashiTime_;
		public int drawFukidashiNo_;
		
		public int moveRangeCacheX_, moveRangeCacheY_, moveRangeCacheW_, moveRangeCacheH_;
		/// <summary>
		/// One int per window row; bit 0x8000 &gt;&gt; column is set when that tile was reachable.
		/// Null means the cache is stale and CheckPass rebuilds it.
		/// </summary>
		public int[] moveRangeCache_;

		public void ClearCache() {
			moveRangeCache_ = null;
		}
		
		public void SetCache(int[][][] nodeMap) {
			// The window starts up to 7 tiles left of and above this tile and spans at most 15
			// tiles, clipped to the map. For xi_ = 3 on a wide map, X = 0 and W = 15, so it covers
			// columns 0 to 14.
			moveRangeCacheX_ = AppData.ClampMin(xi_ - 7, 0);
			moveRangeCacheY_ = AppData.ClampMin(yi_ - 7, 0);
			moveRangeCacheW_ = AppData.ClampMax(moveRangeCacheX_ + 7 * 2 + 1, apdat_.map_.GetWidthNum()) - moveRangeCacheX_;
			moveRangeCacheH_ = AppData.ClampMax(moveRangeCacheY_ + 7 * 2 + 1, apdat_.map_.GetHeightNum()) - moveRangeCacheY_;
			// Each row's mask starts at zero; the 15-column width fits inside the 16 bits below
			// 0x8000.
			moveRangeCache_ = new int[moveRangeCacheH_];
			for (int yi = 0; yi < moveRangeCacheH_; ++yi) {
				for (int xi = 0; xi < moveRangeCacheW_; ++xi) {
					int xx = moveRangeCacheX_ + xi;
					int yy = moveRangeCacheY_ + yi;
					// A first entry below int.MaxValue is taken as reachable; unreached nodes hold
					// int.MaxValue.
					if (nodeMap[yy][xx][0] < int.MaxValue) {
						moveRangeCache_[yi] |= 0x8000 >> (xi & 0x1f);
					}
				}
			}
		}
		
		/// <summary>
		/// Builds the cache on first use from a depth-limited search of radius 7. Tiles outside the
		/// clipped window always return false, so targets more than 7 tiles away never pass.
		/// </summary>
		public bool CheckPass(int x, int y) {
			if (moveRangeCache_ == null) {
				int[][][] routeMap = apdat_.map_.GetRouteMapDFS(xi_, yi_, 7, null);
				SetCache(routeMap);
			}
			
			if (y < moveRangeCacheY_ || moveRangeCacheY_ + moveRangeCacheH_ <= y || x < moveRangeCacheX_ || moveRangeCacheX_ + moveRangeCacheW_ <= x) {
				return false;
			}
			return ((moveRangeCache_[y - moveRangeCacheY_] & (0x8000 >> (x - moveRangeCacheX_))) != 0);
		}

		/// <summary>
		/// True when any tile offset by an entry of AppData.DIRECT1 from (x, y) passes CheckPass;
		/// each call can trigger the lazy cache build.
		/// </summary>
		public bool CheckNeighborPass(int x, int y) {
			for (int di = 0; di < AppData.DIRECT1.Length; ++di) {
				bool b = CheckPass(x + AppData.DIRECT1[di][0], y + AppData.DIRECT1[di][1]);
				if (b) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Keeps, in input order, only the tiles that have a reachable neighbour; an empty input
		/// yields an empty array.
		/// </summary>
		public MapChip[] AdjustLinkedMapChip(MapChip[] mapchips) {
			java.util.Vector v = new java.util.Vector();
			for (int i = 0; i < mapchips.Length; ++i) {
				if (CheckNeighborPass(mapchips[i].xi_, mapchips[i].yi_)) {
					v.AddElement(mapchips[i]);
				}
			}
			
			MapChip[] list = new MapChip[v.Size()];
			for (int i = 0; i < list.Length; ++i) {
				list[i] = (MapChip)v.ElementAt(i);
			}
			
			return list;
		}
		#endregion

		public int buildWait_;
		public int buildMaxWait_;

		public int xi_, yi_;
		public int drawX_, drawY_;
		public java.util.Vector humans_;
		int[] stock_;
		public bool draw_;

		public java.util.Vector underStack_;

		int plantItem_;

		public int GetBuildFrame() {
			// Maps construction progress to frames 0 to 2. With buildMaxWait_ = 100 and buildWait_
			// = 50: 50 * 100 / 100 / 34 = 1. Full progress gives 100 / 34 = 2, and the cap holds
			// larger values at 2.
			int frame = (buildMaxWait_ - buildWait_) * 100 / buildMaxWait_ / 34;
			if (frame > 2) {
				frame = 2;
			}
			return frame;
		}
		
		public void Update() {
			// 建設後の処理.
			if (buildWait_ > 0) {
				// Frame is sampled before the decrement so the offscreen buffer is redrawn only
				// when the construction frame actually changes.
				int before = GetBuildFrame();
				buildWait_--;
				if (buildWait_ == 0) {
					BuildEnd();
					fukidashiNo_ = AppData.FUKIDASHI_KANRYOU;
					// Shows the completion bubble for 20 ticks; the block below clears it.
					fukidashiTime_ = 20;
				} else {
					if (before != GetBuildFrame()) {
						apdat_.frmGame_.ResetOffscreen();
					}
				}
			}
			
			if (fukidashiNo_ != -1) {
				// Counts down once per tick and hides the bubble (-1) when the timer reaches zero.
				if ((--fukidashiTime_) <= 0) {
					fukidashiNo_ = -1;
				}
			}
			
			// 備蓄状態をフレームで表現.
			if (!IsConstructing() && Check(128)) {
				int stock = GetStock(model_.data_[0]);
				int maxFrame = apdat_.resChip_.seb[model_.seb_].GetMaxFrame() - 1;
				// Frame 0 only when empty; otherwise 1 to maxFrame. With 5 frames (maxFrame = 4),
				// capacity 100 and stock 50: 50 * 4 / 100 = 2, +1 = 3. Full stock gives 4, clamped
				// to 3, +1 = 4.
				int frame = AppData.ClampMax((stock * maxFrame) / model_.capacity_, maxFrame - 1);
				if (stock > 0)
					frame += 1;
				
				if (GetFrame() != frame) {
					SetFrame(frame);
				}
			}

			if (!IsConstructing() && Check(4096)) {
				// This first scan only decides whether to start the cycle; it removes no stock. It
				// starts when an adjacent tile with flag 50593920 and a plant item holds at least
				// half its capacity.
				if (worktime_ == 0) {
					int gold = 0;
					for (int di = 0; di < AppData.DIRECT1.Length; ++di) {
						int xx = xi_ + AppData.DIRECT1[di][0];
						int yy = yi_ + AppData.DIRECT1[di][1];
						if (!apdat_.map_.CheckRange(xx, yy)) {
							continue;
						}
						MapChip chip = apdat_.map_.mapchips_[yy][xx];
						if (!chip.Check(50593920)) {
							continue;
						}
						int itemId = chip.GetPlantItem();
						if (itemId == -1) {
							continue;
						}
						int stock = chip.GetStock(itemId);
						if (stock < chip.GetModel().capacity_ / 2) {
							continue;
						}
						
						gold += apdat_.itemData_[itemId].price_ * stock;
					}
					if (gold > 0) {
						worktime_ = 1;
					}
				} else {
					worktime_++;
					// The payout scans again, so stock used up in the meantime pays nothing, yet
					// the animation below still plays.
					if (worktime_ == LIVING_WAIT) {
						int gold = 0;
						for (int di = 0; di < AppData.DIRECT1.Length; ++di) {
							int xx = xi_ + AppData.DIRECT1[di][0];
							int yy = yi_ + AppData.DIRECT1[di][1];
							if (!apdat_.map_.CheckRange(xx, yy)) {
								continue;
							}
							MapChip chip = apdat_.map_.mapchips_[yy][xx];
							if (!chip.Check(50593920)) {
								continue;
							}
							int itemId = chip.GetPlantItem();
							if (itemId == -1) {
								continue;
							}
							int stock = chip.GetStock(itemId);
							if (stock < chip.GetModel().capacity_ / 2) {
								continue;
							}

							// Empties the neighbour's stock of that item.
							chip.GetStocks()[itemId] -= stock;
							gold += apdat_.itemData_[itemId].price_ * stock;
						}
						if (gold > 0) {
							Log.Info("あ", null);
							// Pays half the stock value: price 10 and stock 30 give 300, and 150
							// is added.
							gold = gold * 50 / 100;
							apdat_.AddMoney(gold);
							apdat_.AddReport(AppData.REPORTTYPE_IN, AppData.REPORT_COMMODITY, gold);
							apdat_.AddEffectSurplus(drawX_ + 20, drawY_ - 20, gold);
							SetFrame(2);
							apdat_.containers_.AddElement(new int[]{ drawX_ * 10000, drawY_ * 10000 + 9999, 0, 60000 * 5 });
							if (!apdat_.CheckAlreadyEvent(AppData.EVENT_FIRST_EXPORT)) {
								apdat_.ExecEvent(AppData.EVENT_FIRST_EXPORT, AppData.CommaSeparate(gold));
							}
						}
					}
					if (worktime_ > LIVING_WAIT) {
						// Ticks 41, 42, … give frames 2, 3, …; at tick 52 fm reaches 8, so the
						// frame returns to 0 and the cycle goes idle.
						int fm = 2 + AppData.ClampMin(worktime_ - LIVING_WAIT, 0) / 2;
						if (fm > 7) {
							SetFrame(0);
							worktime_ = 0;
						} else {
							SetFrame(fm);
						}
					}
				}
			}
		}

		/// <summary>
		/// チップモデルを取得します.
		/// </summary>
		/// <returns></returns>
		public ChipModel GetModel() {
			return model_;
		}
		
		/// <summary>
		/// チップモデルのIDを取得します.
		/// </summary>
		/// <returns></returns>
		public int GetModelId() {
			if (model_ == null) {
				return -1;
			}
			return model_.id_;
		}
		
		/// <summary>
		/// チップモデルをIDで設定します.
		/// </summary>
		/// <param name="id"></param>
		public void SetModelId(int id) {
			// Keeps the current frame.
			SetModelId(id, frame_);
		}

		/// <summary>
		/// チップモデルとフレーム番号をIDで設定します.
		/// </summary>
		/// <param name="id"></param>
		/// <param name="frame"></param>
		public void SetModelId(int id, int frame) {
			ChipModel modelNext;
			if (id == -1) {
				modelNext = null;
			} else {
				modelNext = apdat_.chipModels_[id];
			}
			// Same model and frame is a no-op, so nothing is reset and no redraw happens.
			if (model_ == modelNext && frame == frame_) {
				return;
			}
			
			// model_ is assigned before the plant-item calls so their Check and GetPlantItem see
			// the new model.
			model_ = modelNext;
			frame_ = frame;
			
			fukidashiNo_ = -1;
			drawFukidashiNo_ = -1;

			// 生産リセット.
			worktime_ = 0;
			// Clears stock_ when the effective plant item changes, so stock never carries over to
			// a different model.
			SetPlantItem(-1);

			// 植える.
			if (Check(128)) {
				SetPlantItem(modelNext.data_[0]);
			}

			// 更新.
			apdat_.frmGame_.ResetOffscreen();
			
			// テーブルを更新.
			apdat_.map_.UpdateModelTable();
		}

		public int GetFrame() {
			return frame_;
		}

		public void SetFrame(int frame) {
			if (frame_ != frame) {
				apdat_.frmGame_.ResetOffscreen();
			}
			frame_ = frame;
		}

		public void BuildEnd() {
			BuildEnd(false);
		}

		public void BuildEnd(bool skip) {
			// Kept from before SetModelId below, so later model.Check calls test the model that
			// was built, while Check tests the current one.
			ChipModel model = GetModel();
			buildWait_ = 0;
			// Residents are dropped unless the model has flag 32768 and a nonzero data_[0].
			if (!Check(32768) || GetModel().data_[0] == 0) {
				humans_ = new java.util.Vector();
			}
			apdat_.map_.UpdateFindMapChips();

			apdat_.map_.UpdateFindBlock();
			
			if (Check(8192)) {
				int frame = apdat_.map_.GetMergeFrame(xi_, yi_);
				if (frame == -1) {
					if (model.destructAfter_ != -1) {
						// Without a merge frame the tile falls back to its destructAfter_ model
						// with a random frame; with no such model it stays unchanged.
						SetModelId(model.destructAfter_, AppData.Random(apdat_.resChip_.seb[apdat_.chipModels_[model.destructAfter_].seb_].GetMaxFrame()));
					}
				} else {
					SetModelId(model.jointMapChip_, frame);
				}
			}
			MergeAround();

			if (model.Check(262144) && !apdat_.CheckAlreadyEvent(AppData.EVENT_FIRST_PLANT_BUILD)) {
				apdat_.ExecEvent(AppData.EVENT_FIRST_PLANT_BUILD, null);
				// Assigns plantItem_ directly, bypassing SetPlantItem, so stock is kept and no
				// bubble is set; the first item whose category has flag 1 wins.
				for (int i = 0; i < apdat_.itemData_.Length; ++i) {
					if (apdat_.itemData_[i].GetCategoryData().Check(1)) {
						plantItem_ = i;
						break;
					}
				}
			}

			if (Check(50593792) && GetPlantItem() == -1) {
				if (Check(16777216)) {
					int lastChip = 0;
					// The base model is the last stacked entry, otherwise destructAfter_,
					// otherwise model 0. Among that model's mining items already found, the
					// highest price wins; ties keep the earlier one.
					if (underStack_.Size() > 0) {
						lastChip = ((short[])underStack_.LastElement())[0];
					} else if (GetModel().destructAfter_ != -1) {
						lastChip = GetModel().destructAfter_;
					}
					int itemId = -1;
					ChipModel lastModel = apdat_.chipModels_[lastChip];
					for (int i = 0; i < lastModel.mining_.Length; ++i) {
						int mining = lastModel.mining_[i];
						if (!apdat_.findItems_[mining]) {
							continue;
						}
						if (itemId == -1 || apdat_.itemData_[mining].price_ > apdat_.itemData_[itemId].price_) {
							itemId = mining;
						}
					}
					SetPlantItem(itemId);
				} else {
					// その他.
					int[][][] routeMap = apdat_.map_.GetRouteMap(xi_, yi_);
					MapChip[] chips = apdat_.map_.GetMapChips(50331776);
					// Keeps only tiles with flag 50331776 that the route map from this tile
					// reaches.
					chips = apdat_.AdjustLinkedMapChip(chips, routeMap, false);

					// 根本のアイテム.
					int plant = -1;
					for (int i = 0; i < chips.Length; ++i) {
						if (chips[i].GetPlantItem() != -1) {
							plant = chips[i].GetPlantItem();
							break;
						}
					}

					// 最後可能なアイテム,根本から直接加工できるアイテム優先.
					int plantItem = -1;
					int plantSimple = -1;
					if (Check(262144)) {
						for (int i = 0; i < apdat_.itemData_.Length; ++i) {
							if (!apdat_.findItems_[i] || !apdat_.itemData_[i].GetCategoryData().Check(1)) {
								continue;
							}
							if (plantItem == -1) {
								plantItem = i;
							}
							ItemData data = apdat_.itemData_[i];
							if (data.materials_.Length == 1 && data.materials_[0][0] == plant) {
								plantSimple = i;
								break;
							}
						}
					} else if (Check(33554432)) {
						for (int i = 0; i < apdat_.itemData_.Length; ++i) {
							if (!apdat_.findItems_[i] || apdat_.itemData_[i].category_ != 1 || apdat_.itemData_[i].materials_.Length == 0) {
								continue;
							}
							if (plantItem == -1) {
								plantItem = i;
							}
							ItemData data = apdat_.itemData_[i];
							if (data.materials_.Length == 1 && data.materials_[0][0] == plant) {
								plantSimple = i;
								break;
							}
						}
					}
					if (plantSimple == -1) {
						plantSimple = plantItem;
					}

					SetPlantItem(plantSimple);
				}
			}
			
			if (Check(32768) && model.data_[0] > 0 && !apdat_.CheckAlreadyEvent(AppData.EVENT_FIRST_REBUILDING) && humans_.Size() > 0) {
				apdat_.ExecEvent(AppData.EVENT_FIRST_REBUILDING, ((Human)humans_.FirstElement()).GetCharacter().name_);
			}

			// 更新.
			apdat_.frmGame_.ResetOffscreen();
			
			// マウス位置も更新.
			apdat_.frmGame_.RecalcSelectNodeMap();

			// Construction changes passability, so every tile's reachability cache is dropped and
			// rebuilt on its next CheckPass.
			for (int yi = 0; yi < apdat_.map_.mapchips_.Length; ++yi) {
				for (int xi = 0; xi < apdat_.map_.mapchips_[yi].Length; ++xi) {
					apdat_.map_.mapchips_[yi][xi].ClearCache();
				}
			}
		}
		
		public void DestructEnd() {
			ChipModel model = GetModel();

			// 破壊終了.
			Human human = apdat_.GetWorkshopHuman(this);
			if (human != null) {
				human.workshop_ = null;
				human.ReturnHome(true);
			}
			if (Check(32768)) {
				// Residents in state 8 camp out first; every resident loses this home.
				for (int i = 0; i < humans_.Size(); ++i) {
					human = (Human)humans_.ElementAt(i);
					if (human.state_ == 8) {
						human.Campout();
					}
					human.home_ = null;
				}
			}

			stock_ = null;

			// 崩壊エフェクト.
			apdat_.destructSmokes_.AddElement(new int[]{ apdat_.GetIsometricX(xi_, yi_), apdat_.GetIsometricY(xi_, yi_), 0 });

			if (underStack_.Size() > 0) {
				// 次の残骸へ.
				short[] info = (short[])underStack_.FirstElement();
				SetModelId(info[0], info[1]);
				underStack_.RemoveElementAt(0);
			} else if (model.destructAfter_ == -1) {
				SetModelId(0, 0);
			} else {
				// The next model's own frame is used unless it is -1, in which case a random one
				// is picked from its sprite frames.
				int frame = apdat_.chipModels_[model.destructAfter_].frame_;
				if (frame == -1) {
					frame = AppData.Random(apdat_.resChip_.seb[apdat_.chipModels_[model.destructAfter_].seb_].GetMaxFrame());
				}
				SetModelId(model.destructAfter_, frame);
			}
			
			// 発見スクリプト.
			apdat_.ExecuteScript(GetModel().findScript_, false, null, 0);
			
			BuildEnd();
			
			// 周囲の街路を調べる.
			MergeAround();
		}

		public void MergeAround() {
			Map map = apdat_.map_;
			// Only the four orthogonal neighbours are re-merged: up, right, down, left.
			int[][] DIRECT = { new int[]{ 0, -1 }, new int[]{ 1, 0 }, new int[]{ 0, 1 }, new int[]{ -1, 0 } };
			for (int di = 0; di < DIRECT.Length; ++di) {
				int xx = xi_ + DIRECT[di][0];
				int yy = yi_ + DIRECT[di][1];
				if (!map.CheckRange(xx, yy)) {
					continue;
				}
				MapChip chip = map.mapchips_[yy][xx];
				ChipModel model = chip.GetModel();
				if (chip.Check(8192)) {
					int frame = map.GetMergeFrame(xx, yy);
					// A neighbour that no longer merges becomes its destructAfter_ model with a
					// random frame, else its parentMapChip_ at frame 0, else stays as it is.
					if (frame == -1) {
						if (model.destructAfter_ != -1) {
							chip.SetModelId(model.destructAfter_, AppData.Random(apdat_.resChip_.seb[apdat_.chipModels_[model.destructAfter_].seb_].GetMaxFrame()));
						} else if (model.parentMapChip_ != -1) {
							chip.SetModelId(model.parentMapChip_, 0);
						}
					} else {
						chip.SetModelId(model.jointMapChip_, frame);
					}
				}
			}
		}

		/// <summary>
		/// 永久ダメージを算出します.
		/// </summary>
		/// <returns></returns>
		public int GetUpkeep() {
			return GetModel().upkeep_;
		}

		/// <summary>
		/// 破壊コストを算出します.
		/// </summary>
		/// <returns></returns>
		public int GetDestructCost() {
			return GetModel().removal_;
		}

		/// <summary>
		/// フラグをチェックします.
		/// </summary>
		/// <param name="flag"></param>
		/// <returns></returns>
		public bool Check(int flag) {
			ChipModel model = GetModel();
			// An empty tile has no flags.
			if (model == null) {
				return false;
			}
			return model.Check(flag);
		}

		/// <summary>
		/// 建設中であるかどうか.
		/// </summary>
		/// <returns></returns>
		public bool IsConstructing() {
			return buildWait_ > 0;
		}

		/// <summary>
		/// Layout: short model id (-1 for none), byte frame, two ints of build wait, byte resident
		/// count with a short index per resident, ints worktime_, plantItem_ and cultureDecimal_,
		/// the stock block, then a byte count of stacked entries, each a short id and a byte frame.
		/// </summary>
		public void Serialize(java.io.OutputStream os) {
			ChipModel model = model_;
			short modelId = -1;
			if (model != null) {
				modelId = (short)model.id_;
			}
			StreamUtil.WriteShort(os, modelId);

			StreamUtil.WriteByte(os, (sbyte)frame_);
			StreamUtil.WriteInt(os, buildWait_);
			StreamUtil.WriteInt(os, buildMaxWait_);
			StreamUtil.WriteByte(os, (sbyte)humans_.Size());
			for (int j = 0; j < humans_.Size(); ++j) {
				// Residents are saved as indices into apdat_.humans_, so that list must be loaded
				// first when reading.
				StreamUtil.WriteShort(os, (short)apdat_.humans_.IndexOf(humans_.ElementAt(j)));
			}
			StreamUtil.WriteInt(os, worktime_);

			StreamUtil.WriteInt(os, plantItem_);
			StreamUtil.WriteInt(os, cultureDecimal_);

			// 保管物資の不要かチェック.
			OptimizeStock();

			apdat_.SerializeStock(os, stock_);

			StreamUtil.WriteByte(os, (sbyte)underStack_.Size());
			for (int i = 0; i < underStack_.Size(); ++i) {
				short[] info = (short[])underStack_.ElementAt(i);
				StreamUtil.WriteShort(os, info[0]);
				StreamUtil.WriteByte(os, (sbyte)info[1]);
			}
		}

		public void Deserialize(java.io.InputStream stream) {
			int modelId = StreamUtil.ReadShort(stream);
			frame_ = StreamUtil.ReadByte(stream);
			// SetModelId resets worktime_, plantItem_, stock_ and bubbles, so it must come before
			// the reads that restore them.
			SetModelId(modelId, frame_);
			buildWait_ = StreamUtil.ReadInt(stream);
			buildMaxWait_ = StreamUtil.ReadInt(stream);
			humans_ = new java.util.Vector();
			int size = StreamUtil.ReadByte(stream);
			for (int j = 0; j < size; ++j) {
				int idx = StreamUtil.ReadShort(stream);
				// An index of -1 is skipped rather than looked up.
				if (idx != -1) {
					Human human = (Human)apdat_.humans_.ElementAt(idx);
					humans_.AddElement(human);
				}
			}
			worktime_ = StreamUtil.ReadInt(stream);

			plantItem_ = StreamUtil.ReadInt(stream);
			cultureDecimal_ = StreamUtil.ReadInt(stream);
			
			stock_ = apdat_.DeserializeStock(stream);

			underStack_ = new java.util.Vector();
			size = StreamUtil.ReadByte(stream);
			for (int i = 0; i < size; ++i) {
				short chipId = StreamUtil.ReadShort(stream);
				short frame = StreamUtil.ReadByte(stream);
				underStack_.AddElement(new short[]{ chipId, frame });
			}
		}
		
		public ResourceManager GetResource() {
			ChipModel model = GetModel();
			ResourceManager resMgr = apdat_.resChip_;
			// Models with seb_ of 100 or more draw from the seasonal resource set.
			if (model.seb_ >= 100) {
				resMgr = apdat_.resChipSeason_;
			}
			return resMgr;
		}
		
		public int[] GetStocks() {
			// Allocates one slot per item on demand; GetStock reads without allocating and reports
			// 0 when no array exists.
			if (stock_ == null) {
				stock_ = new int[apdat_.itemData_.Length];
			}
			return stock_;
		}
		
		public int GetStock(int itemId) {
			if (stock_ != null) {
				return stock_[itemId];
			}
			return 0;
		}
		
		public int GetStockTotalNum() {
			int num = 0;
			if (stock_ == null) {
				return num;
			}
			for (int i = 0; i < stock_.Length; ++i) {
				num += stock_[i];
			}
			return num;
		}
		
		/// <summary>
		/// 保管アイテムの消去により,
		/// 配列を解放できる場合.
		/// </summary>
		/// <returns></returns>
		public bool OptimizeStock() {
			if (stock_ == null) {
				return false;
			}
			// Models with flag 524288 keep their array even when it is empty.
			if (Check(524288)) {
				return false;
			}
			if (GetStockTotalNum() != 0) {
				return false;
			}
			stock_ = null;
			return true;
		}

		/// <summary>
		/// 中心座標を取得します.
		/// </summary>
		/// <returns></returns>
		public int[] GetCenter() {
			int[] cellCenter = apdat_.GetCellCenter(xi_, yi_);
			if (model_ != null) {
				// The model's offset shifts the cell centre; an empty tile uses the plain cell
				// centre.
				cellCenter[0] += model_.centerOffsetX_;
				cellCenter[1] += model_.centerOffsetY_;
			}
			return cellCenter;
		}
		
		/// <summary>
		/// 中心座標をオフセットを含めて取得します.
		/// </summary>
		/// <param name="ofsX"></param>
		/// <param name="ofsY"></param>
		/// <returns></returns>
		public int[] GetCenter(int ofsX, int ofsY) {
			int[] cellCenter = apdat_.GetCellCenter(xi_, yi_, ofsX, ofsY);
			if (model_ != null) {
				cellCenter[0] += model_.centerOffsetX_;
				cellCenter[1] += model_.centerOffsetY_;
			}
			return cellCenter;
		}

		/// <summary>
		/// 周囲の観光価値を取得します.
		/// </summary>
		/// <returns></returns>
		public int GetSightseeing() {
			// Sums values scaled by 100 to keep precision. With r = 3 the weight is (3 - d) * 50
			// for Manhattan distance d: 100% at d = 1, 50% at d = 2, none beyond. Own value 10,
			// four adjacent tiles of 4 and eight at d = 2 of 2 give (1000 + 1600 + 800) / 100 =
			// 34.
			int sightseeing = GetModel().sightseeing_ * 100;
			int r = 3;
			for (int y = -r; y <= r; ++y) {
				for (int x = -r; x <= r; ++x) {
					if (x == 0 && y == 0) {
						continue;
					}
					int xx = xi_ + x;
					int yy = yi_ + y;
					if (!apdat_.map_.CheckRange(xx, yy)) {
						continue;
					}
					int per = (r - 1 - (java.lang.JMath.Abs(x) + java.lang.JMath.Abs(y) - 1)) * 100 / (r - 1);
					if (per <= 0) {
						continue;
					}
					
					MapChip mapchip = apdat_.map_.mapchips_[yy][xx];
					sightseeing += mapchip.GetModel().sightseeing_ * per;
				}
			}
			return sightseeing / 100;
		}

		/// <summary>
		/// 植えているアイテムのIDを取得します.
		/// </summary>
		/// <returns></returns>
		public int GetPlantItem() {
			// For flag-128 models the model's data_[0] decides, and plantItem_ is ignored.
			if (Check(128)) {
				return model_.data_[0];
			}
			return plantItem_;
		}

		/// <summary>
		/// 植えているアイテムを変更します.
		/// </summary>
		/// <returns></returns>
		public void SetPlantItem(int item) {
			if (GetPlantItem() == item) {
				return;
			}

			plantItem_ = item;
			// Stock is kept per item, so changing the item discards it.
			stock_ = null;

			if (Check(16777216) && item != -1) {
				SetFrame(apdat_.itemData_[item].mapchipFrame_);
			}

			// 生産停止吹き出し.
			if (Check(50593792)) {
				if (fukidashiNo_ == AppData.FUKIDASHI_MISETTEI && item != -1) {
					// アイテム選択で表示リセット.
					fukidashiTime_ = 0;
				}
				if (item == -1) {
					// 生産停止.
					fukidashiNo_ = AppData.FUKIDASHI_MISETTEI;
					// With no item set, the bubble is shown for 80 ticks.
					fukidashiTime_ = 80;
				}
			}
		}
	}
}
