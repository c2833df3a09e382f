/*
 * Draws one of several information windows for SubForm and picks the window from type_: a region
 * preview, planet details, resident details with level-up and recruit variants, equipment change,
 * a training result, a stock list, a development list or a loot report. Any other type_ is passed
 * to DrawListScreen. Each branch first calls DrawWindow and then places every label and value
 * relative to the int array it returns. Content comes from apdat_ and from the form's list1_,
 * ary1_, ary2_, page_, select_ and scrollValue_, while frame_ drives the slide-in animations.
 * Tappable areas are registered through GameView.AddTouch, and a few branches also write state:
 * list3_ marks on shown planets and development items, and the eventAnim_ frame counter.
 */
using System;
using kairo.unity;
using kairo.unity.form;
using kairo.unity.ui;
using kairo.unity.util;
using kairo.unity.surface;
using kairo.unity.graph;
using surface;
using main;
using data;
using game;

namespace form
{
	public partial class SubForm : MyFormBase
	{
		/// <summary>
		/// Called with the frame's Graphics. It draws only and reads input state; the single state
		/// it changes is list3_ and eventAnim_, in the branches noted below.
		/// </summary>
		void DrawInfoScreen(Graphics g)
		{
			// Region information, shown for the block that contains mapchip_.
			if(this.type_ == 24)
			{
				// Integer division maps chip indices to a block index, so xi_ values 6, 7 and 8
				// all give block column 2.
				int bx = this.mapchip_.xi_ / 3;
				int by = this.mapchip_.yi_ / 3;
				// Same [row][column] order as blockName_ and the mapchips_ grid read below.
				int blockInfo = this.apdat_.map_.blockInfo_[by][bx];
				DispatchTeam team = this.apdat_.SearchDispatchTeamPos(bx,by);
				// Throughout this method the returned array is read as win[4] for the top content
				// y, win[5] for the right edge, win[6] for the bottom and win[7] for the left
				// edge.
				int[] win = this.DrawWindow(g,218,174,"地域情報",8,24,21,0,4);
				int left,chipX,y,chipY;
				y = this.GetBoxHeaderY(win[4]);
				String name = this.apdat_.map_.blockName_[by][bx];
				g.SetColor(Graphics.GetColorOfRGB(30,30,30));
				g.DrawString(name,120f,y,2);
				left = win[7] + 10;
				y = win[4] + 7;
				// The clip keeps the isometric preview inside its 122 by 87 area, because chips at
				// the ends of the diamond reach past the content box.
				g.SetClip(left - 6,y,122,87);
				// The render mode is changed only for a blockInfo_ value of 1 and is set back to
				// 255 once the nine chips are drawn. Without that reset, later text would be drawn
				// in the altered mode.
				if(blockInfo == 1){
					g.SetRenderMode(0,128,0);
				}
				// The chip grid is read from mapchip_'s own xi_ and yi_ indices, with i as the row
				// offset and j as the column offset.
				for(int i = 0; i < 3; i++)
				{
					for(int j = 0; j < 3; j++)
					{
						MapChip chip = this.apdat_.map_.mapchips_[this.mapchip_.yi_ + i][this.mapchip_.xi_ + j];
						// Isometric placement: each column step moves 20 px right and 10 px down,
						// and each row step moves 20 px left and 10 px down. For i=0 and j=0 this
						// gives (left+35, y+10), and for i=2 and j=0 it gives (left-5, y+30).
						// Drawing goes row by row from the back, so nearer chips overdraw farther
						// ones.
						chipX = left + ((j-i) * 20 + 35);
						chipY = y + ((j+i) * 10 + 10);
						ResourceManager resource = chip.GetResource();
						// Only the last two decimal digits of the model's seb_ select the sprite
						// here.
						resource.DrawSeb(g,chipX,chipY,(chip.GetModel().seb_ % 100),chip.GetFrame());
						// The edge overlay goes only on chips in the last row or last column,
						// which is five of the nine chips.
						if(i == 2 || j == 2)
						{
							this.apdat_.resGame_.seb[4].DrawFrame(g,chipX,chipY,this.apdat_.resGame_.img,0,-1);
						}
					}
				}
				if(blockInfo == 1){
					g.SetRenderMode(0,255,0);
				}
				g.ClearClip();
				// Explore record for this block. Its achievement ratio and difficulty_ fill the
				// right-hand column.
				data.ExploreData explore = this.apdat_.SearchExploreData(1,bx,by);
				g.SetColor(Graphics.GetColorOfRGB(60,100,200));
				// The label column begins 120 px right of the preview. Values in this method are
				// drawn with anchor 4 at win[5]-10.
				g.DrawString(LF("10,-38,+1"),"探索率",left+120,y);
				g.SetColor(Graphics.GetColorOfRGB(30,30,30));
				g.DrawString(LF("10,+4,+1"),""+explore.GetAchievementRatio()+"%",win[5]-10,y,4);
				
				y = y + 16;
				g.SetColor(Graphics.GetColorOfRGB(60,100,200));
				g.DrawString(LF("10,,+1"),"探索難度",left+120,y);
				y = y + 16;
				// A lit star is drawn for each i from 0 up to difficulty_, and the loop then
				// stops. A difficulty_ of 2 therefore gives three stars, at most five are drawn,
				// and a negative value draws none. Each star sits 13 px left of the previous one,
				// starting at win[5]-22.
				for(int i=0;i < 5;i++){
					int starFrame = 0;
					if(i <= explore.difficulty_){
						starFrame = 1;
					} else {
						break;
					}
					this.apdat_.resCom_.DrawSeb(g,win[5]-10-12-i*13,y-1,39,starFrame);
				}
				y = y + 16;
				
				data.BattleFieldData battleField = explore.GetLastBattleField();
				// The breed_ check guards the division below. The danger row, and the 16 px it
				// takes, appear only when the last battle field exists and has a nonzero breed_.
				if(battleField != null && battleField.breed_ != 0)
				{
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					g.DrawString(LF("10,,+1"),"危険度",left+120,y);
					g.SetColor(Graphics.GetColorOfRGB(30,30,30));
					// The percentage is breedCount_*90/breed_, capped at 100 and then raised by
					// 10. For breedCount_ 5 and breed_ 10 that gives 45 and then 55%.
					g.DrawString(LF("10,+4,+1"),""+(10+AppData.ClampMax(battleField.breedCount_ * 90 / battleField.breed_,100))+"%",win[5]-10,y,4);
				
					y = y + 16;
				}
				
				// The command line is anchored to the window bottom, not to the running y, so it
				// stays put whether or not the danger row was drawn.
				y = win[6] + 4;
				g.SetColor(Graphics.GetColorOfRGB(0,0,0));
				// The command text turns grey when dispatchTeam_ holds any team.
				if(this.apdat_.dispatchTeam_.Size() > 0){
					g.SetColor(Graphics.GetColorOfRGB(128,128,128));
				}
				int[] rect = DrawCommand(g,("探索隊を向かわせる"),120,y,2,true,5,true);
				// The touch area grows 10 px above and 40 px taller than the command's rectangle,
				// so near taps still reach it.
				GameView.AddTouch(g,2,rect[0],rect[1]-10,rect[2],rect[3]+40);
			}
			else if(this.type_ == 30)
			{
				// Planet information. One page is shown for each entry of list1_, and page_
				// selects the entry.
				int style = 4;
				if(this.list1_.Length > 1){
					// Extra style bits are added only when there is more than one page.
					style = style | 3;
				}
				// The title ends in "page/count", for example 2/5, with a space added when Jp()
				// returns false.
				int[] win = this.DrawWindow(g,218,137,""+LT("惑星情報 ")+((!Jp())?(" "):(""))+(this.page_ + 1)+"/"+this.list1_.Length,8,24,21,80,style);
				int left,y;
				y = this.GetBoxHeaderY(win[4]);
				data.PlanetData planet = this.apdat_.planetData_[this.list1_[this.page_]];
				g.SetColor(Graphics.GetColorOfRGB(30,30,30));
				g.DrawString(planet.name_,120f,y,2);
				left = win[7] + 10;
				y = win[4] + 7;
				this.apdat_.resPlanet_.DrawSeb(g,left,y,0,planet.resource_);
				// A marker sprite is drawn over the planet image when newPlanets_ is set for this
				// id.
				if(this.apdat_.newPlanets_[planet.id_]){
					this.apdat_.resCom_.DrawSeb(g,left+2,y+2,99);
				}
				y += 2;
				// Writing 1 into list3_ records that this planet was displayed.
				this.list3_[planet.id_] = 1;
				// For state_ 1, a fixed message replaces the friendship, exploration and recruit
				// rows, and the dispatch command below is forced to the selected look.
				if(planet.state_ == 1)
				{
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					g.DrawString2(LF("10,-16,+1"),"海賊達がいるため\n交流がありません\n\n探索隊で倒せれば\n観光客が来れます",left+80,y);
				} else {
					int rank = planet.GetFriendshipRank();
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					g.DrawString(LF("10,-12,+1"),"親交",left+80,y);
					// The friendship rank indexes both the colour table and the name table, so the
					// two tables must line up.
					g.SetColor(PlanetData.FRIENDSHIP_COLOR[rank]);
					g.DrawString(PlanetData.FRIENDSHIP_NAME[rank],win[5]-10,y,4);
					y += 16;
					g.SetColor(Graphics.GetColorOfRGB(255,128,0));
					// The bar width scales friendship_ onto 58 px. For friendship_ 30 and a
					// maximum of 60 the width is 29 px. The black frame that follows is a 60 px
					// base line with 5 px end caps at offsets 0 and 59.
					g.FillRect(left+80+1,y+6-2,planet.friendship_ * 58 / planet.GetFriendshipMax(),5);
					g.SetColor(Graphics.GetColorOfRGB(0,0,0));
					g.FillRect(left+80,y+6,60,1);
					g.FillRect(left+80,y+6-2,1,5);
					g.FillRect(left+80+59,y+6-2,1,5);
					// Ticks are drawn for each rank between the first and the last name.
					// GetFriendRankRatio is read as a percentage of 59 px, so a ratio of 50 puts
					// the tick 29 px along.
					for(int i=1;i < PlanetData.FRIENDSHIP_NAME.Length-1;i++)
					{
						int ratio = planet.GetFriendRankRatio(i);
						int tickX = left+80+ratio*59/100;
						g.FillRect(tickX,y+6-1,1,3);
					}
					g.SetColor(Graphics.GetColorOfRGB(30,30,30));
					g.DrawString(""+planet.friendship_,win[5]-10,y,4);
					y += 16;
						
					data.ExploreData explore = this.apdat_.SearchExploreData(0,planet.id_);
					int uninvited = 0;
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					g.DrawString(LF("10,-12,+1"),"探索率",left+80,y);
					g.SetColor(Graphics.GetColorOfRGB(30,30,30));
					g.DrawString(""+explore.GetExploreRatio(explore.exploreProgress_)+"% ",win[5]-10,y,4);
					y += 16;
					
					uninvited = 0;
					// Children counted as not yet recruited are those that have a character, were
					// found and have an executeCount_ of zero.
					for(int i=0;i < explore.children_.Size();i++)
					{
						data.ExploreData child = (data.ExploreData)explore.children_.ElementAt(i);
						if(child.chara_ != -1 && child.executeCount_ == 0 && child.find_)
						{
							uninvited++;
						}
					}
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					g.DrawString(LF("10,-12,+1"),"未勧誘",left+80,y);
					// When select_ is 0, the count cell is highlighted to match the touch area
					// below, whose id carries 0.
					if(select_ == 0)
					{
						g.SetColor(Graphics.GetColorOfRGB(175,175,255));
						g.FillRect(win[5]-10-40-1,y-1,42,14);
					}
					g.SetColor(Graphics.GetColorOfRGB(30,30,30));
					int[] countRect = DrawCommand(g,LT("<0>人").Replace("<0>",""+uninvited),win[5]-10,y,4,false,(select_==0));
					// Touch id low value 0 selects the recruit row, and 1 selects the dispatch
					// command further down.
					GameView.AddTouch(g,3,left+80,y-10,120,countRect[3]+20,(131072 | 0));
				}
				y = win[6] + 4;
				g.SetColor(Graphics.GetColorOfRGB(0,0,0));
				if(this.apdat_.dispatchTeam_.Size() > 0){
					g.SetColor(Graphics.GetColorOfRGB(128,128,128));
				}
				// The dispatch command is drawn as selected when select_ is 1, or always while the
				// planet has state_ 1.
				bool selected = (planet.state_ == 1 || this.select_ == 1);
				int[] rect = DrawCommand(g,("探索隊を向かわせる"),120,y,2,selected,5,selected);
				GameView.AddTouch(g,3,rect[0]-20,rect[1]-10,rect[2]+40,rect[3]+34,(131072 | 1));
			}
			else
			{
				int weaponRow,armorRow,skillRow;
				String title;
				data.Character chara;
				game.Human human;
				int style;
				int[] win;
				int x,y,labelX,homeX,homeY;
				ChipModel homeModel,houseModel;
				int moveSeb;
				int equipStyle;
				int[] equipWin;
				int equipX,equipY,equippedId;
				data.Character humanChara;
				int equipItemId;
				data.ItemData equipItem;
				int equipStock;
				data.ItemData selectedEquipItem;
				int[] equipData;
				int trainingStyle;
				int[] trainingWin;
				int trainingX,trainingY;
				String[] statNames,statFormats;
				int[] statValues;
				int stat,statValue,statFrame;
				String upText,message;
				int messageFrame;
				data.CategoryData category;
				int t84;
				int commandWidth;
				data.ItemData stockItem;
				data.ItemData devItem;
				data.ItemData selectedDevItem;
				// Resident window, shared by type 25 and the level-up and recruit types. The
				// character comes from list1_[page_].
				if(this.type_ == 25 || this.type_ == TYPE_RESIDENT_LVUP || this.type_ == TYPE_CANVASS_RESIDENT){
					weaponRow = 0;
					armorRow = 1;
					skillRow = 2;
					chara = this.apdat_.characters_[this.list1_[this.page_]];
					// human is read only for home_, and only in the type 25 and level-up variants.
					human = this.apdat_.SearchHuman(chara.id_);
					if(this.type_ == TYPE_CANVASS_RESIDENT){
						title = LT("住民を勧誘");
					} else if(this.type_ == TYPE_RESIDENT_LVUP){
						title = LT("住民のレベルアップ");
					} else {
						title = LT("住民の情報");
					}
					style = 4;
					// Page arrows and the page suffix are used only by type 25 and the level-up
					// variant. The recruit window always shows a single character.
					if(this.type_ == 25 || this.type_ == TYPE_RESIDENT_LVUP){
						if(this.list1_.Length > 1){
							style = style | 3;
							if(this.list1_.Length > 1){
								title = title + " " + (page_+1) + "/" + list1_.Length;
							}
						}
					}
					int height = 200;
					// The level-up and recruit variants have no equipment rows, so their window is
					// 32 px shorter.
					if(this.type_ == TYPE_RESIDENT_LVUP || this.type_ == TYPE_CANVASS_RESIDENT){
						height -= 32;
					}
					win = this.DrawWindow(g,218,height,title,8,10,21,80,style);
					x = win[7] + 10;
					y = this.GetBoxHeaderY(win[4]);
					y = win[4] + 7;
					labelX = x + 120;
					homeX = win[7] + 28;
					homeY = win[4] + 35;
					// The home chip is drawn when the resident has a home_. Otherwise a red notice
					// is centred in its place.
					if(this.type_ == 25 || this.type_ == TYPE_RESIDENT_LVUP){
						if(human.home_ != null){
							homeModel = human.home_.GetModel();
							this.apdat_.resChip_.DrawSeb(g,homeX-20,homeY-19,homeModel.seb_);
						} else {
							houseModel = this.apdat_.chipModels_[7];
							g.SetColor(Graphics.GetColorOfRGB(200,60,60));
							g.DrawString(LF("10,-3,+1"),"野宿中",homeX,homeY-18,2);
						}
					}
					moveSeb = chara.GetBattleMoveSeb();
					// The battle move animation loops because frame_ is taken modulo that sprite's
					// frame count.
					this.apdat_.DrawHuman(g,homeX+30,homeY-5,moveSeb,frame_ % this.apdat_.resBBody_.seb[moveSeb].GetMaxFrame(),0,chara);
					g.SetColor(Graphics.GetColorOfRGB(30,30,30));
					g.DrawString(LF("10,+2,+1"),chara.name_,130f,y+12,2);
					this.apdat_.resCom_.DrawSeb(g,win[5]-34,y+12-1,97);
					// Levels of 100 or more are drawn 7 px further right, so the third digit still
					// fits before the right edge.
					if(chara.level_ >= 100){
						this.apdat_.DrawNumImage(g,24,""+chara.level_,win[5]-3,y+12-1,1,4);
					} else {
						this.apdat_.DrawNumImage(g,24,""+chara.level_,win[5]-10,y+12-1,1,4);
					}
					g.SetColor(Graphics.GetColorOfRGB(193,230,245));
					// A light border area with two white panels: the top panel holds the two rows
					// of base stats, and the lower one holds attack and defence.
					g.FillRect(win[7]+6,win[4]+38,190,52);
					g.SetColor(Graphics.GetColorOfRGB(252,253,254));
					g.FillRect(win[7]+7,win[4]+40,188,32);
					g.FillRect(win[7]+7,win[4]+73,188,17);
					x = win[7] + 7;
					y = win[4] + 40 + 2;
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					g.DrawString(LF("10,-10,+1"),"体力",x+25,y);
					g.SetColor(Graphics.GetColorOfRGB(30,30,30));
					g.DrawString(""+chara.hp_,x+25+60,y,4);
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					g.DrawString(LF("10,-10,+1"),"熟練",x+108,y);
					g.SetColor(Graphics.GetColorOfRGB(30,30,30));
					// The right column is pushed 10 px further right when Jp() returns false, here
					// and on the matching rows below.
					g.DrawString(""+chara.fightingPower_,x+108+60+((!Jp())?10:0),y,4);
					y += 16;
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					g.DrawString(LF("10,-10,+1"),"労働",x+25,y);
					g.SetColor(Graphics.GetColorOfRGB(30,30,30));
					g.DrawString(""+chara.workingPower_,x+25+60,y,4);
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					g.DrawString(LF("10,-10,+1"),"探索",x+108,y);
					g.SetColor(Graphics.GetColorOfRGB(30,30,30));
					g.DrawString(""+chara.explorePower_,x+108+60+((!Jp())?10:0),y,4);
					y = win[4] + 73 + 3;
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					g.DrawString(LF("10,-10,+1"),"攻撃",x+25,y);
					this.apdat_.DrawNumImage(g,24,""+chara.GetOffence(),x+25+60,y-1,1,4);
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					g.DrawString(LF("10,-10,+1"),"防御",x+108,y);
					this.apdat_.DrawNumImage(g,24,""+chara.GetDefense(),x+108+60+((!Jp())?10:0),y-1,1,4);
					y += 24;
					// Type 25 adds weapon, armour and skill rows. Rows 0, 1 and 2 match select_
					// values and the touch id low values, so changing one of them means changing
					// the others.
					if(this.type_ == 25){
						x = win[7] + 49;
						g.SetColor(Graphics.GetColorOfRGB(60,100,200));
						g.DrawString(LF(",-20"),"武器",x,y);
						// When Check(8) is false, the weapon and armour rows show a grey label in
						// place of the item name. The skill row has no such check.
						if(chara.Check(8) == false){
							g.SetColor(Graphics.GetColorOfRGB(128,128,128));
							this.apdat_.DrawCommand(g,"不可",x+90,y,70,2,(this.select_==weaponRow),(this.select_==weaponRow),this,loopCounter_);
						} else {
							g.SetColor(Graphics.GetColorOfRGB(30,30,30));
							this.apdat_.DrawCommand(g,((chara.weapon_ != -1)?this.apdat_.itemData_[chara.weapon_].name_:"----------"),x+90,y,70+((!Jp())?32:0),2,(this.select_==weaponRow),(this.select_==weaponRow),this,loopCounter_);
						}
						// The touch column x and width are computed once and reused for all three
						// rows, with adjustments when Jp() returns false.
						t84 = x+49+((!Jp())?(-16):0);
						commandWidth = 90+((!Jp())?32:0);
						GameView.AddTouch(g,3,t84-10,y-1-5,commandWidth+20,24,(131072 | 0));
						y += 16;
						g.SetColor(Graphics.GetColorOfRGB(60,100,200));
						g.DrawString(LF(",-20"),"ｱｰﾏｰ",x,y);
						if(chara.Check(8) == false){
							g.SetColor(Graphics.GetColorOfRGB(128,128,128));
							this.apdat_.DrawCommand(g,"不可",x+90,y,70,2,(this.select_==armorRow),(this.select_==armorRow),this,loopCounter_);
						} else {
							g.SetColor(Graphics.GetColorOfRGB(30,30,30));
							this.apdat_.DrawCommand(g,((chara.armor_ != -1)?this.apdat_.itemData_[chara.armor_].name_:"----------"),x+90,y,70+((!Jp())?32:0),2,(this.select_==armorRow),(this.select_==armorRow),this,loopCounter_);
						}
						GameView.AddTouch(g,3,t84-10,y-1-5,commandWidth+20,24,(131072 | 1));
						y += 16;
						g.SetColor(Graphics.GetColorOfRGB(60,100,200));
						g.DrawString(LF(",-20"),"ｽｷﾙ",x,y);
						g.SetColor(Graphics.GetColorOfRGB(30,30,30));
						this.apdat_.DrawCommand(g,((chara.GetSkill() != -1)?this.apdat_.skillData_[chara.GetSkill()].name_:"----------"),x+90,y,70+((!Jp())?32:0),2,(this.select_==skillRow),(this.select_==skillRow),this,loopCounter_);
						GameView.AddTouch(g,3,t84-10,y-1,commandWidth+20,24,(131072 | 2));
					} else if(this.type_ == TYPE_RESIDENT_LVUP){
						int cost = chara.GetLevelUpCost();
						// A cost of -1 means the character is at its maximum level, so only a
						// notice is shown.
						if(cost == -1){
							g.SetColor(Graphics.GetColorOfRGB(60,100,200));
							g.DrawString("最大レベルに達しています",120f,y,2);
						} else {
							g.SetColor(Graphics.GetColorOfRGB(60,100,200));
							g.DrawString("費用",win[7]+34,y);
							// The cost turns red when save_.lngs[0] is below it. The development
							// list makes the same comparison against the develop cost.
							if(this.apdat_.save_.lngs[0] < cost){
								g.SetColor(Graphics.GetColorOfRGB(200,0,0));
							}
							g.DrawString(YEN("万円",cost),win[5]-34,y,4);
						}
					} else if(this.type_ == TYPE_CANVASS_RESIDENT){
						x = win[7] + 90;
						int cost = chara.inviteCulturePoint_;
						String costText = ""+cost;
						// The icon is placed left of the right-aligned number, 10 px per digit
						// plus 20. For a cost of 150 that is x-5-30-20, which equals x-55.
						this.apdat_.resCom_.DrawSeb(g,x-5 - costText.Length*10-20,y-3,15,6);
						this.apdat_.DrawNumImage(g,85,costText,x-5,y,0,4);
						g.DrawString("消費して勧誘",x,y);
					}
					y = this.GetBoxFooterY(win[6]);
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					// The footer hint follows select_, so it tells what tapping the highlighted
					// row will do.
					if(this.type_ == 25){
						x = win[7] + 5;
						String hint = "";
						if(this.select_ == weaponRow){
							hint = "タッチで武器を変更します";
						} else if(this.select_ == armorRow){
							hint = "タッチでｱｰﾏｰを変更します";
						} else if(this.select_ == skillRow){
							hint = "タッチでｽｷﾙを確認します";
						}
						g.DrawString(hint,120f,y,2);
					} else if(this.type_ == TYPE_RESIDENT_LVUP){
						// The level-up command, and its touch area, appear only while the
						// character is below its maximum level.
						if(chara.CheckMaxLevel() == true){
						} else {
							int[] rect = DrawCommand(g,"レベルアップする",120,y,2,true,10,true);
							GameView.AddTouch(g,2,rect[0],rect[1]-10,rect[2],rect[3]+20);
						}
					} else if(this.type_ == TYPE_CANVASS_RESIDENT){
						int[] rect = DrawCommand(g,"勧誘する",120,y,2,true,10,true);
						GameView.AddTouch(g,2,rect[0]-20,rect[1]-10,rect[2]+40,rect[3]+30);
					}
				}
				else if(this.type_ == 26)
				{
					// Equipment change for human_. arg1_ 3 lists weapons and arg1_ 4 lists armour,
					// and list1_ holds the item ids.
					equipStyle = 4;
					equipWin = this.DrawWindow(g,218,186,"装備変更",8,24,21,80,equipStyle);
					equipX = equipWin[7] + 10;
					equipY = this.GetBoxHeaderY(equipWin[4]);
					// Any other arg1_ leaves equippedId at -1, so no row gets the equipped mark.
					equippedId = -1;
					humanChara = this.human_.GetCharacter();
					if(this.arg1_ == 3){
						equippedId = humanChara.weapon_;
					}
					else if(this.arg1_ == 4){
						equippedId = humanChara.armor_;
					}
					
					// Five rows are visible at a time, and scrollValue_ is the first visible
					// index.
					this.DrawScroll(g,equipWin,this.list1_.Length,5,0,(131072 | 0));
					
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					g.DrawString("数量",equipWin[5]-10,equipY,4);
					if(this.arg1_ == 3){
						g.DrawString("攻撃力",equipWin[5]-46,equipY,4);
					}
					else if(this.arg1_ == 4){
						g.DrawString("防御力",equipWin[5]-46,equipY,4);
					}
					equipY = equipWin[4] + 7;
					// The loop stops early when fewer than five items remain past scrollValue_.
					for(int i = this.scrollValue_ ; i < this.scrollValue_ + 5 ; i++){
						if(i >= this.list1_.Length){
							break;
						}
						equipItemId = this.list1_[i];
						equipItem = this.apdat_.itemData_[equipItemId];
						if(this.select_ == i){
							g.SetColor(Graphics.GetColorOfRGB(200,200,255));
							g.FillRect(equipX-1,equipY-1,equipWin[5]-10-equipX+1,14);
						}
						// Each row's touch id carries its absolute list index i, which is also the
						// value select_ is compared with.
						GameView.AddTouch(g,11,equipX-1,equipY-1,equipWin[5]-10-equipX+1,14,(131072 | 0 | i),TouchOption.Create(16));
						if(equippedId == equipItemId){
							g.SetColor(Graphics.GetColorOfRGB(0,0,255));
							g.DrawString("E",equipX,equipY);
						}
						equipStock = this.apdat_.stock_[equipItemId];
						this.apdat_.DrawIcon(g,equipX+10,equipY - 2,equipItem.icon_);
						g.SetColor(Graphics.GetColorOfRGB(30,30,30));
						// Items with no stock are drawn in grey but are still listed.
						if(equipStock == 0){
							g.SetColor(Graphics.GetColorOfRGB(128,128,128));
						}
						g.DrawString(equipItem.name_,equipX+10+20,equipY);
						if(this.arg1_ == 3){
							// data_[4] is shown as the attack value for weapons and data_[1] as
							// the defence value for armour, the same indices the development list
							// uses.
							g.DrawString(""+equipItem.data_[4],equipWin[5]-46,equipY,4);
						}
						else if(this.arg1_ == 4){
							g.DrawString(""+equipItem.data_[1],equipWin[5]-46,equipY,4);
						}
						g.DrawString(LT("<0>個").Replace("<0>",""+equipStock),equipWin[5]-10,equipY,4);
						if(this.select_ == i){
							this.apdat_.resCom_.seb[1].Draw(g,equipX-10,equipY+6,this.apdat_.resCom_.img);
						}
						equipY = equipY + 16;
					}
					equipY = equipWin[6] - 37;
					g.SetColor(Graphics.GetColorOfRGB(128,184,255));
					g.DrawLine(equipWin[7]+2,equipY,equipWin[5]-3,equipY);
					equipY += 4;
					if(this.list1_.Length > 0){
						// This needs select_ to be a valid index into list1_. The Length check
						// above only covers the empty list.
						selectedEquipItem = this.apdat_.itemData_[this.list1_[this.select_]];
						equipData = selectedEquipItem.data_;
						if(selectedEquipItem.category_ == 3){
							g.SetColor(Graphics.GetColorOfRGB(60,100,200));
							g.DrawString("射程",equipX,equipY);
							g.SetColor(Graphics.GetColorOfRGB(30,30,30));
							g.DrawString((equipData[5]!=1)?"遠距離":"近接",115f,equipY,4);
							g.SetColor(Graphics.GetColorOfRGB(60,100,200));
							g.DrawString("攻撃",125f,equipY);
							g.SetColor(Graphics.GetColorOfRGB(30,30,30));
							// Preview: the offence is computed with the candidate weapon and the
							// currently worn armour.
							g.DrawString(""+humanChara.GetOffence(selectedEquipItem.id_,humanChara.armor_),equipWin[5]-10,equipY,4);
							equipY += 16;
							// data_[5] above 1 adds the second-row attack note. The range label
							// above only tells 1 apart from every other value.
							if(equipData[5] > 1){
								this.apdat_.DrawIcon(g,equipWin[7]+49 - 20,equipY-3,12);
								g.SetColor(Graphics.GetColorOfRGB(60,100,200));
								g.DrawString(LF("10,,+1"),"2列目からでも攻撃可能",equipWin[7]+49,equipY);
							}
						} else {
							g.SetColor(Graphics.GetColorOfRGB(60,100,200));
							g.DrawString("防御",equipX,equipY+((!Jp())?(-3):0));
							g.SetColor(Graphics.GetColorOfRGB(30,30,30));
							// Preview: the defence is computed with the worn weapon and the
							// candidate armour.
							g.DrawString(""+humanChara.GetDefense(humanChara.weapon_,selectedEquipItem.id_),110f,equipY+((!Jp())?(-3):0),4);
							equipY += 16;
							// data_[3] values 1 and 2 each add a capture note. When Jp() returns
							// false, the note is wrapped with TextLayout across the window width.
							if(equipData[3] > 0){
								g.SetColor(Graphics.GetColorOfRGB(60,100,200));
								if(equipData[3] == 1){
									if(Jp()){
										g.DrawString("小敵を1回の探索で1体近接で捕獲",120f,equipY,2);
									} else {
										TextLayout.Draw(LF("10,,+1"),g,"小敵を1回の探索で1体近接で捕獲",equipWin[7]+2,equipY-8,equipWin[5]-equipWin[7]-4,24,Graphics.GetColorOfRGB(60,100,200),1,2);
									}
								}
								if(equipData[3] == 2){
									if(Jp()){
										g.DrawString("全敵を1回の探索で1体近接で捕獲",120f,equipY,2);
									} else {
										TextLayout.Draw(LF("10,,+1"),g,"全敵を1回の探索で1体近接で捕獲",equipWin[7]+2,equipY-8,equipWin[5]-equipWin[7]-4,24,Graphics.GetColorOfRGB(60,100,200),1,2);
									}
								}
							}
						}
					}
					equipX = equipWin[7] + 5;
					equipY = this.GetBoxFooterY(equipWin[6]);
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					// The footer offers to unequip when the selected item is the one already worn.
					if(this.list1_.Length > 0 && equippedId == this.list1_[this.select_]){
						g.DrawString("タッチで装備を外します",120f,equipY,2);
					} else {
						g.DrawString("タッチで装備します",120f,equipY,2);
					}
				}
				else if(this.type_ == 27)
				{
					// Training result for human_, in one of three states. trainingMode_ 0 is
					// still, 1 plays motion 13 and 2 shows motion 11 with an effect sprite.
					humanChara = this.human_.GetCharacter();
					trainingStyle = 4;
					trainingWin = this.DrawWindow(g,218,168,"ﾚﾍﾞﾙｱｯﾌﾟ",8,24,21,80,trainingStyle);
					trainingX = trainingWin[7] + 10;
					trainingY = this.GetBoxHeaderY(trainingWin[4]);
					g.SetColor(Graphics.GetColorOfRGB(0,0,0));
					g.DrawString(LF("10,,+1"),humanChara.name_,120f,trainingY,2);
					trainingY = trainingWin[4] + 7;
					this.resTraining_.DrawSeb(g,70f,trainingY,0);
					if(this.trainingMode_ == 0){
						apdat_.DrawHuman(g,65,trainingY+60,humanChara.GetDefaultMotionSeb(11),0,0,humanChara);
					} else if(this.trainingMode_ == 1){
						apdat_.DrawHuman(g,65,trainingY+60,humanChara.GetDefaultMotionSeb(13),frame_ % apdat_.resBBody_.seb[humanChara.GetDefaultMotionSeb(13)].GetMaxFrame(),0,humanChara);
					} else if(this.trainingMode_ == 2){
						apdat_.DrawHuman(g,65,trainingY+60,humanChara.GetDefaultMotionSeb(11),0,0,humanChara);
						apdat_.resGame_.DrawSeb(g,65f,trainingY+60-20,8,17);
					}
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					g.DrawString(LF("10,-6,+1"),"レベル",120f,trainingY);
					apdat_.DrawNumImage(g,24,""+humanChara.level_,trainingWin[5]-18,trainingY,0,4);
					trainingY += 16;
					
					statNames = new String[]{"体力","熟練","労働","探索"};
					statFormats = new String[]{"10,-6,+1","10,-6,+1","10,-6,+1","10,-6,+1"};
					statValues = new int[]{humanChara.GetHP(),humanChara.GetFightingPower(),humanChara.GetWorkingPower(),humanChara.GetExplorePower()};
					for(stat = 0; stat < statNames.Length; stat++)
					{
						g.SetColor(Graphics.GetColorOfRGB(60,100,200));
						g.DrawString(LF(statFormats[stat]),statNames[stat],120f,trainingY);
						statValue = statValues[stat];
						// In modes 1 and 2, each stat's change slides into its row. The time
						// passed to Easing is frame_ minus 9 per stat, so the rows start 9 frames
						// apart. Mode 2 pins the frame at 100, well past every row's start.
						if(this.trainingMode_ == 1 || this.trainingMode_ == 2)
						{
							statFrame = this.frame_;
							if(this.trainingMode_ == 2)
							{
								statFrame = 100;
							}
							// Clipping to the 14 px row hides the sliding text while it is above
							// its row.
							g.SetClip(0,trainingY,240,14);
							g.SetColor(Graphics.GetColorOfRGB(30,30,30));
							if(this.trainingUpStatus_[stat] > 0)
							{
								g.SetColor(Graphics.GetColorOfRGB(0,0,200));
							}
							upText = ""+this.trainingUpStatus_[stat];
							// Zero and positive changes get a plus sign, so zero reads +0.
							// Negative values keep their own minus sign.
							if(this.trainingUpStatus_[stat] >= 0)
							{
								upText = "+"+upText;
							}
							g.DrawString(LF(",+10"),upText,trainingWin[5]-40+5,Graph.Easing(trainingY-14,trainingY,8,statFrame-stat*9-1,-50));
							g.ClearClip();
						}
						g.SetColor(Graphics.GetColorOfRGB(30,30,30));
						g.DrawString(LF(",+10"),""+statValue,trainingWin[5]-40,trainingY,4);
						trainingY += 16;
					}
					message = "";
					if(this.trainingMode_ == 1 || this.trainingMode_ == 2)
					{
						messageFrame = this.frame_;
						if(this.trainingMode_ == 2)
						{
							messageFrame = 100;
						}
						// A differing value2_ means a skill was learned, and value2_ indexes
						// skillData_ for its name.
						if(this.value1_ != this.value2_)
						{
							message = LT("<0> <co=000000>を習得しました!!</co>");
							message = message.Replace("<po=m>","");
							message = message.Replace("<0>", this.apdat_.skillData_[this.value2_].name_);
						} else {
							message = "能力値が上昇しました!!";
						}
						g.SetClip(0,trainingY,240,14);
						g.SetColor(Graphics.GetColorOfRGB(60,100,200));
						// The message starts sliding at frame 39, after the last stat row, which
						// starts at 27.
						g.DrawString2(message,120f,Graph.Easing(trainingY-14,trainingY,8,messageFrame-39-1,-50),2);
						g.ClearClip();
					}
					trainingY += 4;
					trainingX = trainingWin[7] + 5;
					trainingY = this.GetBoxFooterY(trainingWin[6]);
					// The confirm command appears only in mode 2 and only from frame_ 5 on.
					if(trainingMode_ == 2 && frame_ >= 5)
					{
						DrawCommand(g,"了解",120,trainingY,2,true,12,true);
					}
					GameView.AddTouch(2);
				} 
				else if(this.type_ == 20){
					// Stock list. ary1_ holds one int array of item ids per page, and page_ picks
					// the array.
					int stockStyle = 4;
					if(this.ary1_.Size() > 1){
						stockStyle |= 3;
					}
					int[] stockWin = this.DrawWindow(g,218,184,LT("所持品 ")+(page_+1)+"/"+ary1_.Size(),8,24,21,80,stockStyle);
					int countWidth = 70;
					int stockX = stockWin[7] + 10;
					int stockY = this.GetBoxHeaderY(stockWin[4]);
					int nameWidth = stockWin[5] - (stockWin[7] + countWidth) - 10;
					int[] itemIds = (int[])this.ary1_.ElementAt(this.page_);
					this.DrawScroll(g,stockWin,itemIds.Length,4,0,(131072 | 0));
					// Only two page names exist, so this branch relies on page_ staying at 0 or 1.
					String[] pageNames = new String[]{"武器","アーマー"};
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					g.DrawString(pageNames[this.page_],stockWin[7]+5,stockY);
					g.DrawString("数量",stockWin[5]-5,stockY,4);
					stockY = stockWin[4] + 7;
					// Four rows are visible, starting at scrollValue_. No per-row touch areas are
					// added here.
					for(int i = this.scrollValue_ ; i < this.scrollValue_ + 4 ; i++){
						if(i >= itemIds.Length){
							break;
						}
						int itemId = itemIds[i];
						stockItem = this.apdat_.itemData_[itemId];
						if(this.select_ == i){
							g.SetColor(Graphics.GetColorOfRGB(200,200,255));
							g.FillRect(stockX-1,stockY-1,stockWin[5]-10-stockX+1,14);
						}
						g.SetColor(Graphics.GetColorOfRGB(30,30,30));
						g.DrawString(stockItem.name_,stockX,stockY);
						g.SetColor(Graphics.GetColorOfRGB(30,30,30));
						g.DrawString(LT("<0>個").Replace("<0>",""+this.apdat_.stock_[itemId]),stockWin[5]-10,stockY,4);
						if(this.select_ == i){
							this.apdat_.resCom_.seb[1].Draw(g,stockX-10,stockY+6,this.apdat_.resCom_.img);
						}
						stockY = stockY + 16;
					}
					stockY = stockWin[6] - 52;
					g.SetColor(Graphics.GetColorOfRGB(128,184,255));
					g.DrawLine(stockWin[7]+2,stockY,stockWin[5]-3,stockY);
					stockY += 4;
					stockX = stockWin[7]+5;
					stockY = this.GetBoxFooterY(stockWin[6]);
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					GameView.AddTouch(2);
				} else if(this.type_ == 28){
					// Development list, paged like the stock list but over three pages, each with
					// its own name and icon.
					int devStyle = 4;
					if(this.ary1_.Size() > 1){
						devStyle |= 3;
					}
					int[] devWin = this.DrawWindow(g,218,184,LT("開発 ")+((!Jp())?(" "):(""))+(this.page_+1)+"/"+ary1_.Size(),8,24,21,80,devStyle);
					int devX = devWin[7] + 10;
					int devY = this.GetBoxHeaderY(devWin[4]);
					int[] itemIds = (int[])this.ary1_.ElementAt(this.page_);
					this.DrawScroll(g,devWin,itemIds.Length,5,0,(131072 | 0));
					String[] pageNames = new String[]{"特殊","武器","アーマー"};
					int[] pageIcons = new int[]{10,11,13};
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					this.apdat_.resCom_.DrawSeb(g,devWin[7]+10,devY-2,15,pageIcons[page_]);
					g.DrawString(pageNames[page_],devWin[7]+30,devY);
					g.DrawString("費用",devWin[5]-10,devY,4);
					if(page_ == 1){
						g.DrawString("攻撃",devWin[5]-64,devY,4);
					}
					if(page_ == 2){
						g.DrawString("防御",devWin[5]-64,devY,4);
					}
					devY = devWin[4] + 7;
					for(int i = this.scrollValue_ ; i < this.scrollValue_ + 5 ; i++){
						if(i >= itemIds.Length){
							break;
						}
						// t84 is reused here to hold the item id of the row.
						t84 = itemIds[i];
						devItem = this.apdat_.itemData_[t84];
						if(this.select_ == i){
							g.SetColor(Graphics.GetColorOfRGB(200,200,255));
							g.FillRect(devX-1,devY-1,devWin[5]-10-devX+1+5,14);
						}
						g.SetColor(Graphics.GetColorOfRGB(30,30,30));
						g.DrawString(LF("10,-7,+1,"),devItem.GetDevelopName(),devX+10,devY);
						GameView.AddTouch(g,11,devX-1,devY-1,devWin[5]-10-devX+1,14,(131072 | 0 | i),TouchOption.Create(16));
						if(this.apdat_.newDevelops_[devItem.id_])
						{
							this.apdat_.resCom_.DrawSeb(g,devX-14+((!Jp())?(-3):0),devY+2,99);
						}
						// Writing 1 into list3_ records that this development item was listed.
						this.list3_[devItem.id_] = 1;
						g.SetColor(Graphics.GetColorOfRGB(30,30,30));
						// The cost is drawn in red when save_.lngs[0] cannot cover GetDevelopCost.
						if(this.apdat_.save_.lngs[0] < devItem.GetDevelopCost())
						{
							g.SetColor(Graphics.GetColorOfRGB(200,0,0));
						}
						g.DrawString(LF("10,+3,+1,"),YEN("万",devItem.GetDevelopCost()),devWin[5]-10,devY,4);
						g.SetColor(Graphics.GetColorOfRGB(30,30,30));
						// Page 0 shows the item icon. Page 1 shows attack plus the second-row icon
						// when data_[5] is above 1, and page 2 shows defence.
						if(this.page_ == 0)
						{
							this.apdat_.DrawIcon(g,devWin[5]-90+((!Jp())?14:0),devY - 3,devItem.icon_);
						}
						if(this.page_ == 1)
						{
							if(devItem.data_[5] > 1){
								this.apdat_.DrawIcon(g,devWin[5]-110+((!Jp())?10:0),devY - 3,12);
							}
							g.DrawString(LF("10,-1,+1,"),""+devItem.data_[4],devWin[5]-64,devY,4);
						}
						if(this.page_ == 2)
						{
							g.DrawString(LF("10,-1,+1,"),""+devItem.data_[1],devWin[5]-64,devY,4);
						}
						if(this.select_ == i)
						{
							this.apdat_.resCom_.seb[1].Draw(g,devX-10,devY+6,this.apdat_.resCom_.img);
						}
						devY += 16;
					}
					// With an empty page, a notice is drawn where the rows would be.
					if(itemIds.Length == 0)
					{
						g.SetColor(Graphics.GetColorOfRGB(30,30,30));
						g.DrawString("開発出来る物はありません",120f,devY+32,18);
					}
					devY = devWin[6] - 21 - 16;
					g.SetColor(Graphics.GetColorOfRGB(128,184,255));
					g.DrawLine(devWin[7]+2,devY,devWin[5]-3,devY);
					devY += 4;
					selectedDevItem = null;
					category = null;
					// The detail section is skipped when select_ is not below the page's item
					// count, which covers the empty page.
					if(this.select_ < itemIds.Length){
						selectedDevItem = this.apdat_.itemData_[itemIds[this.select_]];
						category = selectedDevItem.GetCategoryData();
					}
					if(selectedDevItem != null){
						// Categories that pass Check(1) list materials. Each entry holds an item
						// id and a count.
						if(category.Check(1) == true){
							g.SetColor(Graphics.GetColorOfRGB(60,100,200));
							g.DrawString(LF("10,-6,+1,"),"材料",devX,devY);
							int materialX = devWin[5]-10;
							g.SetColor(Graphics.GetColorOfRGB(30,30,30));
							// Materials are laid out from the last to the first, moving left 84
							// px, or 64 px when Jp() returns false. With two materials under Jp(),
							// the last ends at win[5]-10 and the first at win[5]-94.
							for(int i = selectedDevItem.materials_.Length - 1;i >= 0;i--){
								// When Jp() returns false and there are several materials, the
								// first one moves 8 px further left.
								g.DrawString(LF("10,+8,+1,"),""+this.apdat_.itemData_[selectedDevItem.materials_[i][0]].name_,materialX-24-((!Jp() && i == 0 && selectedDevItem.materials_.Length > 1)?8:0),devY,4);
								g.DrawString(LF("10,,+1,"),LT("<0>個").Replace("<0>",""+selectedDevItem.materials_[i][1]),materialX-((!Jp() && i == 0 && selectedDevItem.materials_.Length > 1)?8:0),devY,4);
								if(Jp()){
									materialX -= 84;
								} else {
									materialX -= 64;
								}
							}
							devY = devY + 16;
							g.SetColor(Graphics.GetColorOfRGB(60,100,200));
							g.DrawString(LF("10,-6,+1,"),"価格",devX,devY);
							g.SetColor(Graphics.GetColorOfRGB(30,30,30));
							g.DrawString(LF("10,,+1,"),YEN("万円",selectedDevItem.price_),devWin[5]-10,devY,4);
						}
						else if(category.id_ == 3){
							int[] devData = selectedDevItem.data_;
							g.SetColor(Graphics.GetColorOfRGB(60,100,200));
							g.DrawString("攻撃",devX,devY);
							g.SetColor(Graphics.GetColorOfRGB(30,30,30));
							g.DrawString(""+devData[4],115f,devY,4);
							g.SetColor(Graphics.GetColorOfRGB(60,100,200));
							g.DrawString("所有",125f,devY);
							g.SetColor(Graphics.GetColorOfRGB(30,30,30));
							g.DrawString(LT("<0>個").Replace("<0>",""+this.apdat_.stock_[selectedDevItem.id_]),devWin[5]-10,devY,4);
							devY = devY + 16;
							if(devData[5] > 1){
								this.apdat_.DrawIcon(g,devWin[7]+49 - 20 - ((!Jp())?20:0),devY - 3,12);
								g.SetColor(Graphics.GetColorOfRGB(60,100,200));
								g.DrawString("2列目からでも攻撃可能",devWin[7] + 49 - ((!Jp())?20:0),devY);
							}
						}
						else if(category.id_ == 4){
							int[] devData = selectedDevItem.data_;
							g.SetColor(Graphics.GetColorOfRGB(60,100,200));
							g.DrawString("防御",devX,devY);
							g.SetColor(Graphics.GetColorOfRGB(30,30,30));
							g.DrawString(""+devData[1],115f,devY,4);
							g.SetColor(Graphics.GetColorOfRGB(60,100,200));
							g.DrawString("所有",125f,devY);
							g.SetColor(Graphics.GetColorOfRGB(30,30,30));
							g.DrawString(LT("<0>個").Replace("<0>",""+this.apdat_.stock_[selectedDevItem.id_]),devWin[5]-10,devY,4);
						}
						else {
							TextLayout.Draw(LF("8,,+4,"),g,selectedDevItem.explain_,devWin[7] + 10,devY,devWin[5]-devWin[7]-20,32,Graphics.GetColorOfRGB(30,30,30),4,0);
						}
					}
					devX = devWin[7]+5;
					devY = this.GetBoxFooterY(devWin[6]);
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					g.DrawString("タッチで開発を開始します",120f,devY,2);
				}
				else if(this.type_ == 29)
				{
					// Loot report. Page 0 lists every ary1_ entry, and each later page shows the
					// ary2_ entry at page_-1.
					int lootStyle = 4;
					int[] lootWin = this.DrawWindow(g,190,116,"戦利品",8,24,21,80,lootStyle);
					int lootX = lootWin[7] + 10;
					int lootY = this.GetBoxHeaderY(lootWin[4]);
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					g.DrawString(this.explore_.GetPlaceName(),120f,lootY,2);
					this.resEvents_[0].DrawSeb(g,30f,lootY+15-65,0,this.eventAnim_[0]);
					// The event animation frame advances once per draw call and wraps at the
					// sprite's frame count.
					this.eventAnim_[0] = (this.eventAnim_[0] + 1) % this.resEvents_[0].seb[0].GetMaxFrame();
					lootY = lootWin[4] + 7 + 6;
					if(this.page_ == 0){
						for(int i = 0; i < this.ary1_.Size(); i++){
							int[] entry = (int[])this.ary1_.ElementAt(i);
							int itemId = entry[0];
							String name,amount;
							// An entry is an item id and an amount. Id -1 stands for money and -2
							// for research points, and any other id indexes itemData_.
							if(itemId == -1){
								name = "お金";
								amount = YEN("万円",entry[1]);
							}
							else if(itemId == -2){
								name = "研究ﾎﾟｲﾝﾄ";
								amount = LT("<0>ﾎﾟｲﾝﾄ").Replace("<0>",""+entry[1]);
							} else {
								data.ItemData item = this.apdat_.itemData_[itemId];
								name = item.name_;
								amount = LT("<0>個").Replace("<0>",""+entry[1]);
							}
							g.SetClip(0,lootY-1,240,14);
							g.SetColor(Graphics.GetColorOfRGB(30,30,30));
							// Row i is pushed down by 16+16i-frame_, with a floor of 0, so it
							// settles at frame 16+16i. For example, row 1 at frame 10 is still 22
							// px low, and the clip hides it.
							g.DrawString(name,lootX,lootY+AppData.ClampMin(16+ i*16 - frame_,0));
							g.SetColor(Graphics.GetColorOfRGB(30,30,30));
							g.DrawString(amount,lootWin[5]-10,lootY+AppData.ClampMin(16 + i*16 - frame_,0),4);
							g.ClearClip();
							lootY = lootY + 16;
						}
					} else {
						int[] entry = (int[])this.ary2_.ElementAt(this.page_-1);
						data.ItemData item = this.apdat_.itemData_[entry[0]];
						// Items of category 2 whose first script starts with 17 take their second
						// script value as a chipModels_ index. They are shown as a chip that can
						// now be developed, sliding up 2 px per frame.
						if(item.category_ == 2 && item.execsScript_[0][0] == 17)
						{
							ChipModel model = apdat_.chipModels_[item.execsScript_[0][1]];
							g.SetClip(0,0,240,lootY+32-5+2);
							this.apdat_.resChip_.DrawSeb(g,lootX-20+30+((!Jp())?-8:0),lootY-19+32-8+AppData.ClampMin(28-frame_*2,0),model.seb_,AppData.ClampMin(model.frame_,0));
							g.SetColor(Graphics.GetColorOfRGB(30,30,30));
							g.DrawString(LF("10,-16,-4"),model.name_,lootX+68,lootY+AppData.ClampMin(60-frame_*2,0));
							g.DrawString(LF("10,-16,-4"),LT("が開発出来ます"),lootX+68,lootY+16+AppData.ClampMin(60-frame_*2,0));
							g.ClearClip();
						} else {
							g.SetClip(0,lootY-1,240,14);
							g.SetColor(Graphics.GetColorOfRGB(30,30,30));
							g.DrawString(item.name_,lootX,lootY+AppData.ClampMin(16-frame_,0));
							g.SetColor(Graphics.GetColorOfRGB(30,30,30));
							g.DrawString(LT("<0>個").Replace("<0>",""+entry[1]),lootWin[5]-10,lootY+AppData.ClampMin(16-frame_,0),4);
							g.ClearClip();
						}
					}
					lootX = lootWin[7] + 5;
					lootY = this.GetBoxFooterY(lootWin[6]);
					// The confirm command waits until the entries have settled: 16 frames per
					// entry on page 0, 30 for a chip unlock and 16 for a single item, plus 6.
					// Three entries on page 0 give 54 frames.
					int showFrame = 0;
					if(this.page_ == 0){
						showFrame = 16 * this.ary1_.Size();
					} else {
						int[] entry = (int[])this.ary2_.ElementAt(this.page_-1);
						data.ItemData item = this.apdat_.itemData_[entry[0]];
						if(item.category_ == 2 && item.execsScript_[0][0] == 17)
						{
							showFrame = 30;
						} else {
							showFrame = 16;
						}
					}
					showFrame += 6;
					if(showFrame <= this.frame_){
						g.SetColor(Graphics.GetColorOfRGB(0,0,0));
						this.DrawCommand(g,"了解",120,lootY,2,true,20,true);
					}
					GameView.AddTouch(2);
				} else {
					// Any other type_ is drawn by DrawListScreen.
					this.DrawListScreen(g);
				}
			}
		}
	}
}
