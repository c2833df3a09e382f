using System.IO;
using kairo.unity.util;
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

		[Fact]
		public void CarriedOverCharactersOfferTheNewGameRows() {
			// The year-15 ending marks the residents in the system save (bins[1]); the trial build
			// cannot reach it, so the system save a first run wrote gets ユウキ (1) and フジオカ (3) marked.
			Play first = new Play();
			first.Do("wait 5");
			string path = Path.Combine(first.SaveDir, "record0.dat");
			Property sys = new Property(null, null, null, null, null);
			sys.Load(File.ReadAllBytes(path));
			sys.bins[1][1] = 1;
			sys.bins[1][3] = 1;
			File.WriteAllBytes(path, sys.Save());

			Play play = new Play(first.SaveDir);
			string rows = play.Do("wait 40\nkey fire 5\nkey fire 5\nscreen");
			Assert.Contains("ﾆｭｰｹﾞｰﾑ", rows);
			Assert.Contains(",93: アストロ星", rows);
			Assert.Contains(",127: ユウキ", rows);
			Assert.Contains(",143: ユウキ", rows);
			Assert.Contains("ｹﾞｰﾑをｽﾀｰﾄする", rows);
			// The planet is renamed; cancelling the resident's name panel keeps ユウキ.
			rows = play.Do("key fire 5\ntext Borea\nwait 3\nkey down 5\nkey fire 5\ntext\nwait 3\nscreen");
			Assert.Contains(",93: Borea", rows);
			Assert.Contains(",127: ユウキ", rows);
			// ｺﾋﾟｰ元: the second carried-over character with its stats.
			string chara = play.Do("key down 5\nkey fire 5\nkey right 5\nscreen");
			Assert.Contains("ｺﾋﾟｰするｷｬﾗｸﾀ 2/2", chara);
			Assert.Contains(": フジオカ", chara);
			Assert.Matches(@"(?m)^\d+,111: 体力\n\d+,111: 50\n\d+,111: 労働\n\d+,111: 15$", chara);
			Assert.Contains(",143: フジオカ", play.Do("key fire 5\nscreen"));
			Assert.Contains("Borea", play.Do("key down 5\nkey fire 5\nwait 5\nscreen"));
			play.NewGame(null);
			// The first resident keeps its name and has the copy's stats.
			string info = play.Do("key soft2 5\nkey down 5\nkey down 5\nkey fire 5\nkey fire 5\nkey fire 20\nscreen");
			Assert.Contains("住民の情報", info);
			Assert.Contains(": ユウキ", info);
			Assert.Matches(@"(?m)^\d+,\d+: 体力\n\d+,\d+: 50$", info);
		}
	}
}
