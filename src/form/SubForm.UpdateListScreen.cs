/*
 * Runs one frame of a SubForm list or detail screen, choosing the behaviour from type_. Each
 * branch advances frame_, ticks the animation parts in apdat_.resCom_.seb, reads cursor keys from
 * canvas_ to move page_ or select_, and on confirm either changes game data, pushes a child
 * SubForm or dialog, or pops. A child kept in dialog_ is read at the start of a later frame.
 * There, result_ == 0 counts as the confirming answer, and any other result just clears dialog_.
 * The method returns whatever the chosen Push or Pop returns, and true otherwise.
 */
using System;
using java.lang;
using java.util;
using kairo.unity.form;
using kairo.unity.util;
using data;
using main;
using game;

namespace form {
	public partial class SubForm : MyFormBase {
		
		/// <summary>
		/// Only one type_ branch runs per call. Parent screens pass data to children by setting
		/// fields such as list1_, human_ or explore_ before Push, and read the child's result_,
		/// select_ or selectList_ back afterwards.
		/// </summary>
		bool UpdateListScreen() {
			// Type 21 is a paged resident list: list1_ holds the rows and list2_ holds the ids of
			// the pages.
			if ( type_ == 21 ) {
				if ( dialog_ != null ) {
					// The child here is the type 25 detail view, which sets result_ = 0 only when
					// it starts a catch through soft label 42. That makes this list pop as well,
					// so both screens close together.
					if ( dialog_.result_ == 0 ) {
						return Pop();
					}
					else {
						dialog_ = null;
					}
				}
				
				// frame_ cycles through 0..19 on list screens, giving a repeating 20-frame
				// counter.
				frame_ = ( frame_ + 1 ) % 20;
				apdat_.resCom_.seb[1].Frame();
				
				ScrollControl( list1_.Length, 6 );
				
				if ( canvas_.CheckKeyRepeat( 65536 ) ) {
					// Adding list2_.Length before the modulo keeps the index non-negative. For
					// example, with 5 pages and page_ 0, left gives (0 - 1 + 5) % 5 = 4, wrapping
					// to the last page.
					page_ = ( page_ - 1 + list2_.Length ) % list2_.Length;
				}
				else if ( canvas_.CheckKeyRepeat( 262144 ) ) {
					page_ = ( page_ + 1 + list2_.Length ) % list2_.Length;
				}
				
				if ( canvas_.CheckKeyPulse( 1048576 ) ) {
					// The page id decides what confirm opens. Ids 3 and 4 go to OpenEquipWindow,
					// and any other id opens the type 25 detail view for the selected row.
					int id = list2_[page_];
					
					Human human = apdat_.SearchHuman( list1_[select_] );
					
					if ( id == 3 ) {
						return OpenEquipWindow( 3, human );
					}
					else if ( id == 4 ) {
						return OpenEquipWindow( 4, human );
					}
					else {
						dialog_ = new SubForm( 25 );
						// The detail view gets the whole list1_ so it can page through every
						// resident with left and right.
						dialog_.list1_ = list1_;
						dialog_.human_ = human;
						return Push( dialog_ );
					}
				}
				else if ( apdat_.IsPushSoftLabel( 3 ) ) {
					return Pop();
				}
				else if ( apdat_.IsPushSoftLabel( AppData.SOFT_SORT ) ) {
					// Assigning the arrays shares them rather than copying them, so any change the
					// sort menu makes to list1_ or selectList_ is seen by this list.
					SubForm form = new SubForm( TYPE_SORT_MENU );
					form.list1_ = list1_;
					form.selectList_ = selectList_;
					return Push( form );
				}
			}
			else if ( type_ == TYPE_RESIDENTS_LVUP ) {
				if ( dialog_ != null ) {
					if ( dialog_.result_ == 0 ) {
						return Pop();
					}
					else {
						dialog_ = null;
					}
				}
				
				frame_ = ( frame_ + 1 ) % 20;
				apdat_.resCom_.seb[1].Frame();
				
				ScrollControl( list1_.Length, 6 );
				
				if ( canvas_.CheckKeyRepeat( 65536 ) ) {
					page_ = ( page_ - 1 + list2_.Length ) % list2_.Length;
				}
				else if ( canvas_.CheckKeyRepeat( 262144 ) ) {
					page_ = ( page_ + 1 + list2_.Length ) % list2_.Length;
				}
				
				if ( canvas_.CheckKeyPulse( 1048576 ) ) {
					int id = list2_[page_];
					Human human = apdat_.SearchHuman( list1_[select_] );
					
					if ( id == 3 ) {
						return OpenEquipWindow( 3, human );
					}
					else if ( id == 4 ) {
						return OpenEquipWindow( 4, human );
					}
					else {
						dialog_ = new SubForm( TYPE_RESIDENT_LVUP );
						dialog_.list1_ = list1_;
						dialog_.human_ = human;
						return Push( dialog_ );
					}
				}
				else if ( apdat_.IsPushSoftLabel( 3 ) ) {
					return Pop();
				}
				else if ( apdat_.IsPushSoftLabel( AppData.SOFT_SORT ) ) {
					SubForm form = new SubForm( TYPE_SORT_MENU );
					form.list1_ = list1_;
					form.selectList_ = selectList_;
					return Push( form );
				}
			}
			else if ( type_ == 25 || type_ == TYPE_RESIDENT_LVUP || type_ == TYPE_CANVASS_RESIDENT ) {
				Character character = apdat_.characters_[ list1_[page_] ];
				
				if ( dialog_ != null ) {
					// The result and dialogId are copied before dialog_ is cleared, because the
					// checks below still need them.
					int result = dialog_.result_;
					int dialogId = dialog_.dialogId_;
					dialog_ = null;
					
					// Only a confirmed canvass dialog is acted on here; in the other detail types
					// the dialog is simply dropped. dialogId 1 marks the "don't canvass this time"
					// question raised by soft label 3.
					if ( result == 0 && type_ == TYPE_CANVASS_RESIDENT ) {
						if ( dialogId == 1 ) {
							// Confirming the refusal records result event 0 for the exploration.
							// It then pushes the cancel talk, and this form still returns Pop.
							team_.AddResultEvent( explore_.id_, 0 );
							Push( MakeTalkForm( character.id_, character.canvassCancel_, apdat_.save_.strs[0] ) );
						
							return Pop();
						}
						
						// seikou ji
						int cp = character.inviteCulturePoint_;
						
						// The culture cost is only deducted when positive. Whether enough points
						// exist was checked before the question was asked.
						if ( cp > 0 ) {
							apdat_.SubCulture( cp );
						}
						
						// The success talk is pushed first and the TYPE_NEW_RESIDENT form second.
						Push( MakeTalkForm( character.id_, character.canvass_, apdat_.save_.strs[0] ) );
						SubForm form = new SubForm( TYPE_NEW_RESIDENT );
						form.chara_ = character;
						Push( form );
						
						// Event 109 gets the save string and the character's name, joined by a
						// tab.
						apdat_.ExecEvent( 109, apdat_.save_.strs[0] + "\t" + character.name_ );
						// seikou
						team_.AddResultEvent( explore_.id_, 1 );
						
						character.ChangeState( 2 );
						
						// arg1_ selects the exploreData_ entry whose execution count is raised.
						apdat_.exploreData_[arg1_].executeCount_++;
						
						// result_ = 0 tells the parent that the canvass succeeded.
						result_ = 0;
						return Pop();
					}
				}
				
				// Local indices of the three selectable rows in the type 25 detail view, and their count.
				int STATUS_WEAPON = 0;
				int STATUS_ARMOR = 1;
				int STATUS_SKILL = 2;
				int STATUS_ROWS = 3;
				
				// Wrapping at int.MaxValue makes frame_ act as a plain running counter.
				frame_ = ( frame_ + 1 ) % int.MaxValue;
				apdat_.resCom_.seb[0].Frame();
				apdat_.resCom_.seb[1].Frame();
				
				// Unlike the list screens, these two checks are not else-if, so both keys are
				// tested in the same frame.
				if ( canvas_.CheckKeyRepeat( 65536 ) ) {
					page_ = ( page_ - 1 + list1_.Length ) % list1_.Length;
				}
				if ( canvas_.CheckKeyRepeat( 262144 ) ) {
					page_ = ( page_ + 1 ) % list1_.Length;
				}
				
				// The character is fetched again after paging, so the code below works on the
				// newly shown entry.
				character = apdat_.characters_[ list1_[page_] ];
				
				if ( type_ == 25 ) {
					if ( canvas_.CheckKeyRepeat( 131072 ) ) {
						// select_ wraps over the three rows; for example, up from row 0 gives (0 -
						// 1 + 3) % 3 = 2.
						select_ = ( select_ - 1 + STATUS_ROWS ) % STATUS_ROWS;
					}
					if ( canvas_.CheckKeyRepeat( 524288 ) ) {
						select_ = ( select_ + 1 ) % STATUS_ROWS;
					}
					
					Human human = apdat_.SearchHuman( character.id_ );
					// The left soft label shows label 42 only when frmGame_.state_ is 0 and the
					// resident has a home_. This matches the conditions the label-42 handler below
					// checks.
					if ( apdat_.frmGame_.state_ == 0 && human != null && human.home_ != null ) {
						SetSoftLabel( AppData.softLabels_[ 42 ], AppData.softLabels_[configData_[ type_ ][1]], null, null );
					}
					else {
						SetSoftLabel( AppData.softLabels_[configData_[ type_ ][0]], AppData.softLabels_[configData_[ type_ ][1]], null, null );
					}
				}
				
				if ( canvas_.CheckKeyPulse( 1048576 ) ) {
					Human human = apdat_.SearchHuman( character.id_ );

					if ( type_ == 25 ) {
						// The weapon and armor rows map to the same ids 3 and 4 that the list
						// pages pass to OpenEquipWindow. The starting id of -1 is always replaced
						// here.
						if ( select_ == STATUS_WEAPON || select_ == STATUS_ARMOR ) {
							int id = -1;
							if ( select_ == STATUS_WEAPON ) {
								id = 3;
							}
							else if ( select_ == STATUS_ARMOR ) {
								id = 4;
							}
							
							return OpenEquipWindow( id, human );
						}
						else if ( select_ == STATUS_SKILL ) {
							SubForm form = new SubForm( TYPE_SKILL );
							form.chara_ = character;
							// skill_ is set only when the character has a skill; GetSkill()
							// returns -1 when there is none.
							if ( character.GetSkill() != -1 ) {
								form.skill_ = apdat_.skillData_[character.GetSkill()];
							}
							return Push( form );
						}
					}
					else if ( type_ == TYPE_RESIDENT_LVUP ) {
						// A cost of -1 makes confirm do nothing. Otherwise money is checked,
						// deducted and reported, and the type 27 training screen opens.
						int cost = character.GetLevelUpCost();
						
						if ( cost != -1 ) {
							if ( apdat_.save_.lngs[0] < cost ) {
								return Push( MakeDialog( "資金が足りません" ) );
							}
							
							apdat_.SubMoney( cost );
							apdat_.AddReport( 1, 4, cost );
							
							SubForm form = new SubForm( 27 );
							form.human_ = apdat_.SearchHuman( character.id_ );
							return Push( form );
						}
					}
					else if ( type_ == TYPE_CANVASS_RESIDENT ) {
						int cp = character.inviteCulturePoint_;
						
						// Points are only required when cp is positive. The yes/no dialog is kept
						// in dialog_ so its answer is handled at the top of this branch on a later
						// frame.
						if ( cp > 0 && apdat_.save_.ints[19] < cp ) {
							return Push( MakeDialog( "研究ポイントが足りません" ) );
						}

						if ( cp == 0 ) {
							string str = LT( "<0>を勧誘します" );
							string san = string.Empty;
							// Only the Japanese text adds the honorific suffix to the name.
							if ( Language.Japanese() ) {
								san = "さん";
							}
							str = StringUtil.Replace( str, "<0>", character.name_ + san );
							dialog_ = MakeDialog( str, "はい\tいいえ" );
							return Push( dialog_ );
						}
						else {
							string str = LT( "研究ﾎﾟｲﾝﾄを <0> 渡し\n<1>を勧誘します" );
							// The point count fills <0> and the name fills <1>.
							str = StringUtil.Replace( str, "<0>", JString.ValueOf( cp ) );
							string san = string.Empty;
							if ( Language.Japanese() ) {
								san = "さん";
							}
							str = StringUtil.Replace( str, "<1>", character.name_ + san );
							dialog_ = MakeDialog( str, "はい\tいいえ" );
							return Push( dialog_ );
						}
					}
				}
				else if ( apdat_.IsPushSoftLabel( 42 ) ) {
					// Label 42 acts only when frmGame_.state_ is 0 and the resident has a home_.
					// StartCatch is given that home, and result_ = 0 makes the parent list close
					// too.
					if ( apdat_.frmGame_.state_ == 0 ) {
						Human human = apdat_.SearchHuman( character.id_ );
						
						if ( human.home_ != null ) {
							apdat_.frmGame_.StartCatch( human.home_ );
							
							result_ = 0;
							return Pop();
						}
					}
				}
				else if ( apdat_.IsPushSoftLabel( 3 ) ) {
					// In canvass mode, backing out first asks for confirmation tagged with
					// dialogId 1; the other detail types just pop.
					if ( type_ == TYPE_CANVASS_RESIDENT ) {
						dialog_ = MakeDialog( "今回は勧誘しません", "はい\tいいえ" );
						dialog_.dialogId_ = 1;
						return Push( dialog_ );
					}
					else {
						return Pop();
					}
				}
			}
			else if ( type_ == 26 ) {
				// Type 26 is the equipment picker; arg1_ 3 edits weapon_ and arg1_ 4 edits armor_.
				// page_ wraps over a fixed 7 pages.
				Character character = human_.GetCharacter();
				
				frame_ = ( frame_ + 1 ) % int.MaxValue;
				apdat_.resCom_.seb[0].Frame();
				apdat_.resCom_.seb[1].Frame();
				
				ScrollControl( list1_.Length, 5 );
				
				if ( canvas_.CheckKeyRepeat( 65536 ) ) {
					page_ = ( page_ - 1 + 7 ) % 7;
				}
				else if ( canvas_.CheckKeyRepeat( 262144 ) ) {
					page_ = ( page_ + 1 + 7 ) % 7;
				}
				
				if ( canvas_.CheckKeyPulse( 1048576 ) ) {
					// a is the chosen item id and b is its stock count.
					int a = list1_[select_];
					int b = apdat_.stock_[a];
					
					if ( arg1_ == 3 ) {
						// Counting the equipped item as one extra stock lets the player select it
						// again to unequip it even when stock is zero. Example: weapon_ 5 with
						// stock_[5] 0 gives b = 1, stock_[5] becomes 1 and weapon_ becomes -1.
						// Choosing item 7 with stock 2 instead returns item 5 to stock, sets
						// weapon_ to 7 and leaves stock_[7] at 1.
						if ( character.weapon_ == a ) {
							b++;
						}
						if ( b > 0 ) {
							if ( character.weapon_ != -1 ) {
								apdat_.stock_[character.weapon_]++;
							}
							
							if ( character.weapon_ == a ) {
								character.weapon_ = -1;
							}
							else {
								character.weapon_ = a;
								apdat_.stock_[a]--;
							}
						}
					}
					// Same swap rules as the weapon case, applied to armor_.
					if ( arg1_ == 4 ) {
						if ( character.armor_ == a ) {
							b++;
						}
						if ( b > 0 ) {
							if ( character.armor_ != -1 ) {
								apdat_.stock_[character.armor_]++;
							}
							
							if ( character.armor_ == a ) {
								character.armor_ = -1;
							}
							else {
								character.armor_ = a;
								apdat_.stock_[a]--;
							}
						}
					}
				}
				else if ( apdat_.IsPushSoftLabel( 3 ) ) {
					return Pop();
				}
			}
			else if ( type_ == 27 ) {
				// Type 27 plays the level-up in three modes. Mode 0 waits 4 frames and then rolls
				// the gains, mode 1 waits 49 frames, and mode 2 applies the gains and accepts
				// confirm.
				frame_ = ( frame_ + 1 ) % int.MaxValue;
				
				Character character = human_.GetCharacter();
				if ( trainingMode_ == 0 ) {
					// kirikawari
					if ( frame_ >= 4 ) {
						trainingMode_ = 1;
						frame_ = 0;
						
						trainingUpStatus_ = new int[4];
						
						// Each gain starts from a fifth of the missing amount (through ClampMax
						// with 20 for HP and 4 for the others). border is half of that, rounded
						// up, through ClampMin with 1. When change is positive, one unit moves
						// from change to border. Example: change 7 gives border (7+1)/2 = 4, then
						// change 6 and border 5, so the gain is 6 + Random(5).
						int change = AppData.ClampMax( ( character.hpMax_ - character.hp_ ) / 5, 20 );
						int border = AppData.ClampMin( ( change + 1 ) / 2, 1 );
						if ( change > 0 ) {
							change--;
							border++;
						}
						// The HP gain goes through ClampMin with 5; the other three use 0.
						trainingUpStatus_[0] = AppData.ClampMin( change + AppData.Random( border ), 5 );
						
						change = AppData.ClampMax( ( character.fightingPowerMax_ - character.fightingPower_ ) / 5, 4 );
						border = AppData.ClampMin( ( change + 1 ) / 2, 1 );
						if ( change > 0 ) {
							change--;
							border++;
						}
						trainingUpStatus_[1] = AppData.ClampMin( change + AppData.Random( border ), 0 );
						
						change = AppData.ClampMax( ( character.workingPowerMax_ - character.workingPower_ ) / 5, 4 );
						border = AppData.ClampMin( ( change + 1 ) / 2, 1 );
						if ( change > 0 ) {
							change--;
							border++;
						}
						trainingUpStatus_[2] = AppData.ClampMin( change + AppData.Random( border ), 0 );
						
						change = AppData.ClampMax( ( character.explorePowerMax_ - character.explorePower_ ) / 5, 4 );
						border = AppData.ClampMin( ( change + 1 ) / 2, 1 );
						if ( change > 0 ) {
							change--;
							border++;
						}
						trainingUpStatus_[3] = AppData.ClampMin( change + AppData.Random( border ), 0 );
						
						// value1_ holds the skill at the current level and value2_ the skill at
						// the next level.
						value1_ = character.GetSkill();
						value2_ = character.GetSkill( character.level_ + 1 );
					}
				}
				else if ( trainingMode_ == 1 ) {
					if ( frame_ >= 49 ) {
						trainingMode_ = 2;
						frame_ = 0;
					}
				}
				else if ( trainingMode_ == 2 ) {
					if ( frame_ == 2 ) {
						// This runs only at frame 2 of mode 2, so the level and stats are raised
						// once. Only hp_ is raised, not hpMax_.
						character.level_++;
						
						character.hp_ += trainingUpStatus_[0];
						character.fightingPower_ += trainingUpStatus_[1];
						character.workingPower_ += trainingUpStatus_[2];
						character.explorePower_ += trainingUpStatus_[3];
					}
					
					// Confirm is ignored for the first frames of mode 2.
					if ( frame_ >= 5 && canvas_.CheckKeyPulse( 1048576 ) ) {
						return Pop();
					}
				}
			}
			else if ( type_ == 20 ) {
				// Type 20 shows pages stored in ary1_, each an int array. Confirm has no effect
				// here.
				frame_ = ( frame_ + 1 ) % 20;
				apdat_.resCom_.seb[0].Frame();

				int[] equips = (int[])ary1_.ElementAt( page_ );
				
				ScrollControl( equips.Length, 4 );
				
				int old = page_;
				
				if ( canvas_.CheckKeyRepeat( 262144 ) ) {
					page_ = ( page_ + 1 ) % ary1_.Size();
				}
				if ( canvas_.CheckKeyRepeat( 65536 ) ) {
					page_ = ( page_ - 1 + ary1_.Size() ) % ary1_.Size();
				}
				
				// Switching pages puts the cursor and scroll back at the top.
				if ( page_ != old ) {
					select_ = 0;
					scrollValue_ = 0;
				}
				
				if ( canvas_.CheckKeyPulse( 1048576 ) ) {
				}
				else if ( apdat_.IsPushSoftLabel( 3 ) ) {
					return Pop();
				}
			}
			else if ( type_ == 28 ) {
				// Type 28 is the develop list. A confirmed dialog charges the cost and reports it
				// with kind 1, 5. The item under the cursor is taken from the current page.
				if ( dialog_ != null ) {
					if ( dialog_.result_ == 0 ) {
						int[] items = (int[])ary1_.ElementAt( page_ );
						ItemData itemData = apdat_.itemData_[items[select_]];
						apdat_.newDevelops_[itemData.id_] = false;
						apdat_.SubMoney( itemData.GetDevelopCost() );
						apdat_.AddReport( 1, 5, itemData.GetDevelopCost() );
						
						// Categories 3 and 4 go straight into stock and show a message. Because
						// that message is not stored in dialog_, clearing dialog_ first stops it
						// being read as a confirmation.
						if ( itemData.category_ == 3 || itemData.category_ == 4 ) {
							dialog_ = null;
							apdat_.stock_[itemData.id_]++;
							return Push( MakeDialog( StringUtil.Replace( LT( "<0>を開発しました" ), "<0>", itemData.name_ ) ) );
						}
						else {
							// Other categories are written to save ints 20 and 21. The new-marks
							// listed in list3_ are cleared and the screen pops with result_ 0.
							apdat_.save_.ints[20] = itemData.id_;
							apdat_.save_.ints[21] = 0;
							
							result_ = 0;
							
							for ( int j = 0; j < list3_.Length; j++ ) {
								if ( list3_[j] == 1 ) {
									apdat_.newDevelops_[j] = false;
								}
							}
							
							return Pop();
						}
					}
					// Any other answer just drops the dialog.
					dialog_ = null;
				}
				
				frame_ = ( frame_ + 1 ) % 20;
				apdat_.resCom_.seb[1].Frame();
				
				int[] items2 = (int[])ary1_.ElementAt( page_ );
				
				if ( items2.Length > 0 ) {
					ScrollControl( items2.Length, 5 );
				}
				
				// Here list1_ and list2_ store each page's cursor and scroll, saved before paging
				// and restored after. For example, with select_ 3 on page 0, moving to page 1
				// stores list1_[0] = 3 and loads list1_[1].
				list1_[page_] = select_;
				list2_[page_] = scrollValue_;
				
				if ( canvas_.CheckKeyRepeat( 65536 ) ) {
					page_ = ( page_ - 1 + ary1_.Size() ) % ary1_.Size();
				}
				else if ( canvas_.CheckKeyRepeat( 262144 ) ) {
					page_ = ( page_ + 1 + ary1_.Size() ) % ary1_.Size();
				}
				
				select_ = list1_[page_];
				scrollValue_ = list2_[page_];
				
				if ( canvas_.CheckKeyPulse( 1048576 ) ) {
					items2 = (int[])ary1_.ElementAt( page_ );
					
					// Confirm on an empty page is ignored. Money is checked before the question,
					// and the charge is made once the answer is read.
					if ( items2.Length > 0 ) {
						ItemData item = apdat_.itemData_[items2[select_]];
						CategoryData categoryData = item.GetCategoryData();
						
						if ( apdat_.save_.lngs[0] < item.GetDevelopCost() ) {
							return Push( MakeDialog( "資金が足りません" ) );
						}
						
						string string_ = LT( "<0>を支払い\n<1>を開発します" );
						string_ = StringUtil.Replace( string_, "<0>", YEN( "万円", item.GetDevelopCost() ) );
						string_ = StringUtil.Replace( string_, "<1>", item.GetDevelopName() );
						dialog_ = MakeDialog( string_, "はい\tいいえ" );
						return Push( dialog_ );
					}
				}
				else if ( apdat_.IsPushSoftLabel( 3 ) ) {
					// Backing out clears the same new-marks as a completed development.
					for ( int j = 0; j < list3_.Length; j++ ) {
						if ( list3_[j] == 1 ) {
							apdat_.newDevelops_[j] = false;
						}
					}
					
					return Pop();
				}
			}
			else if ( type_ == 29 ) {
				// Type 29 reveals results page by page. Page 0 sums the ary1_ entries, and each
				// later page shows one ary2_ sample.
				frame_ = ( frame_ + 1 ) % int.MaxValue;
				
				apdat_.resCom_.seb[1].Frame();
				if ( canvas_.CheckKeyPulse( 1048576 ) ) {
					int time = 0;
					if ( page_ == 0 ) {
						// Page 0 lasts 16 frames per ary1_ entry. A sample page lasts 32 frames
						// for a category 2 item whose first script value is 17, and 16 otherwise.
						// Six more frames are then added.
						time = 16 * ary1_.Size();
					}
					else {
						int[] samples = (int[])ary2_.ElementAt( page_ - 1 );
						
						ItemData item = apdat_.itemData_[samples[0]];
						if ( item.category_ == 2 && item.execsScript_[0][0] == 17 ) {
							time = 32;
						}
						else {
							time = 16;
						}
					}
					
					time += 6;
					
					// Confirm before the animation ends skips to its end; a second confirm moves
					// on. Example: 3 entries give 16 * 3 + 6 = 54, so a press at frame 20 sets
					// frame_ to 54.
					if ( frame_ < time ) {
						frame_ = time;
					}
					else {
						if ( page_ > 0 ) {
							int[] samples = (int[])ary2_.ElementAt( page_ - 1 );
							
							ItemData item = apdat_.itemData_[samples[0]];
							if ( item.category_ == 2 && item.execsScript_[0][0] == 17 ) {
								time = 30;
							}
							else {
								time = 16;
							}
							
							// Leaving a sample page marks its item as found (categories 3 and 4)
							// or researched, passing true.
							if ( !apdat_.findItems_[item.id_] ) {
								int category = apdat_.itemData_[item.id_].category_;
								if ( category == 4 || category == 3 ) {
									apdat_.SetFindItem( item.id_, true );
								}
								else {
									apdat_.SetResearchItem( item.id_, true );
								}
							}
						}
						
						page_++;
						frame_ = 0;
					}
					
					// After the last page, page_ equals 1 + ary2_.Size() and the rewards are
					// applied. Entries marked -1 add money with a report, and entries marked -2
					// add culture.
					if ( page_ >= 1 + ary2_.Size() ) {
						for ( int i = 0; i < ary1_.Size(); i++ ) {
							int[] get = (int[])ary1_.ElementAt( i );
							if ( get[0] == -1 ) {
								apdat_.AddMoney( get[1] );
								apdat_.AddReport( 0, 1, get[1] );
							}
							else if ( get[0] == -2 ) {
								apdat_.AddCulture( get[1] );
							}
						}
						
						for ( int i = 0; i < ary2_.Size(); i++ ) {
							int[] samples = (int[])ary2_.ElementAt( i );
							ItemData item = apdat_.itemData_[samples[0]];
							
							int category = item.category_;
							
							// Categories 3, 4 and 5 add samples[1] to stock and mark unfound items
							// with false. Other categories are set as researched.
							if ( category == 4 || category == 3 ) {
								apdat_.stock_[item.id_] += samples[1];
								
								if ( !apdat_.findItems_[item.id_] ) {
									apdat_.SetFindItem( item.id_, false );
								}
							}
							else if ( category == 5 ) {
								apdat_.stock_[item.id_] += samples[1];
								
								if ( !apdat_.findItems_[item.id_] ) {
									apdat_.SetFindItem( item.id_, false );
								}
							}
							else {
								apdat_.SetResearchItem( item.id_, true );
							}
						}
						
						return Pop();
					}
				}
			}
			else if ( type_ == TYPE_EXPLORE_MEMBER ) {
				// TYPE_EXPLORE_MEMBER toggles which residents join an exploration. selectList_
				// runs parallel to list1_.
				frame_ = ( frame_ + 1 ) % 20;
				apdat_.resCom_.seb[1].Frame();
				
				ScrollControl( list1_.Length, 6 );
				
				if ( canvas_.CheckKeyRepeat( 65536 ) ) {
					page_ = ( page_ - 1 + list2_.Length ) % list2_.Length;
				}
				else if ( canvas_.CheckKeyRepeat( 262144 ) ) {
					page_ = ( page_ + 1 + list2_.Length ) % list2_.Length;
				}
				
				if ( canvas_.CheckKeyPulse( 1048576 ) ) {
					int cost = 0;
					int nums = 0;
					// The cost and count are summed over the residents already selected.
					for ( int i = 0; i < selectList_.Length; i++ ) {
						if ( ! selectList_[i] ) {
							continue;
						}
						
						Character character = apdat_.characters_[ list1_[i] ];
						cost += character.GetExploreCost();
						
						nums++;
					}
					
					// A busy resident blocks confirm, even when the press would remove them.
					if ( !apdat_.characters_[list1_[select_]].CheckIndicatePossible() ) {
						string str = LT( "<0>は\n現在他の作業をしています" );
						string san = string.Empty;
						if ( Language.Japanese() ) {
							san = LT( "さん" );
						}
						str = StringUtil.Replace( str, "<0>", apdat_.characters_[list1_[select_]].name_ + san );
						return Push( MakeDialog( str ) );
					}
					
					// The member limit from GetHumanNum() only blocks adding.
					if ( nums == explore_.GetHumanNum() && ! selectList_[select_] ) {
						return Push( MakeDialog( LT( "参加出来る最大人数に\n達しています" ) ) );
					}
					
					// Money is only checked when adding and the total is positive. Example: 30
					// already selected plus 15 for the new resident gives 45, which is refused
					// when lngs[0] is 40.
					if ( ! selectList_[select_] && cost + apdat_.characters_[list1_[select_]].GetExploreCost() > 0 && apdat_.save_.lngs[0] < cost + apdat_.characters_[list1_[select_]].GetExploreCost() ) {
						return Push( MakeDialog( LT( "資金が足りません" ) ) );
					}
					
					selectList_[select_] = ! selectList_[select_];
				}
				else if ( apdat_.IsPushSoftLabel( 1 ) ) {
					// The parent reads selectList_ without looking at result_, so leaving with
					// label 1 keeps the changes.
					return Pop();
				}
				else if ( apdat_.IsPushSoftLabel( AppData.SOFT_SORT ) ) {
					SubForm form = new SubForm( TYPE_SORT_MENU );
					form.list1_ = list1_;
					form.selectList_ = selectList_;
					return Push( form );
				}
			}
			else if ( type_ == TYPE_ALREADY_CANVASS || type_ == TYPE_YET_CANVASS ) {
				// These canvass lists only browse, sort and close.
				frame_ = ( frame_ + 1 ) % 20;
				apdat_.resCom_.seb[1].Frame();
				
				ScrollControl( list1_.Length, 6 );
				
				if ( canvas_.CheckKeyRepeat( 65536 ) ) {
					page_ = ( page_ - 1 + list2_.Length ) % list2_.Length;
				}
				else if ( canvas_.CheckKeyRepeat( 262144 ) ) {
					page_ = ( page_ + 1 + list2_.Length ) % list2_.Length;
				}
				if ( apdat_.IsPushSoftLabel( 3 ) ) {
					return Pop();
				}
				else if ( apdat_.IsPushSoftLabel( AppData.SOFT_SORT ) ) {
					SubForm form = new SubForm( TYPE_SORT_MENU );
					form.list1_ = list1_;
					form.selectList_ = selectList_;
					return Push( form );
				}
			}
			
			else if ( type_ == TYPE_PLANT_CHANGE ) {
				// TYPE_PLANT_CHANGE applies the chosen plant item to mapchip_ once the question is
				// confirmed.
				if ( dialog_ != null ) {
					if ( dialog_.result_ == 0 ) {
						mapchip_.SetPlantItem( list1_[select_] );
						return Pop();
					}
					else {
						dialog_ = null;
					}
				}
				
				frame_ = ( frame_ + 1 ) % 20;
				apdat_.resCom_.seb[0].Frame();
				
				ScrollControl( list1_.Length, 5 );
				
				if ( canvas_.CheckKeyPulse( 1048576 ) ) {
					string str = string.Empty;
					// The operation name comes from the first tile flag that matches, checked in
					// this order.
					if ( mapchip_.Check( 262144 ) ) {
						str = LT( "製品" );
					}
					else if ( mapchip_.Check( 16777216 ) ) {
						str = LT( "採掘" );
					}
					else if ( mapchip_.Check( 33554432 ) ) {
						str = LT( "材料加工" );
					}
					else {
						str = LT( "材料研究" );
					}

					// A tile with flag 128 (a fixed product) closes the list on confirm without a change.
					if ( mapchip_.Check( 128 ) ) {
						return Pop();
					}
					else if ( list1_[select_] == -1 ) {
						string string_ = LT( "<0>を停止します" );
						string_ = StringUtil.Replace( string_, "<0>", str );
						dialog_ = MakeDialog( string_, "はい\tいいえ" );
					}
					else {
						ItemData item = apdat_.itemData_[list1_[select_]];
						
						string string_ = LT( "<0>の\n<1>を開始します" );
						string_ = StringUtil.Replace( string_, "<0>", item.name_ );
						string_ = StringUtil.Replace( string_, "<1>", str );
						dialog_ = MakeDialog( string_, "はい\tいいえ" );
					}
					
					return Push( dialog_ );
				}
				else if ( apdat_.IsPushSoftLabel( 3 ) ) {
					return Pop();
				}
			}
			else if ( type_ == TYPE_EXPLORE_GROUP ) {
				// 探索隊
				
				if ( dialog_ != null ) {
					// Child results are handled by type. A confirmed descent stores the chosen
					// index in value1_. The member list rebuilds list2_ from its selection, and
					// any other dialog is the start confirmation.
					if ( dialog_.type_ == TYPE_EXPLORE_DESCENT ) {
						if ( dialog_.result_ == 0 ) {
							value1_ = dialog_.select_;
						}
					}
					else if ( dialog_.type_ == TYPE_EXPLORE_MEMBER ) {
						Vector members = new Vector();
						for ( int i = 0; i < dialog_.list1_.Length; i++ ) {
							if ( dialog_.selectList_[i] ) {
								members.AddElement( new JInteger( dialog_.list1_[i]));
							}
						}
						list2_ = apdat_.IntegerVectorToIntAry( members );
					}
					else {
						if ( dialog_.result_ == 0 ) {
							// The starting progress comes from list1_[value1_]. -1 means 0, -2
							// means the exploration's current progress, and any other value
							// indexes exploreData_ for its research.
							long get_ = list1_[value1_];
							if ( get_ == -1 ) {
								get_ = 0;
							}
							else if ( get_ == -2 ) {
								get_ = explore_.exploreProgress_;
							}
							else {
								get_ = explore_.GetExploreProgress( apdat_.exploreData_[( int )get_].research_ );
							}
							
							// The first of planet_, mapchip_ or block_ that is set decides which
							// explorer starts.
							if ( planet_ != null ) {
								apdat_.StartPlanetExplorer( planet_, list2_, get_ );
							}
							else if ( mapchip_ != null ) {
								apdat_.StartMapChipExplorer( mapchip_.xi_, mapchip_.yi_, list2_, get_ );
							}
							else if ( block_ != null ) {
								apdat_.StartBlockExplorer( block_[0], block_[1], list2_, get_ );
							}
								
							result_ = 0;
							return Pop();
						}
					}
					dialog_ = null;
				}
				
				// Event 120 runs only the first time this screen is updated.
				if ( ! apdat_.CheckAlreadyEvent( 120 ) ) {
					apdat_.ExecEvent( 120, null );
				}
				frame_ = ( frame_ + 1 ) % int.MaxValue;
				
				// Without descent there are 2 rows: members at 0 and start at 1. descentIndex -1
				// then never matches select_, which stays within 0..num-1.
				int num = 0 + 2;
				
				int memberIndex = 0;
				int executeIndex = 0 + 1;
				int descentIndex = -1;
				
				// Descent is offered only for explore type 0 with progress above 0.
				bool descent = explore_.type_ == 0 && explore_.exploreProgress_ > 0L;
				if ( descent ) {
					num = 0 + 3;
					
					// With descent, index 0 opens the descent dialog and the member and start rows
					// shift to 1 and 2.
					descentIndex = 0;
					memberIndex = 0 + 1;
					executeIndex = 0 + 2;
				}
				
				if ( canvas_.CheckKeyRepeat( 131072 ) ) {
					select_ = ( select_ - 1 + num ) % num;
				}
				if ( canvas_.CheckKeyRepeat( 524288 ) ) {
					select_ = ( select_ + 1 + num ) % num;
				}
				
				if ( canvas_.CheckKeyPulse( 1048576 ) ) {
					if ( select_ == memberIndex ) {
						dialog_ = new SubForm( TYPE_EXPLORE_MEMBER );
						dialog_.explore_ = explore_;
						
						// The member list offers every resident and pre-ticks those already in
						// list2_ by matching ids.
						Vector charas = new Vector();
						for ( int i = 0; i < apdat_.characters_.Length; i++ ) {
							if ( apdat_.characters_[i].CheckResident() ) {
								charas.AddElement( new JInteger( i ) );
							}
						}
						dialog_.list1_ = apdat_.IntegerVectorToIntAry( charas );
						dialog_.selectList_ = new bool[dialog_.list1_.Length] ;
						for ( int i = 0; i < list2_.Length; i++ ) {
							int id = list2_[i];
							for ( int j = 0; j < dialog_.selectList_.Length; j++ ) {
								if ( dialog_.list1_[j] == id ) {
									dialog_.selectList_[j] = true;
								}
							}
						}
						
						return Push( dialog_ );
					}
					else if ( select_ == descentIndex ) {
						dialog_ = new SubForm( TYPE_EXPLORE_DESCENT );
						dialog_.explore_ = explore_;
						dialog_.list1_ = list1_;
						dialog_.select_ = value1_;
						// ScrollControl is called with the third argument true before the push, so
						// the list opens with the current choice in view.
						dialog_.ScrollControl( dialog_.list1_.Length, 7, true );
						
						return Push( dialog_ );
					}
					else if ( select_ == executeIndex ) {
						// The whole team's cost is checked before the empty-team check. The
						// confirmation goes into dialog_ and is handled by the final else branch
						// above.
						int cost = 0;
						for ( int i = 0; i < list2_.Length; i++ ) {
							Character character = apdat_.characters_[list2_[i]];
							cost += character.GetExploreCost();
						}
						
						if ( cost > 0 && apdat_.save_.lngs[0] < cost ) {
							return Push( MakeDialog( "資金が足りません" ) );
						}
						
						if ( list2_.Length == 0 ) {
							return Push( MakeDialog( "隊員を最低一人は\n加えてください" ) );
						}
						
						string string_ = LT( "<0>を支払い\n探索隊を出発させます" );
						string_ = StringUtil.Replace( string_, "<0>", YEN( "万円", cost ) );
						dialog_ = MakeDialog( string_, "はい\tいいえ" );
						return Push( dialog_ );
					}
				}
				else if ( apdat_.IsPushSoftLabel( AppData.SOFT_INIT ) ) {
					// SOFT_INIT empties the team.
					list2_ = new int[0];
				}
				else if ( apdat_.IsPushSoftLabel( 3 ) ) {
					return Pop();
				}
			}
			else if ( type_ == TYPE_EXPLORE_DESCENT ) {
				frame_ = ( frame_ + 1 ) % int.MaxValue;
				apdat_.resCom_.seb[0].Frame();
				
				ScrollControl( list1_.Length, 7 );
				
				if ( canvas_.CheckKeyPulse( 1048576 ) ) {
					// result_ = 0 tells the parent to take select_ as the chosen descent; backing
					// out leaves value1_ unchanged.
					result_ = 0;
					return Pop();
				}
				else if ( apdat_.IsPushSoftLabel( 3 ) ) {
					return Pop();
				}
			}
			else if ( type_ == TYPE_REPORT ) {
				frame_ = ( frame_ + 1 ) % 20;
				
				if ( canvas_.CheckKeyRepeat( 65536 ) ) {
					// The report has 3 pages, and both directions wrap.
					page_ = ( page_ - 1 + 3 ) % 3;
				}
				if ( canvas_.CheckKeyRepeat( 262144 ) ) {
					page_ = ( page_ + 1 ) % 3;
				}
				
				if ( apdat_.IsPushSoftLabel( 3 ) ) {
					return Pop();
				}
			}
			else if ( type_ == TYPE_PLANET_INFO ) {
				frame_ = ( frame_ + 1 ) % 20;
				apdat_.resCom_.seb[0].Frame();
				
				if ( canvas_.CheckKeyPulse( 1048576 ) ) {
					// Confirm on the planet info opens the upkeep list.
					return Push( new SubForm( TYPE_UPKEEP ) );
				}
				else if ( apdat_.IsPushSoftLabel( 3 ) ) {
					return Pop();
				}
			}
			else if ( type_ == TYPE_UPKEEP ) {
				frame_ = ( frame_ + 1 ) % 20;
				
				if ( canvas_.CheckKeyRepeat( 131072 ) ) {
					// scrollValue_ is clamped with bounds 0 and ary1_.Size() - 7.
					scrollValue_ = AppData.Clamp( scrollValue_ - 1, 0, ary1_.Size() - 7 );
				}
				else if ( canvas_.CheckKeyRepeat( 524288 ) ) {
					scrollValue_ = AppData.Clamp( scrollValue_ + 1, 0, ary1_.Size() - 7 );
				}
				else if ( apdat_.IsPushSoftLabel( 3 ) ) {
					return Pop();
				}
			}

            // Reached when the frame neither pushed nor popped a form.
            return true;
        }
	}
}
