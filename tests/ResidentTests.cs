using System.Text.RegularExpressions;
using Xunit;

namespace Tests {
	/// <summary>Residents (list, info, equipment, level up, skills), techniques, research and development.</summary>
	public class ResidentTests {
		[Fact]
		public void LevelUpRaisesTheStatsAndIsRefusedWithoutMoney() {
			Play play = new Play();
			play.NewGame("Aurora");
			Assert.Contains("110万", play.Menu("住人", "レベルアップ"));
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
			play.Menu("住人", "住民の一覧");
			Assert.Contains("住民の情報", play.Do("key fire 15\nscreen"));
			// No weapon found yet: the weapon row has nothing to offer.
			Assert.Contains("装備出来る物がありません", play.Do("key fire 15\nscreen"));
			play.Do("key fire 15\nkey soft2 10\nkey soft2 10");
			ExploreEastWasteland(play);
			Assert.Contains("防護服", play.Menu("開発", "アーマー"));
			Assert.Contains("防護服を開発しました", play.Do("key fire 15\nkey fire 15\nscreen"));
			play.Do("key fire 15");
			play.Until("soft: セーブ", "key soft2 10");
			play.Menu("住人", "住民の一覧");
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
			LearnPowerHit(play);
			play.Menu("住人", "住民の一覧");
			string info = play.Do("key fire 15\nkey down 5\nkey down 5\nscreen");
			Assert.Matches(@"\d+,178: 強打", info);
			Assert.Contains("スキルの変更", play.Do("key fire 15\nscreen"));
			string books = play.Do("key fire 15\nscreen");
			Assert.Contains("1 / 1冊", books);
			Assert.Contains("ガードの書を使い、", play.Do("key fire 15\nscreen"));
			play.Until("スキル『ガード』を覚えました");
			info = play.Until("住民の情報");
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
			play.Do(Play.Repeat("key left 1", 20) + Play.Repeat("key down 1", 10) + "wait 5\nkey fire 10\nkey fire 15");
			Dispatch(play, null);
			play.Do(Play.Repeat("key right 1", 20) + Play.Repeat("key down 1", 10) + "wait 5\nkey fire 10\nkey fire 15");
			Dispatch(play, "新しい技術『採掘技術』を手に");
			Assert.Contains("消費してレベルアップ", play.Menu("技術"));
			Assert.Contains("研究ポイントを 100 使い、", play.Do("key fire 15\nscreen"));
			play.Do("key fire 15");
			Assert.Contains("『採掘技術』の技術レベルが2", play.Until("に上がりました"));
			play.Until("soft:  | 戻る");
			Assert.Contains("研究ポイントが足りません", play.Do("key fire 15\nscreen"));
		}

		[Fact]
		public void DevelopmentFinishesAndForestsCanBeCleared() {
			Play play = new Play();
			play.NewGame("Aurora");
			// The cursor on a forest of はじまりの草原; opening the build menu makes 森林の伐採 researchable.
			play.Do(Play.Repeat("key left 1", 33) + Play.Repeat("key down 1", 10) + "wait 5");
			Assert.Contains("『森林の伐採』を覚えていません", Demolish(play));
			play.Do("key soft2 10");
			Assert.Contains("森林の伐採", play.Menu("開発", "特殊"));
			string started = play.Do("key fire 15\nkey fire 15\nscreen");
			Assert.Contains("森林の伐採 0%", started);
			Assert.Contains("7,900万円", started);
			Assert.Contains("いまは『森林の伐採』を開発中", play.Until("進み具合は"));
			play.Until("soft: サイト");
			play.Do("key soft2 10");
			play.Until("『森林の伐採』の開発が完了", "wait 20", 60);
			// Developed, it is offered no more.
			Assert.Contains("開発出来る物がありません", play.Menu("開発", "特殊"));
			play.Until("soft: セーブ", "key soft2 10");
			Assert.Contains("『森』を撤去", Demolish(play));
		}

		// Yuuki learns 強打 at level 5: four level ups from the menu, then back to the map.
		internal static void LearnPowerHit(Play play) {
			play.Menu("住人", "レベルアップ");
			play.Do("key fire 15");
			for (int i = 0; i < 4; i++) {
				play.Do("key fire 15\nwait 60\nkey fire 15");
			}
			play.Until("soft: セーブ", "key soft2 10");
		}

		// The build menu's 撤去 (demolish) entry, its first-time talks closed; returns the demolish screen.
		private static string Demolish(Play play) {
			play.Menu("建築");
			play.Until("建設");
			return play.Do("key right 5\nkey fire 15\nscreen");
		}

		// Sends Yuuki from the base to 東の荒れ地 (the block to its right) and plays the expedition
		// through: its talks, the battle with the crabs and the spoils (skill book, research plans).
		private static void ExploreEastWasteland(Play play) {
			play.Do(Play.Repeat("key right 1", 20) + Play.Repeat("key down 1", 10) + "wait 5\nkey fire 10\nkey fire 15");
			play.Until("soft: 初期化");
			play.Do("key fire 15");
			play.Until("soft: ソート");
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

	}
}
