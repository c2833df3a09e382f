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
				int t2,t3,t4;
				String t5;
				data.Character t6;
				game.Human t7;
				int t8;
				int[] t11;
				int t12,t13,t14,t15,t16;
				ChipModel t17,t18;
				int t19;
				int t28;
				int[] t29;
				int t30,t31,t32;
				data.Character t33;
				int t35;
				data.ItemData t36;
				int t37;
				data.ItemData t38;
				int[] t39;
				int t41;
				int[] t42;
				int t43,t44;
				String[] t45,t46;
				int[] t47;
				int t48,t49,t50;
				String t51,t52;
				int t53;
				data.CategoryData t82;
				int t84;
				int t87;
				data.ItemData t99;
				data.ItemData t100;
				data.ItemData t101;
				if(this.type_ == 25 || this.type_ == TYPE_RESIDENT_LVUP || this.type_ == TYPE_CANVASS_RESIDENT){
					t2 = 0;
					t3 = 1;
					t4 = 2;
					t6 = this.apdat_.characters_[this.list1_[this.page_]];
					t7 = this.apdat_.SearchHuman(t6.id_);
					if(this.type_ == TYPE_CANVASS_RESIDENT){
						t5 = LT("住民を勧誘");
					} else if(this.type_ == TYPE_RESIDENT_LVUP){
						t5 = LT("住民のレベルアップ");
					} else {
						t5 = LT("住民の情報");
					}
					t8 = 4;
					if(this.type_ == 25 || this.type_ == TYPE_RESIDENT_LVUP){
						if(this.list1_.Length > 1){
							t8 = t8 | 3;
							if(this.list1_.Length > 1){
								t5 = t5 + " " + (page_+1) + "/" + list1_.Length;
							}
						}
					}
					int t9x2 = 200;
					if(this.type_ == TYPE_RESIDENT_LVUP || this.type_ == TYPE_CANVASS_RESIDENT){
						t9x2 -= 32;
					}
					t11 = this.DrawWindow(g,218,t9x2,t5,8,10,21,80,t8);
					t12 = t11[7] + 10;
					t13 = this.GetBoxHeaderY(t11[4]);
					t13 = t11[4] + 7;
					t14 = t12 + 120;
					t15 = t11[7] + 28;
					t16 = t11[4] + 35;
					if(this.type_ == 25 || this.type_ == TYPE_RESIDENT_LVUP){
						if(t7.home_ != null){
							t17 = t7.home_.GetModel();
							this.apdat_.resChip_.DrawSeb(g,t15-20,t16-19,t17.seb_);
						} else {
							t18 = this.apdat_.chipModels_[7];
							g.SetColor(Graphics.GetColorOfRGB(200,60,60));
							g.DrawString(LF("10,-3,+1"),"野宿中",t15,t16-18,2);
						}
					}
					t19 = t6.GetBattleMoveSeb();
					this.apdat_.DrawHuman(g,t15+30,t16-5,t19,frame_ % this.apdat_.resBBody_.seb[t19].GetMaxFrame(),0,t6);
					g.SetColor(Graphics.GetColorOfRGB(30,30,30));
					g.DrawString(LF("10,+2,+1"),t6.name_,130f,t13+12,2);
					this.apdat_.resCom_.DrawSeb(g,t11[5]-34,t13+12-1,97);
					if(t6.level_ >= 100){
						this.apdat_.DrawNumImage(g,24,""+t6.level_,t11[5]-3,t13+12-1,1,4);
					} else {
						this.apdat_.DrawNumImage(g,24,""+t6.level_,t11[5]-10,t13+12-1,1,4);
					}
					g.SetColor(Graphics.GetColorOfRGB(193,230,245));
					g.FillRect(t11[7]+6,t11[4]+38,190,52);
					g.SetColor(Graphics.GetColorOfRGB(252,253,254));
					g.FillRect(t11[7]+7,t11[4]+40,188,32);
					g.FillRect(t11[7]+7,t11[4]+73,188,17);
					t12 = t11[7] + 7;
					t13 = t11[4] + 40 + 2;
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					g.DrawString(LF("10,-10,+1"),"体力",t12+25,t13);
					g.SetColor(Graphics.GetColorOfRGB(30,30,30));
					g.DrawString(""+t6.hp_,t12+25+60,t13,4);
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					g.DrawString(LF("10,-10,+1"),"熟練",t12+108,t13);
					g.SetColor(Graphics.GetColorOfRGB(30,30,30));
					g.DrawString(""+t6.fightingPower_,t12+108+60+((!Jp())?10:0),t13,4);
					t13 += 16;
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					g.DrawString(LF("10,-10,+1"),"労働",t12+25,t13);
					g.SetColor(Graphics.GetColorOfRGB(30,30,30));
					g.DrawString(""+t6.workingPower_,t12+25+60,t13,4);
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					g.DrawString(LF("10,-10,+1"),"探索",t12+108,t13);
					g.SetColor(Graphics.GetColorOfRGB(30,30,30));
					g.DrawString(""+t6.explorePower_,t12+108+60+((!Jp())?10:0),t13,4);
					t13 = t11[4] + 73 + 3;
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					g.DrawString(LF("10,-10,+1"),"攻撃",t12+25,t13);
					this.apdat_.DrawNumImage(g,24,""+t6.GetOffence(),t12+25+60,t13-1,1,4);
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					g.DrawString(LF("10,-10,+1"),"防御",t12+108,t13);
					this.apdat_.DrawNumImage(g,24,""+t6.GetDefense(),t12+108+60+((!Jp())?10:0),t13-1,1,4);
					t13 += 24;
					if(this.type_ == 25){
						t12 = t11[7] + 49;
						g.SetColor(Graphics.GetColorOfRGB(60,100,200));
						g.DrawString(LF(",-20"),"武器",t12,t13);
						if(t6.Check(8) == false){
							g.SetColor(Graphics.GetColorOfRGB(128,128,128));
							this.apdat_.DrawCommand(g,"不可",t12+90,t13,70,2,(this.select_==t2),(this.select_==t2),this,loopCounter_);
						} else {
							g.SetColor(Graphics.GetColorOfRGB(30,30,30));
							this.apdat_.DrawCommand(g,((t6.weapon_ != -1)?this.apdat_.itemData_[t6.weapon_].name_:"----------"),t12+90,t13,70+((!Jp())?32:0),2,(this.select_==t2),(this.select_==t2),this,loopCounter_);
						}
						t84 = t12+49+((!Jp())?(-16):0);
						t87 = 90+((!Jp())?32:0);
						GameView.AddTouch(g,3,t84-10,t13-1-5,t87+20,24,(131072 | 0));
						t13 += 16;
						g.SetColor(Graphics.GetColorOfRGB(60,100,200));
						g.DrawString(LF(",-20"),"ｱｰﾏｰ",t12,t13);
						if(t6.Check(8) == false){
							g.SetColor(Graphics.GetColorOfRGB(128,128,128));
							this.apdat_.DrawCommand(g,"不可",t12+90,t13,70,2,(this.select_==t3),(this.select_==t3),this,loopCounter_);
						} else {
							g.SetColor(Graphics.GetColorOfRGB(30,30,30));
							this.apdat_.DrawCommand(g,((t6.armor_ != -1)?this.apdat_.itemData_[t6.armor_].name_:"----------"),t12+90,t13,70+((!Jp())?32:0),2,(this.select_==t3),(this.select_==t3),this,loopCounter_);
						}
						GameView.AddTouch(g,3,t84-10,t13-1-5,t87+20,24,(131072 | 1));
						t13 += 16;
						g.SetColor(Graphics.GetColorOfRGB(60,100,200));
						g.DrawString(LF(",-20"),"ｽｷﾙ",t12,t13);
						g.SetColor(Graphics.GetColorOfRGB(30,30,30));
						this.apdat_.DrawCommand(g,((t6.GetSkill() != -1)?this.apdat_.skillData_[t6.GetSkill()].name_:"----------"),t12+90,t13,70+((!Jp())?32:0),2,(this.select_==t4),(this.select_==t4),this,loopCounter_);
						GameView.AddTouch(g,3,t84-10,t13-1,t87+20,24,(131072 | 2));
					} else if(this.type_ == TYPE_RESIDENT_LVUP){
						int t22x = t6.GetLevelUpCost();
						if(t22x == -1){
							g.SetColor(Graphics.GetColorOfRGB(60,100,200));
							g.DrawString("最大レベルに達しています",120f,t13,2);
						} else {
							g.SetColor(Graphics.GetColorOfRGB(60,100,200));
							g.DrawString("費用",t11[7]+34,t13);
							if(this.apdat_.save_.lngs[0] < t22x){
								g.SetColor(Graphics.GetColorOfRGB(200,0,0));
							}
							g.DrawString(YEN("万円",t22x),t11[5]-34,t13,4);
						}
					} else if(this.type_ == TYPE_CANVASS_RESIDENT){
						t12 = t11[7] + 90;
						int t22x = t6.inviteCulturePoint_;
						String t23x = ""+t22x;
						this.apdat_.resCom_.DrawSeb(g,t12-5 - t23x.Length*10-20,t13-3,15,6);
						this.apdat_.DrawNumImage(g,85,t23x,t12-5,t13,0,4);
						g.DrawString("消費して勧誘",t12,t13);
					}
					t13 = this.GetBoxFooterY(t11[6]);
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					if(this.type_ == 25){
						t12 = t11[7] + 5;
						String t25x = "";
						if(this.select_ == t2){
							t25x = "タッチで武器を変更します";
						} else if(this.select_ == t3){
							t25x = "タッチでｱｰﾏｰを変更します";
						} else if(this.select_ == t4){
							t25x = "タッチでｽｷﾙを確認します";
						}
						g.DrawString(t25x,120f,t13,2);
					} else if(this.type_ == TYPE_RESIDENT_LVUP){
						if(t6.CheckMaxLevel() == true){
						} else {
							int[] t26x = DrawCommand(g,"レベルアップする",120,t13,2,true,10,true);
							GameView.AddTouch(g,2,t26x[0],t26x[1]-10,t26x[2],t26x[3]+20);
						}
					} else if(this.type_ == TYPE_CANVASS_RESIDENT){
						int[] t27x = DrawCommand(g,"勧誘する",120,t13,2,true,10,true);
						GameView.AddTouch(g,2,t27x[0]-20,t27x[1]-10,t27x[2]+40,t27x[3]+30);
					}
				}
				else if(this.type_ == 26)
				{
					t28 = 4;
					t29 = this.DrawWindow(g,218,186,"装備変更",8,24,21,80,t28);
					t30 = t29[7] + 10;
					t31 = this.GetBoxHeaderY(t29[4]);
					t32 = -1;
					t33 = this.human_.GetCharacter();
					if(this.arg1_ == 3){
						t32 = t33.weapon_;
					}
					else if(this.arg1_ == 4){
						t32 = t33.armor_;
					}
					
					this.DrawScroll(g,t29,this.list1_.Length,5,0,(131072 | 0));
					
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					g.DrawString("数量",t29[5]-10,t31,4);
					if(this.arg1_ == 3){
						g.DrawString("攻撃力",t29[5]-46,t31,4);
					}
					else if(this.arg1_ == 4){
						g.DrawString("防御力",t29[5]-46,t31,4);
					}
					t31 = t29[4] + 7;
					for(int t34x = this.scrollValue_ ; t34x < this.scrollValue_ + 5 ; t34x++){
						if(t34x >= this.list1_.Length){
							break;
						}
						t35 = this.list1_[t34x];
						t36 = this.apdat_.itemData_[t35];
						if(this.select_ == t34x){
							g.SetColor(Graphics.GetColorOfRGB(200,200,255));
							g.FillRect(t30-1,t31-1,t29[5]-10-t30+1,14);
						}
						GameView.AddTouch(g,11,t30-1,t31-1,t29[5]-10-t30+1,14,(131072 | 0 | t34x),TouchOption.Create(16));
						if(t32 == t35){
							g.SetColor(Graphics.GetColorOfRGB(0,0,255));
							g.DrawString("E",t30,t31);
						}
						t37 = this.apdat_.stock_[t35];
						this.apdat_.DrawIcon(g,t30+10,t31 - 2,t36.icon_);
						g.SetColor(Graphics.GetColorOfRGB(30,30,30));
						if(t37 == 0){
							g.SetColor(Graphics.GetColorOfRGB(128,128,128));
						}
						g.DrawString(t36.name_,t30+10+20,t31);
						if(this.arg1_ == 3){
							g.DrawString(""+t36.data_[4],t29[5]-46,t31,4);
						}
						else if(this.arg1_ == 4){
							g.DrawString(""+t36.data_[1],t29[5]-46,t31,4);
						}
						g.DrawString(LT("<0>個").Replace("<0>",""+t37),t29[5]-10,t31,4);
						if(this.select_ == t34x){
							this.apdat_.resCom_.seb[1].Draw(g,t30-10,t31+6,this.apdat_.resCom_.img);
						}
						t31 = t31 + 16;
					}
					t31 = t29[6] - 37;
					g.SetColor(Graphics.GetColorOfRGB(128,184,255));
					g.DrawLine(t29[7]+2,t31,t29[5]-3,t31);
					t31 += 4;
					if(this.list1_.Length > 0){
						t38 = this.apdat_.itemData_[this.list1_[this.select_]];
						t39 = t38.data_;
						if(t38.category_ == 3){
							g.SetColor(Graphics.GetColorOfRGB(60,100,200));
							g.DrawString("射程",t30,t31);
							g.SetColor(Graphics.GetColorOfRGB(30,30,30));
							g.DrawString((t39[5]!=1)?"遠距離":"近接",115f,t31,4);
							g.SetColor(Graphics.GetColorOfRGB(60,100,200));
							g.DrawString("攻撃",125f,t31);
							g.SetColor(Graphics.GetColorOfRGB(30,30,30));
							g.DrawString(""+t33.GetOffence(t38.id_,t33.armor_),t29[5]-10,t31,4);
							t31 += 16;
							if(t39[5] > 1){
								this.apdat_.DrawIcon(g,t29[7]+49 - 20,t31-3,12);
								g.SetColor(Graphics.GetColorOfRGB(60,100,200));
								g.DrawString(LF("10,,+1"),"2列目からでも攻撃可能",t29[7]+49,t31);
							}
						} else {
							g.SetColor(Graphics.GetColorOfRGB(60,100,200));
							g.DrawString("防御",t30,t31+((!Jp())?(-3):0));
							g.SetColor(Graphics.GetColorOfRGB(30,30,30));
							g.DrawString(""+t33.GetDefense(t33.weapon_,t38.id_),110f,t31+((!Jp())?(-3):0),4);
							t31 += 16;
							if(t39[3] > 0){
								g.SetColor(Graphics.GetColorOfRGB(60,100,200));
								if(t39[3] == 1){
									if(Jp()){
										g.DrawString("小敵を1回の探索で1体近接で捕獲",120f,t31,2);
									} else {
										TextLayout.Draw(LF("10,,+1"),g,"小敵を1回の探索で1体近接で捕獲",t29[7]+2,t31-8,t29[5]-t29[7]-4,24,Graphics.GetColorOfRGB(60,100,200),1,2);
									}
								}
								if(t39[3] == 2){
									if(Jp()){
										g.DrawString("全敵を1回の探索で1体近接で捕獲",120f,t31,2);
									} else {
										TextLayout.Draw(LF("10,,+1"),g,"全敵を1回の探索で1体近接で捕獲",t29[7]+2,t31-8,t29[5]-t29[7]-4,24,Graphics.GetColorOfRGB(60,100,200),1,2);
									}
								}
							}
						}
					}
					t30 = t29[7] + 5;
					t31 = this.GetBoxFooterY(t29[6]);
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					if(this.list1_.Length > 0 && t32 == this.list1_[this.select_]){
						g.DrawString("タッチで装備を外します",120f,t31,2);
					} else {
						g.DrawString("タッチで装備します",120f,t31,2);
					}
				}
				else if(this.type_ == 27)
				{
					t33 = this.human_.GetCharacter();
					t41 = 4;
					t42 = this.DrawWindow(g,218,168,"ﾚﾍﾞﾙｱｯﾌﾟ",8,24,21,80,t41);
					t43 = t42[7] + 10;
					t44 = this.GetBoxHeaderY(t42[4]);
					g.SetColor(Graphics.GetColorOfRGB(0,0,0));
					g.DrawString(LF("10,,+1"),t33.name_,120f,t44,2);
					t44 = t42[4] + 7;
					this.resTraining_.DrawSeb(g,70f,t44,0);
					if(this.trainingMode_ == 0){
						apdat_.DrawHuman(g,65,t44+60,t33.GetDefaultMotionSeb(11),0,0,t33);
					} else if(this.trainingMode_ == 1){
						apdat_.DrawHuman(g,65,t44+60,t33.GetDefaultMotionSeb(13),frame_ % apdat_.resBBody_.seb[t33.GetDefaultMotionSeb(13)].GetMaxFrame(),0,t33);
					} else if(this.trainingMode_ == 2){
						apdat_.DrawHuman(g,65,t44+60,t33.GetDefaultMotionSeb(11),0,0,t33);
						apdat_.resGame_.DrawSeb(g,65f,t44+60-20,8,17);
					}
					g.SetColor(Graphics.GetColorOfRGB(60,100,200));
					g.DrawString(LF("10,-6,+1"),"レベル",120f,t44);
					apdat_.DrawNumImage(g,24,""+t33.level_,t42[5]-18,t44,0,4);
					t44 += 16;
					
					t45 = new String[]{"体力","熟練","労働","探索"};
					t46 = new String[]{"10,-6,+1","10,-6,+1","10,-6,+1","10,-6,+1"};
					t47 = new int[]{t33.GetHP(),t33.GetFightingPower(),t33.GetWorkingPower(),t33.GetExplorePower()};
					for(t48 = 0; t48 < t45.Length; t48++)
					{
						g.SetColor(Graphics.GetColorOfRGB(60,100,200));
						g.DrawString(LF(t46[t48]),t45[t48],120f,t44);
						t49 = t47[t48];
						if(this.trainingMode_ == 1 || this.trainingMode_ == 2)
						{
							t50 = this.frame_;
							if(this.trainingMode_ == 2)
							{
								t50 = 100;
							}
							g.SetClip(0,t44,240,14);
							g.SetColor(Graphics.GetColorOfRGB(30,30,30));
							if(this.trainingUpStatus_[t48] > 0)
							{
								g.SetColor(Graphics.GetColorOfRGB(0,0,200));
							}
							t51 = ""+this.trainingUpStatus_[t48];
							if(this.trainingUpStatus_[t48] >= 0)
							{
								t51 = "+"+t51;
							}
							g.DrawString(LF(",+10"),t51,t42[5]-40+5,Graph.Easing(t44-14,t44,8,t50-t48*9-1,-50));
							g.ClearClip();
						}
						g.SetColor(Graphics.GetColorOfRGB(30,30,30));
						g.DrawString(LF(",+10"),""+t49,t42[5]-40,t44,4);
						t44 += 16;
					}
					t52 = "";
					if(this.trainingMode_ == 1 || this.trainingMode_ == 2)
					{
						t53 = this.frame_;
						if(this.trainingMode_ == 2)
						{
							t53 = 100;
						}
						if(this.value1_ != this.value2_)
						{
							t52 = LT("<0> <co=000000>を習得しました!!</co>");
							t52 = t52.Replace("<po=m>","");
							t52 = t52.Replace("<0>", this.apdat_.skillData_[this.value2_].name_);
						} else {
							t52 = "能力値が上昇しました!!";
						}
						g.SetClip(0,t44,240,14);
						g.SetColor(Graphics.GetColorOfRGB(60,100,200));
						g.DrawString2(t52,120f,Graph.Easing(t44-14,t44,8,t53-39-1,-50),2);
						g.ClearClip();
					}
					t44 += 4;
					t43 = t42[7] + 5;
					t44 = this.GetBoxFooterY(t42[6]);
					if(trainingMode_ == 2 && frame_ >= 5)
					{
						DrawCommand(g,"了解",120,t44,2,true,12,true);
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
