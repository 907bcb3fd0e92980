/*
 * Exercises PillarChart, PolyChart and PieChart directly, without the Chart control, by drawing
 * them into in-memory bitmaps and counting exact-colour pixels. The drawing tests follow the same
 * order: set the data, call ChangeDrawSize with the area, then call DrawChart with options from
 * Param. Rules checks the step rounding, the colour palette and the axis level counts.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace PelmeNia.Tests
{
    public class PartsTests
    {
        /// <summary>
        /// Builds drawing options with value text on and one redraw flag per series, each set to
        /// true. Each caller passes its series count as nCount.
        /// </summary>
        static ChartParam Param(int nCount)
        {
            ChartParam p = new ChartParam();
            p.bShowValueText = true;
            p.bRedraws = new bool[nCount];
            for (int i = 0; i < nCount; i++)
            {
                p.bRedraws[i] = true;
            }
            return p;
        }

        [Fact]
        public void PillarChartReadsDataGridView()
        {
            DataGridView grid = new DataGridView();
            // Without this the grid keeps a blank new-row placeholder that Rows.Count would
            // include, giving four rows instead of three.
            grid.AllowUserToAddRows = false;
            grid.Columns.Add("title", "title");
            grid.Columns.Add("v1", "v1");
            grid.Columns.Add("v2", "v2");
            grid.Columns.Add("v3", "v3");
            grid.Rows.Add("a", 3f, 5f, 100f);
            grid.Rows.Add("b", 9f, -2f, 100f);
            grid.Rows.Add("c", 4f, 1f, 100f);

            PillarChart pc = new PillarChart();
            pc.ValueCount = 2;
            pc.PillarCount = grid.Rows.Count;
            pc.SetBrushRandom();
            float fMin, fMax;
            // Only columns 1 and 2 are read. Column 3 holds 100 in every row, yet the maximum is 9
            // from row b, and the minimum -2 is row b's second value.
            pc.CalcValue(out fMin, out fMax, grid, new int[] { 1, 2 }, grid.Rows.Count);
            Assert.Equal(-2f, fMin);
            Assert.Equal(9f, fMax);
            // The range and a step of 2 go on index 0, which both series use here.
            pc.SetMax(0, fMax);
            pc.SetMin(0, fMin);
            pc.SetYStep(0, 2);
            for (int i = 0; i < grid.Rows.Count; i++)
            {
                // Each grid row's cells are handed in as one item, in row order.
                pc.SetItemValue(i, grid.Rows[i].Cells);
            }
            pc.ChangeDrawSize(new Rectangle(10, 10, 380, 280));

            Bitmap bmp = new Bitmap(400, 300);
            Graphics g = Graphics.FromImage(bmp);
            g.Clear(Color.White);
            pc.DrawChart(ref g, Param(2));
            Assert.True(Draw.Count(bmp, ColorCreate.GetColor(0)) > 100);
            Assert.True(Draw.Count(bmp, ColorCreate.GetColor(1)) > 100);
        }

        [Fact]
        public void PolyChartDrawsWithItsPen()
        {
            PolyChart chart = new PolyChart();
            chart.SetData(TestData.Rows(), 2);
            // Only series 1 gets a red pen; series 0 keeps its palette colour, which the second
            // assert checks.
            chart.SetPen(1, Color.Red);
            chart.ChangeDrawSize(new Rectangle(10, 10, 380, 280));

            Bitmap bmp = new Bitmap(400, 300);
            Graphics g = Graphics.FromImage(bmp);
            g.Clear(Color.White);
            chart.DrawChart(ref g, Param(2));
            Assert.True(Draw.Count(bmp, Color.Red) > 50);
            Assert.True(Draw.Count(bmp, ColorCreate.GetColor(0)) > 50);

            // More titles than categories are refused.
            Assert.False(chart.SePolyString(new string[] { "a", "b", "c", "d" }));

            // With the origin at 100 the points rise and hang from it, inside the area.
            chart.SetData(new IDSKData[] { new TestData("a", 150, 120), new TestData("b", 50, 110), new TestData("c", 200, 130) }, 2);
            chart.SetOrigin(0, 100);
            chart.SetPen(0, new Pen(Color.Red, 3));
            Rectangle rc = new Rectangle(10, 10, 380, 200);
            chart.ChangeDrawSize(rc);
            g.Clear(Color.White);
            chart.DrawChart(ref g, Param(2));
            int nRed = Draw.Count(bmp, Color.Red);
            Assert.True(nRed > 300);
            // The count inside rc equals the count over the whole bitmap, so no red pixel falls
            // outside the drawing area.
            Assert.Equal(nRed, Draw.Count(bmp, Color.Red, rc));

            // Titles alone give nothing to lay out.
            PolyChart titled = new PolyChart();
            titled.SePolyString(new string[] { "a", "b" });
            // The test passes if this layout, with titles but no data, returns without throwing.
            titled.ChangeDrawSize(rc);
        }

        [Fact]
        public void PieChartSlicesFollowTheValues()
        {
            PieChart pie = new PieChart();
            pie.SetPieValue(new float[] { 1, 1, 2 }, new string[] { "a", "b", "c" });
            pie.SetTitle("pie");
            pie.ChangeDrawSize(new Rectangle(0, 0, 400, 220));
            Bitmap bmp = new Bitmap(400, 240);
            Graphics g = Graphics.FromImage(bmp);
            g.Clear(Color.White);
            pie.DrawChart(ref g, Param(0));
            float fA = Draw.Count(bmp, ColorCreate.GetColor(0));
            float fB = Draw.Count(bmp, ColorCreate.GetColor(1));
            float fC = Draw.Count(bmp, ColorCreate.GetColor(2));
            // Values 1, 1 and 2 give slices of 25, 25 and 50 percent of the coloured area, and the
            // ranges allow two points either way for edge pixels.
            Assert.InRange(fA / (fA + fB + fC), 0.23f, 0.27f);
            Assert.InRange(fB / (fA + fB + fC), 0.23f, 0.27f);
            Assert.InRange(fC / (fA + fB + fC), 0.48f, 0.52f);

            // SetPieNum(2) allows two slices, so index 2 is refused. FinishPie comes after the
            // items are set and before they are read back.
            pie.SetPieNum(2);
            Assert.True(pie.SetPieItem(0, 3, "x"));
            Assert.True(pie.SetPieItem(1, 1, "y", Color.Blue));
            Assert.False(pie.SetPieItem(2, 1, "z"));
            pie.FinishPie();
            float fValue = 0;
            string strTitle = null;
            Brush bsh = null;
            Assert.True(pie.GetPieItem(1, ref fValue, ref strTitle, ref bsh));
            Assert.Equal(1f, fValue);
            Assert.Equal("y", strTitle);
            Assert.False(pie.GetPieItem(2, ref fValue, ref strTitle, ref bsh));

            pie.ChangeDrawSize(new Rectangle(0, 0, 400, 220));
            g.Clear(Color.White);
            // This DrawChart overload takes the font, pen and brush directly instead of a
            // ChartParam.
            pie.DrawChart(ref g, SystemFonts.DefaultFont, Pens.Black, Brushes.Black);
            Assert.True(Draw.Count(bmp, Color.Blue) > 1000);
            // Slice x has value 3 against y's 1, so its area should be about three times the blue
            // area; the 0.9 factor allows for edge pixels.
            Assert.True(Draw.Count(bmp, ColorCreate.GetColor(0)) > 3 * Draw.Count(bmp, Color.Blue) * 0.9);
        }

        [Fact]
        public void Rules()
        {
            // The expected steps keep the leading digit and zero the rest: 57 gives 50, 5600 gives
            // 5000, and 7.8 is cut down to 7.
            Assert.Equal(7, Chart.StepFloatToInt(7.8f));
            Assert.Equal(50, Chart.StepFloatToInt(57));
            Assert.Equal(500, Chart.StepFloatToInt(560));
            Assert.Equal(5000, Chart.StepFloatToInt(5600));

            // The same index must give the same colour on each call, which the pixel counts in the
            // other tests rely on.
            Assert.Equal(ColorCreate.GetColor(3), ColorCreate.GetColor(3));

            PillarChart pc = new PillarChart();
            pc.SetMin(0, -25);
            pc.SetMax(0, 42);
            pc.SetYStep(0, 10);
            int[] nUp = new int[2];
            int[] nDown = new int[2];
            float[] origin = new float[2];
            // Worked levels: 25 below zero at step 10 needs 3 levels and 42 above needs 5, both
            // rounded up.
            pc.GetLevels(ref nUp, ref nDown, ref origin);
            Assert.Equal(3, nDown[0]);
            Assert.Equal(5, nUp[0]);

            // A zero step is stored as 1.
            pc.SetYStep(1, 0);
            Assert.Equal(1f, pc.GetYStep(1));
        }
    }
}
