using java.lang;
using java.util;
using kairo.unity.io;
using kairo.unity.ui;
using kairo.unity.util;
using data;
using game;
using main;

namespace form
{
	public partial class GameForm : MyFormBase
	{
		/************************************/
		/*  Zソート描画リスト                */
		/************************************/
		public void InsertGameObject(int type, int id, int depth, int seb, int frame, int x, int y) {
			int[][] list = gameObjects_[ZLIST_NORMAL];
			int n = gameObjectSize_[ZLIST_NORMAL];
			// The list doubles when full, since up to 512 chips plus humans may be visible.
			if (n == list.Length) {
				int[][] grown = new int[n * 2][];
				JSystem.Arraycopy(list, 0, grown, 0, n);
				for (int i = n; i < grown.Length; i++) {
					grown[i] = new int[GOBJP_END];
				}
				gameObjects_[ZLIST_NORMAL] = list = grown;
			}
			int[] o = list[n];
			o[GOBJP_TYPE] = type;
			o[GOBJP_ID] = id;
			o[GOBJP_DEPTH] = depth;
			o[GOBJP_SEB] = seb;
			o[GOBJP_FRAME] = frame;
			o[GOBJP_X] = x;
			o[GOBJP_Y] = y;
			// The insertion order breaks depth ties, so equal depths keep their queueing order.
			o[GOBJP_LAYER] = n;
			gameObjectSize_[ZLIST_NORMAL] = n + 1;
		}

		public void Zsort(int list) {
			System.Array.Sort(gameObjects_[list], 0, gameObjectSize_[list], System.Collections.Generic.Comparer<int[]>.Create((a, b) =>
				a[GOBJP_DEPTH] != b[GOBJP_DEPTH] ? a[GOBJP_DEPTH].CompareTo(b[GOBJP_DEPTH]) : a[GOBJP_LAYER].CompareTo(b[GOBJP_LAYER])));
		}

		public void ClearZSortObjects() {
			for (int i = 0; i < ZLIST_END; i++) {
				gameObjectSize_[i] = 0;
			}
		}

		/// <summary>
		/// Draws the sorted records far to near. Human-based records index apdat_.humans_;
		/// GOBJTYPE_HUMAN_LAYER packs the sprite as seb | count &lt;&lt; 16 | start layer &lt;&lt; 24.
		/// </summary>
		public void DrawZSortObjects(Graphics g) {
			int[][] list = gameObjects_[ZLIST_NORMAL];
			for (int i = 0; i < gameObjectSize_[ZLIST_NORMAL]; i++) {
				int[] o = list[i];
				int seb = o[GOBJP_SEB], frame = o[GOBJP_FRAME], x = o[GOBJP_X], y = o[GOBJP_Y];
				switch (o[GOBJP_TYPE]) {
				case GOBJTYPE_FUKIDASHI:
				case GOBJTYPE_GAME:
					apdat_.resGame_.DrawSeb(g, x, y, seb, frame);
					break;
				case GOBJTYPE_COM:
					apdat_.resCom_.DrawSeb(g, x, y, seb, frame);
					break;
				case GOBJTYPE_BATTLE:
					apdat_.resBattle_.DrawSeb(g, x, y, seb, frame);
					break;
				case GOBJTYPE_BULLET:
					apdat_.resBullet_.DrawSeb(g, x, y, seb, frame);
					break;
				case GOBJTYPE_MAPCHIP:
				case GOBJTYPE_RAIL:
					(seb >= 100 ? apdat_.resChipSeason_ : apdat_.resChip_).DrawSeb(g, x, y, seb % 100, frame);
					break;
				case GOBJTYPE_CHARA:
					apdat_.DrawHuman(g, x, y, seb, frame, 0, apdat_.characters_[o[GOBJP_ID]]);
					break;
				case GOBJTYPE_HUMAN:
				case GOBJTYPE_HUMAN_LAYER:
				case GOBJTYPE_HEAD:
				case GOBJTYPE_SHADOW:
				case GOBJTYPE_HP: {
					Human h = (Human)apdat_.humans_.ElementAt(o[GOBJP_ID]);
					bool reverse = h.type_ == 1 != h.escape_;
					if (o[GOBJP_TYPE] == GOBJTYPE_HUMAN) {
						apdat_.DrawHuman(g, x, y, seb, frame, h.type_, h.GetCharacter(), 0, -1, false, 0, reverse);
					} else if (o[GOBJP_TYPE] == GOBJTYPE_HUMAN_LAYER) {
						apdat_.DrawHuman(g, x, y, seb & 0xffff, frame, h.type_, h.GetCharacter(), (seb >> 24) & 0xff, (seb >> 16) & 0xff, false, 0, reverse);
					} else if (o[GOBJP_TYPE] == GOBJTYPE_HEAD) {
						apdat_.DrawHuman(g, x, y, seb, frame, h);
					} else if (o[GOBJP_TYPE] == GOBJTYPE_SHADOW) {
						int w = h.GetResource().seb[seb].GetBoundingRect()[2];
						g.SetColor(0);
						g.SetRenderMode(1, 96, 159);
						g.FillArc(x - w / 2, y - 2, w, 5, 0, 360);
						g.SetRenderMode(0, 255, 0);
					} else if (o[GOBJP_TYPE] == GOBJTYPE_HP) {
						int max = AppData.ClampMin(h.GetCharacter().GetHP(), 1);
						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						g.FillRect(x - 8, y + 2, 16, 3);
						g.SetColor(Graphics.GetColorOfRGB(27, 255, 115));
						g.FillRect(x - 7, y + 3, 14 * AppData.Clamp(h.hp_, 0, max) / max, 1);
					}
					break;
				}
				}
			}
		}

		/************************************/
		/*  画面・カーソル・カメラ            */
		/************************************/
		public void ResetOffscreen() {
			resetOffscreen_ = true;
		}

		public void RecalcSelectNodeMap() {
			nodeCalcX_ = -1;
			nodeCalcY_ = -1;
		}

		/// <summary>
		/// The cell under the cursor, as a new array: GetCellLocation's buffer is shared.
		/// </summary>
		public int[] GetCurCellLocation() {
			int[] c = apdat_.GetCellLocation(apdat_.save_.ints[AppData.SAVEI_CURSOR_X], apdat_.save_.ints[AppData.SAVEI_CURSOR_Y]);
			return new int[] { c[0], c[1] };
		}

		/// <summary>
		/// The offscreen holds view * 100 / 60 (GameScreenLayout), so 60 % is the widest zoom.
		/// </summary>
		public int GetScaleMin() {
			return 60;
		}

		public int GetScaleMax() {
			return 200;
		}

		public void SetScale(int scale) {
			scale_ = scale;
			// The visible size changed, so the camera is centred on the cursor again.
			SetCursor(apdat_.save_.ints[AppData.SAVEI_CURSOR_X], apdat_.save_.ints[AppData.SAVEI_CURSOR_Y]);
		}

		public void SetCameraPosition(int x, int y) {
			Map map = apdat_.map_;
			camX_ = AppData.Clamp(x, map.viewX_, map.viewX_ + map.viewW_ - GetGameWidth());
			camY_ = AppData.Clamp(y, map.viewY_, map.viewY_ + map.viewH_ - GetGameHeight());
		}

		/// <summary>
		/// Visible map size in map pixels: the view below the top bar, divided by the zoom.
		/// </summary>
		public int GetGameWidth() {
			return view_.GetGameWidth() * 100 / scale_;
		}

		public int GetGameHeight() {
			return (view_.GetGameHeight() - VIEW_Y) * 100 / scale_;
		}

		/************************************/
		/*  建築・撤去                        */
		/************************************/
		/// <summary>
		/// Enters build mode for model modelNo (road mode for flag 16384) when some cell can take
		/// it or a build mode is already on; buildPermissions_[y][x] is IsBuildPossible. Returns
		/// whether build mode is on.
		/// </summary>
		public bool BuildMode(int modelNo) {
			buildNo_ = modelNo;
			buildRoadStartX_ = -1;
			buildRoadStartY_ = -1;
			Map map = apdat_.map_;
			buildPermissions_ = JTool.MakeArray<bool[][]>(new int[] { map.GetHeightNum(), map.GetWidthNum() });
			bool any = false;
			for (int y = 0; y < map.GetHeightNum(); y++) {
				for (int x = 0; x < map.GetWidthNum(); x++) {
					buildPermissions_[y][x] = IsBuildPossible(modelNo, x, y);
					any |= buildPermissions_[y][x];
				}
			}
			if (!any && state_ != STATE_BUILD && state_ != STATE_BUILD_ROAD) {
				return false;
			}
			ChangeState(apdat_.chipModels_[modelNo].Check(16384) ? STATE_BUILD_ROAD : STATE_BUILD);
			return true;
		}

		/// <summary>
		/// Enters demolish mode when some cell can be removed (or it is already on): a secured,
		/// land-connected chip with flag 32 whose removal term holds, not being built, not
		/// explorable, and not a forest before item 92 (tree felling) is known.
		/// </summary>
		public bool DestructMode() {
			buildRoadStartX_ = -1;
			buildRoadStartY_ = -1;
			Map map = apdat_.map_;
			buildPermissions_ = JTool.MakeArray<bool[][]>(new int[] { map.GetHeightNum(), map.GetWidthNum() });
			bool any = false;
			for (int y = 0; y < map.GetHeightNum(); y++) {
				for (int x = 0; x < map.GetWidthNum(); x++) {
					MapChip c = map.mapchips_[y][x];
					ChipModel m = c.GetModel();
					buildPermissions_[y][x] = m != null && map.GetBlockInfo(x, y) == 2 && map.findMapChips_[y][x]
						&& !c.IsConstructing() && m.Check(32) && !m.Check(1048576)
						&& (!m.Check(8388608) || apdat_.findItems_[92])
						&& (m.removalTermScript_.Length == 0 || apdat_.CheckTermScript(m.removalTermScript_));
					any |= buildPermissions_[y][x];
				}
			}
			if (!any && state_ != STATE_DESTRUCT) {
				return false;
			}
			ChangeState(STATE_DESTRUCT);
			return true;
		}

		public void BuildBefore() {
			beforeHotels_ = apdat_.GetHotels();
			beforeSight_ = new int[beforeHotels_.Length];
			for (int i = 0; i < beforeHotels_.Length; i++) {
				beforeSight_[i] = beforeHotels_[i].GetSightseeing();
			}
		}

		/// <summary>
		/// Hotels that are still hotels and whose sightseeing value changed show the 観光 up (13)
		/// or down (14) balloon.
		/// </summary>
		public void BuildAfter() {
			for (int i = 0; i < beforeHotels_.Length; i++) {
				MapChip hotel = beforeHotels_[i];
				if (!hotel.Check(4194304)) {
					continue;
				}
				int sight = hotel.GetSightseeing();
				if (sight != beforeSight_[i]) {
					hotel.drawFukidashiNo_ = sight > beforeSight_[i] ? AppData.FUKIDASHI_KANKOU_UP : AppData.FUKIDASHI_KANKOU_DOWN;
					hotel.drawFukidashiTime_ = 40;
				}
			}
		}

		/// <summary>
		/// Whether model modelNo could stand on cell (x, y), land connection aside: a secured,
		/// flat (flag 2) chip that is not being built, not explorable and not already that model.
		/// </summary>
		public bool IsBuildPossible2(int modelNo, int x, int y) {
			Map map = apdat_.map_;
			if (!map.CheckRange(x, y) || map.GetBlockInfo(x, y) != 2) {
				return false;
			}
			MapChip c = map.mapchips_[y][x];
			return !c.IsConstructing() && c.GetModelId() != modelNo && c.Check(2) && !c.Check(1048576);
		}

		public bool IsBuildPossible(int modelNo, int x, int y) {
			return IsBuildPossible2(modelNo, x, y) && apdat_.map_.findMapChips_[y][x];
		}

		/// <summary>
		/// Cells {x, y, frame} on the straight line (along the longer axis) from the line start to
		/// the cursor cell, or the cursor cell alone before a start is set. Frame 0 marks a cell
		/// that will be built (state 4) or removed (state 2), frame 1 one that is skipped.
		/// </summary>
		public Vector GetBuildRoadList() {
			int[] cur = GetCurCellLocation();
			int sx = buildRoadStartX_ == -1 ? cur[0] : buildRoadStartX_;
			int sy = buildRoadStartX_ == -1 ? cur[1] : buildRoadStartY_;
			int dx = cur[0] - sx, dy = cur[1] - sy;
			bool alongX = JMath.Abs(dx) >= JMath.Abs(dy);
			int len = alongX ? JMath.Abs(dx) : JMath.Abs(dy);
			int step = (alongX ? dx : dy) < 0 ? -1 : 1;
			Vector list = new Vector();
			for (int i = 0; i <= len; i++) {
				int x = alongX ? sx + i * step : sx;
				int y = alongX ? sy : sy + i * step;
				if (!apdat_.map_.CheckRange(x, y)) {
					continue;
				}
				bool ok = state_ == STATE_DESTRUCT ? apdat_.map_.mapchips_[y][x].GetModelId() == destructRoadModel_ : IsBuildPossible(buildNo_, x, y);
				list.AddElement(new int[] { x, y, ok ? 0 : 1 });
			}
			return list;
		}

		public int GetBuildRoadPrice(int modelNo) {
			Vector list = GetBuildRoadList();
			int n = 0;
			for (int i = 0; i < list.Size(); i++) {
				int[] c = (int[])list.ElementAt(i);
				if (IsBuildPossible(modelNo, c[0], c[1])) {
					n++;
				}
			}
			return apdat_.chipModels_[modelNo].price_ * n;
		}

		public int GetDestructRoadPrice(int model) {
			Vector list = GetBuildRoadList();
			int n = 0;
			for (int i = 0; i < list.Size(); i++) {
				int[] c = (int[])list.ElementAt(i);
				if (apdat_.map_.mapchips_[c[1]][c[0]].GetModelId() == model) {
					n++;
				}
			}
			return apdat_.chipModels_[model].removal_ * n;
		}

		public Seb GetChipSeb(ChipModel model) {
			return GetChipResource(model).seb[model.seb_ % 100];
		}

		public ResourceManager GetChipResource(ChipModel model) {
			return model.seb_ >= 100 ? apdat_.resChipSeason_ : apdat_.resChip_;
		}

		/************************************/
		/*  戦闘・探索                        */
		/************************************/
		public void BattleMode(int field, int exploreEvent) {
			BattleMode(field, exploreEvent, false);
		}

		/// <summary>
		/// Swaps the map population out (backup_) for the battle: the exploring team's members with
		/// HP left (all of them, healed, on a retry) against the field's enemies plus one per 100
		/// breedCount_, or an endless-shaft wave for floor save_.ints[34]. Then opens the formation.
		/// </summary>
		public void BattleMode(int field, int exploreEvent, bool retry) {
			battleField_ = apdat_.battleFieldData_[field];
			battleExplore_ = exploreEvent;
			battleTeam_ = (DispatchTeam)apdat_.dispatchTeam_.FirstElement();
			ExploreData root = apdat_.exploreData_[exploreEvent].parent_;
			backup_ = apdat_.humans_;
			apdat_.humans_ = new Vector();
			apdat_.soldiers_.RemoveAllElements();
			apdat_.enemies_.RemoveAllElements();
			for (int i = 0; i < battleTeam_.member_.Size(); i++) {
				int m = ((JInteger)battleTeam_.member_.ElementAt(i)).IntValue();
				Human mh = apdat_.SearchHuman(m, backup_);
				int hp = retry || mh == null ? apdat_.characters_[m].GetHP() : mh.hp_;
				if (hp <= 0) {
					continue;
				}
				Human s = new Human(0, m);
				s.hp_ = hp;
				apdat_.soldiers_.AddElement(s);
			}
			if (root.Check(ExploreData.FLAG_INFINITY)) {
				int[] num = apdat_.InfinityEnemyGenerator(apdat_.save_.ints[AppData.SAVEI_INFINITY_LEVEL]);
				for (int i = 0; i < num.Length; i++) {
					for (int j = 0; j < num[i]; j++) {
						apdat_.enemies_.AddElement(new Human(1, i));
					}
				}
			} else {
				int[] e = battleField_.enemies_;
				for (int i = 0; i < e.Length + battleField_.breedCount_ / 100; i++) {
					apdat_.enemies_.AddElement(new Human(1, e[i % e.Length]));
				}
			}
			for (int i = 0; i < apdat_.soldiers_.Size(); i++) {
				apdat_.humans_.AddElement(apdat_.soldiers_.ElementAt(i));
			}
			for (int i = 0; i < apdat_.enemies_.Size(); i++) {
				apdat_.humans_.AddElement(apdat_.enemies_.ElementAt(i));
			}
			// Up to three per line leaves room for Arrange's pairs in the 4 columns.
			ranksLines_ = AppData.Clamp((apdat_.soldiers_.Size() + 2) / 3, 1, 4);
			apdat_.soldierForce_ = MakeAutoForces(apdat_.soldiers_, 0, ranksLines_);
			apdat_.enemyForce_ = MakeAutoForces(apdat_.enemies_, 1, ranksLines_);
			ranksEdit_ = JTool.MakeArray<Human[][]>(new int[] { ranksLines_, 4 });
			for (int i = 0; i < apdat_.soldierForce_.Size(); i++) {
				Force f = (Force)apdat_.soldierForce_.ElementAt(i);
				for (int j = 0; j < f.humans_.Size(); j++) {
					ranksEdit_[f.yi_][j] = (Human)f.humans_.ElementAt(j);
				}
			}
			ranksEditX_ = ranksEditY_ = ranksCmd_ = 0;
			ranksEditDrag_ = null;
			dragHuman_ = null;
			if (apdat_.resBattle_ == null) {
				apdat_.resBattle_ = new ResourceManager(null, null, null, null, null, null, null);
				apdat_.resBattle_.Load(RecordStore.ReadRecord(1, AppData.RSRES_BATTLE), 3);
			}
			apdat_.LoadBattleField(root.resource_);
			ChangeState(STATE_RANKS_EDIT);
			// The first formation explains itself (event 186).
			if (!apdat_.CheckAlreadyEvent(186)) {
				apdat_.ExecEvent(186, null);
			}
		}

		/// <summary>
		/// Soldiers fight in the rows of ranksEdit_ (column 0 in front); the enemies are arranged
		/// onto the rows the soldiers hold.
		/// </summary>
		public void BattleStart() {
			Vector forces = new Vector();
			for (int i = 0; i < ranksEdit_.Length; i++) {
				Vector line = new Vector();
				for (int j = 0; j < ranksEdit_[i].Length; j++) {
					if (ranksEdit_[i][j] != null) {
						line.AddElement(ranksEdit_[i][j]);
					}
				}
				if (line.Size() > 0) {
					forces.AddElement(NewForce(line, 0, i));
				}
			}
			apdat_.soldierForce_ = forces;
			apdat_.enemyForce_ = MakeAutoForces(apdat_.enemies_, ranksEdit_);
			Vector[] sides = { apdat_.soldierForce_, apdat_.enemyForce_ };
			for (int s = 0; s < sides.Length; s++) {
				for (int i = 0; i < sides[s].Size(); i++) {
					((Force)sides[s].ElementAt(i)).InitPosition();
				}
			}
			apdat_.bullets_.RemoveAllElements();
			apdat_.battleLog_.RemoveAllElements();
			battleResultFrame_ = 0;
			battleLogFrame_ = 0;
			battleLogSize_ = 0;
			escape_ = false;
			ChangeState(STATE_BATTLE);
		}

		/// <summary>
		/// Writes the soldiers' HP back to the members' map humans (0 for the fallen). Endless
		/// shaft win: the floor goes up and DLGID_INFINITY_CONTINUE asks whether to go on (its
		/// handler in UpdateFrame restores the map). Otherwise the map comes back; a loss (or retreat)
		/// runs event 116 and sends the team home; a win runs event 117 (118 with every member
		/// standing) and the event's battleWinScript_, and the exploration goes on.
		/// </summary>
		public void BattleEnd() {
			bool win = apdat_.enemyForce_.Size() == 0;
			ExploreData ex = apdat_.exploreData_[battleExplore_];
			bool perfect = true;
			for (int i = 0; i < battleTeam_.member_.Size(); i++) {
				int m = ((JInteger)battleTeam_.member_.ElementAt(i)).IntValue();
				Human sh = apdat_.SearchHuman(m, apdat_.humans_);
				int hp = sh != null && sh.type_ == 0 ? AppData.ClampMin(sh.hp_, 0) : 0;
				Human mh = apdat_.SearchHuman(m, backup_);
				if (mh != null) {
					mh.hp_ = hp;
				}
				perfect &= hp > 0;
			}
			string arg = battleTeam_.GetExploreData().GetPlaceName() + "\t" + apdat_.characters_[battleTeam_.leader_].name_ + "\t" + apdat_.save_.strs[0];
			if (win && ex.parent_.Check(ExploreData.FLAG_INFINITY)) {
				int[] ints = apdat_.save_.ints;
				ints[AppData.SAVEI_INFINITY_LEVEL]++;
				apdat_.sysSave_.ints[AppData.SYSSAVEI_INFINITY_LEVEL] = AppData.ClampMin(apdat_.sysSave_.ints[AppData.SYSSAVEI_INFINITY_LEVEL], ints[AppData.SAVEI_INFINITY_LEVEL]);
				// The first floor cleared switches on fast battles (soft labels 45/46).
				if (ints[AppData.SAVEI_BATTLE_HIGHSPEED_OPEN] == 0) {
					ints[AppData.SAVEI_BATTLE_HIGHSPEED_OPEN] = 1;
					ints[AppData.SAVEI_BATTLE_SPEED] = 2;
				}
				dialog_ = SubForm.MakeDialog(StringUtil.Replace(LT("<0>階を突破しました\n回復して次の階へ進みますか"), "<0>", JString.ValueOf(ints[AppData.SAVEI_INFINITY_LEVEL])), "はい\tいいえ");
				dialog_.dialogId_ = DLGID_INFINITY_CONTINUE;
				Push(dialog_);
				return;
			} else {
				apdat_.humans_.RemoveAllElements();
				apdat_.soldiers_.RemoveAllElements();
				apdat_.enemies_.RemoveAllElements();
				apdat_.bullets_.RemoveAllElements();
				apdat_.battleLog_.RemoveAllElements();
				apdat_.soldierForce_.RemoveAllElements();
				apdat_.enemyForce_.RemoveAllElements();
				apdat_.humans_ = backup_;
				ChangeState(STATE_MAIN);
				apdat_.resBattle_.Dispose();
				apdat_.resBattle_ = null;
			}
			if (!win) {
				// A retreat tells of the retreat (event 185), not of a defeat.
				apdat_.ExecEvent(escape_ ? 185 : 116, arg);
				battleTeam_.ReturnHome();
				return;
			}
			battleField_.breedCount_ = 0;
			apdat_.ExecEvent(perfect ? 118 : 117, arg);
			apdat_.scriptArgExploreEvent_ = ex.id_;
			apdat_.scriptArgIsExplore_ = 1;
			apdat_.ExecuteScript(ex.battleWinScript_, false, arg, 0);
			apdat_.scriptArgIsExplore_ = 0;
		}

		/// <summary>
		/// AppData.Arrange deals the fighters into lines; each non-empty line becomes a Force. The
		/// list keeps Arrange's order and yi_ counts down from the end, so list element Size-1-i
		/// stands on row i (the order the auto-formation in RanksEditUpdate reads).
		/// </summary>
		public Vector MakeAutoForces(Vector humans, int forceType, int lines) {
			Vector[] lineVector = apdat_.Arrange(humans, lines);
			Vector forces = new Vector();
			for (int i = lineVector.Length - 1; i >= 0; i--) {
				if (lineVector[i].Size() > 0) {
					forces.InsertElementAt(NewForce(lineVector[i], forceType, forces.Size()), 0);
				}
			}
			return forces;
		}

		/// <summary>
		/// Enemy forces facing the given formation: the enemies are arranged into as many lines as
		/// ranks has occupied rows (all rows if none), line k taking the k-th occupied row.
		/// </summary>
		public Vector MakeAutoForces(Vector humans, Human[][] ranks) {
			Vector rows = new Vector();
			for (int i = 0; i < ranks.Length; i++) {
				for (int j = 0; j < ranks[i].Length; j++) {
					if (ranks[i][j] != null) {
						rows.AddElement(new JInteger(i));
						break;
					}
				}
			}
			Vector[] lineVector = apdat_.Arrange(humans, rows.Size() > 0 ? rows.Size() : ranks.Length);
			Vector forces = new Vector();
			for (int k = 0; k < lineVector.Length; k++) {
				if (lineVector[k].Size() > 0) {
					forces.AddElement(NewForce(lineVector[k], 1, rows.Size() > 0 ? ((JInteger)rows.ElementAt(k)).IntValue() : k));
				}
			}
			return forces;
		}

		private Force NewForce(Vector humans, int type, int yi) {
			Force force = new Force();
			force.type_ = type;
			force.xi_ = 0;
			force.yi_ = yi;
			for (int i = 0; i < humans.Size(); i++) {
				Human h = (Human)humans.ElementAt(i);
				h.force_ = force;
				force.humans_.AddElement(h);
			}
			return force;
		}

		/// <summary>
		/// Spoils of the returning team: the return scripts of the exploration (when completed)
		/// and of every event it succeeded at. Money, research points and item counts are listed
		/// (ary1_); items of category 2 and up also get a page and are granted by the screen
		/// (ary2_); materials and every other command run here. Nothing gathered, no screen.
		/// </summary>
		public void ExploreResult() {
			DispatchTeam team = (DispatchTeam)apdat_.dispatchTeam_.FirstElement();
			ExploreData ed = team.GetExploreData();
			Vector scripts = new Vector();
			if (team.exploreProgress_ >= ed.GetExploreMax()) {
				scripts.AddElement(ed.returnScript_);
			}
			for (int i = 0; i < team.result_.Size(); i++) {
				int[] r = (int[])team.result_.ElementAt(i);
				if (r[0] != -1 && r[1] == 1) {
					scripts.AddElement(apdat_.exploreData_[r[0]].returnScript_);
				}
			}
			SubForm form = new SubForm(29);
			form.explore_ = ed;
			form.team_ = team;
			form.ary1_ = new Vector();
			form.ary2_ = new Vector();
			Vector rest = new Vector();
			for (int i = 0; i < scripts.Size(); i++) {
				int[][] script = (int[][])scripts.ElementAt(i);
				for (int j = 0; j < script.Length; j++) {
					int[] s = script[j];
					if (s[0] == EventData.SCR_MONEY || s[0] == EventData.SCR_CULTURE_POINT) {
						form.ary1_.AddElement(new int[] { s[0] == EventData.SCR_MONEY ? -1 : -2, s[1] });
						continue;
					}
					if (s[0] == EventData.SCR_ITEM_NUM) {
						form.ary1_.AddElement(new int[] { s[1], s[2] });
						if (apdat_.itemData_[s[1]].category_ >= 2) {
							form.ary2_.AddElement(new int[] { s[1], s[2] });
							continue;
						}
					}
					rest.AddElement(s);
				}
			}
			if (rest.Size() > 0) {
				int[][] script = new int[rest.Size()][];
				for (int i = 0; i < script.Length; i++) {
					script[i] = (int[])rest.ElementAt(i);
				}
				apdat_.ExecuteScript(script, false, ed.GetPlaceName(), 0);
			}
			// The rocket lands its recruits itself (ProgressTime); a ground team's recruits walk
			// home from where the leader is: a free house (flag 32768), else they camp out.
			if (team.type_ != DispatchTeam.TYPE_PLANET) {
				Human leader = apdat_.SearchHuman(team.leader_);
				MapChip[] houses = apdat_.map_.GetMapChips(32768);
				for (int i = 0; i < team.result_.Size(); i++) {
					int[] r = (int[])team.result_.ElementAt(i);
					if (r[0] == -1 || r[1] != 1 || apdat_.exploreData_[r[0]].chara_ == -1) {
						continue;
					}
					MapChip home = null;
					for (int j = 0; j < houses.Length && home == null; j++) {
						if (houses[j].humans_.Size() == 0) {
							home = houses[j];
						}
					}
					Human human = new Human(3, apdat_.exploreData_[r[0]].chara_);
					human.x_ = leader.x_;
					human.y_ = leader.y_;
					human.home_ = home;
					if (home != null) {
						home.humans_.AddElement(human);
					}
					apdat_.humans_.AddElement(human);
					human.AddCommandCharaState(3);
					human.ReturnHome(false);
				}
			}
			if (form.ary1_.Size() + form.ary2_.Size() > 0) {
				Push(form);
			}
		}

		public void StartCatch(MapChip mapChip) {
			catchMapChip_ = mapChip;
			catchHuman_ = null;
			catchFrame_ = 0;
			catchStartCursorX_ = apdat_.save_.ints[AppData.SAVEI_CURSOR_X];
			catchStartCursorY_ = apdat_.save_.ints[AppData.SAVEI_CURSOR_Y];
			ChangeState(STATE_CATCH);
		}
	}
}
