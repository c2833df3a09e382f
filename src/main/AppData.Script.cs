/*
 * Draws the game's scroll bars, a stack of timed popup messages and sprite-digit numbers, and
 * interprets the integer-array event scripts that drive game progress. Popup entries sit in
 * popupMessages_ as pairs of a laid-out text and an int buffer: UpdatePopupMessage advances their
 * timers, DrawPopupMessage turns those timers into slide heights, and the key field lets callers
 * find or remove entries. ExecuteScript runs script rows from a given line, changing save data,
 * map, planets and characters and pushing forms. A delay command stops it and stores a numeric id
 * that GetDelayId and GetDelayScript translate to and from the owning script. CheckTermScript
 * evaluates condition rows against the same save state, and the AddEffect methods queue effect
 * records as int arrays in effect_.
 */
using form;
using game;
using kairo.unity.ui;
using kairo.unity.util;
using data;
using java.lang;
using java.util;
using surface;

namespace main {
  public partial class AppData {
    /// <summary>
    /// Draws a vertical track and a thumb whose offset and length are proportional to value and
    /// largeChange over maximum+1 units of h. For example h=100, maximum=9, largeChange=5, value=7
    /// gives yy=y+70 and hh=50, which is clipped to 30 so the thumb ends at the track bottom.
    /// </summary>
    public void DrawVerticalScroll(Graphics g, int x, int y, int w, int h,
        int value, int maximum, int largeChange) {
      // Raising maximum to largeChange-1 caps the thumb at the full track: largeChange=5 with
      // maximum=2 becomes maximum=4, so hh=5*h/5=h.
      if (maximum < largeChange - 1) {
        maximum = largeChange - 1;
      }
      g.SetColor(Graphics.GetColorOfRGB(78, 85, 205));
      g.FillRect(x + 1, y, 1, h - 2);
      g.SetColor(Graphics.GetColorOfRGB(53, 23, 216));
      g.FillRect(x, y, w, 1);
      g.SetColor(Graphics.GetColorOfRGB(53, 23, 216));
      g.FillRect(x, y - 1 + h - 2, w, 1);
      // Keeps the divisor maximum+1 at least 1 when both maximum and largeChange are small or
      // negative.
      if (maximum < 0) {
        maximum = 0;
      }
      int yy = y + value * h / (maximum + 1);
      int hh = largeChange * h / (maximum + 1);
      // The thumb is clipped to the track bottom. An empty result draws nothing.
      if (yy + hh > y + h) {
        hh = y + h - yy;
      }
      if (hh <= 0) {
        return;
      }
      g.SetColor(Graphics.GetColorOfRGB(53, 23, 216));
      g.FillRect(x, yy, w, hh);
      g.SetColor(Graphics.GetColorOfRGB(78, 85, 205));
      // The four single-pixel dots in the lighter colour mark the thumb's corners.
      g.FillRect(x, yy, 1, 1);
      g.FillRect(x + w - 1, yy, 1, 1);
      g.FillRect(x, yy + hh - 1, 1, 1);
      g.FillRect(x + w - 1, yy + hh - 1, 1, 1);
    }

    /// <summary>
    /// Same geometry and thumb as DrawVerticalScroll, but first fills a light background two pixels
    /// wider and taller than the track, starting one pixel above y.
    /// </summary>
    public void DrawVerticalScroll2(Graphics g, int x, int y, int w, int h,
        int value, int maximum, int largeChange) {
      if (maximum < largeChange - 1) {
        maximum = largeChange - 1;
      }
      g.SetColor(Graphics.GetColorOfRGB(97, 169, 255));
      g.FillRect(x, y - 1, w + 2, h + 2);
      g.SetColor(Graphics.GetColorOfRGB(78, 85, 205));
      g.FillRect(x + 1, y, 1, h - 2);
      g.SetColor(Graphics.GetColorOfRGB(53, 23, 216));
      g.FillRect(x, y, w, 1);
      g.SetColor(Graphics.GetColorOfRGB(53, 23, 216));
      g.FillRect(x, y - 1 + h - 2, w, 1);
      if (maximum < 0) {
        maximum = 0;
      }
      int yy = y + value * h / (maximum + 1);
      int hh = largeChange * h / (maximum + 1);
      if (yy + hh > y + h) {
        hh = y + h - yy;
      }
      if (hh <= 0) {
        return;
      }
      g.SetColor(Graphics.GetColorOfRGB(53, 23, 216));
      g.FillRect(x, yy, w, hh);
      g.SetColor(Graphics.GetColorOfRGB(78, 85, 205));
      g.FillRect(x, yy, 1, 1);
      g.FillRect(x + w - 1, yy, 1, 1);
      g.FillRect(x, yy + hh - 1, 1, 1);
      g.FillRect(x + w - 1, yy + hh - 1, 1, 1);
    }

    /// <summary>
    /// Horizontal version of DrawVerticalScroll: the thumb's x offset and width scale with value
    /// and largeChange over maximum+1 units of w, and the thumb is clipped at the right end of the
    /// track.
    /// </summary>
    public void DrawHorizontalScroll(Graphics g, int x, int y, int w, int h,
        int value, int maximum, int largeChange) {
      if (maximum < largeChange - 1) {
        maximum = largeChange - 1;
      }
      g.SetColor(Graphics.GetColorOfRGB(78, 85, 205));
      g.FillRect(x, y + 1, w - 2, 1);
      g.SetColor(Graphics.GetColorOfRGB(53, 23, 216));
      g.FillRect(x, y, 1, h);
      g.SetColor(Graphics.GetColorOfRGB(53, 23, 216));
      g.FillRect(x - 1 + w - 2, y, 1, h);
      if (maximum < 0) {
        maximum = 0;
      }
      int xx = x + value * w / (maximum + 1);
      int ww = largeChange * w / (maximum + 1);
      if (xx + ww > x + w) {
        ww = x + w - xx;
      }
      if (ww <= 0) {
        return;
      }
      g.SetColor(Graphics.GetColorOfRGB(53, 23, 216));
      g.FillRect(xx, y, ww, h);
      g.SetColor(Graphics.GetColorOfRGB(78, 85, 205));
      g.FillRect(xx, y, 1, 1);
      g.FillRect(xx, y + h - 1, 1, 1);
      g.FillRect(xx + ww - 1, y, 1, 1);
      g.FillRect(xx + ww - 1, y + h - 1, 1, 1);
    }

    /// <summary>
    /// Returns a value in 0..n-1; Abs is applied after the remainder because NextInt can be
    /// negative. n must not be zero.
    /// </summary>
    public static int Random(int n) {
      return java.lang.JMath.Abs(random.NextInt() % n);
    }

    public void ClearPopupMessages() {
      popupMessages_.RemoveAllElements();
    }

    /// <summary>
    /// Uses no key, an initial progress of -1, a visible length of 44 ticks and no wait.
    /// </summary>
    public void AddPopupMessage(int id, string msg) {
      AddPopupMessage(id, msg, -1, -1, 44, 0);
    }

    public void AddPopupMessage(int id, string msg, int wait) {
      AddPopupMessage(id, msg, -1, -1, 44, wait);
    }

    /// <summary>
    /// Here start is the initial progress counter (buffer[0]) and length the number of fully open
    /// ticks; the key stays -1.
    /// </summary>
    public void AddPopupMessage(int id, string msg, int start, int length) {
      AddPopupMessage(id, msg, -1, start, length, 0);
    }

    /// <summary>
    /// Buffer layout is { progress, id, length, key, wait }; id selects the background frame drawn
    /// behind the text, and key groups entries for RemovePopupMessages and GetPopupMessage.
    /// </summary>
    public void AddPopupMessage(int id, string msg, int key, int start,
        int length, int wait) {
      TextLayout tl = new TextLayout();
      tl.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
      tl.SetText(msg);
      // The text is laid out once here; drawing reads it back with GetText.
      tl.Flush();
      popupMessages_.AddElement(new object[] { tl, new int[] { start, id, length, key, wait } });
    }

    public void RemovePopupMessages(int key) {
      // Walks backwards so that removing an element does not shift the indexes still to be
      // visited.
      for (int i = popupMessages_.Size() - 1; i >= 0; i--) {
        object[] entry = (object[])popupMessages_.ElementAt(i);
        int[] buffer = (int[])entry[1];
        if (buffer[3] == key) {
          popupMessages_.RemoveElementAt(i);
        }
      }
    }

    /// <summary>
    /// Stacks all visible popups upward from bottom. The first pass sums each entry's current
    /// height into y, and the second pass draws from the last entry to the first, moving down by
    /// each height, so entry 0 ends up lowest.
    /// </summary>
    public void DrawPopupMessage(Graphics g, int bottom) {
      GameView gameView = GameView.GetInstance();
      // counter is the number of ticks used for the slide-in and slide-out ramps, and must equal
      // the value in UpdatePopupMessage.
      int counter = 8;
      int[] ww = new int[popupMessages_.Size()];
      int y = bottom;
      int x = 0;
      int w = gameView.GetGameWidth();
      bool isPushed = false;
      // Screens narrower than 240 are scaled so a 240-wide layout fits. w is then treated as 240
      // in local coordinates.
      if (w < 240) {
        g.PushMatrix(Matrix.ScaleTemporary(w / 240f, w / 240f, 0, 0));
        g.BeginLocalCoordination(ref x, ref bottom);
        y = bottom;
        w = 240;
        isPushed = true;
      }
      for (int i = 0; i < popupMessages_.Size(); i++) {
        object[] entry = (object[])popupMessages_.ElementAt(i);
        int[] buffer = (int[])entry[1];
        // Entries still waiting (buffer[4] > 0) take no space and are not drawn.
        if (buffer[4] > 0) {
          continue;
        }

        int s1 = buffer[0];
        // s2 is the final tick: with counter 8 and length 44 it is 60, giving 8 ramp-up ticks, the
        // open phase, then ramp-down from tick 53.
        int s2 = counter * 2 + buffer[2];
        int max = 19;
        if (i == 0) {  // タイトル分高く
          max = 21;
        }
        int n = 0;
        // Height ramps linearly: with max 19, progress 4 gives 19*4/8=9; progress 60 gives
        // 19*1/8=2; a progress of -1 or 0 gives 0 and the entry is skipped.
        if (s1 <= counter) {
          n = max * s1 / counter;
        } else if (s1 >= s2 - counter + 1) {
          n = max * (s2 - s1 + 1) / counter;
        } else {
          n = max;
        }
        ww[i] = n;
        if (n <= 0) {
          continue;
        }
        y -= n;
      }
      // The pane width excludes the side soft-key area, and in pad mode 2 the panes also shift
      // right by that width.
      int soft_w = gameView.GetSideSoftWidth();
      int max_w = ClampMin(gameView.GetGameWidth(), 240 + soft_w);
      int min_y = bottom - y + 30;
      if (GamePad.GetInstance().GetMode() == 2) {
        x += soft_w;
      }
      int paneWidth = max_w - soft_w;
      double scalex = (max_w - soft_w * 2) / 240.0;
      int padding = 0;
      // Non-Japanese text is drawn one pixel lower.
      if (!kairo.unity.util.Language.Japanese()) {
        padding = 1;
      }
      for (int i = popupMessages_.Size() - 1; i >= 0; i--) {
        object[] entry = (object[])popupMessages_.ElementAt(i);
        int[] buffer = (int[])entry[1];
        if (buffer[4] > 0) {
          continue;
        }
        int id = buffer[1];
        TextLayout tl = (TextLayout)entry[0];
        if (ww[i] <= 0) {
          continue;
        }
        // The background is assembled from three slices of one frame: a 10-wide left cap, a
        // 40-wide right cap at the pane edge, and the middle slice stretched between them.
        DrawSebScale(g, x, y, 10, -1, resCom_.seb[20], id, 0, -1, 10, -1);
        DrawSebScale(g, paneWidth - 40, y, 40, -1, resCom_.seb[20], id, 200, -1,
            40, -1);
        DrawSebScale(g, x + 10, y, paneWidth - x - 50, -1, resCom_.seb[20], id, 10, -1,
            190, -1);
        string layout = "10,,+1";
        // Long messages containing colour tags switch to the alternate layout string; 16
        // characters are discounted from the length, presumably for the tags.
        if (tl.GetText().IndexOf("<co=") != -1) {
          int xlen = tl.GetText().Length() - 16;
          if (xlen > 32) {
            layout = "9,,+2";
          }
        }
        TextLayout.Draw(frmGame_.LF(layout), g, tl.GetText(),
            x + 8, y + 6 + padding, Graphics.GetColorOfRGB(0, 0, 0), 0);
        y += ww[i];
      }
      // Undoes the scaling and local coordinates set up above only when they were applied.
      if (isPushed) {
        g.EndLocalCoordination();
        g.PopMatrix();
      }
    }

    /// <summary>
    /// Called once per tick: each entry's wait counts down first, and only once it reaches zero or
    /// below does the progress counter advance. A wait of 0 becomes -1 on the first call, so
    /// progress starts at once.
    /// </summary>
    public void UpdatePopupMessage() {
      for (int i = popupMessages_.Size() - 1; i >= 0; i--) {
        object[] entry = (object[])popupMessages_.ElementAt(i);
        int[] buffer = (int[])entry[1];
        --buffer[4];
        if (buffer[4] > 0) {
          continue;
        }
        int s = ++buffer[0];
        int counter = 8;
        int t2 = counter * 2 + buffer[2];
        // An entry is dropped once progress passes counter*2+length, the tick at which
        // DrawPopupMessage's height would reach zero.
        if (s > t2) {
          popupMessages_.RemoveElementAt(i);
        }
      }
    }

    /// <summary>
    /// Returns the entry pair (layout and buffer) with the matching key, searching from the newest,
    /// or null if none matches.
    /// </summary>
    public object[] GetPopupMessage(int key) {
      for (int i = popupMessages_.Size() - 1; i >= 0; i--) {
        object[] entry = (object[])popupMessages_.ElementAt(i);
        int[] buffer = (int[])entry[1];
        if (buffer[3] == key) {
          return entry;
        }
      }
      return null;
    }

    /// <summary>
    /// Anchor 17 sets none of the bits 2, 4, 32 or 64 that are tested below, so x and y are the
    /// top-left corner.
    /// </summary>
    public int DrawNumImage(Graphics g, int seb, string value, int x, int y) {
      return DrawNumImage(g, seb, value, x, y, 0, 17);
    }

    public int DrawNumImage(Graphics g, int seb, string value, int x, int y, int padding) {
      return DrawNumImage(g, seb, value, x, y, padding, 17);
    }

    /// <summary>
    /// Draws each character as frame c - '0' of one sprite sheet and returns the total width, such
    /// as "123" with 10-pixel sprites and padding 2 giving 3*12-2=34. Anchor bit 2 centres and bit
    /// 4 right-aligns horizontally; bit 32 centres and bit 64 bottom-aligns vertically.
    /// </summary>
    public int DrawNumImage(Graphics g, int seb, string value, int x, int y, int padding, int anchor) {
      int[] spr = resCom_.seb[seb].GetSprite(0, 0);
      int sprite_w = spr[4];
      int sprite_h = spr[5];
      int w = value.Length * (sprite_w + padding) - padding;
      if ((anchor & 2) != 0) {
        x -= w / 2;
      } else if ((anchor & 4) != 0) {
        x -= w;
      }
      if ((anchor & 32) != 0) {
        y -= sprite_h / 2;
      } else if ((anchor & 64) != 0) {
        y -= sprite_h;
      }
      for (int i = 0; i < value.Length; i++) {
        char c = value.CharAt(i);
        // A space draws nothing but still advances x, so numbers can be padded to a fixed width.
        if (c != ' ') {
          resCom_.seb[seb].DrawFrame(g, x, y, resCom_.img, c - '0');
        }
        x += sprite_w + padding;
      }
      return w;
    }

    /// <summary>
    /// Runs an event's script from its first line and counts the run in eventNum_, which
    /// CheckAlreadyEvent reads. Out-of-range ids do nothing and return null.
    /// </summary>
    public SubForm ExecEvent(int id, string arg) {
      if (id < 0 || eventData_.Length <= id) {
        return null;
      }
      // A null argument falls back to the first saved string.
      if (arg == null) {
        arg = save_.strs[0];
      }
      EventData ed = eventData_[id];
      eventNum_[id] = ClampMax(eventNum_[id] + 1, int.MaxValue);
      return ExecuteScript(ed.execsScript_, true, arg, 0);
    }

    public bool CheckAlreadyEvent(int id) {
      if (id < 0 || eventData_.Length <= id) {
        return false;
      }
      return eventNum_[id] > 0;
    }

    public SubForm ExecuteScript(int[][] script, bool popup, string arg, int line) {
      return ExecuteScript(script, popup, null, arg, line);
    }

    /// <summary>
    /// Interprets script rows from index line, each row being a command code in s[0] followed by
    /// its operands. The returned form is whichever was assigned last, so commands such as 1, 2, 4,
    /// 15 and 17 override earlier ones.
    /// </summary>
    public SubForm ExecuteScript(int[][] script, bool popup, PlanetData friend, string arg, int line) {
      if (script == null) {
        return null;
      }
      DispatchTeam team = null;
      // Commands that use team (26 to 30 and 33 to 34) rely on at least one dispatch team
      // existing; the first team is the one affected.
      if (dispatchTeam_ != null && dispatchTeam_.Size() > 0) {
        team = (DispatchTeam)dispatchTeam_.FirstElement();
      }
      SubForm subForm = null;
      for (int i = line; i < script.Length; i++) {
        int[] s = script[i];
        switch (s[0]) {  // コマンド種類
          case 0: {    // 探査結果
              // Money rows are reported under one of two report kinds depending on whether the
              // script runs from exploration, and the sign of s[1] selects gain or loss.
              if (scriptArgIsExplore_ == 1) {
                if (s[1] < 0) {
                  AddReport(1, 1, -s[1]);
                } else {
                  AddReport(0, 1, s[1]);
                }
              } else {
                if (s[1] < 0) {
                  AddReport(1, 6, -s[1]);
                } else {
                  AddReport(0, 6, s[1]);
                }
              }
              if (s[1] < 0) {
                SubMoney(-s[1]);
              } else {
                AddMoney(s[1]);
              }
              break;
            } // 資金増減
          case 1: {    // イベントを実行する
              subForm = ExecEvent(s[1], arg);

              break;
            }
          case 2: {    // 会話イベントを開始する
              subForm = SubForm.MakeTalkForm(s[1], arg);
              Push(subForm);
              break;
            }
          case 3: {    // ニュース
              Push(SubForm.MakeDialog("アストロ通信最新号\nが発行されました"));
              subForm = SubForm.MakeNews(s[1], arg);
              Push(subForm);
              break;
            }
          case 4: {    // テキストイベントを開始する
              subForm = SubForm.MakeEvent(eventMsgs_[s[1]], arg);
              Push(subForm);
              break;
            }
          case 5: {    // 遅延コマンド
              // Stores the owning script's id and the next row index, then stops executing;
              // GetDelayScript can map the id back to this script, and s[2], when present, becomes
              // the delay's hour value.
              DelayEvent d = new DelayEvent(GetDelayId(script), i + 1, s[1], -1, arg);
              if (2 < s.Length) {
                d.hour_ = s[2];
              }
              delayEvents_.AddElement(d);
              return subForm;
            }
          case 6: {    // 見つかるアイテム
              SetFindItem(s[1], true);
              ItemData item = itemData_[s[1]];
              // Only items in categories 3 and 4 are also made available as equipment and marked
              // as newly developed.
              if (item.category_ == 3 || item.category_ == 4) {
                SetMakeEquip(s[1], popup);
                newDevelops_[s[1]] = true;
              }
              break;
            }
          case 7: {    // 見つかる研究データ
              SetResearchItem(s[1], true);
              newDevelops_[s[1]] = true;
              break;
            }
          case 8: {    // 資材を増やす
              stock_[s[1]] += s[2];
              SetFindItem(s[1], false);
              break;
            }
          case 10: {   // 見つかるメカ
              findChipModels_[s[1]] = true;
              haveChipModels_[s[1]]++;
              break;
            }
          case 12: {    // メカ耐久減らす
              break;
            }
          case 13: {   // wait
              Push(SubForm.MakeWait(s[1]));
              break;
            }
          case 14: {   // 星状態
              // A planet moving out of state 0 is marked as new, and form 42 is shown only if the
              // map has at least one model of type 12.
              if (planetData_[s[1]].state_ == 0) {
                newPlanets_[s[1]] = true;
              }
              if (planetData_[s[1]].state_ == 0 && map_.modelTable_[12].Size() > 0) {
                subForm = new SubForm(42);
                subForm.planet_ = planetData_[s[1]];
                Push(subForm);
              }
              planetData_[s[1]].state_ = s[2];
              // For planets with a rescue position a ship is spawned one cell above it and queued
              // to wait, ascend and remove itself.
              if (planetData_[s[1]].rescueX_ != -1) {
                PlanetData plt = planetData_[s[1]];
                int[] fpos = GetCellCenter(plt.rescueX_, plt.rescueY_);
                Human spaceShip = new Human(5, plt.vehicle_);
                spaceShip.ChangeState(1);
                spaceShip.x_ = fpos[0];
                spaceShip.y_ = fpos[1] - 10;
                spaceShip.h_ = 0.0f;
                spaceShip.AddCommandWait(10);
                spaceShip.AddCommandAscendDescent(100, 3);
                spaceShip.AddCommandRemove();
                humans_.AddElement(spaceShip);
              }
              if (s[2] == 2) {
                planetData_[s[1]].touristWait_ = 0;
              }
              break;
            }
          case 15: { //イベント用　スタッフの出現
              Character chara = characters_[s[1]];
              Human human = SearchHuman(s[1]);
              // During an exploration event with a team, the character joins that team and appears
              // at the leader's position; otherwise the character settles on the map.
              if (scriptArgExploreEvent_ != -1 && team != null) {  // 探索してスタッフ発見
                team.member_.AddElement(new JInteger(chara.id_));
                Human leader = SearchHuman(team.leader_);
                if (human == null) {
                  human = new Human(3, s[1]);
                  human.x_ = leader.x_;
                  human.y_ = leader.y_;
                  humans_.AddElement(human);
                }
                chara.ChangeState(4);
                human.ChangeState(13);
              } else {
                chara.ChangeState(3);
                if (human == null) {
                  int cellx = settleX_;
                  int celly = settleY_;
                  // Explicit cell coordinates in s[2] and s[3] are only used when the row has at
                  // least four values; when settleX_ is -1 they are replaced by the first type-12
                  // model or a found map cell.
                  if (3 < s.Length) {
                    cellx = s[2];
                    celly = s[3];
                  }
                  if (settleX_ == -1) {
                    if (map_.modelTable_[12].Size() > 0) {
                      MapChip firstChip = (MapChip)(map_.modelTable_[12]).FirstElement();
                      cellx = firstChip.xi_;
                      celly = firstChip.yi_;
                    } else {
                      // The break only leaves the inner loop, so the search ends on the found cell
                      // in the rightmost column that has one, at that column's smallest y.
                      for (int xi = 0; xi < map_.GetWidthNum(); xi++) {
                        for (int yi = 0; yi < map_.GetHeightNum(); yi++) {
                          if (map_.findMapChips_[yi][xi]) {
                            cellx = xi;
                            celly = yi;
                            break;
                          }
                        }
                      }
                    }
                  }
                  human = new Human(3, s[1]);
                  human.x_ = GetIsometricX(cellx, celly) + 20;
                  human.y_ = GetIsometricY(cellx, celly) + 10;
                  humans_.AddElement(human);
                }
                human.ChangeState(1);
                human.Campout();
                human.fukidashiNo_ = FUKIDASHI_YOISYO;
                human.fukidashiNo_ = FUKIDASHI_AKIYA;
              }
              subForm = new SubForm(40);
              subForm.chara_ = chara;
              Push(subForm);
              break;
            }
          case 16: { //技術獲得
              // Sets bit 8 of the feature flags, stores the technique level, and reports
              // "name\tlevel" through the technique event.
              save_.ints[18] |= 8;
              techniqueLevel_[s[1]] = s[2];
              ExecEvent(EVENT_TEC_GET, techniqueData_[s[1]].name_ + "\t" + s[2]);
              if (!CheckAlreadyEvent(EVENT_FIRST_TECHNIQUE)) {
                ExecEvent(EVENT_FIRST_TECHNIQUE, null);
              }
              break;
            }
          case 17: {   // 見つかる輸送ユニット
              // A model is flagged as new only the first time it is found; the count of owned
              // models rises every time.
              if (!findChipModels_[s[1]]) {
                newChipModels_[s[1]] = true;
              }
              findChipModels_[s[1]] = true;
              haveChipModels_[s[1]]++;
              // The first-jizou follow-up fires only when neither EVENT_FIRST_YATAI nor EVENT_FIRST_JIZOU
              // has run. That keeps the two mutually exclusive.
              if (chipModels_[s[1]].Check(2048) && !CheckAlreadyEvent(EVENT_FIRST_JIZOU) &&
                  !CheckAlreadyEvent(EVENT_FIRST_YATAI)) {
                if (s[1] == CHIP_JIZOU) {
                  ExecEvent(EVENT_FIRST_JIZOU, null);
                } else if (s[1] == CHIP_YATAI) {
                  ExecEvent(EVENT_FIRST_YATAI, null);
                }
              }
              // The announcement form is shown unless the row has a third value other than 1.
              if (s.Length <= 2 || s[2] == 1) {
                subForm = new SubForm(41);
                subForm.chipModel_ = chipModels_[s[1]];
                Push(subForm);
              }
              break;
            }
          case 18: {   // 文化増減
              if (s[1] < 0) {
                SubCulture(-s[1]);
              } else {
                AddCulture(s[1]);
              }
              break;
            }
          case 19: {   // ○遭遇
              break;
            }
          case 20: {   // 戦闘イベント実行
              frmGame_.AddCommandBattle(s[1], scriptArgExploreEvent_);
              canvas_.ClearKeyBuffer();
              break;
            }
          case 21: {   // 機能開放
              // Feature flags in save_.ints[18] are OR-ed in here and cleared by command 22; bit 1
              // also refreshes the found-block data and sets save_.ints[28].
              save_.ints[18] |= s[1];
              if (BitUtil.Check(s[1], 1)) {
                map_.UpdateFindBlock();
                save_.ints[28] = 1;
              }
              break;
            }
          case 22: {   // 機能限定
              save_.ints[18] = BitUtil.Off(save_.ints[18], s[1]);
              break;
            }
          case 23: {   // マップブロック変更
              // blockInfo_ is indexed [y][x], so s[2] is the row and s[1] the column; the view
              // range, view list and offscreen buffer are rebuilt afterwards in that order.
              map_.blockInfo_[s[2]][s[1]] = s[3];
              map_.UpdateFindBlock();
              map_.UpdateViewRange();
              map_.MakeBBViewList();
              frmGame_.ResetOffscreen();
              break;
            }
          case 24: {   //　探索距離伸ばす
              save_.ints[11] += s[1];
              int cnt = 0;
              // Only unexplored planets whose distance equals the new range exactly become state
              // 1; raising range 3 by 1 opens distance-4 planets, and their count is passed to the
              // event.
              for (int j = 0; j < planetData_.Length; j++) {
                if (planetData_[j].distance_ == save_.ints[11] &&
                    planetData_[j].state_ == 0) {
                  planetData_[j].state_ = 1;
                  cnt++;
                }
              }
              ExecEvent(EVENT_ROCKET_RANGE_UP, JString.ValueOf(cnt));
              break;
            }
          case 25: {   //　探索レベル伸ばす
              save_.ints[SAVEI_ROCKET_CAPACITY] += s[1];
              ExecEvent(EVENT_ROCKET_CAPACITY_UP, JString.ValueOf(save_.ints[SAVEI_ROCKET_CAPACITY]));
              break;
            }
          case 26: {   // 探索速度 倍化
              if (s[1] > 0) {
                // Sets the first team's speed ratio to 200 for a positive s[1] and 50 otherwise.
                team.exploreSpeedRatio_ = 200;
                ExecEvent(EVENT_EXPLORE_SPEED_UP, null);
              } else {
                team.exploreSpeedRatio_ = 50;
                ExecEvent(EVENT_EXPLORE_SPEED_DOWN, null);
              }
              break;
            }
          case 27: {   // chara体力
              // Commands 27 to 30 each add s[1] to one stat of every team member, then report the
              // amount through their event.
              for (int j = 0; j < team.member_.Size(); j++) {
                Character chr = characters_[((JInteger)team.member_.ElementAt(j)).IntValue()];
                chr.hp_ += s[1];
              }
              ExecEvent(EVENT_LIFE_UP, JString.ValueOf(s[1]));
              break;
            }
          case 28: {   // 戦闘力
              for (int j = 0; j < team.member_.Size(); j++) {
                Character chr = characters_[((JInteger)team.member_.ElementAt(j)).IntValue()];
                chr.fightingPower_ += s[1];
              }
              ExecEvent(EVENT_FIGHTING_UP, JString.ValueOf(s[1]));
              break;
            }
          case 29: {   // 作業力
              for (int j = 0; j < team.member_.Size(); j++) {
                Character chr = characters_[((JInteger)team.member_.ElementAt(j)).IntValue()];
                chr.workingPower_ += s[1];
              }
              ExecEvent(EVENT_WORKING_UP, JString.ValueOf(s[1]));
              break;
            }
          case 30: {   // 操縦力
              for (int j = 0; j < team.member_.Size(); j++) {
                Character chr = characters_[((JInteger)team.member_.ElementAt(j)).IntValue()];
                chr.explorePower_ += s[1];
              }
              ExecEvent(EVENT_EXPLORE_UP, JString.ValueOf(s[1]));
              break;
            }
          case 31: {
              save_.ints[30]++;
              ExecEvent(EVENT_PLANET_LEVELUP, JString.ValueOf(save_.ints[30]));
              break;
            }
          case 32: {   // 隠しチップ見つける
              subForm = new SubForm(46);
              // s[1] selects the reward kind: 0 gives a chip model s[2], 1 gives one unit of item
              // s[2]; the form shows whichever was set.
              if (s[1] == 0) {
                if (!findChipModels_[s[2]]) {
                  newChipModels_[s[2]] = true;
                }
                findChipModels_[s[2]] = true;
                haveChipModels_[s[2]]++;
                subForm.chipModel_ = chipModels_[s[2]];
              } else if (s[1] == 1) {
                findItems_[s[2]] = true;
                stock_[s[2]]++;
                subForm.item_ = itemData_[s[2]];
                ItemData item = itemData_[s[2]];
                if (item.id_ == ITEM_CHIMPAN_SUIT) {
                  // Taking either suit item sets a flag in the system save and writes it
                  // immediately; a failed write is ignored.
                  sysSave_.ints[SYSSAVEI_TAKING_CHIMPAN] = 1;
                  try {
                    SaveSystem();
                  } catch {
                  }
                }
                if (item.id_ == ITEM_KAIRO_SUIT) {
                  sysSave_.ints[SYSSAVEI_TAKING_KAIRO] = 1;
                  try {
                    SaveSystem();
                  } catch {
                  }
                }
              }
              Push(subForm);
              if (!CheckAlreadyEvent(EVENT_FIRST_JIZOU) && !CheckAlreadyEvent(EVENT_FIRST_YATAI) && s[1] == 0 && s[2] == CHIP_JIZOU) {
                ExecEvent(EVENT_FIRST_JIZOU, null);
              }
              break;
            }
          case 33: {    //　現住生物がいる
              // Reward is s[1] + (s[1]/5)^2 * power/100 * (100+r)/100 with r in 0..9, rounded down
              // to tens, minimum 10. For s[1]=50, power 100 and r=0 this gives 50+100=150.
              int val = (int)(s[1] + (int)(((float)s[1] / 5) * ((float)s[1] / 5) *
                  team.GetFightingPower() / 100 * (100 + Random(10)) / 100));
              val = val / 10 * 10;
              if (val <= 0) {
                val = 10;
              }
              subForm = SubForm.MakeTalkForm(s[2], arg + "\t" + CommaSeparate(val));
              Push(subForm);
              AddMoney(val);
              break;
            }
          case 34: {   // 文化
              // Same formula as command 33 but with s[1]*0.8 as the squared factor and without
              // rounding, adding culture instead of money.
              int val = (int)(s[1] + (int)(((float)s[1] * 0.8f) * ((float)s[1] * 0.8f) *
                  team.GetFightingPower() / 100 * (100 + Random(10)) / 100));
              subForm = SubForm.MakeTalkForm(s[2], arg + "\t" + val);
              Push(subForm);
              AddCulture(val);
              break;
            }
          case 35: {    // ○探索中にイベント発生
              break;
            }
        }
      }
      return subForm;
    }

    /// <summary>
    /// Conditions are AND-ed and evaluation stops at the first false one; an empty array is true.
    /// </summary>
    public bool CheckTermScript(int[][] terms) {
      bool res = true;
      for (int i = 0; i < terms.Length; i++) {
        res = CheckTermScript(terms[i]);
        if (!res) {
          break;
        }
      }
      return res;
    }

    /// <summary>
    /// Row layout is { negate, type, operands..., min, max }. The type reads a value or checks a
    /// flag, consuming operands through j; any remaining entries give an inclusive range. For { 0,
    /// 15, 5, 10 } the population must be between 5 and 10; a final 1 in term[0] inverts the
    /// result.
    /// </summary>
    public bool CheckTermScript(int[] terms) {
      long value = 0;
      int[] term = terms;
      int type = term[1];
      int j = 2;
      bool ok = true;
      switch (type) {
        case 0: {
          value = save_.lngs[0];
          break;
        }
        case 1: {
          ok = CheckAlreadyEvent(term[j++]);
          break;
        }
        case 2: {
          // These counters are compared one-based, so a stored 0 matches a minimum of 1.
          value = save_.ints[0] + 1;
          break;
        }
        case 3: {
          value = save_.ints[1] + 1;
          break;
        }
        case 4: {
          value = save_.ints[2] + 1;
          break;
        }
        case 5: {
          // save_.ints[3] is divided by 3600 and offset by one, so 0 to 3599 compares as 1.
          value = save_.ints[3] / 3600 + 1;
          break;
        }
        case 6: {
          ok = findItems_[term[j++]];
          break;
        }
        case 7: {
          break;
        }
        case 8: {
          for (int i = 0; i < findItems_.Length; i++) {
            if (findItems_[i]) {
              ++value;
            }
          }
          break;
        }
        case 10: {
          ok = findChipModels_[term[j++]];
          break;
        }
        case 11: {
          value = map_.modelTable_[term[j++]].Size();
          break;
        }
        case 12: {
          for (int i = 0; i < findChipModels_.Length; i++) {
            if (findChipModels_[i]) {
              ++value;
            }
          }
          break;
        }
        case 15: {
          value = GetPopulation();
          break;
        }
        case 16: {
          ok = false;
          break;
        }
        case 17: {
          value = techniqueLevel_[term[j++]];
          break;
        }
        case 18: {
          break;
        }
        case 19: {
          break;
        }
        case 22: {
          value = chipVisitorsTotal_[term[j++]];
          break;
        }
        case 23: {
          value = save_.ints[19];
          break;
        }
        case 24: {
          value = save_.ints[11];
          break;
        }
        case 25: {
          break;
        }
      }
      // 縦に繋げた条件
      if (ok && j < term.Length) {
        // The range is checked only if ok is still true; a missing max leaves the upper side open,
        // and types that set no value compare against 0.
        ok = term[j] <= value && !(term.Length > j + 1 && value > term[j + 1]);
      }
      if (term[0] == 1) {  // falseが条件
        ok = !ok;
      }
      if (!ok) {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Counts humans of type 2 or 3.
    /// </summary>
    public int GetPopulation() {
      int population = 0;
      for (int i = 0; i < humans_.Size(); i++) {
        Human human = (Human)humans_.ElementAt(i);
        if (human.type_ == 3 || human.type_ == 2) {
          population++;
        }
      }
      return population;
    }

    /// <summary>
    /// Finds the script by reference among the data tables and encodes its source in blocks of
    /// 1000: event 0, explore battle-win 1000, success 2000, fail 3000, return 4000, planet rescue
    /// 5000, item 6000, plus the index. The first match wins, and -1 means no match.
    /// </summary>
    public int GetDelayId(int[][] script) {
      for (int i = 0; i < eventData_.Length; i++) {
        if (eventData_[i] != null && script == eventData_[i].execsScript_) {
          return 0 + i;
        }
      }
      for (int i = 0; i < exploreData_.Length; i++) {
        if (exploreData_[i] == null) {
          continue;
        }
        if (script == exploreData_[i].battleWinScript_) {
          return 1000 + i;
        } else if (script == exploreData_[i].successScript_) {
          return 2000 + i;
        } else if (script == exploreData_[i].failExecScript_) {
          return 3000 + i;
        } else if (script == exploreData_[i].returnScript_) {
          return 4000 + i;
        }
      }
      for (int i = 0; i < planetData_.Length; i++) {
        if (planetData_[i] != null && script == planetData_[i].rescueScript_) {
          return 5000 + i;
        }
      }
      for (int i = 0; i < itemData_.Length; i++) {
        if (itemData_[i] != null && script == itemData_[i].execsScript_) {
          return 6000 + i;
        }
      }
      if (kairo.common.cfg.Config.PRINT) {
        Log.Info("getDelayId:-1");
      }
      return -1;
    }

    /// <summary>
    /// Reverses GetDelayId: the thousands block picks the table and the remainder the index, so
    /// 2003 gives exploreData_[3].successScript_. Ids of 7000 or more return null.
    /// </summary>
    public int[][] GetDelayScript(int delayId) {
      int type = delayId % 1000;
      if (delayId < 1000) {
        return eventData_[type].execsScript_;
      } else if (delayId < 2000) {
        return exploreData_[type].battleWinScript_;
      } else if (delayId < 3000) {
        return exploreData_[type].successScript_;
      } else if (delayId < 4000) {
        return exploreData_[type].failExecScript_;
      } else if (delayId < 5000) {
        return exploreData_[type].returnScript_;
      } else if (delayId < 6000) {
        return planetData_[type].rescueScript_;
      } else if (delayId < 7000) {
        return itemData_[type].execsScript_;
      }
      return null;
    }

    // 巻き戻さないPush
    public bool Push(kairo.unity.form.FormBase form) {
      FormManager fm = FormManager.GetInstance();
      return fm.Push(fm.GetCurrentForm(), form);
    }

    /// <summary>
    /// Effect records are int arrays whose first element is the kind: 0 surplus, 1 deficit, 2
    /// damage, 3 animation, 4 character pop, 5 battle animation.
    /// </summary>
    public void AddEffectSurplus(int x, int y, int value) {
      effect_.AddElement(new int[] { 0, x, y, value, 0 });
    }

    public void AddEffectDeficit(int x, int y, int value) {
      // The deficit is stored negated, so a positive value is kept as a negative amount.
      effect_.AddElement(new int[] { 1, x, y, -value, 0 });
    }

    public void AddEffectDamage(int x, int y, int damage) {
      effect_.AddElement(new int[] { 2, x, y, 0, damage });
    }

    public void AddEffectAnimation(int humanId, int x, int y, int seb) {
      effect_.AddElement(new int[] { 3, x, y, seb, 0, humanId });
    }

    public void AddEffectBattleAnimation(int humanId, int x, int y, int seb, int z) {
      effect_.AddElement(new int[] { 5, x, y, seb, 0, humanId, z });
    }

    public void AddEffectCharaPop(int chara, int type, int x, int y, int vx, int vy) {
      // Position and velocity are multiplied by 4096 to keep 12 fractional bits, such as x=3
      // stored as 12288.
      effect_.AddElement(new int[] { 4, chara, type, x * 4096, y * 4096, vx * 4096, vy * 4096 });
    }
  }
}
