/*
 * Keeps AppData's per-frame effect list and a mix of helpers around it. The Add methods append
 * int-array records to effect_, and the first slot of each record selects its kind. Each frame,
 * UpdateEffect advances and expires records and DrawEffect renders what remains, so both must run
 * on the same list. Other methods serialize humans, scripts and item stock to streams, and convert
 * between cell, isometric and top-view coordinates through shared result arrays. The rest play
 * sounds, keep money, culture and high scores in the save data, and upload save data in numbered
 * chunks over HTTP.
 */
namespace main
{
    using game;
    using java.io;
    using java.lang;
    using java.util;
    using kairo.unity.form;
    using kairo.unity.io;
    using kairo.unity.ui;
    using kairo.unity.util;
    using System;
    public partial class AppData
    {
        /// <summary>
        /// Queues a kind-6 record [6, x, y, -wait, value]. Slot 3 starts at -wait and counts up on
        /// each UpdateEffect, and DrawEffect skips the record while that slot is negative, so the
        /// icon appears after wait frames.
        /// </summary>
        public void AddEffectFriendship(int x, int y, int value, int wait)
        {
            this.effect_.AddElement(new int[]{ 6, x, y, -wait, value });
        }
        
        /// <summary>
        /// Same layout and delay as AddEffectFriendship, but as kind 7, which DrawEffect renders
        /// with frame 6 of common sprite sheet 15.
        /// </summary>
        public void AddEffectCulture(int x, int y, int value, int wait)
        {
            this.effect_.AddElement(new int[]{ 7, x, y, -wait, value });
        }
        
        /// <summary>
        /// Queues a kind-8 record [8, seb, frame, x, y, vx, vy] with position and velocity in fixed
        /// point scaled by 0x1000 (4096), so sub-pixel motion accumulates; x = 5 is stored as
        /// 20480. UpdateEffect adds the velocity to the position and 0x3000 (3 px) to vy each
        /// frame.
        /// </summary>
        public void AddEffectBattleSebPop(int seb, int frame, int x, int y, int vx, int vy)
        {
            this.effect_.AddElement(new int[]{ 8, seb, frame, x * 0x1000, y * 0x1000, vx * 0x1000, vy * 0x1000 });
        }
        
        /// <summary>
        /// Draws each queued effect by kind, subtracting the camera from world positions; kinds 4
        /// and 8 are passed their stored positions without that subtraction here, and kind 5 has no
        /// branch, so it is not drawn. Kinds 0 and 1 show an amount whose digits depend on the
        /// currency setting and language. With dollars the value is divided by 10; otherwise
        /// Japanese shows it as is and other languages multiply by 10. For 250 that gives 25, 250
        /// or 2500.
        /// </summary>
        public void DrawEffect(Graphics g, int camX, int camY)
        {
            for (int i = 0; i < this.effect_.Size(); ++i)
            {
                int[] obj = (int[])this.effect_.ElementAt(i);
                if (obj[0] == 0)
                {
                    bool dollars = this.sysSave_.ints[SYSSAVEI_CURRENCY] == 1;
                    string digits;
                    if (!dollars)
                    {
                        if (Language.Japanese())
                        {
                            digits = JString.ValueOf(obj[3]);
                        }
                        else
                        {
                            digits = JString.ValueOf(obj[3] * 10);
                        }
                    }
                    else
                    {
                        digits = JString.ValueOf(obj[3] / 10);
                    }
                    // Centres the 7 px glyphs. For "123" the first digit starts 3*7/2+6 = 16 px
                    // left of obj[1]. After the loop, glyphX sits just past the last digit.
                    int glyphX = obj[1] - (StringEx.Length(digits) * 7) / 2 - 6;
                    // Slot 4 counts frames from 0, so the offset ((t-10)^2-100)/10 traces an arc:
                    // 0 at t=0, -10 at t=10, back to 0 at t=20. The number rises up to 10 px and
                    // falls back before it expires.
                    int y = obj[2] + (((obj[4] - 10) * (obj[4] - 10)) - 100) / 10;
                    for (int j = 0; j < StringEx.Length(digits); ++j)
                    {
                        char c = StringEx.CharAt(digits, j);
                        // Each character's code minus '0' (0x30) selects digit frame 0 to 9 of the
                        // sheet.
                        this.resCom_.seb[12].DrawFrame(g, (float)(glyphX - camX), (float)(y - camY), this.resCom_.img, c - 0x30, -1);
                        glyphX += 7;
                    }
                    // A suffix frame is drawn at glyphX, just past the last digit. Branches that
                    // also draw a prefix move glyphX back to one 7 px glyph before the first
                    // digit, so frame 12 or 13 lands immediately left of the number.
                    if (Language.Japanese())
                    {
                        if (!dollars)
                        {
                            this.resCom_.seb[12].DrawFrame(g, (float)(glyphX - camX), (float)(y - camY), this.resCom_.img, 10, -1);
                        }
                        else
                        {
                            this.resCom_.seb[12].DrawFrame(g, (float)(glyphX - camX), (float)(y - camY), this.resCom_.img, 11, -1);
                            glyphX = (obj[1] - (StringEx.Length(digits) * 7) / 2 - 6) - 7;
                            this.resCom_.seb[12].DrawFrame(g, (float)(glyphX - camX), (float)(y - camY), this.resCom_.img, 13, -1);
                        }
                    }
                    else if (!dollars)
                    {
                        this.resCom_.seb[12].DrawFrame(g, (float)(glyphX - camX), (float)(y - camY), this.resCom_.img, 11, -1);
                        glyphX = (obj[1] - (StringEx.Length(digits) * 7) / 2 - 6) - 7;
                        this.resCom_.seb[12].DrawFrame(g, (float)(glyphX - camX), (float)(y - camY), this.resCom_.img, 12, -1);
                    }
                    else
                    {
                        this.resCom_.seb[12].DrawFrame(g, (float)(glyphX - camX), (float)(y - camY), this.resCom_.img, 11, -1);
                        glyphX = (obj[1] - (StringEx.Length(digits) * 7) / 2 - 6) - 7;
                        this.resCom_.seb[12].DrawFrame(g, (float)(glyphX - camX), (float)(y - camY), this.resCom_.img, 13, -1);
                    }
                }
                else if (obj[0] == 1)
                {
                    // Same value formatting, centring and arc as kind 0, drawn from sprite sheet
                    // 88 instead of 12.
                    bool dollars = this.sysSave_.ints[SYSSAVEI_CURRENCY] == 1;
                    string digits;
                    if (!dollars)
                    {
                        if (Language.Japanese())
                        {
                            digits = JString.ValueOf(obj[3]);
                        }
                        else
                        {
                            digits = JString.ValueOf(obj[3] * 10);
                        }
                    }
                    else
                    {
                        digits = JString.ValueOf(obj[3] / 10);
                    }
                    int glyphX = obj[1] - (StringEx.Length(digits) * 7) / 2 - 6;
                    int y = obj[2] + (((obj[4] - 10) * (obj[4] - 10)) - 100) / 10;
                    for (int k = 0; k < StringEx.Length(digits); ++k)
                    {
                        char c = StringEx.CharAt(digits, k);
                        this.resCom_.seb[88].DrawFrame(g, (float)(glyphX - camX), (float)(y - camY), this.resCom_.img, c - 0x30, -1);
                        glyphX += 7;
                    }
                    this.resCom_.seb[88].DrawFrame(g, (float)(glyphX - camX), (float)(y - camY), this.resCom_.img, 10, -1);
                    if (Language.Japanese())
                    {
                        if (!dollars)
                        {
                            this.resCom_.seb[88].DrawFrame(g, (float)(glyphX - camX), (float)(y - camY), this.resCom_.img, 10, -1);
                        }
                        else
                        {
                            this.resCom_.seb[88].DrawFrame(g, (float)(glyphX - camX), (float)(y - camY), this.resCom_.img, 11, -1);
                            glyphX = (obj[1] - (StringEx.Length(digits) * 7) / 2 - 6) - 7;
                            this.resCom_.seb[88].DrawFrame(g, (float)(glyphX - camX), (float)(y - camY), this.resCom_.img, 13, -1);
                        }
                    }
                    else if (!dollars)
                    {
                        this.resCom_.seb[88].DrawFrame(g, (float)(glyphX - camX), (float)(y - camY), this.resCom_.img, 11, -1);
                        glyphX = (obj[1] - (StringEx.Length(digits) * 7) / 2 - 6) - 7;
                        this.resCom_.seb[88].DrawFrame(g, (float)(glyphX - camX), (float)(y - camY), this.resCom_.img, 12, -1);
                    }
                    else
                    {
                        this.resCom_.seb[88].DrawFrame(g, (float)(glyphX - camX), (float)(y - camY), this.resCom_.img, 11, -1);
                        glyphX = (obj[1] - (StringEx.Length(digits) * 7) / 2 - 6) - 7;
                        this.resCom_.seb[88].DrawFrame(g, (float)(glyphX - camX), (float)(y - camY), this.resCom_.img, 13, -1);
                    }
                }
                else if (obj[0] == 2)
                {
                    // Kind 2 shows obj[4] rising one pixel per frame as counter obj[3] grows. At
                    // counter values 8 and 9 it is blended at alpha 0x80 then 0x40, and the render
                    // mode is set back to mode 0 with full alpha right after, so later draws are
                    // not blended.
                    int x = obj[1] - camX;
                    int y3 = (obj[2] - camY) - obj[3];
                    int alpha = 255;
                    if (obj[3] == 8)
                    {
                        alpha = 0x80;
                    }
                    if (obj[3] == 9)
                    {
                        alpha = 0x40;
                    }
                    if (alpha != 255)
                    {
                        g.SetRenderMode(1, alpha, 255 - alpha);
                    }
                    this.DrawNumImage(g, 0x27, JString.ValueOf(obj[4]), x + 5, y3, 0, 4);
                    if (alpha != 255)
                    {
                        g.SetRenderMode(0, 0xff, 0);
                    }
                }
                else if (obj[0] == 3)
                {
                    int x2 = obj[1] - camX;
                    int y5 = obj[2] - camY;
                    // When obj[5] holds a human id, the stored position is an offset from that
                    // human. If no human in humans_ has the id, the record is skipped this frame
                    // but stays queued until its animation ends.
                    if (obj[5] != -1)
                    {
                        bool found = false;
                        for (int l = 0; l < this.humans_.Size(); ++l)
                        {
                            Human human = (Human)this.humans_.ElementAt(l);
                            if (human.id_ != obj[5])
                            {
                                continue;
                            }
                            x2 += (int)human.x_;
                            y5 += (int)human.y_;
                            found = true;
                            break;
                        }
                        if (!found)
                        {
                            continue;
                        }
                    }
                    if (obj[0] == 3)
                    {
                        // obj[3] selects the common sprite sheet and obj[4] the current frame,
                        // which UpdateEffect advances until it reaches that sheet's frame count.
                        this.resCom_.seb[obj[3]].DrawFrame(g, (float)x2, (float)y5, this.resCom_.img, obj[4], -1);
                    }
                }
                else if (obj[0] == 4)
                {
                    // Kind 4 draws character obj[1] from fixed-point position obj[3], obj[4] with
                    // frame obj[2]. An equipped weapon replaces the default motion-11 sheet with
                    // the weapon item's data_[1].
                    data.Character character = this.characters_[obj[1]];
                    int seb = character.GetDefaultMotionSeb(11);
                    if (character.weapon_ != -1)
                    {
                        seb = this.itemData_[character.weapon_].data_[1];
                    }
                    this.DrawHuman(g, obj[3] / 0x1000, obj[4] / 0x1000, seb, 0, obj[2], character);
                }
                else if (obj[0] == 6)
                {
                    // Kind 6 stays hidden until its negative start delay counts up to zero. After
                    // that it follows the same 20-frame arc as kinds 0 and 1, with slot 3 as the
                    // frame counter, drawn 6 px left of x.
                    if (obj[3] >= 0)
                    {
                        int x3 = obj[1] - camX;
                        int y6 = obj[2] + ((((obj[3] - 10) * (obj[3] - 10)) - 100) / 10) - camY;
                        this.resCom_.seb[0x5e].DrawFrame(g, (float)(x3 - 6), (float)y6, this.resCom_.img, 0, -1);
                    }
                }
                else if (obj[0] == 7)
                {
                    if (obj[3] >= 0)
                    {
                        int x4 = obj[1] - camX;
                        int y7 = obj[2] + ((((obj[3] - 10) * (obj[3] - 10)) - 100) / 10) - camY;
                        this.resCom_.DrawSeb(g, (float)(x4 - 6), (float)y7, 15, 6);
                    }
                }
                else if (obj[0] == 8)
                {
                    // Kind 8 takes its sheet and frame from slots 1 and 2 and turns the
                    // fixed-point position back into pixels by dividing by 0x1000.
                    this.resBattle_.DrawSeb(g, (float)(obj[3] / 0x1000), (float)(obj[4] / 0x1000), obj[1], obj[2]);
                }
            }
        }
        
        /// <summary>
        /// Advances every effect by one frame and removes expired ones. The list is walked from the
        /// end, so RemoveElementAt(i) only shifts records already visited and none is skipped.
        /// Counters are tested before they are incremented: one starting at 0 with the test &gt; 20
        /// survives 21 updates and is removed on the 22nd.
        /// </summary>
        public void UpdateEffect()
        {
            for (int i = this.effect_.Size() - 1; i >= 0; --i)
            {
                int[] obj = (int[])this.effect_.ElementAt(i);
                if (obj[0] == 0)
                {
                    if (obj[4]++ > 20)
                    {
                        this.effect_.RemoveElementAt(i);
                    }
                }
                else if (obj[0] == 1)
                {
                    if (obj[4]++ > 20)
                    {
                        this.effect_.RemoveElementAt(i);
                    }
                }
                else if (obj[0] == 2)
                {
                    if (obj[3]++ > 8)
                    {
                        this.effect_.RemoveElementAt(i);
                    }
                }
                else if (obj[0] == 3)
                {
                    // Kinds 3 and 5 end when the frame index reaches the frame count of their
                    // sprite sheet, taken from resCom_ and resBattle_ respectively.
                    if (obj[4]++ >= this.resCom_.seb[obj[3]].GetMaxFrame())
                    {
                        this.effect_.RemoveElementAt(i);
                    }
                }
                else if (obj[0] == 5)
                {
                    if (obj[4]++ >= this.resBattle_.seb[obj[3]].GetMaxFrame())
                    {
                        this.effect_.RemoveElementAt(i);
                    }
                }
                else if (obj[0] == 4)
                {
                    // Kind 4 moves the same way as kind 8. The fixed-point velocity is added to
                    // the position and 0x3000 to vy each frame, and the record is dropped once its
                    // y slot goes below zero.
                    obj[3] += obj[5];
                    obj[4] += obj[6];
                    obj[6] += 0x3000;
                    if (obj[4] < 0)
                    {
                        this.effect_.RemoveElementAt(i);
                    }
                }
                else if (obj[0] == 6)
                {
                    if (obj[3]++ > 20)
                    {
                        this.effect_.RemoveElementAt(i);
                    }
                }
                else if (obj[0] == 7)
                {
                    if (obj[3]++ > 20)
                    {
                        this.effect_.RemoveElementAt(i);
                    }
                }
                else if (obj[0] == 8)
                {
                    obj[3] += obj[5];
                    obj[4] += obj[6];
                    obj[6] += 0x3000;
                    if (obj[4] < 0)
                    {
                        this.effect_.RemoveElementAt(i);
                    }
                }
            }
        }
        
        /// <summary>
        /// Writes the human count, then each human's own Serialize output. A null vector is written
        /// as count -1, so DeserializeHumans can give back null rather than an empty vector.
        /// </summary>
        public void SerializeHumans(OutputStream os, Vector humans)
        {
            if (humans == null)
            {
                StreamUtil.WriteInt(os, -1);
            }
            else
            {
                StreamUtil.WriteInt(os, humans.Size());
                for (int i = 0; i < humans.Size(); ++i)
                {
                    Human human = (Human)humans.ElementAt(i);
                    human.Serialize(os);
                }
            }
        }
        
        /// <summary>
        /// Reads the format SerializeHumans writes. Every Human is constructed and added before any
        /// is deserialized, so the vector is fully populated while each Deserialize call reads its
        /// part of the stream in written order.
        /// </summary>
        public Vector DeserializeHumans(InputStream stream)
        {
            int num = StreamUtil.ReadInt(stream);
            if (num == -1)
            {
                return null;
            }
            Vector vector = new Vector();
            for (int i = 0; i < num; ++i)
            {
                Human human = new Human();
                vector.AddElement(human);
            }
            for (int j = 0; j < vector.Size(); ++j)
            {
                Human human2 = (Human)vector.ElementAt(j);
                human2.Deserialize(stream);
            }
            return vector;
        }
        
        /// <summary>
        /// Writes the script count, then each int array's length followed by its elements, all as
        /// ints. A count of 0 reads back as an empty vector.
        /// </summary>
        public void SerializeScripts(OutputStream os, Vector scripts)
        {
            StreamUtil.WriteInt(os, scripts.Size());
            for (int i = 0; i < scripts.Size(); ++i)
            {
                int[] array = (int[])scripts.ElementAt(i);
                StreamUtil.WriteInt(os, array.Length);
                for (int j = 0; j < array.Length; ++j)
                {
                    StreamUtil.WriteInt(os, array[j]);
                }
            }
        }
        
        /// <summary>
        /// Mirrors SerializeScripts: each array is allocated from its stored length and filled in
        /// order.
        /// </summary>
        public Vector DeserializeScripts(InputStream stream)
        {
            Vector vector = new Vector();
            int num = StreamUtil.ReadInt(stream);
            for (int i = 0; i < num; ++i)
            {
                int[] array = new int[StreamUtil.ReadInt(stream)];
                for (int j = 0; j < array.Length; ++j)
                {
                    array[j] = StreamUtil.ReadInt(stream);
                }
                vector.AddElement(array);
            }
            return vector;
        }
        
        /// <summary>
        /// Writes item stock sparsely: the number of positive entries, then each such entry's index
        /// as a byte and its amount as a short. Zero and negative amounts are left out, so they
        /// read back as 0. For {0, 3, 0, 5} the stream holds 2, (1, 3), (3, 5), and null is written
        /// as -1.
        /// </summary>
        public void SerializeStock(OutputStream os, int[] stock)
        {
            if (stock == null)
            {
                StreamUtil.WriteInt(os, -1);
                return;
            }
            int num = 0;
            for (int i = 0; i < stock.Length; ++i)
            {
                if (stock[i] > 0)
                {
                    ++num;
                }
            }
            StreamUtil.WriteInt(os, num);
            for (int j = 0; j < stock.Length; ++j)
            {
                if (stock[j] > 0)
                {
                    StreamUtil.WriteByte(os, (sbyte)j);
                    StreamUtil.WriteShort(os, (short)stock[j]);
                }
            }
        }
        
        /// <summary>
        /// Reads the SerializeStock format into a fresh array sized to itemData_, so every index
        /// not listed stays 0; a count of -1 gives back null.
        /// </summary>
        public int[] DeserializeStock(InputStream stream)
        {
            int num = StreamUtil.ReadInt(stream);
            if (num == -1)
            {
                return null;
            }
            int[] array = new int[this.itemData_.Length];
            for (int i = 0; i < num; ++i)
            {
                int index = StreamUtil.ReadByte(stream);
                array[index] = StreamUtil.ReadShort(stream);
            }
            return array;
        }
        
        /// <summary>
        /// Adds one to month before testing, so inputs 2 to 4 give 0, 5 to 7 give 1, and 8 to 10
        /// give 2. Inputs 11, 0, 1 and any other value give 3.
        /// </summary>
        public int GetSeason(int month)
        {
            month++;
            if (3 <= month && month <= 5)
            {
                return 0;
            }
            if (6 <= month && month <= 8)
            {
                return 1;
            }
            if (9 <= month && month <= 11)
            {
                return 2;
            }
            return 3;
        }
        
        /// <summary>
        /// Unboxes a Vector of JInteger elements into an int array of the same size and order; any
        /// other element type fails the cast.
        /// </summary>
        public int[] IntegerVectorToIntAry(Vector ary)
        {
            int[] array = new int[ary.Size()];
            for (int i = 0; i < array.Length; ++i)
            {
                array[i] = ((JInteger)ary.ElementAt(i)).IntValue();
            }
            return array;
        }
        
        /// <summary>
        /// Starts a BGM unless that track is already in state 2. Any track in the BGM list still in
        /// state 2 is stopped first, so the new one does not play over it.
        /// </summary>
        public void PlayBgm(int bgm)
        {
            if (this.resSound_.sound[bgm].GetState() == 2)
            {
                return;
            }
            for (int i = 0; i < AppData.BGM.Length; ++i)
            {
                if (this.resSound_.sound[AppData.BGM[i]].GetState() == 2)
                {
                    this.resSound_.sound[AppData.BGM[i]].Stop();
                }
            }
            SoundPlayer instance = SoundPlayer.GetInstance();
            instance.Play(this.resSound_.sound[bgm]);
        }
        
        /// <summary>
        /// Plays a sound effect only when it is loaded and in state 0 or 3; in any other state the
        /// call does nothing.
        /// </summary>
        public void PlaySe(int se)
        {
            SoundPlayer instance = SoundPlayer.GetInstance();
            if (this.resSound_.sound[se] != null && (this.resSound_.sound[se].GetState() == 3 || this.resSound_.sound[se].GetState() == 0))
            {
                instance.Play(this.resSound_.sound[se]);
            }
        }
        
        /// <summary>
        /// Hands the jingle to Main.SetJingle so that Main.Update stops it after 20 frames, then
        /// starts it through PlaySe, so PlaySe's state check still applies.
        /// </summary>
        public void PlayJingle(int jingle)
        {
            Main.SetJingle(this.resSound_.sound[jingle], 20);
            this.PlaySe(jingle);
        }
        
        /// <summary>
        /// Returns the error text Http last reported, or a fixed message when it has none.
        /// </summary>
        public string GetHttpErrorText()
        {
            string text = "通信を許可し電波状況\nを確認して下さい";
            if (Http.GetErrorText() != null)
            {
                text = Http.GetErrorText();
            }
            return text;
        }
        
        /// <summary>
        /// Pushes the news form and then a notice dialog above it, and returns the result of the
        /// dialog's Push.
        /// </summary>
        public bool ShowNews(int id, string arg)
        {
            form.FormManager instance = form.FormManager.GetInstance();
            instance.Push(form.SubForm.MakeNews(id, arg));
            return instance.Push(form.SubForm.MakeDialog("アストロ通信の最新号\nが発行されました"));
        }
        
        /// <summary>
        /// Cell to screen: each step in xi moves 20 px right and 10 px down, and each step in yi
        /// moves 20 px left and 10 px down. Cell (1,0) lands at (20,10) and cell (0,1) at (-20,10);
        /// GetCellCenter adds (20,10) to this point.
        /// </summary>
        public int GetIsometricX(int xi, int yi)
        {
            return xi * 20 - yi * 20;
        }
        
        public int GetIsometricY(int xi, int yi)
        {
            return yi * 10 + xi * 10;
        }
        
        /// <summary>
        /// Fills and returns one shared array, as GetCellCenter, GetCellLocation, the transform,
        /// cross-point and RotatePoint helpers also do. A second call overwrites the first result,
        /// so callers that keep it must copy it.
        /// </summary>
        public int[] GetIsometric(int xi, int yi)
        {
            this.getIsometricView_tmp[0] = this.GetIsometricX(xi, yi);
            this.getIsometricView_tmp[1] = this.GetIsometricY(xi, yi);
            return this.getIsometricView_tmp;
        }
        
        /// <summary>
        /// Adds half a cell (20,10) to reach the centre, then an offset in cell-local units. Each
        /// unit of ofsx moves 2 px right and 1 down, and each unit of ofsy 2 px left and 1 down.
        /// Cell (0,0) with offset (3,1) gives (24,14).
        /// </summary>
        public int[] GetCellCenter(int xi, int yi, int ofsx, int ofsy)
        {
            this.getCellCenter_tmp[0] = this.GetIsometricX(xi, yi) + 20 + (ofsx - ofsy) * 2;
            this.getCellCenter_tmp[1] = this.GetIsometricY(xi, yi) + 10 + (ofsx + ofsy) * 1;
            return this.getCellCenter_tmp;
        }
        
        public int[] GetCellCenter(int xi, int yi)
        {
            return this.GetCellCenter(xi, yi, 0, 0);
        }
        
        /// <summary>
        /// Screen to cell, the inverse of GetCellCenter. A bias of 100 cells keeps the first
        /// division's operand positive for points within about that range, so it rounds down rather
        /// than toward zero; the bias is taken off afterward. Centre (20,10) gives 2020 and 1010,
        /// then (101-100)/2 = 0 for both, cell (0,0). Centre (40,20) gives cell (1,0).
        /// </summary>
        public int[] GetCellLocation(int x, int y)
        {
            int num = 100;
            this.getCellLocation_tmp[0] = x + y * 20 / 10 - 20 + 20 * num;
            this.getCellLocation_tmp[1] = y - x * 10 / 20 + 10 + 10 * num;
            this.getCellLocation_tmp[0] = (this.getCellLocation_tmp[0] / 20 - num) / 2;
            this.getCellLocation_tmp[1] = (this.getCellLocation_tmp[1] / 10 - num) / 2;
            return this.getCellLocation_tmp;
        }
        
        public int TransformTopViewX(int isoX, int isoY)
        {
            // Converts isometric to top view, and TransformIsometricView is its inverse. Even
            // values round-trip exactly: (4,2) goes to (8,0) and back to (4,2). Odd values lose a
            // half in isoX/2: (3,0) goes to (3,-1) and comes back as (2,0).
            return isoX + isoY * 2;
        }
        
        public int TransformTopViewY(int isoX, int isoY)
        {
            return isoY - (isoX / 2);
        }
        
        /// <summary>
        /// Returns the shared transformTopView_tmp, overwritten on each call.
        /// </summary>
        public int[] TransformTopView(int isoX, int isoY)
        {
            this.transformTopView_tmp[0] = this.TransformTopViewX(isoX, isoY);
            this.transformTopView_tmp[1] = this.TransformTopViewY(isoX, isoY);
            return this.transformTopView_tmp;
        }
        
        public int TransformIsometricViewX(int topX, int topY)
        {
            return topX / 2 - topY;
        }
        
        public int TransformIsometricViewY(int topX, int topY)
        {
            return (topY + topX / 2) / 2;
        }
        
        public int[] TransformIsometricView(int topX, int topY)
        {
            this.transformIsometricView_tmp[0] = this.TransformIsometricViewX(topX, topY);
            this.transformIsometricView_tmp[1] = this.TransformIsometricViewY(topX, topY);
            return this.transformIsometricView_tmp;
        }
        
        /// <summary>
        /// Joins two ints into one long with hi in the upper 32 bits. lo is masked to its low 32
        /// bits so a negative lo does not sign-extend over hi: hi = 1, lo = -1 gives 0x1FFFFFFFF,
        /// 8589934591.
        /// </summary>
        public long IntsToLong(int hi, int lo)
        {
            return ((long)hi << 32) | (lo & 0xFFFFFFFFL);
        }
        
        /// <summary>
        /// The four high scores live in sysSave_.lngs slots 0 to 3, read and written by the getter
        /// and setter pairs below.
        /// </summary>
        public long GetHighScore()
        {
            return this.sysSave_.lngs[0];
        }
        
        public void SetHighScore(long score)
        {
            this.sysSave_.lngs[0] = score;
        }
        
        public long GetNetHighScore()
        {
            return this.sysSave_.lngs[1];
        }
        
        public void SetNetHighScore(long score)
        {
            this.sysSave_.lngs[1] = score;
        }
        
        public long GetMoneyHighScore()
        {
            return this.sysSave_.lngs[2];
        }
        
        public void SetMoneyHighScore(long score)
        {
            this.sysSave_.lngs[2] = score;
        }
        
        public long GetMoneyNetHighScore()
        {
            return this.sysSave_.lngs[3];
        }
        
        public void SetMoneyNetHighScore(long score)
        {
            this.sysSave_.lngs[3] = score;
        }
        
        /// <summary>
        /// Uploads with type 0, the record store.
        /// </summary>
        public void SendSaveData(string text)
        {
            this.SendSaveData(text, false);
        }
        
        /// <summary>
        /// true selects type 1 (scratchpad area 0); false selects type 0.
        /// </summary>
        public void SendSaveData(string text, bool scratchpad)
        {
            this.SendSaveData(text, (!scratchpad) ? 0 : 1);
        }
        
        /// <summary>
        /// Uploads save data and blocks in its own loop until the upload ends or the user cancels.
        /// Type 0 sends record 1 + currentSaveSlot_, type 1 scratchpad area 0, and type 2 areas 0
        /// and 1 joined. The loop waits in SENDSTATE_WAIT for key 0x100000, then builds and posts
        /// the parts in SENDSTATE_CONNECTING. An exception in either step shows a retry dialog:
        /// result 8 gives up, and any other result runs the same state again.
        /// </summary>
        public void SendSaveData(string text, int type)
        {
            text = "dev=" + this.platform_ + "\nver" + APPLI_VERSION + "\n" + text;
            Canvas instance = Canvas.GetInstance();
            instance.SetSoftLabel(0, string.Empty);
            instance.SetSoftLabel(1, string.Empty);
            // The send time is formatted as year.MM.dd_HH.mm.ss from the calendar fields YEAR,
            // MONTH, DATE, HOUR_OF_DAY, MINUTE and SECOND. MONTH counts from 0, hence the +1, and
            // single digits get a leading 0.
            JCalendar instance3 = JCalendar.GetInstance();
            instance3.SetTime(new JDate(JSystem.CurrentTimeMillis()));
            string year = string.Empty + instance3.Get(1);
            string month = string.Empty + (instance3.Get(2) + 1);
            if (StringEx.Length(month) == 1)
            {
                month = "0" + month;
            }
            string day = string.Empty + instance3.Get(5);
            if (StringEx.Length(day) == 1)
            {
                day = "0" + day;
            }
            string hour = string.Empty + instance3.Get(11);
            if (StringEx.Length(hour) == 1)
            {
                hour = "0" + hour;
            }
            string minute = string.Empty + instance3.Get(12);
            if (StringEx.Length(minute) == 1)
            {
                minute = "0" + minute;
            }
            string second = string.Empty + instance3.Get(13);
            if (StringEx.Length(second) == 1)
            {
                second = "0" + second;
            }
            string date = string.Empty + year + "." + month + "." + day + "_" + hour + "." + minute + "." + second + string.Empty;
            // Records that the record store read has already failed, so its exception text is
            // added to the header only once even when the outer loop retries this state.
            bool flag = false;
            this.sendState_ = SENDSTATE_WAIT;
            instance.ClearKeyBuffer();
            while (true)
            {
                instance.DecideKeyState();
                try
                {
                    if (this.sendState_ == SENDSTATE_WAIT)
                    {
                        this.Draw();
                        if (instance.CheckKeyPulse(0x100000))
                        {
                            this.sendState_ = SENDSTATE_CONNECTING;
                        }
                    }
                    else if (this.sendState_ == SENDSTATE_CONNECTING)
                    {
                        this.Draw();
                        byte[] data = null;
                        if (type == 1)
                        {
                            text = text + "\nscratchpad";
                            data = ScratchPad.ReadByteArray(0, 0, ScratchPad.GetSPSize(0));
                        }
                        else if (type == 2)
                        {
                            text = text + "\nall-scratchpad";
                            byte[] area0 = ScratchPad.ReadByteArray(0, 0, ScratchPad.GetSPSize(0));
                            byte[] area1 = ScratchPad.ReadByteArray(1, 0, ScratchPad.GetSPSize(1));
                            data = new byte[area0.Length + area1.Length];
                            JSystem.Arraycopy(area0, 0, data, 0, area0.Length);
                            JSystem.Arraycopy(area1, 0, data, area0.Length, area1.Length);
                        }
                        else if (type == 0)
                        {
                            RecordStore recordStore = null;
                            // On any failure opening or reading, the upload falls back to
                            // scratchpad area 0; the finally block closes the store whenever it
                            // was opened.
                            try
                            {
                                recordStore = RecordStore.OpenRecordStore(0);
                                data = RecordStore.ReadRecord(0, 1 + AppData.currentSaveSlot_);
                            }
                            catch (Exception e)
                            {
                                if (!flag)
                                {
                                    text = text + "\nRecordStore[" + e.ToString() + "]";
                                }
                                data = ScratchPad.ReadByteArray(0, 0, ScratchPad.GetSPSize(0));
                                flag = true;
                            }
                            finally
                            {
                                if (recordStore != null)
                                    recordStore.CloseRecordStore();
                            }
                        }
                        string url = AppData.URL + "save.php?uid=NULLGWDOCOMO&gm=19&ver=" + APPLI_VERSION;
                        // Data is split into 0xc800 (51200) byte parts behind one header part. For
                        // 120000 bytes that is ceil(120000/51200) = 3 data parts of 51200, 51200
                        // and 17600 plus the header; empty data sends only the header.
                        int chunkSize = 0xc800;
                        byte[][] parts = new byte[(data.Length + chunkSize - 1) / chunkSize + 1][];
                        string[] files = new string[parts.Length];
                        string[] indexes = new string[files.Length];
                        // Part 0 carries save_.strs[0] (empty if no save is loaded) and then the
                        // header text, under file name info and index 0. Data parts use file name
                        // save with indexes starting from 0 again.
                        parts[0] = StringEx.GetBytes(((this.save_ == null) ? string.Empty : this.save_.strs[0]) + "\n" + text);
                        files[0] = "info";
                        indexes[0] = "0";
                        int offset = 0;
                        for (int i = 0; i < parts.Length - 1; ++i)
                        {
                            int size = data.Length - offset;
                            if (size > chunkSize)
                            {
                                size = chunkSize;
                            }
                            int part = i + 1;
                            parts[part] = new byte[size];
                            JSystem.Arraycopy(data, offset, parts[part], 0, size);
                            files[part] = "save";
                            indexes[part] = JString.ValueOf(i);
                            offset += size;
                        }
                        int next = 0;
                        bool cancelled = false;
                        // next moves on only after a Post succeeds, so a failed part is resent
                        // from the same index and earlier parts are not repeated. A dialog result
                        // of 8 abandons the whole upload.
                        while (next < parts.Length)
                        {
                            this.Draw();
                            try
                            {
                                this.Post(url, files[next], indexes[next], date, parts[next]);
                                next++;
                            }
                            catch (Exception)
                            {
                                Dialog dialog = new Dialog(3, "ｴﾗｰ");
                                dialog.SetText("エラーが発生しました。リトライしますか？");
                                if (dialog.Show() == 8)
                                {
                                    cancelled = true;
                                    break;
                                }
                            }
                        }
                        if (cancelled)
                        {
                            break;
                        }
                        // Only a complete upload clears sysSave_.strs[15] and writes the system
                        // save; a cancelled one leaves both unchanged.
                        this.sysSave_.strs[15] = string.Empty;
                        this.SaveSystem();
                        Dialog dialog2 = new Dialog(0, "完了");
                        dialog2.SetText("送信を完了しました。\nご協力ありがとうございます。\n今後もカイロパークを宜しくお願い致します。");
                        dialog2.Show();
                        break;
                    }
                    // Only the WAIT state reaches this sleep, since every path through CONNECTING
                    // ends in break or an exception.
                    JThread.Sleep(100L);
                }
                catch (Exception)
                {
                    Dialog dialog3 = new Dialog(3, "ｴﾗｰ");
                    dialog3.SetText("エラーが発生しました。リトライしますか？");
                    if (dialog3.Show() == 8)
                    {
                        break;
                    }
                }
            }
        }
        
        /// <summary>
        /// Paints the 240 by 240 status screen for the current send state, with each line centred
        /// on x = 120. In WAIT it also checks the send key, so the state can change while the
        /// screen is drawn.
        /// </summary>
        private void Draw()
        {
            Canvas instance = Canvas.GetInstance();
            if (this.sendState_ == SENDSTATE_WAIT)
            {
                Graphics graphics = instance.BeginPaint();
                Font font = graphics.GetFont(null);
                graphics.SetColor(Graphics.GetColorOfRGB(0, 0, 0x40));
                graphics.FillRect(0f, 0f, 240f, 240f);
                graphics.SetColor(Graphics.GetColorOfRGB(0xff, 0xff, 0xff));
                string text = "決定キーを押すと送信を開始します。";
                graphics.DrawString(text, (float)(120 - font.StringWidth(text) / 2), 100f);
                instance.EndPaint();
                if (instance.CheckKeyPulse(0x100000))
                {
                    this.sendState_ = SENDSTATE_CONNECTING;
                }
            }
            else if (this.sendState_ == SENDSTATE_CONNECTING)
            {
                Graphics graphics2 = instance.BeginPaint();
                Font font2 = graphics2.GetFont(null);
                graphics2.SetColor(Graphics.GetColorOfRGB(0, 0, 0x40));
                graphics2.FillRect(0f, 0f, 240f, 240f);
                graphics2.SetColor(Graphics.GetColorOfRGB(0xff, 0xff, 0xff));
                string text2 = "セーブデータの送信中...";
                graphics2.DrawString(text2, (float)(120 - font2.StringWidth(text2) / 2), 100f);
                text2 = "電源キーを押さないでください。";
                graphics2.DrawString(text2, (float)(120 - font2.StringWidth(text2) / 2), 116f);
                instance.EndPaint();
            }
        }
        
        /// <summary>
        /// Each part is one request: the file name, index and date in parentheses go into the query
        /// string, and the bytes go to Http.Connect.
        /// </summary>
        private void Post(string url, string file, string index, string date, byte[] data)
        {
            Http.Connect(url + "&file=" + file + "&index=" + index + "&date=(" + date + ")", data, true);
        }
        
        /// <summary>
        /// Converts both points to top view, where the other two corners of the rectangle they span
        /// are (topX2, topY1) and (topX1, topY2). It returns one of them in isometric coordinates:
        /// side true picks the first, false the second. Odd inputs can shift by one through the
        /// halving in the transforms.
        /// </summary>
        public int[] GetCrossPoint(int x1, int y1, int x2, int y2, bool side)
        {
            int topX1 = this.TransformTopViewX(x1, y1);
            int topY1 = this.TransformTopViewY(x1, y1);
            int topX2 = this.TransformTopViewX(x2, y2);
            int topY2 = this.TransformTopViewY(x2, y2);
            if (side)
            {
                this.crossPointTmp_[0] = this.TransformIsometricViewX(topX2, topY1);
                this.crossPointTmp_[1] = this.TransformIsometricViewY(topX2, topY1);
            }
            else
            {
                this.crossPointTmp_[0] = this.TransformIsometricViewX(topX1, topY2);
                this.crossPointTmp_[1] = this.TransformIsometricViewY(topX1, topY2);
            }
            return this.crossPointTmp_;
        }
        
        /// <summary>
        /// Returns both corners at once in the shared crossPoint2Tmp_: row 0 is the side-true
        /// corner, row 1 the other.
        /// </summary>
        public int[][] GetCrossPoint(int x1, int y1, int x2, int y2)
        {
            int topX1 = this.TransformTopViewX(x1, y1);
            int topY1 = this.TransformTopViewY(x1, y1);
            int topX2 = this.TransformTopViewX(x2, y2);
            int topY2 = this.TransformTopViewY(x2, y2);
            this.crossPoint2Tmp_[0][0] = this.TransformIsometricViewX(topX2, topY1);
            this.crossPoint2Tmp_[0][1] = this.TransformIsometricViewY(topX2, topY1);
            this.crossPoint2Tmp_[1][0] = this.TransformIsometricViewX(topX1, topY2);
            this.crossPoint2Tmp_[1][1] = this.TransformIsometricViewY(topX1, topY2);
            return this.crossPoint2Tmp_;
        }
        
        /// <summary>
        /// Turns a game date into seconds: DateToDays times 86400 plus time. An int holds this only
        /// up to 24855 days, under 74 game years of 336 days; beyond that the result overflows.
        /// </summary>
        public int DateToTime(int year, int month, int day, int time)
        {
            return this.DateToDays(year, month, day) * 24 * 60 * 60 + time;
        }
        
        /// <summary>
        /// Uses 28-day months, 12 to a 336-day year, with the third argument counting 7-day weeks:
        /// year 1, month 2, week 3 gives 336 + 56 + 21 = 413.
        /// </summary>
        public int DateToDays(int year, int month, int week)
        {
            return year * 336 + month * 28 + week * 7;
        }
        
        /// <summary>
        /// Icons are frames of common sprite sheet 15, the same sheet kind-7 effects use.
        /// </summary>
        public void DrawIcon(Graphics g, int x, int y, int icon)
        {
            this.resCom_.DrawSeb(g, (float)x, (float)y, 15, icon);
        }
        
        /// <summary>
        /// Adds to the money in save_.lngs[0] and returns the new total. When save_.ints[37] and
        /// save_.ints[35] are both 0 and the total beats the money high score, the total and the
        /// name in save_.strs[0] become the new record.
        /// </summary>
        public long AddMoney(int add)
        {
            this.save_.lngs[0] = Clamp(this.save_.lngs[0] + add, long.MinValue, long.MaxValue);
            if (this.save_.ints[37] == 0 && this.save_.ints[35] == 0 && this.save_.lngs[0] > this.GetMoneyHighScore())
            {
                this.sysSave_.strs[1] = this.save_.strs[0];
                this.SetMoneyHighScore(this.save_.lngs[0]);
            }
            return this.save_.lngs[0];
        }
        
        /// <summary>
        /// Takes money away without touching the high score.
        /// </summary>
        public long SubMoney(int sub)
        {
            this.save_.lngs[0] = Clamp(this.save_.lngs[0] - sub, long.MinValue, long.MaxValue);
            return this.save_.lngs[0];
        }
        
        /// <summary>
        /// Reports the full amount through AddReport before the total is clamped to 0..9999. At
        /// 9990, adding 20 reports 20 while the total stops at 9999.
        /// </summary>
        public long AddCulture(int add)
        {
            this.AddReport(0, 8, add);
            this.save_.ints[19] = Clamp(this.save_.ints[19] + add, 0, 9999);
            return this.save_.ints[19];
        }
        
        /// <summary>
        /// Lowers culture, held at 0 or above, without a report entry.
        /// </summary>
        public long SubCulture(int sub)
        {
            this.save_.ints[19] = Clamp(this.save_.ints[19] - sub, 0, 9999);
            return this.save_.ints[19];
        }
        
        /// <summary>
        /// Rotates by quarter turns: dir 1 maps (x,y) to (-y,x), so (1,0) becomes (0,1). dir 2
        /// negates both, and dir 3 or any value other than 0, 1 or 2 maps to (y,-x).
        /// </summary>
        public int[] RotatePoint(int x, int y, int dir)
        {
            if (dir == 0)
            {
                this.rotatePoint_tmp[0] = x;
                this.rotatePoint_tmp[1] = y;
            }
            else if (dir == 1)
            {
                this.rotatePoint_tmp[0] = -y;
                this.rotatePoint_tmp[1] = x;
            }
            else if (dir == 2)
            {
                this.rotatePoint_tmp[0] = -x;
                this.rotatePoint_tmp[1] = -y;
            }
            else
            {
                this.rotatePoint_tmp[0] = y;
                this.rotatePoint_tmp[1] = -x;
            }
            return this.rotatePoint_tmp;
        }
        
        /// <summary>
        /// Runs the first system event not yet run whose (non-empty) conditions now hold. One
        /// event per call, so the windows it opens come in order.
        /// </summary>
        public void UpdatePassiveScript()
        {
            for (int i = 0; i < this.eventData_.Length; ++i)
            {
                data.EventData ed = this.eventData_[i];
                if (ed != null && ed.type_ == data.EventData.TYPE_SYSTEM && this.eventNum_[i] == 0 && ed.termsScript_.Length > 0 && this.CheckTermScript(ed.termsScript_))
                {
                    this.ExecEvent(i, null);
                    return;
                }
            }
        }
        
        /// <summary>
        /// Pops every menu SubForm, found by form id 4 and IsMenu. The walk runs from the top index
        /// down, so a Pop does not move forms still to be checked. It returns true in every case.
        /// </summary>
        public bool RemoveAllMenuForms()
        {
            form.FormManager instance = form.FormManager.GetInstance();
            int formsNum = instance.GetFormsNum();
            for (int i = formsNum - 1; i >= 0; --i)
            {
                FormBase formBase = instance.GetForm(i);
                if (formBase.GetId() == 4)
                {
                    form.SubForm subForm = (form.SubForm)formBase;
                    if (subForm.IsMenu())
                    {
                        instance.Pop(subForm);
                    }
                }
            }
            return true;
        }
        
        public int[] GetNearNeighborNode(int[][][] nodeMap, int x, int y)
        {
            return this.GetNearNeighborNode(nodeMap, x, y, null);
        }
        
        /// <summary>
        /// Picks the neighbour of (x,y) with the lowest cost in slot 0, among DIRECT1 offsets that
        /// fall inside nodeMap (rows by y, width from row 0); ties keep the earlier direction. If
        /// priority is one of those neighbour arrays, by reference, it is returned at once. Returns
        /// null when no neighbour is in range or none costs less than int.MaxValue.
        /// </summary>
        public int[] GetNearNeighborNode(int[][][] nodeMap, int x, int y, int[] priority)
        {
            int bestCost = 0x7fffffff;
            int[] result = null;
            for (int i = 0; i < AppData.DIRECT1.Length; ++i)
            {
                int nx = x + AppData.DIRECT1[i][0];
                int ny = y + AppData.DIRECT1[i][1];
                if (ny >= 0 && nodeMap.Length > ny && nx >= 0 && nodeMap[0].Length > nx)
                {
                    int[] array = nodeMap[ny][nx];
                    if (priority != null && array == priority)
                    {
                        return priority;
                    }
                    int cost = array[0];
                    if (cost < bestCost)
                    {
                        bestCost = cost;
                        result = array;
                    }
                }
            }
            return result;
        }
        
    }
}
