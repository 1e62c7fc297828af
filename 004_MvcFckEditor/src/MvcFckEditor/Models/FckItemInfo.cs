/*
 * Describes one entry shown by the file browser and derives thumbnail dimensions that fit inside a
 * 100 by 100 box while keeping the aspect ratio.
 */
using System;

namespace MvcFckEditor.Models
{
    /// <summary>
    /// Explorer文件浏览器进行文件浏览时返回的项实体
    /// </summary>
    public class FckItemInfo
    {
        public string Name { get; set; }

        public string Icon { get; set; }

        public string Url { get; set; }

        public string Tip { get; set; }

        public int Height { get; set; }

        public int Width { get; set; }

        /// <summary>
        /// The longer side is capped at 100 and the shorter one is scaled by the same factor; sides
        /// of 100 or less are kept. For example, Width 400 and Height 200 give ThumbWidth 100 and
        /// ThumbHeight 200 × 100 / 400 = 50. Division happens only when the divisor exceeds 100, so
        /// zero sizes return 0.
        /// </summary>
        public int ThumbHeight
        {
            get
            {
                if (this.Height > this.Width)
                {
                    if (this.Height > 100)
                    {
                        return 100;
                    }
                    else
                    {

                        return this.Height;
                    }
                }
                else
                {
                    if (this.Width > 100)
                    {
                        return Convert.ToInt32(this.Height * (100.0 / this.Width));
                    }
                    else
                    {

                        return this.Height;
                    }
                }
            }
        }

        public int ThumbWidth
        {
            get
            {
                if (this.Width >= this.Height)
                {
                    if (this.Width > 100)
                    {
                        return 100;
                    }
                    else
                    {

                        return this.Width;
                    }
                }
                else
                {
                    if (this.Height > 100)
                    {
                        // Convert.ToInt32 rounds to the nearest integer, with ties going to even.
                        // For example, Width 50 and Height 300 give 16.67, which becomes 17.
                        return Convert.ToInt32(this.Width * (100.0 / this.Height));
                    }
                    else
                    {

                        return this.Width;
                    }
                }

            }
        }
    }
}
