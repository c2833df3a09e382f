/*
 * Holds the planet as a grid of MapChip cells, three per block side, and answers questions about
 * it. LoadMap builds the grid, the per-block state and names from block-index text, then fills
 * modelTable_. Route search and UpdateFindMapChips both spread breadth-first from seed cells over
 * the four DIRECT1 neighbours; UpdateFindBlock then reads findMapChips_, so it must follow
 * UpdateFindMapChips. UpdateViewRange and MakeBBViewList derive the drawing bounds and bucket
 * lists. Serialize and Deserialize write and read blockInfo_ and every chip in the same order, and
 * Deserialize recomputes the derived state.
 */
using System;
using java.lang;
using java.util;
using kairo.unity.util;
using main;
using data;

namespace game {
	/// <summary>
	/// The planet map: MapChip cells grouped in 3x3 blocks. A cell is walkable when its model has
	/// flag 2 (flat ground layer) and its block is not hidden; a route step costs 10.
	/// </summary>
	public class Map {
		/// <summary>
		/// Set as both buildWait_ and buildMaxWait_ on a chip that Build does not finish at once.
		/// </summary>
		const int BUILD_WAIT = 60;
		/// <summary>
		/// Pixels added above and below each chip's cell when it is placed in view buckets; also
		/// the vertical bucket offset.
		/// </summary>
		const int BB_MARGIN = 40;

		AppData apdat_;
		/// <summary>
		/// Indexed [y][x]: three rows and three columns per block.
		/// </summary>
		public MapChip[][] mapchips_;
		/// <summary>
		/// Null until the first UpdateFindMapChips call.
		/// </summary>
		public bool[][] findMapChips_;
		/// <summary>
		/// Per-block state indexed [by][bx]: 0 is hidden, UpdateFindBlock sets 1 and OpenBlock sets
		/// 2. Serialize stores each value as one signed byte.
		/// </summary>
		public int[][] blockInfo_;
		public string[][] blockName_;
		/// <summary>
		/// One list of chips per model id; it matches the cells only as of the last
		/// UpdateModelTable call.
		/// </summary>
		public Vector[] modelTable_;
		public Vector[][] bbViewList_;
		public int bbViewOffsetX_, bbViewOffsetY_;
		public int viewX_, viewY_, viewW_, viewH_;

		/// <summary>
		/// text: one line per block row, comma-separated indexes into blockSource. A block row is
		/// "name TAB state TAB c0,...,c8" with each cell "model" or "model:frame".
		/// </summary>
		public void LoadMap(string text, string[] blockSource) {
			// The other methods that use apdat_ (DefaultFrame, UpdateFindBlock, UpdateViewRange)
			// depend on this line, so LoadMap must run first.
			apdat_ = AppData.GetInstance();
			Vector lines = new Vector();
			foreach (string line in StringUtil.Split(text, "\n")) {
				if (line.Trim().Length > 0) {
					lines.AddElement(StringUtil.Split(line.Trim(), ","));
				}
			}
			int bh = lines.Size();
			// The width comes from the first row alone, and every row is then read for bw entries.
			int bw = ((string[])lines.ElementAt(0)).Length;
			modelTable_ = new Vector[apdat_.chipModels_.Length];
			for (int i = 0; i < modelTable_.Length; ++i) {
				modelTable_[i] = new Vector();
			}
			mapchips_ = new MapChip[bh * 3][];
			for (int y = 0; y < bh * 3; ++y) {
				mapchips_[y] = new MapChip[bw * 3];
				for (int x = 0; x < bw * 3; ++x) {
					mapchips_[y][x] = new MapChip(x, y);
				}
			}
			blockInfo_ = new int[bh][];
			blockName_ = new string[bh][];
			for (int by = 0; by < bh; ++by) {
				string[] row = (string[])lines.ElementAt(by);
				blockInfo_[by] = new int[bw];
				blockName_[by] = new string[bw];
				for (int bx = 0; bx < bw; ++bx) {
					// Each entry selects a whole blockSource line; for example a row "3,0" gives
					// block (0,0) the contents of blockSource[3].
					string[] src = StringUtil.Split(blockSource[JInteger.ParseInt(row[bx].Trim())], "\t");
					blockName_[by][bx] = src[0];
					blockInfo_[by][bx] = JInteger.ParseInt(src[1].Trim());
					string[] cells = StringUtil.Split(src[2], ",");
					// Cell i lands at row i/3 and column i%3 of its block; for example i=5 in
					// block (bx=1, by=0) goes to mapchips_[1][5].
					for (int i = 0; i < 9; ++i) {
						string[] mf = StringUtil.Split(cells[i], ":");
						int model = JInteger.ParseInt(mf[0].Trim());
						mapchips_[by * 3 + i / 3][bx * 3 + i % 3].SetModelId(model, mf.Length > 1 ? JInteger.ParseInt(mf[1].Trim()) : DefaultFrame(model));
					}
				}
			}
			UpdateModelTable();
		}

		/// <summary>
		/// Model -1 is an empty cell and gets frame 0. A model with a fixed frame_ keeps it;
		/// otherwise the frame comes from AppData.Random bounded by the sprite's GetMaxFrame().
		/// </summary>
		int DefaultFrame(int id) {
			if (id == -1) {
				return 0;
			}
			ChipModel model = apdat_.chipModels_[id];
			if (model.frame_ != -1) {
				return model.frame_;
			}
			return AppData.Random(apdat_.frmGame_.GetChipSeb(model).GetMaxFrame());
		}

		public int GetWidthNum() {
			return mapchips_[0].Length;
		}

		public int GetHeightNum() {
			return mapchips_.Length;
		}

		public bool CheckRange(int x, int y) {
			return 0 <= x && x < GetWidthNum() && 0 <= y && y < GetHeightNum();
		}

		/// <summary>
		/// Integer division maps a cell to its block; for example cell (7,4) reads
		/// blockInfo_[1][2].
		/// </summary>
		public int GetBlockInfo(int x, int y) {
			return blockInfo_[y / 3][x / 3];
		}

		/// <summary>
		/// The low 8 bits hold the block row and the higher bits the column; for example 0x0301
		/// reads blockName_[1][3].
		/// </summary>
		public string GetBlockName(int packed) {
			return blockName_[packed & 0xff][packed >> 8];
		}

		public MapChip GetMapChipFromBlock(int bx, int by) {
			return mapchips_[by * 3][bx * 3];
		}

		public MapChip[] GetMapChips(int flag) {
			Vector v = new Vector();
			for (int y = 0; y < mapchips_.Length; ++y) {
				for (int x = 0; x < mapchips_[y].Length; ++x) {
					if (mapchips_[y][x].Check(flag)) {
						v.AddElement(mapchips_[y][x]);
					}
				}
			}
			MapChip[] list = new MapChip[v.Size()];
			for (int i = 0; i < list.Length; ++i) {
				list[i] = (MapChip)v.ElementAt(i);
			}
			return list;
		}

		/// <summary>
		/// Frame of the joined shape: bit 1 north (x,y-1), 2 east (x+1,y), 4 south (x,y+1), 8 west
		/// (x-1,y) for each neighbour with flag 8192 and the same jointMapChip_; -1 with none.
		/// </summary>
		public int GetMergeFrame(int x, int y) {
			// The joint id is read from the cell itself whatever its own flags are.
			int joint = mapchips_[y][x].GetModel().jointMapChip_;
			int frame = 0;
			for (int di = 0; di < AppData.DIRECT1.Length; ++di) {
				int xx = x + AppData.DIRECT1[di][0];
				int yy = y + AppData.DIRECT1[di][1];
				if (CheckRange(xx, yy) && mapchips_[yy][xx].Check(8192) && mapchips_[yy][xx].GetModel().jointMapChip_ == joint) {
					// The direction index sets the bit; with matching neighbours to the north and
					// west, frame is 1|8 = 9.
					frame |= 1 << di;
				}
			}
			return frame == 0 ? -1 : frame;
		}

		/// <summary>
		/// No bounds check is done here, so callers must call CheckRange first.
		/// </summary>
		bool IsPassable(int x, int y) {
			return GetBlockInfo(x, y) != 0 && mapchips_[y][x].Check(2);
		}

		public int[][][] GetRouteMap(int x, int y) {
			return GetRouteMapDFS(x, y, int.MaxValue, null);
		}

		/// <summary>
		/// Shortest routes from (x,y) over walkable cells, at most depth steps. The start cell
		/// itself may be a building. A node not reached keeps NODE_COST int.MaxValue and NODE_FROM -1.
		/// </summary>
		public int[][][] GetRouteMapDFS(int x, int y, int depth, int[][][] nodes) {
			int w = GetWidthNum();
			int h = GetHeightNum();
			// A caller's nodes array is reused and must be h by w by NODE_END; every entry is
			// reset below either way.
			if (nodes == null) {
				nodes = new int[h][][];
				for (int yy = 0; yy < h; ++yy) {
					nodes[yy] = new int[w][];
					for (int xx = 0; xx < w; ++xx) {
						nodes[yy][xx] = new int[AppData.NODE_END];
					}
				}
			}
			for (int yy = 0; yy < h; ++yy) {
				for (int xx = 0; xx < w; ++xx) {
					int[] n = nodes[yy][xx];
					n[AppData.NODE_COST] = int.MaxValue;
					n[AppData.NODE_X] = xx;
					n[AppData.NODE_Y] = yy;
					n[AppData.NODE_FROM_X] = -1;
					n[AppData.NODE_FROM_Y] = -1;
				}
			}
			// For an off-map start, every node is returned unreached.
			if (!CheckRange(x, y)) {
				return nodes;
			}
			// A cell is queued only while its cost is still int.MaxValue and is given a cost
			// before being queued, so w*h slots are enough.
			int[] queue = new int[w * h];
			int head = 0, tail = 0;
			nodes[y][x][AppData.NODE_COST] = 0;
			queue[tail++] = y * w + x;
			while (head < tail) {
				int cx = queue[head] % w;
				int cy = queue[head++] / w;
				int[] node = nodes[cy][cx];
				// Cost/10 is the step count. With depth 2, the start and the 1-step cells expand,
				// and 2-step cells are reached but not expanded.
				if (node[AppData.NODE_COST] / 10 >= depth) {
					continue;
				}
				for (int di = 0; di < AppData.DIRECT1.Length; ++di) {
					int xx = cx + AppData.DIRECT1[di][0];
					int yy = cy + AppData.DIRECT1[di][1];
					// Because every step costs 10 and the queue is first-in first-out, the first
					// cost written to a cell is its shortest.
					if (!CheckRange(xx, yy) || !IsPassable(xx, yy) || nodes[yy][xx][AppData.NODE_COST] != int.MaxValue) {
						continue;
					}
					int[] next = nodes[yy][xx];
					next[AppData.NODE_COST] = node[AppData.NODE_COST] + 10;
					// The back-pointers let a path be traced from any reached cell back to the
					// start.
					next[AppData.NODE_FROM_X] = cx;
					next[AppData.NODE_FROM_Y] = cy;
					queue[tail++] = yy * w + xx;
				}
			}
			return nodes;
		}

		/// <summary>
		/// The model table is not touched here, so modelTable_ does not list the new chip until
		/// UpdateModelTable runs.
		/// </summary>
		public MapChip Build(int id, int x, int y, bool immediate) {
			MapChip chip = mapchips_[y][x];
			chip.SetModelId(id, DefaultFrame(id));
			if (immediate) {
				chip.BuildEnd(true);
			} else {
				chip.buildMaxWait_ = BUILD_WAIT;
				chip.buildWait_ = BUILD_WAIT;
			}
			return chip;
		}

		public void Destruct(MapChip chip) {
			chip.DestructEnd();
		}

		public void OpenBlock(int bx, int by) {
			blockInfo_[by][bx] = 2;
		}

		/// <summary>
		/// With block exploring on, a hidden block becomes found (1) when one of its walkable
		/// cells touches a walkable land-connected cell.
		/// </summary>
		public void UpdateFindBlock() {
			if (!BitUtil.Check(apdat_.save_.ints[AppData.SAVEI_FLAG], AppData.FLAG_BLOCK_EXPLORE)) {
				return;
			}
			for (int y = 0; y < GetHeightNum(); ++y) {
				for (int x = 0; x < GetWidthNum(); ++x) {
					// Only cells that are found and walkable spread, so findMapChips_ must already
					// be built.
					if (!findMapChips_[y][x] || !mapchips_[y][x].Check(2)) {
						continue;
					}
					for (int di = 0; di < AppData.DIRECT1.Length; ++di) {
						int xx = x + AppData.DIRECT1[di][0];
						int yy = y + AppData.DIRECT1[di][1];
						// A walkable neighbour in a hidden block marks the whole block as 1. Its
						// cells are not found yet, so a block found in one call does not spread
						// further in that same call.
						if (CheckRange(xx, yy) && GetBlockInfo(xx, yy) == 0 && mapchips_[yy][xx].Check(2)) {
							blockInfo_[yy / 3][xx / 3] = 1;
						}
					}
				}
			}
		}

		/// <summary>
		/// Cells of secured blocks reached over walkable cells from the initial open block and the
		/// colony's base, plus the non-walkable cells next to them.
		/// </summary>
		public void UpdateFindMapChips() {
			int w = GetWidthNum();
			int h = GetHeightNum();
			bool[][] find = new bool[h][];
			for (int y = 0; y < h; ++y) {
				find[y] = new bool[w];
			}
			int[] queue = new int[w * h];
			int head = 0, tail = 0;
			// The seeds are the walkable cells of the initial block, and only when that block is
			// opened (2).
			for (int i = 0; i < 9; ++i) {
				int x = AppData.INIT_OPEN_BLOCK_X * 3 + i % 3;
				int y = AppData.INIT_OPEN_BLOCK_Y * 3 + i / 3;
				if (GetBlockInfo(x, y) == 2 && mapchips_[y][x].Check(2)) {
					find[y][x] = true;
					queue[tail++] = y * w + x;
				}
			}
			// Base chips become seeds in an opened block even when they are not walkable
			// themselves.
			for (int i = 0; i < modelTable_[AppData.CHIP_BASE].Size(); ++i) {
				MapChip chip = (MapChip)modelTable_[AppData.CHIP_BASE].ElementAt(i);
				if (GetBlockInfo(chip.xi_, chip.yi_) == 2 && !find[chip.yi_][chip.xi_]) {
					find[chip.yi_][chip.xi_] = true;
					queue[tail++] = chip.yi_ * w + chip.xi_;
				}
			}
			while (head < tail) {
				int cx = queue[head] % w;
				int cy = queue[head++] / w;
				for (int di = 0; di < AppData.DIRECT1.Length; ++di) {
					int xx = cx + AppData.DIRECT1[di][0];
					int yy = cy + AppData.DIRECT1[di][1];
					if (!CheckRange(xx, yy) || find[yy][xx] || GetBlockInfo(xx, yy) != 2) {
						continue;
					}
					find[yy][xx] = true;
					// A non-walkable cell is marked but never queued, so the flood stops there.
					if (mapchips_[yy][xx].Check(2)) {
						queue[tail++] = yy * w + xx;
					}
				}
			}
			// The array is replaced whole rather than edited in place.
			findMapChips_ = find;
		}

		public void UpdateViewRange() {
			int left = int.MaxValue, top = int.MaxValue, right = int.MinValue, bottom = int.MinValue;
			for (int by = 0; by < blockInfo_.Length; ++by) {
				for (int bx = 0; bx < blockInfo_[by].Length; ++bx) {
					if (blockInfo_[by][bx] == 0) {
						continue;
					}
					// Each block's left edge comes from its cell (bx*3, by*3+2), its right edge
					// from (bx*3+2, by*3) plus the 40 px cell width, its top from (bx*3, by*3) and
					// its bottom from (bx*3+2, by*3+2) plus 20 px; only blocks other than 0 count.
					left = Math.Min(left, apdat_.GetIsometricX(bx * 3, by * 3 + 2));
					right = Math.Max(right, apdat_.GetIsometricX(bx * 3 + 2, by * 3) + 40);
					top = Math.Min(top, apdat_.GetIsometricY(bx * 3, by * 3));
					bottom = Math.Max(bottom, apdat_.GetIsometricY(bx * 3 + 2, by * 3 + 2) + 20);
				}
			}
			viewX_ = left;
			viewY_ = top;
			viewW_ = right - left;
			viewH_ = bottom - top;
		}

		/// <summary>
		/// Buckets of 20x20 px: each chip is listed in every bucket its cell (40x20 at drawX_,
		/// drawY_) touches, widened by BB_MARGIN up and down for tall sprites.
		/// </summary>
		public void MakeBBViewList() {
			int w = GetWidthNum();
			int h = GetHeightNum();
			bbViewOffsetX_ = (h - 1) * 20;
			bbViewOffsetY_ = BB_MARGIN;
			// For example with w=h=3: offsetX is 40, cols is (40+40+40)/20+1 = 7 and rows is
			// (40+40+20+40)/20+1 = 8.
			int cols = (bbViewOffsetX_ + (w - 1) * 20 + 40) / 20 + 1;
			int rows = (bbViewOffsetY_ + (w + h - 2) * 10 + 20 + BB_MARGIN) / 20 + 1;
			bbViewList_ = new Vector[rows][];
			for (int by = 0; by < rows; ++by) {
				bbViewList_[by] = new Vector[cols];
				for (int bx = 0; bx < cols; ++bx) {
					bbViewList_[by][bx] = new Vector();
				}
			}
			for (int y = 0; y < h; ++y) {
				for (int x = 0; x < w; ++x) {
					MapChip chip = mapchips_[y][x];
					int x0 = chip.drawX_ + bbViewOffsetX_;
					int y0 = chip.drawY_ + bbViewOffsetY_;
					// With y0=40 this covers rows (0)..(99/20)=0..4, and with x0=40 it covers
					// columns 2..3.
					for (int by = (y0 - BB_MARGIN) / 20; by <= (y0 + 19 + BB_MARGIN) / 20; ++by) {
						for (int bx = x0 / 20; bx <= (x0 + 39) / 20; ++bx) {
							bbViewList_[by][bx].AddElement(chip);
						}
					}
				}
			}
		}

		public void UpdateModelTable() {
			for (int i = 0; i < modelTable_.Length; ++i) {
				// Lists are cleared first, so chips whose model changed are not listed twice.
				// Empty cells (-1) are left out below.
				modelTable_[i].RemoveAllElements();
			}
			for (int y = 0; y < mapchips_.Length; ++y) {
				for (int x = 0; x < mapchips_[y].Length; ++x) {
					int id = mapchips_[y][x].GetModelId();
					if (id != -1) {
						modelTable_[id].AddElement(mapchips_[y][x]);
					}
				}
			}
		}

		/// <summary>
		/// All blockInfo_ bytes come first, row by row, then each chip in row-major order;
		/// Deserialize reads them back in the same order.
		/// </summary>
		public void Serialize(java.io.OutputStream os) {
			for (int by = 0; by < blockInfo_.Length; ++by) {
				for (int bx = 0; bx < blockInfo_[by].Length; ++bx) {
					StreamUtil.WriteByte(os, (sbyte)blockInfo_[by][bx]);
				}
			}
			for (int y = 0; y < mapchips_.Length; ++y) {
				for (int x = 0; x < mapchips_[y].Length; ++x) {
					mapchips_[y][x].Serialize(os);
				}
			}
		}

		/// <summary>
		/// The loop sizes come from the current arrays, so a map with the same layout must already
		/// be loaded.
		/// </summary>
		public void Deserialize(java.io.InputStream stream) {
			for (int by = 0; by < blockInfo_.Length; ++by) {
				for (int bx = 0; bx < blockInfo_[by].Length; ++bx) {
					blockInfo_[by][bx] = StreamUtil.ReadByte(stream);
				}
			}
			for (int y = 0; y < mapchips_.Length; ++y) {
				for (int x = 0; x < mapchips_[y].Length; ++x) {
					mapchips_[y][x].Deserialize(stream);
				}
			}
			// Found cells, view range and view buckets are derived data and are rebuilt rather
			// than read from the stream.
			UpdateFindMapChips();
			UpdateViewRange();
			MakeBBViewList();
		}
	}
}
