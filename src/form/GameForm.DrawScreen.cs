/*
 * Renders one frame of the game form and holds the state helpers and explore-event handling it
 * relies on. DrawScreen hands battle states to BattleDraw and returns early; other states register
 * touch areas, optionally tile a background, copy the offscreen map into the view, then add
 * per-state overlays and a bottom bar with build or removal prompts whose cost turns red when it
 * exceeds save_.lngs[0]. In state 0 a strip shows progress of the first dispatch team, and popup
 * messages draw last, clipped above the bar or strip. ChangeState, GetPlantItem and
 * ExecuteExploreEvent update form, item and explore state used by that drawing.
 */
using System;
using kairo.unity.ui;
using kairo.unity.surface;
using kairo.unity.form;
using kairo.unity.graph;
using kairo.unity.util;
using java.lang;
using java.util;
using data;
using game;
using main;
namespace form
{
public partial class GameForm : MyFormBase
{
public void DrawScreen(kairo.unity.ui.Graphics g){
int[] cur;bool outMap;int i;int price;string tmp;
// The cell is read once; outMap marks a coordinate outside the map so later lookups into
// buildPermissions_ and mapchips_ can be skipped for it.
cur = GetCurCellLocation();
outMap = false;
if ( cur[0] < 0 || apdat_.map_.GetWidthNum() <= cur[0] ) {outMap = true;}
if ( cur[1] < 0 || apdat_.map_.GetHeightNum() <= cur[1] ) {outMap = true;}
bool drawPopup;
// While sceneMode_ is set, popup messages at the end of the method are not drawn.
drawPopup = !sceneMode_;
// These states draw the battle and return at once, so nothing below runs for them, including the
// final ClearClip.
if ( state_ == 3 || state_ == 6 || state_ == 7 || state_ == 8 || state_ == 9 ) {
BattleDraw(g);
return;
}
if ( state_ == 0 || state_ == 3 || state_ == 1 || state_ == 2 || state_ == 4 || state_ == 5 ) {
// While touch 17 is held, its area grows to a 2000-square region around the origin so a drag that
// leaves the view keeps being tracked.
if ( view_.CheckFirstTouch( 17 ) ) {
//ドラッグの最中
surface.GameView.AddTouch( g, 17, - 1000, - 1000, 2000, 2000,0, TouchOption.Drag(1, 1).Flag(40) );
}
else {
//通常時
surface.GameView.AddTouch( g, 17, 0, VIEW_Y, VIEW_W, VIEW_H,0, TouchOption.Drag(1, 1) );
}
if ( state_ == 0 ) {
//ゲーム画面の上
surface.GameView.AddTouch( g, 4, 0, - 200, VIEW_W, 234, 22, TouchOption.Create(32) );
}
// Linear filtering is turned off for the tiles and restored in finally even if drawing throws.
// Example: offX 570 gives mx 10, and columns start at mx%240 and step 120 px, at most six,
// stopping once a column reaches VIEW_W; each column stacks img[11] over img[12] 240 px lower.
if ( apdat_.save_.ints[40] == 1 ) {
bool t = canvas_.IsLinearFilterEnable();
canvas_.SetLinearFilterEnable(false);
try {
                int mx = ( offX - 510 ) / 6;
                int my = ( offY - 40 ) / 3;
                mx = AppData.ClampMax(mx, 0);
                my = AppData.ClampMax(my, 0);
                for ( i = 0; i < 6; i++ ) {
                    int dispX = mx % 240 + 120 * i;
                    int dispY = VIEW_Y + my;
                    if ( dispX >= VIEW_W ) {
                        break;
                    }
                    g.DrawImage( apdat_.resGame_.img[11], ( Single )( dispX),
                        ( Single )( dispY ) );
                    g.DrawImage( apdat_.resGame_.img[12], ( Single )( dispX ),
                        ( Single )( dispY + 240 ) );
                }
}
finally {
canvas_.SetLinearFilterEnable(t);
}
}
// errLine_ is updated as drawing proceeds, so its last value marks the latest step reached.
errLine_ = 4;
UpdateOffscreenTopBar( g );
errLine_ = 5;
if ( apdat_.offGameScreen_ != null ) {
g.DrawScaledImage( apdat_.offGameScreen_.Image, 0, 24, VIEW_W, VIEW_H, 0, VIEW_Y, GetGameWidth(), GetGameHeight() );
}
// Render mode is reset and the clip limited to the map area so the overlays below stay inside it
// until ClearClip.
g.SetRenderMode( 0, 255, 0 );
g.SetClip( 0, 24, VIEW_W, VIEW_H );
}
errLine_ = 35;
if(( state_ == 1 || state_ == 4 || state_ == 2 )) {
// Drag markers appear only during a build drag with no track being built; the frame counter climbs
// each frame, alpha stays 255 for 20 frames and then eases to 0 over the next 20 (frame 30 is
// halfway), after which nothing is drawn.
if ( view_.CheckFirstTouch( 17 ) && isBuildTrack_ == false && touchBuildDrag_ ) {
touchBuildDragFrame_++;
{
int alpha;
alpha = 255;
if ( touchBuildDragFrame_ > 20 ) {
alpha = Graph.Easing( 255, 0, 20, ( touchBuildDragFrame_ - 20 ), 0 );
}
if ( alpha > 0 ) {
g.SetRenderMode( 1, alpha );
int[] city;int[] iso_city;
city = GetCurCellLocation();
iso_city = apdat_.GetIsometric( city[0], city[1] );
// Cell position in screen pixels: isometric point plus a 20/10 offset, minus the camera, scaled by
// scale_ as a percent; iso x 300, camX_ 100, scale_ 150 gives (220)*150/100 = 330.
int px = ( iso_city[0] + 20 - camX_ ) * scale_ / 100;
int py = VIEW_Y + ( iso_city[1] + 10 - camY_ ) * scale_ / 100;
apdat_.resGame_.DrawSeb( g, ( Single )( px + 60 ), ( Single )( py - 30 ), 25, 0 );
apdat_.resGame_.DrawSeb( g, ( Single )( px + 60 ), ( Single )( py + 30 ), 25, 1 );
apdat_.resGame_.DrawSeb( g, ( Single )( px - 60 ), ( Single )( py + 30 ), 25, 2 );
apdat_.resGame_.DrawSeb( g, ( Single )( px - 60 - 2 ), ( Single )( py - 30 - 7 ), 25, 3 );
g.SetRenderMode();
}
}
//クリック矢印の表示
int lx = view_.lastTouchX;
int ly = view_.lastTouchY;
// Edge arrows appear when the last touch lies near an edge; VIEW_Y is used as the margin, so the
// bottom test reduces to ly > h.
int w = VIEW_W;
int h = VIEW_H - 22;
if ( ly < VIEW_Y + 24 ) {
apdat_.DrawSebScale( g, 0, VIEW_Y, apdat_.resGame_.seb[23], 0, w, - 1 );
apdat_.resGame_.DrawSeb( g, ( Single )( 0 + w / 2 ), ( Single )( VIEW_Y + 0 ), 24, 0 );
}
if ( lx > 0 + w - VIEW_Y ) {
apdat_.DrawSebScale( g, 0 + w, VIEW_Y, apdat_.resGame_.seb[23], 1, - 1, h );
apdat_.resGame_.DrawSeb( g, ( Single )( 0 + w ), ( Single )( VIEW_Y + h / 2 ), 24, 1 );
}
if ( ly > VIEW_Y + h - VIEW_Y ) {
apdat_.DrawSebScale( g, 0, VIEW_Y + h, apdat_.resGame_.seb[23], 2, w, - 1 );
apdat_.resGame_.DrawSeb( g, ( Single )( 0 + w / 2 ), ( Single )( VIEW_Y + h ), 24, 2 );
}
if ( lx < VIEW_Y ) {
apdat_.DrawSebScale( g, 0, VIEW_Y, apdat_.resGame_.seb[23], 3, - 1, h );
apdat_.resGame_.DrawSeb( g, ( Single )( 0 ), ( Single )( VIEW_Y + h / 2 ), 24, 3 );
}
}
}
g.ClearClip();
// When bit 32 of save int 18 is set, the value of save int 19 is drawn 60 px from the right edge.
if ( kairo.unity.util.BitUtil.Check( apdat_.save_.ints[18], 32 ) ) {
int pX = view_.GetGameWidth() - 60;
apdat_.resCom_.DrawSeb( g, ( Single )( pX ), ( Single )( VIEW_Y + 2 ), 15, 6 );
apdat_.DrawNumImage( g, 85, java.lang.JString.ValueOf(apdat_.save_.ints[19]), pX + 20-2, VIEW_Y + 7, 0 );
}
// 下部画面
int gW = AppData.ClampMin(view_.GetGameWidth(), 240 + view_.GetSideSoftWidth() * 2); int x2 = view_.GetSideSoftWidth()+0;
// bW is the width between the side soft areas; below 240 the bar is laid out at 240 and scaled
// down, e.g. bW 180 scales by 0.75, and local coordinates then update x3 and gH. Both are undone
// in reverse order near the end.
int bW = gW - x2 * 2; int x3 = x2 + 0;
int gH = VIEW_Y + VIEW_H;
bool matrixScale = false;
if ( bW < 240 ) {
g.PushMatrix( Matrix.ScaleTemporary( ( Single )( bW / 240.0 ), ( Single )( bW / 240.0 ), 0, 0 ) );
g.BeginLocalCoordination( ref x3, ref gH );
bW = 240;
matrixScale = true;
}
// Build bar: while buildEffectWait_ runs it names the building; on a permitted in-map cell it
// shows the address and, unless price is -1, the cost; otherwise it says building is not possible
// there.
if ( state_ == 1 ) {
ChipModel model = apdat_.chipModels_[buildNo_];
string label = model.name_;
price = model.price_;
int h = view_.GetGameHeight();
apdat_.DrawSebScale( g, x3 + 0, h - 22, apdat_.resCom_.seb[84], 0, gW - view_.GetSideSoftWidth() * 2, - 1 );
if ( buildEffectWait_ > 0 ) {
tmp = kairo.unity.util.StringUtil.Replace(LT("<0>を建築中です"), "<0>", label);
g.SetColor( Graphics.GetColorOfRGB( 0, 0, 0 ) );
g.DrawString( tmp, ( Single )( x3 + 8 ), ( Single )( h - 17 + 1 ) );
}
else if ( outMap == false && buildPermissions_[cur[1]][cur[0]] ) {
g.SetColor( Graphics.GetColorOfRGB( 0, 0, 0 ) );
tmp = LT("住所(<0>,<1>)");
tmp = kairo.unity.util.StringUtil.Replace(tmp, "<0>",  java.lang.JString.ValueOf(cur[0]));
tmp = kairo.unity.util.StringUtil.Replace(tmp, "<1>",  java.lang.JString.ValueOf(cur[1]));
g.DrawString( tmp, ( Single )( x3 + 8 ), ( Single )( h - 17 + 1 ) );
if ( price != - 1 ) {
tmp = LT("費用 <0>");
tmp = kairo.unity.util.StringUtil.Replace(tmp, "<0>",  YEN("万", ( Int64 )( price )));
if ( price > ( apdat_.save_.lngs[0] ) ) {
g.SetColor( Graphics.GetColorOfRGB( 200, 0, 0 ) );
}
else {
g.SetColor( Graphics.GetColorOfRGB( 0, 0, 200 ) );
}
g.DrawString( tmp, ( Single )( x3 + 232 ), ( Single )( h - 17 + 1 ), 4 );
}
}
else {
tmp = "そこには建てられません";
g.SetColor( Graphics.GetColorOfRGB( 0, 0, 0 ) );
g.DrawString( tmp, ( Single )( x3 + 8 ), ( Single )( h - 17 + 1 ) );
}
}
// Removal bar: BeginTempRender returns a replacement Graphics, so g is reassigned around the bar
// drawing. With no road start set, it names what is on the cell and its cost; otherwise it asks
// how far and prices the road removal.
if ( state_ == 2 ) {
int destructCost = -1;
int rx = view_.GetGameHeight();
g = apdat_.BeginTempRender( g );
apdat_.DrawSebScale( g, x3 + 0, rx - 22, apdat_.resCom_.seb[84], 0, gW - view_.GetSideSoftWidth() * 2, - 1 );
g = apdat_.EndTempRender( g, 22 );
if ( buildRoadStartX_ == -1 ) {
string cn = null;
MapChip mc = null;
if ( outMap == false ) {
mc = apdat_.map_.mapchips_[cur[1]][cur[0]];
}
if ( mc != null && mc.GetModel() != null && buildPermissions_[cur[1]][cur[0]] ) {
cn = mc.GetModel().name_;
destructCost = mc.GetDestructCost();
}
if ( cn != null ) {
g.SetColor( Graphics.GetColorOfRGB( 0, 0, 0 ) );
tmp = LT("『<0>』を撤去");
tmp = kairo.unity.util.StringUtil.Replace(tmp, "<0>", cn);
g.DrawString( tmp, ( Single )( x3 + 8 ), ( Single )( rx - 17 + 1 ) );
}
if ( mc != null && buildPermissions_[cur[1]][cur[0]] == false ) {
// For a non-permitted cell only the first matching reason is shown; the last one needs block info
// 2, an empty or passing removal term script, and the chip absent from findMapChips_.
if ( mc.Check( 8388608 ) && apdat_.findItems_[92] == false ) {
g.SetColor( Graphics.GetColorOfRGB( 0, 0, 0 ) );
g.DrawString( "『森林の伐採』を覚えていません", ( Single )( x3 + 8 ), ( Single )( rx - 17 + 1 ) );
}
else if ( mc.Check( 1048576 ) ) {
g.SetColor( Graphics.GetColorOfRGB( 0, 0, 0 ) );
g.DrawString( LF("9,,+1"), "探索が完了すると撤去されます", ( Single )( x3 + 8 ), ( Single )( rx - 17 + 1 ) );
}
else if ( mc.GetModel() != null && BitUtil.Check( mc.GetModel().flag_, 32 ) ) {
i = apdat_.map_.GetBlockInfo( mc.xi_, mc.yi_ );
ChipModel model = mc.GetModel();
if ( ( i == 2 ) ) {
if ( model.removalTermScript_.Length == 0 || apdat_.CheckTermScript( model.removalTermScript_ ) ) {
if ( apdat_.map_.findMapChips_[mc.yi_][mc.xi_] == false ) {
g.SetColor( Graphics.GetColorOfRGB( 0, 0, 0 ) );
g.DrawString( "陸地がつながっていません", ( Single )( x3 + 8 ), ( Single )( rx - 17 + 1 ) );
}
}
}
}
}
}
else {
g.SetColor( Graphics.GetColorOfRGB( 0, 0, 0 ) );
g.DrawString( "どこまで撤去しますか？", ( Single )( x3 + 8 ), ( Single )( rx - 17 + 1 ) );
destructCost = GetDestructRoadPrice( destructRoadModel_ );
}
// A cost line appears only for a positive cost, so the initial -1 or a zero cost hides it.
if ( destructCost > 0 ) {
tmp = LT("費用 <0>");
tmp = kairo.unity.util.StringUtil.Replace(tmp, "<0>",  YEN("万", ( Int64 )( destructCost )));
if ( destructCost > ( apdat_.save_.lngs[0] ) ) {
g.SetColor( Graphics.GetColorOfRGB( 200, 0, 0 ) );
}
else {
g.SetColor( Graphics.GetColorOfRGB( 0, 0, 200 ) );
}
g.DrawString( tmp, ( Single )( x3 + 232 ), ( Single )( rx - 17 + 1 ), 4 );
}
}
// Road-laying bar: price is recomputed each frame; before a start point is set it asks where to
// begin, afterwards how far, with the cost unless it is -1.
if ( state_ == 4 ) {
var buildChip = apdat_.chipModels_[buildNo_];
string label = buildChip.name_;
price = GetBuildRoadPrice( buildNo_ );
int h = view_.GetGameHeight();
g = apdat_.BeginTempRender( g );
apdat_.DrawSebScale( g, x3 + 0, h - 22, apdat_.resCom_.seb[84], 0, gW - view_.GetSideSoftWidth() * 2, - 1 );
g = apdat_.EndTempRender( g, 22 );
if ( buildRoadStartX_ == -1 ) {
g.SetColor( Graphics.GetColorOfRGB( 0, 0, 0 ) );
tmp = LT("どこから<0>を敷きますか？");
tmp = kairo.unity.util.StringUtil.Replace(tmp, "<0>", label);
g.DrawString( tmp, ( Single )( x3 + 8 ), ( Single )( h - 17 + 1 ) );
}
else {
g.SetColor( Graphics.GetColorOfRGB( 0, 0, 0 ) );
g.DrawString( "どこまで敷きますか？", ( Single )( x3 + 8 ), ( Single )( h - 17 + 1 ) );
if ( price != - 1 ) {
tmp = LT("費用 <0>");
tmp = kairo.unity.util.StringUtil.Replace(tmp, "<0>",  YEN("万", ( Int64 )( price )));
if ( price > ( apdat_.save_.lngs[0] ) ) {
g.SetColor( Graphics.GetColorOfRGB( 200, 0, 0 ) );
}
else {
g.SetColor( Graphics.GetColorOfRGB( 0, 0, 200 ) );
}
g.DrawString( tmp, ( Single )( x3 + 232 ), ( Single )( h - 17 + 1 ), 4 );
}
}
}
// y is the bottom edge for popup clipping: the view bottom by default, replaced by the strip top
// or, in bar states, by the bar top.
int y = VIEW_Y + VIEW_H;
errLine_ = 34;
// Only the first team is shown, and only in state 0. m is 0 or 1 for planet going or returning
// when save int 10 is 2, 2 while executing, and -1 draws nothing.
if ( apdat_.dispatchTeam_.Size() > 0 && state_ == 0 ) {
int m = -1;
var team = ((DispatchTeam)(apdat_.dispatchTeam_.FirstElement()));
if ( team.type_ == DispatchTeam.TYPE_PLANET && team.mode_ == DispatchTeam.MODE_GO ) {
if ( apdat_.save_.ints[10] == 2 ) {
m = 0;
}
}
else if ( team.type_ == DispatchTeam.TYPE_PLANET && team.mode_ == DispatchTeam.MODE_RETURN ) {
if ( apdat_.save_.ints[10] == 2 ) {
m = 1;
}
}
else if ( team.mode_ == DispatchTeam.MODE_EXEC ) {
m = 2;
}
if ( m != -1 ) {
int py = VIEW_Y;
ExploreData ed = null;
// The default background resource is replaced by the explore data's resource only while executing
// with explore data present.
int fieldResId = 7;
if ( m == 2 ) {
ed = team.GetExploreData();
if ( ed != null ) {
fieldResId = ed.resource_;
}
}
// The strip is VIEW_Y pixels high, running from eH = eY - VIEW_Y down to the bottom of the game
// height.
var eY = view_.GetGameHeight(); var eH = eY - py;
apdat_.LoadBattleField(fieldResId);
int cW = gW - view_.GetSideSoftWidth();
g.SetClip( x3, eH - 1, cW - view_.GetSideSoftWidth(), eY - ( eH - 2 ) );
g.SetColor( Graphics.GetColorOfRGB( 0, 0, 0 ) );
g.FillRect(x3, eY - py - 2, cW - x3, py + 2);
// Tiles are 240 wide; the first loop covers from x3 leftward past 0, the second from x3 rightward
// to cW.
for ( i = x3; i + 240 > 0; i -= 240 ) {
apdat_.resBattleField_.DrawSeb( g, ( Single )( i ), ( Single )( eH ), 1 );
}
for ( i = x3; i < cW; i += 240 ) {
apdat_.resBattleField_.DrawSeb( g, ( Single )( i ), ( Single )( eH ), 1 );
}
if ( m == 0 || m == 1 ) {
// 見学中
if ( m == 0 ) {
// The sprite moves 287 px over a time_ span of 21600: going, it starts at x3+240 and moves left
// (time_ 10800 gives about x3+97); returning, it starts at x3 and moves right.
apdat_.resGame_.DrawSeb(g, ( Single )(x3 + 240 - 287 * team.time_ / 21600), (Single)(eH + py/2), 16, 0);
}
if ( m == 1 ) {
apdat_.resGame_.DrawSeb(g, ( Single )(x3 + 287 * team.time_ / 21600), (Single)(eH + py/2), 16, 1);
}
}
else {
int px;
// Markers map a 0 to 100 value onto x 15 to 225 (research_ 50 gives 120). Children with research_
// -1 or already executed are skipped; cid is 1 once passed, 2 when within 2 ahead of ratio, else
// 0.
int ratio = ed.GetExploreRatio( team.exploreProgress_ );
for ( i = 0; i < ed.children_.Size(); i++ ) {
var e = ((ExploreData)(ed.children_.ElementAt( i )));
if ( e.research_ == -1 || e.executeCount_ > 0 ) {
continue;
}
var rx = 15 + e.research_ * 210 / 100;
var cid = 0;
if ( e.research_ < ratio ) {
cid = 1;
}
else if ( e.research_ - 2 < ratio ) {
cid = 2;
}
apdat_.resGame_.DrawSeb( g, ( Single )( x3 + rx ), ( Single )( eY - 3 - 2 ), 18, cid );
}
for ( i = 0; i < team.exploreRandomEvent_.Size(); i++ ) {
var time = ((JLong)(team.exploreRandomEvent_.ElementAt( i ))).LongValue();
// Random event times become a percentage of the explore maximum and use the same mapping and
// colouring; time 300 of 1200 gives 25, x 67.
var p = (int)(time * 100 / ed.GetExploreMax());
var rx = 15 + p * 210 / 100;
var cid = 0;
if ( p < ratio ) {
cid = 1;
}
else if ( p - 2 < ratio ) {
cid = 2;
}
apdat_.resGame_.DrawSeb( g, ( Single )( x3 + rx ), ( Single )( eY - 3 - 2 ), 18, cid );
}
// Multiplying as long keeps 210 * exploreProgress_ from overflowing int.
px = 15 + (int)(210L * team.exploreProgress_ / ed.GetExploreMax());
data.Character leader = apdat_.characters_[team.leader_];
int dir = 1;
if ( team.exploreState_ == 2 ) {
	dir = 0;
}
// リーダーを表示
apdat_.DrawHuman( g, x3 + px, eY - 3, leader.GetDefaultMotionSeb( dir ), team.exploreWalkFrame_, 3, leader );
// 発見時の『！』表示
if ( team.exploreState_ == 2 ) {
bool f = false;
// The mark blinks while wait_ is below 20, hidden when wait_ % 8 is 4 to 7, and shows steadily
// from 20 on.
if ( team.wait_ < 20 && team.wait_ % 8 >= 4 ) {
f = true;
}
if ( f == false ) {
apdat_.resGame_.DrawSeb( g, ( Single )( x3 + px + 7 ), ( Single )( eY - 10 ), 17 );
}
}
// メンバーを表示
if ( apdat_.save_.ints[31] == 1 && apdat_.save_.ints[40] == 1 ) {
// Other members trail the leader, each 10 px further left; the leader is skipped because it is
// already drawn.
px -= 10;
for ( i = 0; i < team.member_.Size(); i++ ) {
var member = ((JInteger)(team.member_.ElementAt( i ))).IntValue();
if ( member == team.leader_ ) {
continue;
}
var playable = apdat_.characters_[member];
apdat_.DrawHuman( g, x3 + px, eY - 3, playable.GetDefaultMotionSeb( dir ), team.exploreWalkFrame_, 3, playable );
px -= 10;
}
}
var mark = -1;
// Speed mark is -1 when exploreSpeedRatio_ is exactly 100, and that value is passed to DrawSeb as
// is.
if ( team.exploreSpeedRatio_ > 100 ) {
	mark = 0;
}
else if ( team.exploreSpeedRatio_ < 100 ) {
	mark = 1;
}
apdat_.resGame_.DrawSeb( g, ( Single )( x3 + 1 ), ( Single )( eY - 14), 20, mark);
}
g.ClearClip();
// Popups are clipped to end above the strip.
y = eY - py;
}
}
if ( matrixScale ) {
g.EndLocalCoordination();
g.PopMatrix();
}
// Popups draw only when this form is on top and not in scene mode; in bar states y stops 22 px
// above the bottom.
if ( apdat_.IsTopForm( this ) ) {
if ( drawPopup ) {
if ( state_ == 1 || state_ == 4 || state_ == 2 ) {
y = view_.GetGameHeight() - 22;
}
g.SetClip( 0, VIEW_Y + 1, VIEW_W, y - VIEW_Y );
apdat_.DrawPopupMessage( g, y );
g.ClearClip();
}
}
errLine_ = 36;
}

public override bool Resume(){
return base.Resume();
}

/// <summary>
/// The base result is ignored and true is returned.
/// </summary>
public override bool Finish(){
base.Finish();
return true;
}

/// <summary>
/// The soft label is set from the new state before state_ changes; frame_ and any open dialog are
/// reset.
/// </summary>
public void ChangeState(int state){
SetStateSoftLabel( state );
frame_ = 0;
dialog_ = null;
state_ = state;
}

/// <summary>
/// A state with no label entry leaves the labels unchanged; in state 3, under the explore flag and
/// save int 38, the left label is chosen by save int 36.
/// </summary>
public void SetStateSoftLabel(int state){
int[] labels;int left;int right;
labels = softLabels_[state];
if ( labels != null ) {
left = labels[0];
right = labels[1];
if ( state == 3 && apdat_.exploreData_[battleExplore_].parent_.Check( 8 ) && apdat_.save_.ints[38] == 1 ) {
if ( apdat_.save_.ints[36] == 1 ) {
left = 45;
}
else {
left = 46;
}
}
base.SetSoftLabel( AppData.softLabels_[left], AppData.softLabels_[right], null, null );
}
}

/// <summary>
/// Fills a white 14-px bar along the bottom of a 240-square area, from y 226.
/// </summary>
public void DrawPlainInfo(kairo.unity.ui.Graphics g){
int barHeight = 14;
g.SetColor( Graphics.GetColorOfRGB( 255, 255, 255 ) );
g.FillRect( 0, 240 - barHeight, 240, barHeight );
}

/// <summary>
/// Depth-first walk: each item is added once, root first, but its materials are revisited every
/// time, so shared materials are walked again without duplicating list entries.
/// </summary>
public void GetPlantItem(data.ItemData item, java.util.Vector list){
int i;ItemData mater_item;
if ( list.IndexOf( item ) == -1 ) {
list.AddElement( item );
}
for ( i = 0; i < item.materials_.Length; i++ ) {
mater_item = apdat_.itemData_[item.materials_[i][0]];
this.GetPlantItem( mater_item, list );
}
}

/// <summary>
/// Returns true on success, false when the fail term script passes. arg1 joins the place name,
/// leader name and save string 0 with tabs. Success increments executeCount_ unless flag 2 is set,
/// which hides that child's marker in DrawScreen; a character reward instead pushes dialog 35
/// carrying the character, explore and team. scriptArgIsExplore_ is 1 only while these scripts run.
/// </summary>
public bool ExecuteExploreEvent(data.ExploreData explore, game.DispatchTeam team){
bool result;
result = false;
var placeName = team.GetExploreData().GetPlaceName();
var arg1 = placeName + "\t" + apdat_.characters_[team.leader_].name_ + "\t" + apdat_.save_.strs[0];
explore.find_ = true;
apdat_.scriptArgExploreEvent_ = explore.id_;
apdat_.scriptArgIsExplore_ = 1;
if ( !explore.Check( 4 ) ) {
apdat_.ExecEvent( 112, arg1 );
}
if ( explore.startScript_.Length > 0 ) {
apdat_.ExecuteScript( explore.startScript_, false, arg1, 0 );
}
var f = true;
if ( explore.failTermScript_.Length > 0 ) {
f = !apdat_.CheckTermScript( explore.failTermScript_ );
}
if ( f == false ) {
// 失敗
apdat_.ExecuteScript( explore.failExecScript_, false, arg1, 0 );
if ( !explore.Check( 2 ) ) {
team.AddResultEvent( explore.id_, 0 );
}
}
else {
// 成功
if ( explore.chara_ == -1 ) {
apdat_.ExecuteScript( explore.successScript_, false, arg1, 0 );
if ( !explore.Check( 2 ) ) {
explore.executeCount_++;
team.AddResultEvent( explore.id_, 1 );
}
}
else {
data.Character chara = apdat_.characters_[explore.chara_];
if ( chara.state_ == 0 ) {
chara.ChangeState( 1 );
}
var arg2 = placeName + "\t" + chara.name_;
apdat_.ExecuteScript( explore.successScript_, false, arg2, 0 );
apdat_.ExecEvent( 107, arg2 );
dialog_ = new SubForm( 35 );
dialog_.dialogId_ = DLGID_CANVASS;
dialog_.chara_ = chara;
dialog_.arg1_ = explore.id_;
dialog_.team_ = team;
dialog_.explore_ = explore;
base.Push( dialog_ );
}
result = true;
}
apdat_.scriptArgIsExplore_ = 0;
return result;
}
}
}
