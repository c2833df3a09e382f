using System;
using System.Text;
using Xunit;

namespace Tests {
	/// <summary>
	/// Menu → 建築: build, lay a road, demolish, change a producer's product. The map starts with the
	/// rocket base at cell (1,1); the secured cells are x 0..2, y 0..5, with a 廃屋 at (0,3).
	/// </summary>
	public class BuildTests {
		// The cursor moves 4 px right and 2 px down (or up) a press on a diagonal; 5 presses are one cell.
		private const int RIGHT_DOWN = 786432, LEFT_UP = 196608, LEFT_DOWN = 589824, RIGHT_UP = 393216;

		/// <summary>Moves the map cursor dx cells along x, then dy along y; returns the screen.</summary>
		internal static string Cell(Play play, int dx, int dy) {
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < Math.Abs(dx) * 5; i++) {
				sb.Append("key ").Append(dx > 0 ? RIGHT_DOWN : LEFT_UP).Append(" 1\n");
			}
			for (int i = 0; i < Math.Abs(dy) * 5; i++) {
				sb.Append("key ").Append(dy > 0 ? LEFT_DOWN : RIGHT_UP).Append(" 1\n");
			}
			return play.Do(sb.Append("screen").ToString());
		}

		/// <summary>Menu → 建築, the first visit's talk closed; then the menu keys, fire, and map mode.</summary>
		internal static string Pick(Play play, string keys) {
			play.Do("key soft2 5\nkey fire 15");
			play.Until("soft:  | 戻る");
			play.Do(keys + "key fire 15");
			return play.Until("soft: ヒント | 戻る");
		}

		private static Play NewGameWithRoad() {
			Play play = new Play();
			play.NewGame("Aurora");
			Pick(play, "key down 3\n");
			Cell(play, -1, 0);
			Assert.Contains("どこまで敷きますか？", play.Do("key fire 3\nscreen"));
			// (0,1) to (2,1) passes the rocket base, which is skipped and not charged.
			Assert.Contains("費用 10万", Cell(play, 2, 0));
			return play;
		}

		[Fact]
		public void BuildingAHouseStandsOnTheMapAndIsCharged() {
			Play play = new Play();
			play.NewGame("Aurora");
			Pick(play, "");
			string free = Cell(play, 1, 0);
			Assert.Contains("住所(2,1)", free);
			Assert.Contains("費用 100万", free);
			string built = play.Do("key fire 3\nscreen");
			Assert.Contains("7,900万円", built);
			Assert.Contains("家を建築中です", built);
			// 戻る leaves build mode and opens nothing else.
			string map = play.Do("key soft2 5\nscreen");
			Assert.Contains("soft: セーブ | メニュー", map);
			Assert.DoesNotContain("SubForm", map);
			string info = play.Do("key fire 20\nscreen");
			Assert.Contains("建物情報", info);
			Assert.Contains(": 家", info);
			// Menu → 情報 → 収支報告: the week's 建築 expense.
			string report = play.Do("key soft2 5\nkey soft2 5\nkey down 3\nkey down 3\nkey down 3\nkey down 3\nkey fire 10\nkey down 3\nkey fire 20\nscreen");
			Assert.Contains("収支報告", report);
			Assert.Matches(@"(?m)^\d+,(\d+): 建築\n\d+,\1: 100万$", report);
		}

		[Fact]
		public void ARoadIsLaidAlongTheLineAndChargedForTheCellsBuilt() {
			Play play = NewGameWithRoad();
			string laid = play.Do("key fire 3\nscreen");
			Assert.Contains("7,990万円", laid);
			Assert.Contains("どこから道路を敷きますか？", laid);
			Assert.Contains(": 道路", play.Do("key soft2 5\nkey fire 20\nscreen"));
		}

		[Fact]
		public void DemolishingALineOfRoadAndASingleBuildingIsCharged() {
			Play play = NewGameWithRoad();
			// The road is finished after 60 updates on the map.
			play.Do("key fire 3\nkey soft2 5\nwait 80");
			Pick(play, "key right 3\n");
			string start = Cell(play, -2, 0);
			Assert.Contains("『道路』を撤去", start);
			Assert.Contains("費用 2万", start);
			Assert.Contains("どこまで撤去しますか？", play.Do("key fire 3\nscreen"));
			Assert.Contains("費用 4万", Cell(play, 2, 0));
			Assert.Contains("7,986万円", play.Do("key fire 3\nscreen"));
			string ruin = Cell(play, -2, 2);
			Assert.Contains("『廃屋』を撤去", ruin);
			Assert.Contains("費用 10万", ruin);
			Assert.Contains("7,976万円", play.Do("key fire 3\nscreen"));
			// The road cell at (0,1) is bare ground again.
			Cell(play, 0, -2);
			Assert.Contains(": 地面", play.Do("key soft2 5\nkey fire 20\nscreen"));
		}

		[Fact]
		public void AMineStopsAndRestartsItsProduct() {
			Play play = new Play();
			play.NewGame("Aurora");
			Pick(play, "key right 3\nkey right 3\nkey right 3\n");
			Cell(play, 1, 0);
			Assert.Contains("7,700万円", play.Do("key fire 3\nkey soft2 5\nwait 80\nscreen"));
			string mine = play.Do("key fire 20\nscreen");
			Assert.Contains(": 鉱山", mine);
			Assert.Contains(": 石材", mine);
			string list = play.Do("key fire 20\nscreen");
			Assert.Contains("生産品の変更", list);
			Assert.Contains("[生産を停止する]", list);
			Assert.Contains("採掘を停止します", play.Do("key up 3\nkey fire 15\nscreen"));
			string stopped = play.Do("key fire 15\nscreen");
			Assert.DoesNotContain(": 石材", stopped);
			Assert.Contains("--/20個", stopped);
			// Nothing is made while stopped.
			Assert.Contains("--/20個", play.Do("key soft2 20\nwait 300\nkey fire 20\nscreen"));
			Assert.Contains("採掘を開始します", play.Do("key fire 20\nkey down 3\nkey fire 15\nscreen"));
			Assert.Contains(": 石材", play.Do("key fire 15\nscreen"));
			string made = play.Do("key soft2 20\nwait 600\nkey fire 20\nscreen");
			Assert.Contains(": 石材", made);
			Assert.Matches(@": [1-9]\d*/20個", made);
		}

		[Fact]
		public void BuildingBesideTheBaseLeavesTheBaseGroundConnected() {
			Play play = new Play();
			play.NewGame("Aurora");
			Pick(play, "");
			Cell(play, -1, 1);
			play.Do("key fire 3\nkey soft2 5");
			Pick(play, "key right 3\nkey right 3\n");
			Cell(play, 2, 0);
			// Both are finished after 60 updates on the map.
			Assert.Contains("7,750万円", play.Do("key fire 3\nkey soft2 5\nwait 80\nscreen"));
			// (1,0), beside the base, is reached from the base itself.
			Pick(play, "");
			string free = Cell(play, -1, -2);
			Assert.Contains("費用 100万", free);
			Assert.DoesNotContain("陸地がつながっていません", free);
			Assert.Contains("7,650万円", play.Do("key fire 3\nscreen"));
		}

		[Fact]
		public void BuildingOnBlockedOrUnsecuredGroundIsRefusedAndCostsNothing() {
			Play play = new Play();
			play.NewGame("Aurora");
			// The cursor starts on the rocket base.
			Assert.Contains("そこには建てられません", Pick(play, ""));
			string refused = play.Do("key fire 15\nscreen");
			Assert.Contains("form.SubForm type=1", refused);
			Assert.Contains("そこには建てられません", refused);
			play.Do("key fire 20");
			// (3,1) lies in the next block, not yet secured.
			Cell(play, 2, 0);
			string unsecured = play.Do("key fire 15\nscreen");
			Assert.Contains("未制圧の区画です", unsecured);
			Assert.Contains("8,000万円", unsecured);
		}
	}
}
