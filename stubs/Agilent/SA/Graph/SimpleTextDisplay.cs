// Stand-in for the host's text item of a graph: a string kept with its box (x, y, width, height) and alignment, drawn on request.
using System.Drawing;

namespace Agilent.SA.Graph {
    public class SimpleTextDisplay {
        public SimpleTextDisplay(string name) : this(name, 0, 0, 0, 0) {
        }

        public SimpleTextDisplay(string name, int x, int y, int width, int height) {
            Name = name;
            X = x;
            Y = y;
            Width = width;
            Height = height;
            Visible = true;
            TextAlign = StringAlignment.Near;
        }

        /// <summary>The text shown.</summary>
        public string Name { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public bool Visible { get; set; }
        public StringAlignment TextAlign { get; set; }
        public Color TextColor { get; set; } = Color.White;

        /// <summary>The string this item draws.</summary>
        public virtual string Text {
            get { return Name ?? string.Empty; }
        }

        /// <summary>Moves the text's position inside the region (its box kept whole where it has a size).</summary>
        public void LimitToRegion(Rectangle region) {
            X = System.Math.Max(region.Left, System.Math.Min(X, region.Right - Width));
            Y = System.Math.Max(region.Top, System.Math.Min(Y, region.Bottom - Height));
        }

        /// <summary>The text's box.</summary>
        public Rectangle DrawArea {
            get { return new Rectangle(X, Y, Width, Height); }
            set { X = value.X; Y = value.Y; Width = value.Width; Height = value.Height; }
        }

        /// <summary>Draws the text as DrawString does, over a black box the size of the text, so that traces under it do not show through.</summary>
        public void DrawStringBack(Graphics g, Font font, Brush brush, bool annotationOn) {
            if (!Visible || !annotationOn || g == null)
                return;
            SizeF size = g.MeasureString(Text, font);
            float x = X;
            if (Width > 0 && TextAlign == StringAlignment.Far) x = X + Width - size.Width;
            else if (Width > 0 && TextAlign == StringAlignment.Center) x = X + (Width - size.Width) / 2;
            g.FillRectangle(Brushes.Black, x, Y, size.Width, size.Height);
            DrawString(g, font, brush, annotationOn);
        }

        /// <summary>As DrawStringBack; a text formatted outside is drawn as its caller formatted (and sized) it, without the name.</summary>
        public void DrawStringBackAccurate(Graphics g, Font font, Brush brush, bool annotationOn) {
            TextDisplay external = this as TextDisplay;
            string name = Name;
            if (external != null && external.UseExternalFormat)
                Name = null;
            DrawStringBack(g, font, brush, annotationOn);
            Name = name;
        }

        /// <summary>As DrawStringBackAccurate, the text starting at X whatever its alignment.</summary>
        public void DrawStringLeftBackAccurate(Graphics g, Font font, Brush brush, bool annotationOn) {
            StringAlignment align = TextAlign;
            TextAlign = StringAlignment.Near;
            DrawStringBackAccurate(g, font, brush, annotationOn);
            TextAlign = align;
        }

        /// <summary>As DrawString(g, valueFont, brush, annotationOn): the value font and brush given.</summary>
        public void DrawString(Graphics g, Font nameFont, Font valueFont, Brush brush, bool annotationOn) {
            DrawString(g, valueFont, brush, annotationOn);
        }

        /// <summary>Draws the text turned a quarter (bottom to top, or top to bottom when downward) from X, Y when visible and annotation is on.</summary>
        /// <summary>Draws the text turned on its side (a text formatted outside as its caller wrote it, name before it) along
        /// the part of its box within the area drawn, centred on it (a box of no height: from Y), in a smaller font where
        /// the text is longer than that part.</summary>
        public void DrawVerticalString(Graphics g, Font font, Brush brush, bool annotationOn, bool downward) {
            if (!Visible || !annotationOn || g == null)
                return;
            TextDisplay external = this as TextDisplay;
            string text = external != null && external.UseExternalFormat ? (Name ?? string.Empty) + external.FormatedString : Text;
            RectangleF area = g.VisibleClipBounds;
            float top = System.Math.Max(Y, area.Top), bottom = Height > 0 ? System.Math.Min(Y + Height, area.Bottom) : area.Bottom;
            float length = System.Math.Max(1, bottom - top), width = g.MeasureString(text, font).Width;
            Font fitted = width > length ? new Font(font.FontFamily, font.Size * length / width, font.Style, font.Unit) : font;
            width = System.Math.Min(width, length);
            float start = Height > 0 ? top + (length - width) / 2 : top;
            System.Drawing.Drawing2D.GraphicsState state = g.Save();
            g.TranslateTransform(X, downward ? start : start + width);
            g.RotateTransform(downward ? 90 : -90);
            g.DrawString(text, fitted, brush, 0, 0);
            g.Restore(state);
            if (fitted != font) fitted.Dispose();
        }

        public void DrawString(Graphics g, Font font, bool annotationOn) {
            DrawString(g, font, Brushes.White, annotationOn);
        }

        /// <summary>Draws the text in the value font (the name font is the label's, drawn beside it by the owner).</summary>
        public void DrawString(Graphics g, Font nameFont, Font valueFont, bool annotationOn) {
            DrawString(g, valueFont, Brushes.White, annotationOn);
        }

        /// <summary>Draws the text in its box (aligned by TextAlign; a zero width box aligns on X) when visible and annotation is on.</summary>
        public void DrawString(Graphics g, Font font, Brush brush, bool annotationOn) {
            if (!Visible || !annotationOn || g == null)
                return;
            using (StringFormat f = new StringFormat()) {
                f.Alignment = TextAlign;
                if (Width > 0 && Height > 0) {
                    g.DrawString(Text, font, brush, new RectangleF(X, Y, Width, Height), f);
                    return;
                }
                float x = X;
                float w = g.MeasureString(Text, font).Width;
                if (TextAlign == StringAlignment.Center)
                    x -= w / 2;
                else if (TextAlign == StringAlignment.Far)
                    x -= w;
                g.DrawString(Text, font, brush, x, Y);
            }
        }
    }
}
