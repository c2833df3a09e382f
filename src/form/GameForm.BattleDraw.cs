/*
 * Draws the battle screen for one frame. It paints the background, the stretched frame art and the
 * place name, then branches on state_. State 3 is the running battle: log lines, unit counts,
 * humans, bullets and effects, and the result banner. States 6 and 7 are the own-formation editor
 * with its commands, 8 is the enemy formation viewer with a scroll slider, and 9 darkens the
 * field. Characters and effects are not drawn directly: they are queued with InsertGameObject
 * after ClearZSortObjects, ordered by Zsort(0) and drawn by DrawZSortObjects, in that order.
 * VIEW_W/VIEW_H hold the view's current game size only for the duration of the call.
 */
using System;

using kairo;
using kairo.unity;
using kairo.unity.graph;
using kairo.unity.surface;
using kairo.unity.ui;
using kairo.unity.util;

using data;
using game;

namespace form {
	public partial class GameForm : MyFormBase {
		/// <summary>
		/// 戦闘画面を描画する
		/// </summary>
		/// <param name="g">Graphicsクラス</param>
		void BattleDraw(Graphics g) {
			// [2012/5/8] 縦横持ち対応
			kairo.unity.graphics.MeshManager mm = g.GetMeshManager();
			// Sets the mesh manager depth to 0 before anything in this pass is drawn.
			mm.SetDepth(0, false);
			// The field values are saved so the finally block can put them back; inside the try
			// they are overwritten with the view's current size, so the changed size lasts only
			// for this draw.
			int oldGameWidth = VIEW_W;
			int oldGameHeight = VIEW_H;
			// err records the last step reached and is placed in the rethrown exception's message,
			// so a drawing failure can be located; the values are markers, not a strict sequence
			// (1034 and 1035 appear between 33 and 34).
			int err = 0;
			try{
				VIEW_W = view_.GetGameWidth ();
				VIEW_H = view_.GetGameHeight ();

				err = 1;
				// A dark fill over the whole view, then a lighter fill over its upper half.
				g.SetColor (Graphics.GetColorOfRGB (7, 23, 34));
				g.FillRect (0, 0, VIEW_W, VIEW_H);
				g.SetColor (Graphics.GetColorOfRGB (34, 94, 141));
				g.FillRect (0, 0, VIEW_W, VIEW_H / 2);

				// ww and wh are the margins that centre a 240x240 logical area in the view; for a
				// 320x480 view, ww = 40 and wh = 120.
				int ww = ( view_.GetGameWidth () - 240 ) / 2;
				int wh = ( view_.GetGameHeight () - 240 ) / 2;
				// Only the vertical offset is applied first, so the frame strip below can span the
				// full view width starting at x = 0.
				g.SetOrigin (0, wh);

				// [2012/5/4] 描画領域拡張
				apdat_.DrawSebScale (g, 0, 0, VIEW_W, -1, apdat_.resBattle_.seb [ 2 ], 0, -1, -1, -1, -1);
				// The left frame piece is at x 0; on wider views the right piece goes at VIEW_W -
				// 240 and a stretched middle fills x 12 to VIEW_W - 12. For VIEW_W = 320 that puts
				// the right piece at 80 and makes the middle 296 wide.
				apdat_.resBattle_.DrawSeb (g, 0, 146, 2, 1);
				if (VIEW_W > 240) {
					apdat_.resBattle_.DrawSeb (g, VIEW_W - 240, 146, 2, 1);
					apdat_.DrawSebScale (g, 12, 146, VIEW_W - 24, -1, apdat_.resBattle_.seb [ 2 ], 1, 0, 12, -1, 108, -1);
				}

				// From here on, x = 0 is the left edge of the centred 240-wide area, so 120 is its
				// centre.
				g.SetOrigin (ww, wh);

				err = 2;
				// An empty field name falls back to the parent explore entry's place name; when
				// Check(1) holds, a floor suffix is added from save_.ints[34] + 1, so a stored 0
				// shows as floor 1.
				string bn = battleField_.name_;
				if(java.lang.StringEx.Length(bn) == 0 && apdat_.exploreData_[battleExplore_].parent_ != null){
					bn = apdat_.exploreData_[battleExplore_].parent_.GetPlaceName ();
				}
				if (battleField_.Check (1)) {
					bn = bn + " " + StringUtil.Replace (LT ("<0>階"), "<0>", java.lang.JString.ValueOf(apdat_.save_.ints [ 34 ] + 1));
				}
				g.SetColor (Graphics.GetColorOfRGB (255, 255, 255));
				g.DrawString ("- " + bn + " -", 240 / 2, 12, 2);

				err = 3;
				// State 3 alone gets the side gauges, the soldier and enemy counts and the battle
				// log.
				if (state_ == 3) {
					err = 4;
					apdat_.resBattle_.DrawSeb (g, 7, 163, 6, 0);
					apdat_.resBattle_.DrawSeb (g, 233, 163, 6, 1);

					err = 5;
					if (Jp ()) {
						apdat_.resBattle_.DrawSeb (g, 37, 155, 7, 0);
						apdat_.resBattle_.DrawSeb (g, 217, 155, 7, 0);

					}

					err = 6;
					apdat_.DrawNumImage (g, 85, java.lang.JString.ValueOf(apdat_.soldiers_.Size ()), 35, 151, 0, 4);
					apdat_.DrawNumImage (g, 85, java.lang.JString.ValueOf(apdat_.enemies_.Size ()), 215, 151, 0, 4);

					err = 7;
					int index = 0;
					if (apdat_.battleLog_.Size () > 4) {
						index = apdat_.battleLog_.Size () - 4;
					}
					if (index < 0) {
						index = 0;
					}
				
					err = 8;
					for (int i = 0; i < 4; i++) {
					
						int ofs = i + index;
						if (ofs >= apdat_.battleLog_.Size ()) {
							continue;
						}
						g.SetColor (Graphics.GetColorOfRGB (255, 255, 255));
						// Log lines are centred at x 120, 14 px apart, starting at y 176.
						g.DrawString2 (LF ("10,,+1"), ( string )apdat_.battleLog_.ElementAt (ofs), 120, 176 + i * 14, 2);
					
					}
					err = 9;
				}


				err = 10;
				err = 11;

				// States 6, 7 and 8 draw the field scaled to 480 wide from x -120, so it overhangs
				// both sides of the 240 area. State 9 adds a dark overlay whose alpha is frame_ *
				// 12, capped at 255, so it is fully opaque from frame 22 (21 gives 252).
				if (state_ == 6 || state_ == 7 || state_ == 8) {
					apdat_.DrawSebScale (g, -120, 46, 480, 100, apdat_.resBattleField_.seb [ 0 ], 0, 0, 50, -1, 50);
				} else if (state_ == 9) {
					apdat_.DrawSebScale (g, -120, 46, 480, 100, apdat_.resBattleField_.seb [ 0 ], 0, 0, 50, -1, 50);

					int a = frame_ * 12;
					if (a > 255) {
						a = 255;
					}

					g.SetColor (Graphics.GetColorOfRGB (4, 23, 60));
					// Render mode 1 with alpha a and 255 - a draws the translucent overlay. The
					// mode is set back to 0 right after the fill, the same pairing used for every
					// overlay in this method.
					g.SetRenderMode (1, a, 255 - a);
					g.FillRect (-120, 45, 480, 102);
					g.SetRenderMode (0, 255, 0);

				} else if (state_ == 3) {
					// In battle the field is drawn unscaled at x 0 and fades in: the overlay alpha
					// 255 - frame_ * 12 is still 3 at frame 21 and is no longer drawn from frame
					// 22.
					apdat_.resBattleField_.DrawSeb (g, 0, 46, 0);
					int a = 255 - frame_ * 12;
					if (a > 0) {
						g.SetColor (Graphics.GetColorOfRGB (4, 23, 60));
						g.SetRenderMode (1, a, 255 - a);
						g.FillRect (0, 45, 240, 102);
						g.SetRenderMode (0, 255, 0);
					}
				
				}
				if (VIEW_W > 240) {
					// On screens wider than the base window, the field image is repeated outward.
					// The first loop tiles to the left, the second to the right, until half of the
					// extra width (end) is covered. be is the tile step: 480 for the scaled field,
					// 240 in battle.
					int be = ( state_ != 3 ? 480 : 240 );
					// With the step be, end is (VIEW_W - be) / 2. For state 3 at VIEW_W = 480, end
					// is 120, so one 240 tile is drawn on each side. For a scaled field at VIEW_W
					// = 480, end is 0 and no tiles are drawn; at 960, end is 240 and one tile is
					// drawn on each side.
					int end = ( VIEW_W - be ) / 2;
					int bx = 0;
					// The first left tile ends where the centre image starts: the scaled field
					// covers -120 to 360, so its left neighbour starts at -600; the unscaled one
					// covers 0 to 240, so its neighbour starts at -240.
					int bex = ( state_ != 3 ? -600 : -240 );
					while (bx < end) {
					
						if (state_ == 6 || state_ == 7 || state_ == 8) {
							apdat_.DrawSebScale (g, bex, 46, 480, 100, apdat_.resBattleField_.seb [ 0 ], 0, 0, 50, -1, 50);
						} else if (state_ == 9) {
							apdat_.DrawSebScale (g, bex, 46, 480, 100, apdat_.resBattleField_.seb [ 0 ], 0, 0, 50, -1, 50);

							int a = frame_ * 12;
							if (a > 255) {
								a = 255;
							}

							g.SetColor (Graphics.GetColorOfRGB (4, 23, 60));
							g.SetRenderMode (1, a, 255 - a);
							g.FillRect (bex, 46, 480, 100);
							g.SetRenderMode (0, 255, 0);

						} else if (state_ == 3) {
							apdat_.resBattleField_.DrawSeb (g, bex, 46, 0);
							int a = 255 - frame_ * 12;
							if (a > 0) {
								g.SetColor (Graphics.GetColorOfRGB (4, 23, 60));
								g.SetRenderMode (1, a, 255 - a);
								g.FillRect (bex, 46, 240, 100);
								g.SetRenderMode (0, 255, 0);
							}

						}
						// bx counts the width covered so far, and bex moves one tile further left.
						bx += be;
						bex -= be;
					
					}
					bx = 0;
					// The first right tile starts where the centre image ends: 360 for the scaled
					// field and 240 for the unscaled one.
					bex = ( state_ != 3 ? 480 - 240 / 2 : 240 );
					while (bx < end) {
						if (state_ == 6 || state_ == 7 || state_ == 8) {
							apdat_.DrawSebScale (g, bex, 46, 480, 100, apdat_.resBattleField_.seb [ 0 ], 0, 0, 50, -1, 50);
						} else if (state_ == 9) {
							apdat_.DrawSebScale (g, bex, 46, 480, 100, apdat_.resBattleField_.seb [ 0 ], 0, 0, 50, -1, 50);

							int a = frame_ * 12;
							if (a > 255) {
								a = 255;
							}

							g.SetColor (Graphics.GetColorOfRGB (4, 23, 60));
							g.SetRenderMode (1, a, 255 - a);
							g.FillRect (bex, 46, 480, 100);
							g.SetRenderMode (0, 255, 0);

						} else if (state_ == 3) {
							apdat_.resBattleField_.DrawSeb (g, bex, 46, 0);
							int a = 255 - frame_ * 12;
							if (a > 0) {
								g.SetColor (Graphics.GetColorOfRGB (4, 23, 60));
								g.SetRenderMode (1, a, 255 - a);
								g.FillRect (bex, 46, 240, 100);
								g.SetRenderMode (0, 255, 0);
							}

						}
						bx += be;
						bex += be;
					}
				}
				err = 12;

				// Clip state is cleared on both the sprite class and the graphics object before
				// the object pass.
				Seb.ClearClip ();
				g.ClearClip ();

				err = 13;
				// The sort queue is emptied before this frame's InsertGameObject calls. State 9
				// queues nothing, so it draws no sorted objects.
				ClearZSortObjects ();
				err = 14;
				if (state_ == 3) {


					// BATTLE_OFS_X/Y translate battle coordinates of humans, bullets and effects
					// into the 240 area.
					int wxo = BATTLE_OFS_X;
					int wyo = BATTLE_OFS_Y;

					err = 15;
					for (int i = 0; i < apdat_.humans_.Size (); i++) {
						Human h = ( Human )apdat_.humans_.ElementAt (i);
						err = 16;
						h.RecordPosition ();
					
						err = 17;
						int dx = h.GetDrawX ();
						int dy = h.GetDrawY ();
					
						ResourceManager rm = h.GetResource ();
						int seb = h.GetSeb ();


						err = 18;
						int wt = 0;
						// wt is 0 for the player side and 1 when type_ is 1, matching the layer
						// rules in the comments below.
						if (h.type_ == 1) {
							wt = 1;
						}
						bool muteki = false;
						bool kougeki = false;
						// A positive defence or offence enchant adds an aura object of type 7,
						// from resBattle_ seb 1 or seb 0. The depth is 2 above or 2 below the
						// human's, and the defence aura is shifted horizontally by fn.
						if (h.GetEnchantDefenceRatio () > 0) {
							muteki = true;
						}
						if (h.GetEnchantOffenceRatio () > 0) {
							kougeki = true;
						}

						err = 19;
						Seb ps = rm.seb [ seb ];

						// The human's frame counter wraps over the sprite's frame count to pick
						// the current frame.
						int sf = h.frame_ % (rm.seb [ seb ].GetMaxFrame ());
						int[][] sd = ps.GetSprites (sf);

						err = 20;
						// fn is a facing sign: 1 for the player side and -1 for the enemy, negated
						// while escaping. It is used only for the 5 px defence-aura offset.
						int fn = 1;
						if (h.type_ == 1) {
							fn = -1;
						}
						if (h.escape_) {
							fn = -fn;
						}

					
						if (muteki) {
							InsertGameObject (7, i, dy + wyo + 2, 1, frame_ % apdat_.resBattle_.seb [ 1 ].GetMaxFrame (), dx + wxo + 5 * fn, dy + wyo - 5);
						}
						if (kougeki) {
							InsertGameObject (7, i, dy + wyo - 2, 0, frame_ % apdat_.resBattle_.seb [ 0 ].GetMaxFrame (), dx + wxo, dy + wyo);
						}

						err = 21;
						int fm = sd.Length;
						// The scan runs from the last sprite part backwards and stops at the first
						// part whose layer counts as lower. fm becomes one past that index, or
						// stays sd.Length when none is found. Example, player with layers [2,4,1]:
						// j = 2 has layer 1, which is not lower; j = 1 has layer 4 >= 3, so fm =
						// 2.
						for (int j = sd.Length - 1; j >= 0; j--) {
							int layer = sd [ j ] [ 1 ];
						
							bool break1 = false;
							if (layer == 0) {
								break1 = true;
							} else {
								if (wt == 0) {
									// ﾌﾟﾚｲﾔｰのとき下層は4,5
									if (layer >= 3) {
										break1 = true;
									}
								} else {
									// 敵のとき下層は5
									if (layer == 1) {
										break1 = true;
									}
								}
							}
							if (break1) {
								fm = j + 1;
								break;
							}

						}
						err = 22;

						// The test reads brect as x, y, width, height and keeps only boxes that
						// overlap x from -ww to -ww + VIEW_W (the whole view width) and y from 0
						// to 240.
						int[] brect = apdat_.GetBRectSeb (ps, dx + wxo, dy + wyo, sf);

						if (0 - ww <= brect [ 0 ] + brect [ 2 ] && 0 <= brect [ 1 ] + brect [ 3 ]
							&& 0 - ww + VIEW_W >= brect [ 0 ] && 240 >= brect [ 1 ]) {
							// 画面外なら描画しない

							if (fm == sd.Length) {
								// 全て上層
								err = 23;
								InsertGameObject (1, i, dy + wyo - 2, seb, sf, dx + wxo, dy + wyo);
								err = 24;
							} else {
								err = 25;
								// 中層あり

								// 下層と中層を入れる
								InsertGameObject (GOBJTYPE_HUMAN_LAYER, i, dy + wyo - 2, 0 | ( fm << 16 ) | seb, sf, dx + wxo, dy + wyo);
								// The sprite is split into two queued objects: parts [0, fm) at
								// depth - 2 and parts [fm, end) at depth + 3. The third argument
								// packs the seb number in the low 16 bits, the part count in bits
								// 16-23 and the start index from bit 24. For seb 5, fm 2 and 3
								// parts, that gives 0x00020005 and 0x02010005.
								InsertGameObject (GOBJTYPE_HUMAN_LAYER, i, dy + wyo + 3, ( fm << 24 ) | ( sd.Length - fm ) << 16 | seb, sf, dx + wxo, dy + wyo);
								err = 26;
							}
							err = 27;

							// fukidashiNo_ of -1 means no speech balloon; a balloon is drawn 16 px
							// above the human's height h_, with a large +60 depth offset.
							if (h.fukidashiNo_ != -1) {
								InsertGameObject (0, i, dy + wyo + 60, 8, h.fukidashiNo_, dx + wxo, dy - 16 - ( int )(h.h_) + wyo);
							}
							err = 28;
							// Only humans that are not escaping get a type 9 object.
							if (!h.escape_) {
								InsertGameObject (9, i, dy + wyo - 1, 0, 0, dx + wxo, dy + wyo);
							}
							err = 29;

							// useSkillTime_ advances once per draw and is passed as the object's
							// second argument. After it passes 16, useSkill_ is cleared, so this
							// drawing code itself ends the skill icon's display.
							if (h.useSkill_ != -1) {
								InsertGameObject (7, h.useSkillTime_, dy + wyo + 5, 11, apdat_.skillData_ [ h.useSkill_ ].type_, dx + wxo, dy - 25 - ( int )(h.h_) + wyo);
								++h.useSkillTime_;
							
								if (h.useSkillTime_ > 16) {
									h.useSkill_ = -1;
								}
							}
						
					
						}
						
					}

					err = 30;
					// A bullet is sorted by its ground position dy but drawn at dy - height_. Its
					// shadow is a 1 px line at ground level, drawn immediately rather than queued,
					// so it lands before every sorted object.
					for (int i = 0; i < apdat_.bullets_.Size (); i++) {
						Bullet bullet = ( Bullet )apdat_.bullets_.ElementAt (i);
						err = 31;
					
						BulletData bd = apdat_.bulletData_ [ bullet.model_ ];
					
						err = 32;
						int dx = ( int )bullet.x_ + wxo;
						int dy = ( int )bullet.y_ + wyo;
					
						// Elements 6 and 4 of this sprite entry supply the shadow's x offset and
						// width.
						int[] s = apdat_.resBullet_.seb [ bd.resource_ ].GetSprite (bullet.frame_, 0);
					
					
						InsertGameObject (GOBJTYPE_BULLET, i, dy, bd.resource_, bullet.frame_, dx, dy - ( int )bullet.height_);
						if (bd.shadow_) {
							g.SetColor (Graphics.GetColorOfRGB (30, 60, 30));
							g.FillRect (dx + s [ 6 ], dy, s [ 4 ], 1);
						}
					}
					err = 33;
					// Only effect entries of kind 5 are queued. [1] and [2] are an offset, [3] and
					// [4] are passed through, [6] is the depth, and [5] is either -1 or the id of
					// a human whose position is added. If that human is not found, the effect is
					// skipped this frame.
					for (int i = 0; i < apdat_.effect_.Size (); i++) {
						int[] eff = ( int[] )apdat_.effect_.ElementAt (i);
						if (eff [ 0 ] == 5) {
							int dx = eff [ 1 ] + wxo;
							int dy = eff [ 2 ] + wyo;
						
							if (eff [ 5 ] != -1) {
								bool found = false;
								for (int c = 0; c < apdat_.humans_.Size (); c++) {
									Human h = ( Human )apdat_.humans_.ElementAt (c);
									if (h.id_ != eff [ 5 ]) {
										continue;
									}
									dx += ( int )h.x_;
									dy += ( int )h.y_;
									found = true;
									break;
								}
								if (!found) {
									continue;
								}
							}
							InsertGameObject (7, i, eff [ 6 ] + wyo, eff [ 3 ], eff [ 4 ], dx, dy);
						}
					}

					err = 1034;
					// Sorting comes before drawing. DrawEffect then draws over the sorted objects,
					// with the battle offset negated.
					Zsort (0);

					err = 1035;
					DrawZSortObjects (g);


					err = 34;
					apdat_.DrawEffect (g, 0 - wxo, 0 - wyo);
					err = 35;

					// The banner shows when either force is empty. wt becomes 1 when soldierForce_
					// is empty, but if both are empty the enemy check runs last and sets it back
					// to 0.
					bool gen = ( apdat_.soldierForce_.Size () == 0 || apdat_.enemyForce_.Size () == 0 );

					if (gen) {
					
						int wt = 0;
						if (apdat_.soldierForce_.Size () == 0) {
							wt = 1;
						}
						if (apdat_.enemyForce_.Size () == 0) {
							wt = 0;
						}

						// The banner's y eases from just above the top of the view (-24, corrected
						// for the current origin) toward 100 as battleResultFrame_ advances.
						int gy = Graph.Easing (-24 - g.GetOriginY (), 100, 20, battleResultFrame_, 100);
						g.SetColor (Graphics.GetColorOfRGB (255, 255, 255));
					
						// The banner is always visible before frame 20 and from frame 40 on; in
						// between it blinks, hidden on frames 25-29 and 35-39.
						if (battleResultFrame_ < 20 || battleResultFrame_ >= 40 || ( battleResultFrame_ % 10 ) < 5) {

							apdat_.resGame_.DrawSeb (g, 120, gy, 15, wt);
						}
					
					}

					err = 36;
					// The side frame pieces are drawn last, at -160 and 240, so they cover
					// whatever overhangs the 240 area.
					if (VIEW_W > 240) {
						apdat_.resBattle_.DrawSeb (g, -160, -46, 12, 0);
						apdat_.resBattle_.DrawSeb (g, 240, -46, 12, 1);

					}

				} else // end battle
			if (state_ == 6 || state_ == 7) {
				
					int xofs = 15;
					// Cells are laid out from the right: px = label2x - (row * 15 + column * 50),
					// and each row sits 24 px higher. With 3 rows label2x is 205, so row 1, column
					// 2 is at x 90.
					int label2x = 175 + ranksEdit_.Length * 10;

					err = 37;

					for (int i = 0; i < ranksEdit_.Length; i++) {
						for (int j = 0; j < ranksEdit_ [ i ].Length; j++) {
							int px = label2x - (i * xofs + j * 50);
							int py = BATTLE_OFS_Y - i * 24 - 5;

							int[] attackColors = null;
							// The selected cell's marker is blue and the others are orange; empty
							// slots still get a marker.
							if (ranksEditX_ == j && ranksEditY_ == i) {
							
								attackColors = new int[]{
								        	Graphics.GetColorOfRGB (0, 93, 231),
								        	Graphics.GetColorOfRGB (68, 177, 255)
								};
							
							} else {
							
								attackColors = new int[]{
								        	Graphics.GetColorOfRGB (231, 93, 0),
								        	Graphics.GetColorOfRGB (255, 177, 68)
								};
							
							}
							g.SetColor (attackColors [ 0 ]);

							g.DrawRect (px - 15, py - 4, 29, 4);
							g.SetColor (attackColors [ 1 ]);

							g.DrawRect (px - 15 + 1, py - 4 + 1, 27, 2);

							if (ranksEdit_ [ i ] [ j ] == null) {
								continue;
							}
							Human h = ranksEdit_ [ i ] [ j ];

							// A formation member is queued with its index in humans_ and sprite
							// frame 0.
							InsertGameObject (1, apdat_.humans_.IndexOf (h), py, h.GetSeb (), 0, px, py);

						}
					
					}
					err = 38;
					// A full-view drag region with id 27 is registered each frame, before the
					// command regions.
					surface.GameView.AddTouch (g, 27, 0, 0, VIEW_W, VIEW_H, 0, TouchOption.Drag (1, 1));
					Zsort (0);
					DrawZSortObjects (g);

					if (VIEW_W > 240) {
						apdat_.resBattle_.DrawSeb (g, -160, -46, 12, 0);
						apdat_.resBattle_.DrawSeb (g, 240, -46, 12, 1);
					}

					err = 39;
					// ranksEditDrag_ holds column [0] and row [1]. A fixed cursor marks the drag
					// source, while the selection cursor below bobs by frame_ / 2 % 8, cycling 0
					// to 7 px every 16 frames.
					if (ranksEditDrag_ != null) {
						int px = label2x - (ranksEditDrag_ [ 1 ] * xofs + ranksEditDrag_ [ 0 ] * 50);
						int py = BATTLE_OFS_Y - ranksEditDrag_ [ 1 ] * 24 - 20 + 10;
						apdat_.resCom_.DrawSeb (g, px, py, 75);
					}
					err = 40;

					// ranksEditY_ equal to ranksEdit_.Length means the cursor is on the command
					// row. The grid cursor is then hidden, and ranksCmd_ 0 to 2 picks the
					// highlighted command.
					if (ranksEditY_ < ranksEdit_.Length) {
						int px = label2x - (ranksEditY_ * xofs + ranksEditX_ * 50);
						int py = BATTLE_OFS_Y - ranksEditY_ * 24 - 20 + frame_ / 2 % 8;
						apdat_.resCom_.DrawSeb (g, px, py, 75);
					}

					// ステータス描画
					int baseY = 178;
					int stx1 = 30;
					int sty = baseY + 5;
					int stx3 = stx1 + 130;
				
					err = 41;
					g.SetColor (Graphics.GetColorOfRGB (255, 255, 255));

					apdat_.DrawCommand (g, "ﾚﾍﾞﾙｱｯﾌﾟ", 40, 150, 2, ranksEditY_ == ranksEdit_.Length && ranksCmd_ == 0, 2, ranksEditY_ == ranksEdit_.Length && ranksCmd_ == 0, this, frame_, LF("10,,+1"));

					if (ranksEditDrag_ == null) {
						// Each command's touch value packs bit 17 (131072), the row count shifted
						// by 8 and the command index; 3 rows and command 2 give 0x20302. Command
						// regions exist only while nothing is being dragged.
						surface.GameView.AddTouch (g, 2, 0, 155, 80, 30, ( ranksEdit_.Length << 8 ) | 131072 | 0);
					}

					apdat_.DrawCommand (g, "装備変更 ", 120, 150, 2, ranksEditY_ == ranksEdit_.Length && ranksCmd_ == 1, 2, ranksEditY_ == ranksEdit_.Length && ranksCmd_ == 1, this, frame_, LF("10,,+1"));
					
					if (ranksEditDrag_ == null) {
						surface.GameView.AddTouch (g, 2, 80, 155, 80, 30, ( ranksEdit_.Length << 8 ) | 131072 | 1);
					}

					apdat_.DrawCommand (g, "戦闘開始", 200, 150, 2, ranksEditY_ == ranksEdit_.Length && ranksCmd_ == 2, 2, ranksEditY_ == ranksEdit_.Length && ranksCmd_ == 2, this, frame_, LF("10,,+1"));
					
					if (ranksEditDrag_ == null) {
						surface.GameView.AddTouch (g, 2, 160, 155, 80, 30, ( ranksEdit_.Length << 8 ) | 131072 | 2);
					}

					// The status panel has three rows 16 px apart starting at y 183. Labels sit at
					// x 30 and 160, with values at 60 and at 208 (alignment 4).
					if (ranksEditY_ < ranksEdit_.Length && ranksEdit_ [ ranksEditY_ ] [ ranksEditX_ ] != null) {
						Human h = ranksEdit_ [ ranksEditY_ ] [ ranksEditX_ ];
						Character c = h.GetCharacter ();

						g.SetColor (Graphics.GetColorOfRGB (60, 100, 200));
						g.DrawString (LF ("10,-16,+1"), "名前", stx1, sty);
						g.SetColor (Graphics.GetColorOfRGB (255, 255, 255));
						g.DrawString (LF ("10,-10,+1"), c.name_, stx1 + 24 + 6, sty);

						g.SetColor (Graphics.GetColorOfRGB (60, 100, 200));
						g.DrawString (LF ("10,-8,+1"), "体力", stx3, sty);
						g.SetColor (Graphics.GetColorOfRGB (255, 255, 255));
						g.DrawString (LF ("10,+16,+1"), java.lang.JString.ValueOf (c.hp_), stx3 + 48, sty, 4);
						// 2段目
						sty += 16;

						g.SetColor (Graphics.GetColorOfRGB (60, 100, 200));
						g.DrawString (LF ("10,-16,+1"), "ｽｷﾙ", stx1 + 3, sty);
						string skill = "-------";
						if (c.GetSkill() != -1) {
							skill = apdat_.skillData_ [ c.GetSkill () ].name_;
						}
						g.SetColor (Graphics.GetColorOfRGB (255, 255, 255));
						g.DrawString (LF ("10,-10,+1"), skill, stx1 + 24 + 6, sty);

						g.SetColor (Graphics.GetColorOfRGB (60, 100, 200));
						g.DrawString (LF ("10,-8,+1"), "攻撃", stx3, sty);
						g.SetColor (Graphics.GetColorOfRGB (255, 255, 255));
						g.DrawString (LF ("10,+16,+1"), java.lang.JString.ValueOf (c.GetOffence ()), stx3 + 48, sty, 4);

						// ３段目
						sty += 16;

						// The capture row appears only when the equipped armour's data_[3] is
						// positive, and shows unused or used according to captured_.
						if (c.armor_ != -1 && apdat_.itemData_ [ c.armor_ ].data_ [ 3 ] > 0) {
							g.SetColor (Graphics.GetColorOfRGB (60, 100, 200));
							g.DrawString (LF ("10,-16,+1"), "捕獲", stx1 + 3, sty);
							g.SetColor (Graphics.GetColorOfRGB (60, 200, 100));
							g.DrawString (LF ("10,,+1"), !c.captured_ ? "未使用" : "使用済み", stx1 + 24 + 6, sty);
						}

						g.SetColor (Graphics.GetColorOfRGB (60, 100, 200));
						g.DrawString (LF ("10,-8,+1"), "防御", stx3, sty);
						g.SetColor (Graphics.GetColorOfRGB (255, 255, 255));
						g.DrawString (LF ("10,+16,+1"), java.lang.JString.ValueOf (c.GetDefense ()), stx3 + 48, sty, 4);
					} else {
						g.SetColor (Graphics.GetColorOfRGB (255, 255, 255));
					}

					// The move prompt names the character through dragHuman_.characterIndex_ into
					// characters_.
					if (dragHuman_ != null && ranksEditDrag_ != null) {
						string msg = LT ("<0>さんをどこに移動しますか");
						msg = StringUtil.Replace (msg, "<0>", apdat_.characters_ [ dragHuman_.characterIndex_ ].name_);
						g.SetColor (Graphics.GetColorOfRGB (255, 255, 255));
						g.DrawString (msg, 240 / 2, 24, 2);
					}

					err = 42;
				
				} else if (state_ == 8) {
					err = 43;

					int xofs = 15;
					// Enemy cells run rightward from xofs2, which moves 50 px per scroll step.
					// Each cell registers touch id 6, packing 131072, the row shifted by 8 and the
					// column.
					int xofs2 = 100 - ranksEnemyScroll_ * 50;

					for (int i = 0; i < ranksEnemy_.Length; i++) {
						for (int j = 0; j < ranksEnemy_ [ i ].Length; j++) {
							int px = xofs2 + (i * xofs + j * 50);
							int py = BATTLE_OFS_Y - i * 24 - 5;

							surface.GameView.AddTouch (g, 6, px - 25, py - 22, 50, 24, 131072 | ( i << 8 ) | j);

							int[] attackColors = null;

							if (ranksEnemyX_ == j && ranksEnemyY_ == i) {
							
								attackColors = new int[]{
								        	Graphics.GetColorOfRGB (0, 93, 231),
								        	Graphics.GetColorOfRGB (68, 177, 255)
								};
							
							} else {
							
								attackColors = new int[]{
								        	Graphics.GetColorOfRGB (231, 93, 0),
								        	Graphics.GetColorOfRGB (255, 177, 68)
								};
							
							}

							g.SetColor (attackColors [ 0 ]);

							g.DrawRect (px - 15, py - 4, 29, 4);
							g.SetColor (attackColors [ 1 ]);

							g.DrawRect (px - 15 + 1, py - 4 + 1, 27, 2);

							if (ranksEnemy_ [ i ] [ j ] == null) {
								continue;
							}
							Human h = ranksEnemy_ [ i ] [ j ];

							InsertGameObject (1, apdat_.humans_.IndexOf (h), py, h.GetSeb (), 0, px, py);

						}
					
					}
					err = 44;
					Zsort (0);
					DrawZSortObjects (g);

					err = 45;
					if (VIEW_W > 240) {
						apdat_.resBattle_.DrawSeb (g, -160, -46, 12, 0);
						apdat_.resBattle_.DrawSeb (g, 240, -46, 12, 1);
					}

					int p1x = xofs2 + (ranksEnemyY_ * xofs + ranksEnemyX_ * 50);
					// Same bobbing cursor as the editor, raised a further 5 px.
					int p1y = BATTLE_OFS_Y - ranksEnemyY_ * 24 - 20 + frame_ / 2 % 8 - 5;
					apdat_.resCom_.DrawSeb (g, p1x, p1y, 75);

					// ステータス描画
					int baseY = 178;
					int stx1 = 30;
					int sty = baseY + 5;
					int stx3 = stx1 + 130;

					err = 46;
					if (ranksEnemy_ [ ranksEnemyY_ ] [ ranksEnemyX_ ] != null) {
						Human h = ranksEnemy_ [ ranksEnemyY_ ] [ ranksEnemyX_ ];
						Character c = h.GetCharacter ();

						g.SetColor (Graphics.GetColorOfRGB (60, 100, 200));
						g.DrawString (LF ("10,-16,+1"), "名前", stx1, sty);
						g.SetColor (Graphics.GetColorOfRGB (255, 255, 255));
						g.DrawString (LF ("10,-10,+1"), c.name_, stx1 + 24 + 6, sty);

						g.SetColor (Graphics.GetColorOfRGB (60, 100, 200));
						g.DrawString (LF ("10,-8,+1"), "体力", stx3, sty);
						g.SetColor (Graphics.GetColorOfRGB (255, 255, 255));
						g.DrawString (LF ("10,+16,+1"), java.lang.JString.ValueOf (c.hp_), stx3 + 48, sty, 4);
						// 2段目
						sty += 16;

						g.SetColor (Graphics.GetColorOfRGB (60, 100, 200));
						g.DrawString (LF ("10,-16,+1"), "ｽｷﾙ", stx1 + 3, sty);
						string skill = "-------";
						if (c.GetSkill() != -1) {
							skill = apdat_.skillData_ [ c.GetSkill () ].name_;
						}
						g.SetColor (Graphics.GetColorOfRGB (255, 255, 255));
						g.DrawString (LF ("10,-10,+1"), skill, stx1 + 24 + 6, sty);

						g.SetColor (Graphics.GetColorOfRGB (60, 100, 200));
						g.DrawString (LF ("10,-8,+1"), "攻撃", stx3, sty);
						g.SetColor (Graphics.GetColorOfRGB (255, 255, 255));
						g.DrawString (LF ("10,+16,+1"), java.lang.JString.ValueOf (c.GetOffence ()), stx3 + 48, sty, 4);

						// ３段目
						sty += 16;

						// The third row shows a captured mark when capture_ names a character for
						// which CheckResident holds; otherwise it shows size, indexing a two-entry
						// small/large array with size_.
						if (c.capture_ != -1 && apdat_.characters_ [ c.capture_ ].CheckResident ()) {
						
							g.SetColor (Graphics.GetColorOfRGB (60, 200, 100));
							g.DrawString (LF ("10,-16,+1"), "捕獲済み", stx1 + 3, sty);
						
						} else {
							g.SetColor (Graphics.GetColorOfRGB (60, 100, 200));
							g.DrawString (LF ("10,-16,+1"), "ｻｲｽﾞ", stx1 + 3, sty);

							string[] dt = new string[]{ "小型", "大型" };
							g.SetColor (Graphics.GetColorOfRGB (255, 255, 255));
							g.DrawString (LF ("10,-10,+1"), dt [ c.size_ ], stx1 + 24 + 6, sty);
						}
						g.SetColor (Graphics.GetColorOfRGB (60, 100, 200));
						g.DrawString (LF ("10,-8,+1"), "防御", stx3, sty);
						g.SetColor (Graphics.GetColorOfRGB (255, 255, 255));
						g.DrawString (LF ("10,+16,+1"), java.lang.JString.ValueOf (c.GetDefense ()), stx3 + 48, sty, 4);
					}

					err = 47;
					// The origin is reset to 0,0 while the slider region is registered, with the
					// saved origin added by hand, and restored right after. The slider gets the
					// enemy column count, and 786432 is passed both as its value and in its
					// options.
					int xofs3 = g.GetOriginX ();
					int yofs3 = g.GetOriginY ();
					g.SetOrigin (0, 0);
					surface.GameView.AddTouch (g, 28, xofs3 + 5, yofs3 + 174, 230, 3, 786432, TouchOption.Create (new int[]{ranksEnemy_ [ 0 ].Length, 1, 786432}));
					g.SetOrigin (xofs3, yofs3);

				} else if (state_ == 9) {
					// State 9 draws only the side frame pieces here; its field fade was drawn
					// above.
					if (VIEW_W > 240) {
						apdat_.resBattle_.DrawSeb (g, -160, -46, 12, 0);
						apdat_.resBattle_.DrawSeb (g, 240, -46, 12, 1);
					}

				}
				err = 48;
				
			}catch(System.Exception e){
				
				// Any failure is rethrown with the original exception text and the last err
				// marker.
				throw new System.Exception( "(DRAW EXCEPTION=" + e + ",err=" + err + ")" );
			
			}finally{
				// The saved sizes are restored on every path, including after a rethrow.
				VIEW_W = oldGameWidth;
				VIEW_H = oldGameHeight;
			}
		} // end BattleDraw()
	}
}
