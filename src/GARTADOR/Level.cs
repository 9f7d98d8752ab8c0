/*
 * Tracks which cells of a 7-row by 5-column board are occupied and maps world positions to cells.
 * InitGridPositions measures the cell size from the main camera as a fifth of the screen width,
 * with square cells, and must run before WorldToGrid or ResetGrid give meaningful cells. ResetGrid
 * marks blocks, sources, the destination and in-grid items as 1, and IsGridPositionEmpty reads
 * that map.
 */
using UnityEngine;
using System.Collections.Generic;
using GARTADOR.Objects;
using GARTADOR.Models;

namespace GARTADOR
{
    public class Level : MonoBehaviour
    {
        public LightDestination destination;
        public List<LightSource> sources;
        public List<Block> blocks;
        public List<BaseDraggable> items;
        public List<Sprite> tutorials;

        private float horizontalStart;
        private float horizontalWidth;
        private float verticalStart;
        private float verticalWidth;

        /// <summary>
        /// Indexed as [row, column], that is [y, x] from WorldToGrid; 0 means free and 1 means
        /// occupied.
        /// </summary>
        public int[,] grid = new int[7, 5];

        public void InitGridPositions() {
            Vector3 leftTop = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height));
            Vector3 rightBot = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 5, 0));

            horizontalWidth = rightBot.x - leftTop.x;
            verticalWidth = horizontalWidth;

            verticalStart = leftTop.y;
            horizontalStart = leftTop.x;

            ResetGrid();
        }

        /// <summary>
        /// Columns count right from the top-left corner and rows count down. For example, start
        /// (-2.5, 4), cell width 1 and point (0.3, 2.5) give column 2, row 1.
        /// </summary>
        public Vector2 WorldToGrid(Vector2 w) {
            int h = Mathf.FloorToInt((w.x - horizontalStart) / horizontalWidth);
            int v = Mathf.FloorToInt((verticalStart - w.y) / verticalWidth);

            return new Vector2(h, v);
        }

        public void ResetGrid() {
            for (int i = 0; i < 7; i++) {
                for (int j = 0; j < 5; j++) {
                    grid[i, j] = 0;
                }
            }

            foreach (Block b in blocks) {
                Vector2 pos = WorldToGrid(b.transform.localPosition);
                grid[(int)pos.y, (int)pos.x] = 1;
            }

            foreach (LightSource source in sources) {
                Vector2 pos = WorldToGrid(source.transform.localPosition);
                grid[(int)pos.y, (int)pos.x] = 1;
            }

            Vector2 d = WorldToGrid(destination.transform.localPosition);
            grid[(int)d.y, (int)d.x] = 1;

            for (int c = 0; c < items.Count; c++) {
                BaseDraggable item = items[c];
                if (!item.isInsideGrid)
                    continue;
                Vector2 itemPos = WorldToGrid(item.transform.localPosition);
                // Items are bounds-checked, so an item dragged off the board is skipped instead of
                // indexing outside the array.
                if (itemPos.x >= 5 || itemPos.y >= 7 || itemPos.y < 0 || itemPos.x < 0)
                    continue;
                grid[(int)itemPos.y, (int)itemPos.x] = 1;
            }
        }

        // position in grid
        public bool IsGridPositionEmpty(Vector2 w) {
            if (w.x >= 5 || w.y >= 7 || w.y < 0 || w.x < 0)
                return false;

            return grid[(int)w.y, (int)w.x] == 0;
        }
    }
}
