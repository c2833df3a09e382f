/*
 * Draws the sub form's content for the current frame. The content depends on type_, and every
 * branch uses apdat_ drawing helpers and registers tap regions with GameView. First a gate decides
 * whether this form draws at all: it skips while hidden or waiting, and when it is not the top
 * form it draws only if the forms above it are menu sub forms. Each branch then lays out its own
 * window. Many tap regions carry RECT | index values, so a tap maps back to a select_ or list
 * position. Several branches advance frame_, frame2_ or eventAnim_ on every call, so their
 * animations move only as often as this method runs. The empty TYPE_WAIT, TYPE_COMPACT and
 * TYPE_SUBWINDOW branches draw nothing, and any type not listed falls through to DrawInfoScreen.
 */
using System;
using main;
using game;
using kairo.unity.ui;
using kairo.unity;
using data;
using surface;
using kairo.common.cfg;
using kairo.common;
using java.lang;
using java.util;
using kairo.unity.surface;
using kairo.unity.util;
using kairo.unity.form;

namespace form {
    public partial class SubForm : MyFormBase {
        /// <summary>
        /// Reads select_, page_, scrollValue_, textLay_ and the list fields as they stand at call
        /// time. It writes only the animation counters frame_, frame2_ and eventAnim_, and it may
        /// swap g for a temporary render target in the build branch.
        /// </summary>
        private void DrawScreen(kairo.unity.ui.Graphics g) {
            // Nothing is drawn, and no tap region is added, while untilActiveHide_ is set or the
            // wait_ countdown is above zero.
            if (untilActiveHide_ || wait_ > 0) return;
            // Menu forms and the top form always draw. Any other form draws only when it sits
            // under a stack of sub forms that does not hide it.
            if (!IsMenu() && !apdat_.IsTopForm(this)) {
                kairo.unity.form.FormBase form;
                form = formMan_.GetTopForm();
                // If the top form is not a sub form, every non-menu sub form beneath it stays
                // blank.
                if (form.GetId() != Config.FORM_SUB) return;
                SubForm sub;
                sub = (SubForm)form;
                // The top sub form must either be a menu or have the same type_ as this one. For
                // example, a confirm dialog over a talk window blanks the talk window.
                if (!sub.IsMenu() && sub.type_ != type_) return;
                int i;
                // Walks down from the second-highest index. Reaching this form ends the check and
                // drawing goes ahead. Any form in between that is not a menu sub form cancels
                // drawing. If this form is never found, the loop runs out and drawing still goes
                // ahead.
                for (i = formMan_.GetFormsNum() - 2; i >= 0; --i) {
                    form = formMan_.GetForm(i);
                    if (form == this) break;
                    if (form.GetId() != Config.FORM_SUB || !((SubForm)form).IsMenu()) return;
                }
            }
            Font f;
            // The font is used only to measure button label widths for the highlight bar.
            f = g.GetFont(null);
            // These three types share one message layout: a titled window, a boxed text area for
            // text_, and a row of choice buttons.
            if (type_ == TYPE_CONFIRM || type_ == TYPE_SAVE || type_ == TYPE_BATTLEEND) {
                apdat_.DrawWindow(g, 210, 110, 0, "メッセージ");
                apdat_.DrawBox(g, 26, 90, 213, 148);
                kairo.unity.ui.TextLayout.Draw(g, text_, 26, 105, 187, 32, kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30), 6, kairo.unity.ui.TextLayout.BASE_BASE);
                // On a save dialog the buttons stay hidden until saveState_ reaches 2. The other
                // two types always show them.
                if (type_ != TYPE_SAVE || saveState_ == 2) {
                    float w;
                    int i;
                    float fw;
                    w = 0;
                    // Measures the widest label so that every highlight bar has the same width,
                    // then adds 2 px of padding.
                    for (i = 0; i < selectButtons_.Length; ++i) {
                        fw = f.StringWidthF(selectButtons_[i]);
                        if (w < fw) {
                            w = fw;
                        }
                    }
                    w += 2;
                    int offset;
                    offset = 65;
                    for (i = 0; i < selectButtons_.Length; ++i) {
                        int x;
                        // Buttons are centred on x=120 and spaced 65 px apart. With two buttons
                        // the offset is (1*65)/2 = 32, giving x = 88 and 153. With three buttons x
                        // = 55, 120 and 185.
                        x = 120 - (selectButtons_.Length - 1) * offset / 2 + i * offset;
                        if (select_ == i) {
                            g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(175, 175, 255));
                            // The highlight spans x-w/2-9 to x+w/2+9. That is 4 px wider on each
                            // side than the tap rectangle added below.
                            g.FillRect(x - w / 2 - 5 - 4, 153, w + 10 + 8, 16);
                        }
                        g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
                        g.DrawString(selectButtons_[i], x, 155, kairo.unity.ui.PaintConstants.HCENTER);
                        // A single button takes a plain SELECT tap anywhere. With several buttons,
                        // each gets its own rectangle tagged RECT | i, so the tap reports which
                        // button index was hit.
                        if (selectButtons_.Length == 1) {
                            surface.GameView.AddTouch((kairo.unity.surface.TouchConstants.SELECT));
                        } else {
                            surface.GameView.AddTouch(g, kairo.unity.surface.TouchConstants.SELECT, (int)(x - w / 2 - 5), 154, (int)(w + 10), 14, kairo.unity.surface.TouchConstants.RECT | i);
                        }
                    }
                }
            } else if (type_ == TYPE_MAIN_MENU) {
                // The main menu is the only menu drawn with DrawMenu mode 0. Every other menu type
                // uses mode 1.
                DrawMenu(g, 0);
                int research;
                research = -1;
                // Finds the menu row whose first value is 15. The loop does not break, so if
                // several rows match, the last one is used.
                for (int i = 0; i < menus_.Length; ++i) {
                    if (menus_[i][0] == 15) {
                        research = i;
                    }
                }
                // The overlay needs both the matching row and a save_.ints[Config.ALREADY] value
                // other than -1. That value is used directly as an index into itemData_.
                if (research != -1 && apdat_.save_.ints[Config.ALREADY] != -1) {
                    int y;
                    // Rows are 25 px apart from y=10, so row 3 gives y=85. The backdrop sprite
                    // starts 4 px above the text baseline.
                    y = 10 + 25 * research;
                    // On game widths of 240 or less, the backdrop gets an explicit width of
                    // 85+51+12 = 148, and the label below loses its 15 px shift to the right.
                    apdat_.DrawSebScale(g, 85, y - 4, apdat_.resCom_.seb[402], 0, view_.GetGameWidth() <= 240 ? (85 + 51 + 12) : -1, -1);
                    ItemData item;
                    item = apdat_.itemData_[apdat_.save_.ints[Config.ALREADY]];
                    g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(255, 255, 255));
                    // The label is the item's name followed by apdat_.GetResearchRatio() and a
                    // percent sign, centred at x=170 or x=185.
                    g.DrawString(LF("10,,+1"), item.name_ + " " + apdat_.GetResearchRatio() + "%", 170 + (view_.GetGameWidth() <= 240 ? 0 : 15), y, kairo.unity.ui.PaintConstants.HCENTER);
                }
                // Every menu type registers the same PUSH tap with value 22 and the PUSH_STAY
                // option. Only the DrawMenu mode differs between the menu branches.
                surface.GameView.AddTouch((kairo.unity.surface.TouchConstants.PUSH), 22, kairo.unity.surface.TouchOption.Create((kairo.unity.surface.TouchConstants.PUSH_STAY)));
            } else if (type_ == TYPE_RESIDENT_MENU) {
                DrawMenu(g, 1);
                surface.GameView.AddTouch((kairo.unity.surface.TouchConstants.PUSH), 22, kairo.unity.surface.TouchOption.Create((kairo.unity.surface.TouchConstants.PUSH_STAY)));
            } else if (type_ == TYPE_DEVELOP_MENU) {
                DrawMenu(g, 1);
                surface.GameView.AddTouch((kairo.unity.surface.TouchConstants.PUSH), 22, kairo.unity.surface.TouchOption.Create((kairo.unity.surface.TouchConstants.PUSH_STAY)));
            } else if (type_ == TYPE_INFO_MENU) {
                DrawMenu(g, 1);
                surface.GameView.AddTouch((kairo.unity.surface.TouchConstants.PUSH), 22, kairo.unity.surface.TouchOption.Create((kairo.unity.surface.TouchConstants.PUSH_STAY)));
            } else if (type_ == TYPE_SYSTEM_MENU) {
                DrawMenu(g, 1);
                surface.GameView.AddTouch((kairo.unity.surface.TouchConstants.PUSH), 22, kairo.unity.surface.TouchOption.Create((kairo.unity.surface.TouchConstants.PUSH_STAY)));
            } else if (type_ == TYPE_SORT_MENU) {
                DrawMenu(g, 1);
                surface.GameView.AddTouch((kairo.unity.surface.TouchConstants.PUSH), 22, kairo.unity.surface.TouchOption.Create((kairo.unity.surface.TouchConstants.PUSH_STAY)));
            } else if (type_ == TYPE_SLOT_MENU) {
                DrawMenu(g, 1);
                surface.GameView.AddTouch((kairo.unity.surface.TouchConstants.PUSH), 22, kairo.unity.surface.TouchOption.Create((kairo.unity.surface.TouchConstants.PUSH_STAY)));
            } else if (type_ == TYPE_TALK) {
                data.Character character;
                // humanCharaIndex_ picks the speaking character, which supplies the name label and
                // the portrait below.
                character = apdat_.characters_[humanCharaIndex_];
                apdat_.DrawWindow(g, 204, 132, 0, "会話ウィンドウ");
                apdat_.DrawBox(g, 26, 81, 213, 158);
                apdat_.resCom_.seb[7].Draw(g, 170, 155, apdat_.resCom_.img, -1);
                // The conversation text is drawn at (36,90). Once textLay_.IsEnd() is true, the
                // extra sprite 8 appears at the box corner.
                textLay_.Draw(g, 36, 90);
                if (textLay_.IsEnd()) {
                    apdat_.resCom_.seb[8].Draw(g, 201, 151, apdat_.resCom_.img, -1);
                }
                g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(28, 61, 25));
                g.DrawString(character.name_, 104, 166, kairo.unity.ui.PaintConstants.HCENTER);
                int motion;
                motion = character.GetDefaultMotionSeb(Config.ANIME_STAND);
                // Characters with resourceId_ -1 are shown as the fixed sprite 6. Otherwise the
                // standing motion is drawn through DrawHuman.
                if (character.resourceId_ == -1) {
                    apdat_.resCom_.seb[6].Draw(g, 186, 171, apdat_.resCom_.img, -1);
                } else {
                    apdat_.DrawHuman(g, 186, 179, motion, 0, 3, character);
                }
                surface.GameView.AddTouch((kairo.unity.surface.TouchConstants.SELECT));
            } else if (type_ == TYPE_EVENT) {
                // Unlike the other types, an event window draws only while it is the top form,
                // even when the forms above it are menus.
                if (!apdat_.IsTopForm(this)) return;
                apdat_.DrawWindow(g, 200, 170, 0, "イベント");
                apdat_.DrawBox(g, 26, 54, 212, 199);
                int eventId;
                // page_ indexes eventIds_ and eventTexts_ in parallel, and the id picks which
                // resEvents_ resource supplies the picture and sprites.
                eventId = eventIds_[page_];
                int baseY;
                baseY = 56;
                resEvents_[eventId].seb[0].DrawFrame(g, 29, baseY+2, resEvents_[eventId].img, frame2_, -1);
                // frame2_ steps the looping picture one frame per call and wraps at the sprite's
                // frame count.
                frame2_ = (frame2_+1)%resEvents_[eventId].seb[0].GetMaxFrame();
                frame_++;
                int h;
                // The text is revealed through a clip that grows 3 px per call and stops at 48 px,
                // so it is fully shown after 16 calls. The continue marker below appears from
                // frame_ 17.
                h = frame_*3;
                if (h >= 48) h = 48;
                g.SetClip(28, baseY+94, 182, h);
                kairo.unity.ui.TextLayout.Draw(g, eventTexts_[page_], 28, baseY+94, 182, 49, kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30), 4, kairo.unity.ui.TextLayout.HEAD_HEAD);
                // This clip confines the bouncing sprites to the picture area above the text.
                g.SetClip(30, baseY+2+1, 178, 79);
                int p;
                p = 11;
                // Only event ids 0 and 1 have a row of bouncing sprites, each with its own offset
                // table.
                if (eventId == 0 || eventId == 1) {
                    int[] bounce;
                    if (eventId == 0) {
                        bounce = new int[]{10, 9, 8, 7, 6, 5, 4, 3, 2, 1, 0, 0, 0, 0, 0, 0, 1, 2, 3, 4, 4, 3, 2, 1, 0};
                    } else {
                        bounce = new int[]{0, 0, 1, 1, 2, 2, 3, 4, 4, 5, 5, 6, 6, 7, 7, 6, 5, 4, 3, 2, 1, 1, 1, 2, 3};
                    }
                    // Each eventAnim_ entry is a separate per-sprite counter. A negative counter
                    // keeps the sprite at bounce[0], which staggers the start. Otherwise the table
                    // is read at counter/2, so each step lasts two calls, and past the end the
                    // last value holds. For event 0, a counter of 7 reads bounce[3] = 7.
                    for (h = 0; h < eventAnim_.Length; ++h) {
                        int offsetY;
                        offsetY = bounce[0];
                        if (eventAnim_[h] >= 0) {
                            if (bounce.Length > (eventAnim_[h])/2) {
                                offsetY = bounce[(eventAnim_[h])/2];
                            } else {
                                offsetY = bounce[bounce.Length-1];
                            }
                        }
                        // Sprite h uses frame h of seb[1] and sits at x = 109 + 11*h, so
                        // neighbouring sprites are 11 px apart.
                        resEvents_[eventId].seb[1].DrawFrame(g, 120-p+h*p, baseY+82+offsetY, resEvents_[eventId].img, h, -1);
                        // The counter is advanced after drawing, so the next call reads the next
                        // table position.
                        eventAnim_[h]++;
                    }
                }
                // The clip is cleared before the continue marker is drawn so that the marker is
                // not cut off by the picture clip.
                g.ClearClip();
                if (frame_ >= 17) {
                    apdat_.resCom_.seb[8].Draw(g, 203, baseY+145, apdat_.resCom_.img, -1);
                }
                surface.GameView.AddTouch((kairo.unity.surface.TouchConstants.SELECT));
            } else if (type_ == TYPE_CONFIG) {
                int[] win;
                // The box holds the six rows (24 px each); the two help lines go under it.
                win = DrawWindow(g, 210, 210, "設定", 4, 4, 21+21, 80, 4);
                int left;
                // From how it is used here, win[7] and win[5] serve as the box's left and right
                // edges, win[4] as its top and win[6] as its bottom.
                left = win[7]+10;
                int rowY;
                rowY = win[4]+10;
                int rowHeight;
                rowHeight = 24;
                int valueX;
                valueX = left+65;
                int rightX;
                rightX = win[5]-15;
                // One row per config kind. The highlight width is 54 for the volume rows, 72 for
                // currency and orientation, and 56 otherwise. Outside Japanese it is always 56.
                for (int i = 0; i < CONFIG_KINDS; ++i) {
                    int w;
                    w = 56;
                    if (i == CONFIG_BGM || i == CONFIG_SE) {
                        w = 54;
                    } else if (i == CONFIG_CURRENCY || i == CONFIG_ORIENTATION) {
                        w = 72;
                    }
                    if (select_ == i) {
                        g.SetColor(159, 189, 255);
                        if (Jp()) {
                            g.FillRect(left-1, rowY-1, w+2, 14);
                        } else {
                            g.FillRect(left-1, rowY-1, 56, 14);
                        }
                    }
                    int m;
                    // m marks the end of the label tap zone and the start of the value tap zones,
                    // 30 px into the row.
                    m = left+30;
                    // The label tap region starts 120 px left of the origin and runs to m, so taps
                    // left of the label also select the row.
                    surface.GameView.AddTouch(g, 6, -120, rowY-6, 120+m, rowHeight, kairo.unity.surface.TouchConstants.RECT | i);
                    g.SetColor(30, 30, 30);
                    g.DrawString(CONFIG_NAMES[i], left, rowY);
                    int valueIndex;
                    // GetTouchValue gives the row's current setting. For reversed rows it is
                    // flipped with (v+1)%2, so 0 shows as option 1 and 1 as option 0.
                    valueIndex = GetTouchValue(CONFIG_VALUES[i], 0);
                    if (CONFIG_VALUE_REVERSE[i]) {
                        valueIndex = (valueIndex+1)%2;
                    }
                    // Volume rows show a number instead of options. They register a left zone
                    // (touch 21), a right zone (touch 20) and a drag strip (touch 19) running from
                    // valueX+25 across rightX-valueX-35 px, with the row id carried in the
                    // extended values.
                    if (i == CONFIG_BGM || i == CONFIG_SE) {
                        g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
                        g.DrawString(valueIndex, valueX-12, rowY, kairo.unity.ui.PaintConstants.RIGHT);
                        surface.GameView.AddTouch(g, 21, m, rowY-6, valueX+20-m, rowHeight, kairo.unity.surface.TouchConstants.RECT | i, kairo.unity.surface.TouchOption.Create().ExtendValues(65552));
                        surface.GameView.AddTouch(g, 20, rightX-20, rowY-6, 240, rowHeight, kairo.unity.surface.TouchConstants.RECT | i, kairo.unity.surface.TouchOption.Create().ExtendValues(65554));
                        surface.GameView.AddTouch(g, 19, valueX+25, rowY-6, rightX-valueX-25-10, rowHeight, CONFIG_VALUES[i], kairo.unity.surface.TouchOption.Drag(g.GetOriginX()+valueX+25, g.GetOriginY(), rightX-valueX-25-10, 0, 6, 0).Flag(4).ExtendValues(kairo.unity.surface.TouchConstants.RECT | i));
                    } else {
                        // Each option name is centred in one of two equal regions between valueX
                        // and rightX, so rows are laid out for two options.
                        for (int j = 0; j < CONFIG_VALUE_NAMES[i].Length; ++j) {
                            int[] region;
                            region = apdat_.GetEvenlyDivisionArea(valueX, rightX, 2, j, 2);
                            bool select;
                            select = false;
                            // The orientation row has a special case. Option 0 is marked when the
                            // stored value is -1, and option 1 is marked for any other value.
                            // Tapping option 1 stores app_.GetOrientation() rather than 1.
                            if (i == CONFIG_ORIENTATION) {
                                if (j == 0 && valueIndex == -1) {
                                    select = true;
                                }
                                if (j == 1 && valueIndex != -1) {
                                    select = true;
                                }
                            } else {
                                if (valueIndex == j) {
                                    select = true;
                                }
                            }
                            if (select) {
                                g.SetColor(159, 189, 255);
                                g.FillRect(region[0]+(region[1]-region[0])/2-26-1, rowY-1, 54, 14);
                            }
                            g.SetColor(30, 30, 30);
                            // Speed option 0 is greyed out and gets no tap region, because the
                            // continue below skips it, while sysSave_ SYSSAVEI_OPEN_HIGHSPEED is
                            // 0.
                            if (i == CONFIG_SPEED && j == 0 && apdat_.sysSave_.ints[AppData.SYSSAVEI_OPEN_HIGHSPEED] == 0) {
                                g.SetColor(128, 128, 128);
                            }
                            g.DrawString(CONFIG_VALUE_NAMES[i][j], region[0]+(region[1]-region[0])/2, rowY, kairo.unity.ui.PaintConstants.HCENTER);
                            if (i == CONFIG_SPEED && j == 0 && apdat_.sysSave_.ints[AppData.SYSSAVEI_OPEN_HIGHSPEED] == 0) {
                                continue;
                            }
                            int touchValue;
                            if (i == CONFIG_ORIENTATION) {
                                if (j == 0) {
                                    touchValue = -1;
                                } else {
                                    touchValue = app_.GetOrientation();
                                }
                            } else {
                                // For reversed rows the stored value is flipped the same way as
                                // when reading, so a tap on option j writes back the value that
                                // displays as j.
                                touchValue = j;
                                if (CONFIG_VALUE_REVERSE[i]) {
                                    touchValue = (touchValue+1)%2;
                                }
                            }
                            // The first option's tap region starts at m, so it also covers the gap
                            // after the label. Later options extend 240 px from their region
                            // start, so taps to the right of the row still land on them.
                            if (j == 0) {
                                surface.GameView.AddTouch(g, 6, m, rowY-6, region[1]+2-m, rowHeight, Tv(CONFIG_VALUES[i], touchValue), kairo.unity.surface.TouchOption.Create().ExtendValues(kairo.unity.surface.TouchConstants.RECT | i));
                            } else {
                                surface.GameView.AddTouch(g, 6, region[0]-2, rowY-6, 240, rowHeight, Tv(CONFIG_VALUES[i], touchValue), kairo.unity.surface.TouchOption.Create().ExtendValues(kairo.unity.surface.TouchConstants.RECT | i));
                            }
                        }
                        // The arrows bob outward: loopCounter_%20/5 runs 0 to 3, moving them up to
                        // 3 px over each 20-count cycle.
                        apdat_.resCom_.DrawSeb(g, valueX-7-loopCounter_%20/5, rowY+4, 9, 3);
                        apdat_.resCom_.DrawSeb(g, rightX+loopCounter_%20/5, rowY+4, 9, 1);
                    }
                    rowY += rowHeight;
                }
                // The help lines under the box depend on which row select_ points at. Rows without
                // a case show no help.
                rowY = GetBoxFooterY(win[6]);
                if (select_ == CONFIG_QUALITY) {
                    g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
                    g.DrawString("速度優先にすると一部の演出や", win[7]+15, rowY, 17);
                    g.DrawString("表示が削除されます", win[7]+15, rowY+18, 17);
                } else if (select_ == CONFIG_SPEED) {
                    g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
                    g.DrawString("ゲームの動作速度を変更します", win[7]+15, rowY, 17);
                    g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(200, 0, 0));
                    // The second speed line is drawn in red and without the anchor 17 that the
                    // other help lines pass.
                    g.DrawString("ｹﾞｰﾑをｸﾘｱすると変更できます", win[7]+15, rowY+18);
                } else if (select_ == CONFIG_BGM || select_ == CONFIG_SE) {
                    g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
                    g.DrawString("ゲーム中のボリュームを", win[7]+15, rowY, 17);
                    g.DrawString("設定します", win[7]+15, rowY+18, 17);
                } else if (select_ == CONFIG_CURRENCY) {
                    g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
                    g.DrawString("お金の表記を変更できます", win[7]+15, rowY, 17);
                    g.DrawString("\\100 = $1というレートです", win[7]+15, rowY+18, 17);
                } else if (select_ == CONFIG_ORIENTATION) {
                    g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
                    g.DrawString("本体の向きに合わせて", win[7]+15, rowY, 17);
                    g.DrawString("画面を回転するか設定します", win[7]+15, rowY+18, 17);
                }
            } else if (type_ == TYPE_MANUAL) {
                // Outside Japanese the manual window is 50 px wider. The arrows and box each move
                // out by 25 px on each side.
                int extraWidth;
                extraWidth = 0;
                if (!Jp()) {
                    extraWidth = 50;
                }
                // The title shows the current page out of manualTexts_.Length, with page_ counted
                // from zero.
                apdat_.DrawWindow(g, 180+extraWidth, 180, 0, LT("遊び方 ")+(page_+1)+"/"+apdat_.manualTexts_.Length);
                // The page arrows (touches 16 and 18) bob with frame_%20/5, the same way as the
                // config arrows.
                surface.GameView.AddTouch(g, 1, 16-frame_%20/5-extraWidth/2, 55, apdat_.resCom_.seb[9], 3, 16);
                surface.GameView.AddTouch(g, 1, 193+frame_%20/5+extraWidth/2, 55, apdat_.resCom_.seb[9], 1, 18);
                apdat_.DrawBox(g, 55-extraWidth/2, 55, 203+extraWidth/2, 202);
                // The last manual page is a fixed scene with figures and a title line instead of
                // text. It draws the last three entries of characters_ together with
                // characters_[1].
                if (page_ == apdat_.manualTexts_.Length-1) {
                    g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
                    g.DrawString("このゲームについて", 120, 70, kairo.unity.ui.PaintConstants.HCENTER);
                    int motion;
                    motion = apdat_.characters_[1].GetDefaultMotionSeb(Config.ANIME_CALL2);
                    int n;
                    // n is frame2_ wrapped to the frame count of the call motion, so that figure
                    // loops its animation.
                    n = frame2_%apdat_.resBBody_.seb[motion].GetMaxFrame();
                    apdat_.DrawHuman(g, 113, 127, apdat_.characters_[apdat_.characters_.Length-3].GetDefaultMotionSeb(Config.ANIME_STAND), 0, 3, apdat_.characters_[apdat_.characters_.Length-3]);
                    apdat_.resChip_.DrawSeb(g, 100, 130, apdat_.chipModels_[12].seb_, 0);
                    apdat_.DrawHuman(g, 140, 152, apdat_.characters_[1].GetDefaultMotionSeb(Config.ANIME_CALL2), n, 0, apdat_.characters_[1]);
                    apdat_.DrawHuman(g, 92, 135, apdat_.characters_[apdat_.characters_.Length-2].GetDefaultMotionSeb(8), frame2_%apdat_.resNBody_.seb[apdat_.characters_[apdat_.characters_.Length-2].GetDefaultMotionSeb(8)].GetMaxFrame(), 3, apdat_.characters_[apdat_.characters_.Length-2]);
                    apdat_.DrawHuman(g, 90, 155, apdat_.characters_[apdat_.characters_.Length-1].GetDefaultMotionSeb(Config.ANIME_STAND), frame2_%apdat_.characters_[apdat_.characters_.Length-1].GetDefaultMotionSeb(Config.ANIME_STAND), 3, apdat_.characters_[apdat_.characters_.Length-1]);
                    // The title line adds " Lite" when Config.TRIAL_VERSION is set.
                    g.DrawString(LT("アストロ探検隊")+(kairo.common.cfg.Config.TRIAL_VERSION ? " Lite" : ""), 120, 162, kairo.unity.ui.PaintConstants.HCENTER);
                    g.DrawString("(C)サンプル工房", 120, 178, kairo.unity.ui.PaintConstants.HCENTER);
                } else {
                    // Every other manual page draws textLay_, shifted left by the same 25 px when
                    // the window is widened.
                    textLay_.Draw(g, 53-extraWidth/2, 70);
                }
                // Any tap advances the page, and the SELECT_BACK option lets the same tap act as a
                // back action.
                surface.GameView.AddTouch((kairo.unity.surface.TouchConstants.SELECT), kairo.unity.surface.TouchOption.Create((kairo.unity.surface.TouchConstants.SELECT_BACK)));
            } else if (type_ == TYPE_NEWS) {
                // The news title shows page_+1 out of pagesNum_. Outside Japanese an extra space
                // is inserted before the page count.
                apdat_.DrawWindow(g, 180, 180, 0, LT("アストロ通信 ")+(Jp() ? "" : " ")+(page_+1)+"/"+pagesNum_+"");
                // Page arrows are registered only when there is more than one page.
                if (pagesNum_ > 1) {
                    surface.GameView.AddTouch(g, 1, 16-frame_%20/5, 55, apdat_.resCom_.seb[9], 3, 16);
                    surface.GameView.AddTouch(g, 1, 193+frame_%20/5, 55, apdat_.resCom_.seb[9], 1, 18);
                }
                g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
                System.String temp;
                // The month and week are stored from zero and shown plus one. The two values go
                // into the template's <0> and <1>, joined by a tab.
                temp = LT("<0>月 <1>週", ""+(apdat_.save_.ints[Config.MONTH]+1)+"\t"+(apdat_.save_.ints[Config.WEEK]+1)+"");
                g.DrawString(LF("10,+3,+5"), temp, 165, 57, kairo.unity.ui.PaintConstants.RIGHT);
                apdat_.DrawBox(g, 55, 73, 203, 202);
                apdat_.resCom_.seb[17].DrawFrame(g, 40, 70, apdat_.resCom_.img, 0, -1);
                apdat_.resCom_.seb[17].DrawFrame(g, 175, 72, apdat_.resCom_.img, 1, -1);
                // The third argument scrolls the text by page_*108 per page, so page 2 starts 216
                // units in.
                textLay_.Draw(g, 47, 85, page_*18*6);
                surface.GameView.AddTouch((kairo.unity.surface.TouchConstants.SELECT), kairo.unity.surface.TouchOption.Create((kairo.unity.surface.TouchConstants.SELECT_BACK)));
            } else if (type_ == TYPE_WAIT) {
            } else if (type_ == TYPE_POINT) {
                // The clear point screen reveals its lines one by one. select_ works as a reveal
                // counter, and page_ selects which block of entries is shown.
                apdat_.DrawWindow(g, 228, 166, 11, "クリアポイント");
                int q;
                q = 12;
                apdat_.DrawBox(g, 13, q+73, 223, q+183);
                g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
                // The page is labelled with a letter, (char)(65+page_): page 0 shows A and page 2
                // shows C.
                g.DrawString(LT("ｸﾘｱﾎﾟｲﾝﾄの計算")+" "+(char)(65+page_), 120, q+58, kairo.unity.ui.PaintConstants.HCENTER);
                int dp;
                dp = 0;
                int i;
                i = 0;
                // POINT_PAGE holds the end index of each page, so page p covers entries
                // POINT_PAGE[p-1] up to POINT_PAGE[p]-1. The loop stops at select_, so only
                // entries revealed so far are drawn.
                if (page_ > 0) {
                    i = POINT_PAGE[page_-1];
                }
                for (; i <= select_ && i < POINT_PAGE[page_]; ++i) {
                    // The last entry of a page is centred at the foot of the box instead of being
                    // listed as a label and points pair.
                    if (i == POINT_PAGE[page_]-1) {
                        g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
                        g.DrawString(edItems_[i], 120, q+186, kairo.unity.ui.PaintConstants.HCENTER);
                        break;
                    } else {
                        g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(60, 100, 200));
                        g.DrawString(LF(",-10"), edItems_[i], 26, q+76+6+16*dp);
                        // An entry with POINT_LINES of 2 puts its points on the next line, so dp
                        // advances once before the value and again after it.
                        if (POINT_LINES[i] == 2) dp++;
                        g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(0, 0, 60));
                        g.DrawString(LT("= + <0>P", main.AppData.CommaSeparate(edEffectPoints_[i])), 214, q+76+6+16*dp, kairo.unity.ui.PaintConstants.RIGHT);
                        dp++;
                    }
                }
                // The next command and its tap appear only once select_ has passed every entry on
                // the page.
                if (select_ == POINT_PAGE[page_]) {
                    DrawCommand(g, "次へ", 223, q+186, kairo.unity.ui.PaintConstants.RIGHT, true, 1, false);
                    surface.GameView.AddTouch((kairo.unity.surface.TouchConstants.SELECT));
                }
            } else if (type_ == TYPE_COMPACT) {
            } else if (type_ == TYPE_BUILD) {
                int w;
                w = 7;
                int steps;
                steps = 3;
                int m;
                m = 153;
                int height;
                height = 188;
                // The panel is 153 px wide and centred in 240 px. w = (240-153)/2-64 = -21, so
                // every w+64 edge comes out at x=43. The starting value of 7 is overwritten here.
                w = (240-m)/2-64;
                frame_++;
                // frame_ is clamped to steps (3), so the panel grows in over three calls. Sizes
                // scale by frame_/3; for example, the outer width is 51, 102 and then 153.
                if (frame_ > steps) frame_ = steps;
                g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(15, 23, 72));
                g.DrawRect(w+64, 24, m*frame_/steps, height*frame_/steps);
                g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(15, 23, 72));
                g.DrawRect(w+64, 24, (m-1)*frame_/steps, (height-1)*frame_/steps);
                g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(97, 169, 255));
                g.DrawRect(w+65, 25, (m-2)*frame_/steps, (height-2)*frame_/steps);
                g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(97, 169, 255));
                g.DrawRect(w+65, 25, (m-3)*frame_/steps, (height-3)*frame_/steps);
                int tabWidth;
                tabWidth = 51;
                System.String[] tabNames;
                tabNames = new System.String[]{"環境", "労働", "観光"};
                int[] tabCategories;
                tabCategories = new int[]{0, 1, 2};
                int i;
                for (i = 0; i < 3; ++i) {
                    int h;
                    // The tab sprite scale rises 333, 666 and then 1000 as the panel opens.
                    h = 1000*frame_/steps;
                    int px;
                    px = w+66+tabWidth*i;
                    apdat_.DrawSeb(g, px, 26, apdat_.resCom_.seb[4], apdat_.resCom_.img, kairo.unity.ui.Graphics.HCENTER, h, h);
                    // The active category gets the highlight sprite and black text. Other tabs use
                    // grey text.
                    if (i == buildCategory_) {
                        apdat_.DrawSeb(g, px+2, 28, apdat_.resCom_.seb[2], apdat_.resCom_.img, 0, h, h, tabWidth-4, -1);
                        g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(0, 0, 0));
                    } else {
                        g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(102, 102, 102));
                    }
                    g.DrawString(LF("10,,+1"), tabNames[i], px+tabWidth/2+1, 30, kairo.unity.ui.PaintConstants.HCENTER);
                    bool hasNew;
                    hasNew = false;
                    // A tab shows the new marker if any chip model flagged in newChipModels_
                    // belongs to its category. The search stops at the first match.
                    for (int j = 0; j < apdat_.newChipModels_.Length; ++j) {
                        if (!apdat_.newChipModels_[j]) continue;
                        if (apdat_.chipModels_[j].category_ == tabCategories[i]) {
                            hasNew = true;
                            break;
                        }
                    }
                    if (hasNew) {
                        apdat_.resCom_.DrawSeb(g, px+3, 24, 99);
                    }
                }
                int cellW;
                cellW = 72;
                int cellH;
                cellH = 71;
                // Eight cells in two columns and four rows. Cell i shows list entry
                // scrollValue_*2+i, so scrollValue_ counts rows scrolled.
                for (i = 0; i < 8; ++i) {
                    int x;
                    x = i%2;
                    int y;
                    y = i/2;
                    g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(97, 169, 255));
                    // The fill width divides by the literal 3, which matches steps, while the
                    // height uses steps.
                    g.FillRect(w+66+cellW*x, 50+cellH*y, (cellW+1)*frame_/3, (cellH+2)*frame_/steps);
                    g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(52, 102, 255));
                    g.DrawRect(w+67+cellW*x, 51+cellH*y, (cellW-2)*frame_/steps, (cellH-1)*frame_/steps);
                    g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(182, 85, 102));
                    g.DrawRect(w+68+cellW*x, 52+cellH*y, (cellW-4)*frame_/steps, (cellH-3)*frame_/steps);
                    g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(24, 56, 79));
                    g.FillRect(w+69+cellW*x, 53+cellH*y, (cellW-5)*frame_/steps, (cellH-4)*frame_/steps);
                    // The selection frame is drawn when select_ equals this cell's list index.
                    if (select_ == scrollValue_*2+i) {
                        apdat_.resCom_.DrawSeb(g, w+69+cellW*x, 53+cellH*y, 92);
                    }
                    // A cell's tap region reports RECT | list index. The left column gets a 10 px
                    // left margin so taps just outside the panel still hit it.
                    surface.GameView.AddTouch(g, kairo.unity.surface.TouchConstants.ON, w+66+cellW*x, 50+cellH*y, (cellW+1)*frame_/3, (cellH+2)*frame_/steps, kairo.unity.surface.TouchConstants.RECT | (scrollValue_*2+i), kairo.unity.surface.TouchOption.Create((kairo.unity.surface.TouchConstants.PUSH_LEFT)).Margin(x != 0 ? 0 : 10, 0, 0, 0));
                    int k;
                    k = scrollValue_*2+i;
                    // Cells past the end of the category list keep their empty frame with no icon.
                    if (k < buildList_[buildCategory_].Length) {
                        // The clip keeps the icon and badges inside the cell while the panel is
                        // still growing.
                        g.SetClip(w+69+cellW*x, 53+cellH*(i/2), (cellW-5)*frame_/steps, (cellH-4)*frame_/steps);
                        int iconX, iconY;
                        iconX = w+69+cellW*x+(cellW-5-8)/2-2;
                        iconY = 53+cellH*y+MOVE_POS-2-25;
                        int[] id;
                        id = buildList_[buildCategory_][k];
                        // An entry whose first value is -1 is shown with the fixed sprite from
                        // resGame_. Elsewhere its name is 撤去 and it has no price. Other entries
                        // use id[1] as the chipModels_ index.
                        if (id[0] == -1) {
                            apdat_.resGame_.seb[2].Draw(g, iconX, iconY, apdat_.resGame_.img, -1);
                        } else {
                            data.ChipModel model;
                            model = apdat_.chipModels_[id[1]];
                            kairo.unity.ui.ResourceManager res;
                            res = apdat_.resChip_;
                            // seb_ values of 100 or more come from the seasonal resource, indexed
                            // by seb_%100. For example, 104 draws resChipSeason_.seb[4].
                            if (model.seb_ >= 100) {
                                res = apdat_.resChipSeason_;
                            }
                            res.seb[(model.seb_)%100].DrawFrame(g, iconX, iconY, res.img, model.frame_, -1);
                            if (apdat_.newChipModels_[model.id_]) {
                                apdat_.resCom_.DrawSeb(g, w+69+cellW*x+2, 53+cellH*(i/2)+3, 99);
                            }
                            // Models with flag 8 also show id[0], prefixed with "<", as a number
                            // image at the cell's top right.
                            if (model.Check(8)) {
                                iconX = w+69+cellW*x+(cellW-5);
                                iconY = 53+cellH*(i/2);
                                apdat_.DrawNumImage(g, 93, "<"+id[0], iconX-2, iconY+3, 2, 4);
                            }
                        }
                        g.ClearClip();
                    }
                }
                for (i = 0; i < 3; ++i) {
                    int x;
                    x = w+66+tabWidth*i;
                    // Each tab has a tap region reporting BTN_UP | tab index, with a 30 px margin
                    // below it.
                    surface.GameView.AddTouch(g, 3, x, 26, 54, 20, kairo.unity.surface.TouchConstants.BTN_UP | i, kairo.unity.surface.TouchOption.Create().Margin(0, 0, 30, 0));
                }
                // The scroll bar is told the row count (Length+1)/2, rounded up. For example, 7
                // entries give 4 rows.
                surface.GameView.AddTouch(g, 14, w+64+m-6, 50, 3, 163, kairo.unity.surface.TouchConstants.BTN_RIGHT, kairo.unity.surface.TouchOption.Create(new int[]{(buildList_[buildCategory_].Length+1)/2, 3, kairo.unity.surface.TouchConstants.RECT}));
                surface.GameView.AddTouch(g, 18, w+64+10-loopCounter_%20/5-5, 140, apdat_.resCom_.seb[9], 3, 16, kairo.unity.surface.TouchOption.Create().Margin(20, 5, 20, 5));
                surface.GameView.AddTouch(g, 18, w+64+m-10+loopCounter_%20/5, 140, apdat_.resCom_.seb[9], 1, 18, kairo.unity.surface.TouchOption.Create().Margin(5, 20, 20, 5));
                int cursorCol;
                // The cursor's cell is select_ relative to the first visible entry: column by %2,
                // row by /2.
                cursorCol = (select_-scrollValue_*2)%2;
                int cursorRow;
                cursorRow = (select_-scrollValue_*2)/2;
                apdat_.resCom_.seb[0].Draw(g, w+135+cellW*cursorCol, 80+cellH*cursorRow-2, apdat_.resCom_.img, -1);
                // The info bar is drawn in screen coordinates. The origin is reset and, when the
                // pad is in mode 2, the bar is shifted past the side soft area.
                g.SetOrigin(0, 0);
                int barX;
                barX = 0;
                if (pad_.GetMode() == 2) {
                    barX += view_.GetSideSoftWidth();
                }
                int barWidth;
                barWidth = main.AppData.ClampMin(view_.GetGameWidth(), 240+view_.GetSideSoftWidth()*2);
                // BeginTempRender replaces g, and EndTempRender below must be paired with it
                // before the branch ends.
                g = apdat_.BeginTempRender(g);
                apdat_.DrawSebScale(g, barX, view_.GetGameHeight()-22-configData_[type_][2], apdat_.resCom_.seb[84], 0, barWidth-view_.GetSideSoftWidth()*2, -1);
                // When select_ points past the list, for example at an empty cell, the bar is
                // drawn without a name or costs.
                if (select_ < buildList_[buildCategory_].Length) {
                    int[] id;
                    id = buildList_[buildCategory_][select_];
                    System.String name;
                    name = "";
                    int price;
                    price = -1;
                    int upkeep;
                    upkeep = -1;
                    // price stays -1 for the demolition entry, so the cost line below is skipped.
                    if (id[0] == -1) {
                        name = "撤去";
                    } else {
                        name = apdat_.chipModels_[id[1]].name_;
                        price = apdat_.chipModels_[id[1]].price_;
                        upkeep = apdat_.chipModels_[id[1]].upkeep_;
                    }
                    g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
                    // The name is raised by configData_[type_][2], but the cost line is not.
                    g.DrawString(LF("10,,+1"), name, barX+8, view_.GetGameHeight()-17+1-configData_[type_][2]);
                    if (price != -1) {
                        int rowY;
                        rowY = view_.GetGameHeight()-17+1;
                        if (Jp()) {
                            g.DrawString("維持", barX+88+6-12, rowY);
                            g.DrawString(YEN("万", upkeep), 148, rowY, kairo.unity.ui.PaintConstants.RIGHT);
                            g.DrawString("建設", barX+160, rowY);
                            // The build cost is red when it exceeds the saved money and blue
                            // otherwise. The upkeep is always drawn in the base colour.
                            if (price > apdat_.save_.lngs[AppData.SAVEL_MONEY]) {
                                g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(200, 0, 0));
                            } else {
                                g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(0, 0, 200));
                            }
                            g.DrawString(YEN("万", price), barX+232, rowY, kairo.unity.ui.PaintConstants.RIGHT);
                        } else {
                            // Outside Japanese the whole cost line is one TextLayout string, and
                            // the cost colour is set with inline <co=...> markup.
                            System.String color;
                            if (price > apdat_.save_.lngs[AppData.SAVEL_MONEY]) {
                                color = "<co=C80000>";
                            } else {
                                color = "<co=0000C8>";
                            }
                            System.String text;
                            text = LT("維持") + "  " + YEN("万", upkeep) + "   " + LT("建設") + "  " + color + YEN("万", price) + "</co>";
                            kairo.unity.ui.TextLayout.Draw(LF("10,,+1"), g, text, barX+232, rowY, -1, -1, kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30), 2, 4);
                        }
                    }
                }
                g = apdat_.EndTempRender(g, 0);
            } else if (type_ == TYPE_CHIPMAP) {
                data.ChipModel model;
                // The building info window stacks optional rows 16 px apart. startY records where
                // the rows began so the icon placement can tell whether any row was drawn.
                model = mapchip_.GetModel();
                int upkeep;
                upkeep = mapchip_.GetUpkeep();
                int[] win;
                win = DrawWindow(g, 218, 174, "建物情報", 8, 24, 21, 0, 4);
                g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
                g.DrawString(mapchip_.GetModel().name_, 120, win[4]-14, kairo.unity.ui.PaintConstants.HCENTER);
                int left;
                left = win[7]+10;
                int y;
                y = win[4]+7;
                int labelX;
                labelX = left+70;
                y += 5;
                int startY;
                startY = y;
                // The sightseeing row appears when the model has a positive value or the VIEWSIGHT
                // flag. With VIEWSIGHT, the live value from mapchip_ replaces the model value.
                if (model.sightseeing_ > 0 || model.Check(Config.VIEWSIGHT)) {
                    int value;
                    value = model.sightseeing_;
                    System.String label;
                    label = "観光度";
                    if (model.Check(Config.VIEWSIGHT)) {
                        value = mapchip_.GetSightseeing();
                    }
                    g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(60, 100, 200));
                    g.DrawString(LF("10,-16,+1"), label, labelX, y);
                    g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
                    g.DrawString(LF("10,+5,+1"), StringUtil.Replace(LT("<0>"), "<0>", "" + value), win[5]-10, y, kairo.unity.ui.PaintConstants.RIGHT);
                    y += 16;
                }
                if (upkeep > 0) {
                    g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(60, 100, 200));
                    g.DrawString(LF("10,-16,+1"), "維持費", labelX, y);
                    g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
                    System.String text;
                    text = StringUtil.Replace(LT("<0>/月"), "<0>", YEN("万", upkeep));
                    g.DrawString(LF("10,+5,+1"), text, win[5]-10, y, kairo.unity.ui.PaintConstants.RIGHT);
                    y += 16;
                }
                // With flag 32768 the residents row shows the first human's character name, or
                // dashes when there are none.
                if (mapchip_.Check(32768)) {
                    g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(60, 100, 200));
                    g.DrawString(LF("10,-16,+1"), "住民", labelX, y);
                    System.String owner;
                    owner = "--------";
                    if (mapchip_.humans_.Size() > 0) {
                        owner = ((game.Human)mapchip_.humans_.FirstElement()).GetCharacter().name_;
                    }
                    g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
                    g.DrawString(LF("10,+5,+1"), owner, win[5]-10, y, kairo.unity.ui.PaintConstants.RIGHT);
                    y += 16;
                }
                // The product rows appear if any of the four flags is set. The label comes from
                // 33554432 first, then 262144, and otherwise keeps the default.
                if (mapchip_.Check(128 | 262144 | 16777216 | 33554432)) {
                    System.String label;
                    label = "生産品";
                    int item;
                    item = mapchip_.GetPlantItem();
                    if (mapchip_.Check(33554432)) {
                        label = "加工品";
                    } else if (mapchip_.Check(262144)) {
                        label = "製品";
                    }
                    g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(60, 100, 200));
                    g.DrawString(LF("10,-16,+1"), label, labelX, y);
                    y += 16;
                    g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
                    // With no plant item (-1), both the item line and the stock show dashes.
                    if (item != -1) {
                        if (Jp()) {
                            g.DrawString(LF("10,,+1"), apdat_.itemData_[item].name_, labelX+12, y);
                            g.DrawString(LF("10,,+1"), YEN("万", apdat_.itemData_[item].price_), win[5]-10, y, kairo.unity.ui.PaintConstants.RIGHT);
                        } else {
                            kairo.unity.ui.TextLayout.Draw(LF("10,+5,+1"), g, apdat_.itemData_[item].name_ + "  " + YEN("万", apdat_.itemData_[item].price_), win[5]-10, y, -1, -1, kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30), 2, 4);
                        }
                    } else {
                        g.DrawString(LF("10,,+1"), "----------", labelX+12, y);
                    }
                    y += 16;
                    System.String stock;
                    stock = "--";
                    if (item != -1) {
                        stock = ""+mapchip_.GetStock(item);
                    }
                    System.String amount;
                    // The amount reads stock/capacity, with 個 added in Japanese. For example, a
                    // stock of 3 and a capacity of 10 gives 3/10個.
                    amount = "<0>/<1>" + (Jp() ? "個" : "");
                    amount = StringUtil.Replace(amount, "<0>", stock);
                    amount = StringUtil.Replace(amount, "<1>", "" + model.capacity_);
                    g.DrawString(LF("10,+5,+1"), amount, win[5]-10, y, kairo.unity.ui.PaintConstants.RIGHT);
                    y += 16;
                }
                if (mapchip_.Check(1048576)) {
                    data.ExploreData explore;
                    // Flag 1048576 rows come from the explore data found by SearchExploreData(2,
                    // model.id_), and that result is used without a null check.
                    explore = apdat_.SearchExploreData(2, model.id_);
                    g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(60, 100, 200));
                    g.DrawString(LF("10,,+1"), "探索率", labelX, y);
                    g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
                    g.DrawString(LF("10,+5,+1"), ""+explore.GetExploreRatio(explore.exploreProgress_)+"% ", win[5]-10, y, kairo.unity.ui.PaintConstants.RIGHT);
                    y += 16;
                    data.BattleFieldData field;
                    field = explore.GetLastBattleField();
                    // The danger row needs a last battle field with a nonzero breed_, which also
                    // avoids dividing by zero. It shows 10 + (breedCount_/2)*90/breed_; for
                    // example, breedCount_ 10 and breed_ 5 give 10+5*90/5 = 100.
                    if (field != null && field.breed_ != 0) {
                        g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(60, 100, 200));
                        g.DrawString(LF("10,,+1"), "危険度", labelX, y);
                        int breed;
                        breed = field.breedCount_/2;
                        g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
                        g.DrawString(LF("10,+5,+1"), "" + (10+breed*90/field.breed_) + "% ", win[5]-10, y, kairo.unity.ui.PaintConstants.RIGHT);
                        y += 16;
                    }
                    g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(60, 100, 200));
                    g.DrawString(LF("10,,+1"), "探索難度", labelX, y);
                    int i;
                    // Draws difficulty_+1 icons, up to five, from right to left 14 px apart.
                    // Difficulty 2 gives three icons. j is always 1 when drawn because the loop
                    // breaks first otherwise.
                    for (i = 0; i < 5; ++i) {
                        int j;
                        j = 0;
                        if (i <= explore.difficulty_) {
                            j = 1;
                        } else {
                            break;
                        }
                        apdat_.resCom_.DrawSeb(g, win[5]-10-12-i*14, y-1, 39, j);
                    }
                    y += 16;
                }
                if (mapchip_.Check(67108864)) { // star observatory: data_ = {research points x100, fee}
                    g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(60, 100, 200));
                    g.DrawString(LF("10,,+1"), "手に入る研究ﾎﾟｲﾝﾄ", labelX, y);
                    y += 16;
                    g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
                    System.String points;
                    points = "";
                    // data_[0] is read in hundredths. 300 shows "3", and 250 shows the range
                    // "2－3".
                    if (model.data_[0] % 100 == 0) {
                        points = ""+(model.data_[0]/100);
                    } else {
                        points = (model.data_[0]/100)+"－"+(model.data_[0]/100+1);
                    }
                    g.DrawString(LF("10,+5,+1"), StringUtil.Replace("<0>pt", "<0>", points), win[5]-10, y, kairo.unity.ui.PaintConstants.RIGHT);
                    y += 16;
                    g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(60, 100, 200));
                    g.DrawString(LF("10,,+1"), "利用料", labelX, y);
                    g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
                    g.DrawString(LF("10,+5,+1"), YEN("万", model.data_[1]), win[5]-10, y, kairo.unity.ui.PaintConstants.RIGHT);
                    y += 16;
                }
                int iconX;
                iconX = left+10;
                // If no info row was drawn, the icon is centred in the box instead of sitting at
                // the left.
                if (startY == y) {
                    iconX = win[7]+(win[5]-win[7])/2-20;
                }
                y = startY-5;
                int frame;
                frame = mapchip_.GetFrame();
                // 0x040080 is 262144 | 128. Models with either flag take their frame from
                // buildFrame_/100 instead of the chip's own frame.
                if (mapchip_.Check(0x040080)) {
                    frame = buildFrame_/100;
                }
                mapchip_.GetResource().seb[(model.seb_)%100].DrawFrame(g, iconX, y+15, mapchip_.GetResource().img, frame, -1);
                // The model explanation fills a 28 px band just above the box bottom.
                kairo.unity.ui.TextLayout.Draw(g, mapchip_.GetModel().explain_, win[7]+8, win[6]-5-28, win[5]-win[7]-16, 28, kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30), 4, kairo.unity.ui.TextLayout.BASE_HEAD);
                y = win[6]+4;
                // When findMapChips_ is false for this cell, only a red notice is drawn and no tap
                // region is added, so the form cannot be confirmed by a tap.
                if (!apdat_.map_.findMapChips_[mapchip_.yi_][mapchip_.xi_]) {
                    g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(200, 0, 0));
                    g.DrawString("陸地がつながっていません", 120, y, kairo.unity.ui.PaintConstants.HCENTER);
                } else {
                    g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(0, 0, 0));
                    // Only the first matching flag gets a command. Greyed commands, with no
                    // residents, a team already out or license bit 16 unset, still get their tap
                    // region.
                    if (mapchip_.Check(32768)) {
                        if (mapchip_.humans_.Size() == 0) {
                            g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(128, 128, 128));
                        }
                        int[] rect;
                        rect = DrawCommand(g, "住民の情報", 120, y, kairo.unity.ui.PaintConstants.HCENTER, true, 10, true);
                        // The resident command's tap region extends 20 px left of the command
                        // rectangle and covers the full row height.
                        surface.GameView.AddTouch(g, kairo.unity.surface.TouchConstants.SELECT, rect[0]-20, rect[1]-10, rect[2]+64, rect[3]+20);
                    } else if (mapchip_.Check(1048576)) {
                        g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(0, 0, 0));
                        if (apdat_.dispatchTeam_.Size() > 0 || !kairo.unity.util.BitUtil.Check(apdat_.save_.ints[Config.LICENSE], 16)) {
                            g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(128, 128, 128));
                        }
                        int[] rect;
                        rect = DrawCommand(g, "探索隊を向かわせる", 120, y, kairo.unity.ui.PaintConstants.HCENTER, true, 5, true);
                        surface.GameView.AddTouch(g, kairo.unity.surface.TouchConstants.SELECT, rect[0], rect[1]-10, rect[2], rect[3]+20);
                    } else if (mapchip_.Check(128)) {
                        int[] rect;
                        rect = DrawCommand(g, "生産品の詳細", 120, y, kairo.unity.ui.PaintConstants.HCENTER, true, true);
                        surface.GameView.AddTouch(g, kairo.unity.surface.TouchConstants.SELECT, rect[0]-20, rect[1]-10, rect[2]+64, rect[3]+20);
                    } else if (mapchip_.Check(262144)) {
                        int[] rect;
                        rect = DrawCommand(g, "製品の変更", 120, y, kairo.unity.ui.PaintConstants.HCENTER, true, true);
                        surface.GameView.AddTouch(g, kairo.unity.surface.TouchConstants.SELECT, rect[0]-20, rect[1]-10, rect[2]+64, rect[3]+20);
                    } else if (mapchip_.Check(16777216)) {
                        int[] rect;
                        rect = DrawCommand(g, "生産品の変更", 120, y, kairo.unity.ui.PaintConstants.HCENTER, true, true);
                        surface.GameView.AddTouch(g, kairo.unity.surface.TouchConstants.SELECT, rect[0]-20, rect[1]-10, rect[2]+64, rect[3]+20);
                    } else if (mapchip_.Check(33554432)) {
                        int[] rect;
                        rect = DrawCommand(g, "加工品の変更", 120, y, kairo.unity.ui.PaintConstants.HCENTER, true, true);
                        surface.GameView.AddTouch(g, kairo.unity.surface.TouchConstants.SELECT, rect[0]-20, rect[1]-10, rect[2]+64, rect[3]+20);
                    } else {
                        // A building with none of these flags gets a plain SELECT tap anywhere.
                        surface.GameView.AddTouch((kairo.unity.surface.TouchConstants.SELECT));
                    }
                }
            } else if (type_ == TYPE_SUBWINDOW) {
            } else if (type_ == TYPE_TECHNIQUE) {
                data.TechniqueData technique;
                int[] win;
                // Outside Japanese the window and its footer grow by 16 px to make room for
                // wrapped explanation text.
                win = DrawWindow(g, 218, 152+(!Jp() ? 16 : 0), "技術情報", 8, 24, 21+(!Jp() ? 16 : 0), 80, 4);
                int left;
                left = win[7]+10;
                int y;
                y = GetBoxHeaderY(win[4]);
                // The scroll bar covers list1_.Length entries with five visible. The loop shows at
                // most five rows from scrollValue_, stopping at the end of the list.
                DrawScroll(g, win, list1_.Length, 5, 0, kairo.unity.surface.TouchConstants.RECT);
                y = win[4]+7;
                int i;
                for (i = scrollValue_; i < scrollValue_+5; ++i) {
                    if (i >= list1_.Length) break;
                    int j;
                    // list1_ maps a list row to a techniqueData_ and techniqueLevel_ index.
                    j = list1_[i];
                    technique = apdat_.techniqueData_[j];
                    if (select_ == i) {
                        g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(200, 200, 255));
                        g.FillRect(left-1-(!Jp() ? 3 : 0), y-1, win[5]-left-5+(!Jp() ? 3 : 0), 14);
                    }
                    surface.GameView.AddTouch(g, kairo.unity.surface.TouchConstants.ON, left-1, y-1, win[5]-5-left+1, 14, kairo.unity.surface.TouchConstants.RECT | i, kairo.unity.surface.TouchOption.Create((kairo.unity.surface.TouchConstants.PUSH_LEFT)));
                    g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(60, 100, 200));
                    g.DrawString(LF("10,-3,+1"), technique.name_, left, y);
                    int delta;
                    delta = 0;
                    if (!Jp()) {
                        delta = 20;
                    }
                    apdat_.resCom_.DrawSeb(g, left+55+5+delta, y, 97);
                    apdat_.DrawNumImage(g, 24, ""+apdat_.techniqueLevel_[j], left+63+5+delta, y);
                    int k;
                    // One pip per levelup_ entry, lit while k is below the current level. Level 2
                    // of 4 shows two lit pips and two dark ones.
                    for (k = 0; k < technique.levelup_.Length; ++k) {
                        int lit;
                        lit = 0;
                        if (k < apdat_.techniqueLevel_[j]) {
                            lit = 1;
                        }
                        apdat_.resCom_.DrawSeb(g, left+63+k*15+delta, y-1, 98, lit);
                    }
                    if (select_ == i) {
                        apdat_.resCom_.seb[0].Draw(g, win[5]-5, y+8, apdat_.resCom_.img, -1);
                    }
                    y += 16;
                }
                y = GetBoxHeaderY(win[4]);
                int selected;
                // The footer describes list1_[select_], so select_ must be a valid list1_ index
                // even when that row is scrolled out of view.
                selected = list1_[select_];
                technique = apdat_.techniqueData_[selected];
                g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(60, 100, 200));
                // levelup_[level] is the cost of the next level. When the level equals
                // levelup_.Length, the max level message is shown instead. The cost icon moves 10
                // px left per digit, so "120" puts it at left+14.
                if (apdat_.techniqueLevel_[selected] < technique.levelup_.Length) {
                    System.String cost;
                    cost = ""+technique.levelup_[apdat_.techniqueLevel_[selected]];
                    apdat_.resCom_.DrawSeb(g, left+64-(cost.Length)*10-20, y-3, 15, 6);
                    apdat_.DrawNumImage(g, 85, cost, left+64, y, 0, 4);
                    g.DrawString("消費してレベルアップ", left+55, y);
                } else {
                    g.DrawString("最大レベルに達しています", 120, y, kairo.unity.ui.PaintConstants.HCENTER);
                }
                y = GetBoxFooterY(win[6]);
                g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(60, 100, 200));
                if (Jp()) {
                    g.DrawString(technique.explain_, 120, y, kairo.unity.ui.PaintConstants.HCENTER);
                } else {
                    kairo.unity.ui.TextLayout.Draw(g, technique.explain_, 16, y, 202, 21+(!Jp() ? 16 : 0), kairo.unity.ui.Graphics.GetColorOfRGB(60, 100, 200), 2, kairo.unity.ui.TextLayout.HEAD_HEAD);
                }
            } else if (type_ == TYPE_POWER) {
                int[] win;
                // page_ picks list1_[page_], which indexes skillData_. The title shows that page
                // out of list1_.Length.
                win = DrawWindow(g, 218, 120, LT("戦闘指揮 ")+(page_+1)+"/"+list1_.Length, 8, 24, 21, 80, 7);
                data.SkillData skill;
                skill = apdat_.skillData_[list1_[page_]];
                int left;
                left = win[7]+10;
                int y;
                y = GetBoxHeaderY(win[4]);
                g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
                g.DrawString(skill.name_, 120, y, kairo.unity.ui.PaintConstants.HCENTER);
                y = win[4]+7;
                kairo.unity.ui.TextLayout.Draw(g, skill.explain_, win[7]+10, y, win[5]-win[7]-20, 32, kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30), 4, kairo.unity.ui.TextLayout.BASE_HEAD);
                y = GetBoxFooterY(win[6]);
                g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(60, 100, 200));
                g.DrawString("気力   消費", left, y);
                g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(0, 0, 0));
                // The duration row appears only for positive time_. The value is time_/20 in whole
                // units, so 100 shows "5 秒".
                if (skill.time_ > 0) {
                    g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(60, 100, 200));
                    g.DrawString("持続時間", left+60, win[6]-16);
                    g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
                    g.DrawString(""+(skill.time_/20)+" 秒", win[5]-10, win[6]-16, kairo.unity.ui.PaintConstants.RIGHT);
                }
                int[] rect;
                rect = DrawCommand(g, "発動", win[5]-20, y, kairo.unity.ui.PaintConstants.RIGHT, true, 5, true);
                // The tap region matches the rectangle returned by DrawCommand exactly, unlike the
                // padded regions in the building window.
                surface.GameView.AddTouch(g, kairo.unity.surface.TouchConstants.SELECT, rect[0], rect[1], rect[2], rect[3]);
            } else {
                // Every type_ without its own branch is drawn by DrawInfoScreen. The empty
                // branches above keep TYPE_WAIT, TYPE_COMPACT and TYPE_SUBWINDOW out of it.
                DrawInfoScreen(g);
            }
        }
    }
}
