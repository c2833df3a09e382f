using Xunit;

namespace Tests {
	public class NewGameTests {
		[Fact]
		public void NewGameOpensTheMapWithTheOpeningEvent() {
			Play play = new Play();
			string opening = play.Do("wait 40\nkey fire 5\nkey fire 5\ntext Aurora\nwait 5\nscreen");
			Assert.Contains("form 2: GameForm", opening);
			Assert.Contains("Aurora", opening);
			string map = play.NewGame(null);
			Assert.Contains(" 1年 1月1週", map);
			Assert.Contains("8,000万円", map);
			// Menu → 住人 → 住民の一覧
			string residents = play.Do("key soft2 5\nkey down 5\nkey down 5\nkey fire 5\nkey fire 5\nscreen");
			Assert.Contains("ユウキ", residents);
		}
	}
}
