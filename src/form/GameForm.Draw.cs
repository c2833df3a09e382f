/*
 * Handles the cursor and drawing side of the game form. MoveCursor turns held direction keys, taps
 * near the view edges, or leftover touch-fling speed into a step for the cursor (kept in the save
 * ints) or for the camera (camX_, camY_), and runs the cursor-hide countdown.
 * UpdateOffscreenTopBar paints the top bar from the save data: date, season icon, time-of-day
 * marker and money. DrawMapChip draws the map chips under dimming and quality rules, and Draw
 * refreshes the view size and clamps the scale before handing off to DrawScreen.
 */
using kairo.unity;
using kairo.unity.m3d4.util3d;
using kairo.unity.ui;
using kairo.unity.util;
using kairo.common;
using java.lang;
using java.util;
using kairo.common.cfg;
using main;
using data;
using game;

namespace form 
{
	public partial class GameForm : MyFormBase {
		public bool MoveCursor() {
			int dx = 0, dy = 0;
			int step, diagStep;
			// Step size grows with the number of consecutive calls a key has moved the cursor: 3
			// (diagonal 4) for the first 3, 6 (8) up to 20, then 12 (10).
			if( cursorPressCnt_<=3 ) {
				step = 3;
				diagStep = 4;
			} else if( cursorPressCnt_<=20 ) {
				step = 6;
				diagStep = 8;
			} else {
				step = 12;
				diagStep = 10;
			}
			bool up = canvas_.CheckKeyState( Canvas.KEY_UP );
			bool down = canvas_.CheckKeyState( Canvas.KEY_DOWN );
			bool left = canvas_.CheckKeyState( Canvas.KEY_LEFT );
			bool right = canvas_.CheckKeyState( Canvas.KEY_RIGHT );
			bool edgeScroll = false;
			// Touch edge-scrolling applies only when no direction key is held and only in the
			// build, demolish and road states.
			if( !up && !down && !left && !right ) {
				if( state_==STATE_BUILD || state_==STATE_DESTRUCT || state_==STATE_BUILD_ROAD ) {
					if( view_.CheckFirstTouch(Canvas.KEY_FIRE) && !isBuildTrack_ && touchBuildDrag_ ) {
						int touchX, touchY, areaW, areaH;
						touchX = view_.lastTouchX;
						touchY = view_.lastTouchY;
						areaW = VIEW_W;
						// Edge zones are one VIEW_Y wide at the left, right and bottom and two
						// VIEW_Y tall at the top; e.g. with VIEW_Y 20 and VIEW_H 300, areaH is 282
						// and a touch below y 282 scrolls down.
						areaH = VIEW_H-(VIEW_Y-2);
						if( touchY<VIEW_Y*2 ) {
							up = true;
						}
						if( touchX>0+areaW-VIEW_Y ) {
							right = true;
						}
						if( touchY>VIEW_Y+areaH-VIEW_Y ) {
							down = true;
						}
						if( touchX<VIEW_Y ) {
							left = true;
						}
						edgeScroll = up || right || down || left;
					}
				}
			}
			// Diagonals are checked before single directions and move the full diagStep sideways
			// but half of it vertically, e.g. diagStep 8 with right and up gives (8, -4).
			if( right && up!=false ) {
				dx = diagStep/1;
				dy = -diagStep/2;
			} else if( right && down!=false ) {
				dx = diagStep/1;
				dy = diagStep/2;
			} else if( left && up!=false ) {
				dx = -diagStep/1;
				dy = -diagStep/2;
			} else if( left && down!=false ) {
				dx = -diagStep/1;
				dy = diagStep/2;
			} else if( up ) {
				dy = -step;
			} else if( down ) {
				dy = step;
			} else if( right ) {
				dx = step;
			} else if( left ) {
				dx = -step;
			}
			int prevX = apdat_.save_.ints[AppData.SAVEI_CURSOR_X];
			int prevY = apdat_.save_.ints[AppData.SAVEI_CURSOR_Y];
			// With no key step, the press counter restarts and any remaining fling speed is spent
			// instead.
			if( dx==0 && dy==0 ) {
				cursorPressCnt_ = 0;
				if( touchCameraSpeed_.GetX()!=0f || touchCameraSpeed_.GetZ()!=0f ) {
					// Speed is added to the fractional accumulator, then decays by 1.75 per call
					// and snaps to zero below 0.5, e.g. 3 → 1.71 → 0.98 → 0.56 → 0.32 → 0.
					touchCameraDecimal_.Add( touchCameraSpeed_ );
					touchCameraSpeed_.Set(touchCameraSpeed_.GetX()/1.75f,touchCameraSpeed_.GetY()/1.75f,touchCameraSpeed_.GetZ()/1.75f);
					if( JMath.Abs(touchCameraSpeed_.GetX())<0.5f ) {
						touchCameraSpeed_.SetX(0f);
					}
					if( JMath.Abs(touchCameraSpeed_.GetZ())<0.5f ) {
						touchCameraSpeed_.SetZ(0f);
					}
					// Only the whole part is applied and then subtracted, so the fraction carries
					// into later calls; the cast truncates toward zero, so -1.5 applies -1 and
					// keeps -0.5.
					dx = (int)touchCameraDecimal_.GetX();
					dy = (int)touchCameraDecimal_.GetZ();
					touchCameraDecimal_.Add(-dx,0,-dy);
					// In the build, demolish and road states the fling moves the cursor; in other
					// states it pans the camera.
					if( state_==STATE_BUILD || state_==STATE_DESTRUCT || state_==STATE_BUILD_ROAD ) {
						SetCursor( apdat_.save_.ints[AppData.SAVEI_CURSOR_X]+dx, apdat_.save_.ints[AppData.SAVEI_CURSOR_Y]+dy );
					} else {
						SetCameraPosition( camX_+dx, camY_+dy );
					}
					// Once the fling has stopped, the hide countdown is refilled; while it is
					// still moving in state main or state 5, the countdown is zeroed.
					if( touchCameraSpeed_.GetX()==0f && touchCameraSpeed_.GetZ()==0f ) {
						cursorHideWait_ = CURSOR_HIDE_WAIT;
					} else if( state_==STATE_MAIN || state_==5 ) {
						cursorHideWait_ = 0;
					}
					// A fling step reports true even if the cursor did not change.
					return true;
				}
			} else {
				cursorPressCnt_++;
				// Edge scrolling writes the cursor and camera directly. The cursor is clamped to
				// the map view minus 6, and the camera is clamped so the screen stays inside the
				// map view. For Y the maximum is applied last, so it wins when the map is shorter
				// than the screen.
				if( edgeScroll ) {
					Map map = apdat_.map_;
					int mapRight = map.viewX_+map.viewW_;
					int mapBottom = map.viewY_+map.viewH_;
					apdat_.save_.ints[AppData.SAVEI_CURSOR_X] = AppData.Clamp( apdat_.save_.ints[AppData.SAVEI_CURSOR_X]+dx, map.viewX_, mapRight-6 );
					apdat_.save_.ints[AppData.SAVEI_CURSOR_Y] = AppData.Clamp( apdat_.save_.ints[AppData.SAVEI_CURSOR_Y]+dy, map.viewY_, mapBottom-6 );
					camX_ = AppData.Clamp( camX_+dx, map.viewX_, mapRight-GetGameWidth() );
					camY_ = AppData.ClampMin( camY_+dy, map.viewY_ );
					camY_ = AppData.ClampMax( camY_, mapBottom-GetGameHeight() );
				} else {
					SetCursor( apdat_.save_.ints[AppData.SAVEI_CURSOR_X]+dx, apdat_.save_.ints[AppData.SAVEI_CURSOR_Y]+dy );
				}
				// A key step cancels any fling in progress.
				touchCameraSpeed_.Set(0f,0f,0f);
			}
			// Compares the saved cursor with its value on entry; a change refills the hide
			// countdown, otherwise the countdown drops by one and stops at 0.
			bool moved = prevX!=apdat_.save_.ints[AppData.SAVEI_CURSOR_X] || prevY!=apdat_.save_.ints[AppData.SAVEI_CURSOR_Y];
			if( moved ) {
				cursorHideWait_ = CURSOR_HIDE_WAIT;
				return moved;
			}
			cursorHideWait_ = AppData.ClampMin( cursorHideWait_-1, 0 );
			return moved;
		}

		private void Control() {

		}

		public void UpdateOffscreenTopBar( Graphics g ) {
			int[] sprite = apdat_.resCom_.seb[5].GetSprite( 0, 0 );
			Image image = apdat_.resCom_.img[sprite[1]];
			// バー背景描画
			g.DrawImage( image, 0f, 0f, 0, 0, 122, sprite[5] );
			// The middle of the bar is tiled from source column 122 in strips at least 1 wide and
			// never past the screen width; the last 7 columns come from the sprite's right edge.
			int x = 122;
			while( x<view_.GetGameWidth() ) {
				int w = AppData.Clamp( sprite[4]-7-122, 1, view_.GetGameWidth()-x );
				g.DrawImage( image, (float)x, 0f, 122, 0, w, sprite[5] );
				x += w;
			}
			g.DrawImage( image, (float)(view_.GetGameWidth()-7), 0f, sprite[4]-7, 0, 7, sprite[5] );
			Font font = g.GetFont();
			// Outside the Japanese layout, when the cached year was still below 100 (shown value)
			// and the shown year reaches 100, the cached values are reset to -1 and the whole bar
			// is repainted with a 26-column left part and a 2-column right edge.
			if( !MyFormBase.Jp() && offYear_!=apdat_.save_.ints[AppData.SAVEI_YEAR] &&
				offYear_+1<100 && 100<=apdat_.save_.ints[AppData.SAVEI_YEAR]+1 ) {
				offYear_ = -1;
				offMonth_ = -1;
				offHour_ = -1;
				offMoney_ = -1;
				offSeason_ = -1;
				g.DrawImage( image, 0f, 0f, 0, 0, 26, sprite[5] );
				x = 26;
				while( x<view_.GetGameWidth() ) {
					int w2 = AppData.Clamp( sprite[4]-2-26, 1, view_.GetGameWidth()-x );
					g.DrawImage( image, (float)x, 0f, 26, 0, w2, sprite[5] );
					x += w2;
				}
				g.DrawImage( image, (float)(view_.GetGameWidth()-2), 0f, sprite[4]-2, 0, 2, sprite[5] );
			}
			int moneyShift = 0;
			// Once the shown year is 100 or more outside the Japanese layout, the money backdrop
			// is drawn 10 narrower and starts 10 further right.
			if( !MyFormBase.Jp() && 100<=apdat_.save_.ints[AppData.SAVEI_YEAR]+1 ) {
				moneyShift = 10;
			}
			// Covers the date area with the bar's own pixels before the season icon and date text
			// are drawn.
			g.DrawImage( image, 4f, 4f, 4, 4, 122, 16 );
			apdat_.resCom_.seb[AppData.RESCOM_SEB_SEASON].DrawFrame( g, 3f, 3f, apdat_.resCom_.img, apdat_.GetSeason(apdat_.save_.ints[AppData.SAVEI_MONTH]), -1 );
			g.SetColor( Graphics.GetColorOfRGB(30,8,146) );
			string dateText = MyFormBase.LT( "<0>年<1>月<2>週",
				StringUtil.FormatString( JString.ValueOf(apdat_.save_.ints[AppData.SAVEI_YEAR]+1), 2, ' ' )+"\t"+
				StringUtil.FormatString( JString.ValueOf(apdat_.save_.ints[AppData.SAVEI_MONTH]+1), 2, ' ', false )+"\t"+
				JString.ValueOf(apdat_.save_.ints[AppData.SAVEI_WEEK]+1) );
			g.DrawString( dateText, 104f, 6f, 4 );
			// The marker's y position comes from integer math, so time 0 gives y 4 and time 43200
			// gives 7*43200/86400 = 3, then 5+3*2-1 = 10.
			apdat_.resCom_.DrawSeb( g, 109f, (float)(5+7*apdat_.save_.ints[AppData.SAVEI_TIME]/86400*2-1), AppData.RESCOM_SEB_AMPM );
			g.DrawImage( image, (float)(view_.GetGameWidth()-7-100+moneyShift), 4f, 122, 4, 100-moneyShift, 16 );
			// Negative money is shown in red.
			if( apdat_.save_.lngs[AppData.SAVEL_MONEY]>=0 ) {
				g.SetColor( Graphics.GetColorOfRGB(30,8,146) );
			} else {
				g.SetColor( Graphics.GetColorOfRGB(200,0,0) );
			}
			string moneyText = MyFormBase.YEN( "万円", apdat_.save_.lngs[AppData.SAVEL_MONEY] );
			// Money text is right-aligned, ending 8 from the right edge of the screen.
			g.DrawString( moneyText, (float)(view_.GetGameWidth()-8-font.StringWidthF(moneyText)), 6f );
			
		}

		public void UpdateOffscreenBottomBar() {

		}
		public void DrawMapChip( Graphics g, int cx, int cy, int cw, int ch ) {
			MapChip[][] chips = apdat_.map_.mapchips_;
			// Turns the rectangle into 20-unit cells of bbViewList_, offset by bbViewOffset; e.g.
			// offset 0, cx 30 and cw 70 give startX 1 and countX (70/20)-1+1 = 3.
			int startX = (apdat_.map_.bbViewOffsetX_+cx)/20;
			int startY = (apdat_.map_.bbViewOffsetY_+cy-VIEW_Y)/20;
			int countX = (apdat_.map_.bbViewOffsetX_+cw)/20-startX+1;
			int countY = (apdat_.map_.bbViewOffsetY_+ch-VIEW_Y)/20-startY+1;
			Vector[][] viewList = apdat_.map_.bbViewList_;
			for( int i=0; i<countY; i++ ) {
				for( int j=0; j<countX; j++ ) {
					int bx = startX+j;
					int by = startY+i;
					// Cells outside the jagged bbViewList_ array are skipped.
					if( by>=0 && viewList.Length>by && bx>=0 && viewList[by].Length>bx ) {
						Vector list = viewList[by][bx];
						for( int k=0; k<list.Size(); k++ ) {
							MapChip mapChip = (MapChip)list.ElementAt( k );
							mapChip.draw_ = true;
						}
					}
				}
			}
			for( int l=0; l<chips.Length; l++ ) {
				for( int m=0; m<chips[l].Length; m++ ) {
					chips[l][m].draw_ = false;
					MapChip mapChip2 = chips[l][m];
					ChipModel model = mapChip2.GetModel();
					int drawX = mapChip2.drawX_;
					int drawY = mapChip2.drawY_;
					// GetBlockInfo takes the column first, then the row; a value of 0 means
					// nothing is drawn for that chip.
					int blockInfo = apdat_.map_.GetBlockInfo( m, l );
					if( blockInfo!=0 ) {
						if( !mapChip2.IsConstructing() ) {
							if( model!=null ) {
								ResourceManager chipResource = GetChipResource( model );
								Seb chipSeb = GetChipSeb( model );
								int[] bRectSeb = apdat_.GetBRectSeb( chipSeb, drawX, drawY, mapChip2.GetFrame() );
								// A chip is dimmed when its block info is 1 or it is not set in
								// findMapChips_. If either quality setting is 0, nothing is
								// dimmed.
								bool dim = blockInfo==1 || !apdat_.map_.findMapChips_[l][m];
								if( apdat_.save_.ints[AppData.SAVEI_QUALITY]==0 || apdat_.save_.ints[AppData.SAVEI_QUALITY2]==0 ) {
									dim = false;
								}
								if( dim ) {
									g.SetRenderMode( 0, 128, 0 );
								}
								// Chips without FLAG_DRAW still set and clear the render mode but
								// draw nothing.
								if( BitUtil.Check(model.flag_,ChipModel.FLAG_DRAW) ) {
									chipSeb.DrawFrame( g, (float)drawX, (float)drawY, chipResource.img, mapChip2.GetFrame(), -1 );
								}
								if( dim ) {
									// The render mode must go back to 255 here, or every later
									// draw would stay dimmed.
									g.SetRenderMode( 0, 255, 0 );
								}
							}
						}
						// At quality2 1, a base tile is drawn on chips at the grid's last row or
						// column and on chips whose lower or right neighbour has model id -1 or
						// block info 0. The tile is dimmed unless block info is 2.
						if( apdat_.save_.ints[AppData.SAVEI_QUALITY2]==1 ) {
							bool edge = l==chips.Length-1 || m==chips[l].Length-1;
							if( l+1<chips.Length ) {
								if( chips[l+1][m].GetModelId()==-1 || apdat_.map_.GetBlockInfo(m,l+1)==0 ) {
									edge = true;
								}
							}
							if( m+1<chips[l].Length ) {
								if( chips[l][m+1].GetModelId()==-1 || apdat_.map_.GetBlockInfo(m+1,l)==0 ) {
									edge = true;
								}
							}
							if( edge ) {
								int[] bRectSeb2 = apdat_.GetBRectSeb( apdat_.resGame_.seb[AppData.RESGAME_SEB_BASE00], drawX, drawY, 0 );
								if( blockInfo!=2 ) {
									g.SetRenderMode( 0, 128, 0 );
								}
								apdat_.resGame_.seb[AppData.RESGAME_SEB_BASE00].DrawFrame( g, (float)drawX, (float)drawY, apdat_.resGame_.img, 0, -1 );
								if( blockInfo!=2 ) {
									g.SetRenderMode( 0, 255, 0 );
								}
							}
						}
					}
				}
			}
		}

		public override void Draw( Graphics g ) {
			// The view sizes are refreshed every frame before any drawing reads them.
			VIEW_W = view_.GetGameWidth();
			VIEW_H = view_.GetGameHeight()-VIEW_Y;
			// errFunc_ is 2 while drawing and goes back to -1 after DrawScreen returns.
			errFunc_ = 2; errLine_ = 0;
			// SetScale runs only when scale_ falls outside the range from GetScaleMin to
			// GetScaleMax plus 40.
			int scale = AppData.Clamp( scale_, GetScaleMin(), GetScaleMax()+40 );
			if( scale!=scale_ ) {
				SetScale( scale );
			}
			DrawScreen( g );
			if( Config.DEBUG && Config.SHOW_FPS && Config.SHOW_DEBUG && !formMan_.IsPause() ) {
				g.SetColor( Graphics.GetColorOfRGB(255,0,0) );
			}
			errFunc_ = -1;
		}

		public void ResetOffscreenImage() {
			ResetOffscreen();
		}
	}
}
