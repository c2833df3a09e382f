using System;
using java.util;
using kairo.unity.ui;
using kairo.unity.util;
using main;
using data;

namespace game {
	/// <summary>
	/// A moving actor: a resident (type 3) or a visiting ship (type 5) on the map, a soldier (0) or
	/// an enemy (1) in battle. On the map the script (AddCommand*) runs first; once it is empty the
	/// queued job (SetQueue) takes over: 0 go home and sleep, 1 go to the workshop and work, 2 camp
	/// out and look for a free house, 3 tourist visit (x,y = the departure port).
	/// state_: 1 outdoors, 3 working outdoors (farm), 4 working indoors, 5 staying at a hotel,
	/// 8 at home, 10 in the rocket, 13 exploring. 4, 5, 8, 10 and 13 are hidden.
	/// </summary>
	public class Human {
		const int CMD_WAIT = 0, CMD_STATE = 1, CMD_CHARA_STATE = 2, CMD_FUKIDASHI = 3, CMD_MOVE = 4,
			CMD_ROUTE = 5, CMD_ASCEND = 6, CMD_REMOVE = 7, CMD_SPEECH = 8;
		const int QUEUE_HOME = 0, QUEUE_WORK = 1, QUEUE_CAMP = 2, QUEUE_TOURIST = 3;
		const int STAMINA_MAX = 10000;
		// Producers (plant, mine, processing) and farms.
		const int WORKSHOP_FLAG = 50593920;
		// Closest distance between the front fighters of two forces.
		const int CONTACT = 16;

		static int lastId_;

		public int type_;
		public int characterIndex_;
		public int id_;
		public float x_, y_, h_;
		public int dir_ = 2;
		public int frame_;
		public bool draw_;
		public int hideCount_;
		public int homeStayFrame_;
		public int fukidashiNo_ = -1;
		public int state_ = 1;
		public int stamina_ = STAMINA_MAX;
		public int hp_;
		public int[] stock_;
		public MapChip home_, hotel_, workshop_;
		public Force force_;
		public bool escape_;
		public int useSkill_ = -1;
		public int useSkillTime_;

		Vector script_ = new Vector();
		// {kind, cellX, cellY, phase, timer, spotX, spotY} or null.
		int[] queue_;
		int fukidashiTime_, tick_, drawX_, drawY_;
		bool moving_;
		float vx_;
		int attackFrame_, attackWait_, battleTime_, skillUse_;
		int enchantOffence_, enchantOffenceTime_, enchantDefence_, enchantDefenceTime_;
		// Saved cells of home_, hotel_, workshop_ until Deserialize2 links them.
		int[] links_;

		public Human() {
			id_ = ++lastId_;
		}

		public Human(int type, int index) : this() {
			type_ = type;
			characterIndex_ = index;
			hp_ = GetCharacter().GetHP();
		}

		public Character GetCharacter() {
			return AppData.GetInstance().characters_[characterIndex_];
		}

		#region script and queue
		public void AddCommandWait(int wait) {
			script_.AddElement(new int[] { CMD_WAIT, wait });
		}

		public void AddCommandState(int state) {
			script_.AddElement(new int[] { CMD_STATE, state });
		}

		public void AddCommandCharaState(int state) {
			script_.AddElement(new int[] { CMD_CHARA_STATE, state });
		}

		public void AddCommandFukidashi(int no, int time) {
			script_.AddElement(new int[] { CMD_FUKIDASHI, no, time });
		}

		public void AddCommandMove(int x, int y, int speed) {
			script_.AddElement(new int[] { CMD_MOVE, x, y, speed });
		}

		/// <summary>
		/// pos is a pixel position (often a shared buffer, so it is copied). The route is worked out
		/// when the command starts, from the map as it is then.
		/// </summary>
		public void AddCommandMoveRoute(int[] pos, int speed, int flag) {
			script_.AddElement(new int[] { CMD_ROUTE, pos[0], pos[1], speed });
		}

		public void AddCommandAscendDescent(int height, int speed) {
			script_.AddElement(new int[] { CMD_ASCEND, height, speed });
		}

		public void AddCommandRemove() {
			script_.AddElement(new int[] { CMD_REMOVE });
		}

		public void AddCommandSettlerSpeech() {
			script_.AddElement(new int[] { CMD_SPEECH });
		}

		public void ClearQueue() {
			queue_ = null;
		}

		public void ClearScript() {
			script_.RemoveAllElements();
		}

		public void SetQueue(int kind, int x, int y, int phase) {
			SetQueue(kind, x, y, phase, -1);
		}

		public void SetQueue(int kind, int x, int y, int phase, int timer) {
			queue_ = new int[] { kind, x, y, phase, timer, -1, -1 };
		}

		public void ChangeState(int state) {
			state_ = state;
			frame_ = 0;
			homeStayFrame_ = 0;
		}

		/// <summary>Leaves the home (the house list is left to its owner) and camps where it stands.</summary>
		public void Campout() {
			home_ = null;
			int[] cell = Cell();
			SetQueue(QUEUE_CAMP, cell[0], cell[1], 0);
		}

		/// <summary>immediate drops what the script still holds; otherwise home comes after it.</summary>
		public void ReturnHome(bool immediate) {
			if (immediate) {
				ClearScript();
			}
			if (home_ == null) {
				Campout();
			} else {
				SetQueue(QUEUE_HOME, home_.xi_, home_.yi_, 0);
			}
		}

		public void WorkEnd() {
			workshop_ = null;
			if (state_ == 3 || state_ == 4) {
				ChangeState(1);
			}
		}

		public void Escape() {
			escape_ = true;
			force_ = null;
			attackFrame_ = 0;
		}
		#endregion

		#region per frame
		public void Control(int index) {
			if (escape_) {
				vx_ = dir_ == 3 ? -3 : 3;
				return;
			}
			if (type_ <= 1) {
				BattleControl(index);
				return;
			}
			if (script_.Size() > 0) {
				return;
			}
			if (queue_ != null) {
				RunQueue();
			} else if (type_ == 3 && GetCharacter().state_ == 3) {
				ReturnHome(false);
			}
		}

		public void Update(int index) {
			// A bubble set without a time shows for 40 updates.
			if (fukidashiNo_ != -1) {
				if (fukidashiTime_ <= 0) {
					fukidashiTime_ = 40;
				} else if (--fukidashiTime_ == 0) {
					fukidashiNo_ = -1;
				}
			}
			tick_++;
			if (type_ <= 1 || escape_) {
				BattleUpdate();
				return;
			}
			moving_ = false;
			RunScript();
			frame_ = moving_ || state_ == 3 || type_ == 5 ? tick_ / 4 : 0;
		}

		void RunScript() {
			AppData ap = AppData.GetInstance();
			while (script_.Size() > 0) {
				int[] c = (int[])script_.FirstElement();
				switch (c[0]) {
				case CMD_WAIT:
					if (c[1]-- > 0) {
						return;
					}
					break;
				case CMD_STATE:
					ChangeState(c[1]);
					break;
				case CMD_CHARA_STATE:
					GetCharacter().ChangeState(c[1]);
					break;
				case CMD_FUKIDASHI:
					fukidashiNo_ = c[1];
					fukidashiTime_ = c[2];
					break;
				case CMD_MOVE:
					if (!MoveTo(c[1], c[2], c[3])) {
						return;
					}
					break;
				case CMD_ROUTE:
					script_.RemoveElementAt(0);
					InsertRoute(c[1], c[2], c[3]);
					continue;
				case CMD_ASCEND:
					if (Math.Abs(c[1] - h_) > c[2]) {
						h_ += Math.Sign(c[1] - h_) * c[2];
						return;
					}
					h_ = c[1];
					break;
				case CMD_REMOVE:
					ClearScript();
					ap.humans_.RemoveElement(this);
					return;
				case CMD_SPEECH:
					fukidashiNo_ = AppData.FUKIDASHI_HAZIMEMASITE;
					fukidashiTime_ = 30;
					ap.ExecEvent(AppData.EVENT_NEW_SETTLER, GetCharacter().name_);
					break;
				}
				script_.RemoveElementAt(0);
			}
		}

		bool MoveTo(float tx, float ty, int speed) {
			float dx = tx - x_;
			float dy = ty - y_;
			float d = (float)Math.Sqrt(dx * dx + dy * dy);
			moving_ = true;
			if (d <= speed) {
				x_ = tx;
				y_ = ty;
				return true;
			}
			x_ += dx * speed / d;
			y_ += dy * speed / d;
			// 0 up-right, 1 down-right, 2 down-left, 3 up-left (the isometric walk directions).
			dir_ = dy < 0 ? (dx >= 0 ? 0 : 3) : (dx >= 0 ? 1 : 2);
			return false;
		}

		/// <summary>
		/// Replaces the route command with one straight move per cell. The route map is searched
		/// from the target cell, so following NODE_FROM from the human's cell leads to the target.
		/// A human standing on a building starts from its cheapest neighbour. With no route the
		/// "no road" bubble shows and the human goes straight.
		/// </summary>
		void InsertRoute(int tx, int ty, int speed) {
			AppData ap = AppData.GetInstance();
			int[] target = ap.GetCellLocation(tx, ty);
			int cx = target[0], cy = target[1];
			int[] cell = Cell();
			int[][][] route = ap.map_.GetRouteMap(cx, cy);
			int[] node;
			if (ap.map_.CheckRange(cell[0], cell[1]) && route[cell[1]][cell[0]][AppData.NODE_COST] < int.MaxValue) {
				node = route[cell[1]][cell[0]];
			} else {
				node = ap.GetNearNeighborNode(route, cell[0], cell[1]);
			}
			int at = 0;
			if (node == null || node[AppData.NODE_COST] == int.MaxValue) {
				fukidashiNo_ = AppData.FUKIDASHI_MICHIGANAI;
				fukidashiTime_ = 40;
			} else {
				for (int n = route.Length * route[0].Length; n > 0; n--) {
					int[] p = ap.GetCellCenter(node[AppData.NODE_X], node[AppData.NODE_Y]);
					script_.InsertElementAt(new int[] { CMD_MOVE, p[0], p[1], speed }, at++);
					if (node[AppData.NODE_X] == cx && node[AppData.NODE_Y] == cy) {
						break;
					}
					node = route[node[AppData.NODE_FROM_Y]][node[AppData.NODE_FROM_X]];
				}
			}
			script_.InsertElementAt(new int[] { CMD_MOVE, tx, ty, speed }, at);
		}

		int[] Cell() {
			int[] c = AppData.GetInstance().GetCellLocation((int)x_, (int)y_);
			return new int[] { c[0], c[1] };
		}

		void RunQueue() {
			AppData ap = AppData.GetInstance();
			int[] q = queue_;
			switch (q[0]) {
			case QUEUE_HOME:
				if (home_ == null) {
					Campout();
				} else if (q[3] == 0) {
					ChangeState(1);
					AddCommandMoveRoute(ap.GetCellCenter(home_.xi_, home_.yi_), GetMoveSpeed(), 0);
					q[3] = 1;
				} else if (q[3] == 1) {
					ChangeState(8);
					q[3] = 2;
				} else {
					homeStayFrame_++;
					stamina_ = AppData.ClampMax(stamina_ + AppData.FATIGUE_HEAL_SLEEP, STAMINA_MAX);
					if (stamina_ == STAMINA_MAX && homeStayFrame_ % 40 == 0) {
						GoWork(home_.xi_, home_.yi_);
					}
				}
				break;
			case QUEUE_WORK: {
					MapChip ws = workshop_;
					if (ws == null || !ws.Check(WORKSHOP_FLAG)) {
						workshop_ = null;
						ReturnHome(false);
					} else if (q[3] == 0) {
						ChangeState(1);
						AddCommandMoveRoute(ap.GetCellCenter(ws.xi_, ws.yi_), GetMoveSpeed(), 0);
						q[3] = 1;
					} else if (q[3] == 1) {
						// Farm work is seen in the field; other work goes on inside.
						ChangeState(ws.Check(128) ? 3 : 4);
						q[3] = 2;
					} else {
						stamina_ -= AppData.FATIGUE_WORK;
						Work(ws);
						if (stamina_ <= 0) {
							ReturnHome(false);
						}
					}
					break;
				}
			case QUEUE_CAMP:
				if (q[3] == 0) {
					ChangeState(1);
					MapChip house = FindHouse();
					if (house != null) {
						home_ = house;
						house.humans_.AddElement(this);
						fukidashiNo_ = AppData.FUKIDASHI_AKIYA;
						fukidashiTime_ = 30;
						ReturnHome(false);
						break;
					}
					fukidashiNo_ = AppData.FUKIDASHI_IEGANAI;
					fukidashiTime_ = 30;
					q[3] = 1;
				} else {
					// Resting outdoors heals at half the home rate; a free house is looked for
					// every 100 updates.
					homeStayFrame_++;
					stamina_ = AppData.ClampMax(stamina_ + AppData.FATIGUE_HEAL_SLEEP / 2, STAMINA_MAX);
					if (homeStayFrame_ % 100 == 0) {
						q[3] = 0;
					} else if (stamina_ == STAMINA_MAX && homeStayFrame_ % 40 == 0) {
						int[] cell = Cell();
						GoWork(cell[0], cell[1]);
					}
				}
				break;
			case QUEUE_TOURIST:
				if (q[3] == 0) {
					ap.save_.ints[AppData.SAVEI_CUSTOMERS]++;
					ap.AddReport(AppData.REPORTTYPE_IN, AppData.REPORT_TOURIST, 1);
					if (!ap.CheckAlreadyEvent(AppData.EVENT_START_SIGHTSEEING)) {
						ap.ExecEvent(AppData.EVENT_START_SIGHTSEEING, null);
					}
					q[3] = 3;
					if (hotel_ != null) {
						FlyTo(hotel_, true);
						q[3] = 1;
					}
				} else if (q[3] == 1) {
					ChangeState(5);
					Visit(hotel_);
					q[4] = 100;
					q[3] = 2;
				} else if (q[3] == 2) {
					if (--q[4] > 0) {
						break;
					}
					ChangeState(1);
					hotel_ = null;
					AddCommandAscendDescent(AppData.SKY_HEIGHT, AppData.ASCEND_DESCENT_SPEED);
					q[3] = 3;
				} else if (q[3] == 3) {
					MapChip spot = FindSpot();
					q[3] = 5;
					if (spot != null) {
						FlyTo(spot, false);
						AddCommandFukidashi(AppData.FUKIDASHI_KANKOU, 30);
						q[5] = spot.xi_;
						q[6] = spot.yi_;
						q[3] = 4;
					}
				} else if (q[3] == 4) {
					Visit(ap.map_.mapchips_[q[6]][q[5]]);
					AddCommandWait(30);
					q[3] = 5;
				} else if (q[3] == 5) {
					FlyTo(ap.map_.mapchips_[q[2]][q[1]], true);
					AddCommandWait(20);
					AddCommandAscendDescent(AppData.SPACE_HEIGHT, AppData.ASCEND_DESCENT_SPEED);
					AddCommandRemove();
					q[3] = 6;
				}
				break;
			}
		}

		void GoWork(int fromX, int fromY) {
			MapChip ws = FindWorkshop(fromX, fromY);
			if (ws != null) {
				workshop_ = ws;
				SetQueue(QUEUE_WORK, ws.xi_, ws.yi_, 0);
			}
		}

		/// <summary>The present workshop if still free to it, else the nearest reachable free one.</summary>
		MapChip FindWorkshop(int fromX, int fromY) {
			AppData ap = AppData.GetInstance();
			int[][][] route = ap.map_.GetRouteMap(fromX, fromY);
			MapChip[] chips = ap.AdjustLinkedMapChip(ap.map_.GetMapChips(WORKSHOP_FLAG), route, false);
			MapChip best = null;
			int bestCost = int.MaxValue;
			for (int i = 0; i < chips.Length; i++) {
				MapChip c = chips[i];
				Human worker = ap.GetWorkshopHuman(c);
				if (c.IsConstructing() || worker != null && worker != this) {
					continue;
				}
				if (c == workshop_) {
					return c;
				}
				int[] node = ap.GetNearNeighborNode(route, c.xi_, c.yi_);
				if (node != null && node[AppData.NODE_COST] < bestCost) {
					bestCost = node[AppData.NODE_COST];
					best = c;
				}
			}
			return best;
		}

		MapChip FindHouse() {
			AppData ap = AppData.GetInstance();
			int[] cell = Cell();
			int[][][] route = ap.map_.GetRouteMap(cell[0], cell[1]);
			MapChip[] houses = ap.AdjustLinkedMapChip(ap.map_.GetMapChips(32768), route, false);
			for (int i = 0; i < houses.Length; i++) {
				// data_[0] of a dwelling is how many residents it takes.
				if (!houses[i].IsConstructing() && houses[i].humans_.Size() < houses[i].GetModel().data_[0]) {
					return houses[i];
				}
			}
			return null;
		}

		/// <summary>
		/// One update of work: progress grows by 10 + working power, and plantTime_ * 100 makes one
		/// item (the bar GameForm draws). Missing materials are taken from other producers and
		/// warehouses; while still short the chip shows the "no materials" bubble.
		/// </summary>
		void Work(MapChip ws) {
			AppData ap = AppData.GetInstance();
			int item = ws.GetPlantItem();
			if (item == -1 || ws.GetStock(item) >= ws.GetModel().capacity_) {
				return;
			}
			ItemData data = ap.itemData_[item];
			if (!ap.CheckPlantMaterial(ws, data)) {
				FetchMaterials(ws, data);
				if (!ap.CheckPlantMaterial(ws, data)) {
					ws.fukidashiNo_ = AppData.FUKIDASHI_ZAIRYOUBUSOKU;
					ws.fukidashiTime_ = 20;
					if (!ap.CheckAlreadyEvent(AppData.EVENT_LACK_MATERIAL)) {
						ap.ExecEvent(AppData.EVENT_LACK_MATERIAL, null);
					}
					return;
				}
			}
			ws.worktime_ += 10 + GetCharacter().GetWorkingPower();
			if (ws.worktime_ < data.plantTime_ * 100) {
				return;
			}
			ws.worktime_ = 0;
			int[] stocks = ws.GetStocks();
			for (int i = 0; i < data.materials_.Length; i++) {
				stocks[data.materials_[i][0]] -= data.materials_[i][1];
			}
			stocks[item]++;
		}

		void FetchMaterials(MapChip ws, ItemData data) {
			MapChip[] chips = AppData.GetInstance().map_.GetMapChips(WORKSHOP_FLAG | 524288);
			for (int i = 0; i < data.materials_.Length; i++) {
				int id = data.materials_[i][0];
				for (int j = 0; j < chips.Length && ws.GetStock(id) < data.materials_[i][1]; j++) {
					int take = Math.Min(chips[j].GetStock(id), data.materials_[i][1] - ws.GetStock(id));
					if (chips[j] == ws || take <= 0) {
						continue;
					}
					chips[j].GetStocks()[id] -= take;
					ws.GetStocks()[id] += take;
				}
			}
		}

		void FlyTo(MapChip chip, bool land) {
			int[] p = AppData.GetInstance().GetCellCenter(chip.xi_, chip.yi_);
			AddCommandMove(p[0], p[1], GetMoveSpeed());
			if (land) {
				AddCommandAscendDescent(0, AppData.ASCEND_DESCENT_SPEED);
			}
		}

		/// <summary>A random found, finished chip with a sightseeing value, hotels excepted.</summary>
		MapChip FindSpot() {
			AppData ap = AppData.GetInstance();
			MapChip[][] chips = ap.map_.mapchips_;
			MapChip spot = null;
			int n = 0;
			for (int y = 0; y < chips.Length; y++) {
				for (int x = 0; x < chips[y].Length; x++) {
					MapChip c = chips[y][x];
					if (ap.map_.findMapChips_[y][x] && c.GetModel() != null && c.GetModel().sightseeing_ > 0
						&& !c.Check(4194304) && !c.IsConstructing() && AppData.Random(++n) == 0) {
						spot = c;
					}
				}
			}
			return spot;
		}

		/// <summary>
		/// The visitor pays the chip's sightseeing value (other income) and befriends its home
		/// planet: 10 friendship fractions per unit paid, GetFriendshipDecimalMax()*100 of them make
		/// one friendship point.
		/// </summary>
		void Visit(MapChip chip) {
			AppData ap = AppData.GetInstance();
			ap.chipVisitorsTotal_[chip.GetModelId()]++;
			int value = chip.GetSightseeing();
			if (value <= 0) {
				return;
			}
			ap.AddMoney(value);
			ap.AddReport(AppData.REPORTTYPE_IN, AppData.REPORT_ETC, value);
			ap.AddEffectSurplus(chip.drawX_ + 20, chip.drawY_, value);
			PlanetData planet = ap.planetData_[GetCharacter().hometown_];
			planet.decimalFriendship_ += value * 10;
			int max = planet.GetFriendshipDecimalMax() * 100;
			if (planet.decimalFriendship_ >= max) {
				planet.decimalFriendship_ -= max;
				int rank = planet.GetFriendshipRank();
				planet.FriendshipUp(1);
				ap.AddEffectFriendship(chip.drawX_ + 20, chip.drawY_ - 10, 1, 10);
				if (planet.GetFriendshipRank() > rank) {
					ap.ExecEvent(AppData.EVENT_FRIEND_UP, planet.name_);
				}
			}
		}
		#endregion

		#region battle
		/// <summary>
		/// Uses a skill when its term holds, attacks the hostile front on the same row when it is in
		/// reach (24 px, plus 50 per range step), otherwise walks on while the one ahead is 20 away.
		/// </summary>
		void BattleControl(int index) {
			AppData ap = AppData.GetInstance();
			Character c = GetCharacter();
			int sign = type_ == 0 ? 1 : -1;
			vx_ = 0;
			UseSkill(index);
			Force hostile = ap.SearchForce(1 - type_, 0, force_.yi_);
			if (attackFrame_ > 0 || hostile == null) {
				return;
			}
			Human enemy = (Human)hostile.humans_.FirstElement();
			float gap = (enemy.x_ - x_) * sign;
			if (gap <= 24 + (c.GetAttackRange() - 1) * 50) {
				if (attackWait_ <= 0) {
					Attack(c, enemy, gap);
				}
				return;
			}
			if (index > 0 && (((Human)force_.humans_.ElementAt(index - 1)).x_ - x_) * sign <= 20) {
				return;
			}
			vx_ = sign;
		}

		void Attack(Character c, Human enemy, float gap) {
			AppData ap = AppData.GetInstance();
			attackFrame_ = 1;
			frame_ = 0;
			attackFrame_ = GetResource().seb[GetSeb()].GetMaxFrame();
			attackWait_ = c.GetAttackSpeed();
			int damage = c.GetOffence() * (100 + GetEnchantOffenceRatio()) / 100;
			if (c.GetAttackRange() < 2) {
				enemy.Damage(damage, this);
				return;
			}
			Bullet b = new Bullet();
			b.model_ = c.weapon_ != -1 ? ap.itemData_[c.weapon_].data_[ItemData.WEAPON_BULLET] : c.bullet_;
			b.x_ = x_;
			b.y_ = y_;
			b.height_ = 10;
			b.yi_ = force_.yi_;
			b.fromType_ = type_;
			b.damage_ = damage;
			b.vx_ = type_ == 0 ? 5 : -5;
			int kind = ap.bulletData_[b.model_].type_;
			if (kind == 1 || kind == 3) {
				// Arcs come back to the ground at the target after t frames of 0.35 gravity.
				float t = Math.Max(gap / 5, 1);
				b.vh_ = (0.175f * t * (t - 1) - b.height_) / t;
			}
			ap.bullets_.AddElement(b);
		}

		void UseSkill(int index) {
			AppData ap = AppData.GetInstance();
			Character c = GetCharacter();
			int skill = c.GetSkill();
			if (skill == -1 || skillUse_ >= ap.skillData_[skill].use_) {
				return;
			}
			SkillData sd = ap.skillData_[skill];
			Human front = (Human)force_.humans_.FirstElement();
			bool ok;
			if (sd.term_[0] == SkillData.TERM_TIME) {
				ok = battleTime_ >= sd.term_[1];
			} else if (sd.term_[0] == SkillData.TERM_HP) {
				ok = hp_ * 100 <= c.GetHP() * sd.term_[1];
			} else {
				ok = front.hp_ * 100 <= front.GetCharacter().GetHP() * sd.term_[1];
			}
			if (!ok) {
				return;
			}
			skillUse_++;
			useSkill_ = skill;
			useSkillTime_ = 0;
			ap.battleLog_.AddElement(c.name_ + "の" + sd.name_);
			int effect = sd.effect_[0];
			int value = sd.effect_[1];
			if (effect >= SkillData.EFF_ATTACK) {
				Force hostile = ap.SearchForce(1 - type_, 0, force_.yi_);
				if (hostile != null) {
					Human enemy = (Human)hostile.humans_.FirstElement();
					ap.AddEffectBattleAnimation(-1, (int)enemy.x_, (int)enemy.y_ - 8, 8, (int)enemy.y_ + 3);
					enemy.Damage(c.GetOffence() * value / 100, this);
				}
				return;
			}
			int from = index, to = index;
			if (sd.effectRange_ == SkillData.RANGE_FRONT) {
				from = to = 0;
			} else if (sd.effectRange_ == SkillData.RANGE_NEIGHBOR) {
				from = Math.Max(index - 1, 0);
				to = Math.Min(index + 1, force_.humans_.Size() - 1);
			}
			for (int i = from; i <= to; i++) {
				Human h = (Human)force_.humans_.ElementAt(i);
				if (effect == SkillData.EFF_OFFENCE) {
					h.enchantOffence_ = value;
					h.enchantOffenceTime_ = sd.time_;
				} else if (effect == SkillData.EFF_DEFENCE) {
					h.enchantDefence_ = value;
					h.enchantDefenceTime_ = sd.time_;
				} else {
					int max = h.GetCharacter().GetHP();
					h.hp_ = Math.Min(h.hp_ + max * value / 100, max);
				}
			}
		}

		void BattleUpdate() {
			battleTime_++;
			if (attackWait_ > 0) {
				attackWait_--;
			}
			if (enchantOffenceTime_ > 0) {
				enchantOffenceTime_--;
			}
			if (enchantDefenceTime_ > 0) {
				enchantDefenceTime_--;
			}
			if (attackFrame_ > 0) {
				attackFrame_--;
				frame_++;
			} else {
				frame_ = vx_ != 0 ? tick_ / 4 : 0;
			}
			// Escapers stay in humans_ (BattleEnd reads their HP) and stop once off the field.
			if (escape_) {
				if (-240 < x_ && x_ < 240) {
					x_ += vx_;
				}
				return;
			}
			x_ += vx_;
			// Steps one pixel a frame toward its force's row.
			float rowY = -force_.yi_ * Force.LINE_Y_SPACE;
			y_ += Math.Sign(rowY - y_);
		}

		/// <summary>The front fighter stops short of the hostile front on its row.</summary>
		public void Collision() {
			Force hostile = AppData.GetInstance().SearchForce(1 - type_, 0, force_.yi_);
			if (hostile == null) {
				return;
			}
			Human enemy = (Human)hostile.humans_.FirstElement();
			int sign = type_ == 0 ? 1 : -1;
			float gap = (enemy.x_ - x_) * sign;
			if (gap - (vx_ - enemy.vx_) * sign < CONTACT) {
				vx_ = 0;
				if (gap < CONTACT) {
					x_ = enemy.x_ - sign * CONTACT;
				}
			}
		}

		/// <summary>
		/// Defence (percent cut, skills included) lowers the damage, at least 1 is taken. At 0 HP
		/// the human leaves its force (an emptied force leaves its side) and the field. A soldier
		/// in capture armour that has not used it yet captures the enemy it fells.
		/// </summary>
		public void Damage(int damage, object attacker) {
			if (hp_ <= 0) {
				return;
			}
			AppData ap = AppData.GetInstance();
			Character c = GetCharacter();
			int defence = AppData.Clamp(c.GetDefense() + GetEnchantDefenceRatio(), 0, 99);
			damage = AppData.ClampMin(damage * (100 - defence) / 100, 1);
			hp_ -= damage;
			ap.AddEffectDamage((int)x_, (int)y_ - 24, damage);
			ap.PlaySe(AppData.RESSOUND_SND_DAMAGE);
			if (hp_ > 0) {
				return;
			}
			hp_ = 0;
			ap.battleLog_.AddElement(c.name_ + "は倒れた");
			ap.PlaySe(AppData.RESSOUND_SND_DEATH);
			Human a = attacker as Human;
			if (a != null && a.type_ == 0 && c.capture_ != -1 && ap.dispatchTeam_.Size() > 0) {
				Character ac = a.GetCharacter();
				if (ac.armor_ != -1 && ap.itemData_[ac.armor_].data_[ItemData.ARMOR_CAPTURE] > 0 && !ac.captured_) {
					ac.captured_ = true;
					((DispatchTeam)ap.dispatchTeam_.FirstElement()).captures_.AddElement(new java.lang.JInteger(c.capture_));
					ap.battleLog_.AddElement(c.name_ + "を捕獲した");
				}
			}
			if (force_ != null) {
				force_.humans_.RemoveElement(this);
				if (force_.humans_.Size() == 0) {
					ap.soldierForce_.RemoveElement(force_);
					ap.enemyForce_.RemoveElement(force_);
				}
				force_ = null;
			}
			(type_ == 0 ? ap.soldiers_ : ap.enemies_).RemoveElement(this);
			ap.humans_.RemoveElement(this);
		}

		public int GetEnchantOffenceRatio() {
			return enchantOffenceTime_ > 0 ? enchantOffence_ : 0;
		}

		public int GetEnchantDefenceRatio() {
			return enchantDefenceTime_ > 0 ? enchantDefence_ : 0;
		}
		#endregion

		#region drawing
		public bool Visible() {
			return state_ != 4 && state_ != 5 && state_ != 8 && state_ < 10;
		}

		/// <summary>Takes the position used by this frame's drawing.</summary>
		public void RecordPosition() {
			drawX_ = (int)x_;
			drawY_ = (int)y_;
		}

		public int GetDrawX() {
			return drawX_;
		}

		public int GetDrawY() {
			return drawY_;
		}

		/// <summary>The body set DrawHuman uses for this human.</summary>
		public ResourceManager GetResource() {
			AppData ap = AppData.GetInstance();
			Character c = GetCharacter();
			if (100 <= c.resourceId_ && c.resourceId_ < 200) {
				return ap.resVehicle_;
			}
			if (type_ <= 1 || c.Check(4)) {
				return ap.resBBody_;
			}
			return ap.resNBody_;
		}

		public int GetSeb() {
			AppData ap = AppData.GetInstance();
			Character c = GetCharacter();
			if (type_ <= 1) {
				if (attackFrame_ > 0) {
					return c.weapon_ != -1 ? ap.itemData_[c.weapon_].data_[ItemData.WEAPON_ATTACK_MOTION] : c.GetDefaultMotionSeb(MotionSetData.MOTION_BATTLE_ATTACK);
				}
				return c.GetBattleMoveSeb();
			}
			if (100 <= c.resourceId_ && c.resourceId_ < 200) {
				// Flying right or left, else parked (slot 4, or 1 when unset).
				int[] anim = ap.vehicleData_[c.resourceId_ % 100].animMove_;
				if (moving_) {
					return anim[dir_ <= 1 ? 1 : 2];
				}
				return anim[4] == -1 ? anim[1] : anim[4];
			}
			if (state_ == 3) {
				return c.GetDefaultMotionSeb(MotionSetData.MOTION_FARM);
			}
			if (ap.GetStockTotal(stock_) > 0) {
				return c.GetDefaultMotionSeb(MotionSetData.MOTION_CARRY_U + dir_);
			}
			return c.GetDefaultMotionSeb(dir_);
		}

		public int GetMoveSpeed() {
			if (type_ == 5) {
				return AppData.UFO_SPEED;
			}
			return stamina_ > 0 ? 2 : 1;
		}
		#endregion

		#region save
		public void Serialize(java.io.OutputStream os) {
			StreamUtil.WriteInt(os, type_);
			StreamUtil.WriteInt(os, characterIndex_);
			StreamUtil.WriteInt(os, id_);
			StreamUtil.WriteFloat(os, x_);
			StreamUtil.WriteFloat(os, y_);
			StreamUtil.WriteFloat(os, h_);
			StreamUtil.WriteInt(os, dir_);
			StreamUtil.WriteInt(os, frame_);
			StreamUtil.WriteInt(os, state_);
			StreamUtil.WriteInt(os, stamina_);
			StreamUtil.WriteInt(os, hp_);
			StreamUtil.WriteInt(os, fukidashiNo_);
			StreamUtil.WriteInt(os, fukidashiTime_);
			StreamUtil.WriteInt(os, homeStayFrame_);
			MapChip[] chips = { home_, hotel_, workshop_ };
			for (int i = 0; i < chips.Length; i++) {
				StreamUtil.WriteInt(os, chips[i] == null ? -1 : chips[i].xi_);
				StreamUtil.WriteInt(os, chips[i] == null ? -1 : chips[i].yi_);
			}
			AppData.GetInstance().SerializeStock(os, stock_);
			StreamUtil.WriteInt(os, script_.Size());
			for (int i = 0; i < script_.Size(); i++) {
				WriteInts(os, (int[])script_.ElementAt(i));
			}
			WriteInts(os, queue_);
		}

		public void Deserialize(java.io.InputStream stream) {
			type_ = StreamUtil.ReadInt(stream);
			characterIndex_ = StreamUtil.ReadInt(stream);
			id_ = StreamUtil.ReadInt(stream);
			lastId_ = Math.Max(lastId_, id_);
			x_ = StreamUtil.ReadFloat(stream);
			y_ = StreamUtil.ReadFloat(stream);
			h_ = StreamUtil.ReadFloat(stream);
			dir_ = StreamUtil.ReadInt(stream);
			frame_ = StreamUtil.ReadInt(stream);
			state_ = StreamUtil.ReadInt(stream);
			stamina_ = StreamUtil.ReadInt(stream);
			hp_ = StreamUtil.ReadInt(stream);
			fukidashiNo_ = StreamUtil.ReadInt(stream);
			fukidashiTime_ = StreamUtil.ReadInt(stream);
			homeStayFrame_ = StreamUtil.ReadInt(stream);
			links_ = new int[6];
			for (int i = 0; i < links_.Length; i++) {
				links_[i] = StreamUtil.ReadInt(stream);
			}
			stock_ = AppData.GetInstance().DeserializeStock(stream);
			script_ = new Vector();
			int num = StreamUtil.ReadInt(stream);
			for (int i = 0; i < num; i++) {
				script_.AddElement(ReadInts(stream));
			}
			queue_ = ReadInts(stream);
		}

		/// <summary>Links home_, hotel_ and workshop_ to the loaded map's chips.</summary>
		public void Deserialize2() {
			MapChip[][] chips = AppData.GetInstance().map_.mapchips_;
			home_ = links_[0] == -1 ? null : chips[links_[1]][links_[0]];
			hotel_ = links_[2] == -1 ? null : chips[links_[3]][links_[2]];
			workshop_ = links_[4] == -1 ? null : chips[links_[5]][links_[4]];
		}

		static void WriteInts(java.io.OutputStream os, int[] values) {
			StreamUtil.WriteInt(os, values == null ? -1 : values.Length);
			for (int i = 0; values != null && i < values.Length; i++) {
				StreamUtil.WriteInt(os, values[i]);
			}
		}

		static int[] ReadInts(java.io.InputStream stream) {
			int num = StreamUtil.ReadInt(stream);
			if (num == -1) {
				return null;
			}
			int[] values = new int[num];
			for (int i = 0; i < num; i++) {
				values[i] = StreamUtil.ReadInt(stream);
			}
			return values;
		}
		#endregion
	}
}
