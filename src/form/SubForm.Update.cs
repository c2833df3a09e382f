/*
 * Handles per-frame input for every SubForm screen in a single Update method. Each frame it first
 * runs a wait countdown and drops a multi-key press. It then branches on type_ to read key
 * repeats, pulses and soft labels, moves select_ or page_, and pushes child SubForms or pops
 * itself through the base form stack. A child kept in dialog_ reports back through its result_
 * field, which the parent reads on a later frame and then clears dialog_. Branches that do not
 * return hand over to UpdateListScreen.
 */
namespace form
{
    public partial class SubForm : MyFormBase
    {
        /// <summary>
        /// Per-frame input handler for every SubForm screen, dispatched on type_; a return inside a
        /// branch skips the UpdateListScreen call at the end, so only branches that fall through
        /// reach it.
        /// </summary>
        public override bool Update()
        {
            base.Update();
            errFunc_ = 2;
            FormManager formMan = FormManager.GetInstance();
            untilActiveHide_ = false;
            // While wait_ is positive, all forms are redrawn and one count is spent per frame.
            // Input is handled only on the frame where wait_ reaches zero. For example, wait_ = 3
            // returns early on two frames and lets the third one through.
            if (wait_ > 0)
            {
                formMan_.DrawAllForms();
                wait_--;
                if (wait_ > 0)
                {
                    //とてもシンプルに、時間制御。
                    return true;
                }
            }
            // Counts how many of the four key codes are held, so counter ends between 0 and 4.
            // Only a count above one clears the buffer below, so a single held key still reaches
            // the branches.
            int counter = 0;
            if (canvas_.CheckKeyState(131072))
            {
                counter++;
            }
            if (canvas_.CheckKeyState(524288))
            {
                counter++;
            }
            if (canvas_.CheckKeyState(65536))
            {
                counter++;
            }
            if (canvas_.CheckKeyState(262144))
            {
                counter++;
            }
            if (counter > 1)
            {
                //最初にキーを同時に押した状態で入ってき時、キーイベントを捨てる。
                canvas_.ClearKeyBuffer();
            }
            // loopCounter_ counts processed frames and wraps to 0 at int.MaxValue instead of
            // overflowing. The choice-row branch accepts confirm only after it passes 10.
            loopCounter_ = (loopCounter_ + 1) % int.MaxValue;
            // A pending jingle plays once and is reset to -1, so setting jingle_ plays it on the
            // next Update only.
            if (jingle_ != -1)
            {
                apdat_.PlayJingle(jingle_);
            }
            jingle_ = -1;
            // Types 1 and 15 are choice rows, drawn side by side, that wrap at both ends, e.g. with
            // 3 buttons, right from 2 gives 0 and left from 0 gives (0 - 1 + 3) % 3 = 2.
            if (type_ == 1 || type_ == 15)
            {
                if (canvas_.CheckKeyRepeat(262144))
                {
                    //スクロール
                    select_ = (select_ + 1) % selectButtons_.Length;
                }
                else if (canvas_.CheckKeyRepeat(65536))
                {
                    //スクロール
                    select_ = (select_ - 1 + selectButtons_.Length) % selectButtons_.Length;
                }
                else if (canvas_.CheckKeyPulse(1048576) || (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(64)))
                {
                    // Confirm presses do nothing until loopCounter_ exceeds 10, so the first
                    // frames of the screen cannot pick a row.
                    if (loopCounter_ > 10)
                    {
                        // result_ is written before Pop so the parent can read the chosen index.
                        // Type 15 also opens the site when row 0 is chosen.
                        result_ = select_;
                        formMan.Pop();
                        if (type_ == 15 && result_ == 0)
                        {
                            kairo.unity.ui.Canvas.OpenBrowser(main.AppData.SITE_URL);
                        }
                    }
                }
                else if (apdat_.IsPushSoftLabel(3))
                {
                    // Soft label 3 pops without writing result_, so the parent sees whatever
                    // result_ already held.
                    formMan.Pop();
                }
            }
            else if (type_ == 2)
            {
                // Here dialog_ is only ever the type 4 research submenu pushed below. Its result_
                // is read once and dialog_ is cleared, and a result of -1 closes every menu form.
                if (dialog_ != null)
                {
                    //フレーム前面のメニューもダイアログを出したので、それが終わったのを見計らって、
                    //再度フレームのメニューを引き直す。
                    int result = dialog_.result_;
                    dialog_ = null;
                    if (result == -1)
                    {
                        return apdat_.RemoveAllMenuForms();
                    }
                }
                // dx is the horizontal offset of child menus from x_. Children open one menu step
                // per row below y_, plus one. For example, if GetMenuStepY returned 20 and select_
                // were 2, the child would open at y_ + 41.
                int dx = 83;
                // FrameMenu gives null until a row is confirmed; otherwise the pair is read as
                // menu type and item id.
                int[] idx = FrameMenu();
                if (idx != null)
                {
                    int menuType = idx[0];
                    int itemId = idx[1];

                    // Types 9, 13 and 19 push a full screen and fall through to
                    // RemoveAllMenuForms. Types 10, 15, 12 and 0 return right after pushing a
                    // submenu. Any other type just closes the menus.
                    if (menuType == 9)
                    {
                        base.Push(new SubForm(17, 0, 0));
                    }
                    else if (menuType == 13)
                    {
                        base.Push(new SubForm(30, 0, 0));
                    }
                    else if (menuType == 10)
                    {
                        int dy = GetMenuStepY();
                        return base.Push(new SubForm(3, x_ + dx, y_ + dy * select_ + 1));
                    }
                    else if (menuType == 15)
                    {
                        //研究
                        if (apdat_.save_.ints[20] != -1)
                        {
                            //研究中は差し替え
                            data.ItemData itemData = apdat_.itemData_[apdat_.save_.ints[20]];
                            string text = LT("<0>\t開発\t<1>");
                            text = kairo.unity.util.StringUtil.Replace(text, "<0>", itemData.name_);
                            text = kairo.unity.util.StringUtil.Replace(text, "<1>", "" + apdat_.GetResearchRatio());
                            apdat_.ExecEvent(115, text);
                            return false;
                        }
                        int dy = GetMenuStepY();
                        // Stored in dialog_ so the check at the top of this branch reads its
                        // result_ on a later frame.
                        dialog_ = new SubForm(4, x_ + dx, y_ + dy * select_ + 1);
                        return base.Push(dialog_);
                    }
                    else if (menuType == 19)
                    {
                        base.Push(new SubForm(22));
                    }
                    else if (menuType == 12)
                    {
                        int dy = GetMenuStepY();
                        //交易
                        return base.Push(new SubForm(5, x_ + dx, y_ + dy * select_ + 1));
                    }
                    else if (menuType == 0)
                    {
                        int dy = GetMenuStepY();
                        return base.Push(new SubForm(6, x_ + dx, y_ + dy * select_ + 1));
                    }
                    return apdat_.RemoveAllMenuForms();
                }
                else if (apdat_.IsPushSoftLabel(7))
                {
                    // Soft label 7 opens the type 10 screen directly, the same screen the type 6
                    // menu opens for menu type 1.
                    return base.Push(new SubForm(10));
                }
                else if (apdat_.IsPushSoftLabel(19))
                {
                    kairo.unity.ui.Canvas.OpenBrowser(kairo.common.cfg.Config.URL_SITE);
                    return true;
                }
            }
            else if (type_ == 3)
            {
                // A child result of 0 pops this submenu as well; any other result only clears
                // dialog_. Either way false is returned, so the rest of this frame is skipped.
                if (dialog_ != null)
                {
                    if (dialog_.result_ == 0)
                    {
                        base.Pop();
                    }
                    dialog_ = null;
                    return false;
                }
                int[] idx = FrameMenu();
                if (idx != null)
                {
                    int menuType = idx[0];
                    int itemId = idx[1];
                    if (menuType == 20)
                    {
                        //開拓情報
                        base.Push(new SubForm(21));
                    }
                    else if (menuType == 30)
                    {
                        //住民Lvアップ
                        base.Push(new SubForm(TYPE_RESIDENTS_LVUP));
                    }
                    else if (menuType == 21)
                    {
                        //スキル
                        base.Push(new SubForm(TYPE_SKILL));
                    }
                    // Every confirmed row ends here, including rows that have just pushed a
                    // screen, so the menu forms are removed after that push.
                    return apdat_.RemoveAllMenuForms();
                }
            }
            else if (type_ == 4)
            {
                // When the type 28 screen pushed below closes, its result_ is copied into this
                // form before popping. Type 2, which holds this form as its dialog_, then reads
                // that result on its next frame.
                if (dialog_ != null)
                {
                    result_ = dialog_.result_;
                    return base.Pop();
                }
                int[] idx = FrameMenu(0);
                if (idx != null)
                {
                    int menuType = idx[0];
                    int itemId = idx[1];
                    // An item id of 0 is treated as an empty category and only shows a message
                    // dialog.
                    if (itemId == 0)
                    {
                        return base.Push(MakeDialog("開発出来る物がありません"));
                    }
                    // Menu types 16, 17 and 18 map to categories 0, 1 and 2; any other type keeps
                    // category 0.
                    int developCategory = 0;
                    if (menuType == 16)
                    {
                        developCategory = 0;
                    }
                    else if (menuType == 17)
                    {
                        developCategory = 1;
                    }
                    else if (menuType == 18)
                    {
                        developCategory = 2;
                    }
                    // The type 28 screen receives ary1_ and the category through page_. It is kept
                    // in dialog_ for the result check above.
                    dialog_ = new SubForm(28);
                    dialog_.ary1_ = ary1_;
                    dialog_.page_ = developCategory;
                    base.Push(dialog_);//開発実行(処理はチェックでform内で)
                }
            }
            else if (type_ == 5)
            {
                // Same handling as type 3: a child result of 0 pops this submenu too, and the
                // frame ends with false.
                if (dialog_ != null)
                {
                    if (dialog_.result_ == 0)
                    {
                        base.Pop();
                    }
                    dialog_ = null;
                    return false;
                }
                int[] idx = FrameMenu();
                if (idx != null)
                {
                    int menuType = idx[0];
                    int itemId = idx[1];
                    if (menuType == 28)
                    {
                        //惑星情報
                        base.Push(new SubForm(TYPE_PLANET_INFO));
                    }
                    else if (menuType == 29)
                    {
                        base.Push(new SubForm(TYPE_REPORT));
                    }
                    // Reached for every confirmed row, including the two that have just pushed a
                    // screen.
                    return apdat_.RemoveAllMenuForms();
                }
            }
            else if (type_ == 6)
            {
                // Result 0 is the yes answer. dialogId_ 99 opens the site and leaves the menu
                // open, 100 switches the current form to the title form, and any other id removes
                // all forms. Other answers just clear dialog_, and the menu keeps taking input
                // this frame.
                if (dialog_ != null)
                {
                    if (dialog_.result_ == 0)
                    {
                        if (dialog_.dialogId_ == 99)
                        {
                            dialog_ = null;
                            kairo.unity.ui.Canvas.OpenBrowser(main.AppData.SITE_URL);
                        }
                        else if (dialog_.dialogId_ == 100)
                        {
                            //タイトルバック
                            dialog_ = null;
                            return formMan_.ChangeCurrentForm(apdat_.frmTitle_);
                        }
                        else
                        {
                            //ゲーム終了して終わる。
                            return formMan_.RemoveAllForms();
                        }
                    }
                    dialog_ = null;
                    //NO
                }
                int[] idx = FrameMenu();
                if (idx != null)
                {
                    int menuType = idx[0];
                    int itemId = idx[1];
                    if (menuType == 1)
                    {
                        //セーブ
                        base.Push(new SubForm(10));
                    }
                    else if (menuType == 2)
                    {
                        //コンフィグ
                        base.Push(new SubForm(8));
                    }
                    else if (menuType == 3)
                    {
                        //マニュアル
                        base.Push(new SubForm(9));
                    }
                    else if (menuType == 4)
                    {

                        // In a trial build the high score row shows a talk form instead of the
                        // ranking screen.
                        if (kairo.common.cfg.Config.TRIAL_VERSION)
                        {
                            return base.Push(
                             MakeTalkForm(0, "ハイスコアは<br>正式版でご利用頂けます!!", null));
                        }

                        //ハイスコア
                        base.Push(new RankForm());
                    }
                    else if (menuType == 5)
                    {
                        // The quit question is kept in dialog_, so its answer is handled at the
                        // top of this branch once the dialog closes.
                        dialog_ = MakeDialog("ゲームを終了します", "はい\tいいえ", 1);
                        return base.Push(dialog_);
                    }
                    return apdat_.RemoveAllMenuForms();
                }
                else if (apdat_.IsPushSoftLabel(19))
                {
                    kairo.unity.ui.Canvas.OpenBrowser(kairo.common.cfg.Config.URL_SITE);
                    return true;
                }
            }
            else if (type_ == TYPE_SORT_MENU)
            {
                int[] idx = FrameMenu();
                if (idx != null)
                {
                    int menuType = idx[0];
                    int itemId = idx[1];
                    int sortType = 0;
                    // Menu types 23 to 27 and 22 select sort keys 0 to 5, read below as level, HP,
                    // fighting, working, explore and skill values. Any other menu type sorts by
                    // level.
                    if (menuType == 23)
                    {
                        sortType = 0;
                    }
                    else if (menuType == 24)
                    {
                        sortType = 1;//HP
                    }
                    else if (menuType == 25)
                    {
                        sortType = 2;//戦闘
                    }
                    else if (menuType == 26)
                    {
                        sortType = 3;//事務
                    }
                    else if (menuType == 27)
                    {
                        sortType = 4;//ﾊﾟｲｵﾆｱ
                    }
                    else if (menuType == 22)
                    {
                        sortType = 5;
                    }
                    // Bubble sort over list1_, whose entries index apdat_.characters_. Each pass
                    // walks from the end toward i and swaps out-of-order neighbours, so after pass
                    // i the winning value sits at position i. Equal values are never swapped, so
                    // ties keep their order.
                    for (int i = 0; i < list1_.Length - 1; i++)
                    {
                        for (int n = list1_.Length - 1; n > i; n--)
                        {
                            data.Character p = apdat_.characters_[list1_[n - 1]];
                            data.Character s = apdat_.characters_[list1_[n]];
                            int va = 0;
                            int vb = 0;
                            if (sortType == 0)
                            {
                                va = p.level_;
                                vb = s.level_;
                            }
                            else if (sortType == 1)
                            {
                                va = p.GetHP();
                                vb = s.GetHP();
                            }
                            else if (sortType == 2)
                            {
                                va = p.GetFightingPower();
                                vb = s.GetFightingPower();
                            }
                            else if (sortType == 3)
                            {
                                va = p.GetWorkingPower();
                                vb = s.GetWorkingPower();
                            }
                            else if (sortType == 4)
                            {
                                va = p.GetExplorePower();
                                vb = s.GetExplorePower();
                            }
                            else if (sortType == 5)
                            {
                                va = p.GetSkill();
                                vb = s.GetSkill();
                            }
                            // list2_[sortType] sets the direction. With 0, a smaller earlier value
                            // is swapped back, giving descending order; with 1 the list ends
                            // ascending.
                            if ((list2_[sortType] == 0 && va < vb) ||
                                (list2_[sortType] == 1 && va > vb))
                            {
                                int swap = list1_[n - 1];
                                list1_[n - 1] = list1_[n];
                                list1_[n] = swap;
                                // When present, selectList_ is swapped at the same positions, so
                                // each character keeps its selection flag.
                                if (selectList_ != null)
                                {
                                    bool swap2 = selectList_[n - 1];
                                    selectList_[n - 1] = selectList_[n];
                                    selectList_[n] = swap2;
                                }
                            }
                        }
                    }
                    // After sorting, the chosen key's direction flips and every other key resets
                    // to 0. Choosing the same key again therefore alternates, e.g. list2_[1] goes
                    // 0, then 1, then 0.
                    for (int i = 0; i < list2_.Length; i++)
                    {
                        if (i == sortType)
                        {
                            list2_[i] = (list2_[sortType] + 1) % 2;
                        }
                        else
                        {
                            list2_[i] = 0;
                        }
                    }
                    formMan_.DrawAllForms();
                }
            }
            else if (type_ == 16)
            {
                // Dialog result 0 means the overwrite or delete question was answered yes; the pop
                // then hands back result_, which was set when the dialog was opened. Any other
                // answer drops that choice, so backing out afterwards hands back nothing.
                if (dialog_ != null)
                {
                    if (dialog_.result_ == 0)
                    {
                        return base.Pop();
                    }
                    dialog_ = null;
                    result_ = -1;
                }
                int[] idx = FrameMenu();
                if (idx != null)
                {
                    int menuType = idx[0];
                    int itemId = idx[1];
                    // Menu type 6 hands back 0 at once. Types 7 and 8 first store 1 or 2 in
                    // result_ and then ask for confirmation.
                    if (menuType == 6)
                    {
                        result_ = 0;
                        return base.Pop();
                    }
                    else if (menuType == 7)
                    {
                        result_ = 1;
                        dialog_ = MakeDialog("今のセーブデータに\n上書きされます", "はい\tいいえ", 1);
                        return base.Push(dialog_);
                    }
                    else if (menuType == 8)
                    {
                        result_ = 2;
                        dialog_ = MakeDialog("今のセーブデータは\n消えてしまいます", "はい\tいいえ", 1);
                        return base.Push(dialog_);
                    }
                }
            }
            else if (type_ == 0)
            {
                // The talk screen shows the character at humanCharaIndex_. The text layer and the
                // seb[8] animation advance every frame, and seb[6] advances only when the
                // character's resourceId_ is -1.
                data.Character chara = apdat_.characters_[humanCharaIndex_];

                textLay_.Frame();
                apdat_.resCom_.seb[8].Frame();
                if (chara.resourceId_ == -1)
                {
                    apdat_.resCom_.seb[6].Frame();
                }

                if (canvas_.CheckKeyPulse(1048576) || (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(64)))
                {
                    // Confirm while text is still appearing calls Flush instead; once the line is
                    // complete, it moves to the next entry of textAry_.
                    if (textLay_.IsEnd())
                    {

                        textIdx_++;
                        if (textIdx_ < textAry_.Length)
                        {
                            textLay_.SetText(textAry_[textIdx_]);
                        }
                        else
                        {
                            // After the last page the chain continues with talk nextIndex_, or the
                            // screen pops when it is -1. Each talk entry is tab-separated: field 0
                            // is a character index, field 1 the next talk index, and the rest are
                            // pages. For example, "3\t-1\tA\tB" gives character 3, no follow-up
                            // and two pages.
                            if (nextIndex_ == -1)
                            {
                                return base.Pop();
                            }
                            string ses = main.AppData.talks_[nextIndex_];
                            if (talkArg_ != null)
                            {
                                // talkArg_ is substituted into the whole entry before it is split
                                // on tabs.
                                ses = kairo.unity.util.StringUtil.Replace(ses, talkArg_);
                            }
                            string[] split = kairo.unity.util.StringUtil.Split(ses, "\t");
                            int nextChara = java.lang.JInteger.ParseInt(split[0]);
                            //主人公に差し替え
                            if (nextChara == -1)
                            {
                                // save_.ints[27] is the character stored by the explorer and
                                // skill-learning branches below. If it is also -1, character 0 is
                                // used.
                                nextChara = apdat_.save_.ints[27];
                            }
                            if (nextChara == -1)
                            {
                                nextChara = 0;
                            }
                            chara = apdat_.characters_[nextChara];
                            humanCharaIndex_ = nextChara;
                            nextIndex_ = java.lang.JInteger.ParseInt(split[1]);
                            // textAry_ receives split.Length - 2 pages, copied from field 2
                            // onward, and display restarts at its first page.
                            textAry_ = new string[split.Length - 2];
                            java.lang.JSystem.Arraycopy(split, 2, textAry_, 0, split.Length - 2);
                            textIdx_ = 0;
                            textLay_.SetText(textAry_[textIdx_]);
                        }
                    }
                    else
                    {
                        textLay_.Flush();
                    }
                }
            }
            else if (type_ == 7)
            {
                // In debug command builds, holding key code 64 jumps frame_ to 17. Confirm is only
                // read once frame_ has reached 17.
                if (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(64))
                {
                    frame_ = 17;
                }
                if (frame_ >= 17)
                {
                    apdat_.resCom_.seb[8].Frame();
                    if (canvas_.CheckKeyPulse(1048576) ||
                        (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(64)))
                    {
                        // Each confirm moves page_ to the next entry of eventIds_ and loads it
                        // with SetEvent. If loading throws, the exception is logged only when
                        // Config.PRINT is set and the screen pops. After the last entry the screen
                        // pops.
                        page_++;
                        //次のイベントが残っているので、既存は捨てる。
                        if (page_ < eventIds_.Length)
                        {
                            try
                            {
                                SetEvent(page_);
                            }
                            catch (System.Exception th)
                            {
                                if (kairo.common.cfg.Config.PRINT)
                                {
                                    kairo.unity.util.Log.Info(th);
                                }
                                return base.Pop();
                            }
                        }
                        else
                        {
                            return base.Pop();
                        }
                    }
                }
            }
            else if (type_ == TYPE_NEW_RESIDENT ||
                     type_ == TYPE_NEW_BUILD ||
                     type_ == TYPE_NEW_PLANET)
            {
                // Same frame_ gate as type 7, but a single confirm closes the screen.
                if (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(64))
                {
                    frame_ = 17;
                }
                if (frame_ >= 17)
                {
                    apdat_.resCom_.seb[8].Frame();
                    if (canvas_.CheckKeyPulse(1048576)
                        || (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(64)))
                    {
                        return base.Pop();
                    }
                }
            }
            else if (type_ == TYPE_PAY)
            {
                // Same gate and single-confirm close as the branch above.
                if (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(64))
                {
                    frame_ = 17;
                }
                if (frame_ >= 17)
                {
                    apdat_.resCom_.seb[8].Frame();
                    if (canvas_.CheckKeyPulse(1048576) || (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(64)))
                    {
                        return base.Pop();
                    }
                }
            }
            else if (type_ == 8)
            {
                ///コンフィグ
                frame_ = (frame_ + 1) % 20;
                // Two key codes move select_ through CONFIG_NAMES with wrap-around. The selected
                // entry is then edited in display form.
                if (canvas_.CheckKeyRepeat(131072))
                {
                    select_ = (select_ - 1 + CONFIG_NAMES.Length) % CONFIG_NAMES.Length;
                }
                if (canvas_.CheckKeyRepeat(524288))
                {
                    select_ = (select_ + 1) % CONFIG_NAMES.Length;
                }
                // beforeValue is the stored touch value turned into display form. Reversed entries
                // swap 0 and 1. The orientation entry shows 0 for a stored -1 and 1 for any other
                // value.
                int beforeValue = GetTouchValue(CONFIG_VALUES[select_], 0);
                if (CONFIG_VALUE_REVERSE[select_])
                {
                    beforeValue = (beforeValue + 1) % 2;
                }
                if (select_ == CONFIG_ORIENTATION)
                {
                    if (beforeValue == -1)
                    {
                        beforeValue = 0;
                    }
                    else
                    {
                        beforeValue = 1;
                    }
                }
                int value = beforeValue;
                // The speed entry ignores the value keys unless sysSave_.ints[14] is non-zero or
                // Config.DEBUG is set.
                if (select_ != CONFIG_SPEED || apdat_.sysSave_.ints[14] != 0 || kairo.common.cfg.Config.DEBUG)
                {
                    if (canvas_.CheckKeyRepeat(65536))
                    {
                        // Values wrap within 0 to CONFIG_VALUE_MAX - 1; for example, with a max of
                        // 3, stepping back from 0 gives 2.
                        value = (value - 1 + CONFIG_VALUE_MAX[select_]) % CONFIG_VALUE_MAX[select_];
                    }
                    if (canvas_.CheckKeyRepeat(262144))
                    {
                        value = (value + 1) % CONFIG_VALUE_MAX[select_];
                    }
                }
                // Only a changed value is written back. It is first turned into stored form: the
                // reversal flip is undone, and orientation stores -1 for 0 or the app's current
                // orientation for 1.
                if (beforeValue != value)
                {
                    if (CONFIG_VALUE_REVERSE[select_])
                    {
                        value = (value + 1) % 2;
                    }
                    if (select_ == CONFIG_ORIENTATION)
                    {
                        if (value == 0)
                        {
                            value = -1;
                        }
                        else
                        {
                            value = app_.GetOrientation();
                        }
                    }
                    SetTouchValue(CONFIG_VALUES[select_], value);
                }
                // Soft label 3 pops even when SaveSystem throws; the exception is only logged, and
                // only when Config.PRINT is set.
                if (apdat_.IsPushSoftLabel(3))
                {
                    try
                    {
                        apdat_.SaveSystem();
                    }
                    catch (System.Exception th)
                    {
                        if (kairo.common.cfg.Config.PRINT)
                        {
                            kairo.unity.util.Log.Info(th);
                        }
                    }
                    return base.Pop();
                    //セーブしてポップ
                }
            }
            else if (type_ == 9)
            {
                //マニュアル
                frame_ = (frame_ + 1) % 20;
                frame2_ = (frame2_ + 1) % int.MaxValue;
                // page keeps the previous page, so the text is reset and flushed only on the frame
                // the page changes.
                int page = page_;
                // Confirm or one key code advances, and another goes back, both wrapping over
                // manualTexts_.
                if (canvas_.CheckKeyPulse(1048576) || canvas_.CheckKeyRepeat(262144))
                {
                    page_ = (page_ + 1) % apdat_.manualTexts_.Length;
                }
                if (canvas_.CheckKeyRepeat(65536))
                {
                    page_ = (page_ - 1 + apdat_.manualTexts_.Length) % apdat_.manualTexts_.Length;
                }
                if (page != page_)
                {
                    textLay_.SetText(apdat_.manualTexts_[page_]);
                    textLay_.Flush();
                }
                if (apdat_.IsPushSoftLabel(3, 1048576))
                {
                    return base.Pop();
                }
            }
            else if (type_ == 10)
            {
                //セーブロード
                if (saveState_ == 0)
                {
                    // saveState_ moves 0, 1, 2 on successive frames, so SaveGame runs on the frame
                    // after the screen is first updated, not on that first frame.
                    saveState_ = 1;
                }
                else if (saveState_ == 1)
                {
                    try
                    {
                        apdat_.SaveGame();
                        text_ = "ゲームセーブ完了";
                    }
                    catch (System.Exception th)
                    {
                        if (kairo.common.cfg.Config.PRINT)
                        {
                            kairo.unity.util.Log.Info(th);
                        }
                        // On failure text_ holds the failure message, then saveLine_ in brackets,
                        // then the exception text; state 2 then waits for input to pop.
                        text_ = LT("セーブに失敗しました") + "【" + apdat_.saveLine_ + "】" + th;
                    }
                    saveState_ = 2;
                }
                else if (saveState_ == 2)
                {
                    //何かキーを押したら戻る。
                    if (apdat_.IsPushSoftLabel(3, 1048576))
                    {
                        return base.Pop();
                    }
                }
            }
            else if (type_ == 11)
            {
                ///クレジット(著作権表記画面)
                frame_ = (frame_ + 1) % 20;
                if (canvas_.CheckKeyRepeat(65536))
                {
                    page_ = (page_ - 1 + pagesNum_) % pagesNum_;
                }
                if (canvas_.CheckKeyRepeat(262144))
                {
                    page_ = (page_ + 1 + pagesNum_) % pagesNum_;
                }
                // Confirm advances a page and pops after the last one. For example, with pagesNum_
                // 3, confirm on page 2 makes page_ 3 and closes the screen.
                if (canvas_.CheckKeyPulse(1048576) || (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(64)))
                {
                    page_++;
                    if (page_ >= pagesNum_)
                    {
                        return base.Pop();
                    }
                }
                if (apdat_.IsPushSoftLabel(3))
                {
                    return base.Pop();
                }
            }
            else if (type_ == 12)
            {
                //演出

                value1_--;
                // value1_ is a frame countdown; the screen pops on the frame it reaches 0 or
                // below.
                if (value1_ <= 0)
                {
                    return base.Pop();
                }
            }
            else if (type_ == 13)
            {
                // Entries below POINT_PAGE[page_] animate one at a time. Each frame the current
                // edEffectPoints_ grows by POINT_ADD and is limited by edPoints_. The entry
                // finishes, and select_ advances, when it reaches its target or confirm is
                // pressed. For example, adding 50 toward 120 shows 50, 100, then 120.
                if (select_ < POINT_PAGE[page_])
                {
                    edEffectPoints_[select_] = main.AppData.ClampMax(edEffectPoints_[select_] + POINT_ADD[select_], edPoints_[select_]);
                    if (edEffectPoints_[select_] >= edPoints_[select_] || canvas_.CheckKeyPulse(1048576))
                    {
                        edEffectPoints_[select_] = edPoints_[select_];
                        select_++;
                    }
                }
                else if (canvas_.CheckKeyPulse(1048576))
                {
                    //演出処理2周目
                    page_++;
                    // After the second page, every character for which CheckResident holds is
                    // marked in sysSave_.bins[1], and the system data is saved. edPoints_[11] is
                    // then used as the total.
                    if (page_ >= 2)
                    {
                        for (int i = 0; i < apdat_.characters_.Length; i++)
                        {
                            if (apdat_.characters_[i].CheckResident())
                            {
                                apdat_.sysSave_.bins[1][i] = 1;
                            }
                        }
                        apdat_.SaveSystem();
                        // save_.ints[SAVEI_OMAKE_MODE] is zero in normal mode; otherwise the
                        // bonus mode only reports the total and does not update the high score.
                        if (apdat_.save_.ints[main.AppData.SAVEI_OMAKE_MODE] == 0)
                        {
                            // Event 154 reports the total. If the total beats the stored high
                            // score, the score is replaced, save_.strs[0] is copied to
                            // sysSave_.strs[0], and event 153 is used instead.
                            int id = 154;
                            if (apdat_.GetHighScore() < edPoints_[11])
                            {
                                apdat_.SetHighScore(edPoints_[11]);
                                apdat_.sysSave_.strs[0] = apdat_.save_.strs[0];
                                id = 153;
                            }
                            apdat_.ExecEvent(id, apdat_.save_.strs[0] + "\t" + main.AppData.CommaSeparate(edPoints_[11]));
                        }
                        else
                        {
                            //おまけを解放するのと、表示を、少し事務的にしておく。
                            string msg = kairo.unity.util.StringUtil.Replace(LT("合計クリアポイントは\n<0>Pでした。"), "<0>", main.AppData.CommaSeparate(edPoints_[11]));
                            // Both talk forms are pushed, in this order, before this form pops.
                            base.Push(MakeTalkForm(0, msg, null));
                            base.Push(MakeTalkForm(0, "おまけモードですので、ハイスコアは更新されません。", null));
                        }
                        return base.Pop();
                    }

                }
            }
            else if (type_ == 17)
            {
                //建築メニュー
                formMan_.DrawAllForms();
                int speed = 3;
                // Input is ignored until frame_ reaches 3.
                if (frame_ >= speed)
                {
                    // Items sit in two columns, with even indices on the left and odd on the
                    // right. end is the last reachable index: at least 7, and raised to odd so the
                    // bottom row has a right cell. For example, 11 items give end 11 and 4 items
                    // give 7. The confirm check below skips indices with no item.
                    int end = 7;
                    if (buildList_[buildCategory_].Length - 1 > end)
                    {
                        end = buildList_[buildCategory_].Length - 1;
                    }
                    if (end % 2 == 0)
                    {
                        end++;
                    }
                    // 表示の半分が左、もう半分が右
                    int change = 0;
                    // Vertical moves step by 2, so the column is kept, and they stay within 0 to
                    // end.
                    if (select_ - 2 >= 0 && canvas_.CheckKeyRepeat(131072))
                    {
                        select_ -= 2;
                    }
                    if (select_ + 2 <= end && canvas_.CheckKeyRepeat(524288))
                    {
                        select_ += 2;
                    }
                    // Moving left from a left cell or right from a right cell switches among the
                    // three categories with wrap-around, instead of moving the cursor.
                    if (canvas_.CheckKeyRepeat(65536))
                    {
                        if (select_ % 2 == 1)
                        {
                            select_--;
                        }
                        else
                        {
                            change = -1;
                        }
                    }
                    if (canvas_.CheckKeyRepeat(262144))
                    {
                        if (select_ % 2 == 0)
                        {
                            select_++;
                        }
                        else
                        {
                            change = 1;
                        }
                    }
                    if (change != 0)
                    {
                        buildCategory_ = (buildCategory_ + change + 3) % 3;
                        // scrollMaximum_ is the last row index; for example, 7 items give (7 + 1)
                        // / 2 - 1 = 3. After a category switch, a left move selects index 1 and a
                        // right move index 0.
                        scrollMaximum_ = (buildList_[buildCategory_].Length + 1) / 2 - 1;
                        scrollValue_ = 0;
                        select_ = 0;
                        if (change == -1)
                        {
                            select_++;
                        }
                    }
                    // Keeps the selected row inside a 4-row window starting at scrollValue_. For
                    // example, row 5 with scroll 0 sets scroll to 5 - 3 = 2.
                    int viewLines = 4;
                    int nowSelect = select_ / 2;
                    if (nowSelect >= scrollValue_ + viewLines)
                    {
                        scrollValue_ = nowSelect - (viewLines - 1);
                    }
                    if (nowSelect < scrollValue_)
                    {
                        scrollValue_ = nowSelect;
                    }
                    if (canvas_.CheckKeyPulse(1048576) && select_ < buildList_[buildCategory_].Length)
                    {
                        int[] e = buildList_[buildCategory_][select_];
                        // An entry with e[0] -1 switches to the game form only if DestructMode
                        // succeeds. Other entries use e[1] as a chip model id.
                        if (e[0] == -1)
                        {
                            if (apdat_.frmGame_.DestructMode())
                            {
                                return formMan_.ChangeCurrentForm(apdat_.frmGame_);
                            }
                        }
                        else
                        {
                            data.ChipModel model = apdat_.chipModels_[e[1]];
                            int price = model.price_;
                            // For models where Check(8) holds, building is refused while
                            // haveChipModels_ for the model is not above the count in
                            // map_.modelTable_.
                            if (model.Check(8) && apdat_.haveChipModels_[model.id_] <= apdat_.map_.modelTable_[model.id_].Size())
                            {
                                return base.Push(MakeDialog("これ以上建てられません\n既存の建物を撤去してください"));
                            }
                            // The price is compared with save_.lngs[0]; a zero or negative price
                            // skips this check.
                            if (price > 0 && price > apdat_.save_.lngs[0])
                            {
                                return base.Push(MakeDialog("資金が足りません"));
                            }
                            if (apdat_.frmGame_.BuildMode(e[1]))
                            {
                                apdat_.frmGame_.buildEffectWait_ = 0;
                                formMan_.ChangeCurrentForm(apdat_.frmGame_);
                                //-何か説明的なものを出す。
                                if (apdat_.frmGame_.state_ == 1 && !kairo.unity.util.BitUtil.Check(apdat_.save_.ints[18], 256))
                                {
                                    base.Push(MakeTalkForm(0, "画面をスクロールしながら建てる場所を選びます。建物をタッチしながら動かせば細かい調整もできます。", ""));
                                    apdat_.save_.ints[18] = apdat_.save_.ints[18] | 256;
                                }
                                else if (apdat_.frmGame_.state_ == 4 && !kairo.unity.util.BitUtil.Check(apdat_.save_.ints[18], 512))
                                {
                                    base.Push(MakeTalkForm(0, "これから歩道を敷きます!!<br>敷き始めたい場所をタッチで決めると、そのままドラッグで歩道を伸ばせます。", ""));
                                    apdat_.save_.ints[18] = apdat_.save_.ints[18] | 512;
                                }
                                return true;
                            }
                        }
                    }
                }
                if (apdat_.IsPushSoftLabel(3))
                {
                    return base.Pop();
                }
            }
            else if (type_ == 19)
            {
                if (dialog_ != null)
                {
                    // Any child result other than -1 closes this screen as well.
                    if (dialog_.result_ != -1)
                    {
                        //詳細メニューを出したので、抜ける。
                        return base.Pop();
                    }
                    dialog_ = null;
                }
                frame_ = (frame_ + 1) % 20;
                if (canvas_.CheckKeyPulse(1048576))
                {
                    // Only cells marked in findMapChips_ respond; for any other cell, confirm just
                    // pops.
                    if (apdat_.map_.findMapChips_[mapchip_.yi_][mapchip_.xi_])
                    {
                        if (mapchip_.Check(32768))
                        {
                            if (mapchip_.humans_.Size() == 0)
                            {
                                return base.Push(MakeDialog("住民がいません"));
                            }
                            dialog_ = new SubForm(25);
                            // The resident screen gets the first human on the cell; an empty cell
                            // shows a message instead.
                            dialog_.human_ = (game.Human)mapchip_.humans_.FirstElement();
                            return base.Push(dialog_);
                        }
                        else if (mapchip_.Check(1048576))
                        {
                            // Exploring from this cell is refused while a team is out or while bit
                            // 16 of save_.ints[18] is clear.
                            if (apdat_.dispatchTeam_.Size() > 0)
                            {
                                return base.Push(MakeDialog("探索隊は一隊だけ組織出来ます"));
                            }
                            if (!kairo.unity.util.BitUtil.Check(apdat_.save_.ints[18], 16))
                            {
                                return base.Push(MakeDialog("まだ探索隊は組織出来ません"));
                            }
                            if (!apdat_.CheckAlreadyEvent(129))
                            {
                                // Until event 129 has run, the team is just the human with the
                                // highest HP, and the earlier one wins ties. The character is
                                // stored in save_.ints[27] so talk entries with character -1 use
                                // it. Otherwise the group selection screen opens.
                                game.Human select = null;
                                for (int i = 0; i < apdat_.humans_.Size(); i++)
                                {
                                    game.Human h = (game.Human)apdat_.humans_.ElementAt(i);
                                    if (select == null || h.GetCharacter().GetHP() > select.GetCharacter().GetHP())
                                    {
                                        select = h;
                                    }
                                }
                                //手抜きだけど、探索隊固有の主人公はいるか、に限定している。
                                apdat_.save_.ints[27] = select.characterIndex_;
                                apdat_.StartMapChipExplorer(mapchip_.xi_, mapchip_.yi_, new int[] { select.characterIndex_ }, 0);
                                apdat_.ExecEvent(129, mapchip_.GetModel().name_);
                                //先に投げて抜ける。
                                return base.Pop();
                            }
                            dialog_ = new SubForm(TYPE_EXPLORE_GROUP);
                            dialog_.mapchip_ = mapchip_;
                            return base.Push(dialog_);
                        }
                        else if (mapchip_.Check(50593920))
                        {
                            SubForm form = new SubForm(TYPE_PLANT_CHANGE);
                            form.mapchip_ = mapchip_;
                            return base.Push(form);
                        }
                    }
                    return base.Pop();
                }
                else if (apdat_.IsPushSoftLabel(3))
                {
                    return base.Pop();
                }
            }
            else if (type_ == 18)
            {
                //何もしない
            }
            else if (type_ == 22)
            {
                //技術レベルアップ
                if (dialog_ != null)
                {
                    // On yes, the cost for the current level is passed to SubCulture, the level is
                    // raised, and event 114 reports the name and new level.
                    if (dialog_.result_ == 0)
                    {
                        int id = list1_[select_];
                        data.TechniqueData techData = apdat_.techniqueData_[id];
                        apdat_.SubCulture(techData.levelup_[apdat_.techniqueLevel_[id]]);
                        //レベルアップ
                        apdat_.techniqueLevel_[id]++;
                        apdat_.ExecEvent(114, techData.name_ + "\t" + apdat_.techniqueLevel_[id]);
                    }
                    dialog_ = null;
                }
                frame_ = (frame_ + 1) % 20;
                apdat_.resCom_.seb[1].Frame();
                ScrollControl(list1_.Length, 5);
                if (canvas_.CheckKeyPulse(1048576))
                {
                    int id = list1_[select_];
                    data.TechniqueData techData = apdat_.techniqueData_[id];
                    // Only levels below levelup_.Length can be raised. levelup_[level] is the cost
                    // of the next step, checked against save_.ints[19]; for example, level 1 costs
                    // levelup_[1].
                    if (apdat_.techniqueLevel_[id] < techData.levelup_.Length)
                    {
                        int price = techData.levelup_[apdat_.techniqueLevel_[id]];
                        if (apdat_.save_.ints[19] < price)
                        {
                            return base.Push(MakeDialog("研究ポイントが足りません"));
                        }
                        //研究ポイントを <0> 使い、\n<1>の技術をﾚﾍﾞﾙｱｯﾌﾟします
                        string talkMessage = LT("研究ポイントを <0> 使い、\n<1>の技術をﾚﾍﾞﾙｱｯﾌﾟします");
                        talkMessage = kairo.unity.util.StringUtil.Replace(talkMessage, "<0>", java.lang.JString.ValueOf(price));
                        talkMessage = kairo.unity.util.StringUtil.Replace(talkMessage, "<1>", techData.name_);
                        
                        dialog_ = MakeDialog(talkMessage, "はい\tいいえ");
                        return base.Push(dialog_);
                    }

                }
                else if (apdat_.IsPushSoftLabel(3))
                {
                    return base.Pop();
                }
            }
            else if (type_ == 23)
            {
                frame_ = (frame_ + 1) % 20;
                apdat_.resCom_.seb[1].Frame();
                // page_ wraps over list1_; confirm and soft label 3 both simply pop.
                if (canvas_.CheckKeyRepeat(65536))
                {
                    page_ = (page_ - 1 + list1_.Length) % list1_.Length;
                }
                if (canvas_.CheckKeyRepeat(262144))
                {
                    page_ = (page_ + 1) % list1_.Length;
                }
                if (canvas_.CheckKeyPulse(1048576))
                {
                    data.SkillData skillData = apdat_.skillData_[list1_[page_]];
                    return base.Pop();
                }
                else if (apdat_.IsPushSoftLabel(3))
                {
                    return base.Pop();
                }
            }
            else if (type_ == 24)
            {
                //探索
                if (dialog_ != null)
                {
                    // Results 0 or 1 from the group screen close this screen as well; other
                    // results only clear dialog_.
                    if (dialog_.result_ == 0 || dialog_.result_ == 1)
                    {
                        return base.Pop();
                    }
                    dialog_ = null;
                }
                frame_ = (frame_ + 1) % 20;
                if (canvas_.CheckKeyPulse(1048576))
                {
                    if (apdat_.dispatchTeam_.Size() > 0)
                    {
                        return base.Push(MakeDialog("探索隊は一隊だけ組織出来ます"));
                    }
                    // The group screen gets the 3-by-3 block containing mapchip_; for example,
                    // cell (7, 4) gives block (2, 1).
                    int blockX = mapchip_.xi_ / 3;
                    int blockY = mapchip_.yi_ / 3;
                    dialog_ = new SubForm(TYPE_EXPLORE_GROUP);
                    dialog_.block_ = new int[] { blockX, blockY };
                    return base.Push(dialog_);
                }
                else if (apdat_.IsPushSoftLabel(3))
                {
                    return base.Pop();
                }
            }
            else if (type_ == 30)
            {
                if (dialog_ != null)
                {
                    if (dialog_.result_ == 0)
                    {
                        // list3_ marks planets flagged as new. Their newPlanets_ flags are cleared
                        // when the screen closes, either through yes here or through soft label 3
                        // below.
                        for (int i = 0; i < list3_.Length; i++)
                        {
                            if (list3_[i] == 1)
                            {
                                apdat_.newPlanets_[i] = false;
                            }
                        }
                        return base.Pop();
                    }
                    dialog_ = null;
                }
                //惑星リスト
                frame_ = (frame_ + 1) % 20;
                if (canvas_.CheckKeyRepeat(65536))
                {
                    page_ = (page_ - 1 + list1_.Length) % list1_.Length;
                }
                if (canvas_.CheckKeyRepeat(262144))
                {
                    page_ = (page_ + 1) % list1_.Length;
                }
                // select_ toggles between two actions; page_ picks the planet.
                int MAX = 2;
                if (canvas_.CheckKeyRepeat(131072))
                {
                    select_ = (select_ - 1 + MAX) % MAX;
                }
                if (canvas_.CheckKeyRepeat(524288))
                {
                    select_ = (select_ + 1) % MAX;
                }
                if (canvas_.CheckKeyPulse(1048576))
                {
                    data.PlanetData pd = apdat_.planetData_[list1_[page_]];
                    // Recruiting needs select_ 0 and state_ 2. Exploring runs for select_ 1 or
                    // state_ 1, so select_ 0 on a state 1 planet also explores, and select_ 0 on
                    // any other state does nothing.
                    if (select_ == 0 && pd.state_ == 2)
                    {
                        //勧誘する。
                        data.ExploreData ed = apdat_.SearchExploreData(0, pd.id_);
                        java.util.Vector charas = new java.util.Vector();
                        for (int i = 0; i < ed.children_.Size(); i++)
                        {
                            data.ExploreData ced = (data.ExploreData)ed.children_.ElementAt(i);
                            // Recruitable characters are found children of the planet's explore
                            // data that have a character and an executeCount_ of 0.
                            if (ced.chara_ != -1 && ced.executeCount_ == 0 && ced.find_)
                            {
                                charas.AddElement(new java.lang.JInteger(ced.chara_));
                            }
                        }
                        if (charas.Size() == 0)
                        {
                            return base.Push(MakeDialog("未勧誘の人はいません"));
                        }
                        SubForm form = new SubForm(TYPE_YET_CANVASS);
                        form.planet_ = pd;
                        form.list1_ = apdat_.IntegerVectorToIntAry(charas);
                        return base.Push(form);
                    }
                    else if (select_ == 1 || pd.state_ == 1)
                    {
                        if (apdat_.dispatchTeam_.Size() > 0)
                        {
                            return base.Push(MakeDialog("探索隊は一隊だけ組織出来ます"));
                        }
                        // Exploring a planet also needs at least one chip of model 12 on the map;
                        // its model name goes into the message.
                        if (apdat_.map_.modelTable_[12].Size() == 0)
                        {
                            return base.Push(MakeDialog(kairo.unity.util.StringUtil.Replace("<0>が必要です", "<0>", apdat_.chipModels_[12].name_)));
                        }
                        dialog_ = new SubForm(TYPE_EXPLORE_GROUP);
                        dialog_.planet_ = pd;
                        return base.Push(dialog_);
                    }
                }
                else if (apdat_.IsPushSoftLabel(3))
                {
                    for (int i = 0; i < list3_.Length; i++)
                    {
                        if (list3_[i] == 1)
                        {
                            apdat_.newPlanets_[i] = false;
                        }
                    }
                    return base.Pop();
                }
            }
            else if (type_ == TYPE_SKILL)
            {
                //技術習得
                if (dialog_ != null)
                {
                    if (dialog_.result_ == 0)
                    {
                        return base.Pop();
                    }
                    dialog_ = null;
                }
                frame_ = (frame_ + 1) % 20;
                apdat_.resCom_.seb[1].Frame();
                // Paging only runs when list1_ is non-empty, so an empty list never divides by
                // zero.
                if (list1_.Length > 0)
                {
                    if (canvas_.CheckKeyRepeat(65536))
                    {
                        page_ = (page_ - 1 + list1_.Length) % list1_.Length;
                    }
                    if (canvas_.CheckKeyRepeat(262144))
                    {
                        page_ = (page_ + 1) % list1_.Length;
                    }
                }
                if (canvas_.CheckKeyPulse(1048576))
                {
                    if (chara_ != null)
                    {
                        // et records that some category 5 item has been found, and et2 that one of
                        // them is in stock. Without a found item nothing happens; with none in
                        // stock a message shows.
                        bool et = false;
                        bool et2 = false;
                        for (int i = 0; i < apdat_.itemData_.Length; i++)
                        {
                            if (apdat_.itemData_[i].category_ == 5 &&
                                apdat_.findItems_[i])
                            {
                                et = true;
                                if (apdat_.stock_[i] > 0)
                                {
                                    et2 = true;
                                }
                            }
                        }
                        if (et)
                        {
                            if (et2)
                            {
                                dialog_ = new SubForm(TYPE_SKILL_CHANGE);
                                dialog_.chara_ = chara_;
                                return base.Push(dialog_);
                            }
                            return base.Push(MakeDialog("スキルの本がありません"));
                        }
                    }
                }
                else if (apdat_.IsPushSoftLabel(3))
                {
                    return base.Pop();
                }
            }
            else if (type_ == TYPE_SKILL_CHANGE)
            {
                if (dialog_ != null)
                {
                    // On yes, one of the chosen item is taken from stock_, and its data_[0] skill
                    // becomes the character's learningSkill_ at the current level. The character
                    // is stored in save_.ints[27] for event 178. result_ 0 then makes the
                    // TYPE_SKILL parent pop as well.
                    if (dialog_.result_ == 0)
                    {
                        data.ItemData id = apdat_.itemData_[list1_[page_]];
                        apdat_.stock_[id.id_]--;
                        chara_.learningSkill_ = id.data_[0];
                        chara_.skillLearningLevel_ = chara_.level_;
                        apdat_.save_.ints[27] = chara_.id_;
                        apdat_.ExecEvent(178, apdat_.skillData_[id.data_[0]].name_);
                        result_ = 0;
                        return base.Pop();
                    }
                    dialog_ = null;
                }
                frame_ = (frame_ + 1) % 20;
                apdat_.resCom_.seb[1].Frame();
                if (canvas_.CheckKeyRepeat(65536))
                {
                    page_ = (page_ - 1 + list1_.Length) % list1_.Length;
                }
                if (canvas_.CheckKeyRepeat(262144))
                {
                    page_ = (page_ + 1) % list1_.Length;
                }
                // The confirmation text names the item and the skill it teaches; the answer is
                // handled at the top of this branch.
                if (canvas_.CheckKeyPulse(1048576))
                {
                    data.ItemData id = apdat_.itemData_[list1_[page_]];
                    //<0>を使い、\n<1>を習得します
                    string talkMessage = LT("<0>を使い、\n<1>を習得します");
                    talkMessage = kairo.unity.util.StringUtil.Replace(talkMessage, "<0>", id.name_);
                    talkMessage = kairo.unity.util.StringUtil.Replace(talkMessage, "<1>", apdat_.skillData_[id.data_[0]].name_);
                    dialog_ = MakeDialog(talkMessage, "はい\tいいえ");
                    return base.Push(dialog_);
                }
                else if (apdat_.IsPushSoftLabel(3))
                {
                    return base.Pop();
                }
            }
            // The other screens' per-frame processing, reached only by branches that did not return earlier.
            return UpdateListScreen();
        }
    }
}
