using System.Text.RegularExpressions;
using Xunit;

namespace Tests {
	/// <summary>Explorations: an area, a planet (rocket), continue or recall, recruiting residents.</summary>
	public class ExploreTests {
		[Fact]
		public void AreaExplorationOpensTheArea() {
			Play play = Trip.East();
			Trip.Until(play, "soft: オート | 偵察");
			Trip.StartBattle(play);
			// The paid period runs out after the battle: yes pays the fee again.
			Assert.Contains("30万円を支払い", Trip.Until(play, "探索を続行します"));
			Assert.Contains("探索を続けます", play.Do("key fire 15\nscreen"));
			Trip.Until(play, "東の荒れ地の探索が完了しまし");
			string spoils = Trip.Until(play, "了解");
			Assert.Contains("戦利品", spoils);
			Assert.Contains("300万円", spoils);
			Assert.Contains("ガードの書", spoils);
			Trip.Until(play, "soft: セーブ | メニュー");
			// The area is open: its cells are ground to build on.
			string cell = play.Do("key fire 15\nscreen");
			Assert.Contains("建物情報", cell);
			Assert.Contains("岩場", cell);
		}

		[Fact]
		public void RecalledTeamLeavesTheAreaUnexplored() {
			Play play = Trip.East();
			Trip.Until(play, "soft: オート | 偵察");
			Trip.StartBattle(play);
			Trip.Until(play, "探索を続行します");
			Assert.Contains("探索隊を帰還させます", play.Do("key right 5\nkey fire 15\nscreen"));
			Trip.Until(play, "探索隊が帰還しました");
			string area = play.Do("key fire 15\nscreen");
			Assert.Contains("地域情報", area);
			Assert.Contains("探索隊を向かわせる", area);
		}

		[Fact]
		public void PlanetExpeditionFliesOutAndBringsBackItsSpoils() {
			Play play = Trip.Pirates();
			// A lone explorer loses to the pirates; the rocket brings the team home.
			Trip.StartBattle(play);
			Trip.Until(play, "敗れてしま");
			Trip.Until(play, "探索隊が帰還しました");
			play.Do("wait 300");
			play.Menu("惑星");
			// The next team starts past the pirates and ends the exploration.
			Trip.Planet(play, true);
			string spoils = Trip.Until(play, "了解", true);
			Assert.Contains("戦利品", spoils);
			Assert.Contains("アオイ星", spoils);
			Trip.Until(play, "soft: セーブ | メニュー");
			string after = play.Menu("惑星");
			Assert.Contains("親交", after);
			Assert.DoesNotContain("海賊達がいるため", after);
		}

		[Fact]
		public void RecruitCostsResearchPointsAndIsRefusedWithoutThem() {
			Play play = new Play();
			play.NewGame("Aurora");
			play.Menu("惑星");
			Trip.Planet(play, false);
			Assert.Contains("フジオカ", Trip.Until(play, "住民を勧誘", true));
			Assert.Contains("研究ﾎﾟｲﾝﾄを 40 渡し\n26,124: フジオカさんを勧誘します", play.Do("key fire 15\nscreen"));
			play.Do("key fire 15");
			Assert.Contains("新たにフジオカさんが", Trip.Until(play, "新しい住民"));
			// A recruit ends the expedition: the rocket brings the team and the new resident home.
			Trip.Until(play, "フジオカさんがやってきました");
			Trip.Until(play, "soft: セーブ | メニュー");
			play.Do("wait 100");
			play.Menu("惑星");
			Trip.Planet(play, true);
			// 10 points are left, ソラ asks for 30.
			Assert.Contains("ソラ", Trip.Until(play, "住民を勧誘", true));
			Assert.Contains("研究ポイントが足りません", play.Do("key fire 15\nscreen"));
		}
	}

	/// <summary>Steps shared by the exploration and battle tests.</summary>
	internal static class Trip {
		// Right and down held together: the cursor walks one cell along x every 5 presses.
		public const string EAST = "key 786432 1";

		/// <summary>A new game whose only resident is sent to 東の荒れ地 (block 1,0); the fee is paid.</summary>
		public static Play East() {
			Play play = new Play();
			play.NewGame("Aurora");
			string area = play.Do(Play.Repeat(EAST, 20) + "key fire 15\nscreen");
			Assert.Contains("地域情報", area);
			Assert.Contains("東の荒れ地", area);
			Depart(play);
			return play;
		}

		/// <summary>From an area's window: the team screen, ユウキ as the member, 出発する, はい.</summary>
		public static void Depart(Play play) {
			play.Do("key fire 15");
			string group = Until(play, "soft: 初期化");
			Assert.Contains("探索隊の編成", group);
			Assert.Contains("初挑戦", group);
			string members = play.Do("key fire 15\nkey fire 10\nscreen");
			Assert.Contains("隊員の選択", members);
			Assert.Contains("1/3人", members);
			Assert.Contains("30万円を支払い", play.Do("key soft2 10\nkey down 5\nkey fire 15\nscreen"));
			Assert.Contains("7,970万円", play.Do("key fire 15\nscreen"));
		}

		/// <summary>
		/// From the planet list: the team screen, 出発する with the last team (or ユウキ the first
		/// time), はい. Again: the team starts where the last one stopped (続きから).
		/// </summary>
		public static void Planet(Play play, bool again) {
			play.Do("key fire 15");
			Until(play, "soft: 初期化");
			if (again) {
				Assert.Contains("続きから探索を開始", play.Screen());
				play.Do("key down 5");
			} else {
				play.Do("key fire 15\nkey fire 10\nkey soft2 10");
			}
			Assert.Contains("探索隊を出発させます", play.Do("key down 5\nkey fire 15\nscreen"));
			play.Do("key fire 15");
		}

		/// <summary>
		/// A new game whose only resident flies to アオイ星, passes over the two residents met there
		/// and meets the pirates: the formation is shown.
		/// </summary>
		public static Play Pirates() {
			Play play = new Play();
			play.NewGame("Aurora");
			string planet = play.Menu("惑星");
			Assert.Contains("アオイ星", planet);
			Assert.Contains("海賊達がいるため", planet);
			Planet(play, false);
			Assert.Contains("7,970万円", play.Screen());
			for (int i = 0; i < 2; i++) {
				Until(play, "住民を勧誘", true);
				Assert.Contains("今回は勧誘しません", play.Do("key soft2 15\nscreen"));
				play.Do("key fire 15");
			}
			Until(play, "soft: オート | 偵察", true);
			return play;
		}

		/// <summary>From the formation: the command row, 戦闘開始, はい; the battle is on.</summary>
		public static string StartBattle(Play play) {
			string battle = play.Do("key down 5\nkey right 5\nkey right 5\nkey fire 15\nkey fire 15\nwait 25\nscreen");
			Assert.Contains("soft:  | 逃げる", battle);
			return battle;
		}

		/// <summary>
		/// Lets the game run (talks, messages and spoils confirmed; news, menu and planet list closed)
		/// until the screen shows the text; stops at a question, or answers it yes.
		/// </summary>
		public static string Until(Play play, string text, bool yes = false, int max = 150) {
			string s = play.Screen();
			for (int i = 0; i < max && !s.Contains(text); i++) {
				string top = Regex.Match(s, @"^form.*$(?![\s\S]*^form)", RegexOptions.Multiline).Value;
				if (Regex.IsMatch(top, @"type=(0|12|29|40|41|46)$") || (top.EndsWith("type=1") && (s.Contains(": OK") || yes))) {
					play.Do("key fire 20");
				} else if (Regex.IsMatch(top, @"type=(2|11|30)$")) {
					play.Do("key soft2 10");
				} else if (top.Contains("GameForm:0,") || top.Contains("GameForm:3,")) {
					play.Do("wait 100");
				} else {
					break;
				}
				s = play.Screen();
			}
			Assert.Contains(text, s);
			return s;
		}

	}
}
