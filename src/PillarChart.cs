/*
 * Lays out and draws a grouped bar chart on an axis, where each entry in m_pillarValue is one
 * group holding a bar per value series. Data arrives through SetData, SetPillarValue,
 * SetPillarString or SetItemValue. ChangeDrawSize then turns the values into bar heights and a bar
 * width for the current rectangle, and DrawChart draws the axes and hands each group its left
 * edge. Heights are stored in the pillars and DrawChart does not recompute them, so ChangeDrawSize
 * must run after the data changes. Series flags, origins, brushes and bar width live in the shared
 * PillarParam in m_param.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace PelmeNia
{
	public class PillarChart:AxisChart
	{
		/// <summary>
		/// One entry per bar group; the setters create each Pillar the first time its slot is
		/// written.
		/// </summary>
		private Pillar[] m_pillarValue;
		/// <summary>
		/// Gap before and between groups; ChangeDrawSize sets it equal to one bar width.
		/// </summary>
		private float m_fXEdge;

        /// <summary>
        /// 柱状图实现
        /// </summary>
		public PillarChart()
		{
			m_param=new PillarParam();
		}

        /// <summary>
        /// 恢复默认
        /// </summary>
		public override void RestoreDefault()
		{
			if(m_pillarValue!=null)
			{
				m_pillarValue=null;
			}
			base.RestoreDefault();
		}

        /// <summary>
        /// 设置y轴列数对应的柱颜色
        /// </summary>
        /// <param name="nY">Y轴对应的列</param>
        /// <param name="clr">颜色</param>
		public void SetBrush(int nY,Color clr)
		{
			if(isValidY(nY))
			{
				PillarParam p=(PillarParam)m_param;
				p.bshPillars[nY]=new SolidBrush(clr);
			}
		}

        /// <summary>
        /// 设置y轴列数对应的柱颜色
        /// </summary>
        /// <param name="nY">Y轴对应的列</param>
        /// <param name="bsh">笔刷</param>
        public void SetBrush(int nY,Brush bsh)
		{
			if(isValidY(nY))
			{
				PillarParam p=(PillarParam)m_param;
				p.bshPillars[nY]=bsh;
			}
		}

        /// <summary>
        /// 设置Brush随机数
        /// </summary>
		public void SetBrushRandom()
		{
			m_param.SetBrushRandom();
		}

        /// <summary>
        /// 用x轴相应的y轴的起点
        /// </summary>
        /// <param name="nY">y轴列数</param>
        /// <returns>返回y轴相应x轴起点</returns>
		public float GetOrigin(int nY)
		{
			if(isValidY(nY))
			{
				// nY picks the primary (0) or secondary (1) axis origin; an index isValidY rejects
				// yields 0.
				return m_param.origin[nY];
			}
			return 0;
		}

		public  void ReClacYValue()
		{
		}

        /// <summary>
        /// 设置柱状图对应的值。
        /// </summary>
        /// <param name="value">一个柱对应的多个值</param>
        /// <param name="nY">0或者1,一个柱用两个坐标系转换的值都应该相同，应该0和1分别设置一次为相同的值</param>
        /// <param name="nIndex">柱角标</param>
        /// <returns>设置成功 正确的（0或1）true</returns>
		public bool SetPillarValue(float[] value,int nY,int nIndex)
		{
			if(isValidY(nY))
			{
				int n=value.Length;
				// The first call, or one after m_pillarValue or userY was cleared, sizes the group
				// array and the series count from value.Length. A later call must pass the same
				// length: after a first call with four values, a call with three returns false.
				if(m_pillarValue==null || m_param.userY==null)
				{
					m_pillarValue = new Pillar[n];
					m_param.ChangeCount(n);
				}
				else if(n!=m_pillarValue.Length)
				{
					return false;
				}
				if(nIndex>=m_param.valueCount)
				{
					return false;
				}
				m_param.userY[nIndex]=nY==1;
				// value[i] goes to group i, so one call fills series nIndex across every group.
				for(int i=0;i<n;i++)
				{
					Pillar pillar;
					pillar=m_pillarValue[i];
					if(pillar==null)
					{
						pillar=new Pillar(m_param.valueCount);
						m_pillarValue[i]=pillar;
					}
					pillar.fValues[nIndex]=value[i];
				}
				return true;
			}
			return false;
		}

        /// <summary>
        /// 设置柱状图对应的值。
        /// </summary>
        /// <param name="value">一个柱对应的多个值</param>
        /// <returns>设置成功 正确的（0或1）true</returns>
		public bool SetPillarString(string[] value)
		{
			// The first call fixes the group count; a later call with a different length returns
			// false without changing any label.
			int n=value.Length;
			if(m_pillarValue==null || m_param.userY==null)
			{
				m_pillarValue = new Pillar[n];
				m_param.ChangeCount(n);
			}
			else if(n!=m_pillarValue.Length)
			{
				return false;
			}
			for(int i=0;i<n;i++)
			{
				Pillar pillar;
				pillar=m_pillarValue[i];
				if(pillar==null)
				{
					pillar=new Pillar(m_param.valueCount);
					m_pillarValue[i]=pillar;
				}
				pillar.strText=value[i];
			}
			return true;
		}
        public int PillarCount
        {
            get
            {
                if (m_pillarValue == null)
                {
                    return 0;
                }
                return m_pillarValue.Length;
            }
            set
            {
                if (value == 0)
                {
                    m_pillarValue = null;
                }
                else
                {
                    m_pillarValue = new Pillar[value];
                }
            }
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="nIndex">柱的索引</param>
        /// <param name="pData">数据</param>
        public void SetItemValue(int nIndex, IDSKData pData)
        {
            // Fills group nIndex from one data item: its title becomes the label and its first
            // valueCount values the bars. An index at or past the group count is ignored.
            if (nIndex < m_pillarValue.Length)
            {
                Pillar pillar;
                pillar = m_pillarValue[nIndex];
                if (pillar == null)
                {
                    pillar = new Pillar(m_param.valueCount);
                    m_pillarValue[nIndex] = pillar;
                }
                pillar.strText = pData.GetTitle();
                for (int k = 0; k < m_param.valueCount; k++)
                {
                    pillar.fValues[k] = pData.GetValue(k);
                }
            }
        }


        /// <summary>
        /// 改变绘图区域大小
        /// </summary>
        /// <param name="rcDraw">区域</param>
        public override void ChangeDrawSize(System.Drawing.Rectangle rcDraw)
        {
            if (m_pillarValue == null)
            {
                return;
            }
            m_rcDraw = rcDraw;
            // The bottom 40 pixels stay below the x axis, where Pillar.Draw puts the rotated group
            // labels.
            m_rcDraw.Height -= 40;
            if (m_param.valueCount == 0)
            {
                return;
            }
            PillarParam p = (PillarParam)m_param;
            int n = m_pillarValue.Length;
            // The origin is at x = 40, not offset by the rectangle's left edge.
            m_ptOrigin.Y = m_rcDraw.Bottom;
            m_ptOrigin.X = 40;
            ReCalcYDrawStep(m_rcDraw, ref m_param.origin);
            m_ptYEnd.X = m_ptOrigin.X;
            m_ptYEnd.Y = m_rcDraw.Top;
            m_ptXEnd.X = m_rcDraw.Right;
            m_ptXEnd.Y = m_ptOrigin.Y;
            // Space right of the origin, less a 30-pixel margin, is split per group; each slot
            // holds valueCount bars plus one gap, so the bar width is the slot over valueCount +
            // 1. For example, width 640 with 5 groups of 3 series: f = (640 - 40 - 30) / 5 = 114
            // and the bar width is 28.5.
            float f = (m_rcDraw.Width - m_ptOrigin.X - 30) / n;
            p.pillarWidth=m_fXEdge = f / (m_param.valueCount + 1);
            Pillar pillar;

            int i, j;
            for (i = 0; i < n; i++)
            {
                pillar = m_pillarValue[i];
                for (j = 0; j < m_param.valueCount; j++)
                {
                    if (m_param.userY[j])
                    {
                        // Heights are the distance from the axis origin, so a value below it gets a
                        // positive height and Pillar.Draw places it under the axis.
                        pillar.fHeight[j] = Math.Abs(pillar.fValues[j] - m_param.origin[1]) * m_fYDrawStep2 / m_fStep[1];
                    }
                    else
                    {
                        pillar.fHeight[j] = Math.Abs(pillar.fValues[j] - m_param.origin[0]) * m_fYDrawStep / m_fStep[0];
                    }
                }
            }
            // The secondary y axis sits 20 pixels past the last slot; in the example above, 40 +
            // 28.5 * 4 * 5 + 20 = 630.
            m_ptYEnd2.X = m_ptOrigin.X + p.pillarWidth * (m_param.valueCount + 1) * n + 20;
            m_ptYEnd2.Y = m_rcDraw.Top;
		}

        /// <summary>
        /// 绘制柱状图
        /// </summary>
        /// <param name="g">绘制到画布</param>
        /// <param name="p">图表参数</param>
        public override void DrawChart(ref Graphics g, ChartParam p)
        {
            if (m_pillarValue == null)
            {
                return;
            }
            // Copies the caller's font, text brush, value-text flag and series visibility flags
            // into m_param, where Pillar.Draw reads them.
            m_param.SetChartParam(p);
            m_param.yOrigin = m_ptOrigin.Y;
			DrawCoor(ref g,p,m_param.origin);
            Pillar pillar;
            int count=m_pillarValue.Length;
			float curX=m_ptOrigin.X+m_fXEdge;
			PillarParam param=(PillarParam)m_param;
            for (int i = 0; i < count; i++)
            {
                pillar = m_pillarValue[i];
                pillar.Draw(ref g, param, curX);
				// Each pillar takes one slot, as ChangeDrawSize lays them out: its bars and one gap.
				curX+=param.pillarWidth*ValueCount+m_fXEdge;
            }
        }


        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="pData">数据</param>
        /// <param name="nSubCount">一个柱有多少个数据</param>
        public override void SetData(IDSKData[] pData, int nSubCount,bool bMaxMin)
        {
            ValueCount = nSubCount;
            // Replaces any earlier groups with empty slots, which SetItemValue fills below.
            PillarCount = pData.Length;
            m_strValueTitle = new string[nSubCount];

            YCount = 1;

            // With bMaxMin the primary axis range comes from the data's minimum and maximum and 30
            // is passed to SetYStep; otherwise the axis settings already in place are kept.
            if (bMaxMin)
            {
                float fMax;
                float fMin;
                CalcValue(out fMin, out fMax, pData, nSubCount);
                SetMax(0, fMax);
                SetMin(0, fMin);
                SetYStep(0, 30);
            }

            // Each series gets a fresh brush coloured by its index, replacing any set through
            // SetBrush.
            SetBrushRandom();
            for (int i = 0; i < pData.Length; i++)
            {
                SetItemValue(i, pData[i]);
            }
        }
        /// <summary>
        /// 计算表格中指定列的最小值和最大值
        /// </summary>
        /// <param name="pData">数据</param>
        /// <param name="nColIndexs">参与计算的列</param>
        /// <param name="nRowCount">参与计算的行数</param>
        public void CalcValue(out float fMin, out float fMax, DataGridView  pData, int[] nColIndexs, int nRowCount)
        {
            // Starting from the extremes lets the first cell set both bounds; with no rows or
            // columns fMin stays float.MaxValue and fMax float.MinValue.
            fMin = float.MaxValue;
            fMax = float.MinValue;
            float fTmp;
            for (int i = 0; i < nRowCount; i++)
            {
                foreach (int index in nColIndexs)
                {
                    fTmp = Convert.ToSingle(pData.Rows[i].Cells[index].Value);
                    fMin = Math.Min(fMin, fTmp);
                    fMax = Math.Max(fMax, fTmp);
                }
            }
        }
        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="nIndex">柱的索引</param>
        /// <param name="pData">数据</param>
        public void SetItemValue(int nIndex, DataGridViewCellCollection pData)
        {
            if (nIndex < m_pillarValue.Length)
            {
                Pillar pillar;
                pillar = m_pillarValue[nIndex];
                if (pillar == null)
                {
                    pillar = new Pillar(m_param.valueCount);
                    m_pillarValue[nIndex] = pillar;
                }
                // Column 0 holds the label and columns 1 to valueCount the values, so a row needs
                // valueCount + 1 cells.
                pillar.strText = (string)pData[0].Value;
                for (int k = 0; k < m_param.valueCount; k++)
                {
                    pillar.fValues[k] =Convert.ToSingle(pData[k + 1].Value);
                }
            }
        }

        public override Brush GetValueBrush(int nIndex)
        {
            PillarParam p = (PillarParam)m_param;
            // Returns the stored brush itself, whereas PolyChart builds a new brush from the pen
            // colour.
            return p.bshPillars[nIndex];
        }
	}
}
