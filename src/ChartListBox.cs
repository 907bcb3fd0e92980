/*
 * Draws legend entries in an owner-drawn list. Each ChartListBoxItem shows a checkmark when bCheck
 * is set, a square swatch filled with its brush, then its title on a blue background when selected
 * and white otherwise. ColorCreate gives each index a repeatable colour by seeding Random with the
 * index, so the same index yields the same colour on every call. Each RGB component is below 220.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace PelmeNia
{
    public class ChartListBoxItem
    {
        public string strTitle;
        public Brush bsh;
        public bool bCheck;
    }

    public class ChartListBox : ListBox
    {
     
        public ChartListBox()
        {
            // Fixed mode makes every row ItemHeight tall and leaves all drawing to OnDrawItem.
            this.DrawMode = DrawMode.OwnerDrawFixed;
            

            m_CheckPen = new Pen(Color.Black, 2.0f);

            m_stringFormat = new StringFormat();
            m_stringFormat.LineAlignment = StringAlignment.Center;
        }
        static readonly int g_nCheckWidth = 16;
        private StringFormat m_stringFormat;
        private Pen m_CheckPen;

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // The list raises draw events with index -1, for example when it is empty, and there
            // is no item to draw then.
            if (e.Index == -1)
            {
                return;
            }

            

            ChartListBoxItem item = (ChartListBoxItem)this.Items[e.Index];
            Graphics g = e.Graphics;
            Rectangle bounds = e.Bounds;
                
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            if (item.bCheck)
            {
                Point[] points = new Point[3];
                // The checkmark is a three-point polyline in the 16 px column at the left of the
                // row.
                Point pt = new Point(1,bounds.Y + (bounds.Height - g_nCheckWidth) / 2);
                points[0] = new Point(pt.X, pt.Y + bounds.Height / 3);
                points[1] = new Point(pt.X + bounds.Height / 3, pt.Y + g_nCheckWidth);
                points[2] = new Point(pt.X + g_nCheckWidth, bounds.Y);
                g.DrawLines(m_CheckPen, points);
            }

            // Past the check column the swatch is a square as wide as the row is tall, and the
            // text area begins 2 px after it.
            bounds.Offset(g_nCheckWidth, 0);
            
            bounds.Width = bounds.Height;
            g.FillRectangle(item.bsh, bounds);
            bounds.Offset(bounds.Height + 2, 0);

            bounds.Width = e.Bounds.Width - e.Bounds.Height - 2;

          
            bool bSel = (e.State & DrawItemState.Selected) == DrawItemState.Selected;

            if (bSel)
            {
                g.FillRectangle(Brushes.Blue, bounds);
            }
            else
            {
                g.FillRectangle(Brushes.White, bounds);
            }

            // The text brush follows the row's current fore colour and is disposed after each
            // item.
            Brush bshText = new SolidBrush(e.ForeColor);
            g.DrawString(item.strTitle, e.Font, bshText, bounds, m_stringFormat);
            bshText.Dispose();
        }
    }
    public class ColorCreate
    {
        public static Color GetColor(int nIndex)
        {
            Random rd = new Random(nIndex);
            return Color.FromArgb(rd.Next(220), rd.Next(220), rd.Next(220));
        }
    }

}
