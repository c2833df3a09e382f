/*
 * Renders one frame of the isometric game view. Map chips, containers, humans, rescue ships, build
 * previews and outlines are collected as game objects through InsertGameObject, then ordered by
 * Zsort and drawn by DrawZSortObjects. Overlays are then drawn straight onto the graphics context:
 * ground markers, stock count, smoke, gauges, road preview and cursor. State is carried between
 * frames through the chips' draw_ flags, the drawMapChips_ cache and the old_BB* bounds. VIEW_W
 * and VIEW_H are replaced during the frame and put back in finally blocks, and errLine_ records
 * the last stage reached.
 */
using kairo.unity.ui;
using kairo.unity.math;
using kairo.unity.graphics;
using kairo.unity.util;
using java.util;
using game;

using gr = kairo.unity.ui.Graphics;

namespace form
{
public partial class GameForm : MyFormBase 
{


/// <summary>
/// Returns false without drawing when the given offscreen already holds content and this form is
/// not the topmost form; otherwise returns true. errLine_ is overwritten with stage numbers as the
/// frame proceeds, so its value after an exception shows how far rendering got.
/// </summary>
public bool RenderGameScreen(Graphics g, Offscreen offscreen) {
    errLine_ = 1;
    // The game-screen offscreen is cleared to transparent black on every call, including calls
    // that return false early.
    apdat_.offGameScreen_.Clear(0, 0, 0, 0);

    // These view-based sizes are the values later saved in vw/vh and restored by both finally
    // blocks, not the GetGameWidth/GetGameHeight values used while drawing.
    VIEW_W = view_.GetGameWidth();
    VIEW_H = view_.GetGameHeight() - VIEW_Y;

     // Keeps the scale within GetScaleMin() to GetScaleMax() + 40 and calls SetScale only when
     // clamping changed it; for example, with min 50, max 200 and scale_ 300 the result is 240.
     int scale = main.AppData.Clamp(scale_, GetScaleMin(), GetScaleMax() + 40);
    if (scale != scale_) {
        SetScale(scale);
    }

    // On this early exit VIEW_W and VIEW_H still hold the view-based sizes from just above, so
    // nothing needs restoring.
    if(!offscreen.IsEmpty && apdat_.IsTopForm(this) == false){
        return false;
    }

    errLine_ = 3;
    // vw/vh snapshot the view-based sizes; VIEW_W/VIEW_H are then replaced for the rest of the
    // frame and restored in the finally blocks even if drawing throws.
    int vw = VIEW_W;
    int vh = VIEW_H;
    VIEW_W = GetGameWidth();
    VIEW_H = GetGameHeight();

    // Screen position is map position plus these offsets; with camX_ 100, camY_ 50 and VIEW_Y 30,
    // offX is -100 and offY is -20, so a chip at drawX_ 140 appears at x 40.
    offX = 0 - camX_ ;
    offY = VIEW_Y - camY_;

    errLine_ = 2;

    // The sort list must be empty before this frame's objects are inserted, otherwise objects from
    // an earlier pass would be drawn again.
    ClearZSortObjects();


     // res3 holds a cell x and y; outScreen is true when either lies outside the map's cell grid,
     // and it guards every later index into map arrays with res3.
     int[] res3 = GetCurCellLocation();

    bool outScreen = !(0 <= res3[0] && res3[0] < apdat_.map_.GetWidthNum() && 0 <= res3[1] && res3[1] < apdat_.map_.GetHeightNum());

    // In scene mode, balloons, gauges, effects, hidden-human markers and the cursor are all
    // suppressed through this flag.
    bool drawFukidashiFlg = !sceneMode_;

    errLine_ = 3;
    try{
    // Only states 0 to 5 draw the scene; any other state skips straight to the clip set after this
    // block.
    if (state_ == 0 || state_ == 3 || state_ == 1 || state_ == 2
        || state_ == 4 || state_ == 5) {
        // The statics transform is set before RenderStatics so the static layer is drawn with the
        // current camera offset.
        offscreen.SetStaticsTransform(offX, offY, 0, 1f, 1f);

        try{
        // Statics are re-rendered only on request; offFlag is cleared here, while resetOffscreen_
        // is left as it is.
        if (resetOffscreen_ || offFlag) {
            offscreen.RenderStatics();
            offFlag = false;
        }

        MeshManager meshManager = g.GetMeshManager();
        meshManager.SetDepth(5000, false);

        int ch = VIEW_H;
        errLine_ = 6;
        // The graphics context and Seb drawing share the same clip, the game area below VIEW_Y;
        // both are cleared near the end of this block.
        g.SetClip(0, VIEW_Y, VIEW_W, ch);
        Seb.SetClip(0, VIEW_Y, VIEW_W, ch);

        int[] offs;

        // Converts the visible pixel window into a range of 20-pixel view blocks. With
        // bbViewOffsetX_ 0, camX_ 45 and VIEW_W 100: bbX = 45/20 = 2 and bbW = (145/20 + 1) - 2 =
        // 6.
        int bbX = (apdat_.map_.bbViewOffsetX_ + camX_) / 20;
        int bbY = (apdat_.map_.bbViewOffsetY_ + camY_) / 20;
        int bbW = ((apdat_.map_.bbViewOffsetX_ + camX_ + VIEW_W) / 20 + 1) - bbX;
        int bbH = ((apdat_.map_.bbViewOffsetY_ + camY_ + VIEW_H) / 20 + 1) - bbY;

        MapChip withdrawChip = null;
        data.ChipModel withdrawModel = null;
        // withdrawChip is the chip in the current cell; it is dropped when that cell's block info
        // is 0, but withdrawModel keeps the model either way.
        if (!outScreen) {
            withdrawChip = apdat_.map_.mapchips_[res3[1]][res3[0]];
            withdrawModel = withdrawChip.GetModel();
        }

        //撤去範囲のセルが空地なら撤去セルはnull
        if (withdrawChip != null && apdat_.map_.GetBlockInfo(withdrawChip.xi_, withdrawChip.yi_) == 0) {
            withdrawChip = null;
        }

        //ゲーム画面描画開始
        errLine_ = 7;

        //描画するマップチップは全てマップチップモデルの要素から取得する
        MapChip[][] mapChips = apdat_.map_.mapchips_;
        Vector[][] viewLists = apdat_.map_.bbViewList_;

        // When the visible block range changes, every chip listed in the bbViewList_ cells of the
        // new range is marked. Otherwise the chips cached in drawMapChips_ last frame are
        // re-marked, because their draw_ flags were cleared at the end of that frame.
        if (bbX != old_BBx || bbY != old_BBy || bbW != old_BBw || bbH != old_BBh) {
            old_BBx = bbX;
            old_BBy = bbY;
            old_BBw = bbW;
            old_BBh = bbH;

            for (int yi = 0; yi < bbH; yi++) {
                for (int xi = 0; xi < bbW; xi++) {
                    int mapIx = bbX + xi;
                    int mapIy = bbY + yi;
                    // Blocks of the range that fall outside bbViewList_ are skipped, so camera
                    // positions past the map edges do not index out of bounds.
                    if (mapIy < 0 || viewLists.Length <= mapIy || mapIx < 0 || viewLists[mapIy].Length <= mapIx) {
                        continue;
                    }
                    Vector vec = viewLists[mapIy][mapIx];

                    //マップブロック単位でまとめて処理するため、
                    //この範囲に含まれるマップチップのdraw_はtrueにしておく
                    for (int i = 0; i < vec.Size(); i++) {
                        MapChip chip = (MapChip) vec.ElementAt(i);
                        chip.draw_ = true;
                    }
                }
            }
        } else {
            for (int i = 0; i < drawMapChipNum_; i++) {
                drawMapChips_[i].draw_ = true;
            }
        }


        //描画済マップチップリストのクリア後、
        //今フレームで実際に描画処理されるマップチップモデルをトランザクションマップチップリストに格納
        errLine_ = 8;
        // drawMapChips_ is rebuilt by scanning the whole map row by row, so its order follows map
        // y then x, and it must have room for every marked chip.
        drawMapChipNum_ = 0;
        for (int sy = 0; sy < mapChips.Length; sy++) {
            for (int sx = 0; sx < mapChips[sy].Length; sx++) {
                if (mapChips[sy][sx].draw_) {
                    drawMapChips_[drawMapChipNum_] = mapChips[sy][sx];
                    drawMapChipNum_++;
                }
            }
        }


        //探索済の表示
        if (withdrawChip != null) {
            // The route search runs only when the current cell differs from the last searched
            // cell. nodeCalcX_/nodeCalcY_ are updated only after a search actually runs, so a
            // model that fails the check is checked again next frame.
            if (nodeCalcX_ != withdrawChip.xi_ || nodeCalcY_ != withdrawChip.yi_) {
                data.ChipModel model2 = null;
                // States 0, 5 and 2 test the model on the cell itself, states 1 and 4 test the
                // model selected for building, and in any other state no search happens.
                if (state_ == 0 || state_ == 5 || state_ == 2) {
                    model2 = withdrawChip.GetModel();
                }
                if (state_ == 1 || state_ == 4) {
                    model2 = apdat_.chipModels_[buildNo_];
                }


                if (model2 != null) {
                    //モデルが活動を含んだ場合のみ探索する
                    if (model2.Check(54823040)) {
                        // Fills selectNodeMap_ from the current cell, passing 7 as the third
                        // argument.
                        apdat_.map_.GetRouteMapDFS(withdrawChip.xi_, withdrawChip.yi_, 7, selectNodeMap_);
                        nodeCalcX_ = withdrawChip.xi_;
                        nodeCalcY_ = withdrawChip.yi_;
                    }
                }
            }
        }


        errLine_ = 9;
        // Each marked chip is turned into sort objects in four parts: its sprite, a balloon, and
        // outlines relative to the current cell. Chips whose block info is 0 are skipped entirely.
        for (int ci = 0; ci < drawMapChipNum_; ci++) {
            MapChip chip = drawMapChips_[ci];

            data.ChipModel cm = chip.GetModel();
            int bix = chip.xi_;
            int biy = chip.yi_;

            int dx = chip.drawX_ + offX;
            int dy = chip.drawY_ + offY;

            int blInfo = apdat_.map_.GetBlockInfo(bix, biy);
            if (blInfo == 0) {
                continue;
            }

            // マップチップ
            if (chip.IsConstructing()) {
                cm = apdat_.chipModels_[5];
                int frm = chip.GetBuildFrame();

                int[] buildRect = apdat_.GetBRectSeb(apdat_.resChip_.seb[cm.seb_], dx, dy, frm);
                if (KairoMath.CheckHitRect(0, VIEW_Y, VIEW_W, VIEW_H, buildRect[0], buildRect[1], buildRect[2], buildRect[3])) {
                    InsertGameObject(2, biy * 100 + bix, dy + 10, cm.seb_, frm, dx, dy);
                }
            } else {

                if (cm != null) {
                    Seb useSeb = GetChipSeb(cm);

                    // Every object is inserted only when its bounding rectangle overlaps the game
                    // area, so off-screen sprites never enter the sort list.
                    int[] bRect = apdat_.GetBRectSeb(useSeb, dx, dy, chip.GetFrame());
                    if (KairoMath.CheckHitRect(0, VIEW_Y, VIEW_W, VIEW_H, bRect[0], bRect[1], bRect[2], bRect[3])) {
                        // Grey-tinted painting applies to block info 1 or cells not yet found, but
                        // only when save values 31 and 40 are both nonzero; the render mode is
                        // reset to 0, 255, 0 after this chip.
                        bool originalPaintFlg = blInfo == 1 || !apdat_.map_.findMapChips_[biy][bix];
                        if (apdat_.save_.ints[31] == 0 || apdat_.save_.ints[40] == 0) {
                            originalPaintFlg = false;
                        }
                        if (originalPaintFlg) {
                            g.SetRenderMode(0, 128, 0);
                        }

                        // Models with flag bit 2 set produce no sprite object here, though their
                        // balloons and outlines are still handled below.
                        if (!kairo.unity.util.BitUtil.Check(cm.flag_, 2)) {
                            // While worktime_ is between 1 and 39, frame 0 is added as an extra
                            // layer three depth units behind the chip.
                            if (0 < chip.worktime_ && chip.worktime_ < 40) {
                                InsertGameObject(5, biy * 100 + bix, dy + 10 - cm.depth_ - 3, cm.seb_, 0, dx, dy);
                            }

                            // Chips with flag 4096 and a nonzero frame are drawn as stacked
                            // layers. With frame 4 the layers are frame 1 at depth -2, frame 4 at
                            // -1 and frame 2 at 0 relative to the chip's base depth.
                            if (chip.Check(4096) && chip.GetFrame() > 0) {
                                InsertGameObject(2, biy * 100 + bix, dy + 10 - cm.depth_ - 2, cm.seb_, 1, dx, dy);
                                InsertGameObject(2, biy * 100 + bix, dy + 10 - cm.depth_, cm.seb_, 2, dx, dy);
                                if (chip.GetFrame() >= 3) {
                                    InsertGameObject(2, biy * 100 + bix, dy + 10 - cm.depth_ - 1, cm.seb_, chip.GetFrame(), dx, dy);
                                }
                            } else {
                                InsertGameObject(2, biy * 100 + bix, dy + 10 - cm.depth_, cm.seb_, chip.GetFrame(), dx, dy);
                            }
                        }

                        if (originalPaintFlg) {
                            g.SetRenderMode(0, 255, 0);
                        }
                    }
                }
            }


            // A timed balloon counts down once per frame while the chip is in the drawn list and
            // balloons are enabled, and it disappears when the count reaches 0.
            if (drawFukidashiFlg) {
                // 吹き出し
                if (chip.drawFukidashiNo_ != -1) {
                    // Balloons sit 30 pixels up, or 15 for chips with flag 2. With drawY_ 100 and
                    // offY -20, the default y is 100 - 20 + 19 - 30 = 69.
                    int absY = -30;
                    if (chip.Check(2)) {
                        absY = -15;
                    }

                    int[] fukRect = apdat_.GetBRectSeb(apdat_.resGame_.seb[8], dx + 20, dy + 19 + absY, chip.drawFukidashiNo_);
                    if (KairoMath.CheckHitRect(0, VIEW_Y, VIEW_W, VIEW_H, fukRect[0], fukRect[1], fukRect[2], fukRect[3])) {
                        InsertGameObject(0, biy * 100 + bix, dy + 60, 8, chip.drawFukidashiNo_, dx + 20, dy + 19 + absY);
                    }
                    chip.drawFukidashiTime_--;
                    if (chip.drawFukidashiTime_ <= 0) {
                        chip.drawFukidashiNo_ = -1;
                    }
                } else if (state_ == 0) {
                    if (chip.fukidashiNo_ != -1) {
                        int absY2 = -30;
                        if (chip.Check(2)) {
                            absY2 = -15;
                        }
                        int[] fukRect2 = apdat_.GetBRectSeb(apdat_.resGame_.seb[8], dx + 20, dy + 19 + absY2, chip.fukidashiNo_);
                        if (KairoMath.CheckHitRect(0, VIEW_Y, VIEW_W, VIEW_H, fukRect2[0], fukRect2[1], fukRect2[2], fukRect2[3])) {
                            InsertGameObject(0, biy * 100 + bix, dy + 60, 8, chip.fukidashiNo_, dx + 20, dy + 19 + absY2);
                        }
                    }
                }
            }


            errLine_ = 10;
            // By operator precedence, the outline model comes from the current cell in state 2, or
            // in state 0 while cursorHideWait_ is positive. In state 1 it is the model selected
            // for building.
            if (withdrawChip != null && !sceneMode_) {
                data.ChipModel outlineModel = null;
                if (cursorHideWait_ > 0 && state_ == 0 || state_ == 2) {
                    outlineModel = withdrawChip.GetModel();
                }
                if (state_ == 1) {
                    outlineModel = apdat_.chipModels_[buildNo_];
                }

                if (outlineModel != null) {
                    //この拡張の適用場合は相互にアウトライン
                    if (outlineModel.Check(4227072)) {
                        if (withdrawChip != chip &&  withdrawChip.CheckPass(chip.xi_, chip.yi_)) {
                            InsertGameObject(3, biy * 100 + bix, dy + 10 + 1, 14, 0, dx, dy);
                        }

                        bool checkNeighbor1 = outlineModel.Check(32768) && chip.Check(131072);
                        if (!checkNeighbor1) {
                            checkNeighbor1 = outlineModel.Check(4194304) && chip.Check(50595968);
                        }

                        if (checkNeighbor1 && withdrawChip.CheckNeighborPass(chip.xi_, chip.yi_)) {
                            InsertGameObject(3, biy * 100 + bix, dy + 10 + 1, 1, 0, dx, dy);
                        }
                    } else if (outlineModel.Check(50595968)) {
                        if (withdrawChip != chip && withdrawChip.CheckPass(chip.xi_, chip.yi_)) {
                            InsertGameObject(3, biy * 100 + bix, dy + 10 + 1, 14, 0, dx, dy);
                        }

                        bool checkNeighbor2 = outlineModel.Check(2048) && chip.Check(4194304);
                        if (!checkNeighbor2) {
                            checkNeighbor2 = outlineModel.Check(50593920) && chip.Check(4227072);
                        }

                        if (checkNeighbor2 && withdrawChip.CheckNeighborPass(chip.xi_, chip.yi_)) {
                            InsertGameObject(3, biy * 100 + bix, dy + 10 + 1, 1, 0, dx, dy);
                        }
                    }
                }
            }
            errLine_ = 11;
        }


        errLine_ = 12;
        //コンテナリスト
        for (int i = 0; i < apdat_.containers_.Size(); i++) {
            int[] info = (int[]) apdat_.containers_.ElementAt(i);
            int boxX = info[0] / 10000 + offX;
            int boxY = (info[1] - info[2]) / 10000 + offY;
            int drawZ = info[1] / 10000 + offY + 10;

            int boxSeb = apdat_.chipModels_[149].seb_;
            int[] boxRect = apdat_.GetBRectSeb(apdat_.resChip_.seb[boxSeb], boxX, boxY, 3);
            if (KairoMath.CheckHitRect(0, VIEW_Y, VIEW_W, VIEW_H, boxRect[0], boxRect[1], boxRect[2], boxRect[3])) {
                InsertGameObject(2, 0, drawZ - 1, boxSeb, 3, boxX, boxY);
            }
        }


        errLine_ = 13;
        //人間リスト
        for (int hi = 0; hi < apdat_.humans_.Size(); hi++) {
            Human human = (Human) apdat_.humans_.ElementAt(hi);

            // Positions are recorded for every human each frame, whether or not the human is
            // visible on screen.
            human.RecordPosition();

            int drawX = human.GetDrawX();
            int drawY = human.GetDrawY();

            // draw_ and hideCount_ are reset on every pass. Only a hidden human gets its previous
            // count plus one back, so hideCount_ counts consecutive hidden frames.
            human.draw_ = false;
            int oldHideCount = human.hideCount_;
            human.hideCount_ = 0;


            if (human.Visible()) {
                ResourceManager humanRes = human.GetResource();
                int humanSeb = human.GetSeb();

                // A human's rectangle is raised by its height h_. When h_ is positive, a shadow is
                // added at ground level with depth +2, one below the body's +3.
                int[] humanRect = apdat_.GetBRectSeb(humanRes.seb[humanSeb], drawX + offX, drawY + offY - (int) human.h_, 0);
                if (KairoMath.CheckHitRect(0, VIEW_Y, VIEW_W, VIEW_H, humanRect[0], humanRect[1], humanRect[2], humanRect[3])) {
                    InsertGameObject(1, hi, drawY + offY + 3, humanSeb, human.frame_ % humanRes.seb[humanSeb].GetMaxFrame(), drawX + offX, drawY + offY - (int)human.h_);
                    human.draw_ = true;
                }

                if (human.h_ > 0) {
                    if (KairoMath.CheckHitRect(0, VIEW_Y, VIEW_W, VIEW_H, humanRect[0], humanRect[1] + (int) human.h_, humanRect[2], humanRect[3])) {
                        InsertGameObject(GOBJTYPE_SHADOW, hi, drawY + offY + 2, humanSeb, human.frame_ % humanRes.seb[humanSeb].GetMaxFrame(), drawX + offX, drawY + offY);
                    }
                }
            } else {

                // Hidden humans are placed at the centre of the cell they occupy instead of at
                // their draw position.
                offs = apdat_.GetCellLocation((int) human.x_, (int) human.y_);
                offs = apdat_.GetCellCenter(offs[0], offs[1]);

                // The hidden-human marker appears from the third consecutive hidden frame, when
                // hideCount_ exceeds 2. With balloons disabled the count stays 0, so the marker
                // never shows in scene mode.
                if (human.type_ != 5 && human.state_ != 10 && human.state_ != 13) {
                    if (drawFukidashiFlg) {
                        human.hideCount_ = oldHideCount + 1;
                        if (human.hideCount_ > 2) {
                            if (KairoMath.CheckHitRect(0, VIEW_Y, VIEW_W, VIEW_H, offs[0] + offX, offs[1] + offY - 7, 12, 12)) {
                                data.Character chara = human.GetCharacter();
                                InsertGameObject(8, hi, offs[1] + offY + 20 + 10, chara.GetDefaultMotionSeb(9), 0, offs[0] + offX, offs[1] + offY - 7);
                            }
                        }
                    }
                }

                //帰宅中は体力回復アニメを描画
                if (human.state_ == 8 && human.stamina_ < 10000) {
                    // (homeStayFrame_ / 8) % 2 alternates between 0 and 1 every 8 frames, bobbing
                    // the heal icon by one pixel.
                    int hlx = offs[0] + offX;
                    int hly = offs[1] + offY - 12 - (human.homeStayFrame_ / 8) % 2 * 1;
                    int[] healRect = apdat_.GetBRectSeb(apdat_.resGame_.seb[21], hlx, hly, 0);
                    if (KairoMath.CheckHitRect(0, VIEW_Y, VIEW_W, VIEW_H, healRect[0], healRect[1], healRect[2], healRect[3])) {
                        InsertGameObject(3, hi, offs[1] + offY + 22, 21, 0, hlx, hly);
                    }
                }
            }


            if (human.fukidashiNo_ != -1 && state_ == 0) {
                if (drawFukidashiFlg) {
                    int fukX = drawX + offX;
                    int fukY = drawY + offY - 16;
                    int[] fukRect = apdat_.GetBRectSeb(apdat_.resGame_.seb[8], fukX, fukY, human.fukidashiNo_);
                    if (KairoMath.CheckHitRect(0, VIEW_Y, VIEW_W, VIEW_H, fukRect[0], fukRect[1], fukRect[2], fukRect[3])) {
                        InsertGameObject(0, hi, drawY + offY + 60, 8, human.fukidashiNo_, fukX, fukY);
                    }
                }
            }
        }


        errLine_ = 14;
        //宇宙船リスト
        for (int ci = 0; ci < apdat_.planetData_.Length; ci++) {
            data.PlanetData planet = apdat_.planetData_[ci];
            if (planet.state_ != 0 || planet.rescueX_ == -1) {
                continue;
            }
            int blInfo2 = apdat_.map_.GetBlockInfo(planet.rescueX_, planet.rescueY_);
            if (blInfo2 == 0) {
                continue;
            }

            MapChip rescueChip = apdat_.map_.mapchips_[planet.rescueY_][planet.rescueX_];

            // 宇宙船
            int drawX = rescueChip.drawX_ + 20 + offX;
            int drawY = rescueChip.drawY_ + 10 + offY;
            data.Character chr = apdat_.characters_[planet.crew_];
            data.Character schrv = apdat_.characters_[planet.vehicle_];
            int hlfLen = 4;
            data.VehicleData schr2 = apdat_.vehicleData_[schrv.resourceId_ % 100];

            int schrSeb = schr2.animMove_[4] == -1 ? schr2.animMove_[1] : schr2.animMove_[4];

            int[] schrRect = apdat_.GetBRectSeb(apdat_.resVehicle_.seb[schrSeb], drawX, drawY, 0);
            if (KairoMath.CheckHitRect(0, VIEW_Y, VIEW_W, VIEW_H, schrRect[0], schrRect[1], schrRect[2], schrRect[3])) {
                InsertGameObject(GOBJTYPE_CHARA, schrv.id_, drawY + 3, schr2.animMove_[4] == -1 ? schr2.animMove_[1] : schr2.animMove_[4], 0, drawX, drawY);
            }


            // The crew member shows motion 0 during the first 20 of every 80 frames and motion 1
            // for the remaining 60.
            if (frame_ % 80 < 20) {
                schrSeb = chr.GetDefaultMotionSeb(0);
            } else {
                schrSeb = chr.GetDefaultMotionSeb(1);
            }

            int[] charRect = apdat_.GetBRectSeb(apdat_.resBBody_.seb[schrSeb], drawX + hlfLen * 2, drawY + hlfLen * 1 + 2, 0);
            if (KairoMath.CheckHitRect(0, VIEW_Y, VIEW_W, VIEW_H, charRect[0], charRect[1], charRect[2], charRect[3])) {
                InsertGameObject(GOBJTYPE_CHARA, chr.id_, drawY + hlfLen * 1 + 2 + 3, schrSeb, 0, drawX + hlfLen * 2, drawY + hlfLen * 1 + 2);
            }
        }


        errLine_ = 15;
        //ビルド表示
        bool buildFlg = withdrawChip != null ;
        if (buildFlg) {
            if (state_ == 0) {
                if (apdat_.map_.GetBlockInfo(res3[0], res3[1]) == 2 && withdrawModel != null) {
                    if (!kairo.unity.util.BitUtil.Check(withdrawModel.flag_, 4)) {
                        buildFlg = false;
                    }
                }
            } else if (state_ == 1) {
                // The blink counter cycles from 0 to 19 only while in state 1 with buildFlg set.
                // The build preview is shown for values 0 to 9, and the boundary marker further
                // down for values 10 to 19, so the two alternate.
                constructBlinkWait_ = ((constructBlinkWait_ + 1) % 20);
                if (constructBlinkWait_ < 10) {
                    // Isometric placement is x = (cx - cy) * 20 and y = (cx + cy) * 10; for
                    // example, cell 3, 1 lands at 40, 40 before the camera offset.
                    int bt2 = (res3[0] | 0) * 20 - (res3[1] | 0) * 20;
                    int btY = (res3[1] | 0) * 10 + (res3[0] | 0) * 10;
                    int bt2x = bt2 + offX;
                    int bt2y = btY + offY;
                    data.ChipModel buildModel = apdat_.chipModels_[buildNo_];

                    //プレイヤーが建設中の場所を示すやつ
                    InsertGameObject(2, res3[1] * 100 + res3[0], bt2y + 10,
                        buildModel.seb_, buildModel.frame_, bt2x, bt2y);
                }
            }
        }


        errLine_ = 16;
        //建設可能地域
        if (apdat_.save_.ints[33] == 1) {
            // Buildable cells are highlighted when save value 33 is 1. This happens in state 1, or
            // in states 4 and 2 while no road start is set.
            if (state_ == 1 || (state_ == 4 && buildRoadStartX_ == -1) || (state_ == 2 && buildRoadStartX_ == -1)) {
                for (int xi = 0; xi < mapChips.Length; xi++) {
                    // The outer index selects the map row and the inner one the column, so px
                    // steps as (inner - outer) * 20 and py as (outer + inner) * 10. Each object id
                    // is outer * 100 + inner.
                    int px = 0 - xi * 20;
                    int py = 0 + xi * 10;
                    for (int yi = 0; yi < mapChips[xi].Length; yi++) {
                        if (buildPermissions_[xi][yi]) {
                            int[] r = apdat_.GetBRectSeb(apdat_.resGame_.seb[1], px + offX, py + offY, 0);
                            if (KairoMath.CheckHitRect(0, VIEW_Y, VIEW_W, VIEW_H, r[0], r[1], r[2], r[3])) {
                                InsertGameObject(3, xi * 100 + yi, py + offY + 10, 1, 0, px + offX, py + offY);
                            }
                        }

                        px += 20;
                        py += 10;
                    }
                }
            }
        }


        errLine_ = 17;
        //避難船
        int[] refugeData = apdat_.save_.ints;
        // The refuge ship is drawn at the first chip listed under model 12. Its position is
        // fixed-point, with save value 6 acting as a height that lifts the sprite but not its
        // depth.
        if (refugeData[10] == 1 || refugeData[10] == 3) {
            MapChip target = (MapChip) ((Vector) apdat_.map_.modelTable_[12]).FirstElement();


            int baX = refugeData[4] / 10000 + offX;
            int baY = (refugeData[5] - refugeData[6]) / 10000 + offY;
            int baZ = refugeData[5] / 10000 + offY + 10;

            int baSeb = -1;
            // The loop does not stop at the first match, so the last chip model with id_ 12
            // supplies the sprite; baSeb stays -1 if there is none.
            for (int tc = 0; tc < apdat_.chipModels_.Length; tc++) {
                if (apdat_.chipModels_[tc] == null) {
                    continue;
                }
                if (apdat_.chipModels_[tc].id_ == 12) {
                    baSeb = apdat_.chipModels_[tc].seb_;
                }
            }
            InsertGameObject(2, target.xi_ + target.yi_ * 100, baZ + 10, baSeb, 2, baX, baY);


            int baF;
            // Above a height of 200000 the flame cycles through every frame of sprite 11. Between
            // 20000 and 200000 it toggles between frames 0 and 1, and at or below 20000 no flame
            // is drawn.
            if (refugeData[6] > 200000) {
                baF = frame_ % apdat_.resGame_.seb[11].GetMaxFrame();
                InsertGameObject(3, 0, baZ + 1, 11, baF, baX + 18, baY + 8);
            } else if (refugeData[6] > 20000) {
                baF = frame_ % 2;
                InsertGameObject(3, 0, baZ + 1, 11, baF, baX + 18, baY + 8);
            }

            int sbx, sby;

            int boxy = 6;
            // Each box is shown while save value 9 lies in its own ten-wide window, starting at 6,
            // 7 and 11, with frame (value - start) / 2. For value 10, the first pair uses frame 2,
            // the second box frame 1, and the third box is not shown.
            if (boxy <= refugeData[9] && refugeData[9] < boxy + 10) {
                sbx = (refugeData[9] - boxy) / 2;
                InsertGameObject(3, 0, baZ + 11, 13, sbx, target.drawX_ + 20 + offX - 6 - (sbx * 2), target.drawY_ + 8 + (sbx * 1) + offY);
                InsertGameObject(3, 0, baZ + 11, 13, sbx, target.drawX_ + 20 + offX + 6 + (sbx * 2), target.drawY_ + 9 + (sbx * 1) + offY);
            }

            int boxy2 = 7;
            if (boxy2 <= refugeData[9] && refugeData[9] < boxy2 + 10) {
                sby = (refugeData[9] - boxy2) / 2;
                InsertGameObject(3, 0, baZ + 11, 13, sby, baX + 18, baY + 12 + sby * 2);
            }

            int boxzf = 11;
            if (boxzf <= refugeData[9] && refugeData[9] < boxzf + 10) {
                int boxrf = (refugeData[9] - boxzf) / 2;
                // The third box drops by boxrf * boxrf * 4 pixels, so its fall speeds up with each
                // frame step.
                InsertGameObject(3, 0, baZ + 11, 13, boxrf, baX + 18, baY + 14 + (boxrf * boxrf * 4));
            }
        }


        errLine_ = 18;
        //配置可能な境界線
        if (buildFlg) {
            // The current-cell boundary is shown in states 1, 2 and 4. In other states it needs
            // cursorHideWait_ > 0, save value 31 at 0 and balloons enabled. Sprite 2 is used in
            // state 2 and sprite 0 otherwise, at a depth 20 below the cell's isometric y.
            if ((cursorHideWait_ > 0 && apdat_.save_.ints[31] == 0 && drawFukidashiFlg != false) || (state_ == 2
                || state_ == 1 || state_ == 4)) {
                int trqx = res3[0];
                int trqy = res3[1];
                if (apdat_.map_.CheckRange(trqx, trqy)) {
                    if (state_ != 1 || constructBlinkWait_ >= 10) {
                        int cmf = 0;
                        if (state_ == 2) {
                            cmf = 2;
                        }

                        InsertGameObject(3, trqy * 100 + trqx, apdat_.GetIsometricY( trqx, trqy) + offY + 10 + 10,
                            cmf, 0, apdat_.GetIsometricX(trqx, trqy) + offX, apdat_.GetIsometricY(trqx, trqy) + offY);
                    }
                }
            }
        }


        // Everything gathered so far is sorted and drawn in one pass; all later drawing in this
        // frame goes on top of it.
        Zsort(0);
        errLine_ = 19;
        DrawZSortObjects(g);

        errLine_ = 20;

        errLine_ = 21;
        // When save values 31 and 40 are both 1, the humans actually drawn this frame, those with
        // draw_ true, are drawn a second time on top of the scene with render mode 1, 0x60, 0x9f.
        // The mode is then reset.
        if (apdat_.save_.ints[31] == 1 && apdat_.save_.ints[40] == 1) {
            ClearZSortObjects();

            for (int hi = 0; hi < apdat_.humans_.Size(); hi++) {
                Human human = (Human) apdat_.humans_.ElementAt(hi);
                if (!human.Visible()) {
                    continue;
                }
                if (!human.draw_) {
                    continue;
                }

                ResourceManager humanRes = human.GetResource();
                int humanSeb = human.GetSeb();

                int drawX = human.GetDrawX();
                int drawY = human.GetDrawY();

                InsertGameObject(1, hi, drawY + offY - 2, humanSeb, human.frame_ % humanRes.seb[humanSeb].GetMaxFrame(), drawX + offX, drawY + offY - (int)human.h_);
            }

            Zsort(0);

            g.SetRenderMode(1, 0x60, 0x9f);
            DrawZSortObjects(g);
            g.SetRenderMode(0, 255, 0);
        }


        errLine_ = 22;
        // This is the complementary case to the pass above: every block with block info 1 gets
        // sprite 19 drawn directly, without sorting.
        if (apdat_.save_.ints[31] == 0 || apdat_.save_.ints[40] == 0) {
            for (int by2 = 0; by2 < apdat_.map_.blockInfo_.Length; by2++) {
                for (int bx2 = 0; bx2 < apdat_.map_.blockInfo_[by2].Length; bx2++) {
                    int bt = apdat_.map_.blockInfo_[by2][bx2];
                    if (bt != 1) {
                        continue;
                    }
                    MapChip c = apdat_.map_.GetMapChipFromBlock(bx2, by2);
                    int bgx = c.drawX_ + offX + 20;
                    int bgy = c.drawY_ + offY + 30;
                    int[] r = apdat_.GetBRectSeb(apdat_.resGame_.seb[19], bgx, bgy, 0);
                    if (KairoMath.CheckHitRect(0, VIEW_Y, VIEW_W, VIEW_H, r[0], r[1], r[2], r[3])) {
                        apdat_.resGame_.DrawSeb(g, bgx, bgy, 19);
                    }
                }
            }
        }


        //建設チップの在庫数の描画
        errLine_ = 23;
        if (state_ == 1) {
            int bt2 = (res3[0] | 0) * 20 - (res3[1] | 0) * 20;
            int btY = (res3[1] | 0) * 10 + (res3[0] | 0) * 10;
            int bt2x = bt2 + offX;
            int bt2y = btY + offY;

            data.ChipModel buildModel = apdat_.chipModels_[buildNo_];
            // Stock is the owned count minus the chips of that model already on the map; with 5
            // owned and 3 placed, "<2" is drawn, but only for models with flag 8.
            int stockNum = apdat_.haveChipModels_[buildModel.id_] - ((Vector) apdat_.map_.modelTable_[buildModel.id_]).Size();

            if (buildModel.Check(8)) {
                apdat_.DrawNumImage(g, 93, "<" + stockNum, bt2x + 40 + 11, bt2y - 14, 2, 4);
            }
        }


        //フォーカスモデルのハイライト
        errLine_ = 24;
        // buildFlg implies withdrawChip is non-null and res3 lies inside the map, so the array and
        // chip accesses here are in range. withdrawModel is overwritten with the current cell's
        // model.
        if (buildFlg && cursorHideWait_ > 0 && focus_ == null) {
            if (drawFukidashiFlg) {
                int wcx = res3[0];
                int wcy = res3[1];
                MapChip targetChip = apdat_.map_.mapchips_[wcy][wcx];
                withdrawModel = targetChip.GetModel();

                int blockInfoA = apdat_.map_.GetBlockInfo(wcx, wcy);
                if (blockInfoA != 0 && blockInfoA != 1 && !withdrawChip.IsConstructing() && withdrawModel != null) {
                    //正面の地面
                    apdat_.resGame_.DrawSeb(g, apdat_.GetIsometricX(wcx, wcy) + offX, apdat_.GetIsometricY(wcx, wcy) + offY, 0, 0);
                }
            }
        }


        errLine_ = 26;
        // Smoke entries are walked backwards so that RemoveElementAt does not skip the entry after
        // a removed one. Each call draws the current frame, advances it, and removes the entry
        // once it reaches the sprite's frame count.
        for (int ci = apdat_.destructSmokes_.Size() - 1; ci >= 0; ci--) {
            int[] smokeInfo = (int[]) apdat_.destructSmokes_.ElementAt(ci);
            apdat_.resGame_.seb[10].DrawFrame(g, smokeInfo[0] + offX, smokeInfo[1] + offY, apdat_.resGame_.img, smokeInfo[2], -1);
            smokeInfo[2]++;

            if (smokeInfo[2] >= apdat_.resGame_.seb[10].GetMaxFrame()) {
                apdat_.destructSmokes_.RemoveElementAt(ci);
            }
        }

        //ゲージを表示する
        errLine_ = 27;
        if (drawFukidashiFlg) {
            for (int ti = 0; ti < drawMapChipNum_; ti++) {
                // withdrawChip and withdrawModel are reused as loop variables here, so their
                // earlier meaning is lost after this loop.
                withdrawChip = drawMapChips_[ti];
                withdrawModel = withdrawChip.GetModel();

                int drawLocalX = withdrawChip.drawX_ + offX + 20;
                int drawLocalY = withdrawChip.drawY_ + offY - 4;

                if (withdrawModel == null) {
                    continue;
                }

                int workAboutItemNo = withdrawChip.GetPlantItem();
                if (withdrawChip.Check(50593792) && withdrawChip.worktime_ > 0) {
                    //植物チップの時はゲージ表示
                    Human workHuman = apdat_.GetWorkshopHuman(withdrawChip);

                    // A plant gauge needs a workshop human in state 3 or 4 and a plant item. This
                    // is the case for chips with flag 50593792 and positive worktime_.
                    if (workHuman == null || !(workHuman.state_ == 4 || workHuman.state_ == 3) || workAboutItemNo == -1) {
                        continue;
                    }

                    int drawBarX = drawLocalX - 12;
                    int drawBarY = drawLocalY - 2;


                    if (KairoMath.CheckHitRect(0, VIEW_Y, VIEW_W, VIEW_H, drawBarX, drawBarY, 24, 6)) {
                        apdat_.resGame_.DrawSeb(g, drawBarX, drawBarY, 22);
                        g.SetColor(gr.GetColorOfRGB(27, 255, 115));
                        // Fill width is worktime_ * 20 / (plantTime_ * 100) pixels out of 20; with
                        // plantTime_ 30 and worktime_ 1500 the bar is 10 pixels wide.
                        g.FillRect(drawBarX + 2, drawBarY + 2, (withdrawChip.worktime_ * 20) / (apdat_.itemData_[workAboutItemNo].plantTime_ * 100), 2);
                    }
                } else {
                    if (withdrawChip.Check(2048)) {
                        continue;
                    }
                    if (withdrawChip.Check(4194304)) {
                        //家
                        Human masterHuman = apdat_.GetHuman(withdrawChip.xi_, withdrawChip.yi_, 4, 6);
                        if (masterHuman != null) {
                            data.PlanetData hometown = apdat_.planetData_[masterHuman.GetCharacter().hometown_];
                            int drawBarX = drawLocalX - 12;
                            int drawBarY = drawLocalY - 2;

                            if (KairoMath.CheckHitRect(0, VIEW_Y, VIEW_W, VIEW_H, drawBarX, drawBarY, 24, 6)) {
                                apdat_.resGame_.DrawSeb(g, drawBarX, drawBarY, 22);
                                g.SetColor(gr.GetColorOfRGB(27, 255, 115));
                                // House chips show their owner's hometown friendship on the same
                                // 20-pixel scale as the plant gauge.
                                g.FillRect(drawBarX + 2, drawBarY + 2, (hometown.decimalFriendship_ * 20) / (hometown.GetFriendshipDecimalMax() * 100), 2);
                            }
                        }
                    }
                }
            }
        }

        errLine_ = 28;


        errLine_ = 29;


        // By precedence, the road preview shows in state 4, or in state 2 once a road start is
        // set. Each list entry holds a cell x, cell y and frame.
        if (state_ == 4 || state_ == 2 && buildRoadStartX_ != -1) {
            Vector addVec = GetBuildRoadList();
            for (int ci = 0; ci < addVec.Size(); ci++) {
                int[] lc = (int[]) addVec.ElementAt(ci);

                MapChip c = apdat_.map_.mapchips_[lc[1]][lc[0]];
                int drawCellX = c.drawX_ + offX;
                int drawCellY = c.drawY_ + offY;
                int[] bt2 = apdat_.GetBRectSeb(apdat_.resGame_.seb[7], drawCellX, drawCellY, 0);
                if (KairoMath.CheckHitRect(0, VIEW_Y, VIEW_W, VIEW_H, bt2[0], bt2[1], bt2[2], bt2[3])) {
                    apdat_.resGame_.seb[7].DrawFrame(g, drawCellX, drawCellY, apdat_.resGame_.img, lc[2], -1);
                }
            }
        }

        errLine_ = 30;
        // draw_ flags are cleared here so that next frame's marking pass starts from a clean map;
        // the cached list itself is kept for reuse.
        for (int ti = 0; ti < drawMapChipNum_; ti++) {
            drawMapChips_[ti].draw_ = false;
        }

        if (drawFukidashiFlg) {
            apdat_.DrawEffect(g, -offX, -offY);
        }

        errLine_ = 31;
        // The cursor is drawn only by the topmost form while cursorHideWait_ is positive and focus
        // tracking is off. A focus marker is placed 16 pixels above the focused object, lifted by
        // its height.
        if (apdat_.IsTopForm(this) && cursorHideWait_ > 0 && trackingFocus_ == false) {
            if (drawFukidashiFlg) {
                if (focus_ != null) {
                    apdat_.resCom_.DrawSeb(g, (int) focus_.x_ + offX, (int) (focus_.y_ - 16f - focus_.h_ + offY), 75);
                }

                int res0 = res3[0];
                int res1 = res3[1];
                int pats = 0;
                if (state_ == 1 || state_ == 2 || state_ == 4) {
                    // outScreen is tested first, so buildPermissions_ is never indexed with a cell
                    // outside the map.
                    if (outScreen || buildPermissions_[res1][res0] == false) {
                        pats = 1;
                    }
                }

                if (state_ == 0) {
                    bool cannotBuild = false;
                    if (!outScreen) {
                        if (apdat_.map_.GetBlockInfo(res0, res1) == 1) {
                            cannotBuild = true;
                        }
                        if (apdat_.map_.GetBlockInfo(res0, res1) == 2 && apdat_.map_.mapchips_[res1][res0].Check(1048576) && kairo.unity.util.BitUtil.Check(apdat_.save_.ints[18], 16)) {
                            cannotBuild = true;
                        }
                    }
                    if (cannotBuild) {
                        pats = 2;
                    }
                }

                // While buildEffectWait_ is positive in state 1, the cursor pattern falls back to
                // 0 whatever the permission check gave.
                if (state_ == 1) {
                    if (buildEffectWait_ > 0) {
                        pats = 0;
                    }
                }

                // The cursor is drawn at the position held in save values 14 and 15 rather than at
                // the cell from res3.
                apdat_.resCom_.DrawSeb(g, apdat_.save_.ints[14] + offX, apdat_.save_.ints[15] + offY, 70, pats);
            }
        }

        errLine_ = 32;
        // Both clips are removed before the inner finally restores the view sizes.
        Seb.ClearClip();
        g.ClearClip();
        }finally{
            VIEW_W = vw;
            VIEW_H = vh;
        }
    }

    // The clip is reapplied with the restored view sizes, so the game area stays clipped after
    // this method returns, including for states that skipped drawing.
    g.SetClip(0, VIEW_Y, VIEW_W, VIEW_H);


    errLine_ = 33;
    }
    finally{
        // This second restore covers states that skip the drawing block and any exception thrown
        // before it.
        VIEW_W = vw;
        VIEW_H = vh;
    }
    // True means the frame was rendered, even in states that drew nothing but the clip.
    return true;

}
}
}
