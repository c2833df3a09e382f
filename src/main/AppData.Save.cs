using data;
using game;
using java.io;
using java.lang;
using java.util;
using kairo.unity.io;
using kairo.unity.ui;
using kairo.unity.util;

namespace main {
	public partial class AppData {
		private static AppData instance_;
		public static JRandom random = new JRandom((int)JSystem.CurrentTimeMillis());

		/// <summary>
		/// Neighbour offsets {dx, dy} in the order up, right, down, left (as MapChip.MergeAround).
		/// </summary>
		public static int[][] DIRECT1 = { new int[] { 0, -1 }, new int[] { 1, 0 }, new int[] { 0, 1 }, new int[] { -1, 0 } };

		/// <summary>
		/// Every music track PlayBgm stops before another: title, main 1-3 and battle.
		/// </summary>
		public static int[] BGM = { RESSOUND_SND_TITLE, RESSOUND_SND_MAIN1, RESSOUND_SND_MAIN2, RESSOUND_SND_MAIN3, RESSOUND_SND_BATTLE };

		/// <summary>
		/// Report rows by REPORT_* index, and whether a row shows income (REPORTFLAG_IN) or expense
		/// (REPORTFLAG_OUT). The report draws row 7 as the total of both.
		/// </summary>
		public static string[] REPORTTEXT = { "商品", "探索", "建築", "維持費", "レベルアップ", "開発", "その他", "来客", "研究" };
		public static int[] REPORTFLAGS = { 1, 3, 2, 2, 2, 2, 3, 3, 1 };

		/// <summary>
		/// Settings: the upload server and the site both point at this machine.
		/// </summary>
		public static string URL = "http://localhost/";
		public static string SITE_URL = "http://localhost/";

		/// <summary>
		/// Soft-key captions by SOFT_* id, filled by the boot loader.
		/// </summary>
		public static string[] softLabels_;
		public static bool versionVisible_;

		public ChipModel[] chipModels_;
		public Canvas canvas_;
		public int scriptArgExploreEvent_ = -1;
		public int scriptArgCharacter_ = -1;

		public Vector effect_;
		public Vector popupMessages_;
		public Vector bullets_;
		public Vector destructSmokes_;
		public Vector soldierForce_;
		public Vector enemyForce_;

		private int[] getIsometricView_tmp;
		private int[] getCellCenter_tmp;
		private int[] getCellLocation_tmp;
		private int[] transformTopView_tmp;
		private int[] transformIsometricView_tmp;
		private int[] crossPointTmp_;
		private int[][] crossPoint2Tmp_;
		private int[] rotatePoint_tmp;
		private int[] getEvenlyDivisionArea_tmp_;
		private int[] drawCommand_tmp;
		private int[] tmpInt4_;

		/// <summary>
		/// Defaults of a new save_: no item in development (20), no talk hero (27), rocket range 0
		/// and capacity 3, the item notice after 20 updates, normal battle speed.
		/// </summary>
		public static Property[] defSaveP_ = { new Property(new Property[0], new int[0], new long[0], new string[0], new sbyte[0][]) };
		public static int[] defSaveI_ = MakeDefSaveI();
		public static long[] defSaveL_ = { 5000 };
		public static string[] defSaveS_ = { "" };
		public static sbyte[][] defSaveB_ = JTool.MakeArray<sbyte[][]>(new int[] { SAVEB_END, 0 });

		private static int[] MakeDefSaveI() {
			int[] ints = new int[SAVEI_END];
			ints[SAVEI_ROCKET_CAPACITY] = 3;
			ints[SAVEI_DEVELOP_ITEM] = -1;
			ints[SAVEI_UPDATEITEM_WAIT] = 20;
			ints[SAVEI_RIDE_TALK_CHARA] = -1;
			ints[SAVEI_BATTLE_SPEED] = 1;
			return ints;
		}

		private AppData() {
			canvas_ = Canvas.GetInstance();
			effect_ = new Vector();
			popupMessages_ = new Vector();
			bullets_ = new Vector();
			destructSmokes_ = new Vector();
			soldierForce_ = new Vector();
			enemyForce_ = new Vector();
			soldiers_ = new Vector();
			enemies_ = new Vector();
			battleLog_ = new Vector();
			containers_ = new Vector();
			getIsometricView_tmp = new int[2];
			getCellCenter_tmp = new int[2];
			getCellLocation_tmp = new int[2];
			transformTopView_tmp = new int[2];
			transformIsometricView_tmp = new int[2];
			crossPointTmp_ = new int[2];
			crossPoint2Tmp_ = new int[][] { new int[2], new int[2] };
			rotatePoint_tmp = new int[2];
			getEvenlyDivisionArea_tmp_ = new int[2];
			drawCommand_tmp = new int[4];
			tmpInt4_ = new int[4];
		}

		public static AppData GetInstance() {
			if (instance_ == null) {
				instance_ = new AppData();
			}
			return instance_;
		}

		// min wins when max is below it (an empty range, e.g. a list shorter than its window).
		public static int Clamp(int v, int min, int max) {
			return v > max ? (max < min ? min : max) : (v < min ? min : v);
		}

		public static long Clamp(long v, long min, long max) {
			return v > max ? (max < min ? min : max) : (v < min ? min : v);
		}

		public static int ClampMin(int v, int min) {
			return v < min ? min : v;
		}

		public static long ClampMin(long v, long min) {
			return v < min ? min : v;
		}

		public static int ClampMax(int v, int max) {
			return v > max ? max : v;
		}

		public static long ClampMax(long v, long max) {
			return v > max ? max : v;
		}

		/// <summary>
		/// "a,b,c" -> {a, b, c}; an empty cell gives int[0].
		/// </summary>
		public static int[] GetIntArray(string s) {
			if (s.Length == 0) {
				return new int[0];
			}
			string[] strs = StringUtil.Split(s, ",");
			int[] ary = new int[strs.Length];
			for (int i = 0; i < strs.Length; i++) {
				ary[i] = JInteger.ParseInt(strs[i]);
			}
			return ary;
		}

		/// <summary>
		/// Tables are authored dense with id == row index, so the list is already in place.
		/// </summary>
		public object[] AdjustDataList(object[] list, int dataKind) {
			return list;
		}

		/// <summary>
		/// One byte per entry; entries past the bin stay false.
		/// </summary>
		public bool[] SbyteArrayToBoolean(sbyte[] bin, int length) {
			bool[] ary = new bool[length];
			for (int i = 0; i < length && i < bin.Length; i++) {
				ary[i] = bin[i] != 0;
			}
			return ary;
		}

		/// <summary>
		/// Four bytes big-endian per entry; entries past the bin stay 0.
		/// </summary>
		public int[] SbyteArrayToInt(sbyte[] bin, int length) {
			int[] ary = new int[length];
			for (int i = 0; i < length && i * 4 + 3 < bin.Length; i++) {
				ary[i] = ((bin[i * 4] & 0xff) << 24) | ((bin[i * 4 + 1] & 0xff) << 16) | ((bin[i * 4 + 2] & 0xff) << 8) | (bin[i * 4 + 3] & 0xff);
			}
			return ary;
		}

		public static sbyte[] BooleanToSbyteArray(bool[] ary) {
			sbyte[] bin = new sbyte[ary.Length];
			for (int i = 0; i < ary.Length; i++) {
				bin[i] = (sbyte)(ary[i] ? 1 : 0);
			}
			return bin;
		}

		public static sbyte[] IntToSbyteArray(int[] ary) {
			sbyte[] bin = new sbyte[ary.Length * 4];
			for (int i = 0; i < ary.Length; i++) {
				bin[i * 4] = (sbyte)(ary[i] >> 24);
				bin[i * 4 + 1] = (sbyte)(ary[i] >> 16);
				bin[i * 4 + 2] = (sbyte)(ary[i] >> 8);
				bin[i * 4 + 3] = (sbyte)ary[i];
			}
			return bin;
		}

		/// <summary>
		/// A fresh game in the slot. characters_ must already be rebuilt from characterSource_;
		/// event 100 is left for the game screen to run.
		/// </summary>
		public void NewGame(int slot, string planetName) {
			currentSaveSlot_ = slot;
			sysSave_.ints[SYSSAVEI_CURRENT_SAVE] = slot;
			save_ = new Property(defSaveP_, defSaveI_, defSaveL_, defSaveS_, defSaveB_);
			save_.strs[SAVES_NAME] = planetName;

			JarInflater jar = new JarInflater(Storage.Read(3, false, "map.dat"));
			try {
				map_ = new Map();
				map_.LoadMap(JString.New(jar.GetData("map00.map")), mapBlockSource_);
			}
			finally {
				jar.Close();
			}
			map_.OpenBlock(INIT_OPEN_BLOCK_X, INIT_OPEN_BLOCK_Y);
			map_.UpdateFindMapChips();
			map_.UpdateFindBlock();
			map_.UpdateFindMapChips();
			map_.UpdateViewRange();
			map_.MakeBBViewList();

			int[] cursor;
			if (map_.modelTable_[CHIP_BASE].Size() > 0) {
				MapChip baseChip = (MapChip)map_.modelTable_[CHIP_BASE].FirstElement();
				cursor = GetCellCenter(baseChip.xi_, baseChip.yi_);
			}
			else {
				MapChip corner = map_.GetMapChipFromBlock(INIT_OPEN_BLOCK_X, INIT_OPEN_BLOCK_Y);
				cursor = GetCellCenter(corner.xi_ + 1, corner.yi_ + 1);
			}
			save_.ints[SAVEI_CURSOR_X] = cursor[0];
			save_.ints[SAVEI_CURSOR_Y] = cursor[1];

			// 最初の住人はキャンプする
			humans_ = new Vector();
			characters_[1].ChangeState(3);
			Human human = new Human(3, 1);
			int[] pos = GetCellCenter(FIRST_HUMAN_X, FIRST_HUMAN_Y);
			human.x_ = pos[0];
			human.y_ = pos[1];
			humans_.AddElement(human);
			human.ChangeState(1);
			human.Campout();

			eventNum_ = new int[eventData_.Length];
			delayEvents_ = new Vector();
			bullets_.RemoveAllElements();
			effect_.RemoveAllElements();
			popupMessages_.RemoveAllElements();
			destructSmokes_.RemoveAllElements();
			soldiers_.RemoveAllElements();
			enemies_.RemoveAllElements();
			battleLog_.RemoveAllElements();
			soldierForce_.RemoveAllElements();
			enemyForce_.RemoveAllElements();

			stock_ = new int[itemData_.Length];
			findItems_ = new bool[itemData_.Length];
			researchItems_ = new bool[itemData_.Length];
			makeEquips_ = new bool[itemData_.Length];
			newDevelops_ = new bool[itemData_.Length];
			for (int i = 0; i < itemData_.Length; i++) {
				stock_[i] = itemData_[i].initNum_;
				findItems_[i] = stock_[i] > 0;
			}
			techniqueLevel_ = new int[techniqueData_.Length];
			for (int i = 0; i < techniqueData_.Length; i++) {
				techniqueLevel_[i] = techniqueData_[i].initLevel_;
			}
			findChipModels_ = new bool[chipModels_.Length];
			haveChipModels_ = new int[chipModels_.Length];
			chipVisitorsTotal_ = new int[chipModels_.Length];
			newChipModels_ = new bool[chipModels_.Length];

			for (int i = 0; i < planetData_.Length; i++) {
				planetData_[i].NewGame();
			}
			newPlanets_ = new bool[planetData_.Length];
			for (int i = 0; i < battleFieldData_.Length; i++) {
				battleFieldData_[i].breedCount_ = 0;
				battleFieldData_[i].giveTimeCount_ = 0;
			}
			for (int i = 0; i < exploreData_.Length; i++) {
				exploreData_[i].executeCount_ = 0;
				exploreData_[i].exploreProgress_ = 0;
				exploreData_[i].find_ = false;
			}
			dispatchTeam_ = new Vector();
			containers_ = new Vector();
			recordReports_ = JTool.MakeArray<long[][][]>(new int[] { REPORTTERM_END, REPORTTYPE_END, REPORT_END });
			explorePlanetMember_ = new int[characters_.Length];
			exploreBlockMember_ = new int[characters_.Length];
			exploreMapChipMember_ = new int[characters_.Length];
		}

		public void SaveGame() {
			SaveGame(false);
		}

		/// <summary>
		/// Writes every bin LoadGame reads, in the order it reads them, then the record (1+slot,
		/// or 3+slot for the autosave) and the slot's entry in the system save.
		/// </summary>
		public void SaveGame(bool auto) {
			saveLine_ = 0;
			ByteArrayOutputStream os = new ByteArrayOutputStream();
			for (int i = 0; i < characters_.Length; i++) {
				characters_[i].Serialize(os);
			}
			save_.bins[SAVEB_CHARAS] = os.ToByteArray();
			saveLine_ = 1;
			os = new ByteArrayOutputStream();
			SerializeHumans(os, humans_);
			save_.bins[SAVEB_HUMANS] = os.ToByteArray();
			saveLine_ = 2;
			os = new ByteArrayOutputStream();
			map_.Serialize(os);
			save_.bins[SAVEB_MAP] = os.ToByteArray();
			saveLine_ = 3;
			save_.pros[SAVEP_EVENT_NUM].ints = eventNum_;
			os = new ByteArrayOutputStream();
			StreamUtil.WriteInt(os, bullets_.Size());
			for (int i = 0; i < bullets_.Size(); i++) {
				((Bullet)bullets_.ElementAt(i)).Serialize(os);
			}
			save_.bins[SAVEB_BULLETS] = os.ToByteArray();
			saveLine_ = 4;
			os = new ByteArrayOutputStream();
			SerializeStock(os, stock_);
			save_.bins[SAVEB_STOCK] = os.ToByteArray();
			save_.bins[SAVEB_FIND_ITEMS] = BooleanToSbyteArray(findItems_);
			save_.bins[SAVEB_RESEARCH_ITEMS] = BooleanToSbyteArray(researchItems_);
			save_.bins[SAVEB_MAKE_EQUIPS] = BooleanToSbyteArray(makeEquips_);
			save_.bins[SAVEB_TECHNIQUE_LEVEL] = IntToSbyteArray(techniqueLevel_);
			saveLine_ = 5;
			os = new ByteArrayOutputStream();
			StreamUtil.WriteInt(os, delayEvents_.Size());
			for (int i = 0; i < delayEvents_.Size(); i++) {
				((DelayEvent)delayEvents_.ElementAt(i)).Serialize(os);
			}
			save_.bins[SAVEB_DELAY_EVENTS] = os.ToByteArray();
			save_.bins[SAVEB_FIND_CHIPS] = BooleanToSbyteArray(findChipModels_);
			save_.bins[SAVEB_HAVE_CHIPS] = IntToSbyteArray(haveChipModels_);
			save_.bins[SAVEB_CHIP_VISITORS] = IntToSbyteArray(chipVisitorsTotal_);
			saveLine_ = 6;
			os = new ByteArrayOutputStream();
			StreamUtil.WriteInt(os, planetData_.Length);
			for (int i = 0; i < planetData_.Length; i++) {
				planetData_[i].Serialize(os);
			}
			save_.bins[SAVEB_COLONIES] = os.ToByteArray();
			saveLine_ = 7;
			os = new ByteArrayOutputStream();
			StreamUtil.WriteInt(os, battleFieldData_.Length);
			for (int i = 0; i < battleFieldData_.Length; i++) {
				battleFieldData_[i].Serialize(os);
			}
			save_.bins[SAVEB_BATTLE_FIELD] = os.ToByteArray();
			saveLine_ = 8;
			os = new ByteArrayOutputStream();
			StreamUtil.WriteInt(os, dispatchTeam_.Size());
			for (int i = 0; i < dispatchTeam_.Size(); i++) {
				((DispatchTeam)dispatchTeam_.ElementAt(i)).Serialize(os);
			}
			save_.bins[SAVEB_DISPATCH_TEAMS] = os.ToByteArray();
			saveLine_ = 9;
			os = new ByteArrayOutputStream();
			StreamUtil.WriteInt(os, exploreData_.Length);
			for (int i = 0; i < exploreData_.Length; i++) {
				exploreData_[i].Serialize(os);
			}
			save_.bins[SAVEB_EXPLORE_EVENT] = os.ToByteArray();
			saveLine_ = 10;
			os = new ByteArrayOutputStream();
			StreamUtil.WriteInt(os, containers_.Size());
			for (int i = 0; i < containers_.Size(); i++) {
				int[] datas = (int[])containers_.ElementAt(i);
				for (int k = 0; k < 4; k++) {
					StreamUtil.WriteInt(os, datas[k]);
				}
			}
			save_.bins[SAVEB_CONTAINERS] = os.ToByteArray();
			saveLine_ = 11;
			os = new ByteArrayOutputStream();
			for (int j = 0; j < recordReports_.Length; j++) {
				for (int k = 0; k < recordReports_[j].Length; k++) {
					for (int l = 0; l < recordReports_[j][k].Length; l++) {
						StreamUtil.WriteLong(os, recordReports_[j][k][l]);
					}
				}
			}
			save_.bins[SAVEB_RECORD] = os.ToByteArray();
			save_.bins[SAVEB_NEW_CHIP_MODELS] = BooleanToSbyteArray(newChipModels_);
			save_.bins[SAVEB_NEW_DEVELOPS] = BooleanToSbyteArray(newDevelops_);
			save_.bins[SAVEB_NEW_PLANETS] = BooleanToSbyteArray(newPlanets_);
			save_.bins[SAVEB_PLANET_EXPLORE_MEMBER] = IntToSbyteArray(explorePlanetMember_);
			save_.bins[SAVEB_BLOCK_EXPLORE_MEMBER] = IntToSbyteArray(exploreBlockMember_);
			save_.bins[SAVEB_MAPCHIP_EXPLORE_MEMBER] = IntToSbyteArray(exploreMapChipMember_);
			saveLine_ = 12;
			int slot = currentSaveSlot_;
			RecordStore.WriteRecord(RS_SYSTEM, (auto ? RSSYS_AUTO1 : RSSYS_SAVE1) + slot, save_.Save());
			saveLine_ = 13;
			sysSave_.ints[(auto ? SYSSAVEI_AUTO1_DATE : SYSSAVEI_SAVE1_DATE) + slot] = save_.ints[0] * 10000 + save_.ints[1] * 100 + save_.ints[2];
			sysSave_.strs[(auto ? SYSSAVES_AUTO1_NAME : SYSSAVES_SAVE1_NAME) + slot] = save_.strs[SAVES_NAME];
			sysSave_.strs[(auto ? SYSSAVES_AUTO1_MONEY : SYSSAVES_SAVE1_MONEY) + slot] = JString.ValueOf(save_.lngs[SAVEL_MONEY]);
			SaveSystem();
			saveLine_ = 14;
		}

		public void SaveSystem() {
			RecordStore.WriteRecord(RS_SYSTEM, RSSYS_SYSSAVE, sysSave_.Save());
		}

		/// <summary>
		/// True when a soft key whose shown caption is softLabels_[softId] was pressed this frame.
		/// </summary>
		public bool IsPushSoftLabel(int softId) {
			Canvas canvas = Canvas.GetInstance();
			string label = softLabels_[softId];
			return (canvas.CheckKeyPulse(Canvas.KEY_SOFT1) && label == canvas.GetSoftLabel(0)) || (canvas.CheckKeyPulse(Canvas.KEY_SOFT2) && label == canvas.GetSoftLabel(1));
		}

		public bool IsPushSoftLabel(int softId, int key) {
			return Canvas.GetInstance().CheckKeyPulse(key) || IsPushSoftLabel(softId);
		}

		/// <summary>
		/// A newly found item is no longer offered for development and runs its own script (e.g. a
		/// plan giving its building).
		/// </summary>
		public void SetFindItem(int itemId, bool popup) {
			if (findItems_[itemId]) {
				return;
			}
			findItems_[itemId] = true;
			researchItems_[itemId] = false;
			ItemData item = itemData_[itemId];
			if (popup) {
				AddPopupMessage(0, "『<co=000080>" + item.name_ + "</co>』を発見しました");
			}
			ExecuteScript(item.execsScript_, popup, save_.strs[SAVES_NAME], 0);
		}

		public void SetResearchItem(int itemId, bool popup) {
			if (researchItems_[itemId] || findItems_[itemId]) {
				return;
			}
			researchItems_[itemId] = true;
			newDevelops_[itemId] = true;
			if (popup) {
				AddPopupMessage(0, "『<co=000080>" + itemData_[itemId].name_ + "</co>』が開発出来ます");
			}
		}

		public void SetMakeEquip(int itemId, bool popup) {
			if (makeEquips_[itemId]) {
				return;
			}
			makeEquips_[itemId] = true;
			if (popup) {
				AddPopupMessage(0, "『<co=000080>" + itemData_[itemId].name_ + "</co>』が作れるようになりました");
			}
		}

		/// <summary>
		/// Items not yet found whose conditions now hold become found; one only when once is set.
		/// Returns whether any was found.
		/// </summary>
		public bool UpdateFindItems(bool popup, bool once) {
			bool add = false;
			for (int i = 0; i < itemData_.Length; i++) {
				ItemData item = itemData_[i];
				if (findItems_[i] || item.termsScript_.Length == 0 || !CheckTermScript(item.termsScript_)) {
					continue;
				}
				SetFindItem(i, popup);
				add = true;
				if (once) {
					break;
				}
			}
			return add;
		}

		public int GetResearchRatio() {
			return save_.ints[21] * 100 / itemData_[save_.ints[20]].GetDevelopTime();
		}

		public Human GetWorkshopHuman(MapChip chip) {
			for (int i = 0; i < humans_.Size(); i++) {
				Human human = (Human)humans_.ElementAt(i);
				if (human.workshop_ == chip) {
					return human;
				}
			}
			return null;
		}

		/// <summary>
		/// The first human of type minType..maxType lodging or living in the chip at x, y.
		/// </summary>
		public Human GetHuman(int x, int y, int minType, int maxType) {
			MapChip chip = map_.mapchips_[y][x];
			for (int i = 0; i < humans_.Size(); i++) {
				Human human = (Human)humans_.ElementAt(i);
				if (minType <= human.type_ && human.type_ <= maxType && (human.hotel_ == chip || human.home_ == chip)) {
					return human;
				}
			}
			return null;
		}

		/// <summary>
		/// How many humans of the type stand in the cell x, y.
		/// </summary>
		public int GetQueueNum(int x, int y, int type) {
			int num = 0;
			for (int i = 0; i < humans_.Size(); i++) {
				Human human = (Human)humans_.ElementAt(i);
				if (human.type_ != type) {
					continue;
				}
				int[] cell = GetCellLocation((int)human.x_, (int)human.y_);
				if (cell[0] == x && cell[1] == y) {
					num++;
				}
			}
			return num;
		}

		/// <summary>
		/// Keeps the chips next to a cell the route search reached (with self, the chip's own cell
		/// counts too).
		/// </summary>
		public MapChip[] AdjustLinkedMapChip(MapChip[] chips, int[][][] routeMap, bool self) {
			Vector v = new Vector();
			for (int i = 0; i < chips.Length; i++) {
				int[] node = GetNearNeighborNode(routeMap, chips[i].xi_, chips[i].yi_);
				if ((node != null && node[NODE_COST] < int.MaxValue) || (self && routeMap[chips[i].yi_][chips[i].xi_][NODE_COST] < int.MaxValue)) {
					v.AddElement(chips[i]);
				}
			}
			MapChip[] list = new MapChip[v.Size()];
			for (int i = 0; i < list.Length; i++) {
				list[i] = (MapChip)v.ElementAt(i);
			}
			return list;
		}

		/// <summary>
		/// The chips ordered by score, lowest first; equal scores keep their order.
		/// </summary>
		public MapChip[] AdjustMapChip(MapChip[] chips, int[] score) {
			MapChip[] list = new MapChip[chips.Length];
			int[] s = new int[chips.Length];
			for (int i = 0; i < chips.Length; i++) {
				int j = i;
				for (; j > 0 && s[j - 1] > score[i]; j--) {
					list[j] = list[j - 1];
					s[j] = s[j - 1];
				}
				list[j] = chips[i];
				s[j] = score[i];
			}
			return list;
		}

		/// <summary>
		/// Monthly upkeep, counted as the upkeep window does (houses at model 7's rate).
		/// </summary>
		public int GetTotalUpkeep() {
			int total = 0;
			for (int i = 0; i < chipModels_.Length; i++) {
				int num = map_.modelTable_[i].Size();
				if (chipModels_[i] == null || num == 0 || chipModels_[i].upkeep_ == 0) {
					continue;
				}
				total += num * (chipModels_[i].Check(32768) ? chipModels_[CHIP_HOUSE] : chipModels_[i]).upkeep_;
			}
			return total;
		}

		/// <summary>
		/// The rocket leaves the base pad (frame 1 = empty pad); GameForm then lifts it.
		/// </summary>
		public void StartRocket() {
			MapChip chip = (MapChip)map_.modelTable_[CHIP_BASE].FirstElement();
			chip.SetFrame(1);
			save_.ints[SAVEI_ROCKET_X] = chip.drawX_ * 10000;
			save_.ints[SAVEI_ROCKET_Y] = chip.drawY_ * 10000;
			save_.ints[SAVEI_ROCKET_HEIGHT] = 0;
			save_.ints[SAVEI_ROCKET_VH] = 0;
			save_.ints[SAVEI_ROCKET_WAIT] = 0;
			save_.ints[SAVEI_ROCKET_FRAME] = 0;
			save_.ints[SAVEI_ROCKET_MODE] = ROCKETMODE_START;
		}

		/// <summary>
		/// The rocket comes down from above the screen over the base; it waits 40 updates once
		/// landed.
		/// </summary>
		public void ReturnRocket() {
			MapChip chip = (MapChip)map_.modelTable_[CHIP_BASE].FirstElement();
			save_.ints[SAVEI_ROCKET_X] = chip.drawX_ * 10000;
			save_.ints[SAVEI_ROCKET_Y] = chip.drawY_ * 10000;
			save_.ints[SAVEI_ROCKET_HEIGHT] = save_.ints[SAVEI_ROCKET_Y] + 1200000;
			save_.ints[SAVEI_ROCKET_VH] = -100000;
			save_.ints[SAVEI_ROCKET_WAIT] = 40;
			save_.ints[SAVEI_ROCKET_FRAME] = 0;
			save_.ints[SAVEI_ROCKET_MODE] = ROCKETMODE_RETURN;
		}

		/// <summary>
		/// The force of that side (1 enemy, else soldier) on line yi, searched from index from.
		/// </summary>
		public Force SearchForce(int forceType, int from, int yi) {
			Vector forces = forceType == 1 ? enemyForce_ : soldierForce_;
			for (int i = from; i < forces.Size(); i++) {
				Force force = (Force)forces.ElementAt(i);
				if (force.yi_ == yi) {
					return force;
				}
			}
			return null;
		}

		/// <summary>
		/// The cell in the outline colour (render mode 2) shifted by thickness each way, then
		/// drawn normally on top.
		/// </summary>
		public void DrawOutline(Graphics g, int x, int y, Image img, int sx, int sy, int w, int h, int thickness, int color) {
			g.SetColor(color);
			g.SetRenderMode(2, 255, 255);
			for (int i = 0; i < DIRECT1.Length; i++) {
				g.DrawImage(img, x + DIRECT1[i][0] * thickness, y + DIRECT1[i][1] * thickness, sx, sy, w, h);
			}
			g.SetRenderMode(0, 255, 0);
			g.DrawImage(img, x, y, sx, sy, w, h);
		}
	}
}
