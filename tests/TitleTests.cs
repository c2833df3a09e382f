/*
 * Each test drives a new Play through the title screen with scripted keys and waits, then checks
 * the screen text, the Ended flag or the last address handed to the browser. One test covers the
 * menu, its cursor and the quit dialog; the other covers the two links.
 */
using Xunit;

namespace Tests {
	public class TitleTests {
		[Fact]
		public void TitleMenuShowsAndQuitsThroughTheDialog() {
			Play play = new Play();
			string title = play.Do("wait 60\nscreen");
			Assert.Contains("スタート", title);
			Assert.Contains("正式版へ", title);
			Assert.Contains("soft: サイト | 終了", title);
			Assert.Contains("172,188: ☜", play.Do("key down 2\nscreen"));

			string dialog = play.Do("key soft2 15\nscreen");
			Assert.Contains("ゲームを終了します", dialog);
			// いいえ goes back to the menu with its soft keys
			string back = play.Do("key right 2\nkey fire 3\nscreen");
			Assert.DoesNotContain("ゲームを終了します", back);
			Assert.Contains("soft: サイト | 終了", back);
			Assert.False(play.Ended);
			// はい removes every form and the program ends
			play.Do("key soft2 15\nkey fire 3");
			Assert.True(play.Ended);
		}

		[Fact]
		public void SiteAndFullVersionOpenTheBrowser() {
			Play play = new Play();
			play.Do("wait 30\nkey soft1 2");
			Assert.Equal("http://localhost/", play.Browser());
			// Moving one row down and pressing fire gives a different address from soft key 1.
			play.Do("key down 2\nkey fire 2");
			Assert.StartsWith("market://details?id=local.colony&", play.Browser());
		}
	}
}
