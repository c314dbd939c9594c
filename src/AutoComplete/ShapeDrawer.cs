/*
 * Draws flowchart symbols and their connecting lines onto a bitmap laid out as a grid. Each
 * drawing method takes a column and a row and turns them into pixels as column times 135 (a 120 px
 * shape plus a 15 px gap) and row times 60. It then draws inside that cell, with shapes 42 px tall
 * and centred on x + 60. Most shapes add a vertical stem from their bottom to the cell bottom,
 * where the next row's shape starts. Each instance keeps one Graphics for the bitmap it was given,
 * while the arrow pen, font and text format are static and shared.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace AutoComplete
{
    class ShapeDrawer
    {
        /// <summary>
        /// The shape's horizontal centre, x + 60, used by every stem is half of this width.
        /// </summary>
        public const int ShapeWidth = 120;
        /// <summary>
        /// Gap between columns; connector lines start at x - LeadLength so they reach back to the
        /// right edge of the previous column's shape.
        /// </summary>
        public const int LeadLength = 15;
        /// <summary>
        /// Row pitch: shapes fill the top 42 px, leaving 18 px for the stem down to the next row.
        /// </summary>
        public const int CellHeight = 60;
        private Bitmap canvas;
        /// <summary>
        /// Created from canvas once in the constructor and used by every draw call, so all drawing
        /// lands in that one bitmap.
        /// </summary>
        private Graphics graphics;
        /// <summary>
        /// Built by the first constructor and reused by later instances; its arrow cap sits at a
        /// line's end point, so each call's direction decides where the arrow points.
        /// </summary>
        private static Pen arrowPen = null;
        /// <summary>
        /// Takes the pixel origin of a cell, not a column and row. The box is inset 12 px and 96
        /// wide, spanning x + 12 to x + 108 around the centre x + 60; for a cell at (270, 180) it
        /// gives (282, 180, 96, 42).
        /// </summary>
        public System.Drawing.Rectangle GetBodyRectangle(int x, int y)
        {
            // フローチャート図形のサイズ
            int cx = 12;
            int cy = 42;
            // 2行連続できるよう、テキスト位置は多めに設定する。
            return new Rectangle(x + cx, y, 96, cy);
        }
        public ShapeDrawer(Bitmap img)
        {
            canvas = img;
            graphics = Graphics.FromImage(canvas);
            if (arrowPen == null)
            {
                arrowPen = new Pen(Color.Black);
                arrowPen.CustomEndCap = new AdjustableArrowCap(5, 7);
            }
        }

        public void ClearCanvas()
        {
            graphics.FillRectangle(Brushes.White, 0, 0, canvas.Width, canvas.Height);
        }

        static Font textFont = new Font(TextDecoder.kz("AŘȪ͜сԧفݪࡰ५੫ୢ"), 10);
        static StringFormat textFormat = new StringFormat()
        {
            LineAlignment = StringAlignment.Center,
            Alignment = StringAlignment.Center,
            FormatFlags = StringFormatFlags.FitBlackBox
        };
        public void DrawTerminator(string text, int x, int y)
        {
            // Column and row become pixels here, so cell (2, 3) starts at (270, 180).
            x = (ShapeWidth + LeadLength) * x;
            y = CellHeight * y;

            const int cy = 42;
            const int cx = 96;

            // 端子
            const int start_end_length = 24;
            var elp1 = new Point(x, y);
            var elp2 = new Point(x+ cx, y);
            // 円弧描画では始点座標を指定できないため、やむなくこのようにする
            graphics.DrawArc(Pens.Black, x, y, start_end_length, cy, 90, 180);
            // The left arc is the left half of a 24 px wide ellipse at x, and this one is the
            // right half of an ellipse at x + 96. The rounded ends therefore span x to x + 12 and
            // x + 108 to x + 120.
            graphics.DrawArc(Pens.Black, x + cx, y, start_end_length, cy, 270, 180);

            // The top and bottom edges run from x + 12 to x + 108, meeting the arc ends to close
            // the outline.
            graphics.DrawLine(Pens.Black, elp1.X + (int)(start_end_length * 0.5), elp1.Y, elp2.X + (int)(start_end_length * 0.5), elp2.Y);
            graphics.DrawLine(Pens.Black, elp1.X + (int)(start_end_length * 0.5), elp1.Y + cy, elp2.X + (int)(start_end_length * 0.5), elp2.Y + cy);
            graphics.DrawString(text, textFont, Brushes.Black, GetBodyRectangle(x, y), textFormat);
            // 下に矢印
            graphics.DrawLine(Pens.Black, x + 60, y + cy, x + 60, y + CellHeight);
        }

        // 始端のみ
        public void DrawCapsule(string text, int x, int y)
        {
            // Draws the same outline as DrawTerminator but adds no stem below, so nothing joins it
            // to the next row.
            x = (ShapeWidth + LeadLength) * x;
            y = CellHeight * y;

            const int cy = 42;
            const int cx = 96;

            var elp1 = new Point(x, y);
            var elp2 = new Point(x + cx, y);

            const int start_end_length = 24;
            graphics.DrawArc(Pens.Black, x, y, start_end_length, cy, 90, 180);
            graphics.DrawArc(Pens.Black, x + cx, y, start_end_length, cy, 270, 180);

            graphics.DrawLine(Pens.Black, elp1.X + (int)(start_end_length * 0.5), elp1.Y, elp2.X + (int)(start_end_length * 0.5), elp2.Y);
            graphics.DrawLine(Pens.Black, elp1.X + (int)(start_end_length * 0.5), elp1.Y + cy, elp2.X + (int)(start_end_length * 0.5), elp2.Y + cy);

            graphics.DrawString(text, textFont, Brushes.Black, GetBodyRectangle(x, y), textFormat);    
        }

        // 処理
        public void DrawBox(string text, int x, int y)
        {
            x = (ShapeWidth + LeadLength) * x;
            y = CellHeight * y;

            const int cy = 42;
            const int cx = ShapeWidth;

            graphics.DrawRectangle(Pens.Black, x, y, cx, cy);
            // 下に矢印
            graphics.DrawLine(Pens.Black, x + 60, y + cy, x + 60, y + CellHeight);
            graphics.DrawString(text, textFont, Brushes.Black, GetBodyRectangle(x, y), textFormat);
        }

        // 入力
        public void DrawTrapezoid(string text, int x, int y)
        {
            x = (ShapeWidth + LeadLength) * x;
            y = CellHeight * y;

            const int cy = 42;

            const int before = 12;
            const int after = 108;
            // The top edge runs from x + 12 to x + 120 and the bottom edge from x to x + 108. Both
            // sides lean the same 12 px, giving a parallelogram.
            graphics.DrawLine(Pens.Black, x + before, y, x + ShapeWidth, y);
            graphics.DrawLine(Pens.Black, x + before, y, x, y + cy);
            graphics.DrawLine(Pens.Black, x, y + cy, x + after, y + cy);
            graphics.DrawLine(Pens.Black, x + ShapeWidth, y, x + after, y + cy);

            graphics.DrawLine(Pens.Black, x + 60, y + cy, x + 60, y + CellHeight);
            graphics.DrawString(text, textFont, Brushes.Black, GetBodyRectangle(x, y), textFormat);
        }

        // 判断
        public void DrawDecision(string text, int x, int y)
        {
            x = (ShapeWidth + LeadLength) * x;
            y = CellHeight * y;

            const int ofstx1 = 60;
            const int ofsty1 = 42;
            const int ofsty2 = (int)(ofsty1 * 0.5);
            // The diamond's corners are top (x + 60, y), left (x, y + 21), right (x + 120, y + 21)
            // and bottom (x + 60, y + 42).
            graphics.DrawLine(Pens.Black, x + ofstx1, y, x, y + ofsty2);
            graphics.DrawLine(Pens.Black, x + ofstx1, y, x + ShapeWidth, y + ofsty2);
            graphics.DrawLine(Pens.Black, x, y + ofsty2, x + ofstx1, y + ofsty1);
            graphics.DrawLine(Pens.Black, x + ShapeWidth, y + ofsty2, x + ofstx1, y + ofsty1);


            graphics.DrawLine(Pens.Black, x + 60, y + ofsty1, x + 60, y + CellHeight);
            graphics.DrawString(text, textFont, Brushes.Black, GetBodyRectangle(x, y), textFormat);
            // The first label sits beside the downward stem below the diamond. The second, at x +
            // 144, lies 9 px into the next column and 15 px above the right corner's height.
            graphics.DrawString("<真>", textFont, Brushes.Blue, x + 60 + 5, y + ofsty1);
            graphics.DrawString("<偽>", textFont, Brushes.Red, x + 144, y + ofsty2 - 15);
        }


        /// <summary>
        /// Joins a line arriving from the left and turns it down: it runs from x - 15 to x + 60 at
        /// mid-height y + 21, then down to the cell bottom.
        /// </summary>
        public void DrawConnector(int x, int y, bool last)
        {
            x = (ShapeWidth + LeadLength) * x;
            y = CellHeight * y;

            const int ofsty1 = 42;
            const int ofsty2 = (int)(ofsty1 * 0.5);
            
            // 横棒
            graphics.DrawLine(Pens.Black, x - LeadLength, y + ofsty2, x + 60, y + ofsty2);
            
            // With last set, the arrow pen puts an arrowhead where this line meets the next row.
            graphics.DrawLine(last ? arrowPen : Pens.Black, x + 60, y + ofsty2, x + 60, y + CellHeight);
        }


        public void DrawBusLine(int x, int y)
        {
            x = (ShapeWidth + LeadLength) * x;
            y = CellHeight * y;

            const int ofsty1 = 42;
            const int ofsty2 = (int)(ofsty1 * 0.5);

            // Spans x - 15 to x + 120 at mid-height; the next column's x - 15 equals this x + 120,
            // so bus lines in neighbouring columns form one unbroken line.
            graphics.DrawLine(Pens.Black, x - LeadLength, y + ofsty2, x + ShapeWidth, y + ofsty2);
        }


        public void DrawVerticalLine(int x, int y)
        {
            x = (ShapeWidth + LeadLength) * x;
            y = CellHeight * y;

            // Runs the full cell height at the centre, meeting the stems of the rows above and
            // below.
            graphics.DrawLine(Pens.Black, x + 60, y, x + 60, y + CellHeight);
        }


        public void DrawTeeDown(int x, int y)
        {
            x = (ShapeWidth + LeadLength) * x;
            y = CellHeight * y;

            const int ofsty1 = 42;
            const int ofsty2 = (int)(ofsty1 * 0.5);

            // Runs down from the cell top to mid-height, then adds a crossbar over the full width,
            // lead gap included, so it meets lines on both sides.
            graphics.DrawLine(Pens.Black, x + 60, y, x + 60, y + ofsty2);
            graphics.DrawLine(Pens.Black, x - LeadLength, y + ofsty2, x + ShapeWidth, y + ofsty2);
        }

        public void DrawTeeUp(int x, int y)
        {
            x = (ShapeWidth + LeadLength) * x;
            y = CellHeight * y;

            const int ofsty1 = 42;
            const int ofsty2 = (int)(ofsty1 * 0.5);

            // Uses the same stem as DrawTeeDown, but the crossbar stops at the centre, so it only
            // links the line from above to the left side.
            graphics.DrawLine(Pens.Black, x + 60, y, x + 60, y + ofsty2);
            graphics.DrawLine(Pens.Black, x - LeadLength, y + ofsty2, x + 60, y + ofsty2);
        }

        public void DrawHighlightedJoin(int x, int y)
        {
            x = (ShapeWidth + LeadLength) * x;
            y = CellHeight * y;

            const int ofsty1 = 42;
            const int ofsty2 = (int)(ofsty1 * 0.5);

            // Drawn from x + 120 toward the centre, so the arrowhead points left onto the
            // full-height stem drawn next.
            graphics.DrawLine(arrowPen, x + ShapeWidth, y + ofsty2, x + 60, y + ofsty2);
            graphics.DrawLine(Pens.Black, x + 60, y, x + 60, y + CellHeight);
        }


        // 繰り返し
        public void DrawHouse(string text, int x, int y)
        {
            x = (ShapeWidth + LeadLength) * x;
            y = CellHeight * y;

            const int cy = 42;
            const int cx = 96;

            const int start_end_length = 24;

            const int starty = 12;
            // The top edge runs from x + 24 to x + 96, with slanted corners down to y + 12 on each
            // side. Straight sides then drop to y + 42, where a full-width bottom closes the
            // shape.
            graphics.DrawLine(Pens.Black, x+ start_end_length, y, x + cx, y);
            graphics.DrawLine(Pens.Black, x + start_end_length, y, x, y + starty);
            graphics.DrawLine(Pens.Black, x + cx, y, x + ShapeWidth, y + starty);
            graphics.DrawLine(Pens.Black, x, y + starty, x, y + cy);
            graphics.DrawLine(Pens.Black, x + ShapeWidth, y + starty, x + ShapeWidth, y + cy);
            graphics.DrawLine(Pens.Black, x, y + cy, x + ShapeWidth, y + cy);


            // 下に矢印
            graphics.DrawLine(Pens.Black, x + 60, y + cy, x + 60, y + CellHeight);



            graphics.DrawString(text, textFont, Brushes.Black, GetBodyRectangle(x, y), textFormat);
        }

        public void DrawInvertedHouse(string text, int x, int y)
        {
            x = (ShapeWidth + LeadLength) * x;
            y = CellHeight * y;

            const int cy = 42;
            const int cx = 96;

            const int start_end_length = 24;

            const int starty = 30;
            // Mirror of DrawHouse: a full-width top and straight sides down to y + 30, then slants
            // in to x + 24 and x + 96 on the bottom edge at y + 42.
            graphics.DrawLine(Pens.Black, x , y, x + ShapeWidth, y);
            graphics.DrawLine(Pens.Black, x , y, x , y + starty);
            graphics.DrawLine(Pens.Black, x + ShapeWidth, y, x + ShapeWidth, y + starty);
            graphics.DrawLine(Pens.Black, x, y + starty, x + start_end_length, y + cy);
            graphics.DrawLine(Pens.Black, x + ShapeWidth, y + starty, x + cx, y + cy);
            graphics.DrawLine(Pens.Black, x + start_end_length, y + cy, x + cx, y + cy);


            // 下に矢印
            graphics.DrawLine(Pens.Black, x + 60, y + cy, x + 60, y + CellHeight);



            graphics.DrawString(text, textFont, Brushes.Black, GetBodyRectangle(x, y), textFormat);
        }


        public void DrawStorage(string text, int x, int y)
        {
            x = (ShapeWidth + LeadLength) * x;
            y = CellHeight * y;

            const int cy = 42;
            const int cx = ShapeWidth;

            const int startx = 12;
            const int after = 108;
            // A 120 by 42 rectangle with inner verticals 12 px in from each side.
            graphics.DrawRectangle(Pens.Black, x, y, cx, cy);
            graphics.DrawLine(Pens.Black, x + startx, y, x + startx, y + cy);
            graphics.DrawLine(Pens.Black, x + after, y, x + after, y + cy);

            // 下に矢印
            graphics.DrawLine(Pens.Black, x + 60, y + cy, x + 60, y + CellHeight);
            graphics.DrawString(text, textFont, Brushes.Black, GetBodyRectangle(x, y), textFormat);
        }


        /* 状態 */
        public void DrawCircleNode(string text, int x, int y)
        {
            x = (ShapeWidth + LeadLength) * x;
            y = CellHeight * y;

            int r = 30;
            // A 30 px circle whose left edge is x + 45, so it is centred on x + 60 and spans y + 6
            // to y + 36.
            graphics.DrawEllipse(Pens.Black, x + (int)(60 - (r*0.5)), y + 6, r, r);

            // 下に矢印
            graphics.DrawLine(Pens.Black, x + 60, y + 6 + r, x + 60, y + CellHeight);
            // The text box's centre, y + 21, is also the circle's centre, so the text is drawn
            // over the circle.
            graphics.DrawString(text, textFont, Brushes.Black, GetBodyRectangle(x, y), textFormat);
        }

        public void DrawCircleTop(string text, int x, int y)
        {
            x = (ShapeWidth + LeadLength) * x;
            y = CellHeight * y;

            int r = 30;
            graphics.DrawEllipse(Pens.Black, x + (int)(60 - (r * 0.5)), y + 6, r, r);
            // A 6 px stub from the cell top to the circle joins the stem above, and nothing is
            // drawn below.
            graphics.DrawLine(Pens.Black, x + 60, y, x + 60, y + 6);
            graphics.DrawString(text, textFont, Brushes.Black, GetBodyRectangle(x, y), textFormat);
        }

        /* ただ表示 */
        public void DrawLabel(string text, int x, int y)
        {
            x = (ShapeWidth + LeadLength) * x;
            y = CellHeight * y;

            // Draws only text, with the box moved 24 px down so it spans y + 24 to y + 66,
            // crossing 6 px into the next row.
            graphics.DrawString(text, textFont, Brushes.Black, GetBodyRectangle(x, y + 24), textFormat);
        }
    }
}
