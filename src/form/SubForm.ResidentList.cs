/*
 * Draws one page of a scrollable resident list inside a window, choosing header columns and
 * per-row values from the info type in list2_[page_]. DrawWindow computes window and inner-box
 * edges into an eight-slot array, in the same layout that DrawResidentList reads from wnd (4 for
 * the top, 5 for the right, 7 for the left). Finish disposes the event and training resources
 * after base cleanup.
 */
using System;
using java.lang;
using kairo.unity.form;
using kairo.unity.ui;
using kairo.unity.util;
using surface;
using data;
using main;

namespace form
{
	public partial class SubForm : MyFormBase
	{
		// 集約の住民一覧描写
		private void DrawResidentList(Graphics g, int[] wnd)
		{
			// errFunc_ and errLine_ are advanced as drawing proceeds, and errLine_ becomes -1 only
			// when the method reaches its end.
			errFunc_ = 100;
			errLine_ = 0;
			// 住民のリスト
			int infoType = list2_[page_];
			errLine_ = 1;
			int begX = wnd[7] + 10;
			int begY = GetBoxHeaderY(wnd[4]);
			int endX = wnd[5] - 10;
			errLine_ = 2;
			// Six rows are visible at a time. 131072 is also ORed with the row index to form each
			// row's touch id below.
			DrawScroll(g, wnd, list1_.Length, 6, 0, 131072);
			errLine_ = 3;
			// This is a one-time hint: once the list exceeds six residents, the talk form is
			// pushed and bit 2048 of save ints[18] is set, so it never shows again.
			if (list1_.Length > 6 && !BitUtil.Check(apdat_.save_.ints[18], 2048))
			{
				Push(MakeTalkForm(0,LT("住民が増えましたね!!<br>スクロールバーを下に移動して確認しましょう。"),string.Empty));
				apdat_.save_.ints[18] |= 2048;
			}
			errLine_ = 4;
			g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
			// The Lv header is drawn for every info type at begX+32, the same x at which each
			// row's level number is drawn.
			g.DrawString(LF("10,,+1"), "Lv", begX + 20 + 12, begY, 4);
			errLine_ = 5;
			if (infoType == 0)
			{
				g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
				g.DrawString(LF("10,,+1"), "名前", begX + 20 + 20, begY);
				g.DrawString(LF("10,,+1"), "スキル", endX - 30, begY, 2);
			}
			else if (infoType == 6)
			{
				g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
				g.DrawString(LF("10,,+1"), "名前", begX + 20 + 20, begY);
				g.DrawString(LF("10,,+1"), "費用", endX, begY, 4);
			}
			else if (infoType == 2)
			{
				String[] st = {"体力","熟練","労働","探索"};
				String[] reiLf = {"10,-2,+1","10,,+1",
				                  "10,-2,+1","10,+7,+1"};
				g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
				int stX = begX+163;
				// Headers are drawn from right to left, each one 35 pixels further
				// left, so the rightmost column is anchored at begX+163. The value loop below
				// follows the same order so values line up with their headers.
				for(int i = st.Length - 1; i >= 0 ; i--)
				{
					g.DrawString(LF(reiLf[i]),st[i],stX,begY,2);
					stX-=35;
				}
			}
			else if (infoType == 3 || infoType == 4)
			{
				// These two types call no SetColor, so their headers keep the blue set above.
				if (infoType == 3)
				{
					g.DrawString(LF("10,,+1"), "武器", begX + 100, begY, 2);
					g.DrawString(LF("10,,+1"), "攻撃", begX + 163, begY, 2);
				}
				else
				{
					g.DrawString(LF("10,,+1"), "ｱｰﾏｰ", begX + 100, begY, 2);
					g.DrawString(LF("10,,+1"), "防御", begX + 163, begY, 2);
				}
			}
			else if (infoType == 5)
			{
				g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
				g.DrawString(LF("10,,+1"), "名前", begX + 20 + 20, begY);
				g.DrawString(LF("10,+20,+1"), "探索", endX - 55 + 4, begY, 4);
				g.DrawString(LF("10,,+1"), "費用", endX, begY, 4);
			}
			else if (infoType == 1)
			{
				g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
				g.DrawString(LF("10,,+1"), "名前", begX + 20 + 20, begY);
				g.DrawString(LF("10,,+1"), "研究ﾎﾟｲﾝﾄ", endX, begY, 4);
			}
			errLine_ = 6;
			// Rows start 7 pixels below the inner top and step 16 pixels. Only indices
			// scrollValue_ to scrollValue_+5 are drawn, stopping at the list's end; for example,
			// with 9 residents and scrollValue_ 5, rows 5 to 8 appear.
			begY = wnd[4] + 7;
			for (int i = scrollValue_; i < scrollValue_ + 6; i++)
			{
				if (i >= list1_.Length) break;
				Character gaCh = apdat_.characters_[list1_[i]];
				if (select_ == i)
				{
					g.SetColor(Graphics.GetColorOfRGB(200, 200, 255));
					g.FillRect(begX - 1, begY - 1, endX - begX + 2 + 5, 14);
				}
				// The touch id packs the row index into the scroll flag; for example, row 3 gives
				// 131075.
				GameView.AddTouch(g, 11, begX - 1,begY - 1,
				                  wnd[5] - 10 - begX + 1, 14, 131072 | i);
				int minus = 0;
				// Levels of 100 or more shift the row icon 5 pixels left.
				if(gaCh.level_ >= 100) minus -= 5;
				// selectList_ is indexed by list position i, not by character id. A marked row
				// shows a fixed sprite instead of the character figure.
				if(selectList_ != null && selectList_[i])
				{
					apdat_.resCom_.DrawSeb(g, begX - 3 + minus, begY-1,95,0);
				}
				else
				{
					apdat_.DrawHuman(g, begX + 9 + minus, begY+10,
					                 gaCh.GetDefaultMotionSeb(10), 0, 3, gaCh);
				}
				int dColor = Graphics.GetColorOfRGB(30, 30, 30);
				// dColor turns grey only while explore_ is set and the character cannot be
				// indicated. It colours the name in types 0, 6 and 5.
				if (explore_ != null && !gaCh.CheckIndicatePossible())
					dColor = Graphics.GetColorOfRGB(128, 128, 128);
				apdat_.DrawNumImage(g, 90,
				                    JString.ValueOf(gaCh.level_),
				                    begX+20+12, begY+1, 0, 4);
				if(infoType == 0)
				{
					g.SetColor(dColor);
					g.DrawString(LF("10,,+1"), gaCh.name_,begX+20+20,begY);
					String strSk = "----------";
					// A skill of -1 means none, so dashes are shown.
					if (gaCh.GetSkill() != -1)
					{
						strSk = apdat_.skillData_[gaCh.GetSkill()].name_;
					}
					g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
					g.DrawString(LF("10,,+1"), strSk,endX-30,begY,2);
				}
				else if(infoType == 6)
				{
					g.SetColor(dColor);
					g.DrawString(LF("10,,+1"), gaCh.name_,begX+20+20,begY);
					int lupCost = gaCh.GetLevelUpCost();
					// A cost of -1 shows grey dashes. Otherwise the cost turns red when save
					// lngs[0] is below it.
					if(lupCost == -1)
					{
						g.SetColor(Graphics.GetColorOfRGB(128, 128, 128));
						g.DrawString(LF("10,,+1"),
						             "-------",endX,begY,4);
					}
					else
					{
						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						if(apdat_.save_.lngs[0] < lupCost)
						{
							g.SetColor(Graphics.GetColorOfRGB(200, 0, 0));
						}
						g.DrawString(LF("10,,+1"),
						             YEN("万",lupCost),endX,begY,4);
					}
				}
				else if (infoType == 2)
				{
					int[] ri = {
						gaCh.hp_,
						gaCh.fightingPower_,
						gaCh.workingPower_,
						gaCh.explorePower_
					};
					g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
					int rsX = begX + 163;
					
					// Values follow the header order, right-aligned at rsX+6. Explore lands at
					// begX+169, then 134 and 99, with hp at begX+64.
					for (int j = ri.Length - 1; j >= 0; j--)
					{
						g.DrawString(JString.ValueOf(
							ri[j]),rsX+6,begY,
						             4);
						rsX -= 35;
					}
				}
				else if (infoType == 3 || infoType == 4)
				{
					int baItem;
					int baNum;
					if (infoType == 3)
					{
						baItem = gaCh.weapon_;
						baNum = gaCh.GetOffence();
					}
					else
					{
						baItem = gaCh.armor_;
						baNum = gaCh.GetDefense();
					}
					// When Check(8) fails, "不可" replaces the item name, but the attack or defence
					// number is still drawn afterwards.
					if (!gaCh.Check(8))
					{
						g.SetColor(Graphics.GetColorOfRGB(128, 128, 128));
						g.DrawString(LF("10,,+1"), "不可", begX + 100, begY,2);
					}
					else
					{
						String baName = "----------";
						if (baItem == -1)
						{
							g.SetColor(Graphics.GetColorOfRGB(128, 128, 128));
						}
						else
						{
							baName = apdat_.itemData_[baItem].name_;
							g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						}
						g.DrawString(LF("10,,+1"), baName, begX + 100, begY,2);
					}
					g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
					g.DrawString(LF("10,,+1"), JString.ValueOf(
						baNum),begX + 163+6,begY,4);
				}
				else if (infoType == 5)
				{
					bool canOp = gaCh.CheckIndicatePossible();
					if(canOp)
						g.SetColor(dColor);
					else
						g.SetColor(Graphics.GetColorOfRGB(128, 128, 128));
					g.DrawString(LF("10,,+1"), gaCh.name_, begX + 20 + 20, begY);
					g.DrawString(LF("10,,+1"), JString.ValueOf(
						gaCh.GetExplorePower()),endX - 55, begY,4);
					g.DrawString(LF("10,,+1"), YEN("万", 
					                               gaCh.GetExploreCost()), endX + 5, begY, 4);
				}
				else if(infoType == 1)
				{
					g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
					g.DrawString(LF("10,,+1"), gaCh.name_,begX+20+20,begY);
					g.DrawString(LF("10,,+1"),
					             StringUtil.Replace("<0>pt", "<0>", JString.ValueOf(gaCh.inviteCulturePoint_)),
					             endX, begY, 4);
				}
				// The cursor sprite appears only on the selected row, and only while this form is
				// on top.
				if (select_ == i && apdat_.IsTopForm(this))
				{
					apdat_.resCom_.seb[1].Draw(g, (float) begX-10, 
					                           (float) begY + 6,
					                           apdat_.resCom_.img, -1);
				}
				begY += 16;
			}
			errLine_ = -1;
		}
		
		/// <summary>
		/// Edges are centred on 120. For example, width 200 and height 160 give top 56, left 20,
		/// right 220 and bottom 200, and a sideSpace of 10 gives inner edges 30 and 210. The array
		/// is allocated once and overwritten on every call.
		/// </summary>
		internal override int[] DrawWindow(Graphics g, int width, int height, string title, int sideSpace, int topSpace, int bottomSpace, int barArwSpace, int flag)
		{
			if(drawWindow_tmp == null) drawWindow_tmp = new int[8];
			apdat_.DrawWindow(g, width,height,0,title);
			// Arrows and their touch ids (16 and 18) exist only when this form is on top; flag bit
			// 1 adds the left arrow and bit 2 the right. loopCounter_ % 20 / 5 sways them by 0 to
			// 3 pixels.
			if (apdat_.IsTopForm(this))
			{
				// Draw arrow.
				if (BitUtil.Check(flag, 1))
					GameView.AddTouch(g, 1, 120 - barArwSpace - 6 - loopCounter_ % 20 / 5,
				                  7 + (240 - height) / 2,
					                  apdat_.resCom_.seb[9], 3, 16);
				if (BitUtil.Check(flag , 2))
					GameView.AddTouch(g, 1, 120 + barArwSpace + 3 + loopCounter_ % 20 / 5,
				                  7 + (240 - height) / 2,
					                  apdat_.resCom_.seb[9], 1, 18);
			}
			drawWindow_tmp[0] = 120 - height / 2 + 16;
			drawWindow_tmp[3] = 120 - width / 2;
			drawWindow_tmp[1] = drawWindow_tmp[3] + width;
			drawWindow_tmp[2] = drawWindow_tmp[0] + height - 16;
			
			drawWindow_tmp[7] = drawWindow_tmp[3] + sideSpace;
			drawWindow_tmp[5] = drawWindow_tmp[1] - sideSpace;
			drawWindow_tmp[4] = drawWindow_tmp[0] + topSpace;
			drawWindow_tmp[6] = drawWindow_tmp[2] - bottomSpace;
			
			// Flag bit 4 draws the inner box between the padded edges.
			if (BitUtil.Check(flag, 4))
				apdat_.DrawBox(g, drawWindow_tmp[7], drawWindow_tmp[4],
				               drawWindow_tmp[5], drawWindow_tmp[6]);
			return drawWindow_tmp;
		}

		public override bool Finish()
		{
			base.Finish();
			if (resEvents_ != null)
			{
				// Each event is disposed from last to first and its slot cleared before the array
				// itself is dropped.
				for (int i = resEvents_.Length - 1; i >= 0; i--)
				{
					if (resEvents_[i] != null) resEvents_[i].Dispose();
					resEvents_[i] = null;
				}
				resEvents_ = null;
			}
			if (resTraining_ != null)
			{
				resTraining_.Dispose();
				resTraining_ = null;
			}
			// true is returned whatever base.Finish returned.
			return true;
		}

		public override bool Resume()
		{
			return base.Resume();
		}
	}
}
