using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests {
	/// <summary>Residents (list, info, equipment, level up, skills), techniques, research and development.</summary>
	public class ResidentTests {
		[Fact]
		public void LevelUpRaisesTheStatsAndIsRefusedWithoutMoney() {
			Play play = new Play();
			play.NewGame("Aurora");
			Assert.Contains("110万", Menu(play, "住人", "レベルアップ"));
			string page = play.Do("key fire 15\nscreen");
			Assert.Contains("住民のレベルアップ", page);
			Assert.Contains("110万円", page);
			string training = play.Do("key fire 15\nwait 60\nscreen");
			Assert.Contains("能力値が上昇しました!!", training);
			Assert.Contains("7,890万円", training);
			// Level 2 costs 100 + 2 * 2 * 10; twelve more level ups leave 300万 of 8,000万.
			Assert.Contains("140万円", play.Do("key fire 15\nscreen"));
			for (int i = 0; i < 12; i++) {
				play.Do("key fire 15\nwait 60\nkey fire 15");
			}
			Assert.Contains("1,790万円", play.Screen());
			string refused = play.Do("key fire 15\nscreen");
			Assert.Contains("資金が足りません", refused);
			Assert.Contains("300万円", refused);
		}

		[Fact]
		public void ArmourDevelopedFromTheFirstExpeditionIsEquipped() {
			Play play = new Play();
			play.NewGame("Aurora");
			Menu(play, "住人", "住民の一覧");
			Assert.Contains("住民の情報", play.Do("key fire 15\nscreen"));
			// No weapon found yet: the weapon row has nothing to offer.
			Assert.Contains("装備出来る物がありません", play.Do("key fire 15\nscreen"));
			play.Do("key fire 15\nkey soft2 10\nkey soft2 10");
			ExploreEastWasteland(play);
			Assert.Contains("防護服", Menu(play, "開発", "アーマー"));
			Assert.Contains("防護服を開発しました", play.Do("key fire 15\nkey fire 15\nscreen"));
			play.Do("key fire 15");
			Until(play, "soft: セーブ", "key soft2 10");
			Menu(play, "住人", "住民の一覧");
			play.Do("key fire 15\nkey down 5");
			string list = play.Do("key fire 15\nscreen");
			Assert.Contains("装備変更", list);
			Assert.Contains("防護服", list);
			Assert.Contains("1個", list);
			string equipped = play.Do("key fire 15\nscreen");
			Assert.Contains("0個", equipped);
			Assert.Contains("タッチで装備を外します", equipped);
			Assert.Matches(@"\d+,162: 防護服", play.Do("key soft2 10\nscreen"));
		}

		[Fact]
		public void SkillBookReplacesTheSkillLearnedByLevel() {
			Play play = new Play();
			play.NewGame("Aurora");
			ExploreEastWasteland(play);
			// Yuuki learns 強打 at level 5.
			Menu(play, "住人", "レベルアップ");
			play.Do("key fire 15");
			for (int i = 0; i < 4; i++) {
				play.Do("key fire 15\nwait 60\nkey fire 15");
			}
			Until(play, "soft: セーブ", "key soft2 10");
			Menu(play, "住人", "住民の一覧");
			string info = play.Do("key fire 15\nkey down 5\nkey down 5\nscreen");
			Assert.Matches(@"\d+,178: 強打", info);
			Assert.Contains("スキルの変更", play.Do("key fire 15\nscreen"));
			string books = play.Do("key fire 15\nscreen");
			Assert.Contains("1 / 1冊", books);
			Assert.Contains("ガードの書を使い、", play.Do("key fire 15\nscreen"));
			Until(play, "スキル『ガード』を覚えました");
			info = Until(play, "住民の情報");
			Assert.Matches(@"\d+,178: ガード", info);
			// The book is spent.
			Assert.Contains("スキルの本がありません", play.Do("key fire 15\nkey fire 15\nscreen"));
		}

		[Fact]
		public void TechniqueFromTheForestIsLevelledUpWithResearchPoints() {
			Play play = new Play();
			play.NewGame("Aurora");
			ExploreEastWasteland(play);
			// 南の湿原 below 東の荒れ地, then 奥の森 right of it: the forest's find gives 採掘技術.
			play.Do(Repeat("key left 1", 20) + Repeat("key down 1", 10) + "wait 5\nkey fire 10\nkey fire 15");
			Dispatch(play, null);
			play.Do(Repeat("key right 1", 20) + Repeat("key down 1", 10) + "wait 5\nkey fire 10\nkey fire 15");
			Dispatch(play, "新しい技術『採掘技術』を手に");
			Assert.Contains("消費してレベルアップ", Menu(play, "技術"));
			Assert.Contains("研究ポイントを 100 使い、", play.Do("key fire 15\nscreen"));
			play.Do("key fire 15");
			Assert.Contains("『採掘技術』の技術レベルが2", Until(play, "に上がりました"));
			Until(play, "soft:  | 戻る");
			Assert.Contains("研究ポイントが足りません", play.Do("key fire 15\nscreen"));
		}

		[Fact]
		public void DevelopmentFinishesAndForestsCanBeCleared() {
			Play play = new Play();
			play.NewGame("Aurora");
			// The cursor on a forest of はじまりの草原; opening the build menu makes 森林の伐採 researchable.
			play.Do(Repeat("key left 1", 33) + Repeat("key down 1", 10) + "wait 5");
			Assert.Contains("『森林の伐採』を覚えていません", Demolish(play));
			play.Do("key soft2 10");
			Assert.Contains("森林の伐採", Menu(play, "開発", "特殊"));
			string started = play.Do("key fire 15\nkey fire 15\nscreen");
			Assert.Contains("森林の伐採 0%", started);
			Assert.Contains("7,900万円", started);
			Assert.Contains("いまは『森林の伐採』を開発中", Until(play, "進み具合は"));
			Until(play, "soft: サイト");
			play.Do("key soft2 10");
			Until(play, "『森林の伐採』の開発が完了", "wait 20", 60);
			Assert.Contains("『森』を撤去", Demolish(play));
		}

		// The build menu's 撤去 (demolish) entry, its first-time talks closed; returns the demolish screen.
		private static string Demolish(Play play) {
			Menu(play, "建築");
			Until(play, "建設");
			return play.Do("key right 5\nkey fire 15\nscreen");
		}

		// Sends Yuuki from the base to 東の荒れ地 (the block to its right) and plays the expedition
		// through: its talks, the battle with the crabs and the spoils (skill book, research plans).
		private static void ExploreEastWasteland(Play play) {
			play.Do(Repeat("key right 1", 20) + Repeat("key down 1", 10) + "wait 5\nkey fire 10\nkey fire 15");
			Until(play, "soft: 初期化");
			play.Do("key fire 15");
			Until(play, "soft: ソート");
			Assert.Contains("1/3人", play.Do("key fire 15\nkey soft2 10\nscreen"));
			Dispatch(play, null);
		}

		// From the team screen (members chosen): 出発する, はい, then the expedition runs, every window
		// confirmed and every battle started, until its spoils are taken (and `until` was shown).
		private static void Dispatch(Play play, string until) {
			play.Do("key down 5\nkey fire 15\nkey fire 15");
			bool spoils = false;
			for (int i = 0; i < 300; i++) {
				string s = play.Screen();
				spoils |= s.Contains("戦利品");
				if (until != null && s.Contains(until)) {
					until = null;
				}
				if (s.Contains("soft: セーブ | メニュー")) {
					if (spoils) {
						break;
					}
					play.Do("wait 100");
				} else if (s.Contains("戦闘開始") && !s.Contains("form 4")) {
					play.Do("wait 30\nkey down 5\nkey right 5\nkey right 5\nkey fire 15\nkey fire 15");
				} else {
					play.Do("key fire 20");
				}
			}
			Assert.True(spoils, play.Screen());
			Assert.Null(until);
		}

		// Opens the menu from the map and picks each item in turn; returns the screen after the last.
		private static string Menu(Play play, params string[] items) {
			play.Do("key soft2 5");
			string s = null;
			foreach (string item in items) {
				s = Choose(play, item);
			}
			return s;
		}

		// Moves the menu finger (drawn 6 px below its row's text) to the item and confirms it.
		private static string Choose(Play play, string item) {
			for (int i = 0; i < 10; i++) {
				string s = play.Screen();
				int row = LastY(s, item), finger = LastY(s, "☜");
				if (row >= 0 && finger >= row && finger <= row + 12) {
					return play.Do("key fire 15\nscreen");
				}
				play.Do("key down 5");
			}
			Assert.Fail("no menu item " + item + "\n" + play.Screen());
			return null;
		}

		private static int LastY(string screen, string text) {
			int y = -1;
			foreach (Match m in Regex.Matches(screen, @"^\d+,(\d+): (.*)$", RegexOptions.Multiline)) {
				if (m.Groups[2].Value == text) {
					y = int.Parse(m.Groups[1].Value);
				}
			}
			return y;
		}

		// Runs `key` until the screen shows the text; returns that screen.
		private static string Until(Play play, string text, string key = "key fire 20", int max = 60) {
			string s = play.Screen();
			for (int i = 0; i < max && !s.Contains(text); i++) {
				play.Do(key);
				s = play.Screen();
			}
			Assert.Contains(text, s);
			return s;
		}

		private static string Repeat(string command, int n) {
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < n; i++) {
				sb.Append(command).Append('\n');
			}
			return sb.ToString();
		}
	}
}
