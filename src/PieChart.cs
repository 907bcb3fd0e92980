/*
 * Holds one pie whose items carry a value, title, brush and angle, the angle being that value's
 * share of 360 degrees. Data is set item by item through SetPieNum, SetPieItem and then FinishPie,
 * or in one call through SetPieValue. ChangeDrawSize must run after the angles exist: it fits the
 * circle into the rectangle and computes each slice's leader-line points. DrawChart draws the
 * slices in order from angle 0, each item drawing itself, and writes the title under the circle.
 */
using System;
using System.Drawing;

namespace PelmeNia
{
    public class PieChart
    {
        private  PieItem[] m_Pies;
        private float m_fTotal;

        /// <summary>
        /// Height kept free under the circle for the title.
        /// </summary>
        static int    TEXT_HEIGHT = 20;

        public void SetTitle(string strTitle)
        {
            this.strTitle = strTitle;
        }
        /// <summary>
        /// Example: a 200×220 rectangle becomes 200×200 after the title strip, giving radius 100
        /// centred in it. Each leader runs along the slice bisector from 0.6 to 1.1 radius, then
        /// horizontally to 1.1 radius beside the centre.
        /// </summary>
        public void ChangeDrawSize(Rectangle rcDraw)
        {
            m_rcDraw = rcDraw;
            m_rcDraw.Height -= TEXT_HEIGHT;

            float start = 0;
            double fAng, fCos, fSin;

            int nRad = Math.Min(m_rcDraw.Height, m_rcDraw.Width) / 2;
            PointF pt = new PointF(m_rcDraw.Left + m_rcDraw.Width / 2,
                                     m_rcDraw.Top + m_rcDraw.Height / 2);
            m_rcEllipse.X = (int)pt.X - nRad;
            m_rcEllipse.Y = (int)pt.Y - nRad;
            m_rcEllipse.Height = m_rcEllipse.Width = 2 * nRad;
            int nRad1 = (int)(nRad * 0.6);
            int nRad2 = (int)(nRad * 1.1);

            foreach (PieItem item in m_Pies)
            {
                // Adding half the slice angle lands on the bisector; slices of 90 and 270 give
                // bisectors at 45 and 225 degrees.
                start += item.fAngle / 2;

                fAng = start * Math.PI / 180;
                fCos = Math.Cos(fAng);
                fSin = Math.Sin(fAng);

                item.LinePts[0].X = (float)(pt.X + nRad1 * fCos);
                item.LinePts[0].Y = (float)(pt.Y + nRad1 * fSin);
                item.LinePts[1].X = (float)(pt.X + nRad2 * fCos);
                item.LinePts[1].Y = (float)(pt.Y + nRad2 * fSin);
                
                // Y grows downward, so angles below 90 or above 270 point into the right half. The
                // label goes on the right there, left-aligned, and otherwise on the left,
                // right-aligned.
                if(start > 270 || start < 90)
                {
                    item.LinePts[2].X = pt.X + nRad *1.1f;
                    item.align = StringAlignment.Near;
                }
                else
                {
                    item.LinePts[2].X = pt.X - nRad * 1.1f;
                    item.align = StringAlignment.Far;
                }
                item.LinePts[2].Y = item.LinePts[1].Y;

                start += item.fAngle / 2;
            }
        }
        public void SetPieNum(int nPieCount)
        {
            m_Pies = new PieItem[nPieCount];
            for (int i = 0; i < nPieCount; i++)
            {
                m_Pies[i] = new PieItem();
            }
        }
        public string GetPieTitle(int nIndex)
        {
            return m_Pies[nIndex].strText;
        }
        public int GetPieNum()
        {
            return m_Pies.Length;
        }
        /// <summary>
        /// Returns false for an index past the end; a negative index throws.
        /// </summary>
        public bool GetPieItem(int nIndex, ref float value, ref string title, ref Brush bshPie)
        {
            if (nIndex < m_Pies.Length)
            {
                PieItem item = m_Pies[nIndex];
                value = item.fValue;
                title = item.strText;
                bshPie = item.bshPie;
                return true;
            }
            return false;
        }
        public bool SetPieItem(int nIndex, float value, string title)
        {
            // With no colour given, ColorCreate supplies one from the index.
            return SetPieItem(nIndex, value, title, new SolidBrush(ColorCreate.GetColor(nIndex)));
        }
        public bool SetPieItem(int nIndex, float value, string title, Color clrPie)
        {
            return SetPieItem(nIndex, value, title, new SolidBrush(clrPie));
        }
        public bool SetPieItem(int nIndex, float value, string title, Brush bshPie)
        {
            if (nIndex < m_Pies.Length)
            {
                PieItem item = m_Pies[nIndex];
                item.fValue = value;
                item.strText = title;
                item.bshPie = bshPie;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Each angle is 360 × value / total; values 1 and 3 give 90 and 270. If all values are
        /// zero, the float division yields NaN angles.
        /// </summary>
        public void FinishPie()
        {
            int nCount = m_Pies.Length;
            m_fTotal = 0;
            for (int i = 0; i < nCount; i++)
            {
                m_fTotal += m_Pies[i].fValue;
            }
            PieItem item;
            for (int i = 0; i < nCount; i++)
            {
                item = m_Pies[i];
                item.fAngle = (360 * item.fValue) / m_fTotal;
            }



        }


        /// <summary>
        /// Replaces all items at once. title and clr need at least as many entries as value.
        /// </summary>
        public void SetPieValue(float[] value, string[] title, Color[] clr)
        {
            int nCount = value.Length;
            m_fTotal = 0;
            m_Pies = new PieItem[nCount];
            for (int i = 0; i < nCount; i++)
            {
                m_fTotal += value[i];
            }
            PieItem item;
            for (int i = 0; i < nCount; i++)
            {
                item = new PieItem();
                m_Pies[i] = item;
                item.bshPie = new SolidBrush(clr[i]);
                item.fValue = value[i];
                item.strText = title[i];
                item.fAngle = (360 * value[i]) / m_fTotal;
            }
        }
        public void SetPieValue(float[] value, string[] title)
        {
            int nCount = value.Length;
            Color[] clr = new Color[nCount];
            for (int i = 0; i < nCount; i++)
            {
                clr[i] = ColorCreate.GetColor(i);
            }
            SetPieValue(value, title, clr);
        }
        /// <summary>
        /// Draws the outline, then each slice starting where the previous one ended, then the title
        /// centred in a TEXT_HEIGHT strip just under the circle.
        /// </summary>
        public void DrawChart(ref Graphics g, ChartParam p)
        {

            float start = 0;
            g.DrawEllipse(p.pen, m_rcEllipse);

            PieItem item;

            int nCount = m_Pies.Length;

            StringFormat sf = new StringFormat();
            sf.LineAlignment = StringAlignment.Center;
            for (int i = 0; i < nCount; i++)
            {
                item = m_Pies[i];
                item.Draw(ref g, m_rcEllipse, p, start);
                start += item.fAngle;
            }

    
            Rectangle rc = m_rcDraw;
            rc.Y = m_rcEllipse.Bottom;
            rc.Height = TEXT_HEIGHT;
            sf.Alignment = StringAlignment.Center;
            g.DrawString(strTitle, p.fontText, p.bshText, rc, sf);
            sf.Dispose();

        }


        /// <summary>
        /// This overload draws the outline with Pens.Black whatever pen is passed, and draws no
        /// title.
        /// </summary>
        public void DrawChart(ref Graphics g, Font font, Pen pen, Brush bsh)
        {
            float start = 0;
            g.DrawEllipse(Pens.Black, m_rcEllipse);

            PieItem item;

            int nCount = m_Pies.Length;

            for (int i = 0; i < nCount; i++)
            {
                item = m_Pies[i];
                item.Draw(ref g, m_rcEllipse, font, bsh, start, pen);
                start += item.fAngle;
            }

        }

        string strTitle;
        Rectangle m_rcDraw;
        Rectangle m_rcEllipse;
    }
}
