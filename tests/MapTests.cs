using Xunit;

namespace Tests {
	public class MapTests {
		private const string RIGHT_DOWN = "786432";

		[Fact]
		public void TimePassesAndTheMonthChargesTheUpkeep() {
			Play play = new Play();
			play.NewGame("Aurora");
			// Menu → 建築 (its talk) → 家, one cell right-down of the rocket base
			BuildTests.Pick(play, "");
			Assert.Contains("住所(2,1)", BuildTests.Cell(play, 1, 0));
			Assert.Contains("7,900万円", play.Do("key fire 5\nkey soft2 5\nscreen"));
			// The fast-forward key is locked in the trial: a week still takes 360 updates.
			Assert.Contains(" 1年 1月1週", play.Do("key 4 1\nwait 200\nscreen"));
			Assert.Contains(" 1年 1月2週", play.Do("wait 200\nscreen"));
			play.Do("wait 1040");
			string month = play.Until("soft: セーブ | メニュー");
			Assert.Contains(" 1年 2月1週", month);
			Assert.Contains("維持費が 5万 ひかれました", month);
			Assert.Contains("7,895万円", month);
		}

		[Fact]
		public void BuildingAreaAndResidentWindowsOpenFromTheCursor() {
			Play play = new Play();
			play.NewGame("Aurora");
			// The cursor starts on the rocket base.
			string building = play.Do("key fire 15\nscreen");
			Assert.Contains("form.SubForm type=19", building);
			Assert.Contains("ロケット基地", building);
			Assert.Contains("開拓団のロケットが発着する基地", building);
			Assert.DoesNotContain("type=19", play.Do("key soft2 5\nscreen"));
			// Right-down to the found area 東の荒れ地.
			string area = play.Do(Play.Repeat("key " + RIGHT_DOWN + " 1", 15) + "\nkey fire 15\nscreen");
			Assert.Contains("地域情報", area);
			Assert.Contains("東の荒れ地", area);
			Assert.Contains("探索率", area);
			Assert.DoesNotContain("type=24", play.Do("key soft2 5\nscreen"));
			// Left to the camping resident: the focus finger shows over him.
			Assert.Contains("☟", play.Do(Play.Repeat("key left 1", 40) + "\n" + Play.Repeat("key up 1", 3) + "\nscreen"));
			string resident = play.Do("key fire 15\nscreen");
			Assert.Contains("住民の情報", resident);
			Assert.Contains("ユウキ", resident);
			Assert.Contains("野宿中", resident);
			Assert.DoesNotContain("type=25", play.Do("key soft2 5\nscreen"));
			// Held left, the cursor stops at the map's left edge, which is the screen's.
			Assert.Matches(@"\n0,\d+: ◇\n", play.Do(Play.Repeat("key left 0", 45) + "screen"));
		}

		[Fact]
		public void AResidentWalkingUnderTheStillCursorTakesTheFocus() {
			Play play = new Play();
			play.NewGame("Aurora");
			// A 家 one cell right-down of the rocket base; the cursor stays on it.
			BuildTests.Pick(play, "");
			BuildTests.Cell(play, 1, 0);
			play.Do("key fire 5\nkey soft2 5\nwait 85");
			// Once it is finished, ユウキ walks from his camp into it, under the cursor.
			Assert.DoesNotContain("☟", play.Do("key right 1\nkey left 0\nscreen"));
			play.Until("☟", "wait 2", 25);
		}

		[Fact]
		public void AnEventStartsWhenItsTermsHold() {
			Play play = new Play();
			play.NewGame("Aurora");
			// Event 187 (terms: month 2 or later) starts at the month's turn with its talk.
			string talk = play.Do("wait 1445\nscreen");
			Assert.Contains("form.SubForm type=0", talk);
			Assert.Contains("ひと月がたちました。", talk);
			Assert.Contains("維持費の内わけは", play.Do("key fire 15\nscreen"));
			string map = play.Do("key fire 15\nscreen");
			Assert.DoesNotContain("type=0", map);
			Assert.Contains(" 1年 2月1週", map);
			// It has run: it does not start again.
			Assert.DoesNotContain("ひと月がたちました。", play.Do("wait 400\nscreen"));
		}

		[Fact]
		public void TheTrialEndStillClosesTheGame() {
			Play play = new Play();
			play.NewGame("Aurora");
			play.Do("wait 1445");
			play.Until("soft: セーブ | メニュー");
			// Year 2: event 188 issues the news.
			Assert.Contains("アストロ通信最新号", play.Do("wait 16000\nscreen"));
			string news = play.Do("key fire 15\nscreen");
			Assert.Contains("form.SubForm type=11", news);
			Assert.Contains("開拓団、一年目を終える", news);
			Assert.Contains(" 2年 1月1週", play.Until("soft: セーブ | メニュー"));
			string end = play.Do("wait 4400\nscreen");
			Assert.Contains(" 2年 3月4週", end);
			Assert.Contains("ここでLite版は終了となります", end);
			for (int i = 0; i < 12 && !play.Ended; i++) {
				play.Do("key fire 15");
			}
			Assert.True(play.Ended);
			Assert.StartsWith("market://details?id=local.colony&", play.Browser());
		}
	}
}
