/*
 * Debug menu screen that edits save values, previews body parts and characters, changes breeding
 * periods of battle fields, and opens talk, news and event-message subforms for checking. Init
 * lists the battle fields that have a positive breed_ and builds a talk list with duplicates
 * removed. Update then runs a four-state machine (0 menu, 1 body-part viewer, 2 character viewer,
 * 3 breed-period editor) driven by key repeat and pulse checks, and Draw renders whichever state
 * is current. The soft label at index 3 returns from a sub-state to the menu, or pops the form
 * when pressed in the menu.
 */
namespace form {
	using data;
	using java.lang;
	using kairo.unity.ui;
	using kairo.unity.util;
	using main;

	/// <summary>
	/// DebugForm
	/// </summary>
	public class DebugForm : MyFormBase {
		/// <summary>
		/// Wraps one entry of AppData.talks_; key_ is the comparison key used to drop duplicate
		/// talks in Init.
		/// </summary>
		private class TalkObject {
			public string text_;
			public string arg_;
			public string key_;
			public int chara_ = -1;
		}
		/// <summary>
		/// Single-bit key masks (powers of two) passed to the canvas key checks, one bit for each
		/// direction and one for select.
		/// </summary>
		private const int KEY_LEFT = 65536;
		private const int KEY_UP = 131072;
		private const int KEY_RIGHT = 262144;
		private const int KEY_DOWN = 524288;
		private const int KEY_SELECT = 1048576;

		private AppData apdat_;
		private Canvas canvas_;
		private FormManager formMan_;
		/// <summary>
		/// Static, so the chosen talk, news and event-message indices survive across DebugForm
		/// instances; slots 0, 1 and 2 belong to menu rows 7, 8 and 9.
		/// </summary>
		private static int[] confirm_ = new int[3];

		/// <summary>
		/// Menu row 0..13 in state 0; it wraps at both ends.
		/// </summary>
		private int select_;
		private int resource_;
		private int state_;
		private int frame_;
		private int chara_;
		private int bfd_;
		/// <summary>
		/// Indices into apdat_.battleFieldData_ of the fields that had breed_ &gt; 0 when Init ran;
		/// bfd_ indexes this array, not battleFieldData_ directly.
		/// </summary>
		private int[] battleFieldList_;
		// 会話
		public java.util.Vector talks_ = new java.util.Vector();

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public DebugForm() : base(AppData.FORMID_DEBUG) {
		}

		/// <summary>
		/// 初期化処理
		/// </summary>
		public override bool Init() {
			base.Init();
			// 内部データ
			this.apdat_ = AppData.GetInstance();
			// カンバス
			this.canvas_ = Canvas.GetInstance();
			// フォームマネージャ
			this.formMan_ = FormManager.GetInstance();
			// 方向キー状態
			this.canvas_.DecideKeyState();
			// ソフトラベル
			base.SetSoftLabel(AppData.softLabels_ [0], AppData.softLabels_ [3], null, null);
			// 状態管理
			this.state_ = 0;
			// 増殖期間設定リスト
			java.util.Vector p = new java.util.Vector();
			// Only fields with a positive breed_ are listed; a field whose breed_ is later lowered
			// to 0 in state 3 stays listed until the next Init.
			for (int i = 0; i < this.apdat_.battleFieldData_.Length; i++) {
				if (this.apdat_.battleFieldData_ [i].breed_ > 0) {
					p.AddElement(new JInteger(i));
				}
			}
			this.battleFieldList_ = this.apdat_.IntegerVectorToIntAry(p);
			// 会話作成
			this.talks_ = new java.util.Vector();
			for (int i = 0; i < AppData.talks_.Length; i++) {
				TalkObject to = new TalkObject();
				to.chara_ = -1;
				to.text_ = AppData.talks_ [i];
				to.arg_ = "";
				this.talks_.Add(to);
			}
			// 会話のキーをつくる
			for (int i = 0; i < this.talks_.Size(); i++) {
				TalkObject to = (TalkObject)this.talks_.ElementAt(i);
				// Fields from the third tab-separated column onward are concatenated into the key,
				// so the first two columns are ignored when spotting duplicates.
				string[] tt = StringUtil.Split(to.text_, "\t");
				to.key_ = "";
				for (int j = 2; j < tt.Length; j++) {
					to.key_ += tt [j];
				}
			}
			// Removes later talks whose key_ matches an earlier one, keeping the first. The inner
			// loop walks down from the end, so a removal never shifts an index still to be
			// visited; e.g. keys [A, B, A, A] lose positions 3 and 2 while i is 0, leaving [A, B].
			for (int i = 0; i < this.talks_.Size(); i++) {
				TalkObject to = (TalkObject)this.talks_.ElementAt(i);
				for (int j = this.talks_.Size() - 1; j >= i + 1; j--) {
					TalkObject to2 = (TalkObject)this.talks_.ElementAt(j);
					if (to.key_.Equals(to2.key_)) {
						this.talks_.RemoveElementAt(j);
					}
				}
			}
			return true;
		}

		/// <summary>
		/// 更新
		/// </summary>
		public override bool Update() {
			base.Update();
			if (this.state_ == 0) {
				// Must equal the 14 label rows built in Draw. Adding max before the modulo keeps
				// the result non-negative: from row 0, Up gives (0 - 1 + 14) % 14 = 13.
				int max = 14;
				if (this.canvas_.CheckKeyRepeat(KEY_UP)) {
					this.select_ = (this.select_ - 1 + max) % max;
				}
				if (this.canvas_.CheckKeyRepeat(KEY_DOWN)) {
					this.select_ = (this.select_ + 1 + max) % max;
				}
				// 資金
				if (this.select_ == 0) {
					if (this.canvas_.CheckKeyRepeat(KEY_LEFT)) {
						// Money moves in steps of 100000 and is floored at 0; increases have no
						// cap here.
						this.apdat_.save_.lngs [AppData.SAVEL_MONEY] = AppData.ClampMin(this.apdat_.save_.lngs [AppData.SAVEL_MONEY] - 100000L, 0L);
					}
					if (this.canvas_.CheckKeyRepeat(KEY_RIGHT)) {
						this.apdat_.save_.lngs [AppData.SAVEL_MONEY] = this.apdat_.save_.lngs [AppData.SAVEL_MONEY] + 100000L;
					}
				}
				// 文化
				if (this.select_ == 1) {
					if (this.canvas_.CheckKeyRepeat(KEY_LEFT)) {
						// Decreasing clamps culture points to 0..9999.
						this.apdat_.save_.ints [AppData.SAVEI_CULTURE_POINT] = AppData.Clamp(this.apdat_.save_.ints [AppData.SAVEI_CULTURE_POINT] - 1000, 0, 9999);
					}
					if (this.canvas_.CheckKeyRepeat(KEY_RIGHT)) {
						this.apdat_.save_.ints [AppData.SAVEI_CULTURE_POINT] = this.apdat_.save_.ints [AppData.SAVEI_CULTURE_POINT] + 1000;
					}
				}
				// 年
				if (this.select_ == 2) {
					if (this.canvas_.CheckKeyRepeat(KEY_LEFT)) {
						// The year is stored from 0, floored at 0, and shown +1 in Draw.
						this.apdat_.save_.ints [AppData.SAVEI_YEAR] = AppData.ClampMin(this.apdat_.save_.ints [AppData.SAVEI_YEAR] - 1, 0);
					}
					if (this.canvas_.CheckKeyRepeat(KEY_RIGHT)) {
						this.apdat_.save_.ints [AppData.SAVEI_YEAR] = this.apdat_.save_.ints [AppData.SAVEI_YEAR] + 1;
					}
				}
				// 月
				if (this.select_ == 3) {
					if (this.canvas_.CheckKeyRepeat(KEY_LEFT)) {
						// The month is held within 0..11, so Draw shows it as 1 to 12.
						this.apdat_.save_.ints [AppData.SAVEI_MONTH] = AppData.ClampMin(this.apdat_.save_.ints [AppData.SAVEI_MONTH] - 1, 0);
					}
					if (this.canvas_.CheckKeyRepeat(KEY_RIGHT)) {
						this.apdat_.save_.ints [AppData.SAVEI_MONTH] = AppData.ClampMax(this.apdat_.save_.ints [AppData.SAVEI_MONTH] + 1, 11);
					}
				}
				// ﾎﾞﾃﾞｨ
				if (this.select_ == 4 && this.canvas_.CheckKeyPulse(KEY_SELECT)) {
					this.state_ = 1;
				}
				// ｷｬﾗｸﾀ
				if (this.select_ == 5) {
					if (this.canvas_.CheckKeyPulse(KEY_SELECT)) {
						this.state_ = 2;
					}
				}
				// ｲﾍﾞﾝﾄ
				if (this.select_ == 6) {
					if (this.canvas_.CheckKeyPulse(KEY_SELECT)) {
						this.state_ = 3;
					}
				}
				// 会話
				if (this.select_ == 7) {
					if (this.canvas_.CheckKeyRepeat(KEY_LEFT)) {
						// Cycles the talk index over the deduplicated talks_, wrapping the same
						// way as the menu cursor.
						confirm_ [0] = (confirm_ [0] - 1 + this.talks_.Size()) % this.talks_.Size();
					}
					if (this.canvas_.CheckKeyRepeat(KEY_RIGHT)) {
						confirm_ [0] = (confirm_ [0] + 1 + this.talks_.Size()) % this.talks_.Size();
					}
					if (this.canvas_.CheckKeyPulse(KEY_SELECT)) {
						// Returns Push's result at once, so no later row and not the soft-label
						// exit is checked this frame.
						return this.Push(SubForm.MakeTalkForm(confirm_ [0], null));
					}
				}
				// 記事
				if (this.select_ == 8) {
					if (this.canvas_.CheckKeyRepeat(KEY_LEFT)) {
						confirm_ [1] = (confirm_ [1] - 1 + this.apdat_.newsTitles_.Length) % this.apdat_.newsTitles_.Length;
					}
					if (this.canvas_.CheckKeyRepeat(KEY_RIGHT)) {
						confirm_ [1] = (confirm_ [1] + 1 + this.apdat_.newsTitles_.Length) % this.apdat_.newsTitles_.Length;
					}
					if (this.canvas_.CheckKeyPulse(KEY_SELECT)) {
						return this.Push(SubForm.MakeNews(confirm_ [1], null));
					}
				}
				// ｲﾍﾞﾝﾄﾒｯｾｰｼﾞ
				if (this.select_ == 9) {
					if (this.canvas_.CheckKeyRepeat(KEY_LEFT)) {
						confirm_ [2] = (confirm_ [2] - 1 + this.apdat_.eventMsgs_.Length) % this.apdat_.eventMsgs_.Length;
					}
					if (this.canvas_.CheckKeyRepeat(KEY_RIGHT)) {
						confirm_ [2] = (confirm_ [2] + 1 + this.apdat_.eventMsgs_.Length) % this.apdat_.eventMsgs_.Length;
					}
					if (this.canvas_.CheckKeyPulse(KEY_SELECT)) {
						// Unlike rows 7 and 8, the event form receives the message string itself
						// rather than its index.
						return this.Push(SubForm.MakeEvent(this.apdat_.eventMsgs_ [confirm_ [2]], null));
					}
				}
				// 会話①
				if (this.select_ == 10 && this.canvas_.CheckKeyPulse(KEY_SELECT)) {
					// Pushes a fixed sequence of talk, wait and dialog subforms in one frame and
					// returns; these rows only show the scene, and the flag itself is set by row
					// 12.
					this.Push(SubForm.MakeTalkForm(1, "あ、今倒した敵がヘンテコな箱を落としていきました!!", null));
					this.Push(SubForm.MakeTalkForm(1, "箱の上にﾎﾞﾀﾝが付いてますね。\n早速押してみましょう。", null));
					this.Push(SubForm.MakeWait(10));
					this.Push(SubForm.MakeDialog("おまけモードが追加されました"));
					this.Push(SubForm.MakeWait(10));
					this.Push(SubForm.MakeTalkForm(1, "何かが起きたみたいですが…。\nあ!!よく見ると、箱に説明が書いてありました。", null));
					this.Push(SubForm.MakeTalkForm(1, "「このﾎﾞﾀﾝを押すと、新しく\nｹﾞｰﾑを始める時に、おまけﾓｰﾄﾞが選べるようになります。", null));
					this.Push(SubForm.MakeTalkForm(1, "おまけﾓｰﾄﾞでは、ｹﾞｰﾑを進めて仲間になる住民のほとんどが、最初の住民の姿になります。", null));
					this.Push(SubForm.MakeTalkForm(1, "なお、おまけﾓｰﾄﾞではﾊｲｽｺｱに登録が出来ませんので注意してください。」\nとの事でした。", null));
					this.Push(SubForm.MakeWait(5));
					this.Push(SubForm.MakeTalkForm(1, "それにしても、この縦穴は本当に底が無いようです。\nこれからどうしましょうか。", null));
					return true;
				}
				// 会話②
				if (this.select_ == 11 && this.canvas_.CheckKeyPulse(KEY_SELECT)) {
					// Same scripted sequence shape as row 10, with a different dialog and
					// explanation lines.
					this.Push(SubForm.MakeTalkForm(1, "あ、今倒した敵がヘンテコな箱を落としていきました!!", null));
					this.Push(SubForm.MakeTalkForm(1, "箱の上にﾎﾞﾀﾝが付いてますね。\n早速押してみましょう。", null));
					this.Push(SubForm.MakeWait(10));
					this.Push(SubForm.MakeDialog("高速戦闘が有効になりました"));
					this.Push(SubForm.MakeWait(10));
					this.Push(SubForm.MakeTalkForm(1, "何かが起きたみたいですが…。\nあ!!よく見ると、箱に説明が書いてありました。", null));
					this.Push(SubForm.MakeTalkForm(1, "「このﾎﾞﾀﾝを押すと、無限縦穴の戦闘時に左ｿﾌﾄｷｰが高速ﾎﾞﾀﾝになります。", null));
					this.Push(SubForm.MakeTalkForm(1, "無限縦穴以外の戦闘では使用出来ませんのでご注意ください」\nとの事でした。", null));
					this.Push(SubForm.MakeWait(5));
					return true;
				}
				// おまけモード
				if (this.select_ == 12 && this.canvas_.CheckKeyPulse(KEY_SELECT)) {
					// Sets the system-save flag and writes the system save immediately, separately
					// from the game save.
					this.apdat_.sysSave_.ints [AppData.SYSSAVEI_OMAKE_ON] = 1;
					this.apdat_.SaveSystem();
				}
				// タイトルへ戻る
				if (this.select_ == 13 && this.canvas_.CheckKeyPulse(KEY_SELECT)) {
					return this.formMan_.ChangeCurrentForm(this.apdat_.frmTitle_);
				}
				// Reached only if no row above returned; pops this form off the manager.
				if (this.apdat_.IsPushSoftLabel(3)) {
					return this.formMan_.Pop();
				}
			} else if (this.state_ == 1) {
				// The head index wraps over 0..46 and is passed to DrawHuman as the head image.
				int max2 = 47;
				if (this.canvas_.CheckKeyRepeat(KEY_LEFT)) {
					this.resource_ = (this.resource_ - 1 + max2) % max2;
				}
				if (this.canvas_.CheckKeyRepeat(KEY_RIGHT)) {
					this.resource_ = (this.resource_ + 1 + max2) % max2;
				}
				if (this.apdat_.IsPushSoftLabel(3)) {
					this.state_ = 0;
				}
			} else if (this.state_ == 2) {
				// The character offset wraps over 0..38; Draw adds 6 to pick the entry in
				// characters_.
				int max3 = 39;
				if (this.canvas_.CheckKeyRepeat(KEY_LEFT)) {
					this.chara_ = (this.chara_ - 1 + max3) % max3;
				}
				if (this.canvas_.CheckKeyRepeat(KEY_RIGHT)) {
					this.chara_ = (this.chara_ + 1 + max3) % max3;
				}
				if (this.apdat_.IsPushSoftLabel(3)) {
					this.state_ = 0;
				}
			} else if (this.state_ == 3) {
				// Up and Down are exclusive per frame, as are Left and Right below; the cursor
				// wraps over battleFieldList_.
				if (this.canvas_.CheckKeyRepeat(KEY_UP)) {
					this.bfd_ = (this.bfd_ - 1 + this.battleFieldList_.Length) % this.battleFieldList_.Length;
				} else if (this.canvas_.CheckKeyRepeat(KEY_DOWN)) {
					this.bfd_ = (this.bfd_ + 1 + this.battleFieldList_.Length) % this.battleFieldList_.Length;
				}
				BattleFieldData bfd = this.apdat_.battleFieldData_ [this.battleFieldList_ [this.bfd_]];
				if (this.canvas_.CheckKeyRepeat(KEY_LEFT)) {
					// The breed period moves in steps of 100, and both directions are floored at
					// 0.
					bfd.breed_ = AppData.ClampMin(bfd.breed_ - 100, 0);
				} else if (this.canvas_.CheckKeyRepeat(KEY_RIGHT)) {
					bfd.breed_ = AppData.ClampMin(bfd.breed_ + 100, 0);
				}
				if (this.apdat_.IsPushSoftLabel(3)) {
					this.state_ = 0;
				}
			}
			// 終了する
			return true;
		}

		/// <summary>
		/// 描画
		/// </summary>
		public override void Draw(Graphics g) {
			base.Draw(g);
			g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
			// Clears the 240x240 area each frame before any state draws; states 1 to 3 refill it
			// with their own background.
			g.FillRect(0, 0, 240, 240);
			if (this.state_ == 0) {
				// Left column is the label, right column its current value; row order must match
				// the select_ numbering used in Update.
				string[][] labels = {
					new string[]{"資金",AppData.CommaSeparate(this.apdat_.save_.lngs[AppData.SAVEL_MONEY])+" 円"},
					new string[]{"文化",AppData.CommaSeparate(this.apdat_.save_.ints[AppData.SAVEI_CULTURE_POINT])+" P"},
					new string[]{"年",""+(this.apdat_.save_.ints[AppData.SAVEI_YEAR]+1)+" 年"},
					new string[]{"月",""+(this.apdat_.save_.ints[AppData.SAVEI_MONTH]+1)+" 月"},
					new string[]{"ボディ",""},
					new string[]{"ｷｬﾗｸﾀ確認",""},
					new string[]{"増殖期間の変更",""},
					new string[]{"会話 確認",""+(confirm_[0]+1)+"/"+this.talks_.Size()},
					new string[]{"記事 確認",""+(confirm_[1]+1)+"/"+this.apdat_.newsTitles_.Length},
					new string[]{"ｲﾍﾞﾝﾄﾒｯｾｰｼﾞ 確認",""+(confirm_[2]+1)+"/"+this.apdat_.eventMsgs_.Length},
					new string[]{"おまけモード①会話",""},
					new string[]{"おまけモード②会話",""},
					new string[]{"おまけモードON","決定キーを押下"},
					new string[]{"タイトル画面へ戻る",""},
				};
				g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
				for (int i = 0; i < labels.Length; i++) {
					// Rows are 14 pixels apart starting at y = 10, and the ○ marker at x = 5 shows
					// the cursor.
					g.DrawString(labels [i] [0], 20, 10 + i * 14);
					g.DrawString(labels [i] [1], 120, 10 + i * 14);
					if (this.select_ == i) {
						g.DrawString("○", 5, 10 + i * 14);
					}
				}
			} else if (this.state_ == 1) {
				g.SetColor(Graphics.GetColorOfRGB(128, 128, 128));
				g.FillRect(0, 0, 240, 240);
				g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
				g.DrawString("頭  << "+StringUtil.FormatString(JString.ValueOf(this.resource_), 2)+" >>", 20, 10);
				// Draws body variants 0..17 with the chosen head in two rows of nine: dx = 30 + (i
				// % 9) * 22, dy = 60 + (i / 9) * 40, so i = 10 lands at (52, 100).
				for (int i = 0; i < 18; i++) {
					int dx = 30 + i % 9 * 22;
					int dy = 60 + i / 9 * 40;
					this.DrawHuman(g, dx, dy, 2, 0, i, this.resource_);
					// Number labels are blue by default, red for 9..15, and white for 3, 8, 16 and
					// 17, the switch overriding the earlier colours.
					g.SetColor(Graphics.GetColorOfRGB(64, 64, 255));
					if (9 <= i && i <= 15) {
						g.SetColor(Graphics.GetColorOfRGB(255, 64, 64));
					}
					switch (i) {
						case 3:
						case 8:
						case 16:
						case 17:
							g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
							break;
					}
					g.DrawString("" + i, dx, dy + 2, 2);
				}
			} else if (this.state_ == 2) {
				// The animation counter advances in Draw, so playback speed follows the draw rate;
				// it is reduced modulo the motion's frame count below so the motion loops.
				this.frame_ = (this.frame_ + 1) % int.MaxValue;
				g.SetColor(Graphics.GetColorOfRGB(128, 128, 128));
				g.FillRect(0, 0, 240, 240);
				g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
				g.DrawString("キャラ  << "+StringUtil.FormatString(JString.ValueOf(this.chara_), 2)+" >>", 20, 10);
				Character chara = this.apdat_.characters_ [6 + this.chara_];
				int sebId = chara.GetDefaultMotionSeb(1);
				g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
				g.DrawString(chara.name_, 20, 24);
				this.apdat_.DrawHuman(g, 30, 55, sebId, (this.frame_) % (this.apdat_.resBBody_.seb [sebId].GetMaxFrame()), 3, chara);
			} else if (this.state_ == 3) {
				g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
				g.FillRect(0, 0, 240, 240);
				g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
				for (int i = 0; i < this.battleFieldList_.Length; i++) {
					BattleFieldData bfd2 = this.apdat_.battleFieldData_ [this.battleFieldList_ [i]];
					g.DrawString(bfd2.tag_, 20, 24 + i * 12);
					// Shows breed_ in units of 100, and breedCount_ as a percentage of breed_,
					// e.g. 50 of 200 gives 25%; a zero breed_ shows 0% instead of dividing.
					g.DrawString("増殖帰還[" + (bfd2.breed_ / 100) + "]", 120, 24 + i * 12);
					g.DrawString((bfd2.breed_ > 0 ? bfd2.breedCount_*100/bfd2.breed_ : 0)+"%", 230, 24+i*12, 4);
					if (this.bfd_ == i) {
						g.DrawString("○", 5, 24 + i * 12);
					}
				}
			}
		}

		/// <summary>
		/// Draws one frame of motion sebId from resNBody_ at (x, y). Each sprite row gives an image
		/// id in column 1: negative ids are skipped, id 0 is drawn from resHead_ using head as the
		/// index, and any positive id becomes 1 + body, so every body part of the frame uses the
		/// same image. Columns 6 and 7 offset the position; columns 2 to 5 go to DrawImage
		/// unchanged.
		/// </summary>
		public void DrawHuman(Graphics g, int x, int y, int sebId, int frame, int body, int head) {
			ResourceManager res = this.apdat_.resNBody_;
			int[][] sps = res.seb [sebId].GetSprites(frame);
			for (int i = 0; i < sps.Length; i++) {
				// Reset for each sprite because the head branch swaps img to the head resource.
				Image[] img = res.img;
				int sx = sps [i] [2];
				int sy = sps [i] [3];
				int id = sps [i] [1];
				if (id < 0) {
					continue;
				} else if (id == 0) {
					id = head;
					img = this.apdat_.resHead_.img;
				} else if (id >= 1) {
					id = 1 + body;
				}
				g.DrawImage(img [id], x + sps [i] [6], y + sps [i] [7], sx, sy, sps [i] [4], sps [i] [5]);
			}
		}

		/// <summary>
		/// 再開処理
		/// </summary>
		public override bool Resume() {
			return base.Resume();
		}

		/// <summary>
		/// 終了処理
		/// </summary>
		public override bool Finish() {
			return base.Finish();
		}

	}
}
