/*
 * Draws one of several list-style and notice dialogs, chosen by type_. These are resident and
 * member lists with optional exploration totals, production choice, exploration team setup and
 * start point, skill details and change, notices for new residents, facilities, planets and
 * rewards, an income report, planet info and an upkeep breakdown. Most branches take an int array
 * from DrawWindow and use entries 4, 5, 6 and 7 as the content box's top, right, bottom and left
 * edges. They draw rows from list1_, list2_, scrollValue_, select_ and page_, and register touch
 * regions whose ids combine 131072 with a row or command index. Among fields, the method itself
 * assigns only frame_, frame2_ and errLine_.
 */
using System;
using kairo.unity.form;
using kairo.unity.surface;
using kairo.unity.ui;
using kairo.unity.util;
using main;
using java.lang;

namespace form
{
	public partial class SubForm : MyFormBase
	{
		/// <summary>
		/// Each call draws the whole dialog once, and the notice branches advance frame_ and
		/// frame2_ on every call, so repeated calls animate them. Each branch needs its own fields
		/// set beforehand, such as explore_ for the exploration branches and chara_ for a
		/// new-resident notice.
		/// </summary>
		private void  DrawListScreen(kairo.unity.ui.Graphics g)
		{
			// Type 21 shares this branch with the resident, member and canvass lists. list2_ holds
			// one entry per page and page_ indexes it, so page_ must stay below list2_.Length.
			if (type_ == 21 || type_ == TYPE_RESIDENTS_LVUP || type_ == TYPE_EXPLORE_MEMBER || type_ == TYPE_ALREADY_CANVASS || type_ == TYPE_YET_CANVASS)
			{
				// errLine_ steps from 0 to 7 as this branch draws and is set to -1 when it
				// finishes, so a value left behind shows the last stage reached.
				errLine_ = 0;
				
				System.String title = System.String.Empty;
				if (type_ == 21)
				{
					title = LT("住民の一覧");
				}
				else if (type_ == TYPE_RESIDENTS_LVUP)
				{
					title = LT("住民の一覧");
				}
				else if (type_ == TYPE_EXPLORE_MEMBER)
				{
					title = LT("隊員の選択");
				}
				else if (type_ == TYPE_ALREADY_CANVASS)
				{
					title = LT("勧誘済みの住民");
				}
				else if (type_ == TYPE_YET_CANVASS)
				{
					title = LT("未勧誘の住民");
				}
				
				errLine_ = 1;
				// ph and pv are the window width and height passed to DrawWindow, and the height
				// grows by 16 when explore_ is set to make room for the totals row drawn below.
				int ph = 218;
				int pv = 168;
				if (explore_ != null)
				{
					pv += 16;
				}
				
				errLine_ = 2;
				// Style 0x4 is always set, and the 0x3 bits are added only when list2_ has more
				// than one entry.
				int style = 0x4;
				if (list2_.Length > 1)
				{
					style |= 0x3;
				}
				
				// The title always ends in a page counter: with page_ 1 and three entries in
				// list2_ it ends in " 2/3".
				int[] r = DrawWindow(g, ph, pv, title + " " + (page_ + 1) + "/" + list2_.Length, 8, 24, 21, 80, style);
				
				errLine_ = 3;
				// DrawResidentList fills the rows inside r, and the totals row below is laid over
				// the bottom of the same box.
				DrawResidentList(g, r);
				errLine_ = 4;
				
				if (explore_ != null)
				{
					int ex = r[7] + 5;
					int ey = r[6] - 21;
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(128, 184, 255));
					g.DrawLine(r[7] + 2, ey, r[5] - 3, ey, 1f);
					ey += 4;
					int tcost_ = 0;
					int tnum_ = 0;
					
					// selectList_ runs parallel to list1_, and each true flag adds that
					// character's explore cost and counts one member. For example, two checked
					// slots with costs 30 and 45 give tcost_ 75 and tnum_ 2.
					for (int i = 0; i < selectList_.Length; i++)
					{
						if (!selectList_[i])
						{
							continue;
						}
						tcost_ += apdat_.characters_[list1_[i]].GetExploreCost();
						tnum_++;
					}
					
					int tx = r[5] - 10;
					
					// Power comes from the same list1_ and selectList_ pair, so only checked
					// members count toward it.
					int explorePower = game.DispatchTeam.GetExplorePower(list1_, selectList_);

					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(60, 100, 200));
					g.DrawString(LF("10,,+1"), "計", ex, ey);
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(128, 184, 255));
					// The divider after the label sits 14 pixels right in the Japanese layout and
					// 42 pixels right otherwise.
					if (Jp())
					{
						g.DrawLine(ex + 14, ey - 4, ex + 14, ey - 4 + 18, 1f);
					}
					else
					{
						g.DrawLine(ex + 42, ey - 4, ex + 42, ey - 4 + 18, 1f);
					}
					// When the comma-separated cost is longer than 7 characters, both column
					// anchors move 6 pixels left per extra character. A 9-character text gives n =
					// 2 and a 12-pixel shift.
					if (StringEx.Length(main.AppData.CommaSeparate(tcost_)) > 7)
					{
						int n = StringEx.Length(main.AppData.CommaSeparate(tcost_)) - 7;
						ex -= n * 6;
						tx -= n * 6;
					}
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
					// Shows the selected count against the team size from explore_.GetHumanNum(),
					// such as 3/5.
					System.String s = LT("<0>/<1>人");
					s = StringUtil.Replace(s, "<0>", string.Empty + tnum_);
					s = StringUtil.Replace(s, "<1>", string.Empty + explore_.GetHumanNum());
					// The non-Japanese layout moves the count, the power and their dividers 20
					// pixels left.
					g.DrawString(LF("10,,+1"), s, ex + 102 - 3 + (Jp() ? 0 : -20), ey, 4);
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(128, 184, 255));
					g.DrawLine(ex + 102 + 3 + (Jp() ? 0 : -20), ey - 4, ex + 102 + 3 + (Jp() ? 0 : -20), ey - 4 + 18, 1f);
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
					g.DrawString(LF("10,,+1"), JString.ValueOf(explorePower), tx - 55 + (Jp() ? 0 : -20), ey, 4);
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(128, 184, 255));
					g.DrawLine(tx - 55 + 3 + 1 + (Jp() ? 0 : -20), ey - 4, tx - 55 + 3 + 1 + (Jp() ? 0 : -20), ey - 4 + 18, 1f);
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
					// The cost turns red when it exceeds apdat_.save_.lngs[0], the same test the
					// team setup screen applies to its departure cost.
					if (tcost_ > apdat_.save_.lngs[0])
					{
						g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(200, 0, 0));
					}
					g.DrawString(LF("10,,+1"), YEN("万", tcost_), r[5] - 5, ey, 4);
				}

				errLine_ = 5;
				int ux = r[7] + 5;
				int uy = GetBoxFooterY(r[6]);
				// pointer is the current page's entry in list2_, and it only decides the footer
				// hint when the type is neither member selection nor uncanvassed residents.
				int pointer = list2_[page_];
				
				errLine_ = 6;
				uy = GetBoxFooterY(r[6]);
				
				errLine_ = 7;
				g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(60, 100, 200));
				// The first match wins, and the two type checks come before pointer. Pointer
				// values 0, 6 and 2 get the details hint, 3 and 4 get the equipment hint, and any
				// other value leaves the footer empty.
				if (type_ == TYPE_EXPLORE_MEMBER)
				{
					g.DrawString("探索隊に参加する隊員を選択します", 120, uy, 2);
				}
				else if (type_ == TYPE_YET_CANVASS)
				{
					g.DrawString("まだ勧誘をしていない住民です", 120, uy, 2);
				}
				else if (pointer == 0)
				{
					g.DrawString("タッチで詳細を見ます", 120, uy, 2);
				}
				else if (pointer == 6)
				{
					g.DrawString("タッチで詳細を見ます", 120, uy, 2);
				}
				else if (pointer == 2)
				{
					g.DrawString("タッチで詳細を見ます", 120, uy, 2);
				}
				else if (pointer == 3)
				{
					g.DrawString("タッチで装備を変更します", 120, uy, 2);
				}
				else if (pointer == 4)
				{
					g.DrawString("タッチで装備を変更します", 120, uy, 2);
				}
				errLine_ = -1;
			}
			else if (type_ == TYPE_PLANT_CHANGE)
			{
				// The header comes from the first flag that mapchip_.Check accepts, tested in the
				// order shown, and it stays empty if none matches.
				System.String header = System.String.Empty;
				if (mapchip_.Check(262144))
				{
					header = "製品の変更";
				}
				else if (mapchip_.Check(128))
				{
					header = "生産品の詳細";
				}
				else if (mapchip_.Check(16777216))
				{
					header = "生産品の変更";
				}
				else if (mapchip_.Check(33554432))
				{
					header = "加工品の詳細";
				}
				int[] r = DrawWindow(g, 218, 186, header, 8, 24, 21, 80, 0x4);
				// DrawScroll gets the list length and a visible count of 5, which matches the row
				// loop below.
				DrawScroll(g, r, list1_.Length, 5, 0, 131072);

				int hx = r[7] + 10;
				int hy = GetBoxHeaderY(r[4]);
				header = "価格";
				g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(60, 100, 200));
				g.DrawString(header, r[5] - 15, r[4] - 14, 4);

				hy = r[4] + 7;
				// At most five rows are drawn, starting at scrollValue_, and the loop stops early
				// at the end of list1_, so a short list draws fewer rows.
				for (int i = scrollValue_; i < scrollValue_ + 5; i++)
				{
					if (i >= list1_.Length)
					{
						break;
					}
					data.ItemData itemData = null;
					// A list1_ entry of -1 has no item data and is drawn as the stop-production
					// row, while any other value indexes apdat_.itemData_.
					if (list1_[i] != -1)
					{
						itemData = apdat_.itemData_[list1_[i]];
					}
					if (select_ == i)
					{
						g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(200, 200, 255));
						g.FillRect(hx - 1, hy - 1, r[5] - hx - 5, 14f);
					}
					if (itemData == null)
					{
						header = "[生産を停止する]";
						g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString(header, hx, hy);
					}
					else
					{
						apdat_.DrawIcon(g, hx, hy - 3, itemData.icon_);
						g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString(LF("10,,+1"), itemData.name_, hx + 20, hy);
						g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString(LF("10,,+1"), YEN("万", itemData.price_), r[5] - 15, hy, 4);
					}
					// Each row registers a touch strip 20 pixels tall with id 131072 | i, where i
					// is the absolute list index rather than the visible row.
					surface.GameView.AddTouch(g, 3, 0, hy - 5, r[5] - 15, 20, 131072 | i, TouchOption.Create(16));
					if (select_ == i)
					{
						apdat_.resCom_.seb[0].Draw(g, r[5] - 5, hy + 8, apdat_.resCom_.img, -1);
					}
					hy += 16;
				}

				hy = r[6] - 21 - 16;
				g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(128, 184, 255));
				g.DrawLine(r[7] + 2, hy, r[5] - 3, hy, 1f);
				hy += 4;
				
				data.ItemData item = null;
				// select_ must be a valid index into list1_ even when that row is scrolled out of
				// view, because the materials and footer hint follow the selected entry, not the
				// visible rows.
				if (list1_[select_] != -1)
				{
					item = apdat_.itemData_[list1_[select_]];
				}

				g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(60, 100, 200));
				g.DrawString("材料", r[7] + 10, hy);
				if (item != null)
				{
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
					// Each materials_ entry is a pair: element 0 indexes itemData_ for the name
					// and element 1 is the count, drawn one per 16-pixel line.
					for (int i = 0; i < item.materials_.Length; i++)
					{
						g.DrawString(apdat_.itemData_[item.materials_[i][0]].name_, r[5] - 46, (hy + i * 16), 4);
						g.DrawString(StringUtil.Replace(LT("<0>個"), "<0>", string.Empty + item.materials_[i][1]), r[5] - 10, (hy + i * 16), 4);
					}
				}

				hx = r[7] + 5;
				hy = GetBoxFooterY(r[6]);
				g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(60, 100, 200));
				// The footer hint follows the selection, giving the stop hint for the -1 entry and
				// the start hint otherwise.
				if (item == null)
				{
					g.DrawString("タッチで生産を停止します", 120, hy, 2);
				}
				else
				{
					g.DrawString("タッチで生産を開始します", 120, hy, 2);
				}
			}
			else if (type_ == TYPE_EXPLORE_GROUP)
			{
				int style = 0x4;
				if (list1_.Length > 1)
				{
					style |= 0x3;
				}

				// These indices are compared with select_ to highlight commands and are added into
				// touch ids. By default member selection is 0 and departure is 1.
				int cmdHDescent = -1;
				int cmdHMember = 0;
				int cmdHExit = 1;
				// The start-point command row only appears for a type 0 exploration that has
				// already made progress. When it does, it takes index 0 and the member and depart
				// commands move down to 1 and 2. Otherwise cmdHDescent stays -1, so select_ can
				// never highlight it.
				if (explore_.type_ == 0 && explore_.exploreProgress_ > 0)
				{
					cmdHDescent = 0;
					cmdHMember = 1;
					cmdHExit = 2;
				}

				int[] r = DrawWindow(g, 218, 186, "探索隊の編成", 8, 10, 21, 80, 0);
				
				// The top band is split into a 60 by 60 preview box on the left and an info box
				// filling the rest. Drawing in the preview is clipped 4 pixels inside each edge.
				int wl = r[7];
				int wr = (wl + 60);
				int wt = r[4];
				int wb = (wt + 60);
				apdat_.DrawBox(g, wl, wt, wr, wb);
				g.SetClip(wl + 4, wt + 4, wr - wl - 8, wb - wt - 8);
				// planet_, mapchip_ and block_ are each drawn only when set, layered in that order
				// and centred in the preview.
				if (planet_ != null)
				{
					apdat_.resPlanet_.DrawSeb(g, (wl + (wr - wl) / 2 - 30), (wt + (wb - wt) / 2 - 30), 0, planet_.resource_);
				}
				if (mapchip_ != null)
				{
					apdat_.resChip_.DrawSeb(g, (wl + (wr - wl) / 2 - 20), (wt + (wb - wt) / 2 - 9), mapchip_.GetModel().seb_, mapchip_.GetFrame());
				}
				if (block_ != null)
				{
					int wmx = (wl + (wr - wl) / 2 - 20);
					int wmy = (wt + (wb - wt) / 2 - 9 - 19 - 5);

					// block_ holds a block x and y, and the chip found for it is the top corner of
					// a 3 by 3 group, so chip.yi_ + 2 and chip.xi_ + 2 must stay inside mapchips_.
					game.MapChip chip = apdat_.map_.GetMapChipFromBlock(block_[0], block_[1]);
					// The render mode is (0, 128, 0) while the group is drawn and is set back to
					// (0, 255, 0) before the clip is cleared.
					g.SetRenderMode(0, 128, 0);
					for (int i = 0; i < 3; i++)
					{
						for (int j = 0; j < 3; j++)
						{
							game.MapChip chip2 = apdat_.map_.mapchips_[chip.yi_ + i][chip.xi_ + j];
							// Placement is isometric: one column right moves 20 right and 10 down,
							// and one row down moves 20 left and 10 down. For i = 1 and j = 2 the
							// chip lands at wmx + 20, wmy + 30.
							int chipX = (wmx + (j - i) * 20);
							int chipY = (wmy + (j + i) * 10);
							kairo.unity.ui.ResourceManager resource = chip2.GetResource();
							// Here the model's seb_ is taken modulo 100, while the single mapchip_
							// drawn above uses it unchanged.
							resource.DrawSeb(g, chipX, chipY, chip2.GetModel().seb_ % 100, chip2.GetFrame());
							// Chips on the last row or last column get an extra overlay frame from
							// resGame_.
							if (i == 2 || j == 2)
							{
								apdat_.resGame_.seb[4].DrawFrame(g, chipX, chipY, apdat_.resGame_.img, 0, -1);
							}
						}
					}
					g.SetRenderMode(0, 255, 0);
				}
				g.ClearClip();
				
				wl = wr;
				wr = r[5];
				apdat_.DrawBox(g, wl, wt, wr, wb);
				int cx = wl + 10;
				int cy = wt + 7;
				// gold is the sum of the explore costs of the characters whose indices are in
				// list2_.
				int gold = 0;
				for (int i = 0; i < list2_.Length; i++)
				{
					gold += apdat_.characters_[list2_[i]].GetExploreCost();
				}
				// Past 6 comma-separated characters the info box widens, and each extra character
				// moves the labels 3 pixels left and the right edge 3 pixels out. An 8-character
				// amount gives n = 2, so cx moves 6 left and wr moves 6 right.
				if (StringEx.Length(main.AppData.CommaSeparate(gold)) > 6)
				{
					int n = StringEx.Length(main.AppData.CommaSeparate(gold)) - 6;
					cx -= n * 6 / 2;
					wr += n * 6 / 2;
				}

				g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(60, 100, 200));
				if (Jp())
				{
					g.DrawString("行き先", cx + 18, cy, 2);
				}
				else
				{
					g.DrawString("行き先", cx + 18, cy - 4, 2);
				}
				
				g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
				if (Jp())
				{
					// The non-Japanese layout puts values 12 pixels from the right edge instead of
					// 20 and shifts them and their labels down.
					g.DrawString(explore_.GetPlaceName(), wr - 20, cy, 4);
				}
				else
				{					
					g.DrawString(explore_.GetPlaceName(), wr - 12, cy + 8, 4);
				}
				cy += 16;
				long researchMax = 0;
				// With a start-point row, list1_[value1_] sets the progress assumed at departure.
				// A value of -1 means none, -2 means the current progress, and any other value is
				// an exploreData_ entry whose research_ goes through GetExploreProgress. Without
				// that row the current progress is used.
				if (cmdHDescent == 0)
				{
					int area = list1_[value1_];
					if (area == -1)
					{
						researchMax = 0;
					}
					else if (area == -2)
					{
						researchMax = explore_.exploreProgress_;
					}
					else
					{
						researchMax = explore_.GetExploreProgress(apdat_.exploreData_[area].research_);
					}
				}
				else
				{
					researchMax = explore_.exploreProgress_;
				}

				g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(60, 100, 200));
				if (Jp())
				{
					g.DrawString("予想期間", cx + 18, cy, 2);
				}
				else
				{
					g.DrawString("予想期間", cx + 18, cy + 6, 2);
				}
				// Days are (GetExploreMax() - researchMax) divided by power * 86400 / 7 with
				// integer division, plus one. With power 7 the divisor is 86400, so 172800
				// remaining shows 3 days and 100000 shows 2. A power of 0 shows "--" instead,
				// which keeps the division from running.
				int power = game.DispatchTeam.GetExplorePower(list2_);

				g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
				if (Jp())
				{
					g.DrawString(power != 0 ? StringUtil.Replace(LT("<0>日"), "<0>", JString.ValueOf((explore_.GetExploreMax() - researchMax) / (power * 24 * 60 * 60 / 7) + 1)) : "--", wr - 20, cy, 4);
				}
				else
				{
					g.DrawString(power != 0 ? StringUtil.Replace(LT("<0>日"), "<0>", JString.ValueOf((explore_.GetExploreMax() - researchMax) / (power * 24 * 60 * 60 / 7) + 1)) : "--", wr - 12, cy + 6, 4);
				}
				cy += 16;
				g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(60, 100, 200));
				if (Jp())
				{
					g.DrawString("出発費用", cx + 18, cy, 2);
				}
				else
				{
					g.DrawString("出発費用", cx + 18, cy + 6, 2);
				}
				g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
				// The departure cost turns red when gold exceeds apdat_.save_.lngs[0].
				if (gold > apdat_.save_.lngs[0])
				{
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(200, 0, 0));
				}
				if (Jp())
				{
					g.DrawString(YEN("万", gold), wr - 20, cy, 4);
				}
				else
				{
					g.DrawString(YEN("万", gold), wr - 12, cy + 6, 4);
				}
				
				// The lower box runs from the top band's bottom to the content bottom and holds
				// the start-point line, the member count and the member slots.
				wl = r[7];
				wr = r[5];
				wt = wb;
				wb = r[6];
				apdat_.DrawBox(g, wl, wt, wr, wb);
				cx = wl + 10;
				cy = wt + 8;

				int tn;
				System.String text;

				// The command text follows the same three list1_[value1_] cases as researchMax
				// above.
				if (cmdHDescent == 0)
				{
					int area = list1_[value1_];
					text = System.String.Empty;
					if (area == -1)
					{
						text = "最初から探索を開始";
						tn = 0;
					}
					else if (area == -2)
					{
						text = "続きから探索を開始";
						tn = explore_.GetExploreRatio(explore_.exploreProgress_);
					}
					else
					{
						text = StringUtil.Replace(LT("<0>から探索を開始"), "<0>", apdat_.exploreData_[area].name_);
						tn = apdat_.exploreData_[area].research_;
					}
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
					int[] er = apdat_.DrawCommand(g, text, 120, cy, 2, select_ == cmdHDescent, 4, select_ == cmdHDescent, this, loopCounter_, LF("10,,+1"));
					// The touch area starts 10 pixels above the command and extends 20 pixels
					// beyond its height. Its id is 131072 | cmdHDescent, which is plain 131072
					// because cmdHDescent is 0 in this branch.
					surface.GameView.AddTouch(g, 3, er[0], (er[1] - 10), er[2], er[3] + 20, 131072 | cmdHDescent);
				}
				else
				{
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
					// Without a start-point row this line reports progress so far, and a nonzero
					// ratio is raised to at least 1, so small progress never reads 0%.
					researchMax = explore_.exploreProgress_;
					if (researchMax == 0)
					{
						g.DrawString("初挑戦", 120, cy, 2);
					}
					else
					{
						text = LT("<0>%まで探索が完了");
						text = StringUtil.Replace(text, "<0>", JString.ValueOf(AppData.ClampMin(explore_.GetExploreRatio(researchMax), 1)));
						g.DrawString(text, 120, cy, 2);
					}
				}
				
				cy += 20;
				g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(60, 100, 200));
				g.DrawString("隊員数", 100, cy, 4);
				g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
				text = LT("<0>/<1>人");
				text = StringUtil.Replace(text, "<0>", string.Empty + list2_.Length);
				text = StringUtil.Replace(text, "<1>", string.Empty + explore_.GetHumanNum());
				// The member count doubles as the cmdHMember command, and its touch area reaches
				// 40 pixels left of the command box and 20 past its right.
				int[] ec = DrawCommand(g, text, r[5] - 34, cy, 4, select_ == cmdHMember, 1, select_ == cmdHMember);
				surface.GameView.AddTouch(g, 3, ec[0] - 40, ec[1] - 10, ec[2] + 60, ec[3] + 30, 131072 | cmdHMember);
				cx = wl + 4 + 8;
				cy = wb - 5;

				// There is one slot per team place, 16 pixels apart along the box bottom, each
				// with a base marker. A figure is drawn only in the first list2_.Length slots, so
				// empty places show just the marker.
				for (int i = 0; i < explore_.GetHumanNum(); i++)
				{
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(255, 169, 67));
					g.DrawRect((cx - 6), (cy - 3), 11, 4);
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(220, 72, 36));
					g.DrawRect((cx - 6 + 1), (cy - 3 + 1), 9, 2);
					if (i < list2_.Length)
					{
						data.Character chara = apdat_.characters_[list2_[i]];
						int seb = chara.GetDefaultMotionSeb(1);
						apdat_.DrawHuman(g, cx, cy, seb, 0, 3, chara);
					}
					cx += 16;
				}

				cy = GetBoxFooterY(r[6]);
				g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(0, 0, 0));
				// The departure command's touch area is enlarged by 30 pixels on the left and
				// extends 40 pixels below its height.
				ec = DrawCommand(g, "出発する", 120, cy, 2, select_ == cmdHExit, 10, select_ == cmdHExit);
				surface.GameView.AddTouch(g, 3, ec[0] - 30, (ec[1] - 10), ec[2] + 60, ec[3] + 40, 131072 | cmdHExit);
			}
			else if (type_ == TYPE_EXPLORE_DESCENT)
			{
				int style = 0x4;
				// Seven rows are shown from scrollValue_. Each list1_ entry is -1 to start over at
				// 0%, -2 to continue at the current ratio, or an exploreData_ index whose name and
				// research_ are shown.
				int[] r = DrawWindow(g, 218, 186, "探索開始地点の選択", 8, 24, 21, 80, style);
				int hx = r[7] + 10;
				int hy = GetBoxHeaderY(r[4]);
				DrawScroll(g, r, list1_.Length, 7, 0, 131072);
				g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(60, 100, 200));
				g.DrawString("場所", r[7] + 32 + (Jp() ? 0 : 20), hy, 4);

				hy = r[4] + 7;
				for (int i = scrollValue_; i < scrollValue_ + 7; i++)
				{
					if (i >= list1_.Length)
					{
						break;
					}
					
					System.String prefix;
					int researchRatio;
					if (list1_[i] == -1)
					{
						prefix = "最初から ";
						researchRatio = 0;
					}
					else if (list1_[i] == -2)
					{
						prefix = "続きから";
						researchRatio = explore_.GetExploreRatio(explore_.exploreProgress_);
					}
					else
					{
						prefix = apdat_.exploreData_[list1_[i]].name_;
						researchRatio = apdat_.exploreData_[list1_[i]].research_;
					}
					
					if (select_ == i)
					{
						g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(200, 200, 255));
						g.FillRect(hx - 1, hy - 1, r[5] - 10 - hx + 1, 14f);
					}
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
					g.DrawString(researchRatio + "%", hx + 32, hy, 4);
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
					g.DrawString(prefix, hx + 32 + 12, hy);
					// Rows register touch kind 11 over the row rectangle, with id 131072 | i for
					// the absolute index.
					surface.GameView.AddTouch(g, 11, hx, hy, r[5] - 5 - hx + 1, 14, 131072 | i, TouchOption.Create(16));
					if (select_ == i)
					{
						apdat_.resCom_.seb[0].Draw(g, r[5] - 5, hy + 6, apdat_.resCom_.img, -1);
					}
					hy += 16;
				}
				hy = GetBoxFooterY(r[6]);
				g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(60, 100, 200));
				g.DrawString("探索の開始地点を選択してください", 120, hy, 2);
			}
			else
			{
				if (type_ == TYPE_SKILL || type_ == TYPE_SKILL_CHANGE)
				{
					// The 1 | 2 bits are added together with the page counter whenever list1_ has
					// more than one entry.
					int sty = 0x4;
					
					data.SkillData skillData = null;
					System.String title;
					
					if (type_ == TYPE_SKILL)
					{
						// Without chara_, the dialog pages through list1_ as skill indices. With
						// chara_, it shows that character's skill, where -1 leaves skillData null.
						if (chara_ == null)
						{
							title = LT("スキルの一覧");
							if (list1_.Length > 1)
							{
								sty |= 1 | 2;
								title = title + " " + (page_ + 1) + "/" + list1_.Length;
							}
							if (list1_.Length > 0)
							{
								skillData = apdat_.skillData_[list1_[page_]];
							}
						}
						else
						{
							title = LT("習得スキル");
							if (chara_.GetSkill() != -1)
							{
								skillData = apdat_.skillData_[chara_.GetSkill()];
							}
						}
					}
					else
					{
						title = LT("スキルの変更");
						if (list1_.Length > 1)
						{
							sty |= 1 | 2;
							title = title + " " + (page_ + 1) + "/" + list1_.Length;
						}
						// In change mode each list1_ entry is an item index, and that item's
						// data_[0] is the skill index.
						skillData = apdat_.skillData_[apdat_.itemData_[list1_[page_]].data_[0]];
					}
					
					int[] r = DrawWindow(g, 218, 136, title, 8, 24, 21, 80, sty);
					
					int hx = r[7] + 10;
					int hy = GetBoxHeaderY(r[4]);
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
					if (skillData != null)
					{
						g.DrawString(skillData.name_, 120, hy, 2);
					}
					
					hy = r[4] + 7;
					// A null skill gets a message centred vertically in the box instead of the
					// explanation, and the explanation area is 48 pixels tall either way.
					if (skillData == null)
					{
						g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString("スキルを習得していません", 120, r[4] + (r[6] - r[4]) / 2 - 6, 2);
					}
					else
					{
						kairo.unity.ui.TextLayout.Draw(g, skillData.explain_, r[7] + 10, hy, r[5] - r[7] - 20, 48, kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30), 4, 0);
					}
					hy += 48;
					System.String text = System.String.Empty;
					if (skillData != null)
					{
						g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(60, 100, 200));
						g.DrawString(LF("10,,+1"), "使用回数", hx, hy);
						g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
						// A use_ of zero or less counts as unlimited, so the count shows ∞ and the
						// duration shows --.
						if (skillData.use_ <= 0)
						{
							text = "∞";
						}
						else
						{
							text = JString.ValueOf(skillData.use_);
						}
						g.DrawString(StringUtil.Replace(LT("<0> 回"), "<0>", text), 115, hy, 4);
						g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(60, 100, 200));
						g.DrawString(LF("10,,+1"), "持続時間", 125, hy);
						if (skillData.use_ <= 0)
						{
							text = "--";
						}
						else
						{
							// The duration is time_ divided by 20 with integer division, so a
							// time_ of 610 shows 30.
							text = JString.ValueOf(skillData.time_ / 20);
						}
						g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString(StringUtil.Replace(LT("<0> 秒"), "<0>", text), r[5] - 10, hy, 4);
					}
					hy = GetBoxFooterY(r[6]);
					if (type_ == TYPE_SKILL)
					{
						if (chara_ != null)
						{
							// exist becomes true when any discovered item has category_ 5, and
							// upEnable when one of those also has stock above 0.
							bool exist = false;
							bool upEnable = false;
							for (int i = 0; i < apdat_.itemData_.Length; i++)
							{
								if (apdat_.itemData_[i].category_ == 5 && apdat_.findItems_[i])
								{
									exist = true;
									if (apdat_.stock_[i] > 0)
									{
										upEnable = true;
									}
								}
							}
							
							// The change command is drawn and touchable whenever such an item
							// exists. upEnable only sets its colour, which is gray when none is in
							// stock.
							if (exist)
							{
								if (upEnable)
								{
									g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(0, 0, 0));
								}
								else
								{
									g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(128, 128, 128));
								}
								int[] er = DrawCommand(g, "スキルの変更", 120, hy, 2, true, 5, true);
								surface.GameView.AddTouch(g, 2, er[0], er[1], er[2], er[3]);
							}
						}
					}
					else
					{
						g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(0, 0, 0));
						g.DrawString("本の数", r[7] + 5, hy);
						g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
						// Shows 1 against the stock of the item on the current page.
						g.DrawString(StringUtil.Replace(LT("1 / <0>冊"), "<0>", JString.ValueOf(apdat_.stock_[list1_[page_]])), 115, hy, 4);
						g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(0, 0, 0));
						int[] er = DrawCommand(g, "習得する", 125 + ((r[5] - 125) / 2), hy, 2, true, 5, true);
						surface.GameView.AddTouch(g, 2, er[0], er[1], er[2], er[3]);
					}
				}
				else if (type_ == TYPE_NEW_RESIDENT || type_ == TYPE_NEW_BUILD || type_ == TYPE_NEW_PLANET)
				{
					// These notices draw nothing unless this form is on top, so a covered notice
					// also stops advancing its animation.
					if (!apdat_.IsTopForm(this))
					{
						return;
					}
					
					string title = string.Empty;
					if (type_ == TYPE_NEW_RESIDENT)
					{
						title = "新しい住民";
					}
					else if (type_ == TYPE_NEW_BUILD)
					{
						title = "新しい施設";
					}
					else if (type_ == TYPE_NEW_PLANET)
					{
						title = "新しい惑星";
					}
					
					apdat_.DrawWindow(g, 200, 170, 0, title);
					apdat_.DrawBox(g, 26, 54, 212, 199);

					// eventIds_[page_] picks the resEvents_ entry for the banner, and frame2_
					// cycles through its frames, wrapping at GetMaxFrame.
					int id = eventIds_[page_];
					int ey = 56;
					resEvents_[id].seb[0].DrawFrame(g, 26 + 3, ey + 2, resEvents_[id].img, frame2_, -1);
					frame2_ = (frame2_ + 1) % resEvents_[id].seb[0].GetMaxFrame();
					frame_++;
					// The message is revealed by a clip that grows 3 pixels per call up to 50. At
					// frame_ 10 it is 30 tall, and from frame_ 17 it is full at 50 (51 clamped),
					// the same point where the next marker appears.
					int tw = frame_ * 3;
					if (tw >= 50)
					{
						tw = 50;
					}

					if (type_ == TYPE_NEW_RESIDENT)
					{
						int sh = chara_.GetDefaultMotionSeb(1);
						// The figure's animation frame is frame_ modulo the frame count of its
						// motion in resBBody_.
						apdat_.DrawHuman(g, 120, ey + 67, sh, frame_ % apdat_.resBBody_.seb[sh].GetMaxFrame(), 3, chara_);
						// The icon above the figure follows id_ % 3: a remainder of 0 uses 18, 1
						// uses 15 and 2 uses 4.
						int co = chara_.id_ % 3;
						int cl = 18;
						if (co == 1)
						{
							cl = 15;
						}
						else if (co == 2)
						{
							cl = 4;
						}
						apdat_.resGame_.DrawSeb(g, 120, ey + 67 - 20, 8, cl);
					}
					else if (type_ == TYPE_NEW_BUILD)
					{
						apdat_.resChip_.DrawSeb(g, 100, ey + 95 - 20 - 19, chipModel_.seb_, AppData.ClampMin(chipModel_.frame_, 0));
					}
					else if (type_ == TYPE_NEW_PLANET)
					{
						apdat_.resPlanet_.DrawSeb(g, 90, ey + 74 - 60, 0, planet_.resource_);
					}
					g.SetClip(26 + 2, ey + 94, 182, tw);
					string text = null;
					if (type_ == TYPE_NEW_RESIDENT)
					{
						text = StringUtil.Replace(LT("新たに<co=3c64c8><0></co>さんが\n住民に加わりました!!"), "<0>", chara_.name_);
					}
					else if (type_ == TYPE_NEW_BUILD)
					{
						// A haveChipModels_ count of 1 or less gets the message starting with 新たに,
						// and higher counts get the variant without it.
						if (apdat_.haveChipModels_[chipModel_.id_] <= 1)
						{
							text = StringUtil.Replace(LT("新たに<co=3c64c8><0></co>が\n建築出来るようになりました!!"), "<0>", chipModel_.name_);
						}
						else
						{
							text = StringUtil.Replace(LT("<co=3c64c8><0></co>が\n建築出来るようになりました!!"), "<0>", chipModel_.name_);
						}
					}
					else if (type_ == TYPE_NEW_PLANET)
					{
						text = StringUtil.Replace(LT("新たに<co=3c64c8><0></co>が\n探索出来るようになりました!!"), "<0>", planet_.name_);
					}
					kairo.unity.ui.TextLayout.Draw(g, text, 26 + 2, ey + 94, 182, 49, kairo.unity.ui.Graphics.GetColorOfRGB(37, 35, 54), 4, 2);
					g.ClearClip();
					if (frame_ >= 17)
					{
						apdat_.resCom_.seb[8].Draw(g, 203, ey + 145, apdat_.resCom_.img, -1);
					}
					surface.GameView.AddTouch(2);
				}
				else if (type_ == TYPE_PAY)
				{
					if (!apdat_.IsTopForm(this))
					{
						return;
					}
					
					System.String title = "惑星レベルアップ報酬";
					apdat_.DrawWindow(g, 200, 170, 0, title);
					apdat_.DrawBox(g, 26, 54, 212, 199);
					
					int id = eventIds_[page_];
					int em = 56;
					resEvents_[id].seb[0].DrawFrame(g, 26 + 3, em + 2, resEvents_[id].img, frame2_, -1);
					frame2_ = (frame2_ + 1) % resEvents_[id].seb[0].GetMaxFrame();
					frame_++;
					int tw = frame_ * 3;
					if (tw >= 50)
					{
						tw = 50;
					}
					
					// The top-form check and reveal timing match the notices above. The reward
					// shown is item_ when set, otherwise chipModel_, and text stays null when
					// neither is set.
					if (item_ != null)
					{
						apdat_.resCom_.DrawSeb(g, 112, em + 52, 15, item_.icon_);
					}
					else if (chipModel_ != null)
					{
						apdat_.resChip_.DrawSeb(g, 100, em + 95 - 20 - 19, chipModel_.seb_, AppData.ClampMin(chipModel_.frame_, 0));
					}
					g.SetClip(26 + 2, em + 94, 182, tw);
					string text = null;
					if (item_ != null)
					{
						text = StringUtil.Replace(LT("<co=3c64c8><0></co>を\n報酬に貰いました!!"), "<0>", item_.name_);
					}
					else if (chipModel_ != null)
					{
						text = StringUtil.Replace(LT("<co=3c64c8><0></co>を\n報酬に貰いました!!"), "<0>", chipModel_.name_);
					}
					kairo.unity.ui.TextLayout.Draw(g, text, 26 + 2, em + 94, 182, 49, kairo.unity.ui.Graphics.GetColorOfRGB(37, 35, 54), 4, 2);
					g.ClearClip();
					if (frame_ >= 17)
					{
						apdat_.resCom_.seb[8].Draw(g, 203, em + 145, apdat_.resCom_.img, -1);
					}
					surface.GameView.AddTouch(2);
				}
				else if (type_ == TYPE_REPORT)
				{
					// page_ picks one of three periods and must be 0 to 2. In
					// recordReports_[page_], row 0 holds income values and row 1 holds expense
					// values.
					string[] head = new string[] { "週間", "月間", "年間" };
					int[] r = DrawWindow(g, 218, 202, LT("収支報告(") + LT(head[page_]) + ") " + (page_ + 1) + "/" + 3, 8, 24, 21, 80, 7);
					int hx = r[7];
					int hy = r[4];
					hy = GetBoxHeaderY(r[4]);
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(60, 100, 200));
					g.DrawString("収入", hx + 78, hy);
					g.DrawString("支出", hx + 156, hy);
					hy = r[4];
					long s = 0;
					long t = 0;
					long[][] sfdat = apdat_.recordReports_[page_];
					// Rows 0 to 6 come from sfdat and add to the running totals s and t, and row 7
					// prints those totals. Bit 1 of REPORTFLAGS[i] shows the income value and bit
					// 2 the expense value, so a row can show either one, both or neither.
					for(int i = 0; i <= 7; i++)
					{
						int ey = hy + 9 + i * 16;
						System.String text = System.String.Empty;
						long v1 = 0;
						long v2 = 0;
						if(i == 7)
						{
							text = "合計";
							v1 = s;
							v2 = t;
						}
						else
						{
							text = AppData.REPORTTEXT[i];
							v1 = sfdat[0][i];
							v2 = sfdat[1][i];
							s += v1;
							t += v2;
						}
						g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(60, 100, 200));
						g.DrawString(LF("10,-40,+1,"+1), text, hx + 43, ey, 4);
						if(((AppData.REPORTFLAGS[i] & 1)>0))
						{
							g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 230));
							g.DrawString(LF("10,+20,+1"), YEN("万", v1), hx + 114, ey, 4);
						}
						if(((AppData.REPORTFLAGS[i] & 2)>0))
						{
							g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(230, 30, 30));
							g.DrawString(LF("10,,+1"), YEN("万", v2), hx + 197, ey, 4);
						}
						g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(240, 240, 255));
						g.DrawLine(hx + 24, ey + 12, r[5] - 6, ey + 12, 1f);
					}
					hy = GetBoxFooterY(r[6]);
					// The figure from sfdat[0][8] appears only when flag 32 of save_.ints[18] is
					// set, while the visitor figure from sfdat[0][7] is always drawn.
					if(BitUtil.Check(apdat_.save_.ints[18], 32))
					{
						g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30,30,30));
						g.DrawString(LF("10,-16,+1"), "研究", hx + 19, hy);
						g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30,30,230));
						g.DrawString(LF("10,+14,+1"), JString.ValueOf(sfdat[0][8]), hx + 84, hy, 4);
					}
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30,30,30));
					g.DrawString(LF("10,+10,+1"), "来客", hx + 109, hy);
					g.DrawString(LF("10,+10,+1"), "人", hx + 184 + 3, hy);
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30,30,230));
					g.DrawString(LF("10,+10,+1"), JString.ValueOf(sfdat[0][7]), hx + 184, hy, 4);
				}
				else if (type_ == TYPE_PLANET_INFO)
				{
					int sty = 0x4;
					System.String title = "惑星情報";
					int[] r = DrawWindow(g, 218, 154, title, 8, 24, 21, 80, sty);
					int hx = r[7] + 10 - 2;
					int hy = GetBoxHeaderY(r[4]);
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
					g.DrawString(apdat_.save_.strs[0], 120, hy, 2);
					hy = r[4] + 7;
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(60, 100, 200));
					g.DrawString(LF("10,,+1"), "惑星Lv", hx, hy);
					int x = r[5] - 10 - 13;
					// Ten level markers are drawn right to left, 13 pixels apart, and marker i
					// uses frame 1 when i is below save_.ints[30]. With a value of 3, the three
					// leftmost markers (i = 0 to 2) are filled.
					for (int i = 9; i >= 0; i--)
					{
						int p = 0;
						if (i < apdat_.save_.ints[30])
						{
							p = 1;
						}
						apdat_.resCom_.DrawSeb(g, x, hy - 1, 39, p);
						x -= 13;
					}
					hy += 16;
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(60, 100, 200));
					g.DrawString(LF("10,,+1"), "開拓率", hx, hy);
					x = hx + 54;
					int barWidth = 96;
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(255, 128, 0));
					// The fill width is ratio * 94 / 100 inside the 96-pixel frame, so 50% fills
					// 47 pixels. A tick sits at every 10% at d * 95 / 100, so the 10% tick is 9
					// pixels in.
					g.FillRect((x + 1), hy + 6 - 2, (apdat_.GetPlanetCultivationRatio() * (barWidth - 2) / 100), 5f);
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(0, 0, 0));
					g.FillRect(x, (hy + 6), barWidth, 1f);
					g.FillRect(x, hy + 6 - 2, 1f, 5);
					g.FillRect((x + barWidth - 1), hy + 6 - 2, 1, 5f);
					for (int i = 1; i < 10; i++)
					{
						int d = i * 10;
						g.FillRect((x + d * (barWidth - 1) / 100), (hy + 6 - 1), 1f, 3f);
					}
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
					g.DrawString(JString.ValueOf(apdat_.GetPlanetCultivationRatio()) + "%", r[5] - 10, hy, 4);
					hy += 16;
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(60, 100, 200));
					g.DrawString(LF("10,,+1"), "維持費", hx, hy);
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(175, 175, 255));
					g.FillRect(90, hy - 1, 122f, 14f);
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
					g.DrawString(LF("10,,+1"), StringUtil.Replace(LT("<0>/月"), "<0>", YEN("万円", apdat_.GetTotalUpkeep())), 150, hy, 2);
					apdat_.resCom_.seb[0].Draw(g, 220, hy + 6, apdat_.resCom_.img, -1);
					hy += 16;
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(60, 100, 200));
					g.DrawString(LF("10,,+1"), "住民", hx, hy);
					int n = 0;
					// Residents are counted as the characters whose CheckResident() is true.
					foreach (data.Character f in apdat_.characters_)
					{
						if (f.CheckResident())
						{
							n++;
						}
					}
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
					g.DrawString(LF("10,,+1"), StringUtil.Replace(LT("<0>人"), "<0>", string.Empty + n), 95, hy, 4);
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(60, 100, 200));
					g.DrawString(LF("10,,+1"), "商品", 105, hy);
					n = 0;
					// Both counts cover discovered items only: first those whose category data
					// accepts Check(1), then those with category_ 2.
					for (int i = 0; i < apdat_.itemData_.Length; i++)
					{
						if (apdat_.findItems_[i] && apdat_.itemData_[i].GetCategoryData().Check(1))
						{
							n++;
						}
					}
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
					g.DrawString(LF("10,,+1"), StringUtil.Replace(LT("<0>種類"), "<0>", string.Empty + n), r[5] - 10, hy, 4);
					hy += 16;
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(60, 100, 200));
					g.DrawString(LF("10,,+1"), "来客", hx, hy);
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
					g.DrawString(LF("10,,+1"), StringUtil.Replace(LT("<0>人"), "<0>", string.Empty + apdat_.save_.ints[29]), 95, hy, 4);
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(60, 100, 200));
					g.DrawString(LF("10,,+1"), "特殊開発", 105, hy);
					n = 0;
					for (int i = 0; i < apdat_.itemData_.Length; i++)
					{
						if (apdat_.findItems_[i] && apdat_.itemData_[i].category_ == 2)
						{
							n++;
						}
					}
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
					g.DrawString(LF("10,,+1"), StringUtil.Replace(LT("<0>種類"), "<0>", string.Empty + n), r[5] - 10, hy, 4);
					surface.GameView.AddTouch(2);
				}
				else if (type_ == TYPE_UPKEEP)
				{
					int sty = 0x4;
					int[] r = DrawWindow(g, 218, 186, "維持費の詳細", 8, 24, 21, 80, sty);
					int hx = r[7] + 10;
					int hy = GetBoxHeaderY(r[4]);
					// ary1_ holds int arrays of chip model index, count and cost. Seven rows are
					// shown from scrollValue_, and positions past the end are skipped without
					// moving hy.
					DrawScroll(g, r, ary1_.Size(), 7, 0, 131072);
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(60, 100, 200));
					g.DrawString("施設", r[7] + 10, hy);
					g.DrawString("個数", r[5] - 70, hy, 4);
					g.DrawString("費用", r[5] - 10, hy, 4);
					hy = r[4] + 7;
					for (int i = 0; i < 7; i++)
					{
						int n = scrollValue_ + i;
						if (n >= ary1_.Size())
						{
							continue;
						}
						int[] q = (int[])ary1_.ElementAt(n);
						g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString(apdat_.chipModels_[q[0]].name_, hx, hy);
						g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString(JString.ValueOf(q[1]), r[5] - 70, hy, 4);
						g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString(YEN("万", q[2]), r[5] - 10, hy, 4);
						hy += 16;
					}
					hx = r[7] + 5;
					hy = GetBoxFooterY(r[6]);
					g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(0, 0, 0));
					g.DrawString("合計", r[7] + 10, hy);
					// The total row prints value1_ and value2_ instead of summing ary1_ here.
					g.DrawString(JString.ValueOf(value1_), r[5] - 70, hy, 4);
					g.DrawString(YEN("万", value2_), r[5] - 10, hy, 4);
				}
			}
		}
    }
}
