/*
 * Boots the game once: Init reads every tab-separated table from res/ into AppData, then the
 * system save, then the packed resources, and creates the title and game forms; the first Update
 * hands control to the title form. The tables go first because the system save sizes its
 * per-character byte arrays from the character rows. Table ids are positions among the kept rows,
 * so comment and blank lines never shift them.
 */
using System;
using java.lang;
using kairo.unity.io;
using kairo.unity.ui;
using kairo.unity.util;
using data;
using main;

namespace form {
	/// <summary>
	/// ブート: loads the system save, the resources and the tables into AppData, creates the title
	/// and game forms and changes to the title.
	/// </summary>
	public class BootForm : MyFormBase {
		private AppData apdat_;

		public BootForm() : base(AppData.FORMID_BOOT) { }

		public override string ToString() {
			return "BootForm";
		}

		public override bool Init() {
			base.Init();
			apdat_ = AppData.GetInstance();
			apdat_.platform_ = IApplication.GetProperty("Platform");
			// Must run before LoadSystem, which reads characterSource_.Length.
			LoadTables();
			LoadSystem();
			LoadResources();
			apdat_.frmTitle_ = new TitleForm();
			apdat_.frmGame_ = new GameForm();
			return true;
		}

		public override bool Update() {
			base.Update();
			// The first update after Init already switches to the title form.
			return FormManager.GetInstance().ChangeCurrentForm(apdat_.frmTitle_);
		}

		/// <summary>
		/// システムセーブ: a first run gets the defaults (empty slots -1, volumes 3) and writes them.
		/// </summary>
		private void LoadSystem() {
			int charas = apdat_.characterSource_.Length;
			Property sys = new Property(new Property[0], new int[AppData.SYSSAVEI_END], new long[AppData.SYSSAVEL_END],
				new string[AppData.SYSSAVES_END], new sbyte[][] { new sbyte[charas], new sbyte[charas] });
			// Strings start as "" rather than null before anything can save them.
			for (int i = 0; i < sys.strs.Length; i++) {
				sys.strs[i] = "";
			}
			sys.ints[AppData.SYSSAVEI_VER] = AppData.APPLI_VERSION;
			sys.ints[AppData.SYSSAVEI_BGM_LEVEL] = 3;
			sys.ints[AppData.SYSSAVEI_SE_LEVEL] = 3;
			// 最初の住人は新規ゲームと同じキャラ1 (引き継ぎ画面の名前の初期値)
			sys.ints[AppData.SYSSAVEI_FIRST_CHARA] = 1;
			// Every slot date from SAVE1 to AUTO2 starts at -1, marking that slot as empty.
			for (int i = AppData.SYSSAVEI_SAVE1_DATE; i <= AppData.SYSSAVEI_AUTO2_DATE; i++) {
				sys.ints[i] = -1;
			}
			// Assigned before the load so that SaveSystem in the catch below writes these defaults
			// when no readable record exists.
			apdat_.sysSave_ = sys;
			try {
				sys.Load(RecordStore.ReadRecord(AppData.RS_SYSTEM, AppData.RSSYS_SYSSAVE));
			} catch (Exception) {
				apdat_.SaveSystem();
			}
			// A loaded bin shorter than the current character count is widened to it, keeping its
			// bytes and zero-filling the rest; 40 stored bytes with 42 characters gives two
			// trailing zeros.
			for (int i = 0; i < sys.bins.Length; i++) {
				if (sys.bins[i].Length < charas) {
					sbyte[] bin = new sbyte[charas];
					JSystem.Arraycopy(sys.bins[i], 0, bin, 0, sys.bins[i].Length);
					sys.bins[i] = bin;
				}
			}
		}

		private static ResourceManager Load(int record) {
			return Load(record, null, null);
		}

		private static ResourceManager Load(int record, string img, string seb) {
			ResourceManager rm = new ResourceManager(img, seb, null, null, null, null, null);
			rm.Load(RecordStore.ReadRecord(AppData.RS_RESOURCE, record), 3);
			return rm;
		}

		private void LoadResources() {
			apdat_.resCom_ = Load(AppData.RSRES_COM);
			apdat_.resSound_ = Load(AppData.RSRES_SOUND);
			apdat_.resChip_ = Load(AppData.RSRES_CHIP);
			// The same record again under the season names; GameForm draws chip sebs of 100 and up
			// from this one with seb % 100, so seb 103 is seb 3 here.
			apdat_.resChipSeason_ = Load(AppData.RSRES_CHIP, "season", "season");
			apdat_.resGame_ = Load(AppData.RSRES_GAME);
			apdat_.resPlanet_ = Load(AppData.RSRES_PLANET);
			// Only bullets come from the battle record at boot; BattleMode loads resBattle_ itself
			// when it is null.
			apdat_.resBullet_ = Load(AppData.RSRES_BATTLE, "bullet", "bullet");
			apdat_.resNBody_ = Load(AppData.RSRES_NORMAL_BODY);
			apdat_.resBBody_ = Load(AppData.RSRES_BATTLE_BODY);
			apdat_.resHead_ = Load(AppData.RSRES_HEAD);
			apdat_.resWeapon_ = Load(AppData.RSRES_WEAPON);
			apdat_.resVehicle_ = Load(AppData.RSRES_VEHICLE);
		}

		/// <summary>
		/// The rows of a table in res/: one a line, '#' lines skipped, "\n" in a cell a line break.
		/// </summary>
		private static string[] Rows(string file) {
			string text = JString.New(Storage.Read(3, false, file));
			java.util.Vector rows = new java.util.Vector();
			foreach (string line in StringUtil.Split(text, "\n")) {
				// Trimming '\r' lets CRLF files parse the same; a line holding only '\r' then
				// counts as blank and is skipped.
				string row = line.TrimEnd('\r');
				if (row.Length > 0 && row[0] != '#') {
					// A literal backslash-n in the text becomes a real line break, so one cell can
					// hold several lines.
					rows.AddElement(StringUtil.Replace(row, "\\n", "\n"));
				}
			}
			string[] result = new string[rows.Size()];
			for (int i = 0; i < result.Length; i++) {
				result[i] = (string)rows.ElementAt(i);
			}
			return result;
		}

		/// <summary>
		/// A table's rows made into data rows; the id of a row is its index.
		/// </summary>
		private static T[] Table<T>(string file, Func<int, string, T> make) {
			string[] rows = Rows(file);
			T[] table = new T[rows.Length];
			// The id passed is the index among kept rows, not the file line.
			for (int i = 0; i < rows.Length; i++) {
				table[i] = make(i, rows[i]);
			}
			return table;
		}

		private void LoadTables() {
			apdat_.characterSource_ = Rows("chara.tsv");
			apdat_.categoryData_ = Table("category.tsv", (i, row) => new CategoryData(i, row));
			apdat_.chipModels_ = Table("chip.tsv", (i, row) => new ChipModel(i, row));
			apdat_.itemData_ = Table("item.tsv", (i, row) => new ItemData(i, row));
			// イベントは行に番号を持ち、番号で引かれる
			EventData[] events = Table("event.tsv", (i, row) => new EventData(row));
			int eventMax = 0;
			foreach (EventData e in events) {
				eventMax = System.Math.Max(eventMax, e.id_ + 1);
			}
			// Sized to the highest id + 1: ids without a row stay null, and of two rows sharing an
			// id the later one wins.
			apdat_.eventData_ = new EventData[eventMax];
			foreach (EventData e in events) {
				apdat_.eventData_[e.id_] = e;
			}
			apdat_.planetData_ = Table("planet.tsv", (i, row) => new PlanetData(i, row));
			apdat_.exploreData_ = Table("explore.tsv", (i, row) => new ExploreData(i, row));
			java.util.Vector roots = new java.util.Vector();
			ExploreData root = null;
			foreach (ExploreData ed in apdat_.exploreData_) {
				// 子供(type -1)は直前の親に属する
				if (ed.type_ == -1) {
					ed.parent_ = root;
					root.children_.AddElement(ed);
				} else {
					root = ed;
					roots.AddElement(ed);
				}
			}
			apdat_.exploreTree_ = new ExploreData[roots.Size()];
			for (int i = 0; i < apdat_.exploreTree_.Length; i++) {
				apdat_.exploreTree_[i] = (ExploreData)roots.ElementAt(i);
			}
			apdat_.techniqueData_ = Table("technique.tsv", (i, row) => new TechniqueData(i, row));
			apdat_.skillData_ = Table("skill.tsv", (i, row) => new SkillData(row));
			apdat_.battleFieldData_ = Table("battlefield.tsv", (i, row) => new BattleFieldData(i, row));
			apdat_.bulletData_ = Table("bullet.tsv", (i, row) => new BulletData(i, row));
			apdat_.motionSetData_ = Table("motion.tsv", (i, row) => new MotionSetData(i, row));
			apdat_.vehicleData_ = Table("vehicle.tsv", (i, row) => new VehicleData(i, row));
			AppData.talks_ = Rows("talk.tsv");
			apdat_.eventMsgs_ = Rows("eventmsg.tsv");
			// Each news row is type TAB title TAB text, split into three parallel arrays.
			string[] rows = Rows("news.tsv");
			apdat_.newsTypes_ = new int[rows.Length];
			apdat_.newsTitles_ = new string[rows.Length];
			apdat_.newsTexts_ = new string[rows.Length];
			for (int i = 0; i < rows.Length; i++) {
				string[] cols = StringUtil.Split(rows[i], "\t");
				apdat_.newsTypes_[i] = JInteger.ParseInt(cols[0]);
				apdat_.newsTitles_[i] = cols[1];
				apdat_.newsTexts_[i] = cols[2];
			}
			apdat_.manualTexts_ = Rows("manual.tsv");
			rows = Rows("softlabel.tsv");
			// Sized by row count but indexed by the label number in column 0, so numbers must stay
			// below the row count; a row without a second column gives an empty label.
			AppData.softLabels_ = new string[rows.Length];
			for (int i = 0; i < rows.Length; i++) {
				string[] cols = StringUtil.Split(rows[i], "\t");
				AppData.softLabels_[JInteger.ParseInt(cols[0])] = cols.Length > 1 ? cols[1] : "";
			}
			apdat_.mapBlockSource_ = Rows("mapblock.tsv");
		}
	}
}
