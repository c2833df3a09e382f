/*
 * Gathers AppData helpers for battle lines, forces, exploration teams, stock totals, facility
 * choice and drawing. Arrange and HelpForce shape fighting units from character stats, and
 * HelpForce calls MergeForce to fold one force into another. Each Start...Explorer method fills a
 * DispatchTeam and queues each member's walk on the map. It then hands the team to
 * StartExploreGroupAfter, which charges the cost, plans random events and adds the team to
 * dispatchTeam_, where the SearchDispatchTeam methods find it. Several helpers return a shared
 * scratch array that the next call overwrites, so callers must copy any values they keep.
 */
using data;
using game;
using java.util;
using kairo.unity.form;
using kairo.unity.io;
using kairo.unity.ui;
using kairo.unity.util;
using surface;

namespace main {
	public partial class AppData {
		/// <summary>
		/// Splits humans into lines. Each human starts as a one-member Group. A melee human is then
		/// paired into a ranged human's group. The groups are sorted by damage_ and dealt out so
		/// lines stay level by head count. Returns an array of lines vectors holding Human objects.
		/// </summary>
		public Vector[] Arrange(Vector humans, int lines) {
			Vector groupList = new Vector();
			for (int i = 0; i < humans.Size(); i++) {
				Group group = new Group();
				Human human = (Human)humans.ElementAt(i);
				Character c = human.GetCharacter();
				group.humans_.AddElement(human);
				// Offence per attack speed, scaled by 100; e.g. offence 30 and attack speed 60
				// give 3000 / 60 = 50.
				group.offense_ = c.GetOffence() * 100 / c.GetAttackSpeed();
				// Defense raises effective HP; e.g. HP 50 and defense 20 give 5000 / 80 = 62, and
				// with offense_ 50 the damage_ is 3100.
				group.defense_ = c.GetHP() * 100 / (100 - c.GetDefense());
				group.damage_ = group.offense_ * group.defense_;
				groupList.AddElement(group);
			}
			// Each pass takes one single-member melee group (range 1) and one single-member ranged
			// group (range 2 or more) and merges them. The loop stops once either kind has run
			// out.
			while (true) {
				int minDefenseGroup = -1;
				int minDefense = -1;
				int maxOffenseGroup = -1;
				int maxOffense = -1;
				// The scan runs from the end with strict comparisons, so on ties the group with
				// the higher index is kept. Despite its name, minDefense tracks the largest
				// defense among melee groups.
				for (int i = groupList.Size() - 1; i >= 0; i--) {
					Group group = (Group)groupList.ElementAt(i);
					// Groups that already hold two humans are skipped, so each ranged human takes
					// at most one melee partner.
					if (group.humans_.Size() != 1) {
						continue;
					}
					Human human = (Human)group.humans_.FirstElement();
					Character c = human.GetCharacter();
					int range = c.GetAttackRange();
					if (range == 1) {
						if (group.defense_ > minDefense) {
							minDefenseGroup = i;
							minDefense = group.defense_;
						}
					}
					else {
						if (range >= 2 && group.offense_ > maxOffense) {
							maxOffenseGroup = i;
							maxOffense = group.offense_;
						}
					}
				}
				if (minDefenseGroup == -1 || maxOffenseGroup == -1) {
					break;
				}
				Group minGroup = (Group)groupList.ElementAt(minDefenseGroup);
				Group maxGroup = (Group)groupList.ElementAt(maxOffenseGroup);
				// The melee human joins the ranged group, and the summed stats are recomputed
				// before the melee group is dropped from the list.
				maxGroup.humans_.AddElement(minGroup.humans_.FirstElement());
				maxGroup.defense_ += minGroup.defense_;
				maxGroup.offense_ += minGroup.offense_;
				maxGroup.damage_ = maxGroup.defense_ * maxGroup.offense_;
				groupList.RemoveElement(minGroup);
			}
			// Bubble sort that brings the highest damage_ to the front, so the strongest groups
			// are dealt out first.
			for (int i = 0; i < groupList.Size() - 1; i++) {
				for (int j = groupList.Size() - 1; j > i; j--) {
					Group g1 = (Group)groupList.ElementAt(j);
					Group g2 = (Group)groupList.ElementAt(j - 1);
					if (g1.damage_ > g2.damage_) {
						groupList.SetElementAt(g2, j);
						groupList.SetElementAt(g1, j - 1);
					}
				}
			}
			Vector[] lineVector = new Vector[lines];
			for (int i = 0; i < lineVector.Length; i++) {
				lineVector[i] = new Vector();
			}
			// count is the head count a line must have to receive the next group. With 2 lines and
			// group sizes 2,1,1,1, pass 0 gives line0 2 and line1 1. Pass 1 skips line0 and gives
			// line1 its second human. Pass 2 gives each line one more, ending at 3 and 3.
			int count = 0;
			while (groupList.Size() > 0) {
				for (int i = 0; i < lineVector.Length; i++) {
					if (lineVector[i].Size() != count) {
						continue;
					}
					Group group = (Group)groupList.FirstElement();
					for (int j = 0; j < group.humans_.Size(); j++) {
						lineVector[i].AddElement(group.humans_.ElementAt(j));
					}
					groupList.RemoveElementAt(0);
					// This break only leaves the inner pass; the outer while then ends because the
					// list is empty.
					if (groupList.Size() == 0) {
						break;
					}
				}
				count++;
			}
			return lineVector;
		}
		/// <summary>
		/// Looks for the strongest other force on the same side and, if it is clearly stronger,
		/// merges it into force. Returns true only when a merge was made.
		/// </summary>
		public bool HelpForce(Force force) {
			Vector target = this.soldierForce_;
			// A force with type_ 1 is compared against enemyForce_; any other type uses
			// soldierForce_.
			if (force.type_ == 1) {
				target = this.enemyForce_;
			}
			int[] states = new int[target.Size()];
			for (int i = 0; i < target.Size(); i++) {
				Force f = (Force)target.ElementAt(i);
				// states counts ranged humans. It also counts melee humans that are last in the
				// force or followed by another melee human. A melee human followed by a non-melee
				// one is not counted.
				for (int j = 0; j < f.humans_.Size(); j++) {
					Human human = (Human)f.humans_.ElementAt(j);
					Character c = human.GetCharacter();
					if (c.GetAttackRange() >= 2) {
						states[i]++;
						continue;
					}
					if (j < f.humans_.Size() - 1) {
						Human human2 = (Human)f.humans_.ElementAt(j + 1);
						Character c2 = human2.GetCharacter();
						if (c2.GetAttackRange() != 1) {
							continue;
						}
					}
					states[i]++;
				}
			}
			int maxState = 0;
			int maxStateNum = 0;
			int maxForce = -1;
			for (int i = 0; i < states.Length; i++) {
				Force f = (Force)target.ElementAt(i);
				// Score = states * 1000 + size * 10 + (10 - row distance). For example, states 3,
				// 4 humans and a yi_ gap of 2 give 3000 + 40 + 8 = 3048. The first force with the
				// highest positive score wins.
				int forceState = states[i] * 1000 + f.humans_.Size() * 10 + (10 - java.lang.JMath.Abs(f.yi_ - force.yi_));
				if (maxState < forceState) {
					maxState = forceState;
					maxStateNum = states[i];
					maxForce = i;
				}
			}
			if (maxForce == -1) {
				return false;
			}
			int destIndex = target.IndexOf(force);
			if (maxForce == destIndex) {
				return false;
			}
			// Half the difference in states. A gap of 1 rounds to 0, so forces that are nearly
			// equal are left alone.
			int moveNum = (maxStateNum - states[destIndex]) / 2;
			if (moveNum <= 0) {
				return false;
			}
			this.MergeForce((Force)target.ElementAt(maxForce), force, moveNum, ClampMin((states[maxForce] - states[destIndex]) / moveNum, 1));
			return true;
		}
		/// <summary>
		/// Moves every human of src into dest, points each one's force_ at dest, then removes src
		/// from both force lists; RemoveElement on a list without src leaves it unchanged.
		/// </summary>
		public void MergeForce(Force src, Force dest, int num, int step) {
			for (int i = 0; i < src.humans_.Size(); i++) {
				Human h = (Human)src.humans_.ElementAt(i);
				h.force_ = dest;
				dest.humans_.AddElement(h);
			}
			this.soldierForce_.RemoveElement(src);
			this.enemyForce_.RemoveElement(src);
		}
		/// <summary>
		/// Total stock of one item over all map chips returned by GetMapChips with bit 19 set.
		/// </summary>
		public int GetAllStock(int itemId) {
			int num = 0;
			MapChip[] mapchip = this.map_.GetMapChips(1 << 19);
			for (int i = 0; i < mapchip.Length; i++) {
				num += mapchip[i].GetStock(itemId);
			}
			return num;
		}
		/// <summary>
		/// Fills the reused getAllStock_tmp array, sized to itemData_, with the per-item sum over
		/// the same chips. It is zeroed on each call, and the returned array is shared, so it is
		/// overwritten by the next call.
		/// </summary>
		public int[] GetAllStock() {
			if (this.getAllStock_tmp == null) {
				this.getAllStock_tmp = new int[this.itemData_.Length];
			}
			for (int i = 0; i < this.getAllStock_tmp.Length; i++) {
				this.getAllStock_tmp[i] = 0;
			}
			MapChip[] stocks = this.map_.GetMapChips(1 << 19);
			for (int i = 0; i < stocks.Length; i++) {
				MapChip stock = stocks[i];
				int[] s = stock.GetStocks();
				for (int j = 0; j < s.Length; j++) {
					this.getAllStock_tmp[j] += s[j];
				}
			}
			return this.getAllStock_tmp;
		}
		/// <summary>
		/// Sum of all entries; a null array counts as 0.
		/// </summary>
		public int GetStockTotal(int[] stock) {
			if (stock == null) {
				return 0;
			}
			int ret = 0;
			for (int i = 0; i < stock.Length; i++) {
				ret += stock[i];
			}
			return ret;
		}
		/// <summary>
		/// Index of the first entry equal to key, or -1 when the array is null or has no match.
		/// </summary>
		public static int SearchInteger(int[] array, int key) {
			if (array == null) {
				return -1;
			}
			for (int i = 0; i < array.Length; i++) {
				if (array[i] == key) {
					return i;
				}
			}
			return -1;
		}
		public Human SearchHuman(int chara) {
			return this.SearchHuman(chara, this.humans_);
		}
		public Human SearchHuman(int chara, Vector humans) {
			int index = this.SearchHumanIndex(chara, humans);
			if (index == -1) {
				return null;
			}
			return (Human)humans.ElementAt(index);
		}
		public int SearchHumanIndex(int chara) {
			return this.SearchHumanIndex(chara, this.humans_);
		}
		/// <summary>
		/// Linear search by characterIndex_. Returns the first match, or -1, which the SearchHuman
		/// overloads turn into null.
		/// </summary>
		public int SearchHumanIndex(int chara, Vector humans) {
			for (int i = 0; i < humans.Size(); i++) {
				Human human = (Human)humans.ElementAt(i);
				if (human.characterIndex_ == chara) {
					return i;
				}
			}
			return -1;
		}
		public DispatchTeam SearchDispatchTeam(int type) {
			for (int i = 0; i < this.dispatchTeam_.Size(); i++) {
				DispatchTeam team = (DispatchTeam)this.dispatchTeam_.ElementAt(i);
				if (team.type_ == type) {
					return team;
				}
			}
			return null;
		}
		/// <summary>
		/// Returns the first team whose bit 1 &lt;&lt; type_ passes BitUtil.Check against typeBits,
		/// so one call can accept several team types.
		/// </summary>
		public DispatchTeam SearchDispatchTeamBits(int typeBits) {
			for (int i = 0; i < this.dispatchTeam_.Size(); i++) {
				DispatchTeam team = (DispatchTeam)this.dispatchTeam_.ElementAt(i);
				if (BitUtil.Check(typeBits, 1 << team.type_)) {
					return team;
				}
			}
			return null;
		}
		public DispatchTeam SearchDispatchTeamPos(int x, int y) {
			for (int i = 0; i < this.dispatchTeam_.Size(); i++) {
				DispatchTeam team = (DispatchTeam)this.dispatchTeam_.ElementAt(i);
				if (team.toX_ == x && team.toY_ == y) {
					return team;
				}
			}
			return null;
		}
		/// <summary>
		/// member_ holds boxed character indices, so each one is unboxed before comparing with
		/// chara.
		/// </summary>
		public DispatchTeam SearchDispatchTeamMember(int chara) {
			for (int i = 0; i < this.dispatchTeam_.Size(); i++) {
				DispatchTeam team = (DispatchTeam)this.dispatchTeam_.ElementAt(i);
				for (int j = 0; j < team.member_.Size(); j++) {
					if (((java.lang.JInteger)team.member_.ElementAt(j)).IntValue() == chara) {
						return team;
					}
				}
			}
			return null;
		}
		/// <summary>
		/// Completes a team built by a Start...Explorer method. The caller must already have set
		/// type_, toId_ and member_, because GetExploreData and the cost, leader and member flags
		/// all depend on them.
		/// </summary>
		private void StartExploreGroupAfter(DispatchTeam team, long startPoint) {
			team.mode_ = DispatchTeam.MODE_READY;
			int maxPower = 0;
			int cost = 0;
			for (int i = 0; i < team.member_.Size(); i++) {
				int chara = ((java.lang.JInteger)team.member_.ElementAt(i)).IntValue();
				Character c = this.characters_[chara];
				cost += c.GetExploreCost();
				c.captured_ = false;
				int power = c.GetExplorePower();
				// Strict comparison, so among equal explore powers the earliest member stays
				// leader.
				if (maxPower < power) {
					maxPower = power;
					team.leader_ = chara;
				}
				Human human = this.SearchHuman(c.id_);
				if (human == null) {
					continue;
				}
				// Members already on the map are restored to full HP and their carried stock is
				// emptied before departure.
				human.hp_ = c.GetHP();
				if (human.stock_ != null) {
					for (int j = 0; j < human.stock_.Length; j++) {
						human.stock_[j] = 0;
					}
				}
			}
			team.exploreProgress_ = startPoint;
			ExploreData data = team.GetExploreData();
			team.exploreRandomEvent_ = new Vector();
			// Unless the explore data passes Check(8), up to four random events are planned. They
			// are spaced by explore power times GetRandomEventWait, starting from startPoint.
			// Planning stops once a point reaches GetExploreMax.
			if (!data.Check(8)) {
				long ep = team.exploreProgress_;
				for (int i = 0; i < 4; i++) {
					ep += team.GetExplorePower() * DispatchTeam.GetRandomEventWait();
					if (ep >= data.GetExploreMax()) {
						break;
					}
					// Progress as a whole percentage; e.g. 250 out of a maximum of 1000 gives 25.
					long ratio = ep * 100L / data.GetExploreMax();
					bool isAdd = true;
					for (int j = 0; j < team.exploreRandomEvent_.Size(); j++) {
						long ev = ((java.lang.JLong)team.exploreRandomEvent_.ElementAt(j)).LongValue();
						if (ev == ratio) {
							isAdd = false;
						}
					}
					for (int j = 0; j < data.children_.Size(); j++) {
						ExploreData child = (ExploreData)data.children_.ElementAt(j);
						// A point whose percentage equals a child's research_ value is not added,
						// so a planned event does not land on the same value as a child entry.
						if (child.research_ == ratio) {
							isAdd = false;
						}
					}
					if (isAdd) {
						team.exploreRandomEvent_.AddElement(new java.lang.JLong(ep));
					}
				}
			}
			this.SubMoney(cost);
			this.AddReport(1, 1, cost);
			// save_.ints[27] keeps the leader of the most recently started team.
			this.save_.ints[27] = team.leader_;
			if (CheckAlreadyEvent(EVENT_EXPLORE_START_ONLY)) {
				this.ExecEvent(EVENT_START_STUDY_GROUP, team.GetExploreData().GetPlaceName());
			}
			this.dispatchTeam_.AddElement(team);
			int[] members = null;
			// The flag array is chosen by explore data type_ (1, 2 or 0). It is cleared, then each
			// member's character index is set to 1.
			if (data.type_ == 1) {
				members = this.exploreBlockMember_;
			}
			else if (data.type_ == 2) {
				members = this.exploreMapChipMember_;
			}
			else if (data.type_ == 0) {
				members = this.explorePlanetMember_;
			}
			for (int i = 0; i < members.Length; i++) {
				members[i] = 0;
			}
			for (int i = 0; i < team.member_.Size(); i++) {
				int chara = ((java.lang.JInteger)team.member_.ElementAt(i)).IntValue();
				members[chara] = 1;
			}
		}
		/// <summary>
		/// Sends the listed characters to explore a planet. The planet's new flag is cleared, and
		/// members on the map are routed to the first chip in modelTable_[12].
		/// </summary>
		public void StartPlanetExplorer(PlanetData colony, int[] list, long startPoint) {
			DispatchTeam team = new DispatchTeam();
			team.type_ = DispatchTeam.TYPE_PLANET;
			team.toId_ = colony.id_;
			this.newPlanets_[colony.id_] = false;
			MapChip target = (MapChip)this.map_.modelTable_[12].FirstElement();
			for (int i = 0; i < list.Length; i++) {
				Character c = this.characters_[list[i]];
				c.ChangeState(4);
				team.member_.AddElement(new java.lang.JInteger(c.id_));
				Human h = this.SearchHuman(c.id_);
				if (h != null) {
					h.ClearQueue();
					h.ClearScript();
					h.WorkEnd();
					// Members move at no less than speed 4, even if their own move speed is lower.
					int speed = 4;
					if (speed < h.GetMoveSpeed()) {
						speed = h.GetMoveSpeed();
					}
					// Queued in order: state 1, walk to the target cell centre, then state 10 on
					// arrival.
					h.AddCommandState(1);
					h.AddCommandMoveRoute(GetCellCenter(target.xi_, target.yi_), speed, 0);
					h.AddCommandState(10);
				}
			}
			this.StartExploreGroupAfter(team, startPoint);
		}
		/// <summary>
		/// Sends a team to a map block. toId_ packs the block as xi &lt;&lt; 8 | yi; e.g. block (3,
		/// 5) gives 773. This is the same packing SearchExploreData uses for block places.
		/// </summary>
		public void StartBlockExplorer(int xi, int yi, int[] list, long startPoint) {
			DispatchTeam team = new DispatchTeam();
			team.type_ = DispatchTeam.TYPE_BLOCK;
			team.toId_ = xi << 8 | yi;
			team.toX_ = xi;
			team.toY_ = yi;
			for (int i = 0; i < list.Length; i++) {
				Character c = this.characters_[list[i]];
				c.ChangeState(4);
				team.member_.AddElement(new java.lang.JInteger(c.id_));
				Human h = this.SearchHuman(c.id_);
				if (h != null) {
					h.ClearQueue();
					h.ClearScript();
					h.WorkEnd();
					int speed = 4;
					if (speed < h.GetMoveSpeed()) {
						speed = h.GetMoveSpeed();
					}
					// Unlike the planet case, state 1 is set at once here rather than queued.
					// Arriving members enter state 13.
					h.ChangeState(1);
					MapChip mchip = this.map_.GetMapChipFromBlock(team.toX_, team.toY_);
					// Members walk to the cell one step right and one step down from the block's
					// map chip.
					h.AddCommandMoveRoute(GetCellCenter(mchip.xi_ + 1, mchip.yi_ + 1), speed, 0);
					h.AddCommandState(13);
				}
			}
			this.StartExploreGroupAfter(team, startPoint);
		}
		public void StartMapChipExplorer(int xi, int yi, int[] list, long startPoint) {
			DispatchTeam team = new DispatchTeam();
			team.type_ = DispatchTeam.TYPE_MAPCHIP;
			// mapchips_ is indexed [yi][xi], and the team target is that chip's model id.
			team.toId_ = this.map_.mapchips_[yi][xi].GetModelId();
			team.toX_ = xi;
			team.toY_ = yi;
			for (int i = 0; i < list.Length; i++) {
				Character c = this.characters_[list[i]];
				c.ChangeState(4);
				team.member_.AddElement(new java.lang.JInteger(c.id_));
				Human h = this.SearchHuman(c.id_);
				if (h != null) {
					h.ClearQueue();
					h.ClearScript();
					h.WorkEnd();
					int speed = 4;
					if (speed < h.GetMoveSpeed()) {
						speed = h.GetMoveSpeed();
					}
					h.ChangeState(1);
					h.AddCommandMoveRoute(GetCellCenter(xi, yi), speed, 0);
					h.AddCommandState(13);
				}
			}
			this.StartExploreGroupAfter(team, startPoint);
		}
		/// <summary>
		/// Scores every chip returned for bit 22 by five times the number of type 5 humans assigned
		/// to it, minus its sightseeing value. For example, 3 guests and sightseeing 8 give 7. The
		/// chips and scores are then passed to AdjustMapChip.
		/// </summary>
		public MapChip[] GetHotels() {
			MapChip[] hotels = this.map_.GetMapChips(1 << 22);
			int[] sCount = new int[hotels.Length];
			for (int i = 0; i < this.humans_.Size(); i++) {
				Human human = (Human)this.humans_.ElementAt(i);
				if (human.type_ != 5) {
					continue;
				}
				for (int j = 0; j < hotels.Length; j++) {
					if (human.hotel_ == hotels[j]) {
						++sCount[j];
					}
				}
			}
			for (int i = 0; i < sCount.Length; i++) {
				sCount[i] = sCount[i] * 5 - hotels[i].GetSightseeing();
			}
			return this.AdjustMapChip(hotels, sCount);
		}
		/// <summary>
		/// Picks the linked space port with the lowest score. The score is the first value from
		/// GetNearNeighborNode divided by 10, plus ten times the type 5 queue; e.g. 120 and a queue
		/// of 2 give 32. Returns null when there is none.
		/// </summary>
		public MapChip GetSpacePort(int xi, int yi) {
			int[][][] route = this.map_.GetRouteMap(xi, yi);
			MapChip[] spaceport = this.map_.GetMapChips(1 << 21);
			spaceport = this.AdjustLinkedMapChip(spaceport, route, false);
			int[] spaceportMin = new int[spaceport.Length];
			for (int i = 0; i < spaceport.Length; i++) {
				spaceportMin[i] = 2147483647;
				MapChip m = spaceport[i];
				int queue = this.GetQueueNum(m.xi_, m.yi_, 5);
				int[] route2 = this.GetNearNeighborNode(route, m.xi_, m.yi_);
				spaceportMin[i] = 0;
				spaceportMin[i] += route2[0] / 10;
				spaceportMin[i] += queue * 10;
			}
			int minValue = 2147483647;
			MapChip c = null;
			for (int i = 0; i < spaceportMin.Length; i++) {
				if (spaceportMin[i] < minValue) {
					minValue = spaceportMin[i];
					c = spaceport[i];
				}
			}
			return c;
		}
		/// <summary>
		/// Draws a menu entry with an optional highlight and cursor sprite. Returns the shared
		/// drawCommand_tmp as {x, y, width, height} of the highlight box, for hit testing. With
		/// margin 4, text width 50 and height 12, the box is 58 by 14.
		/// </summary>
		public int[] DrawCommand(Graphics g, string str, float x, float y, int anchor, bool active, int margin, bool cursor, FormBase form, int frame) {
			Font font = g.GetFont(null);
			float strWidth = font.StringWidthF(str);
			int strHeight = font.GetHeight();
			float[] pos = Graphics.GetAnchorPositionF(x, y, strWidth, strHeight, anchor);
			int color = g.GetColor();
			if (active) {
				g.SetColor(Graphics.GetColorOfRGB(175, 175, 255));
				g.FillRect(pos[0] - margin, pos[1] - 1f, strWidth + margin * 2, strHeight + 2);
			}
			// The caller's colour is restored before drawing the text, so the highlight colour
			// does not leak into the string or later drawing.
			g.SetColor(color);
			g.DrawString(str, pos[0], pos[1]);
			// The cursor is drawn only while form is the top form; its frame wraps through the
			// sprite's frame count.
			if (cursor && this.IsTopForm(form)) {
				this.resCom_.DrawSeb(g, pos[0] + strWidth + margin + 7f, pos[1] + 6f, 0, frame % this.resCom_.seb[0].GetMaxFrame());
			}
			this.drawCommand_tmp[0] = (int)(pos[0] - margin);
			this.drawCommand_tmp[1] = (int)(pos[1] - 1f);
			this.drawCommand_tmp[2] = (int)strWidth + margin * 2;
			this.drawCommand_tmp[3] = strHeight + 2;
			return this.drawCommand_tmp;
		}
		public int[] DrawCommand(Graphics g, string str, float x, float y, int anchor, bool active, int margin, bool cursor, FormBase form, int frame, TextFormat lf) {
			Font font = g.GetFont(null);
			int oldSize = -1;
			float px = 0f;
			float py = 0f;
			// In non-Japanese languages a TextFormat may change the font size and the position.
			// The size is changed only for measuring width and is restored before the height is
			// read.
			if (!Language.Japanese() && lf != null) {
				if (lf.GetFont() != -1 && lf.GetFont() != font.GetSize()) {
					oldSize = font.GetSize();
					font.SetSize(lf.GetFont());
				}
				px = lf.GetX(x);
				py = lf.GetY(y);
				// px and py hold the TextFormat offset relative to x and y. The highlight and
				// cursor are shifted by it, but the returned box is not.
				px -= x;
				py -= y;
			}
			float strWidth = font.StringWidthF(str);
			if (oldSize != -1) {
				font.SetSize(oldSize);
			}
			int strHeight = font.GetHeight();
			float[] pos = Graphics.GetAnchorPositionF(x, y, strWidth, strHeight, anchor);
			int color = g.GetColor();
			if (active) {
				g.SetColor(Graphics.GetColorOfRGB(175, 175, 255));
				g.FillRect(pos[0] - margin + (int)px, pos[1] - 1f + (int)py, strWidth + margin * 2, strHeight + 2);
			}
			g.SetColor(color);
			g.DrawString(lf, str, pos[0], pos[1]);
			if (cursor && this.IsTopForm(form)) {
				this.resCom_.DrawSeb(g, pos[0] + strWidth + margin + 7f + (int)px, pos[1] + 6f + (int)py, 0, frame % this.resCom_.seb[0].GetMaxFrame());
			}
			this.drawCommand_tmp[0] = (int)(pos[0] - margin);
			this.drawCommand_tmp[1] = (int)(pos[1] - 1f);
			this.drawCommand_tmp[2] = (int)strWidth + margin * 2;
			this.drawCommand_tmp[3] = strHeight + 2;
			return this.drawCommand_tmp;
		}
		/// <summary>
		/// Variant with a fixed box width w centred on x. The highlight, cursor position and
		/// returned box ignore the text width.
		/// </summary>
		public int[] DrawCommand(Graphics g, string str, float x, float y, float w, int anchor, bool active, bool cursor, FormBase form, int frame) {
			Font font = g.GetFont(null);
			int strHeight = font.GetHeight();
			float strWidth = font.StringWidthF(str);
			float[] pos = Graphics.GetAnchorPositionF(x, y, strWidth, strHeight, anchor);
			int color = g.GetColor();
			if (active) {
				g.SetColor(Graphics.GetColorOfRGB(175, 175, 255));
				g.FillRect(x - w / 2f, pos[1] - 1f, w, strHeight + 2);
			}
			g.SetColor(color);
			g.DrawString(str, pos[0], pos[1]);
			if (cursor && this.IsTopForm(form)) {
				this.resCom_.DrawSeb(g, x + w / 2f + 7f, pos[1] + 6f, 0, frame % this.resCom_.seb[0].GetMaxFrame());
			}
			this.drawCommand_tmp[0] = (int)(x - w / 2f);
			this.drawCommand_tmp[1] = (int)(pos[1] - 1f);
			this.drawCommand_tmp[2] = (int)w;
			this.drawCommand_tmp[3] = strHeight + 2;
			return this.drawCommand_tmp;
		}
		/// <summary>
		/// Loads the resources for battle field index only when they are not already loaded. A null
		/// resource forces a reload even if the index matches.
		/// </summary>
		public void LoadBattleField(int index) {
			if (this.resBattleField_ == null) {
				this.loadedBattleField_ = -1;
			}
			if (this.loadedBattleField_ == index) {
				return;
			}
			if (this.resBattleField_ != null) {
				this.resBattleField_.Dispose();
			}
			this.resBattleField_ = null;
			// Reset before loading, so if construction or Load throws, the index stays -1 and the
			// next call tries again.
			this.loadedBattleField_ = -1;
			this.resBattleField_ = new ResourceManager("img" + index + ".inf", "seb.inf", null, null, null, null, null);
			this.resBattleField_.Load(RecordStore.ReadRecord(1, 11), 3);
			this.loadedBattleField_ = index;
		}
		/// <summary>
		/// Linear search of exploreTree_ by type and place. A -1 in either argument returns null
		/// without searching.
		/// </summary>
		public ExploreData SearchExploreData(int type, int place) {
			if (type == -1 || place == -1) {
				return null;
			}
			for (int i = 0; i < this.exploreTree_.Length; i++) {
				if (this.exploreTree_[i].type_ == type && this.exploreTree_[i].place_ == place) {
					return this.exploreTree_[i];
				}
			}
			return null;
		}
		public ExploreData SearchExploreData(int type, int blockX, int blockY) {
			return this.SearchExploreData(type, blockX << 8 | blockY);
		}
		public int GetResidentTotal() {
			int num = 0;
			for (int i = 0; i < this.characters_.Length; i++) {
				if (this.characters_[i].CheckResident()) {
					num++;
				}
			}
			return num;
		}
		public int GetMainBGM() {
			return 1 + this.save_.ints[28];
		}
		/// <summary>
		/// Each material row is {item id, amount}. Every row is checked, and any shortfall in the
		/// workshop makes the result false.
		/// </summary>
		public bool CheckPlantMaterial(MapChip workshop, ItemData item) {
			if (item == null) {
				return false;
			}
			bool result = true;
			int[][] materials = item.materials_;
			for (int i = 0; i < materials.Length; i++) {
				if (workshop.GetStock(materials[i][0]) < materials[i][1]) {
					result = false;
				}
			}
			return result;
		}
		/// <summary>
		/// Percentage of blockInfo_ cells equal to 2. Both counters start at -1 before the scan;
		/// e.g. 100 cells with 51 marked 2 give 50 * 100 / 99 = 50.
		/// </summary>
		public int GetPlanetCultivationRatio() {
			int total = -1;
			int num = -1;
			for (int yi = 0; yi < this.map_.blockInfo_.Length; yi++) {
				for (int xi = 0; xi < this.map_.blockInfo_[yi].Length; xi++) {
					if (this.map_.blockInfo_[yi][xi] == 2) {
						num++;
					}
					total++;
				}
			}
			return num * 100 / total;
		}
		public int GetPlanetLevel() {
			// One level per ten percent; e.g. 57 gives level 5.
			return this.GetPlanetCultivationRatio() / 10;
		}
		public string GetPlanetLevelName() {
			string[] name = new string[] { "\u539f\u59cb", "\u539f\u59cb\u60d1\u661f", "\u767a\u5c55\u60d1\u661f", "\u6587\u660e\u60d1\u661f" };
			// The level is clamped to the last of the four names, so every level of 3 or above
			// uses the last name.
			return name[ClampMax(this.GetPlanetLevel(), name.Length - 1)];
		}
		/// <summary>
		/// Adds the same amount to the [type][index] slot of every entry in recordReports_.
		/// </summary>
		public void AddReport(int type, int index, int add) {
			for (int i = 0; i < this.recordReports_.Length; i++) {
				this.recordReports_[i][type][index] += add;
			}
		}
		/// <summary>
		/// Builds an enemy count per character index from a JRandom seeded with level. Characters
		/// with positive ratio_ are bucketed by ratio_ / 5.
		/// </summary>
		public int[] InfinityEnemyGenerator(int level) {
			JRandom random = new JRandom(level);
			// Level 3 gives max = 10 + (3 + 1 + 2) * 5 = 40. Each bucket then draws 40 / 3 + 1 =
			// 14 picks, with bucket 0 capped at 10.
			int max = 10 + (level + 1 + level / 3 * 2) * 5;
			Vector[] set = new Vector[3];
			for (int i = 0; i < set.Length; i++) {
				set[i] = new Vector();
			}
			for (int i = 0; i < this.characters_.Length; i++) {
				if (this.characters_[i].ratio_ <= 0) {
					continue;
				}
				int index = this.characters_[i].ratio_ / 5;
				set[index].AddElement(new java.lang.JInteger(i));
			}
			int[] enemies = new int[this.characters_.Length];
			for (int i = 0; i < set.Length; i++) {
				Vector v = set[i];
				int num = max / 3 + 1;
				if (i == 0) {
					num = ClampMax(num, 10);
				}
				for (int j = 0; j < num; j++) {
					int k = java.lang.JMath.Abs(random.NextInt() % v.Size());
					int index = ((java.lang.JInteger)v.ElementAt(k)).IntValue();
					++enemies[index];
				}
			}
			return enemies;
		}
		/// <summary>
		/// Splits left..right into max equal slots separated by padding. Returns the shared array
		/// {start, end} for slot index. For example, 0..100 with padding 5 and max 3 gives width
		/// 30, and index 1 gives {35, 65}.
		/// </summary>
		public int[] GetEvenlyDivisionArea(int left, int right, int padding, int index, int max) {
			int width = (right - left - padding * (max - 1)) / max;
			this.getEvenlyDivisionArea_tmp_[0] = left + index * (width + padding);
			this.getEvenlyDivisionArea_tmp_[1] = left + index * (width + padding) + width;
			return this.getEvenlyDivisionArea_tmp_;
		}
		/// <summary>
		/// On screens narrower than 240 plus both side widths, drawing is scaled to fit; e.g. width
		/// 200 with side width 20 gives scale 160 / 240. Must be paired with EndTempRender, which
		/// undoes the pushes in reverse order under the same width test.
		/// </summary>
		public Graphics BeginTempRender(Graphics g) {
			GameView game = GameView.GetInstance();
			int hw = game.GetSideSoftWidth();
			if (game.GetGameWidth() >= 240 + hw * 2) {
				return g;
			}
			int sx = game.GetSideSoftWidth();
			int sy = game.GetGameHeight();
			float scale = (game.GetGameWidth() - hw * 2) / 240f;
			g.PushMatrix(Matrix.ScaleTemporary(scale, scale, 0f, 0f));
			g.BeginLocalCoordination(ref sx, ref sy);
			g.PushOrigin(-(int)(game.GetSideSoftWidth() * scale), -(int)(game.GetGameHeight() * scale), false);
			return g;
		}
		public Graphics EndTempRender(Graphics g, int height) {
			GameView game = GameView.GetInstance();
			int hw = game.GetSideSoftWidth();
			if (game.GetGameWidth() >= 240 + hw * 2) {
				return g;
			}
			g.PopOrigin();
			g.EndLocalCoordination();
			g.PopMatrix();
			return g;
		}
		/// <summary>
		/// Sprite rows hold the image index at [1] (negative rows are skipped), source x and y at
		/// [2] and [3], source size at [4] and [5], and draw offset at [6] and [7]. A width or
		/// height of -1 keeps the source size.
		/// </summary>
		public void DrawSebScale(Graphics g, int x, int y, Seb seb, int frame, int width, int height) {
			ResourceManager res = seb.GetManager();
			int[][] s = seb.GetSprites(frame);
			for (int i = 0; i < s.Length; i++) {
				if (s[i][1] < 0) {
					continue;
				}
				int w = width;
				int h = height;
				if (w == -1) {
					w = s[i][4];
				}
				if (h == -1) {
					h = s[i][5];
				}
				Image im = res.img[s[i][1]];
				g.DrawScaledImage(im, x + s[i][6], y + s[i][7], w, h, s[i][2], s[i][3], s[i][4], s[i][5]);
			}
		}
		/// <summary>
		/// Like the previous overload, but the source rectangle can also be overridden; each -1
		/// argument falls back to the sprite's own value.
		/// </summary>
		public void DrawSebScale(Graphics g, int x, int y, int width, int height, Seb seb, int frame, int sx, int sy, int swidth, int sheight) {
			ResourceManager res = seb.GetManager();
			int[][] s = seb.GetSprites(frame);
			for (int i = 0; i < s.Length; i++) {
				if (s[i][1] < 0) {
					continue;
				}
				int w = width == -1 ? s[i][4] : width;
				int h = height == -1 ? s[i][5] : height;
				int xx = sx == -1 ? s[i][2] : sx;
				int yy = sy == -1 ? s[i][3] : sy;
				int ww = swidth == -1 ? s[i][4] : swidth;
				int hh = sheight == -1 ? s[i][5] : sheight;
				Image im = res.img[s[i][1]];
				g.DrawScaledImage(im, x + s[i][6], y + s[i][7], w, h, xx, yy, ww, hh);
			}
		}
		/// <summary>
		/// Draws only the single sprite row given by line in frame, using the same -1 fallbacks.
		/// </summary>
		public void DrawSebScale(Graphics g, int x, int y, int width, int height, Seb seb, int frame, int line, int sx, int sy, int swidth, int sheight) {
			ResourceManager res = seb.GetManager();
			int[][] s = seb.GetSprites(frame);
			int[] s2 = seb.GetSprite(frame, line);
			if (s2[1] < 0) {
				return;
			}
			int w = width == -1 ? s2[4] : width;
			int h = height == -1 ? s2[5] : height;
			int xx = sx == -1 ? s2[2] : sx;
			int yy = sy == -1 ? s2[3] : sy;
			int ww = swidth == -1 ? s2[4] : swidth;
			int hh = sheight == -1 ? s2[5] : sheight;
			Image im = res.img[s2[1]];
			g.DrawScaledImage(im, x + s2[6], y + s2[7], w, h, xx, yy, ww, hh);
		}
		/// <summary>
		/// Working unit for Arrange: the humans placed together and their summed offense_ and
		/// defense_, with damage_ as their product, used for sorting.
		/// </summary>
		private class Group {
			public int offense_;
			public int defense_;
			public int damage_;
			public Vector humans_ = new Vector();
		}
	}
}
