using System.Collections.Generic;
using UnityEngine;

namespace MimeVio.BitmapDrawing
{
    /// <summary>
    /// Extension methods for Texture2D that enable basic drawing on the texture
    /// Implemented drawing functions:
    ///     DrawPixel - Draw a single pixel
    ///     DrawCircle, DrawFilledCircle - Draw a circle/filled circle
    ///     FloodFill
    ///     DrawLine
    /// </summary>
    public static class BitmapDrawingExtensions
    {
        #region Internal Fields
        /// <summary>
        /// Row-major view over a GetPixels array, indexed x + y * width. For example, (3, 2) on a
        /// 10-wide texture is element 23.
        /// </summary>
        private class Flat2DArray
        {
            public Color[] data;
            readonly int height;
            readonly int width;

            public Flat2DArray(int height, int width, Color[] data)
            {
                this.height = height;
                this.width = width;
                this.data = data;
            }

            public Color this[int x, int y]
            {
                get { return data[x + y * width]; }
                set { data[x + y * width] = value; }
            }
        }

        private struct Point
        {
            public int X;
            public int Y;

            public Point(int x, int y)
            {
                this.X = x;
                this.Y = y;
            }
        }
        #endregion

        #region Main Pixel Drawing Methods

        /// <summary>
        /// Draw pixel on a Texture2D
        /// </summary>
        /// <param name="texture"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="color"></param>
        public static void DrawPixel(this Texture2D texture, int x, int y, Color color)
        {
            // Callers give y from the top, and the pixel is written at height - 1 - y in Unity's
            // bottom-up rows. For example, y 10 on a 64-high texture lands on row 53.
            if (x < 0 || x >= texture.width || y < 0 || y >= texture.height)
            {
                return;
            }
            texture.SetPixel(x, TransformToLeftTop_y(y, texture.height), color);
        }

        /// <summary>
        /// Takes the size from the caller, so Line reads the texture size once rather than per
        /// pixel.
        /// </summary>
        public static void DrawPixel(this Texture2D texture, int x, int y, int width, int height, Color color)
        {
            if (x < 0 || x >= width || y < 0 || y >= height)
            {
                return;
            }
            texture.SetPixel(x, TransformToLeftTop_y(y, height), color);
        }

        /// <summary>
        /// Draw Circle. Recommended texture to use is ARGB32 
        /// Circle drawing src: http://en.wikipedia.org/wiki/Midpoint_circle_algorithm
        /// </summary>
        /// <param name="texture"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="radius"></param>
        /// <param name="color"></param>
        public static void DrawCircle(this Texture2D texture, int x, int y, int radius, Color color)
        {
            Circle(texture, x, y, radius, color);
        }

        /// <summary>
        /// Draw Filled Circle. Recommended texture to use is ARGB32 
        /// Circle drawing src: http://en.wikipedia.org/wiki/Midpoint_circle_algorithm
        /// </summary>
        /// <param name="texture"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="radius"></param>
        /// <param name="color"></param>
        public static void DrawFilledCircle(this Texture2D texture, int x, int y, int radius, Color color)
        {
            Circle(texture, x, y, radius, color, true);
        }

        /// <summary>
        /// Draw Circle
        /// </summary>
        /// <param name="texture"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="radius"></param>
        /// <param name="color"></param>
        static void Circle(Texture2D texture, int x, int y, int radius, Color color, bool filled = false)
        {

            // Midpoint loop. offsetX starts at the radius, and the loop stops when the offsets
            // cross. For radius 3, the decision value starts at -2.
            int offsetX = radius;
            int offsetY = 0;
            int decision = 1 - offsetX;

            while (offsetX >= offsetY)
            {
                if (filled == false)
                {
                    PlotCircle(texture, offsetX, x, offsetY, y, color);
                }
                else
                {
                    ScanLineCircle(texture, offsetX, x, offsetY, y, color);
                }
                offsetY++;

                // A negative decision keeps offsetX and only advances offsetY. Otherwise offsetX
                // also shrinks by one.
                if (decision < 0)
                {
                    decision += (2 * offsetY) + 1;
                }
                else
                {
                    offsetX--;
                    decision += 2 * ((offsetY - offsetX) + 1);
                }
            }
        }

        /// <summary>
        /// plot circle using the symmetry across 8 axes
        /// </summary>
        /// <param name="texture"></param>
        /// <param name="offsetX"></param>
        /// <param name="centerX"></param>
        /// <param name="offsetY"></param>
        /// <param name="centerY"></param>
        /// <param name="color"></param>
        static void PlotCircle(Texture2D texture, int offsetX, int centerX, int offsetY, int centerY, Color color)
        {
            // Each call mirrors one point into one of eight octants.
            DrawPixel(texture, offsetX + centerX, offsetY + centerY, color);
            DrawPixel(texture, offsetY + centerX, offsetX + centerY, color);
            DrawPixel(texture, -offsetX + centerX, offsetY + centerY, color);
            DrawPixel(texture, -offsetY + centerX, offsetX + centerY, color);
            DrawPixel(texture, -offsetX + centerX, -offsetY + centerY, color);
            DrawPixel(texture, -offsetY + centerX, -offsetX + centerY, color);
            DrawPixel(texture, offsetX + centerX, -offsetY + centerY, color);
            DrawPixel(texture, offsetY + centerX, -offsetX + centerY, color);
        }

        /// <summary>
        /// plot circle using horizontal scan lines across 4 quadrants
        /// </summary>
        /// <param name="texture"></param>
        /// <param name="offsetX"></param>
        /// <param name="centerX"></param>
        /// <param name="offsetY"></param>
        /// <param name="centerY"></param>
        /// <param name="color"></param>
        static void ScanLineCircle(Texture2D texture, int offsetX, int centerX, int offsetY, int centerY, Color color)
        {
            // Each line joins the two mirrored points of one row, filling both halves. Rows near
            // the octant seams are drawn more than once.
            DrawLine(texture, offsetX + centerX, offsetY + centerY, -offsetX + centerX, offsetY + centerY, color);
            DrawLine(texture, offsetY + centerX, offsetX + centerY, -offsetY + centerX, offsetX + centerY, color);
            DrawLine(texture, -offsetX + centerX, -offsetY + centerY, offsetX + centerX, -offsetY + centerY, color);
            DrawLine(texture, -offsetY + centerX, -offsetX + centerY, offsetY + centerX, -offsetX + centerY, color);
        }

        /// <summary>
        /// Flood fill algorithm. 
        /// </summary>
        /// <param name="texture"></param>
        /// <param name="startX"></param>
        /// <param name="startY"></param>
        /// <param name="newColor"></param>
        public static void FloodFill(this Texture2D texture, int startX, int startY, Color newColor)
        {
            // The start is moved to bottom-up rows to match the GetPixels array.
            Point start = new Point(startX, TransformToLeftTop_y(startY, texture.height));
            Flat2DArray tempPixels = new Flat2DArray(texture.height, texture.width, texture.GetPixels());
            Color colorOfNode = texture.GetPixel(start.X, start.Y);

            int w = texture.width;
            int h = texture.height;

            // Filling with the colour already present would match the filled pixels again, so
            // nothing is written in that case.
            if (colorOfNode == newColor)
                return;
            // Pixels are recoloured when queued, not when dequeued, so each pixel enters the queue
            // at most once.
            tempPixels[start.X, start.Y] = newColor;


            Queue<Point> q = new Queue<Point>();
            q.Enqueue(start);

            int loopCounter = 0;
            // Each pixel is queued at most once, so w * h iterations bound the loop. Reaching the
            // bound returns without writing any pixels.
            int breakOutLoop = w * h;
            while (q.Count > 0)
            {
                loopCounter++;
                if (loopCounter > breakOutLoop)
                {
                    return; //break out of loop
                }

                Point n = q.Dequeue();

                int x = n.X;
                int y = n.Y;

                // Only the four side neighbours are followed, so a fill does not pass through
                // diagonal gaps.
                if (x > 0)
                {
                    if (tempPixels[x - 1, y] == colorOfNode)
                    {
                        tempPixels[x - 1, y] = newColor;
                        q.Enqueue(new Point(x - 1, y));
                    }
                }
                if (x < w - 1)
                {
                    if (tempPixels[x + 1, y] == colorOfNode)
                    {
                        tempPixels[x + 1, y] = newColor;
                        q.Enqueue(new Point(x + 1, y));
                    }
                }
                if (y > 0)
                {
                    if (tempPixels[x, y - 1] == colorOfNode)
                    {
                        tempPixels[x, y - 1] = newColor;
                        q.Enqueue(new Point(x, y - 1));
                    }
                }
                if (y < h - 1)
                {
                    if (tempPixels[x, y + 1] == colorOfNode)
                    {
                        tempPixels[x, y + 1] = newColor;
                        q.Enqueue(new Point(x, y + 1));
                    }
                }
            }

            // This is the only write to the texture. Nothing here calls Apply.
            texture.SetPixels(tempPixels.data);
        }

        /// <summary>
        /// Draws a box outline
        /// </summary>
        /// <param name="texture"></param>
        /// <param name="rectangle"></param>
        /// <param name="color"></param>
        public static void DrawRectangle(this Texture2D texture, Rect rectangle, Color color)
        {
            int x = (int)rectangle.x;
            int y = (int)rectangle.y;
            int height = (int)rectangle.height;
            int width = (int)rectangle.width;


            DrawLine(texture, x, y, x, y + height, color); //left
            DrawLine(texture, x, y + height, x + width, y + height, color); //top
            DrawLine(texture, x + width, y + height, x + width, y, color); //right
            DrawLine(texture, x + width, y, x, y, color); //bottom
        }

        /// <summary>
        /// Draws a filled rectangle
        /// </summary>
        /// <param name="texture"></param>
        /// <param name="rectangle"></param>
        /// <param name="color"></param>
        public static void DrawFilledRectangle(this Texture2D texture, Rect rectangle, Color color)
        {
            // Rect sizes are truncated to ints, and one colour array of width * height is written
            // as a single block.
            Color[] cols = new Color[(int)rectangle.width * (int)rectangle.height];
            for (int p = 0; p < cols.Length; p++)
            {
                cols[p] = color;
            }
            // Converts the top edge to bottom-up rows and subtracts the height to get the block's
            // lowest row. For example, y 10 and height 5 on a 64-high texture give 64 - 10 - 5 =
            // 49.
            int y = TransformToLeftTop_y(rectangle.y, texture.height) - (int)rectangle.height;
            texture.SetPixels((int)rectangle.x, y, (int)rectangle.width, (int)rectangle.height, cols);
        }

        /// <summary>
        /// a simple implementation of the Bresenham algorithm
        /// </summary>
        /// <param name="texture"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="color"></param>
        public static void DrawLine(this Texture2D texture, Vector3 start, Vector3 end, Color color)
        {
            Line(texture, 0, (int)start.x, (int)start.y, (int)end.x, (int)end.y, color);
        }

        /// <summary>
        /// a simple implementation of the Bresenham algorithm
        /// </summary>
        /// <param name="texture"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="color"></param>
        public static void DrawLine(this Texture2D texture, Vector2 start, Vector2 end, Color color)
        {
            Line(texture, 0, (int)start.x, (int)start.y, (int)end.x, (int)end.y, color);
        }

        /// <summary>
        /// center is a y value. Pixels closer to it than half the larger endpoint distance get
        /// innerColor, and the rest get outerColor.
        /// </summary>
        public static void DrawLine(this Texture2D texture, float center, Vector3 start, Vector3 end, Color innerColor, Color outerColor)
        {
            Line(texture, (int)center, (int)start.x, (int)start.y, (int)end.x, (int)end.y, innerColor, outerColor);
        }

        /// <summary>
        /// DrawLine
        /// </summary>
        /// <param name="texture"></param>
        /// <param name="x0"></param>
        /// <param name="y0"></param>
        /// <param name="x1"></param>
        /// <param name="y1"></param>
        /// <param name="color"></param>
        public static void DrawLine(this Texture2D texture, int x0, int y0, int x1, int y1, Color color)
        {
            Line(texture, 0, x0, y0, x1, y1, color);
        }

        /// <summary>
        /// Bresenham line algorithm
        /// </summary>
        /// <param name="texture"></param>
        /// <param name="x0"></param>
        /// <param name="y0"></param>
        /// <param name="x1"></param>
        /// <param name="y1"></param>
        /// <param name="innerColor"></param>
        private static void Line(Texture2D texture, int center, int x0, int y0, int x1, int y1, Color innerColor, Color? outerColor = null)
        {
            int width = texture.width;
            int height = texture.height;

            // The caller's y values are kept before any swap, because the inner and outer colour
            // test measures from them.
            int originalY0 = y0;
            int originalY1 = y1;

            // Steep lines swap axes so the loop always steps along the longer axis, one pixel per
            // step.
            bool steep = Mathf.Abs(y1 - y0) > Mathf.Abs(x1 - x0);
            if (steep)
            {
                Swap(ref x0, ref y0);
                Swap(ref x1, ref y1);
            }
            // Endpoints are ordered so x only increases in the loop.
            if (x0 > x1)
            {
                Swap(ref x0, ref x1);
                Swap(ref y0, ref y1);
            }
            int dx = x1 - x0;
            int dy = Mathf.Abs(y1 - y0);
            // Starting at half of dx places each y step at the midpoint. For example, (0,0) to
            // (4,2) draws y 0, 0, 1, 1, 2 at x 0 to 4.
            int error = dx / 2;
            int ystep;
            int y = y0;
            if (y0 < y1)
            {
                ystep = 1;
            }
            else
            {
                ystep = -1;
            }
            for (int x = x0; x <= x1; x++)
            {
                // Undoes the axis swap when plotting.
                int drawX = steep ? y : x;
                int drawY = steep ? x : y;
                Color colorToUse = innerColor;
                if (outerColor.HasValue)
                {
                    float diameter = Mathf.Max(Mathf.Abs(originalY0 - center), Mathf.Abs(originalY1 - center));
                    colorToUse = Mathf.Abs(drawY - center) < Mathf.Abs(diameter / 2) ? innerColor : outerColor.Value;
                }
                // Line's y values are still top-origin here, and DrawPixel does the only flip.
                DrawPixel(texture, drawX, drawY, width, height, colorToUse); //it's DrawPixel instead of SetPixel because we don't want to transform twice.
                error = error - dy;
                if (error < 0)
                {
                    y = y + ystep;
                    error = error + dx;
                }
            }
        }

        private static void Swap(ref int x, ref int y)
        {
            int tempX = x;
            x = y;
            y = tempX;
        }

        /// <summary>
        /// Turns a top-origin y into a bottom-origin texture row as height - 1 - y.
        /// </summary>
        private static int TransformToLeftTop_y(int y, int height)
        {
            return height - 1 - y;
        }

        private static int TransformToLeftTop_y(float y, int height)
        {
            // The float overload truncates y before flipping.
            return height - (int)y;
        }
        #endregion
    }
}
