/*
 * Lays out and draws a line chart on an axis: one polyline per value series, with a point per data
 * item. SetData stores values as m_fValues[series][item] plus a title per item. ChangeDrawSize
 * converts those values into the screen points in m_ptItems, and DrawChart draws the axes, each
 * visible line, optional value text and the rotated titles; it must run between a data change and
 * drawing.
 */
using System;
using System.Drawing;

namespace PelmeNia
{
	public class PolyChart:AxisChart
	{
		/// <summary>
		/// Screen points, indexed [series][item] like m_fValues, filled only by ChangeDrawSize.
		/// </summary>
		private System.Drawing.PointF[][] m_ptItems;
		private float m_fXDrawStep;
		private string[] m_strTitles;
		private float[][] m_fValues;

		public PolyChart()
		{
			m_param=new PolyParam();
		}

        /// <summary>
        /// 恢复所有初始默认设置
        /// </summary>
		public override void RestoreDefault()
		{
			if(m_strTitles!=null)
			{
				m_strTitles=null;
			}
			if(m_ptItems!=null)
			{
				m_ptItems=null;
			}
			base.RestoreDefault();
		}

		public void SetPen(int nY,Color clr)
		{
			if(isValidY(nY))
			{
				PolyParam p=(PolyParam)m_param;
				p.penPoly[nY]=new Pen(clr);
			}
		}

		public void SetPen(int nY,Pen pen)
		{
			if(isValidY(nY))
			{
				PolyParam p=(PolyParam)m_param;
				p.penPoly[nY]=pen;
			}
		}

		public void SetBrushRandom()
		{
			m_param.SetBrushRandom();
		}
		public void SetOrigin(int nY,float fOrigin)
		{
			if(isValidY(nY))
			{
				m_param.origin[nY]=fOrigin;
			}
		}





		/// <summary>
		/// Only the first call, or one after the title or point arrays were cleared, resizes the
		/// titles and the series count. Later calls may pass fewer titles, which overwrite the
		/// leading ones; passing more returns false.
		/// </summary>
		public bool SePolyString(string[] value)
		{
			int n=value.Length;
			if(m_strTitles==null || m_param.userY==null || m_ptItems==null)
			{
				m_strTitles = new string[n];
				m_param.ChangeCount(n);
			}
			else if(n>m_strTitles.Length)
			{
				return false;
			}
			for(int i=0;i<n;i++)
			{
				m_strTitles[i] = value[i];
			}
			return true;
		}


        /// <summary>
        /// 改变绘图区域大小
        /// </summary>
        /// <param name="rcDraw">区域</param>
        public override void ChangeDrawSize(System.Drawing.Rectangle rcDraw)
        {
            if (m_strTitles == null || m_ptItems == null)
            {
                return;
            }
            m_rcDraw = rcDraw;
            m_rcDraw.Height -= 40;
            if (m_param.valueCount == 0)
            {
                return;
            }

			int n=m_strTitles.Length;
            m_ptOrigin.Y = m_rcDraw.Bottom;
            m_ptOrigin.X = 40;
            ReCalcYDrawStep(m_rcDraw, ref m_param.origin);
            m_ptYEnd.X = m_ptOrigin.X;
            m_ptYEnd.Y = rcDraw.Top;
            m_ptXEnd.X = m_rcDraw.Right;
            m_ptXEnd.Y = m_ptOrigin.Y;
			// Items are spaced with n + 1 steps, leaving a step of margin at each end. For
			// example, width 640 with 4 items: step = (640 - 40 - 30) / 5 = 114, giving x = 154,
			// 268, 382, 496.
			m_fXDrawStep=(m_rcDraw.Width-m_ptOrigin.X-30)/(n+1);
            float cur = m_ptOrigin.X+m_fXDrawStep;

			int nyIndex=0;
			float fStep;
			float fResult=0;
            for (int i = 0; i < n; i++)
            {
				for (int j = 0; j < m_param.valueCount; j++)
                {
					m_ptItems[j][i].X = cur;
					if(m_param.userY[j])
					{
						nyIndex=1;
						fStep=m_fYDrawStep2;
					}
					else
					{
						fStep=m_fYDrawStep;
						nyIndex=0;
					}
					// Pixel distance from the axis origin: the value difference scaled by that
					// axis' draw step over its value step.
					fResult=Math.Abs(m_fValues[j][i]-m_param.origin[nyIndex])*fStep/m_fStep[nyIndex];
					// The value is compared with the origin of its axis, origin[0] or origin[1].
					if(m_fValues[j][i]<m_param.origin[nyIndex])
					{
						// Screen y grows downward, so values below the origin go under the axis
						// line.
						m_ptItems[j][i].Y = m_ptOrigin.Y+fResult;
					}
					else
					{
						m_ptItems[j][i].Y = m_ptOrigin.Y-fResult;
					}
                }
                cur += m_fXDrawStep;
            }
			// The secondary y axis sits one step past the last item; in the example above, 40 +
			// 114 * 4 + 114 = 610.
			m_ptYEnd2.X=m_ptOrigin.X+m_fXDrawStep*n+m_fXDrawStep;
			m_ptYEnd2.Y=m_rcDraw.Top;
		}

        /// <summary>
        /// 绘制图表
        /// </summary>
        /// <param name="g">GDI+</param>
        /// <param name="p">为绘图所必须的参数</param>
        public override void DrawChart(ref Graphics g, ChartParam p)
        {
            if (m_ptItems == null)
            {
                return;
            }
            m_param.SetChartParam(p);
            m_param.yOrigin = m_ptOrigin.Y;
            DrawCoor(ref g, p, m_param.origin);
            PolyParam param = (PolyParam)m_param;

            int n = 0;
			int i=0;
			for(;i<m_ptItems.Length;i++)
			{
				// A missing or empty series ends the loop, so no later series is drawn either.
				if(m_ptItems[i]==null || m_ptItems[i].Length==0)
				{
					break;
				}
				if(m_param.bRedraw[i])
				{
					g.DrawLines(param.penPoly[i], m_ptItems[i]);
					n = m_ptItems[i].Length;
					if (p.bShowValueText)
					{
						for (int j = 0; j < n; j++)
						{
							g.DrawString(m_fValues[i][j].ToString(m_valueFormat), m_param.fontText, param.bshText, m_ptItems[i][j]);
						}
					}
				}
			}
            n = m_strTitles.Length;
            StringFormat sf=new StringFormat();
            PointF ptTitles=new PointF(0,0);
            for (i=0; i < n; i++)
            {
                // Titles use the first series' x positions, which every series shares, and are
                // rotated 45 degrees about the axis point; the transforms are reversed after each
                // title.
                g.TranslateTransform(m_ptItems[0][i].X, m_ptOrigin.Y);
                g.RotateTransform(45);
                g.DrawString(m_strTitles[i], m_param.fontText, m_param.bshText,ptTitles,sf);
                g.RotateTransform(-45);
                g.TranslateTransform(-m_ptItems[0][i].X, -m_ptOrigin.Y);
            }
            sf.Dispose();
        }


        /// <summary>
        /// 设置每节点数据
        /// </summary>
        /// <param name="pData">数据</param>
        /// <param name="nSubCount">每节点拥有数据数量</param>
        public override void SetData(IDSKData[] pData, int nSubCount,bool bMaxMin)
        {
            if (pData.Length == 0)
            {
                return;
            }
            // Series-first layout gives each series one row of values and points that DrawLines
            // takes whole.
            m_ptItems = new PointF[nSubCount][];
            m_fValues = new float[nSubCount][];
            m_strTitles = new string[pData.Length];
            m_strValueTitle = new string[nSubCount];
            // Reallocates the axis flags, origins and pens, dropping those set earlier.
            m_param.ChangeCount(nSubCount);
			YCount=1;
			if(bMaxMin)
			{
				float fMax;
				float fMin;
				CalcValue(out fMin,out fMax,pData,nSubCount);
				SetMax(0,fMax);
				SetMin(0,fMin);
				SetYStep(0,30);
			}
			
			// Runs after ChangeCount sized the pen array; each series gets a colour by its index.
			SetBrushRandom();

			for(int i=0;i<nSubCount;i++)
			{
				m_fValues[i]=new float[pData.Length];
				m_ptItems[i] = new PointF[pData.Length];
			}

			for (int i=0; i < pData.Length; i++)
			{
				m_strTitles[i]=pData[i].GetTitle();
				for(int j=0;j<nSubCount;j++)
				{
					m_fValues[j][i]=pData[i].GetValue(j);
				}
			}

        }

		public override Brush GetValueBrush(int nIndex)
		{
			PolyParam p=(PolyParam)m_param;
			// A new brush is built from the pen colour on each call.
			return new SolidBrush(p.penPoly[nIndex].Color);
		}


	}
}
