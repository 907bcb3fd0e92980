/*
 * Provides a base for charts that share one horizontal axis and have up to two vertical value
 * axes, a left one (index 0) and a right one (index 1). Each axis keeps its own max, min and step.
 * ReCalcYDrawStep uses GetLevels to turn these into counts of ticks above and below an origin
 * value, then into pixel spacing per tick, and it moves m_ptOrigin up to make room for the ticks
 * below. DrawCoor then draws both axes, with arrowheads and labelled ticks, from those results, so
 * ReCalcYDrawStep must run before DrawCoor. Derived classes must set the axis points, m_rcDraw and
 * m_param, and they override the virtual layout, drawing and data members, which do nothing here.
 */
using System;
using System.Drawing;

namespace PelmeNia
{
    public abstract class AxisChart : IChart
    {
       
        /// <summary>
        /// Number of vertical axes and the length of every per-axis array below.
        /// </summary>
        protected const int MAX_Y = 2;

        private int m_nYCount = MAX_Y;
        /// <summary>
        /// The setter silently keeps the old value for anything isValidY rejects, and that includes
        /// MAX_Y itself, the starting value.
        /// </summary>
        public int YCount
        {
            get { return m_nYCount; }
            set
            {
                if (isValidY(value))
                {
                    m_nYCount = value;
                }
            }
        }
        /// <summary>
        /// Only 0 and 1 are valid axis indexes.
        /// </summary>
        public bool isValidY(int nY)
        {
            if (nY >= MAX_Y || nY < 0)
            {
                return false;
            }
            return true;
        }

        //最大值
        public void SetMax(int nY, float fMax)
        {
            if (isValidY(nY))
            {
                m_fMax[nY] = fMax; 
            }
        }
        public void SetMin(int nY, float fMin)
        {
            if (isValidY(nY))
            {
                m_fMin[nY] = fMin;
            }
        }
        /// <summary>
        /// A zero or negative step is stored as 1, so a step set through here never makes GetLevels
        /// divide by zero or step backwards.
        /// </summary>
        public void SetYStep(int nY, float fStep)
        {
            if(isValidY(nY))
            {
                if (fStep > 0)
                {
                    m_fStep[nY] = fStep;
                }
                else
                {
                    m_fStep[nY] = 1;
                }
            }
        }

        /// <summary>
        /// An invalid axis index returns 0 rather than throwing.
        /// </summary>
        public float GetYStep(int nY)
        {
            if (isValidY(nY))
            {
                return m_fStep[nY];
            }
            return 0;
        }

        /// <summary>
        /// For each axis, counts the whole steps needed to reach from origin down to min and from
        /// origin up to max, rounding partial steps up. Example: origin 0, min -25, step 10 gives
        /// 2.5, so 3 levels down; max 42 gives 4.2, so 5 levels up. All three arrays need at least
        /// MAX_Y entries.
        /// </summary>
        public void GetLevels(ref int[] nLevelUp, ref int[] nLevelDown, ref float[] origin)
        {
            int t = 0;
            float fLevel = 0f;
            for (int i = 0; i < MAX_Y; i++)
            {
                // If min is at or above the origin there is nothing below it, so it gets zero
                // levels down.
                if (m_fMin[i] < origin[i])
                {
                    fLevel = (origin[i] - m_fMin[i]) / m_fStep[i];
                    t = (int)(fLevel);
                    // The cast truncates toward zero, so a positive fraction is bumped up one to
                    // get a ceiling.
                    if (fLevel > t)
                    {
                        t += 1;
                    }
                    nLevelDown[i] = t;
                }
                else
                {
                    nLevelDown[i] = 0;
                }
            }

            for (int i = 0; i < MAX_Y; i++)
            {
                // A zero step gives no levels up. If max is below the origin, the count comes out
                // zero or negative, because truncation rounds toward zero.
                if (m_fStep[i] != 0)
                {
                    fLevel = (m_fMax[i] - origin[i]) / m_fStep[i];
                    t = (int)(fLevel);
                    if (fLevel > t)
                    {
                        t += 1;
                    }
                    nLevelUp[i] = t;
                }
                else
                {
                    nLevelUp[i] = 0;
                }
            }
        }


        /// <summary>
        /// The axis with more levels below the origin fixes the layout. It divides the full height
        /// into its levels, and the origin is raised by its levels-down times that step. The other
        /// axis spreads its levels over what is left between the new origin and the top. Example:
        /// height 400 and axis 0 with 2 down and 8 up give 400/10 = 40 px, and origin Y moves up
        /// 80. m_ptOrigin.Y is decremented from its current value, so it must be reset to the
        /// bottom before each call.
        /// </summary>
        public void ReCalcYDrawStep(Rectangle rcValid, ref float[] origin)
        {

            GetLevels(ref m_nLevelUp, ref m_nLevelDown, ref origin);
            //高度调整
            if (m_nLevelDown[0] >= m_nLevelDown[1])
            {
                // An axis with no levels (all values at the origin) takes the whole height as
                // one level.
                m_fYDrawStep = rcValid.Height / Math.Max(1, m_nLevelDown[0] + m_nLevelUp[0]);
                // At least 1 pixel, so the tick loops in DrawCoor always advance.
                if (m_fYDrawStep <= 1)
                {
                    m_fYDrawStep = 1;
                }
                m_ptOrigin.Y -= m_nLevelDown[0] * m_fYDrawStep;

                if (m_nLevelDown[1] + m_nLevelUp[1] != 0)
                {
                    // m_ptOrigin.Y is a float, so this step keeps its fraction.
                    m_fYDrawStep2 = (m_ptOrigin.Y - rcValid.Y) / (m_nLevelDown[1] + m_nLevelUp[1]);
                }
                else
                {
                    m_fYDrawStep2 = 0;
                }
                if (m_fYDrawStep2 <= 1)
                {
                    m_fYDrawStep2 = 1;
                }
            }
            else
            {
                // Mirror of the branch above for when the right axis has more levels below the
                // origin.
                m_fYDrawStep2 = rcValid.Height / (m_nLevelDown[1] + m_nLevelUp[1]);
                if (m_fYDrawStep2 <= 1)
                {
                    m_fYDrawStep2 = 1;
                }
                m_ptOrigin.Y -= m_nLevelDown[1] * m_fYDrawStep2;
                m_fYDrawStep = (m_ptOrigin.Y - rcValid.Y) / Math.Max(1, m_nLevelDown[0] + m_nLevelUp[0]);
                if (m_fYDrawStep <= 1)
                {
                    m_fYDrawStep = 1;
                }
            }
        }

        /// <summary>
        /// Gives the min and max over the listed value indexes of every data item. Empty data or an
        /// empty index list leaves float.MaxValue and float.MinValue.
        /// </summary>
        public void CalcValue(out float fMin, out float fMax, IDSKData[] pData, int[] nIndexs)
        {
            int nCount = pData.Length;
            fMin = float.MaxValue;
            fMax = float.MinValue;

            for (int i = 0; i < nCount; i++)
            {
                foreach (int nIndex in nIndexs)
                {
                    fMin = Math.Min(fMin, pData[i].GetValue(nIndex));
                    fMax = Math.Max(fMax, pData[i].GetValue(nIndex));
                }
            }
        }
        public virtual void SetData(IDSKData[] pData, int nSubCount, bool bMaxMin)
        {
        }

        public string m_valueFormat = "0.##";
        
        /// <summary>
        /// Filled by GetLevels through ReCalcYDrawStep and read by DrawCoor to place the ticks
        /// below the origin.
        /// </summary>
        protected int[] m_nLevelUp = new int[MAX_Y];
        protected int[] m_nLevelDown = new int[MAX_Y];

        protected float[] m_fMax = new float[MAX_Y];
        protected float[] m_fMin = new float[MAX_Y];

        protected float[] m_fStep = new float[MAX_Y];

        /// <summary>
        /// Its X is the left edge where DrawCoor writes the labels of the left axis.
        /// </summary>
        protected Rectangle m_rcDraw;

        public virtual void RestoreDefault()
        {
            m_param.RestoreDefault();
        }
        /// <summary>
        /// Assigns value nIndex to the right axis when nY is 1 and to the left axis for any other
        /// nY. Returns false while userY is not allocated.
        /// </summary>
        public bool SetItemYIndex(int nY, int nIndex)
        {
            if (m_param.userY == null)
            {
                return false;
            }
            m_param.userY[nIndex] = nY == 1;
            return true;
        }

        /// <summary>
        /// Changing the count restores the defaults first. ChangeCount is called even when the
        /// count is unchanged.
        /// </summary>
        public int ValueCount
        {
            get { return m_param.valueCount;}
            set 
            {
                if (value != m_param.valueCount)
                {
                    RestoreDefault();
                }
                m_param.ChangeCount(value);
            }
        }

        #region IChart 成员

        /// <summary>
        /// Gives the min and max over value indexes 0 to nSubCount-1 of every item. Empty input
        /// leaves float.MaxValue and float.MinValue.
        /// </summary>
        public void CalcValue(out float fMin, out float fMax, IDSKData[] pData, int nSubCount)
        {
            int nCount = pData.Length;
            fMin = float.MaxValue;
            fMax = float.MinValue;

            for (int i = 0; i < nCount; i++)
            {
                for (int j = 0; j < nSubCount; j++)
                {
                    fMin = Math.Min(fMin, pData[i].GetValue(j));
                }
                for (int j = 0; j < nSubCount; j++)
                {
                    fMax = Math.Max(fMax, pData[i].GetValue(j));
                }
            }
        }
        /// <summary>
        /// Both vertical axes start at fCut. Ticks above the origin count up from origin[i] by the
        /// axis step, and ticks below count down. Left-axis ticks point left with labels at
        /// m_rcDraw.X, and right-axis ticks point right with labels beside them. Arrowheads are 8
        /// px wide and 16 px long.
        /// </summary>
        protected void DrawCoor(ref Graphics g, ChartParam p, float[] origin)
        {
            float fCut;
            float num;
            // fCut is the lowest tick reached by either axis. Example: origin Y 320, left axis 2
            // down × 40 px, right axis 1 down × 60 px, so fCut is 320 + max(80, 60) = 400.
            fCut = m_ptOrigin.Y + Math.Max(m_nLevelDown[0] * m_fYDrawStep, m_nLevelDown[1] * m_fYDrawStep2);
            g.DrawLine(p.pen, m_ptOrigin.X, fCut, m_ptYEnd.X, m_ptYEnd.Y);
            g.DrawLine(p.pen, m_ptYEnd.X - 8, m_ptYEnd.Y + 16, m_ptYEnd.X, m_ptYEnd.Y);
            g.DrawLine(p.pen, m_ptYEnd.X + 8, m_ptYEnd.Y + 16, m_ptYEnd.X, m_ptYEnd.Y);

            g.DrawLine(p.pen, m_ptOrigin, m_ptXEnd);
            g.DrawLine(p.pen, m_ptXEnd.X - 16, m_ptXEnd.Y - 8, m_ptXEnd.X, m_ptXEnd.Y);
            g.DrawLine(p.pen, m_ptXEnd.X - 16, m_ptXEnd.Y + 8, m_ptXEnd.X, m_ptXEnd.Y);

            num = origin[0];
            // Screen Y grows downward, so this walks up from the origin until it passes the top of
            // the left axis.
            for (float i = m_ptOrigin.Y; i >= m_ptYEnd.Y; i -= m_fYDrawStep)
            {
                g.DrawLine(p.pen, m_ptOrigin.X, i, m_ptOrigin.X - 8, i);
                g.DrawString(num.ToString(), p.fontText, p.bshText, m_rcDraw.X, i);
                num += m_fStep[0];
            }

            num = origin[1];


            // The right axis is drawn only when it has any levels at all.
            if (m_nLevelDown[1] + m_nLevelUp[1] != 0)
            {
                g.DrawLine(p.pen, m_ptYEnd2.X, fCut, m_ptYEnd2.X, m_ptYEnd.Y);

                for (float i = m_ptOrigin.Y; i >= m_ptYEnd2.Y; i -= m_fYDrawStep2)
                {
                    g.DrawLine(p.pen, m_ptYEnd2.X, i, m_ptYEnd2.X + 8, i);
                    g.DrawString(num.ToString(), p.fontText, p.bshText, m_ptYEnd2.X + 8, i);

                    num += m_fStep[1];
                }
                g.DrawLine(p.pen, m_ptYEnd2.X - 8, m_ptYEnd.Y + 16, m_ptYEnd2.X, m_ptYEnd.Y);
                g.DrawLine(p.pen, m_ptYEnd2.X + 8, m_ptYEnd.Y + 16, m_ptYEnd2.X, m_ptYEnd.Y);
            }



            // Ticks below the origin start one step under it and stop at fCut.
            num = origin[0] - m_fStep[0];
            for (float i = m_ptOrigin.Y + m_fYDrawStep; m_fYDrawStep != 0 && i <= fCut; i += m_fYDrawStep)
            {
                g.DrawLine(p.pen, m_ptOrigin.X, i, m_ptOrigin.X - 8, i);
                g.DrawString(num.ToString(), p.fontText, p.bshText, m_rcDraw.X, i);
                num -= m_fStep[0];
            }
            if (m_nLevelDown[1] + m_nLevelUp[1] != 0)
            {
                num = origin[1] - m_fStep[1];
                for (float i = m_ptOrigin.Y + m_fYDrawStep2; i <= fCut; i += m_fYDrawStep2)
                {
                    g.DrawLine(p.pen, m_ptYEnd2.X, i, m_ptYEnd2.X + 8, i);
                    g.DrawString(num.ToString(), p.fontText, p.bshText, m_ptYEnd2.X + 8, i);

                    num -= m_fStep[1];

                }
            }
        }

        #region IChart 成员

        public virtual void ChangeDrawSize(System.Drawing.Rectangle rcDraw)
        {

        }

        #endregion

        #region IChart 成员

        public virtual void DrawChart(ref System.Drawing.Graphics g, ChartParam p)
        {

        }

        #endregion

        #region IChart 成员

        /// <summary>
        /// Forwards with bMaxMin set to true.
        /// </summary>
        public void SetData(IDSKData[] pData, int nSubCount)
        {
            SetData(pData, nSubCount, true);
        }

        #endregion
        /// <summary>
        /// Filled by derived classes; while it is null, GetDataValueCount reports 0 and
        /// SetValueTitle does nothing.
        /// </summary>
        protected string[] m_strValueTitle;

        #region IChart 成员

        public int GetDataValueCount()
        {
            if (m_strValueTitle != null)
            {
                return m_strValueTitle.Length;
            }
            return 0;
        }

        public virtual Brush GetValueBrush(int nIndex)
        {
            return null;
        }

        public string GetValueTitle(int nIndex)
        {
            return m_strValueTitle[nIndex];
        }

        public void SetValueTitle(int nIndex, string strTitle)
        {
            if (m_strValueTitle != null)
            {
                m_strValueTitle[nIndex] = strTitle;
            }
        }


        #endregion

        

        /// <summary>
        /// m_ptOrigin is where the axes meet at the origin value. XEnd and YEnd are the arrow tips,
        /// and YEnd2's X is where the right axis stands.
        /// </summary>
        protected PointF m_ptOrigin;
        protected PointF m_ptXEnd;
        protected PointF m_ptYEnd;
        protected PointF m_ptYEnd2;

        protected AxisParam m_param;
     
        /// <summary>
        /// Pixels per step for the left and right axis, set by ReCalcYDrawStep.
        /// </summary>
        protected float m_fYDrawStep;
        protected float m_fYDrawStep2;
        #endregion
    }
}
