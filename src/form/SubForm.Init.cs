/*
 * Prepares and places the sub-form that the other part builds through its constructors and
 * factories. Init resets the frame counters and sets the soft keys from the form's configData_
 * row. It then branches on type_ to fill the state that the drawing and frame code reads: menus_
 * via AddMenu, the index lists list1_/list2_/list3_, the grouped arrays in ary1_ and buildList_,
 * text layouts, event pictures, or the clear-point rows. Some branches read fields that a factory
 * or caller must set before Init runs, such as human_, mapchip_, ary1_ or selectList_. Draw then
 * works out the screen origin from x_/y_, the same configData_ row and the screen size, and calls
 * DrawScreen at that origin.
 */
using System;
using java.lang;
using java.io;
using kairo.common.cfg;
using java.util;
using kairo.unity.io;
using kairo.unity.form;
using kairo.unity.ui;
using kairo.unity.util;
using data;
using game;
using main;
using surface;
namespace form
{
	
	public partial class SubForm:MyFormBase
	{
		/// <summary>
		/// Returns true from every branch. Type 26 needs human_ and list1_ set beforehand, type 28
		/// needs ary1_, TYPE_EXPLORE_MEMBER needs list1_ and a selectList_ of equal length, and
		/// TYPE_CANVASS_RESIDENT needs chara_.
		/// </summary>
		public override bool Init()
		{
			base.Init();
			errFunc_ = 0;
			apdat_ = AppData.GetInstance();
			canvas_ = Canvas.GetInstance();
			formMan_ = FormManager.GetInstance();
			canvas_.DecideKeyState();
			jingle_ = - 1;
			frame_ = 0;
			// Scratch list shared by the branches; it is empty here, so each branch that appends
			// to it starts from nothing.
			Vector v = new Vector();
			// A configData_ row is {left label, right label, y offset}; k and l index
			// AppData.softLabels_.
			int k = configData_[type_][0];
			int l = configData_[type_][1];
			
			// In trial builds every menu type (2–6, 16 and 43 per IsMenu) takes softLabels_[19] as
			// its left label instead.
			if (Config.TRIAL_VERSION && IsMenu())
			{
				k = 19;
			}
			
			SetSoftLabel(AppData.softLabels_[k], AppData.softLabels_[l], null, null);
			if (type_ == 2)
			{
				// Clears any earlier items so the main menu is rebuilt from scratch; AddMenu grows
				// menus_ by one copied slot per call.
				menus_ = null;
				AddMenu(9, 1);
				
				// The item with id 13 is offered only while modelTable_[12] holds at least one
				// entry.
				if (apdat_.map_.modelTable_[12].Size() > 0)
				{
					AddMenu(13, 1);
				}
				
				AddMenu(10, 1);
				if (BitUtil.Check(apdat_.save_.ints[18], 8))
				{
					AddMenu(19, 1);
				}
				
				AddMenu(15, 1);
				AddMenu(12, 1);
				AddMenu(0, 1);
			}
			else if (type_ == 3)
			{
				AddMenu(20, 1);
				AddMenu(30, 1);
				AddMenu(21, 1);
			}
			else if (type_ == 4)
			{
				Vector[] tmp = new Vector[3];
				for (int i = 0; i < tmp.Length; i++)
				{
					tmp[i] = new Vector();
				}
				
				// Loops over stock_.Length but reads itemData_, researchItems_ and makeEquips_ at
				// the same index, so those arrays must be at least that long. Group 0 collects
				// research items whose category passes Check(1) or has id 2; groups 1 and 2
				// collect makeable items of categories 3 and 4.
				for (int i = 0; i < apdat_.stock_.Length; i++)
				{
					ItemData itemData = apdat_.itemData_[i];
					CategoryData categoryData = itemData.GetCategoryData();
					if (categoryData.Check(1) && apdat_.researchItems_[i])
					{
						tmp[0].AddElement(new JInteger(i));
					}
					else if (categoryData.id_ == 2 && apdat_.researchItems_[i])
					{
						tmp[0].AddElement(new JInteger(i));
					}
					else if (categoryData.id_ == 3 && apdat_.makeEquips_[i])
					{
						tmp[1].AddElement(new JInteger(i));
					}
					else if (categoryData.id_ == 4 && apdat_.makeEquips_[i])
					{
						tmp[2].AddElement(new JInteger(i));
					}
				}
				ary1_ = new Vector();
				for (int i = 0; i < tmp.Length; i++)
				{
					ary1_.AddElement(apdat_.IntegerVectorToIntAry(tmp[i]));
				}
				// Menu ids 16, 17 and 18 pair with ary1_ groups 0, 1 and 2; an empty group gets
				// enabled 0, which FrameMenu(1) refuses.
				int[] cat = new int[]{16, 17, 18};
				for (int i = 0; i < cat.Length; i++)
				{
					int hasItems = 1;
					if (((int[]) ary1_.ElementAt(i)).Length == 0)
					{
						hasItems = 0;
					}
					AddMenu(cat[i], hasItems);
				}
			}
			else if (type_ == 6)
			{
				AddMenu(1, 1);
				AddMenu(2, 1);
				AddMenu(3, 1);
				AddMenu(4, 1);
				AddMenu(5, 1);
			}
			else if (type_ == TYPE_SORT_MENU)
			{
				AddMenu(23, 1);
				AddMenu(24, 1);
				AddMenu(25, 1);
				AddMenu(26, 1);
				AddMenu(27, 1);
				AddMenu(22, 1);
				x_ = 0;
				// Puts the bottom of the menu 3 pixels above the screen bottom with 25-pixel rows:
				// six items on a 240-high screen give y_ = 240 − 153 = 87.
				y_ = view_.GetGameHeight() - (menus_.Length * 25 + 3);
				list2_ = new int[6];
			}
			else if (type_ == 5)
			{
				AddMenu(28, 1);
				AddMenu(29, 1);
			}
			else if (type_ == 9)
			{
				textLay_ = new TextLayout();
				// Japanese text gets a narrower box; other languages get a wider one with a
				// 10-point font and more line space.
				if (Jp())
				{
					textLay_.SetSize(146, 124);
					textLay_.SetLineSpace(6);
				}
				else
				{
					textLay_.SetSize(186, 124);
					textLay_.SetLineSpace(8);
					textLay_.SetFontSize(10);
				}
				textLay_.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
				textLay_.SetText(apdat_.manualTexts_[page_]);
				textLay_.Flush();
			}
			else if (type_ == 10)
			{
				// The save screen reuses the dialog fields with no choices.
				InitDialog("ゲームセーブ中", "");
			}
			else if (type_ == 13)
			{
				// tmp holds the raw value of each clear-point row in POINT_STR order. Rows 5 and
				// 11 are left at zero until they are filled with the point sums below.
				long[] tmp = new long[12];
				edItems_ = new System.String[tmp.Length];
				edPoints_ = new long[tmp.Length];
				edEffectPoints_ = new long[tmp.Length];
				tmp[0] = apdat_.save_.lngs[0];
				tmp[1] = apdat_.save_.ints[19];
				for (int i = 0; i < apdat_.planetData_.Length; i++)
				{
					if (apdat_.planetData_[i].state_ == 2)
					{
						tmp[2]++;
					}
				}
				tmp[3] = apdat_.GetPlanetCultivationRatio();
				for (int i = 0; i < apdat_.planetData_.Length; i++)
				{
					if (apdat_.planetData_[i].state_ == 2)
					{
						tmp[4] += apdat_.planetData_[i].friendship_;
					}
				}
				for (int i = 0; i < apdat_.techniqueLevel_.Length; i++)
				{
					tmp[6] += apdat_.techniqueLevel_[i];
				}
				for (int i = 0; i < apdat_.characters_.Length; i++)
				{
					if (apdat_.characters_[i].CheckResident())
					{
						tmp[7]++;
					}
				}
				for (int i = 0; i < apdat_.itemData_.Length; i++)
				{
					if (apdat_.findItems_[i])
					{
						if (apdat_.itemData_[i].GetCategoryData().Check(1))
						{
							tmp[8]++;
						}
					}
				}
				
				for (int i = 0; i < apdat_.itemData_.Length; i++)
				{
					if (apdat_.findItems_[i])
					{
						if (apdat_.itemData_[i].category_ == 2)
						{
							tmp[9]++;
						}
					}
				}
				
				tmp[10] = apdat_.save_.ints[29];
				for (int i = 0; i < tmp.Length; i++)
				{
					// Each raw value is scaled by POINT_MUL: 3 planets in state 2 give 3000
					// points, and a cultivation ratio of 40 gives 4000.
					edPoints_[i] = tmp[i] * POINT_MUL[i];
				}
				
				// Funds score a tenth of their value, truncated: 12345 gives 1234.
				edPoints_[0] /= 10;
				// The subtotal goes into tmp[5] as well, so its label shows points, not a count.
				// For example, 1234 + 500 + 3000 + 4000 + 80 = 8814.
				tmp[5] = edPoints_[5] = edPoints_[0] + edPoints_[1] + edPoints_[2] + edPoints_[3] + edPoints_[4];
				
				
				// The grand total is the subtotal plus the points of rows 6–10, stored the same
				// way.
				tmp[11] = edPoints_[11] = tmp[5] + edPoints_[6] + edPoints_[7] + edPoints_[8] + edPoints_[9] + edPoints_[10];
				// Row 0 shows raw funds through YEN with a unit, rows 2 and 7–10 show a plain
				// count, and the other rows are comma-separated.
				for (int i = 0; i < edPoints_.Length; i++)
				{
					if (i == 0)
					{
						edItems_[i] = kairo.unity.util.StringUtil.Replace(LT(POINT_STR[i]), "<0>", YEN("万円", tmp[i]));
					}
					else if (i == 2)
					{
						edItems_[i] = kairo.unity.util.StringUtil.Replace(LT(POINT_STR[i]), "<0>", "" + tmp[i]);
					}
					else if (i == 7)
					{
						edItems_[i] = kairo.unity.util.StringUtil.Replace(LT(POINT_STR[i]), "<0>", "" + tmp[i]);
					}
					else if (i == 8)
					{
						edItems_[i] = kairo.unity.util.StringUtil.Replace(LT(POINT_STR[i]), "<0>", "" + tmp[i]);
					}
					else if (i == 9)
					{
						edItems_[i] = kairo.unity.util.StringUtil.Replace(LT(POINT_STR[i]), "<0>", "" + tmp[i]);
					}
					else if (i == 10)
					{
						edItems_[i] = kairo.unity.util.StringUtil.Replace(LT(POINT_STR[i]), "<0>", "" + tmp[i]);
					}
					else
					{
						edItems_[i] = kairo.unity.util.StringUtil.Replace(LT(POINT_STR[i]), "<0>", main.AppData.CommaSeparate(tmp[i]));
					}
				}
			}
			else if (type_ == 7)
			{
				// Eight slots indexed by picture id; SetEvent loads a picture on first use, so the
				// event ids from MakeEvent must be below 8.
				resEvents_ = new ResourceManager[8];
				SetEvent(0);
			}
			else if (type_ == 16)
			{
				AddMenu(6, 1);
				AddMenu(7, 1);
				AddMenu(8, 1);
			}
			else if (type_ == 29)
			{
				// Loads picture 3 straight from record 3 and gives it a single animation slot.
				resEvents_ = new ResourceManager[1];
				resEvents_[0] = new ResourceManager(null, null, null, null, null, null, null);
				resEvents_[0] = new ResourceManager("img3.inf", "seb3.inf", null, null, null, null, null);
				resEvents_[0].Load(RecordStore.ReadRecord(1, 3), 3);
				eventAnim_ = new int[1];
			}
			else if (type_ == TYPE_NEW_RESIDENT || type_ == TYPE_NEW_BUILD || type_ == TYPE_NEW_PLANET)
			{
				// These notices show picture 2 as their only page.
				resEvents_ = new ResourceManager[8];
				eventIds_ = new int[]{2};
				SetEvent(0);
			}
			else if (type_ == TYPE_PAY)
			{
				resEvents_ = new ResourceManager[8];
				eventIds_ = new int[]{2};
				SetEvent(0);
			}
			else if (type_ == TYPE_SKILL_CHANGE)
			{
				// Lists the category-5 items that are in stock, in item order.
				for (int i = 0; i < apdat_.itemData_.Length; i++)
				{
					if (apdat_.itemData_[i].category_ == 5 && apdat_.stock_[i] > 0)
					{
						v.AddElement(new JInteger(i));
					}
				}
				list1_ = apdat_.IntegerVectorToIntAry(v);
			}
			else if (type_ == TYPE_UPKEEP)
			{
				int[] num = new int[apdat_.chipModels_.Length];
				
				// Counts placed models that have upkeep. Models passing Check(32768) are pooled
				// under index 7, so that row's cost uses chipModels_[7].upkeep_: 3 pooled models
				// at upkeep 20 give the row {7, 3, 60}.
				for (int i = 0; i < apdat_.chipModels_.Length; i++)
				{
					if (apdat_.chipModels_[i] == null || apdat_.map_.modelTable_[i].Size() == 0 || apdat_.chipModels_[i].upkeep_ == 0)
					{
						continue;
					}
					if (apdat_.chipModels_[i].Check(32768))
					{
						num[7] += apdat_.map_.modelTable_[i].Size();
					}
					else
					{
						num[i] += apdat_.map_.modelTable_[i].Size();
					}
				}
				ary1_ = new Vector();
				for (int i = 0; i < num.Length; i++)
				{
					if (num[i] == 0)
					{
						continue;
					}
					// value1_ collects the model count and value2_ the total cost; both start at
					// zero on a new form.
					value1_ += num[i];
					value2_ += apdat_.chipModels_[i].upkeep_ * num[i];
					ary1_.AddElement(new int[]{i, num[i], apdat_.chipModels_[i].upkeep_ * num[i]});
				}
				// Bubble sort by ascending sort_. Only a strictly greater neighbour is swapped, so
				// rows with equal sort_ keep their index order.
				for (int i = 0; i < ary1_.Size() - 1; i++)
				{
					for (int j = ary1_.Size() - 1; j > i; j--)
					{
						int[] tmp = (int[]) ary1_.ElementAt(j - 1);
						int[] tmp2 = (int[]) ary1_.ElementAt(j);
						if (apdat_.chipModels_[tmp[0]].sort_ > apdat_.chipModels_[tmp2[0]].sort_)
						{
							ary1_.SetElementAt(tmp2, j - 1);
							ary1_.SetElementAt(tmp, j);
						}
					}
				}
			}
			else if (type_ == 17)
			{
				Vector[] models = new Vector[3];
				for (int i = 0; i < models.Length; i++)
				{
					models[i] = new Vector();
				}
				for (int i = 0; i < apdat_.chipModels_.Length; i++)
				{
					// Takes found models that pass Check(64) and groups them by category_, with a
					// negative category counted as 0. Each category must be below 3.
					if (!apdat_.findChipModels_[i])
					{
						continue;
					}
					ChipModel model = apdat_.chipModels_[i];
					if (!model.Check(64))
					{
						continue;
					}
					int category = AppData.ClampMin(model.category_, 0);
					models[category].AddElement(new JInteger(i));
				}
				buildList_ = new int[3][][];
				for (int i = 0; i < models.Length; i++)
				{
					int offset = 0;
					if (i == 0)
					{
						offset = 1;
					}
					buildList_[i] = new int[models[i].Size() + offset][];
					for (int j = 0; j < models[i].Size(); j++)
					{
						int modelId = ((JInteger) models[i].ElementAt(j)).IntValue();
						int have = apdat_.haveChipModels_[modelId];
						// For models passing Check(8), the placed copies are subtracted from the
						// owned count, never going below zero: 5 owned with 2 placed leaves 3.
						if (apdat_.chipModels_[modelId].Check(8))
						{
							have = AppData.ClampMin(have - apdat_.map_.modelTable_[modelId].Size(), 0);
						}
						buildList_[i][j + offset] = new int[]{have, modelId};
					}
				}
				// Category 0 was sized one slot larger; the first model moves to slot 0 and slot 1
				// becomes a {-1} marker entry, so readers of buildList_[0] must treat a
				// one-element row as that marker. With no category-0 models, the marker is slot 0.
				int marker = AppData.ClampMax(1, models[0].Size());
				buildList_[0][0] = buildList_[0][marker];
				buildList_[0][marker] = new int[]{- 1};
				buildCategory_ = 0;
				// Event 101 runs only the first time this screen opens.
				if (!apdat_.CheckAlreadyEvent(101))
				{
					apdat_.ExecEvent(101, null);
				}
			}
			else if (type_ == 19)
			{
				buildFrame_ = mapchip_.GetModel().frame_ * 100;
				workerFrame_ = 0;
			}
			else if (type_ == 21)
			{
				// Keeps a resident list that the caller already supplied; otherwise it lists every
				// character that passes CheckResident.
				if (list1_ == null)
				{
					for (int i = 0; i < apdat_.characters_.Length; i++)
					{
						if (apdat_.characters_[i].CheckResident())
						{
							v.AddElement(new JInteger(i));
						}
					}
					list1_ = apdat_.IntegerVectorToIntAry(v);
				}
				list2_ = new int[]{0, 2, 3, 4};
			}
			else if (type_ == TYPE_RESIDENTS_LVUP)
			{
				if (list1_ == null)
				{
					for (int i = 0; i < apdat_.characters_.Length; i++)
					{
						if (apdat_.characters_[i].CheckResident())
						{
							v.AddElement(new JInteger(i));
						}
					}
					list1_ = apdat_.IntegerVectorToIntAry(v);
				}
				list2_ = new int[]{6, 0, 2, 3, 4};
			}
			else if (type_ == 30)
			{
				// Lists every planet whose state_ is not 0; list3_ starts zeroed with one slot per
				// newPlanets_ entry.
				for (int i = 0; i < apdat_.planetData_.Length; i++)
				{
					if (apdat_.planetData_[i].state_ == 0)
					{
						continue;
					}
					v.AddElement(new JInteger(i));
				}
				list1_ = apdat_.IntegerVectorToIntAry(v);
				list3_ = new int[apdat_.newPlanets_.Length];
				select_ = 0;
			}
			else if (type_ == 25 || type_ == TYPE_RESIDENT_LVUP)
			{
				// Stays −1 without human_, so no entry matches and page_ keeps its earlier value.
				int charaIndex = - 1;
				if (human_ != null)
				{
					charaIndex = human_.characterIndex_;
				}
				if (list1_ == null)
				{
					for (int i = 0; i < apdat_.characters_.Length; i++)
					{
						if (!Character.RESIDENT[apdat_.characters_[i].state_])
						{
							continue;
						}
						if (i == charaIndex)
						{
							page_ = v.Size();
						}
						v.AddElement(new JInteger(i));
					}
					list1_ = apdat_.IntegerVectorToIntAry(v);
				}
				// Moves page_ to the position of human_'s character in list1_. This covers a
				// list1_ that the caller supplied as well as one built above.
				for (int i = 0; i < list1_.Length; i++)
				{
					if (list1_[i] == charaIndex)
					{
						page_ = i;
						break;
					}
				}
			}
			else if (type_ == 26)
			{
				// Starts the cursor on the equipped weapon, or the armour when arg1_ is 4. The
				// scroll window is five lines, so select_ 7 from scroll 0 sets scrollValue_ to 3.
				// If the item isn't listed, select_ is left as it was.
				Character character = human_.GetCharacter();
				int equip = character.weapon_;
				if (arg1_ == 4)
				{
					equip = character.armor_;
				}
				for (int i = 0; i < list1_.Length; i++)
				{
					if (list1_[i] == equip)
					{
						select_ = i;
						if (select_ >= scrollValue_ + 5)
						{
							scrollValue_ = select_ - 4;
						}
						if (select_ < scrollValue_)
						{
							scrollValue_ = select_;
						}
						break;
					}
				}
			}
			else if (type_ == 27)
			{
				resTraining_ = new ResourceManager(null, null, null, null, null, null, null);
				resTraining_.Load(RecordStore.ReadRecord(1, 10), 3);
			}
			else if (type_ == 20)
			{
				// Splits the found items into category id 3 (group 0) and category id 4 (group 1)
				// lists inside ary1_.
				Vector[] tmp = new Vector[2];
				for (int i = 0; i < tmp.Length; i++)
				{
					tmp[i] = new Vector();
				}
				for (int i = 0; i < apdat_.stock_.Length; i++)
				{
					if (!apdat_.findItems_[i])
					{
						continue;
					}
					ItemData itemData = apdat_.itemData_[i];
					CategoryData categoryData = itemData.GetCategoryData();
					if (categoryData.id_ == 3)
					{
						tmp[0].AddElement(new JInteger(i));
					}
					else if (categoryData.id_ == 4)
					{
						tmp[1].AddElement(new JInteger(i));
					}
				}
				ary1_ = new Vector();
				for (int i = 0; i < tmp.Length; i++)
				{
					ary1_.AddElement(apdat_.IntegerVectorToIntAry(tmp[i]));
				}
			}
			else if (type_ == TYPE_CANVASS_RESIDENT)
			{
				list1_ = new int[]{chara_.id_};
			}
			else if (type_ == TYPE_ALREADY_CANVASS)
			{
				list2_ = new int[]{1, 0, 2, 3, 4};
			}
			else if (type_ == TYPE_YET_CANVASS)
			{
				list2_ = new int[]{1, 0, 2, 3, 4};
			}
			else if (type_ == TYPE_PLANT_CHANGE)
			{
				// select_ is set to the list position of the plant item the chip already uses. The
				// leading −1 entry takes position 0, so the first item after it is at 1. If the
				// chip passes none of the checks, list1_ ends up empty.
				int index1 = mapchip_.GetPlantItem();
				if (mapchip_.Check(262144))
				{
					v.AddElement(new JInteger(- 1));
					for (int i = 0; i < apdat_.findItems_.Length; i++)
					{
						if (!apdat_.findItems_[i])
						{
							continue;
						}
						CategoryData category = apdat_.itemData_[i].GetCategoryData();
						if (!category.Check(1))
						{
							continue;
						}
						if (index1 == i)
						{
							select_ = v.Size();
						}
						v.AddElement(new JInteger(i));
					}
				}
				else if (mapchip_.Check(128))
				{
					// This kind offers only the single item from the model's data_[0].
					ChipModel model = mapchip_.GetModel();
					v.AddElement(new JInteger(model.data_[0]));
				}
				else if (mapchip_.Check(16777216))
				{
					// 採掘施設
					int src = 0;
					// The mined source is the last model on underStack_, else destructAfter_ when
					// it isn't −1, else model 0.
					if (mapchip_.underStack_.Size() > 0)
					{
						src = ((short[]) mapchip_.underStack_.LastElement())[0];
					}
					else if (mapchip_.GetModel().destructAfter_ != - 1)
					{
						src = mapchip_.GetModel().destructAfter_;
					}
					v.AddElement(new JInteger(- 1));
					ChipModel c = apdat_.chipModels_[src];
					for (int i = 0; i < c.mining_.Length; i++)
					{
						int index = c.mining_[i];
						if (!apdat_.findItems_[index])
						{
							continue;
						}
						if (index1 == index)
						{
							select_ = v.Size();
						}
						v.AddElement(new JInteger(index));
					}
					
					list1_ = apdat_.IntegerVectorToIntAry(v);
				}
				else if (mapchip_.Check(33554432))
				{
					// Offers found items of category id 1 that have at least one material.
					v.AddElement(new JInteger(- 1));
					for (int i = 0; i < apdat_.findItems_.Length; i++)
					{
						if (!apdat_.findItems_[i])
						{
							continue;
						}
						ItemData temp = apdat_.itemData_[i];
						CategoryData category = temp.GetCategoryData();
						if (category.id_ != 1)
						{
							continue;
						}
						if (temp.materials_.Length == 0)
						{
							continue;
						}
						if (index1 == i)
						{
							select_ = v.Size();
						}
						v.AddElement(new JInteger(i));
					}
				}
				list1_ = apdat_.IntegerVectorToIntAry(v);
			}
			else if (type_ == 22)
			{
				// Lists each technique whose level is above zero.
				for (int i = 0; i < apdat_.techniqueLevel_.Length; i++)
				{
					if (apdat_.techniqueLevel_[i] == 0)
					{
						continue;
					}
					v.AddElement(new JInteger(i));
				}
				list1_ = apdat_.IntegerVectorToIntAry(v);
			}
			else if (type_ == TYPE_EXPLORE_GROUP)
			{
				// When several of planet_, mapchip_ and block_ are set, the last check wins. At
				// least one must be set, or num stays null.
				int[] num = null;
				
				if (planet_ != null)
				{
					explore_ = apdat_.SearchExploreData(0, planet_.id_);
					num = apdat_.explorePlanetMember_;
				}
				if (mapchip_ != null)
				{
					explore_ = apdat_.SearchExploreData(2, mapchip_.GetModelId());
					num = apdat_.exploreMapChipMember_;
				}
				if (block_ != null)
				{
					explore_ = apdat_.SearchExploreData(1, block_[0], block_[1]);
					num = apdat_.exploreBlockMember_;
				}
				
				// list1_ starts with −1, followed by found children that have a research value,
				// are not running, and are not −1. It ends with −2 while exploration has
				// progressed but is not complete.
				v.AddElement(new JInteger(- 1));
				for (int i = 0; i < explore_.children_.Size(); i++)
				{
					ExploreData child = (ExploreData) explore_.children_.ElementAt(i);
					if (child.research_ == - 1)
					{
						continue;
					}
					//探索中
					if (child.executeCount_ > 0)
					{
						continue;
					}
					
					if (!child.find_)
					{
						continue;
					}
					
					//実行可能
					v.AddElement(new JInteger(child.id_));
				}
				
				if (explore_.exploreProgress_ > 0 && explore_.exploreProgress_ < explore_.GetExploreMax())
				{
					v.AddElement(new JInteger(- 2));
				}
				
				list1_ = apdat_.IntegerVectorToIntAry(v);
				// Counts the children offered, leaving out the leading −1 (the −2 entry, if
				// present, is counted).
				value1_ = list1_.Length - 1;
				
				list2_ = new int[0];
				v = new Vector();
				// Takes indices with a nonzero member count in order, stopping once GetHumanNum
				// entries are taken.
				for (int i = 0; i < num.Length; i++)
				{
					if (num[i] == 0)
					{
						continue;
					}
					if (v.Size() >= explore_.GetHumanNum())
					{
						//調査残り0になったらブレイク
						break;
					}
					
					//調査団として乗れるキャラ
					v.AddElement(new JInteger(i));
				}
				list2_ = apdat_.IntegerVectorToIntAry(v);
			}
			//探索データも含め、<弱いキャラ>が後ろの方に予約
			else if (type_ == TYPE_EXPLORE_MEMBER)
			{
				list2_ = new int[]{5, 0, 2, 3, 4};
				// Sorts list1_ by descending GetExplorePower and swaps selectList_ in step, so
				// each selection flag stays with its character.
				for (int i = 0; i < list1_.Length - 1; i++)
				{
					for (int j = list1_.Length - 1; j > i; j--)
					{
						if (apdat_.characters_[list1_[j]].GetExplorePower() > apdat_.characters_[list1_[j - 1]].GetExplorePower())
						{
							int temp = list1_[j];
							list1_[j] = list1_[j - 1];
							list1_[j - 1] = temp;
							bool temp2 = selectList_[j];
							selectList_[j] = selectList_[j - 1];
							selectList_[j - 1] = temp2;
						}
					}
				}
			}
			else if (type_ == 23)
			{
				// v is still empty here, so list1_ becomes an empty array.
				list1_ = apdat_.IntegerVectorToIntAry(v);
			}
			else if (type_ == TYPE_SKILL)
			{
				bool[] skills = new bool[apdat_.skillData_.Length];
				
				// Skills in use by characters in states 2, 3 or 4 are listed only when no chara_
				// is given; with chara_ set, list1_ ends up empty.
				if (chara_ == null)
				{
					for (int i = 0; i < apdat_.characters_.Length; i++)
					{
						Character chara = apdat_.characters_[i];
						int state = chara.state_;
						if (state == 2 || state == 3 || state == 4)
						{
							int id = chara.GetSkill();
							if (id != - 1)
							{
								//使用者が居る
								skills[id] = true;
							}
						}
					}
				}
				
				for (int i = 0; i < skills.Length; i++)
				{
					if (!skills[i])
					{
						continue;
					}
					v.AddElement(new JInteger(i));
				}
				
				list1_ = apdat_.IntegerVectorToIntAry(v);
			}
			else if (type_ == 28)
			{
				// One slot per ary1_ entry, which must be set before Init.
				list1_ = new int[ary1_.Size()];
				list2_ = new int[ary1_.Size()];
				list3_ = new int[apdat_.newDevelops_.Length];
			}
			return true;
		}
		
		
		public override void  Draw(Graphics g)
		{
			errFunc_ = 1;
			
			int tx = x_;
			int ty = y_;
			// The per-type y offset applies only while the bottom form is the game form.
			if (formMan_.GetForm(0) == apdat_.frmGame_)
			{
				ty += configData_[type_][2];
			}
			// The layout is built for a 240x240 area. Larger screens center it, except game-form
			// menus, which stay put, and the title form, which moves 40 pixels down when the
			// screen is taller than 240. For a 480x320 screen the shift is 120 by 40.
			if (view_.GetGameWidth() > 240 || view_.GetGameHeight() > 240)
			{
				FormBase form = formMan_.GetForm(0);
				int formId = form.GetId();
				if (formId == AppData.FORMID_GAME && IsMenu() && type_ != TYPE_SORT_MENU)
				{
					
				}
				else if (formId == AppData.FORMID_TITLE && view_.GetGameHeight() > 240)
				{
					ty += 40;
				}
				else
				{
					tx += (view_.GetGameWidth() - 240) / 2;
					ty += (view_.GetGameHeight() - 240) / 2;
				}
			}
			// Outside platforms whose name contains "Android 3", side-mode screens with a y offset
			// of 3 move back up by 3.
			bool isWide = IApplication.GetProperty("Platform").IndexOf("Android 3") != - 1;
			bool isSide = IApplication.GetCurrentApp().IsSide();
			
			if (!isWide)
			{
				if (isSide && configData_[type_][2] == 3)
				{
					ty -= 3;
				}
			}
			
			
			FormBase topForm = formMan_.GetTopForm();
			
			g.SetOrigin(tx, ty);
			try
			{
				DrawScreen(g);
			}
			finally
			{
				// The origin is reset in finally so a failing DrawScreen cannot shift later drawing.
				g.SetOrigin(0, 0);
				// Touch components are cleared after each draw until 500 ms have passed since
				// touchInvalidTime_; zero turns this off.
				if (touchInvalidTime_ != 0)
				{
					if (JSystem.CurrentTimeMillis() - touchInvalidTime_ < 500)
					{
						GameView.GetInstance().ClearTouchComponent();
					}
				}
			}
		}
	}
}
