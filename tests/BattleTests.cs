using Xunit;

namespace Tests {
	/// <summary>Battles met on an exploration: formation, auto arrange, scouting, win, loss, retreat.</summary>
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
	}
}
