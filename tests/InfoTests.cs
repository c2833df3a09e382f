using System.Text.RegularExpressions;
using Xunit;

namespace Tests {
	public class InfoTests {
		// Closes talks and message boxes until none is open.
		private static void CloseTalks(Play play) {
			for (int i = 0; i < 10 && Regex.IsMatch(play.Screen(), @"type=(0|1)\n"); i++) {
				play.Do("key fire 20");
			}
		}

		// Menu → 建築, the item reached by menuKeys, the cursor moved by moves (one cell is 7
		// presses across and 3 down), confirm, then out of build mode. The cursor stays where it was.
		private static void Build(Play play, string menuKeys, string moves) {
			play.Do("key soft2 5\nkey fire 5\nwait 5");
			CloseTalks(play);
			play.Do(menuKeys + "\nkey fire 5");
			CloseTalks(play);
			play.Do(moves + "\nkey fire 5\nwait 2");
			CloseTalks(play);
			play.Do("key soft2 5");
		}

		// The texts drawn on the row of label: income (left of x 170) and expense.
		private static string Row(string screen, string label) {
			Match m = Regex.Match(screen, @"(?m)^(\d+),(\d+): " + label + "$");
			Assert.True(m.Success, label + " not shown");
			Assert.True(int.Parse(m.Groups[1].Value) >= 11, label + " drawn outside the window");
			string inc = "", exp = "";
			foreach (Match v in Regex.Matches(screen, @"(?m)^(\d+)," + m.Groups[2].Value + ": (.+)$")) {
				int x = int.Parse(v.Groups[1].Value);
				if (x > int.Parse(m.Groups[1].Value)) {
					if (x < 170) {
						inc = v.Groups[2].Value;
					} else {
						exp = v.Groups[2].Value;
					}
				}
			}
			return inc + "/" + exp;
		}

		[Fact]
		public void ReportShowsTheSaleAndTheBuildByTerm() {
			Play play = new Play();
			play.NewGame("Aurora");
			// 畑 at (2,1), 商店 beside it at (2,2): 150万 + 400万
			Build(play, "key right 3\nkey right 3", Play.Repeat("key right 1", 7) + "\n" + Play.Repeat("key down 1", 3));
			Build(play, "key right 3\nkey right 3\nkey down 3\nkey right 3", Play.Repeat("key left 1", 7) + "\n" + Play.Repeat("key down 1", 3));
			Assert.Contains("7,450万円", play.Screen());
			for (int i = 0; i < 40 && !play.Screen().Contains("はじめての出荷"); i++) {
				play.Do("wait 50");
			}
			Assert.Contains("はじめての出荷で20万の収入が", play.Screen());
			CloseTalks(play);
			string week = play.Do("key soft2 5\nkey up 5\nkey up 5\nkey fire 5\nkey down 5\nkey fire 5\nwait 5\nscreen");
			Assert.Contains(" 1年 1月4週", week);
			Assert.Contains("収支報告(週間) 1/3", week);
			Assert.Equal("20万/", Row(week, "商品"));
			Assert.Equal("/0万", Row(week, "建築"));
			Assert.Equal("20万/0万", Row(week, "合計"));
			string month = play.Do("key right 5\nscreen");
			Assert.Contains("収支報告(月間) 2/3", month);
			Assert.Equal("20万/", Row(month, "商品"));
			Assert.Equal("/550万", Row(month, "建築"));
			Assert.Equal("3,000万/0万", Row(month, "その他"));
			Assert.Equal("3,020万/550万", Row(month, "合計"));
			Assert.Contains("収支報告(年間) 3/3", play.Do("key right 5\nscreen"));
			Assert.Contains("収支報告(週間) 1/3", play.Do("key right 5\nscreen"));
			Assert.Contains("収支報告(年間) 3/3", play.Do("key left 5\nscreen"));
		}

		[Fact]
		public void UpkeepListsEachBuildingAndIsChargedMonthly() {
			Play play = new Play();
			play.NewGame("Aurora");
			// 家 (5万 a month) at (2,1), 商店 (10万) at (2,2)
			Build(play, "", Play.Repeat("key right 1", 7) + "\n" + Play.Repeat("key down 1", 3));
			Build(play, "key right 3\nkey right 3\nkey down 3\nkey right 3", Play.Repeat("key left 1", 7) + "\n" + Play.Repeat("key down 1", 3));
			string info = play.Do("key soft2 5\nkey up 5\nkey up 5\nkey fire 5\nkey fire 5\nwait 5\nscreen");
			Assert.Contains("惑星情報", info);
			Assert.Contains(": 15万円/月", info);
			// Fewer rows than the window holds: scrolling down keeps them in place.
			string upkeep = play.Do("key fire 5\nkey down 5\nscreen");
			Assert.Matches(@"29,(\d+): 家\n145,\1: 1\n193,\1: 5万", upkeep);
			Assert.Matches(@"29,(\d+): 商店\n145,\1: 1\n\d+,\1: 10万", upkeep);
			Assert.Matches(@"29,(\d+): 合計\n145,\1: 2\n\d+,\1: 15万", upkeep);
			play.Do("key soft2 5\nkey soft2 5");
			for (int i = 0; i < 40 && !play.Screen().Contains(" 1年 2月"); i++) {
				play.Do("wait 50");
				CloseTalks(play);
			}
			// The menu opens on the item last chosen (情報).
			string month = play.Do("key soft2 5\nkey fire 5\nkey down 5\nkey fire 5\nwait 5\nkey right 5\nscreen");
			Assert.Contains("収支報告(月間) 2/3", month);
			Assert.Equal("/15万", Row(month, "維持費"));
		}

		[Fact]
		public void SettingsTakeEffectAndAreKeptAcrossARestart() {
			Play play = new Play();
			play.NewGame("Aurora");
			// Menu → システム → 設定: BGM 3 → 0 mutes the music; 通貨 → ドル
			string config = play.Do("key soft2 5\nkey up 5\nkey fire 5\nkey down 5\nkey fire 5\nwait 5\n"
				+ "key left 3\nkey left 3\nkey left 3\nkey down 3\nkey down 3\nkey right 3\nscreen");
			Assert.Contains("29,45: BGM\n76,45: 0", config);
			Assert.Contains("music: 2 (muted)", config);
			Assert.Contains(": $800k", config);
			// The six rows sit above the help text.
			string speed = play.Do("key down 3\nkey down 3\nkey down 3\nscreen");
			Assert.Matches(@"29,(\d+): 速度", speed);
			int speedY = int.Parse(Regex.Match(speed, @"29,(\d+): 速度").Groups[1].Value);
			int helpY = int.Parse(Regex.Match(speed, @"(\d+): ゲームの動作速度を変更します").Groups[1].Value);
			Assert.True(speedY + 14 <= helpY, "speed row over the help text");
			play.Do("key soft2 5");

			Play again = new Play(play.SaveDir);
			Assert.Contains("music: 0 (muted)", again.Do("wait 40\nscreen"));
			again.NewGame("Borea");
			Assert.Contains(": $800k", again.Screen());
			config = again.Do("key soft2 5\nkey up 5\nkey fire 5\nkey down 5\nkey fire 5\nwait 5\nkey right 3\nscreen");
			Assert.Contains("29,45: BGM\n76,45: 1", config);
			Assert.Contains("music: 2\n", config);
		}
	}
}
