using System.Text.RegularExpressions;
using Xunit;

namespace Tests {
	/// <summary>Battles met on an exploration: formation, auto arrange, scouting, win, loss, retreat; the endless shaft.</summary>
	public class BattleTests {
		[Fact]
		public void WonBattleGivesItsReward() {
			Play play = Trip.East();
			// The first formation explains itself.
			Assert.Contains("戦う前に隊列", Trip.Until(play, "隊列"));
			string ranks = Trip.Until(play, "soft: オート | 偵察");
			Assert.Contains("- 岩ガニの巣 -", ranks);
			Assert.Contains("ユウキ", ranks);
			Assert.Contains("戦闘開始", ranks);
			string scout = play.Do("key soft2 10\nscreen");
			Assert.Contains("岩ガニ", scout);
			Assert.Contains("小型", scout);
			// Back, then auto arrange puts the only member in the front cell under the cursor.
			Assert.Contains("50,184: ユウキ", play.Do("key soft2 10\nkey soft1 10\nscreen"));
			Assert.Contains("music: 12", Trip.StartBattle(play));
			string log = play.Screen();
			for (int i = 0; i < 40 && !log.Contains("倒れた"); i++) {
				log = play.Do("wait 10\nscreen");
			}
			Assert.Contains("岩ガニは倒れた", log);
			Assert.Contains("戦いに完全勝利", Trip.Until(play, "完全勝利"));
			// The exploration goes on, and the reward (the armour found) is announced.
			Trip.Until(play, "『防護服』を発見しました", true);
		}

		[Fact]
		public void SkillIsUsedInBattle() {
			Play play = new Play();
			play.NewGame("Aurora");
			ResidentTests.LearnPowerHit(play);
			// To 東の荒れ地: the team screen, ユウキ as the member, 出発する, はい (the fee follows his stats).
			play.Do(Play.Repeat(Trip.EAST, 20) + "key fire 15\nkey fire 15");
			Trip.Until(play, "soft: 初期化");
			Assert.Contains("万円を支払い", play.Do("key fire 15\nkey fire 10\nkey soft2 10\nkey down 5\nkey fire 15\nscreen"));
			play.Do("key fire 15");
			Trip.Until(play, "soft: オート | 偵察");
			Trip.StartBattle(play);
			play.Until("ユウキの強打", "wait 10", 40);
			Trip.Until(play, "完全勝利");
		}

		[Fact]
		public void LostBattleSendsTheTeamHome() {
			Play play = Trip.Pirates();
			string scout = play.Do("key soft2 10\nscreen");
			Assert.Contains("- 海賊のアジト -", scout);
			Assert.Contains("50,184: 海賊", scout);
			play.Do("key soft2 10");
			Trip.StartBattle(play);
			string lost = Trip.Until(play, "敗れてしま");
			Assert.Contains("アオイ星での戦いに敗れてしま", lost);
			Assert.Contains("探索隊はいったん帰還します", lost);
			Trip.Until(play, "探索隊が帰還準備に入りました");
			Trip.Until(play, "探索隊が帰還しました");
		}

		[Fact]
		public void RetreatLeavesTheBattle() {
			Play play = Trip.East();
			Trip.Until(play, "soft: オート | 偵察");
			Trip.StartBattle(play);
			Assert.Contains("戦闘から退却します", play.Do("key soft2 15\nscreen"));
			string after = play.Do("key fire 15\nwait 10\nscreen");
			Assert.Contains("GameForm:3,", after);
			Assert.Contains("soft:  | \n", after);
			Assert.Contains("戦いから退却しました", Trip.Until(play, "退却しました"));
			Trip.Until(play, "探索隊が帰還しました");
		}

		[Fact]
		public void ShaftSpeedKeysChangeTheBattleSpeed() {
			Play play = Shaft();
			// はい: healed, the next floor; its battle opens fast (the first floor cleared unlocked it).
			Assert.Contains("- 縦穴 2階 -", play.Do("wait 15\nkey fire 15\nscreen"));
			Trip.Until(play, "soft: オート | 偵察");
			Assert.Contains("soft: 通常速度 | 逃げる", play.Do("key down 5\nkey right 5\nkey right 5\nkey fire 15\nkey fire 15\nwait 25\nscreen"));
			int fast = Enemies(play.Do("wait 50\nscreen")) - Enemies(play.Do("wait 100\nscreen"));
			Assert.Contains("soft: 早送り | 逃げる", play.Do("key soft1 0\nscreen"));
			int normal = Enemies(play.Screen()) - Enemies(play.Do("wait 100\nscreen"));
			Assert.True(normal > 0 && fast > normal + 1, "fast " + fast + ", normal " + normal);
		}

		[Fact]
		public void ShaftAnsweredNoSendsTheTeamHome() {
			Play play = Shaft();
			// いいえ
			string home = play.Do("wait 15\nkey right 5\nkey fire 15\nwait 5\nscreen");
			Assert.Contains("soft: セーブ | メニュー", home);
			Assert.Contains("探索隊が帰還しました", home);
		}

		/// <summary>
		/// A new game: 岩の谷 (south of the meadow) explored, then the deep shaft in it; the first
		/// descent sends one member, who clears floor 1. The continue question is shown.
		/// </summary>
		private static Play Shaft() {
			Play play = new Play();
			play.NewGame("Aurora");
			Assert.Contains("岩の谷", play.Do(Play.Repeat("key 589824 1", 25) + "key fire 15\nscreen"));
			Trip.Depart(play);
			Trip.Until(play, "了解");
			Trip.Until(play, "soft: セーブ | メニュー");
			Assert.Contains("底の見えない深い縦穴", play.Do(Play.Repeat(Trip.EAST, 5) + "key fire 15\nscreen"));
			play.Do("key fire 15");
			Assert.Contains("- 縦穴 1階 -", Trip.Until(play, "soft: オート | 偵察"));
			Trip.StartBattle(play);
			string floor = Trip.Until(play, "1階を突破しました");
			Assert.Contains("回復して次の階へ進みますか", floor);
			return play;
		}

		/// <summary>The enemies left, drawn right of the battle's bottom bar.</summary>
		private static int Enemies(string screen) {
			MatchCollection counts = Regex.Matches(screen, @"^\d+,151: (\d+)$", RegexOptions.Multiline);
			return int.Parse(counts[counts.Count - 1].Groups[1].Value);
		}
	}
}
