using System.IO;
using Xunit;

namespace Tests {
	/// <summary>
	/// Save (soft key セーブ) into the slot the game was started in, the weekly autosave, and the title's
	/// save-slot screen in a later run of the program: load, resume, delete, a record that cannot be read.
	/// </summary>
	public class SaveTests {
		// The main menu keeps its row: 建築 → 住人 (住民の一覧) → 情報 (惑星情報), two rows down each time.
		private const string MENU_NEXT = "key soft2 5\nkey down 5\nkey down 5\nkey fire 10\nkey fire 20\n";

		/// <summary>A new game in slot 1, saved at once; the program then ends.</summary>
		private static string SavedGame() {
			Play play = new Play();
			play.NewGame("Aurora");
			Assert.Contains("ゲームセーブ完了", play.Do("key soft1 5\nscreen"));
			play.Do("key fire 5\nquit");
			return play.SaveDir;
		}

		[Fact]
		public void ASavedGameComesBackAfterTheProgramEnds() {
			Play play = new Play();
			play.NewGame("Aurora");
			// Menu → 建築 (its first talks closed) → 家, one cell right of the rocket base (5 presses right-down).
			play.Do("key soft2 5\nkey fire 15");
			play.Until("soft:  | 戻る");
			play.Do("key fire 15");
			play.Until("soft: ヒント");
			play.Do("key 786432 1\nkey 786432 1\nkey 786432 1\nkey 786432 1\nkey 786432 1\nkey fire 3\nkey soft2 5\nwait 80");
			string house = play.Do("key fire 20\nscreen");
			Assert.Contains(": 家", house);
			Assert.Contains("7,900万円", house);
			string residents = play.Do("key soft2 5\n" + MENU_NEXT + "screen");
			Assert.Contains("住民の一覧", residents);
			Assert.Contains(": ユウキ", residents);
			string planet = play.Do("key soft2 5\n" + MENU_NEXT + "screen");
			Assert.Contains("5万円/月", planet);
			Assert.Contains("ゲームセーブ完了", play.Do("key soft2 5\nkey soft1 5\nscreen"));
			// A week later the autosave writes the suspend slot.
			Assert.Contains(" 1年 1月2週", play.Do("key fire 5\nwait 400\nscreen"));
			play.Do("quit");

			Play again = new Play(play.SaveDir);
			string slots = again.Do("wait 40\nkey fire 5\nscreen");
			Assert.Matches(@"(?m)^\d+,91: Aurora\n\d+,110:  1年 1月2週\n\d+,108: 7,900万$", slots);
			Assert.Matches(@"(?m)^\d+,138: Aurora\n\d+,157:  1年 1月1週\n\d+,155: 7,900万$", slots);
			// Slot 1 → ロード: the game as it was saved.
			string map = again.Do("key fire 15\nkey fire 5\nscreen");
			Assert.Contains("soft: セーブ | メニュー", map);
			Assert.Contains(" 1年 1月1週", map);
			Assert.Contains("7,900万円", map);
			Assert.Equal(house, again.Do("key fire 20\nscreen"));
			Assert.Equal(residents, again.Do("key soft2 5\n" + MENU_NEXT + "screen"));
			Assert.Equal(planet, again.Do("key soft2 5\n" + MENU_NEXT + "screen"));

			// The suspend slot resumes at once, a week on.
			string resumed = new Play(play.SaveDir).Do("wait 40\nkey fire 5\nkey up 3\nkey fire 5\nkey fire 20\nscreen");
			Assert.Contains(" 1年 1月2週", resumed);
			Assert.Contains(": 家", resumed);
		}

		[Fact]
		public void AColonyWithEveryAreaExploredSavesAndLoads() {
			Play play = new Play();
			play.NewGame("Aurora");
			// The four areas around the base are opened as a finished exploration opens them: 45 % cultivated.
			dynamic map = play.AppData().map_;
			foreach (int[] block in new[] { new[] { 1, 0 }, new[] { 1, 1 }, new[] { 2, 1 }, new[] { 0, 2 } }) {
				map.OpenBlock(block[0], block[1]);
				map.UpdateFindMapChips();
				map.UpdateFindBlock();
				map.UpdateFindMapChips();
			}
			map.UpdateViewRange();
			map.MakeBBViewList();
			// The first talk on the cultivation ratio is closed; the others come one by one.
			Trip.Until(play, "soft: セーブ | メニュー");
			Assert.Contains("ゲームセーブ完了", play.Do("key soft1 5\nscreen"));
			// The weekly autosave writes the suspend slot.
			play.Do("key fire 5");
			Trip.Until(play, " 1年 1月2週");
			play.Do("quit");

			Play again = new Play(play.SaveDir);
			Assert.Matches(@"(?m)^\d+,110:  1年 1月2週$", again.Do("wait 40\nkey fire 5\nscreen"));
			Assert.Contains(" 1年 1月1週", again.Do("key fire 15\nkey fire 5\nscreen"));
			// The loaded colony has its areas: the talks go on up to 40 %.
			Trip.Until(again, "開拓率が40%をこえました");
		}

		[Fact]
		public void ADeletedSaveShowsAnEmptySlotAndStartsANewGame() {
			string dir = SavedGame();
			Play play = new Play(dir);
			play.Do("wait 40\nkey fire 5\nkey fire 15\nkey down 3\nkey down 3");
			Assert.Contains("今のセーブデータは", play.Do("key fire 15\nscreen"));
			// The question starts on いいえ, which keeps the save.
			string kept = play.Do("key fire 15\nscreen");
			Assert.Contains(",138: Aurora", kept);
			Assert.DoesNotContain("空きスロット", kept);
			// 戻る after that closes the menu and still keeps it.
			Assert.Contains(",138: Aurora", play.Do("key soft2 15\nscreen"));
			play.Do("key fire 15\nkey down 3\nkey down 3");
			Assert.Contains("空きスロット", play.Do("key fire 15\nkey left 3\nkey fire 5\nscreen"));

			Play again = new Play(dir);
			Assert.Contains("空きスロット", again.Do("wait 40\nkey fire 5\nscreen"));
			Assert.Contains("panel: 惑星の名前", again.Do("key fire 5\nscreen"));
		}

		[Fact]
		public void ARecordThatCannotBeReadFailsToLoadAndStaysOnTheTitle() {
			string dir = SavedGame();
			string record = Path.Combine(dir, "record1.dat");
			byte[] bytes = File.ReadAllBytes(record);
			File.WriteAllBytes(record, bytes[..(bytes.Length / 2)]);

			Play play = new Play(dir);
			string failed = play.Do("wait 40\nkey fire 5\nkey fire 15\nkey fire 5\nscreen");
			Assert.Contains("ロードに失敗しました", failed);
			Assert.Contains("form 1: TitleForm:2", failed);
			string title = play.Do("wait 12\nkey fire 5\nscreen");
			Assert.Contains("データを選択してください", title);
			Assert.DoesNotContain("GameForm", title);
		}
	}
}
