/*
 * Checks that a PillarChart with two series on two axes of different ranges keeps every bar inside
 * its drawing area. Values go in through SetPillarValue, item 1 is then moved to axis 1, and each
 * axis gets its own maximum, minimum and step before ChangeDrawSize and DrawChart.
 */
using System.Drawing;
using Xunit;

namespace PelmeNia.Tests
{
    public class PillarTests
    {
        [Fact]
        public void TwoAxesStayInTheArea()
        {
            PillarChart pc = new PillarChart();
            // Refused before any values are set.
            Assert.False(pc.SetItemYIndex(1, 0));
            Assert.True(pc.SetPillarValue(new float[] { 3, 5, 10 }, 0, 0));
            Assert.True(pc.SetPillarValue(new float[] { -40, 60, 80 }, 1, 1));
            // With three pillars, a two-value array and an index of 7 are both refused.
            Assert.False(pc.SetPillarValue(new float[] { 1, 2 }, 0, 2));
            Assert.False(pc.SetPillarValue(new float[] { 1, 2, 3 }, 0, 7));
            Assert.True(pc.SetItemYIndex(1, 1));
            pc.SetPillarString(new string[] { "a", "b", "c" });
            pc.SetBrush(0, Color.Red);
            pc.SetBrush(1, Color.Blue);
            pc.SetMax(0, 10);
            pc.SetMin(0, 0);
            pc.SetYStep(0, 2);
            pc.SetMax(1, 100);
            pc.SetMin(1, -40);
            pc.SetYStep(1, 20);
            // The area ends at y 580 in a 600-high bitmap, and axis 1 runs from -40 to 100, so its
            // bars reach below its zero line yet must stay inside rc.
            Rectangle rc = new Rectangle(10, 200, 580, 380);
            pc.ChangeDrawSize(rc);

            Bitmap bmp = new Bitmap(600, 600);
            Graphics g = Graphics.FromImage(bmp);
            g.Clear(Color.White);
            ChartParam p = new ChartParam();
            // Three flags for two series, the third one false.
            p.bRedraws = new bool[] { true, true, false };
            pc.DrawChart(ref g, p);
            int nRed = Draw.Count(bmp, Color.Red);
            int nBlue = Draw.Count(bmp, Color.Blue);
            Assert.True(nRed > 300);
            Assert.True(nBlue > 300);
            Assert.Equal(nRed, Draw.Count(bmp, Color.Red, rc));
            Assert.Equal(nBlue, Draw.Count(bmp, Color.Blue, rc));
        }
    }
}
