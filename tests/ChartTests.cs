/*
 * Drives the Chart control end to end inside a real shown form and checks its output by counting
 * exact-colour pixels in a capture of the control. xUnit makes a new instance for each test, so
 * the constructor builds and shows a fresh 600 by 400 form with the chart filling it, and Dispose
 * closes it afterwards. Each test first gives data through SetData or SetDataSubCount, then picks
 * a drawing with SetChartType or SetChart. It then reads either the chart's child controls or
 * pixels through Count.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PelmeNia.Tests
{
    public class ChartTests : IDisposable
    {
        /// <summary>
        /// These field initializers run once per test instance, so no chart state carries from one
        /// test into the next.
        /// </summary>
        Form m_form = new Form();
        Chart m_chart = new Chart();

        public ChartTests()
        {
            m_form.ClientSize = new Size(600, 400);
            m_chart.Dock = DockStyle.Fill;
            m_form.Controls.Add(m_chart);
            m_form.Show();
            // Processes pending window messages so the form is laid out and the docked chart has
            // its full size before any test captures it.
            Application.DoEvents();
        }

        public void Dispose()
        {
            // Disposing the form also disposes the chart, because the chart is in the form's
            // Controls collection.
            m_form.Dispose();
        }

        /// <summary>
        /// The chart's child control of type T: the legend list or the value check box.
        /// </summary>
        T Child<T>() where T : Control
        {
            // Returns the first match only. When the chart has no child of type T the result is
            // null, and the caller's member access then throws.
            foreach (Control ctrl in m_chart.Controls)
            {
                if (ctrl is T)
                {
                    return (T)ctrl;
                }
            }
            return null;
        }

        /// <summary>
        /// Pixels of colour clr in the chart's drawing, left of the legend.
        /// </summary>
        int Count(Color clr)
        {
            Bitmap bmp = new Bitmap(m_chart.Width, m_chart.Height);
            m_chart.DrawToBitmap(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height));
            // Matching is exact ARGB, so antialiased or blended edge pixels are not counted; this
            // is why the asserts use thresholds. The rightmost Chart.g_listWidth columns are left
            // out, so in a 600-wide chart only x from 0 up to 600 minus that width is scanned.
            return Draw.Count(bmp, clr, new Rectangle(0, 0, bmp.Width - Chart.g_listWidth, bmp.Height));
        }

        [Fact]
        public void BarChart()
        {
            m_chart.SetData(TestData.Rows(), 2);
            Assert.True(m_chart.SetChartType(ChartType.Chart_Pillar));
            // With two series the legend holds one item per series.
            Assert.Equal(2, Child<ChartListBox>().Items.Count);
            Assert.True(Count(ColorCreate.GetColor(0)) > 300);
            Assert.True(Count(ColorCreate.GetColor(1)) > 300);

            // One series, its rows all zero: the axis has no levels.
            m_chart.SetData(new IDSKData[] { new TestData("a", 0), new TestData("b", 0) }, 1);
            Assert.True(m_chart.SetChartType(ChartType.Chart_Pillar));
            // The test only requires some black pixels, so the all-zero data must still produce a
            // drawing rather than nothing.
            Assert.True(Count(Color.Black) > 0);
        }

        [Fact]
        public void PieCharts()
        {
            m_chart.SetData(new IDSKData[] { new TestData("a", 1, 2), new TestData("b", 2, 2), new TestData("c", 3, 1) }, 2);
            Assert.True(m_chart.SetChartType(ChartType.Chart_Pie));
            // Here the legend holds one item per row, three for rows a, b and c, where the bar
            // chart had one per series.
            Assert.Equal(3, Child<ChartListBox>().Items.Count);
            Assert.Equal("b", ((ChartListBoxItem)Child<ChartListBox>().Items[1]).strTitle);
            for (int i = 0; i < 3; i++)
            {
                // Each row's slice is expected in the palette colour of its row index.
                Assert.True(Count(ColorCreate.GetColor(i)) > 300);
            }
        }

        [Fact]
        public void PolyChartHandedIn()
        {
            PolyChart poly = new PolyChart();
            poly.SetData(TestData.Rows(), 2);
            poly.SetValueTitle(0, "first");
            poly.SetValueTitle(1, "second");
            // Wide pens, so the antialiased lines keep their own colour inside.
            poly.SetPen(0, new Pen(Color.Red, 5));
            poly.SetPen(1, new Pen(Color.Blue, 5));
            // The chart takes the prepared PolyChart as it is, and the legend shows the titles set
            // with SetValueTitle, one per series.
            m_chart.SetChart(poly);
            Assert.Equal("second", ((ChartListBoxItem)Child<ChartListBox>().Items[1]).strTitle);
            Assert.True(Count(Color.Red) > 100);
            Assert.True(Count(Color.Blue) > 100);
        }

        [Fact]
        public void LegendSwitchesSeries()
        {
            m_chart.SetData(TestData.Rows(), 2);
            m_chart.SetChartType(ChartType.Chart_Pillar);
            // The asserts fit each selection toggling its series: selecting 0 hides series 0 while
            // series 1 still shows.
            Child<ChartListBox>().SelectedIndex = 0;
            Assert.Equal(0, Count(ColorCreate.GetColor(0)));
            Assert.True(Count(ColorCreate.GetColor(1)) > 300);
            Child<ChartListBox>().SelectedIndex = 1;
            // Assigning the index that is already selected raises no change event, so index 1 is
            // selected in between. That hides series 1, and reselecting 0 then shows series 0
            // again.
            Child<ChartListBox>().SelectedIndex = 0;
            Assert.True(Count(ColorCreate.GetColor(0)) > 300);
            Assert.Equal(0, Count(ColorCreate.GetColor(1)));
        }

        [Fact]
        public void CheckBoxHidesValues()
        {
            m_chart.SetData(TestData.Rows(), 2);
            m_chart.SetChartType(ChartType.Chart_Pillar);
            m_chart.SetForeColor(Color.Blue);
            // This blue count is the baseline. The check box must start checked, since a single
            // click leaves it unchecked.
            int nShown = Count(Color.Blue);
            // What a mouse click on the check box runs.
            typeof(CheckBox).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Child<CheckBox>(), new object[] { EventArgs.Empty });
            // OnClick flips Checked on a CheckBox whose AutoCheck is on, and the chart is expected
            // to redraw with fewer blue pixels.
            Assert.False(Child<CheckBox>().Checked);
            Assert.True(Count(Color.Blue) < nShown);
        }

        [Fact]
        public void PenForeAndFont()
        {
            m_chart.SetData(TestData.Rows(), 2);
            m_chart.SetChartType(ChartType.Chart_Pillar);
            // No pure red appears before SetPenColor, so the later red count comes from the pen
            // alone.
            Assert.Equal(0, Count(Color.Red));
            m_chart.SetPenColor(Color.Red);
            Assert.True(Count(Color.Red) > 300);
            m_chart.SetForeColor(Color.Blue);
            int nSmall = Count(Color.Blue);
            Assert.True(nSmall > 0);
            // A 16-point font draws larger text, so more pixels in the fore colour are expected
            // than at the default size.
            m_chart.SetFont(new Font(FontFamily.GenericSansSerif, 16));
            Assert.True(Count(Color.Blue) > nSmall);
        }

        [Fact]
        public void RowsOneByOne()
        {
            IDSKData[] rows = TestData.Rows();
            // Sizes the data for three rows of two series; the rows are then filled one at a time
            // by index instead of passing the whole array to SetData.
            m_chart.SetDataSubCount(3, 2);
            for (int i = 0; i < 3; i++)
            {
                m_chart.SetDataValue(i, rows[i]);
            }
            Assert.True(m_chart.SetChartType(ChartType.Chart_Pillar));
            Assert.True(Count(ColorCreate.GetColor(1)) > 300);
        }

        [Fact]
        public void NoneDrawsNothing()
        {
            m_chart.SetData(TestData.Rows(), 2);
            Assert.False(m_chart.SetChartType(ChartType.Chart_None));
            // Neither white nor black appears left of the legend, so with Chart_None no
            // background, axes or text in those colours are drawn.
            Assert.Equal(0, Count(Color.White));
            Assert.Equal(0, Count(Color.Black));
        }
    }
}
