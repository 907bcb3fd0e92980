/*
 * Hosts one IChart in a UserControl, with a legend list and a "show values" checkbox in a
 * g_listWidth-wide strip on the right. SetData only stores the data items; they reach a chart when
 * SetChartType creates one. SetChart then rebuilds the legend from the chart's value titles and
 * brushes and passes the drawing rectangle. Each paint copies the legend's check states into
 * ChartParam.bRedraws, lets the chart draw onto an off-screen bitmap and copies the bitmap to the
 * screen.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace PelmeNia
{
    /// <summary>
    /// Drawing settings handed to the chart on every paint. Dispose releases only the font; the pen
    /// and brush start as the shared Pens.Black and Brushes.Black.
    /// </summary>
    public class ChartParam:IDisposable
    {
        public bool bShowValueText;
        /// <summary>
        /// Rebuilt in OnPaint with one entry per legend item, true when that item is checked.
        /// </summary>
        public bool[] bRedraws;

        public Font fontText = new Font("宋体",9);
        public Pen pen = Pens.Black;
        public Brush bshText = Brushes.Black;
       
        public void Dispose()
        {
            if (fontText != null)
            {
                fontText.Dispose();
                fontText = null;
            }
        }
    }

    public class Chart :UserControl
    {
        protected CheckBox m_chkValue;
        protected ChartListBox m_listDataType;
        /// <summary>
        /// Static, so every Chart instance uses the same strip width.
        /// </summary>
        public static int g_listWidth = 120;

        /// <summary>
        /// Margin around the chart area, also used by PieCharts to space its pies.
        /// </summary>
        public static int CHART_EDGE = 10;

        protected IChart m_Chart;

        /// <summary>
        /// Starts as the pillar type, but m_Chart stays null until SetChartType or SetChart assigns
        /// one.
        /// </summary>
        ChartType m_curType = ChartType.Chart_Pillar;
        protected ChartParam m_param;

        IDSKData[] m_pData;
        int m_nSubCount;
        public Chart()
        {
            m_param = new ChartParam();
            m_param.bShowValueText = true;
            m_chkValue = new CheckBox();
            m_chkValue.AutoSize = true;
            m_chkValue.Checked = m_param.bShowValueText;

            m_listDataType = new ChartListBox();
            m_listDataType.ItemHeight = 18;

            // The list height is fixed from the control height at construction; OnSizeChanged
            // later moves the list but does not resize it.
            m_listDataType.Size = new Size(g_listWidth, Height - m_chkValue.Height);
            m_listDataType.SelectedIndexChanged += new EventHandler(listDataType_SelectedIndexChanged);

            m_chkValue.Text = "显示数值";

            this.Controls.Add(m_listDataType);
            this.Controls.Add(m_chkValue);


            m_chkValue.Click += new EventHandler(chkValue_Click);
        }

        /// <summary>
        /// Clicking a legend item toggles its check, and the control repaints so the chart receives
        /// the new bRedraws.
        /// </summary>
        void listDataType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_listDataType.SelectedIndex != -1)
            {
                ChartListBoxItem item = (ChartListBoxItem)m_listDataType.SelectedItem;
                item.bCheck = !item.bCheck;
                m_listDataType.Invalidate();
                this.Invalidate(false);
            }
        }

        void chkValue_Click(object sender, EventArgs e)
        {
            m_param.bShowValueText = m_chkValue.Checked;
            Invalidate();
        }

        public void SetData(IDSKData[] pData, int nSubCount)
        {
            m_pData = pData;
            m_nSubCount = nSubCount;

        }

        /// <summary>
        /// Array.Resize keeps the existing items, and any added slots are null until SetDataValue
        /// fills them.
        /// </summary>
        public void SetDataSubCount(int nCount, int nSubCount)
        {
            Array.Resize(ref m_pData, nCount);
            m_nSubCount = nSubCount;
        }

        public void SetDataValue(int nIndex, IDSKData pData)
        {
            m_pData[nIndex] = pData;
        }

        /// <summary>
        /// Every legend item starts checked, with its swatch and title taken from the chart.
        /// </summary>
        public void SetChart(IChart chart)
        {
            m_Chart = chart;

            int nValueCount = chart.GetDataValueCount();
            m_listDataType.Items.Clear();
            ChartListBoxItem item;
            for (int i = 0; i < nValueCount; i++)
            {
                item = new ChartListBoxItem();
                item.bCheck = true;
                item.bsh = chart.GetValueBrush(i);
                item.strTitle = chart.GetValueTitle(i);

                m_listDataType.Items.Add(item);
            }
            ChartSizeChanged();
        }

        /// <summary>
        /// An unknown type returns false after m_curType has already changed. With data stored,
        /// Chart_None also returns false. Without data, the new chart gets no data and the legend
        /// is not rebuilt.
        /// </summary>
        public bool SetChartType(ChartType type)
        {
            m_curType = type;
            switch (m_curType)
            {
                case ChartType.Chart_None:
                    m_Chart = null;
                    break;
                case ChartType.Chart_Pie:
                    m_Chart = new PieCharts();
                    break;
                case ChartType.Chart_Pillar:
                    m_Chart = new PillarChart();
                    break;
                default:
                    return false;
            }
            if (m_pData != null)
            {
                if (m_Chart != null)
                {
                    m_Chart.SetData(m_pData, m_nSubCount);
                    SetChart(m_Chart);
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        public void SetPen(Pen pen)
        {
            m_param.pen = pen;
        }
        public void SetPenColor(Color clr)
        {
            m_param.pen = new Pen(clr);
        }
        public void SetForeBrush(Brush bsh)
        {
            m_param.bshText = bsh;
        }
        public void SetForeColor(Color clr)
        {
            m_param.bshText = new SolidBrush(clr);
        }

        public void SetFont(Font font)
        {
            m_param.fontText = font;
        }


        public void ChartSizeChanged()
        { 
            if (m_Chart != null)
            {
                // Subtracts the margins on both sides, the legend strip and 20 px at the bottom.
                // Example: 600×400 gives (10, 10, 460, 360).
                Rectangle rc = new Rectangle(CHART_EDGE, CHART_EDGE, Width - 2 * CHART_EDGE - g_listWidth, Height - 2 * CHART_EDGE - 20);
                m_Chart.ChangeDrawSize(rc);
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // Keeps the checkbox and the list pinned to the right edge as the control resizes.
            m_chkValue.Location = new Point(Width - g_listWidth, 0);
            m_listDataType.Location = new Point(Width - g_listWidth, m_chkValue.Height);

            if (m_Chart != null)
            {
                ChartSizeChanged();
                Invalidate();
            }
            base.OnSizeChanged(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // With no chart type, nothing is painted, not even the white background.
            if (m_curType == ChartType.Chart_None)
            {
                return;
            }

            Image img = new Bitmap(Width, Height);
            Graphics g = Graphics.FromImage(img);
            g.Clear(Color.White);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            int nCount = m_listDataType.Items.Count;

            m_param.bRedraws = new bool[nCount];
            ChartListBoxItem item;
            for (int i = 0; i < nCount; i++)
            {
                item = (ChartListBoxItem)m_listDataType.Items[i];
                m_param.bRedraws[i] = item.bCheck;
            }

            if (m_Chart != null)
            {
                m_Chart.DrawChart(ref g, m_param);
            }

            e.Graphics.DrawImage(img, 0, 0);
            g.Dispose();
            img.Dispose();
        }


        /// <summary>
        /// Truncates a step to its leading digit's magnitude: 9.7 → 9, 57 → 50, 347 → 300, 4321 →
        /// 4000, 12345 → 12000.
        /// </summary>
        public static int StepFloatToInt(float fStep)
        {
            if (fStep < 10)
            {
                return (int)fStep;
            }
            if (fStep < 100)
            {
                return ((int)fStep / 10) * 10;
            }
            if (fStep < 1000)
            {
                return ((int)fStep / 100) * 100;
            }
            return ((int)fStep / 1000) * 1000;
        }
    }
}
