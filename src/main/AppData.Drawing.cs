/*
 * Restores a saved game into the AppData fields and supplies the drawing helpers used for windows,
 * boxes, sprites and characters. LoadGame first records the chosen slot in the system save, then
 * reads that slot's record into a Property. It loads the base map from the map.dat archive,
 * rebuilds the character table and reads each binary section of the save in a fixed order, with
 * each section read through its own byte stream. The drawing methods share one sprite-row layout
 * from Seb frames: sp[1] picks the image, sp[2] and sp[3] are passed as the source position, sp[4]
 * and sp[5] as the size, and sp[6] and sp[7] as the offset from the anchor. DrawHuman picks a body
 * resource and swaps in head, weapon and armor images per layer. DrawHumanOutline renders into two
 * cached offscreen images and then copies the result to the target.
 */
using System;
namespace main
{
	public partial class AppData
	{
		/// <summary>
		/// The record id is the base for the mode plus the slot: slot 2 with auto false reads
		/// RSSYS_SAVE1 + 2, and with auto true reads RSSYS_AUTO1 + 2. The outer try has no catch,
		/// so any read or parse failure reaches the caller after the finally block closes the open
		/// stream and store.
		/// </summary>
		public void  LoadGame(int slot, bool auto)
		{
			kairo.unity.io.RecordStore recordStore = null;
			java.io.ByteArrayInputStream ins = null;
			
			currentSaveSlot_ = slot;
			sysSave_.ints[SYSSAVEI_CURRENT_SAVE] = slot;
			SaveSystem();
			
			try
			{
				recordStore = kairo.unity.io.RecordStore.OpenRecordStore(RS_SYSTEM);
				
				int len;
				byte[] buf = kairo.unity.io.RecordStore.ReadRecord(RS_SYSTEM, (!auto?RSSYS_SAVE1:RSSYS_AUTO1) + currentSaveSlot_);
				// Each load builds a fresh Property from the default tables and then fills it from
				// the record bytes.
				save_ = new kairo.unity.util.Property(defSaveP_, defSaveI_, defSaveL_, defSaveS_, defSaveB_);
				save_.Load(buf);
				// The record was read through the static ReadRecord, so the store opened above is
				// closed here; clearing the reference keeps the finally blocks from closing it again.
				recordStore.CloseRecordStore();
				recordStore = null;
				kairo.unity.util.JarInflater jar = null;
				try
				{
					// map_ must exist before the SAVEB_MAP section is read into it further down;
					// the base map comes from the map00.map entry of the map.dat archive.
					jar = new kairo.unity.util.JarInflater(kairo.unity.io.Storage.Read(3, false, "map.dat"));
					map_ = new game.Map();
					map_.LoadMap(java.lang.JString.New(jar.GetData("map00.map")), mapBlockSource_);
				}
				catch (System.Exception e)
				{
					throw e;
				}
				finally
				{
					if (jar != null)
						jar.Close();
					jar = null;
					if (recordStore != null)
						recordStore.CloseRecordStore();
					recordStore = null;
				}
				
				// The characters are read from SAVEB_CHARAS in array order after AdjustDataList,
				// so the list length must match the number of records the save holds.
				characters_ = new data.Character[characterSource_.Length];
				int i;
				for (i = 0; i < characterSource_.Length; i++)
				{
					characters_[i] = new data.Character(i, characterSource_[i]);
				}
				characters_ = (data.Character[]) AdjustDataList(characters_, 2);
				
				ins = new java.io.ByteArrayInputStream(save_.bins[SAVEB_CHARAS]);
				for (i = 0; i < characters_.Length; i++)
				{
					characters_[i].Deserialize(ins);
				}
				ins.Close();
				
				// characters_[1] acts as a template. The loop finds the first character from index
				// 2 up that matches it on type, resource, body, motion set and base offence and
				// defence, copies that character's four maxima into it and stops. If nothing
				// matches, the template keeps its values.
				data.Character humanData = characters_[1];
				for (int j = 2; j < characters_.Length; j++)
				{
					data.Character ch = characters_[j];
					if (humanData.type_ == ch.type_ && humanData.resourceId_ == ch.resourceId_ && humanData.defaultBody_ == ch.defaultBody_ && humanData.motionSet_ == ch.motionSet_ && humanData.baseOffence_ == ch.baseOffence_ && humanData.baseDefence_ == ch.baseDefence_)
					{
						humanData.hpMax_ = ch.hpMax_;
						humanData.fightingPowerMax_ = ch.fightingPowerMax_;
						humanData.workingPowerMax_ = ch.workingPowerMax_;
						humanData.explorePowerMax_ = ch.explorePowerMax_;
						break;
					}
				}
				
				// When SAVEI_OMAKE_MODE is 1, every character of type 0 from index 2 up, except
				// index 3, takes the template's stats, look and skills. Its flag_ becomes the
				// template's flag_ with bit 1 switched off by BitUtil.Off.
				if (save_.ints[SAVEI_OMAKE_MODE] == 1)
				{
					for (int j = 2; j < characters_.Length; j++)
					{
						if (j == 3)
							continue;
						data.Character ch = characters_[j];
						if (ch.type_ == 0)
						{
							ch.hpMax_ = humanData.hpMax_;
							ch.fightingPowerMax_ = humanData.fightingPowerMax_;
							ch.workingPowerMax_ = humanData.workingPowerMax_;
							ch.explorePowerMax_ = humanData.explorePowerMax_;
							ch.resourceId_ = humanData.resourceId_;
							ch.defaultBody_ = humanData.defaultBody_;
							ch.motionSet_ = humanData.motionSet_;
							ch.baseOffence_ = humanData.baseOffence_;
							ch.baseDefence_ = humanData.baseDefence_;
							ch.moveMotion_ = humanData.moveMotion_;
							ch.attackMotion_ = humanData.attackMotion_;
							ch.bullet_ = humanData.bullet_;
							ch.margin_ = humanData.margin_;
							ch.skills_ = humanData.skills_;
							ch.flag_ = kairo.unity.util.BitUtil.Off(humanData.flag_, 1);
						}
					}
				}
				
				// Humans are read before the map and event counts. Their Deserialize2 pass runs
				// further down, only after both have been restored.
				ins = new java.io.ByteArrayInputStream(save_.bins[SAVEB_HUMANS]);
				humans_ = DeserializeHumans(ins);
				ins.Close();
				
				ins = new java.io.ByteArrayInputStream(save_.bins[SAVEB_MAP]);
				map_.Deserialize(ins);
				ins.Close();
				
				// eventNum_ is sized to the current event table and filled from the saved counts.
				// Entries beyond the saved length stay 0, and the saved array must not be longer
				// than eventData_.
				eventNum_ = new int[eventData_.Length];
				java.lang.JSystem.Arraycopy(save_.pros[SAVEP_EVENT_NUM].ints, 0, eventNum_, 0, save_.pros[SAVEP_EVENT_NUM].ints.Length);
				for (int j = 0; j < humans_.Size(); j++)
				{
					game.Human h = (game.Human) humans_.ElementAt(j);
					h.Deserialize2();
				}
				
				// bullets_ is emptied in place and refilled. Like most sections below, the stream
				// starts with an int count followed by that many records.
				bullets_.RemoveAllElements();
				
				ins = new java.io.ByteArrayInputStream(save_.bins[SAVEB_BULLETS]);
				len = kairo.unity.util.StreamUtil.ReadInt(ins);
				for (int j = 0; j < len; j++)
				{
					game.Bullet b = new game.Bullet();
					b.Deserialize(ins);
					bullets_.AddElement(b);
				}
				ins.Close();
				
				ins = new java.io.ByteArrayInputStream(save_.bins[SAVEB_STOCK]);
				stock_ = DeserializeStock(ins);
				ins.Close();
				
				// Each flag or level array is converted with the length of its current data table
				// passed in.
				findItems_ = SbyteArrayToBoolean(save_.bins[SAVEB_FIND_ITEMS], itemData_.Length); 
				researchItems_ = SbyteArrayToBoolean(save_.bins[SAVEB_RESEARCH_ITEMS], itemData_.Length); 
				makeEquips_ = SbyteArrayToBoolean(save_.bins[SAVEB_MAKE_EQUIPS], itemData_.Length); 
				techniqueLevel_ = SbyteArrayToInt(save_.bins[SAVEB_TECHNIQUE_LEVEL], techniqueData_.Length); 
				
				// delayEvents_, dispatchTeam_ and containers_ are replaced with new vectors, while
				// bullets_ above and destructSmokes_ at the end keep their existing objects.
				delayEvents_ = new java.util.Vector();
				ins = new java.io.ByteArrayInputStream(save_.bins[SAVEB_DELAY_EVENTS]);
				len = kairo.unity.util.StreamUtil.ReadInt(ins);
				for (int j = 0; j < len; j++)
				{
					game.DelayEvent ev = new game.DelayEvent();
					ev.Deserialize(ins);
					delayEvents_.AddElement(ev);
				}
				ins.Close();
				
				findChipModels_ = SbyteArrayToBoolean(save_.bins[SAVEB_FIND_CHIPS], chipModels_.Length); 
				haveChipModels_ = SbyteArrayToInt(save_.bins[SAVEB_HAVE_CHIPS], chipModels_.Length);
				chipVisitorsTotal_ = SbyteArrayToInt(save_.bins[SAVEB_CHIP_VISITORS], chipModels_.Length);
				
				// Saved planet states are read into the existing planetData_ entries in order,
				// starting at index 0.
				ins = new java.io.ByteArrayInputStream(save_.bins[SAVEB_COLONIES]);
				len = kairo.unity.util.StreamUtil.ReadInt(ins);
				for (int j = 0; j < len; j++)
				{
					planetData_[j].Deserialize(ins);
				}
				ins.Close();
				
				ins = new java.io.ByteArrayInputStream(save_.bins[SAVEB_BATTLE_FIELD]);
				len = kairo.unity.util.StreamUtil.ReadInt(ins);
				for (int j = 0; j < len; j++)
				{
					battleFieldData_[j].Deserialize(ins);
				}
				ins.Close();
				
				ins = new java.io.ByteArrayInputStream(save_.bins[SAVEB_DISPATCH_TEAMS]);
				dispatchTeam_ = new java.util.Vector();
				len = kairo.unity.util.StreamUtil.ReadInt(ins);
				for (int j = 0; j < len; j++)
				{
					game.DispatchTeam team = new game.DispatchTeam();
					team.Deserialize(ins);
					dispatchTeam_.AddElement(team);
				}
				ins.Close();
				
				ins = new java.io.ByteArrayInputStream(save_.bins[SAVEB_EXPLORE_EVENT]);
				len = kairo.unity.util.StreamUtil.ReadInt(ins);
				// This loop stops at the smaller of the saved count and exploreData_.Length, so
				// any records past the table are left unread.
				for (int j = 0; j < len && j < exploreData_.Length; j++)
				{
					exploreData_[j].Deserialize(ins);
				}
				ins.Close();
				
				ins = new java.io.ByteArrayInputStream(save_.bins[SAVEB_CONTAINERS]);
				containers_ = new java.util.Vector();
				len = kairo.unity.util.StreamUtil.ReadInt(ins);
				for (int j = 0; j < len; j++)
				{
					// Each container entry is exactly four ints, stored in the vector as an int
					// array.
					int[] datas = new int[4];
					for (int k = 0; k < datas.Length; k++)
					{
						datas[k] = kairo.unity.util.StreamUtil.ReadInt(ins);
					}
					containers_.AddElement(datas);
				}
				ins.Close();
				
				ins = new java.io.ByteArrayInputStream(save_.bins[SAVEB_RECORD]);
				// The record section has no count prefix: it is always 3 × 2 × 9 = 54 longs, read
				// with the last index changing fastest.
				recordReports_ = java.util.JTool.MakeArray<long[][][]>(new int[] { 3, 2, 9 });
				for (int j = 0; j < recordReports_.Length; j++)
				{
					for (int k = 0; k < recordReports_[j].Length; k++)
					{
						for (int l = 0; l < recordReports_[j][k].Length; l++)
						{
							recordReports_[j][k][l] = kairo.unity.util.StreamUtil.ReadLong(ins);
						}
					}
				}
				ins.Close();
				
				newChipModels_ = SbyteArrayToBoolean(save_.bins[SAVEB_NEW_CHIP_MODELS], chipModels_.Length);
				newDevelops_ = SbyteArrayToBoolean(save_.bins[SAVEB_NEW_DEVELOPS], itemData_.Length);
				newPlanets_ = SbyteArrayToBoolean(save_.bins[SAVEB_NEW_PLANETS], planetData_.Length);
				
				// The member arrays are sized by characters_.Length as it stands after
				// AdjustDataList.
				explorePlanetMember_ = SbyteArrayToInt(save_.bins[SAVEB_PLANET_EXPLORE_MEMBER], characters_.Length);
				exploreBlockMember_ = SbyteArrayToInt(save_.bins[SAVEB_BLOCK_EXPLORE_MEMBER], characters_.Length);
				exploreMapChipMember_ = SbyteArrayToInt(save_.bins[SAVEB_MAPCHIP_EXPLORE_MEMBER], characters_.Length);
			}
			finally
			{
				// If a section throws partway through, this closes the stream that was open at
				// that moment.
				if (ins != null)
					ins.Close();
				ins = null;
				if (recordStore != null)
					recordStore.CloseRecordStore();
				recordStore = null;
			}
			// This line sits after the try/finally, so destructSmokes_ is cleared only when the
			// whole load succeeded.
			destructSmokes_.RemoveAllElements();
		}
		/// <summary>
		/// The default title centre of 120 is half of the fixed 240 area that DrawWindow centres
		/// the window in.
		/// </summary>
		public void  DrawWindow(kairo.unity.ui.Graphics g, int width, int height, int offsetY, System.String title)
		{
			DrawWindow(g, width, height, offsetY, title, 120);
		}
		/// <summary>
		/// With width 100, height 60 and offsetY 0, the outer border goes at (69, 88) with size
		/// 101×62, the fill at (70, 89) with size 100×59, the two separator lines at y 106 and 107,
		/// and the title at y 92. The font is read only to measure the title's width.
		/// </summary>
		public void  DrawWindow(kairo.unity.ui.Graphics g, int width, int height, int offsetY, System.String title, int center)
		{
			kairo.unity.ui.Font fontSave = g.GetFont(null);
			
			// Width and height are both 240, so the window is centred in a square area of that
			// size.
			int w = 240;
			int h = 240;
			
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(27, 91, 167));
			g.DrawRect((float) (w / 2 - width / 2 - 1), (float) (h / 2 - height / 2 - 1 + offsetY - 1), (float) (width + 1), (float) (height + 2));
			
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(174, 206, 255));
			g.FillRect((float) (w / 2 - width / 2), (float) (h / 2 - height / 2 - 1 + offsetY), (float) width, (float) (height - 1));
			
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(100, 167, 239));
			g.DrawRect((float) (w / 2 - width / 2), (float) (h / 2 - height / 2 - 1 + offsetY), (float) (width - 1), (float) height);
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(174, 206, 255));
			g.DrawRect((float) (w / 2 - width / 2), (float) (h / 2 - height / 2 - 1 + offsetY), (float) (width - 2), (float) (height - 1));
			
			// The title bar sprite is drawn full height but stretched to width - 2 wide.
			DrawSeb(g, w / 2 - width / 2 + 1, h / 2 - height / 2 + offsetY, resCom_.seb[10], resCom_.img, 0, 1000, 1000, width - 2, -1);
			
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(140, 175, 242));
			g.FillRect((float) (w / 2 - width / 2 + 1), (float) (h / 2 - height / 2 + offsetY + 16), (float) (width - 2), (float) 1);
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(192, 218, 195));
			g.FillRect((float) (w / 2 - width / 2 + 1), (float) (h / 2 - height / 2 + offsetY + 16 + 1), (float) (width - 2), (float) 1);
			
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(255, 255, 255));
			// The title is centred on the center argument rather than on the window, so a window
			// drawn off the default centre needs a matching center value.
			g.DrawString(title, (float) (center - fontSave.StringWidth(title) / 2), (float) (h / 2 - height / 2 - 1 + offsetY + 3));
		}
		
		public void  DrawBox(kairo.unity.ui.Graphics g, int left, int top, int right, int bottom)
		{
			DrawBox(g, left, top, right, bottom, 0);
		}
		/// <summary>
		/// The box is filled, then outlined one pixel inside its edges. After that the four corner
		/// frames head through head+3 from seb[3] are drawn at top-left, top-right, bottom-right
		/// and bottom-left in that order, so head picks a set of four consecutive frames.
		/// </summary>
		public void  DrawBox(kairo.unity.ui.Graphics g, int left, int top, int right, int bottom, int head)
		{
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(223, 238, 255));
			g.FillRect(left, top, right - left, bottom - top);
			
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(223, 238, 255));
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(128, 184, 255));
			g.DrawRect((left + 1), (top + 1), (right - left - 3), (bottom - top - 3));
			
			resCom_.seb[3].DrawFrame(g, left, top, resCom_.img, head, -1);
			resCom_.seb[3].DrawFrame(g, right, top, resCom_.img, head + 1, -1);
			resCom_.seb[3].DrawFrame(g, right, bottom, resCom_.img, head + 2, -1);
			resCom_.seb[3].DrawFrame(g, left, bottom, resCom_.img, head + 3, -1);
		}
		/// <summary>
		/// The straight edges run between the corner radii, and each corner is a 90° arc starting
		/// at 90 for top-left, 180 for bottom-left, 0 for top-right and 270 for bottom-right. w and
		/// h must each be at least 2r, or the edge lengths go negative.
		/// </summary>
		public void  DrawArcRect(kairo.unity.ui.Graphics g, int x, int y, int w, int h, int r)
		{
			g.DrawLine(x, (y + r), x, (y + h - r), 1f);
			g.DrawLine((x + w), (y + r), (x + w), (y + h - r), 1f);
			g.DrawLine((x + r), y, (x + w - r), y, 1f);
			g.DrawLine((x + r), (y + h), (x + w - r), (y + h), 1f);
			g.DrawArc(x, y, (r * 2), (r * 2), 90, 90, 1f);
			g.DrawArc(x, (y + h - r * 2), (r * 2), (r * 2), 180, 90, 1f);
			g.DrawArc((x + w - r * 2), y, (r * 2), (r * 2), 0, 90, 1f);
			g.DrawArc((x + w - r * 2), (y + h - r * 2), (r * 2), (r * 2), 270, 90, 1f);
		}
		/// <summary>
		/// The shape is made from five rectangles plus four quarter pies. For x 0, y 0, w 20, h 10,
		/// r 3: D is 6, the centre is (3,3) at 14×4, the left strip is (0,3) at 3×4 and the top
		/// strip is (3,0) at 14×3.
		/// </summary>
		public void  FillArcRect(kairo.unity.ui.Graphics g, int x, int y, int w, int h, int r)
		{
			int D = r * 2;
			g.FillRect(x, (y + r), r, (h - D));
			g.FillRect((x + w - r), (y + r), r, (h - D));
			g.FillRect((x + r), y, (w - D), r);
			g.FillRect((x + r), (y + h - r), (w - D), r);
			g.FillRect((x + r), (y + r), (w - D), (h - D));
			g.FillArc(x, y, (r * 2), (r * 2), 90, 90);
			g.FillArc(x, (y + h - r * 2), (r * 2), (r * 2), 180, 90);
			g.FillArc((x + w - r * 2), y, (r * 2), (r * 2), 0, 90);
			g.FillArc((x + w - r * 2), (y + h - r * 2), (r * 2), (r * 2), 270, 90);
		}
		/// <summary>
		/// The fill is inset one pixel on every side and the outline is drawn at w-1 by h-1, so the
		/// outline covers exactly x to x+w-1 and y to y+h-1 around the fill.
		/// </summary>
		public void  DrawFillArcRect(kairo.unity.ui.Graphics g, int x, int y, int w, int h, int r, int r0, int g0, int b0, int r1, int g1, int b1)
		{
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(r0, g0, b0));
			FillArcRect(g, x + 1, y + 1, w - 2, h - 2, r);
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(r1, g1, b1));
			DrawArcRect(g, x, y, w - 1, h - 1, r);
		}
		/// <summary>
		/// colors holds RGB triples: row 0 is the outer border, row 2 the inner top and left lines,
		/// row 3 the inner bottom and right lines, and row 1 the fill, which is inset 2 pixels on
		/// every side (width - 4 by height - 4).
		/// </summary>
		public void  Draw3DBox(kairo.unity.ui.Graphics g, int offset_x, int offset_y, int width, int height, int[][] colors)
		{
			int x = offset_x;
			int y = offset_y;
			int w = width;
			int h = height;
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(colors[0][0], colors[0][1], colors[0][2]));
			g.DrawRect(x, y, (w - 1), (h - 1));
			x = offset_x + 1;
			y = offset_y + 1;
			w = width - 2;
			h = height - 2;
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(colors[2][0], colors[2][1], colors[2][2]));
			g.DrawLine(x, y, (x + w - 1), y, 1f);
			g.DrawLine(x, y + 1, x, (y + h - 2), 1f);
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(colors[3][0], colors[3][1], colors[3][2]));
			g.DrawLine(x, (y + h - 1), (x + w - 1), (y + h - 1), 1f);
			g.DrawLine(x + w - 1, y + 1, (x + w - 1), (y + h - 2), 1f);
			x = offset_x + 2;
			y = offset_y + 2;
			w = width - 4;
			h = height - 4;
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(colors[1][0], colors[1][1], colors[1][2]));
			g.FillRect(x, y, w, h);
		}
		/// <summary>
		/// This compares references, so it is true only when this exact form object is the one
		/// FormManager reports on top.
		/// </summary>
		public bool IsTopForm(kairo.unity.form.FormBase formBase)
		{
			form.FormManager fm = form.FormManager.GetInstance();
			return formBase == fm.GetTopForm();
		}
		public int DrawSeb(kairo.unity.ui.Graphics g, int x, int y, kairo.unity.ui.Seb seb, kairo.unity.ui.Image[] imgs, int frame, int w1000, int h1000)
		{
			return DrawSeb(g, x, y, seb, imgs, frame, w1000, h1000, -1, -1);
		}
		/// <summary>
		/// w1000 and h1000 scale each sprite out of 1000 after clamping into
		/// 0..1000; zero on either axis draws nothing. maxWidth or maxHeight of -1 keeps
		/// the sprite's own size. Returns the rightmost x reached, or x when nothing is drawn.
		/// </summary>
		public int DrawSeb(kairo.unity.ui.Graphics g, int x, int y, kairo.unity.ui.Seb seb, kairo.unity.ui.Image[] imgs, int frame, int w1000, int h1000, int maxWidth, int maxHeight)
		{
			int maxX = x;
			
			w1000 = Clamp(w1000, 0, 1000);
			h1000 = Clamp(h1000, 0, 1000);
			if (w1000 <= 0 || h1000 <= 0)
				return maxX;
			
			int[][] spEd = seb.GetSprites(frame);
			foreach (int[] sp in spEd)
			{
				int mWidth = maxWidth;
				int mHeight = maxHeight;
				// A given maxWidth or maxHeight replaces each sprite's size outright instead of
				// capping it; the window title bar passes width - 2 so the sprite spans the
				// window.
				if (mWidth == -1)
				{
					mWidth = sp[4];
				}
				if (mHeight == -1)
				{
					mHeight = sp[5];
				}
				
				kairo.unity.ui.Image img = imgs[sp[1]];
				// Example: a 40-wide sprite at w1000 500 draws 20 wide.
				g.DrawImage(img, (x + sp[6]), (y + sp[7]), sp[2], sp[3], (mWidth * w1000 / 1000), (mHeight * h1000 / 1000));
				// The right edge uses the scaled width. With x 10, sp[6] 5, width 40 and w1000
				// 500, rx is 35.
				int rx = x + sp[6] + mWidth * w1000 / 1000;
				if (maxX < rx)
				{
					maxX = rx;
				}
			}
			
			return maxX;
		}
		
		/// <summary>
		/// The ucnt-th cell to the right of the sprite's source position is drawn: source x 16,
		/// width 8 and ucnt 2 give source x 32.
		/// </summary>
		public void  DrawSeb(kairo.unity.ui.Graphics g, int x, int y, kairo.unity.ui.Seb seb, kairo.unity.ui.Image[] imgs, int frame, int ucnt)
		{
			int[][] spEd = seb.GetSprites(frame);
			foreach (int[] sp in spEd)
			{
				kairo.unity.ui.Image img = imgs[sp[1]];
				if (sp[2] + ucnt * sp[4] + sp[4] < img.GetWidth())
				{
					g.DrawImage(img, (x + sp[6]), (y + sp[7]), (sp[2] + ucnt * sp[4]), sp[3], sp[4], sp[5]);
				}
				else
				{
					g.DrawImage(img, (x + sp[6]), (y + sp[7]), (sp[2] + ucnt * sp[4]), sp[3], sp[4], sp[5]);
				}
			}
		}
		
		/// <summary>
		/// This is the vertical counterpart: source y 16, height 8 and vcnt 3 give source y 40.
		/// </summary>
		public void  DrawSebV(kairo.unity.ui.Graphics g, int x, int y, kairo.unity.ui.Seb seb, kairo.unity.ui.Image[] imgs, int frame, int vcnt)
		{
			int[][] spEd = seb.GetSprites(frame);
			foreach (int[] sp in spEd)
			{
				kairo.unity.ui.Image img = imgs[sp[1]];
				if (sp[3] + vcnt * sp[5] + sp[5] < img.GetHeight())
				{
					g.DrawImage(img, (x + sp[6]), (y + sp[7]), sp[2], sp[3] + vcnt * sp[5], sp[4], sp[5]);
				}
				else
				{
					g.DrawImage(img, (x + sp[6]), (y + sp[7]), sp[2], sp[3] + vcnt * sp[5], sp[4], sp[5]);
				}
			}
		}
		
		/// <summary>
		/// Every row draws from the single img passed in. sp[1] is used only to skip rows whose
		/// value is negative.
		/// </summary>
		public void  DrawSeb(kairo.unity.ui.Graphics g, int x, int y, kairo.unity.ui.Seb seb, kairo.unity.ui.Image img, int frame)
		{
			int[][] spEd = seb.GetSprites(frame);
			foreach (int[] sp in spEd)
			{
				if (sp[1] < 0)
					continue;
				g.DrawImage(img, (x + sp[6]), (y + sp[7]), sp[2], sp[3], sp[4], sp[5]);
			}
		}
		
		/// <summary>
		/// The DrawHuman overloads fill in defaults in a chain: no outline, all layers from 0
		/// (layerLength -1), and mirroring whenever type is 1.
		/// </summary>
		public void  DrawHuman(kairo.unity.ui.Graphics g, int x, int y, int sebId, int frame, game.Human human)
		{
			DrawHuman(g, x, y, sebId, frame, human.type_, human.GetCharacter());
		}
		
		public void  DrawHuman(kairo.unity.ui.Graphics g, int x, int y, int sebId, int frame, int type, data.Character chara)
		{
			DrawHuman(g, x, y, sebId, frame, type, chara, false, 0);
		}
		
		/// <summary>
		/// Each row lands mirrored around x: its destination left is x - offset - width. The pixels
		/// are flipped only through the flip mode that the caller sets.
		/// </summary>
		public void  DrawSebReverse(kairo.unity.ui.Graphics g, int x, int y, kairo.unity.ui.Seb seb, int frame, kairo.unity.ui.Image[] imgs)
		{
			int[][] spEd = seb.GetSprites(frame);
			foreach (int[] sp in spEd)
			{
				if (sp[1] < 0)
					continue;
				g.DrawImage(imgs[sp[1]], x - sp[6] - sp[4], y + sp[7], sp[2], sp[3], sp[4], sp[5]);
			}
		}
		
		public void  DrawHuman(kairo.unity.ui.Graphics g, int x, int y, int sebId, int frame, int type, data.Character chara, bool outline, int outlineColor)
		{
			DrawHuman(g, x, y, sebId, frame, type, chara, 0, -1, outline, outlineColor);
		}
		
		public void  DrawHuman(kairo.unity.ui.Graphics g, int x, int y, int sebId, int frame, int type, data.Character chara, int startLayer, int layerLength, bool outline, int outlineColor)
		{
			bool reverse = type == 1;
			DrawHuman(g, x, y, sebId, frame, type, chara, startLayer, layerLength, outline, outlineColor, reverse);
		}
		
		/// <summary>
		/// A resourceId_ from 100 to 199 selects the vehicle resource. Otherwise, type 0 or 1, or
		/// chara.Check(4), selects resBBody_, and anything else falls back to resNBody_. The layers
		/// drawn run from startLayer to startLayer + layerLength - 1 of the frame.
		/// </summary>
		public void  DrawHuman(kairo.unity.ui.Graphics g, int x, int y, int sebId, int frame, int type, data.Character chara, int startLayer, int layerLength, bool outline, int outlineColor, bool reverse)
		{
			if (reverse)
			{
				g.SetFlipMode(1);
			}
			
			bool isVehicle = (100 <= chara.resourceId_ && chara.resourceId_ < 200);
			kairo.unity.ui.ResourceManager resBody = resNBody_;
			if (isVehicle)
			{
				resBody = resVehicle_;
			}
			else if (type == 0 || type == 1)
			{
				resBody = resBBody_;
			}
			else if (chara.Check(4))
			{
				resBody = resBBody_;
			}
			int[][] spEd = resBody.seb[sebId].GetSprites(frame);
			if (layerLength == -1)
			{
				layerLength = spEd.Length;
			}
			// The first weapon layer takes its weapon frame from column 2 of row 0, and later
			// weapon layers, or any draw starting past layer 0, use column 3.
			int weaponFrameColumn = 2;
			if (startLayer == 0)
			{
				weaponFrameColumn = 2;
			}
			else
			{
				weaponFrameColumn = 3;
			}
			for (int i = 0; i < layerLength; i++)
			{
				int[] sp = spEd[startLayer + i];
				kairo.unity.ui.Image[] imgs = resBody.img;
				int imageNo = sp[2];
				int sebNo = sp[3];
				int imgId = sp[1];
				if (imgId < 0)
					continue;
				if (!isVehicle)
				{
					// Image 0 is the head, drawn from resHead_ at the character's resourceId_, or
					// at the armor's data_[2] when armor is worn and that value is not -1.
					if (imgId == 0)
					{
						imgId = chara.resourceId_;
						if (chara.armor_ != -1 && itemData_[chara.armor_].data_[2] != -1)
						{
							imgId = itemData_[chara.armor_].data_[2];
						}
						imgs = resHead_.img;
					}
					else if (resBody == resBBody_)
					{
						if (imgId == 1)
						{
							// Image 1 in resBBody_ is the weapon, drawn from resWeapon_ with the
							// Seb index taken from the weapon's data_[0]. It is skipped entirely
							// when chara.weapon_ is -1.
							if (chara.weapon_ == -1)
							{
								continue;
							}
							if (reverse)
							{
								DrawSebReverse(g, x - sp[6], y + sp[7], resWeapon_.seb[itemData_[chara.weapon_].data_[0]], spEd[0][weaponFrameColumn], resWeapon_.img);
							}
							else
							{
								resWeapon_.DrawSeb(g, x + sp[6], y + sp[7], itemData_[chara.weapon_].data_[0], spEd[0][weaponFrameColumn]);
							}
							weaponFrameColumn = 3;
							continue;
						}
						else if (imgId >= 3)
						{
							if (chara.armor_ != -1)
							{
								imgId = 3 + itemData_[chara.armor_].data_[0];
							}
							else
							{
								imgId = 3 + chara.defaultBody_;
							}
						}
					}
					else if (imgId >= 1)
					{
						// In resNBody_ the body starts at 1 instead: image 1 and up become 1 plus
						// the armor's data_[0] or 1 plus defaultBody_.
						if (chara.armor_ != -1)
						{
							imgId = 1 + itemData_[chara.armor_].data_[0];
						}
						else
						{
							imgId = 1 + chara.defaultBody_;
						}
					}
				}
				
				if (outline)
				{
					// The outline path passes no mirroring of its own, so with reverse it relies
					// only on the flip mode set at the top.
					DrawOutline(g, x + sp[6], y + sp[7], imgs[imgId], imageNo, sebNo, sp[4], sp[5], 1, outlineColor);
				}
				else
				{
					if (reverse)
					{
						g.DrawImage(imgs[imgId], x - sp[6] - sp[4], y + sp[7], imageNo, sebNo, sp[4], sp[5]);
					}
					else
					{
						// A layer's own flip mode is built from sp[8], which adds 1, and sp[9],
						// which adds 2, so both set gives mode 3. It is reset to 0 right after
						// that layer.
						int flip = sp[8] * 1 + sp[9] * 2;
						if (flip != 0)
						{
							g.SetFlipMode(flip);
						}
						g.DrawImage(imgs[imgId], x + sp[6], y + sp[7], imageNo, sebNo, sp[4], sp[5]);
						if (flip != 0)
						{
							g.SetFlipMode(0);
						}
					}
				}
			}
			
			// Flip mode is reset so later drawing on g is not mirrored.
			if (reverse)
			{
				g.SetFlipMode(0);
			}
		}
		
		public void  DrawHumanOutline(kairo.unity.ui.Graphics g, int x, int y, int sebId, int frame, int type, data.Character chara, int outlineColor, bool reverse)
		{
			// Picks the body resource by the same rules as DrawHuman. The two offscreen images and
			// their Graphics are kept in fields across calls and rebuilt only when a larger size
			// is needed. The +2 leaves a one-pixel margin on each side: a rect of (-10, -30, 12,
			// 0) gives 24×32.
			bool isVehicle = (100 <= chara.resourceId_ && chara.resourceId_ < 200);
			kairo.unity.ui.ResourceManager resBody = resNBody_;
			if (isVehicle)
			{
				resBody = resVehicle_;
			}
			else if (type == 0 || type == 1)
			{
				resBody = resBBody_;
			}
			else if (chara.Check(4))
			{
				resBody = resBBody_;
			}
			
			// 画像サイズを求める
			int[] rect = resBody.seb[sebId].GetBoundingRect();
			int width = rect[2] - rect[0] + 2;
			int height = rect[3] - rect[1] + 2;
			
			// 画像を作る（サイズ変化有）
			if (imgOutline1_ != null)
			{
				// もし把握サイズが大きければ画像を破棄する
				if (imgOutline1_.GetWidth() < width || imgOutline1_.GetHeight() < height)
				{
					graOutline1_.Dispose(false);
					graOutline1_ = null;
					imgOutline1_.Dispose();
					imgOutline1_ = null;
					graOutline2_.Dispose(false);
					graOutline2_ = null;
					imgOutline2_.Dispose();
					imgOutline2_ = null;
				}
			}
			if (imgOutline1_ == null)
			{
				imgOutline1_ = kairo.unity.ui.Image.CreateImage(width, height, kairo.unity.ui.Image.Format.BW_1BIT, (kairo.unity.ui.Image.Filter)(-1));
				graOutline1_ = imgOutline1_.GetGraphics();
				imgOutline2_ = kairo.unity.ui.Image.CreateImage(width, height, kairo.unity.ui.Image.Format.BW_1BIT, (kairo.unity.ui.Image.Filter)(-1));
				graOutline2_ = imgOutline2_.GetGraphics();
			}
			
			graOutline1_.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(255, 255, 255));
			graOutline1_.FillRect(0, 0, imgOutline1_.GetWidth(), imgOutline1_.GetHeight());
			graOutline1_.SetRenderMode(0, 0, 0);
			// The first image ends up as the union of the figure drawn at all eight one-pixel
			// shifts around the centre. Subtracting rect[0] and rect[1] moves the bounding rect to
			// the origin.
			for (int j = 0; j < 3; j++)
			{
				for (int k = 0; k < 3; k++)
				{
					if (j == 1 && k == 1)
						continue;
					DrawHuman(graOutline1_, k * 1 - rect[0], j * 1 - rect[1], sebId, frame, type, chara, 0, -1, false, 0, reverse);
				}
			}
			graOutline1_.SetRenderMode(0, 255, 0);
			
			// The second image is filled with the outline colour, the shifted silhouette is
			// combined onto it, and the figure is drawn on top at offset (1,1). Black is made
			// transparent, and drawing at x + rect[0] - 1 lines the figure up with where DrawHuman
			// would put it at x, y.
			graOutline2_.SetColor(outlineColor);
			graOutline2_.FillRect(0, 0, imgOutline2_.GetWidth(), imgOutline2_.GetHeight());
			graOutline2_.SetRenderMode(2, 255, 255);
			graOutline2_.DrawImage(imgOutline1_, 0, 0, 0, 0, width, height);
			graOutline2_.SetRenderMode(0, 0, 0);
			DrawHuman(graOutline2_, 1 - rect[0], 1 - rect[1], sebId, frame, type, chara, 0, -1, false, 0, reverse);
			graOutline2_.SetRenderMode(0, 255, 0);
			
			imgOutline2_.SetTransparentColor(kairo.unity.ui.Graphics.GetColorOfRGB(0, 0, 0));
			imgOutline2_.SetTransparentEnabled(true);
			g.DrawImage(imgOutline2_, x + rect[0] - 1, y + rect[1] - 1, 0, 0, width, height);
		}
		
		/// <summary>
		/// The Seb is the weapon's data_[1] when a weapon is held, otherwise the default motion Seb
		/// for 11. Only the vehicle and resBBody_ resources are consulted here, never resNBody_,
		/// and the returned width is rect[2] as stored.
		/// </summary>
		public int GetHumanWidth(data.Character chara)
		{
			int sebId = chara.GetDefaultMotionSeb(11);
			if (chara.weapon_ != -1)
			{
				sebId = itemData_[chara.weapon_].data_[1];
			}
			int[] rect;
			if (100 <= chara.resourceId_ && chara.resourceId_ < 200)
			{
				rect = resVehicle_.seb[sebId].GetBoundingRect();
			}
			else
			{
				rect = resBBody_.seb[sebId].GetBoundingRect();
			}
			return rect[2];
		}
		
		public int GetHumanHeight(data.Character chara)
		{
			// This mirrors GetHumanWidth, with the same Seb and resource choice, and returns
			// rect[3].
			int sebId = chara.GetDefaultMotionSeb(11);
			if (chara.weapon_ != -1)
			{
				sebId = itemData_[chara.weapon_].data_[1];
			}
			int[] rect;
			if (100 <= chara.resourceId_ && chara.resourceId_ < 200)
			{
				rect = resVehicle_.seb[sebId].GetBoundingRect();
			}
			else
			{
				rect = resBBody_.seb[sebId].GetBoundingRect();
			}
			return rect[3];
		}
		
		/// <summary>
		/// The comparisons are strict, so a point lying on any edge counts as outside: x equal to
		/// left gives false.
		/// </summary>
		public static bool ColRect(int x, int y, int left, int top, int right, int bottom)
		{
			return left < x && x < right && top < y && y < bottom;
		}
		
		/// <summary>
		/// Touching counts as overlap: right1 equal to left2 still returns true, and only a gap of
		/// at least one unit returns false.
		/// </summary>
		public static bool ColRect(int left1, int top1, int right1, int bottom1, int left2, int top2, int right2, int bottom2)
		{
			if (right1 < left2 || bottom1 < top2 || left1 > right2 || top1 > bottom2)
			{
				return false;
			}
			else
			{
				return true;
			}
		}
		
		/// <summary>
		/// Digits are walked from the right, with a comma put in front of every completed group of
		/// three. 1234567 gives 1,234,567 and -1234567 gives -1,234,567, while 999 gets no comma
		/// because the count reaches 3 only after the last digit.
		/// </summary>
		public static string CommaSeparate(long value)
		{
			bool minus = value < 0;
			if (minus)
				value = -value;
			System.String str = string.Empty + value;
			System.String ret = string.Empty;
			int count = 0;
			for (int i = java.lang.StringEx.Length(str) - 1; i >= 0; i--)
			{
				if (count > 0 && count % 3 == 0)
				{
					ret = ',' + ret;
				}
				ret = java.lang.StringEx.CharAt(str, i) + ret;
				count++;
			}
			if (minus)
				ret = "-" + ret;
			return ret;
		}
		
		/// <summary>
		/// The result is the shared tmpInt4_ buffer and is overwritten by the next call, so a
		/// caller that keeps it must copy it. The position is x + rect[0], y + rect[1], and the
		/// last two entries are rect[2] and rect[3] unchanged.
		/// </summary>
		public int[] GetBRectSeb(kairo.unity.ui.Seb seb, int x, int y, int frame)
		{
			int[] rect = seb.GetBoundingRect();
			tmpInt4_[0] = x + rect[0];
			tmpInt4_[1] = y + rect[1];
			tmpInt4_[2] = rect[2];
			tmpInt4_[3] = rect[3];
			return tmpInt4_;
		}
	}
}
