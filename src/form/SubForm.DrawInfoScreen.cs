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
		void DrawInfoScreen(Graphics g)
		{
			if(this.type_ == 24)
			{
				int bx = this.mapchip_.xi_ / 3;
				int by = this.mapchip_.yi_ / 3;
				int blockInfo = this.apdat_.map_.blockInfo_[by][bx];
				DispatchTeam team = this.apdat_.SearchDispatchTeamPos(bx,by);
				int[] win = this.DrawWindow(g,218,174,"地域情報",8,24,21,0,4);
				int left,chipX,y,chipY;
				y = this.GetBoxHeaderY(win[4]);
				String name = this.apdat_.map_.blockName_[by][bx];
				g.SetColor(Graphics.GetColorOfRGB(30,30,30));
				g.DrawString(name,120f,y,2);
				left = win[7] + 10;
				y = win[4] + 7;
				g.SetClip(left - 6,y,122,87);
				if(blockInfo == 1){
					g.SetRenderMode(0,128,0);
				}
				for(int i = 0; i < 3; i++)
				{
					for(int j = 0; j < 3; j++)
					{
						MapChip chip = this.apdat_.map_.mapchips_[this.mapchip_.yi_ + i][this.mapchip_.xi_ + j];
						chipX = left + ((j-i) * 20 + 35);
						chipY = y + ((j+i) * 10 + 10);
						ResourceManager resource = chip.GetResource();
						resource.DrawSeb(g,chipX,chipY,(chip.GetModel().seb_ % 100),chip.GetFrame());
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
				data.ExploreData explore = this.apdat_.SearchExploreData(1,bx,by);
				g.SetColor(Graphics.GetColorOfRGB(60,100,200));
				g.DrawString(LF("10,-38,+1"),"探索率",left+120,y);
				g.SetColor(Graphics.GetColorOfRGB(30,30,30));
				g.DrawString(LF("10,+4,+1"),""+explore.GetAchievementRatio()+"%",win[5]-10,y,4);
				
				y = y + 16;
				g.SetColor(Graphics.GetColorOfRGB(60,100,200));
				g.DrawString(LF("10,,+1"),"探索難度",left+120,y);
				y = y + 16;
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
				if(battleField != null && battleField.breed_ != 0)
				{
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					g.DrawString(LF("10,,+1"),"危険度",left+120,y);
					g.SetColor(Graphics.GetColorOfRGB(30,30,30));
					g.DrawString(LF("10,+4,+1"),""+(10+AppData.ClampMax(battleField.breedCount_ * 90 / battleField.breed_,100))+"%",win[5]-10,y,4);
				
					y = y + 16;
				}
				
				y = win[6] + 4;
				g.SetColor(Graphics.GetColorOfRGB(0,0,0));
				if(this.apdat_.dispatchTeam_.Size() > 0){
					g.SetColor(Graphics.GetColorOfRGB(128,128,128));
				}
				int[] rect = DrawCommand(g,("探索隊を向かわせる"),120,y,2,true,5,true);
				GameView.AddTouch(g,2,rect[0],rect[1]-10,rect[2],rect[3]+40);
			}
			else if(this.type_ == 30)
			{
				int style = 4;
				if(this.list1_.Length > 1){
					style = style | 3;
				}
				int[] win = this.DrawWindow(g,218,137,""+LT("惑星情報 ")+((!Jp())?(" "):(""))+(this.page_ + 1)+"/"+this.list1_.Length,8,24,21,80,style);
				int left,y;
				y = this.GetBoxHeaderY(win[4]);
				data.PlanetData planet = this.apdat_.planetData_[this.list1_[this.page_]];
				g.SetColor(Graphics.GetColorOfRGB(30,30,30));
				g.DrawString(planet.name_,120f,y,2);
				left = win[7] + 10;
				y = win[4] + 7;
				this.apdat_.resPlanet_.DrawSeb(g,left,y,0,planet.resource_);
				if(this.apdat_.newPlanets_[planet.id_]){
					this.apdat_.resCom_.DrawSeb(g,left+2,y+2,99);
				}
				y += 2;
				this.list3_[planet.id_] = 1;
				if(planet.state_ == 1)
				{
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					g.DrawString2(LF("10,-16,+1"),"海賊達がいるため\n交流がありません\n\n探索隊で倒せれば\n観光客が来れます",left+80,y);
				} else {
					int rank = planet.GetFriendshipRank();
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					g.DrawString(LF("10,-12,+1"),"親交",left+80,y);
					g.SetColor(PlanetData.FRIENDSHIP_COLOR[rank]);
					g.DrawString(PlanetData.FRIENDSHIP_NAME[rank],win[5]-10,y,4);
					y += 16;
					g.SetColor(Graphics.GetColorOfRGB(255,128,0));
					g.FillRect(left+80+1,y+6-2,planet.friendship_ * 58 / planet.GetFriendshipMax(),5);
					g.SetColor(Graphics.GetColorOfRGB(0,0,0));
					g.FillRect(left+80,y+6,60,1);
					g.FillRect(left+80,y+6-2,1,5);
					g.FillRect(left+80+59,y+6-2,1,5);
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
					if(select_ == 0)
					{
						g.SetColor(Graphics.GetColorOfRGB(175,175,255));
						g.FillRect(win[5]-10-40-1,y-1,42,14);
					}
					g.SetColor(Graphics.GetColorOfRGB(30,30,30));
					int[] countRect = DrawCommand(g,LT("<0>人").Replace("<0>",""+uninvited),win[5]-10,y,4,false,(select_==0));
					GameView.AddTouch(g,3,left+80,y-10,120,countRect[3]+20,(131072 | 0));
				}
				y = win[6] + 4;
				g.SetColor(Graphics.GetColorOfRGB(0,0,0));
				if(this.apdat_.dispatchTeam_.Size() > 0){
					g.SetColor(Graphics.GetColorOfRGB(128,128,128));
				}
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
				data.CategoryData t82;
				int t84;
				int commandWidth;
				data.ItemData t99;
				data.ItemData t100;
				data.ItemData t101;
				if(this.type_ == 25 || this.type_ == TYPE_RESIDENT_LVUP || this.type_ == TYPE_CANVASS_RESIDENT){
					weaponRow = 0;
					armorRow = 1;
					skillRow = 2;
					chara = this.apdat_.characters_[this.list1_[this.page_]];
					human = this.apdat_.SearchHuman(chara.id_);
					if(this.type_ == TYPE_CANVASS_RESIDENT){
						title = LT("住民を勧誘");
					} else if(this.type_ == TYPE_RESIDENT_LVUP){
						title = LT("住民のレベルアップ");
					} else {
						title = LT("住民の情報");
					}
					style = 4;
					if(this.type_ == 25 || this.type_ == TYPE_RESIDENT_LVUP){
						if(this.list1_.Length > 1){
							style = style | 3;
							if(this.list1_.Length > 1){
								title = title + " " + (page_+1) + "/" + list1_.Length;
							}
						}
					}
					int height = 200;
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
					this.apdat_.DrawHuman(g,homeX+30,homeY-5,moveSeb,frame_ % this.apdat_.resBBody_.seb[moveSeb].GetMaxFrame(),0,chara);
					g.SetColor(Graphics.GetColorOfRGB(30,30,30));
					g.DrawString(LF("10,+2,+1"),chara.name_,130f,y+12,2);
					this.apdat_.resCom_.DrawSeb(g,win[5]-34,y+12-1,97);
					if(chara.level_ >= 100){
						this.apdat_.DrawNumImage(g,24,""+chara.level_,win[5]-3,y+12-1,1,4);
					} else {
						this.apdat_.DrawNumImage(g,24,""+chara.level_,win[5]-10,y+12-1,1,4);
					}
					g.SetColor(Graphics.GetColorOfRGB(193,230,245));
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
					if(this.type_ == 25){
						x = win[7] + 49;
						g.SetColor(Graphics.GetColorOfRGB(60,100,200));
						g.DrawString(LF(",-20"),"武器",x,y);
						if(chara.Check(8) == false){
							g.SetColor(Graphics.GetColorOfRGB(128,128,128));
							this.apdat_.DrawCommand(g,"不可",x+90,y,70,2,(this.select_==weaponRow),(this.select_==weaponRow),this,loopCounter_);
						} else {
							g.SetColor(Graphics.GetColorOfRGB(30,30,30));
							this.apdat_.DrawCommand(g,((chara.weapon_ != -1)?this.apdat_.itemData_[chara.weapon_].name_:"----------"),x+90,y,70+((!Jp())?32:0),2,(this.select_==weaponRow),(this.select_==weaponRow),this,loopCounter_);
						}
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
						if(cost == -1){
							g.SetColor(Graphics.GetColorOfRGB(60,100,200));
							g.DrawString("最大レベルに達しています",120f,y,2);
						} else {
							g.SetColor(Graphics.GetColorOfRGB(60,100,200));
							g.DrawString("費用",win[7]+34,y);
							if(this.apdat_.save_.lngs[0] < cost){
								g.SetColor(Graphics.GetColorOfRGB(200,0,0));
							}
							g.DrawString(YEN("万円",cost),win[5]-34,y,4);
						}
					} else if(this.type_ == TYPE_CANVASS_RESIDENT){
						x = win[7] + 90;
						int cost = chara.inviteCulturePoint_;
						String costText = ""+cost;
						this.apdat_.resCom_.DrawSeb(g,x-5 - costText.Length*10-20,y-3,15,6);
						this.apdat_.DrawNumImage(g,85,costText,x-5,y,0,4);
						g.DrawString("消費して勧誘",x,y);
					}
					y = this.GetBoxFooterY(win[6]);
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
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
					equipStyle = 4;
					equipWin = this.DrawWindow(g,218,186,"装備変更",8,24,21,80,equipStyle);
					equipX = equipWin[7] + 10;
					equipY = this.GetBoxHeaderY(equipWin[4]);
					equippedId = -1;
					humanChara = this.human_.GetCharacter();
					if(this.arg1_ == 3){
						equippedId = humanChara.weapon_;
					}
					else if(this.arg1_ == 4){
						equippedId = humanChara.armor_;
					}
					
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
						GameView.AddTouch(g,11,equipX-1,equipY-1,equipWin[5]-10-equipX+1,14,(131072 | 0 | i),TouchOption.Create(16));
						if(equippedId == equipItemId){
							g.SetColor(Graphics.GetColorOfRGB(0,0,255));
							g.DrawString("E",equipX,equipY);
						}
						equipStock = this.apdat_.stock_[equipItemId];
						this.apdat_.DrawIcon(g,equipX+10,equipY - 2,equipItem.icon_);
						g.SetColor(Graphics.GetColorOfRGB(30,30,30));
						if(equipStock == 0){
							g.SetColor(Graphics.GetColorOfRGB(128,128,128));
						}
						g.DrawString(equipItem.name_,equipX+10+20,equipY);
						if(this.arg1_ == 3){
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
							g.DrawString(""+humanChara.GetOffence(selectedEquipItem.id_,humanChara.armor_),equipWin[5]-10,equipY,4);
							equipY += 16;
							if(equipData[5] > 1){
								this.apdat_.DrawIcon(g,equipWin[7]+49 - 20,equipY-3,12);
								g.SetColor(Graphics.GetColorOfRGB(60,100,200));
								g.DrawString(LF("10,,+1"),"2列目からでも攻撃可能",equipWin[7]+49,equipY);
							}
						} else {
							g.SetColor(Graphics.GetColorOfRGB(60,100,200));
							g.DrawString("防御",equipX,equipY+((!Jp())?(-3):0));
							g.SetColor(Graphics.GetColorOfRGB(30,30,30));
							g.DrawString(""+humanChara.GetDefense(humanChara.weapon_,selectedEquipItem.id_),110f,equipY+((!Jp())?(-3):0),4);
							equipY += 16;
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
					if(this.list1_.Length > 0 && equippedId == this.list1_[this.select_]){
						g.DrawString("タッチで装備を外します",120f,equipY,2);
					} else {
						g.DrawString("タッチで装備します",120f,equipY,2);
					}
				}
				else if(this.type_ == 27)
				{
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
						if(this.trainingMode_ == 1 || this.trainingMode_ == 2)
						{
							statFrame = this.frame_;
							if(this.trainingMode_ == 2)
							{
								statFrame = 100;
							}
							g.SetClip(0,trainingY,240,14);
							g.SetColor(Graphics.GetColorOfRGB(30,30,30));
							if(this.trainingUpStatus_[stat] > 0)
							{
								g.SetColor(Graphics.GetColorOfRGB(0,0,200));
							}
							upText = ""+this.trainingUpStatus_[stat];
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
						g.DrawString2(message,120f,Graph.Easing(trainingY-14,trainingY,8,messageFrame-39-1,-50),2);
						g.ClearClip();
					}
					trainingY += 4;
					trainingX = trainingWin[7] + 5;
					trainingY = this.GetBoxFooterY(trainingWin[6]);
					if(trainingMode_ == 2 && frame_ >= 5)
					{
						DrawCommand(g,"了解",120,trainingY,2,true,12,true);
					}
					GameView.AddTouch(2);
				} 
				else if(this.type_ == 20){
					int t55x = 4;
					if(this.ary1_.Size() > 1){
						t55x |= 3;
					}
					int[] t60x = this.DrawWindow(g,218,184,LT("所持品 ")+(page_+1)+"/"+ary1_.Size(),8,24,21,80,t55x);
					int t70x = 70;
					int t71x = t60x[7] + 10;
					int t72x = this.GetBoxHeaderY(t60x[4]);
					int t73x = t60x[5] - (t60x[7] + t70x) - 10;
					int[] t74x = (int[])this.ary1_.ElementAt(this.page_);
					this.DrawScroll(g,t60x,t74x.Length,4,0,(131072 | 0));
					String[] t75x = new String[]{"武器","アーマー"};
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					g.DrawString(t75x[this.page_],t60x[7]+5,t72x);
					g.DrawString("数量",t60x[5]-5,t72x,4);
					t72x = t60x[4] + 7;
					for(int t75x2 = this.scrollValue_ ; t75x2 < this.scrollValue_ + 4 ; t75x2++){
						if(t75x2 >= t74x.Length){
							break;
						}
						int t76x = t74x[t75x2];
						t99 = this.apdat_.itemData_[t76x];
						if(this.select_ == t75x2){
							g.SetColor(Graphics.GetColorOfRGB(200,200,255));
							g.FillRect(t71x-1,t72x-1,t60x[5]-10-t71x+1,14);
						}
						g.SetColor(Graphics.GetColorOfRGB(30,30,30));
						g.DrawString(t99.name_,t71x,t72x);
						g.SetColor(Graphics.GetColorOfRGB(30,30,30));
						g.DrawString(LT("<0>個").Replace("<0>",""+this.apdat_.stock_[t76x]),t60x[5]-10,t72x,4);
						if(this.select_ == t75x2){
							this.apdat_.resCom_.seb[1].Draw(g,t71x-10,t72x+6,this.apdat_.resCom_.img);
						}
						t72x = t72x + 16;
					}
					t72x = t60x[6] - 52;
					g.SetColor(Graphics.GetColorOfRGB(128,184,255));
					g.DrawLine(t60x[7]+2,t72x,t60x[5]-3,t72x);
					t72x += 4;
					t71x = t60x[7]+5;
					t72x = this.GetBoxFooterY(t60x[6]);
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					GameView.AddTouch(2);
				} else if(this.type_ == 28){
					int t76x = 4;
					if(this.ary1_.Size() > 1){
						t76x |= 3;
					}
					int[] t77x = this.DrawWindow(g,218,184,LT("開発 ")+((!Jp())?(" "):(""))+(this.page_+1)+"/"+ary1_.Size(),8,24,21,80,t76x);
					int t78x = t77x[7] + 10;
					int t79x = this.GetBoxHeaderY(t77x[4]);
					int[] t80x = (int[])this.ary1_.ElementAt(this.page_);
					this.DrawScroll(g,t77x,t80x.Length,5,0,(131072 | 0));
					String[] t81x = new String[]{"特殊","武器","アーマー"};
					int[] t82x = new int[]{10,11,13};
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					this.apdat_.resCom_.DrawSeb(g,t77x[7]+10,t79x-2,15,t82x[page_]);
					g.DrawString(t81x[page_],t77x[7]+30,t79x);
					g.DrawString("費用",t77x[5]-10,t79x,4);
					if(page_ == 1){
						g.DrawString("攻撃",t77x[5]-64,t79x,4);
					}
					if(page_ == 2){
						g.DrawString("防御",t77x[5]-64,t79x,4);
					}
					t79x = t77x[4] + 7;
					for(int t83x = this.scrollValue_ ; t83x < this.scrollValue_ + 5 ; t83x++){
						if(t83x >= t80x.Length){
							break;
						}
						t84 = t80x[t83x];
						t100 = this.apdat_.itemData_[t84];
						if(this.select_ == t83x){
							g.SetColor(Graphics.GetColorOfRGB(200,200,255));
							g.FillRect(t78x-1,t79x-1,t77x[5]-10-t78x+1+5,14);
						}
						g.SetColor(Graphics.GetColorOfRGB(30,30,30));
						g.DrawString(LF("10,-7,+1,"),t100.GetDevelopName(),t78x+10,t79x);
						GameView.AddTouch(g,11,t78x-1,t79x-1,t77x[5]-10-t78x+1,14,(131072 | 0 | t83x),TouchOption.Create(16));
						if(this.apdat_.newDevelops_[t100.id_])
						{
							this.apdat_.resCom_.DrawSeb(g,t78x-14+((!Jp())?(-3):0),t79x+2,99);
						}
						this.list3_[t100.id_] = 1;
						g.SetColor(Graphics.GetColorOfRGB(30,30,30));
						if(this.apdat_.save_.lngs[0] < t100.GetDevelopCost())
						{
							g.SetColor(Graphics.GetColorOfRGB(200,0,0));
						}
						g.DrawString(LF("10,+3,+1,"),YEN("万",t100.GetDevelopCost()),t77x[5]-10,t79x,4);
						g.SetColor(Graphics.GetColorOfRGB(30,30,30));
						if(this.page_ == 0)
						{
							this.apdat_.DrawIcon(g,t77x[5]-90+((!Jp())?14:0),t79x - 3,t100.icon_);
						}
						if(this.page_ == 1)
						{
							if(t100.data_[5] > 1){
								this.apdat_.DrawIcon(g,t77x[5]-110+((!Jp())?10:0),t79x - 3,12);
							}
							g.DrawString(LF("10,-1,+1,"),""+t100.data_[4],t77x[5]-64,t79x,4);
						}
						if(this.page_ == 2)
						{
							g.DrawString(LF("10,-1,+1,"),""+t100.data_[1],t77x[5]-64,t79x,4);
						}
						if(this.select_ == t83x)
						{
							this.apdat_.resCom_.seb[1].Draw(g,t78x-10,t79x+6,this.apdat_.resCom_.img);
						}
						t79x += 16;
					}
					if(t80x.Length == 0)
					{
						g.SetColor(Graphics.GetColorOfRGB(30,30,30));
						g.DrawString("開発出来る物はありません",120f,t79x+32,18);
					}
					t79x = t77x[6] - 21 - 16;
					g.SetColor(Graphics.GetColorOfRGB(128,184,255));
					g.DrawLine(t77x[7]+2,t79x,t77x[5]-3,t79x);
					t79x += 4;
					t101 = null;
					t82 = null;
					if(this.select_ < t80x.Length){
						t101 = this.apdat_.itemData_[t80x[this.select_]];
						t82 = t101.GetCategoryData();
					}
					if(t101 != null){
						if(t82.Check(1) == true){
							g.SetColor(Graphics.GetColorOfRGB(60,100,200));
							g.DrawString(LF("10,-6,+1,"),"材料",t78x,t79x);
							int t85x = t77x[5]-10;
							g.SetColor(Graphics.GetColorOfRGB(30,30,30));
							for(int t86x = t101.materials_.Length - 1;t86x >= 0;t86x--){
								g.DrawString(LF("10,+8,+1,"),""+this.apdat_.itemData_[t101.materials_[t86x][0]].name_,t85x-24-((!Jp() && t86x == 0 && t101.materials_.Length > 1)?8:0),t79x,4);
								g.DrawString(LF("10,,+1,"),LT("<0>個").Replace("<0>",""+t101.materials_[t86x][1]),t85x-((!Jp() && t86x == 0 && t101.materials_.Length > 1)?8:0),t79x,4);
								if(Jp()){
									t85x -= 84;
								} else {
									t85x -= 64;
								}
							}
							t79x = t79x + 16;
							g.SetColor(Graphics.GetColorOfRGB(60,100,200));
							g.DrawString(LF("10,-6,+1,"),"価格",t78x,t79x);
							g.SetColor(Graphics.GetColorOfRGB(30,30,30));
							g.DrawString(LF("10,,+1,"),YEN("万円",t101.price_),t77x[5]-10,t79x,4);
						}
						else if(t82.id_ == 3){
							int[] t86x = t101.data_;
							g.SetColor(Graphics.GetColorOfRGB(60,100,200));
							g.DrawString("攻撃",t78x,t79x);
							g.SetColor(Graphics.GetColorOfRGB(30,30,30));
							g.DrawString(""+t86x[4],115f,t79x,4);
							g.SetColor(Graphics.GetColorOfRGB(60,100,200));
							g.DrawString("所有",125f,t79x);
							g.SetColor(Graphics.GetColorOfRGB(30,30,30));
							g.DrawString(LT("<0>個").Replace("<0>",""+this.apdat_.stock_[t101.id_]),t77x[5]-10,t79x,4);
							t79x = t79x + 16;
							if(t86x[5] > 1){
								this.apdat_.DrawIcon(g,t77x[7]+49 - 20 - ((!Jp())?20:0),t79x - 3,12);
								g.SetColor(Graphics.GetColorOfRGB(60,100,200));
								g.DrawString("2列目からでも攻撃可能",t77x[7] + 49 - ((!Jp())?20:0),t79x);
							}
						}
						else if(t82.id_ == 4){
							int[] t86x = t101.data_;
							g.SetColor(Graphics.GetColorOfRGB(60,100,200));
							g.DrawString("防御",t78x,t79x);
							g.SetColor(Graphics.GetColorOfRGB(30,30,30));
							g.DrawString(""+t86x[1],115f,t79x,4);
							g.SetColor(Graphics.GetColorOfRGB(60,100,200));
							g.DrawString("所有",125f,t79x);
							g.SetColor(Graphics.GetColorOfRGB(30,30,30));
							g.DrawString(LT("<0>個").Replace("<0>",""+this.apdat_.stock_[t101.id_]),t77x[5]-10,t79x,4);
						}
						else {
							TextLayout.Draw(LF("8,,+4,"),g,t101.explain_,t77x[7] + 10,t79x,t77x[5]-t77x[7]-20,32,Graphics.GetColorOfRGB(30,30,30),4,0);
						}
					}
					t78x = t77x[7]+5;
					t79x = this.GetBoxFooterY(t77x[6]);
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					g.DrawString("タッチで開発を開始します",120f,t79x,2);
				}
				else if(this.type_ == 29)
				{
					int t95 = 4;
					int[] t82x = this.DrawWindow(g,190,116,"戦利品",8,24,21,80,t95);
					int t83x = t82x[7] + 10;
					int t84x = this.GetBoxHeaderY(t82x[4]);
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					g.DrawString(this.explore_.GetPlaceName(),120f,t84x,2);
					this.resEvents_[0].DrawSeb(g,30f,t84x+15-65,0,this.eventAnim_[0]);
					this.eventAnim_[0] = (this.eventAnim_[0] + 1) % this.resEvents_[0].seb[0].GetMaxFrame();
					t84x = t82x[4] + 7 + 6;
					if(this.page_ == 0){
						for(int t85x = 0; t85x < this.ary1_.Size(); t85x++){
							int[] t86x = (int[])this.ary1_.ElementAt(t85x);
							int t87x = t86x[0];
							String t88x1,t88x2;
							if(t87x == -1){
								t88x1 = "お金";
								t88x2 = YEN("万円",t86x[1]);
							}
							else if(t87x == -2){
								t88x1 = "研究ﾎﾟｲﾝﾄ";
								t88x2 = LT("<0>ﾎﾟｲﾝﾄ").Replace("<0>",""+t86x[1]);
							} else {
								data.ItemData t88x = this.apdat_.itemData_[t87x];
								t88x1 = t88x.name_;
								t88x2 = LT("<0>個").Replace("<0>",""+t86x[1]);
							}
							g.SetClip(0,t84x-1,240,14);
							g.SetColor(Graphics.GetColorOfRGB(30,30,30));
							g.DrawString(t88x1,t83x,t84x+AppData.ClampMin(16+ t85x*16 - frame_,0));
							g.SetColor(Graphics.GetColorOfRGB(30,30,30));
							g.DrawString(t88x2,t82x[5]-10,t84x+AppData.ClampMin(16 + t85x*16 - frame_,0),4);
							g.ClearClip();
							t84x = t84x + 16;
						}
					} else {
						int[] t85x = (int[])this.ary2_.ElementAt(this.page_-1);
						data.ItemData t86x = this.apdat_.itemData_[t85x[0]];
						if(t86x.category_ == 2 && t86x.execsScript_[0][0] == 17)
						{
							ChipModel t87x = apdat_.chipModels_[t86x.execsScript_[0][1]];
							g.SetClip(0,0,240,t84x+32-5+2);
							this.apdat_.resChip_.DrawSeb(g,t83x-20+30+((!Jp())?-8:0),t84x-19+32-8+AppData.ClampMin(28-frame_*2,0),t87x.seb_,AppData.ClampMin(t87x.frame_,0));
							g.SetColor(Graphics.GetColorOfRGB(30,30,30));
							g.DrawString(LF("10,-16,-4"),t87x.name_,t83x+68,t84x+AppData.ClampMin(60-frame_*2,0));
							g.DrawString(LF("10,-16,-4"),LT("が開発出来ます"),t83x+68,t84x+16+AppData.ClampMin(60-frame_*2,0));
							g.ClearClip();
						} else {
							g.SetClip(0,t84x-1,240,14);
							g.SetColor(Graphics.GetColorOfRGB(30,30,30));
							g.DrawString(t86x.name_,t83x,t84x+AppData.ClampMin(16-frame_,0));
							g.SetColor(Graphics.GetColorOfRGB(30,30,30));
							g.DrawString(LT("<0>個").Replace("<0>",""+t85x[1]),t82x[5]-10,t84x+AppData.ClampMin(16-frame_,0),4);
							g.ClearClip();
						}
					}
					t83x = t82x[7] + 5;
					t84x = this.GetBoxFooterY(t82x[6]);
					int t90x = 0;
					if(this.page_ == 0){
						t90x = 16 * this.ary1_.Size();
					} else {
						int[] t86x = (int[])this.ary2_.ElementAt(this.page_-1);
						data.ItemData t87x = this.apdat_.itemData_[t86x[0]];
						if(t87x.category_ == 2 && t87x.execsScript_[0][0] == 17)
						{
							t90x = 30;
						} else {
							t90x = 16;
						}
					}
					t90x += 6;
					if(t90x <= this.frame_){
						g.SetColor(Graphics.GetColorOfRGB(0,0,0));
						this.DrawCommand(g,"了解",120,t84x,2,true,20,true);
					}
					GameView.AddTouch(2);
				} else {
					this.DrawListScreen(g);
				}
			}
		}
	}
}
