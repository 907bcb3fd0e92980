/*
 * Shows one PieChart per sub-value index: pie i is made of the i-th values of every data item, so
 * data items become slices and legend entries. Each item gets a single brush shared by all pies,
 * so an item has the same colour in every pie. ChangeDrawSize lays multiple pies out in rows
 * inside the chart rectangle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PelmeNia
{
    public class PieCharts : IChart
    {
        protected List<PieChart> pPieCharts = new List<PieChart>();
        protected string[] m_strValueTitle;
        protected Brush[] m_bshValues;

        public int       m_pieHeight;
        public int       m_pieWidth;

        public void ChangeDrawSize(Rectangle rcDraw)
        {
            // Each pie gets a cell twice as wide as it is tall, leaving room for labels on both
            // sides. Example: 400×300 gives cells 600×300.
            m_pieHeight = Math.Min(rcDraw.Height, rcDraw.Width);
            m_pieWidth = m_pieHeight * 2;

            // With several pies, cells go left to right and wrap to a new row, one cell height
            // plus CHART_EDGE lower, when the next cell would pass the right edge. A single pie
            // gets the whole rectangle.
            if (pPieCharts.Count > 1)
            {
                Rectangle rc = new Rectangle(Chart.CHART_EDGE + rcDraw.Left, Chart.CHART_EDGE + rcDraw.Top, m_pieWidth, m_pieHeight);

                foreach (PieChart chart in pPieCharts)
                {
                    chart.ChangeDrawSize(rc);
                    if (rc.Right + m_pieWidth < rcDraw.Right)
                    {
                        rc.X += Chart.CHART_EDGE + m_pieWidth;
                    }
                    else
                    {
                        rc.X = Chart.CHART_EDGE + rcDraw.Left;
                        rc.Y += Chart.CHART_EDGE + m_pieHeight;
                    }
                }

            }
            else if (pPieCharts.Count == 1)
            {
                pPieCharts[0].ChangeDrawSize(rcDraw);
            }
        }
        public void DrawChart(ref Graphics g, ChartParam p)
        {
            foreach (PieChart chart in pPieCharts)
            {
                chart.DrawChart(ref g, p);
            }
        }
        public void SetData(IDSKData[] pData, int nSubCount)
        {
            pPieCharts.Clear();

            // Sized to the item count so GetDataValueCount reports it, though the titles
            // themselves are read from the first pie.
            m_strValueTitle = new string[pData.Length];
            m_bshValues = new Brush[pData.Length];
            IDSKData data;
            PieChart chart;
            for (int i = 0; i < pData.Length; i++)
            {
                m_bshValues[i] = new SolidBrush(ColorCreate.GetColor(i));
            }

            for (int i = 0; i < nSubCount; i++)
            {
                chart = new PieChart();
                chart.SetPieNum(pData.Length);
                
                for (int j = 0; j < pData.Length; j++)
                {
                    data = pData[j];
                    chart.SetPieItem(j, data.GetValue(i), data.GetTitle(), m_bshValues[j]);
                }

                chart.FinishPie();
                pPieCharts.Add(chart);
            }
        }

        /// <summary>
        /// SetData must have run first, since the title array is null before it.
        /// </summary>
        public int GetDataValueCount()
        {
            return m_strValueTitle.Length;
        }

        public Brush GetValueBrush(int nIndex)
        {
            return m_bshValues[nIndex];
        }

        public string GetValueTitle(int nIndex)
        {
            // Needs at least one pie, so nSubCount must have been above zero.
            return pPieCharts[0].GetPieTitle(nIndex);
        }

        public void SetValueTitle(int nIndex, string strTitle)
        {
            // The index here picks a pie and sets that pie's title, not a legend entry.
            pPieCharts[nIndex].SetTitle(strTitle);
        }
    }
}
