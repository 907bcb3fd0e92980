using System;
using System.Drawing;
using System.Windows.Forms;

namespace PelmeNia
{
    /// <summary>
    /// One row of the example's data: a title and its values.
    /// </summary>
    class ExampleData : IDSKData
    {
        string m_strTitle;
        float[] m_fValues;

        public ExampleData(string strTitle, float fValue1, float fValue2)
        {
            m_strTitle = strTitle;
            m_fValues = new float[] { fValue1, fValue2 };
        }
        public float GetValue(int nIndex)
        {
            return m_fValues[nIndex];
        }
        public string GetTitle()
        {
            return m_strTitle;
        }
    }

    static class Program
    {
        /// <summary>
        /// Shows four rows as a bar chart, or with the argument Chart_Pie as pie charts, or with
        /// Poly as a line chart.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            IDSKData[] rows = new IDSKData[]
            {
                new ExampleData("Spring", 120, 80),
                new ExampleData("Summer", 200, 150),
                new ExampleData("Autumn", 90, -30),
                new ExampleData("Winter", 60, 40)
            };

            Form form = new Form();
            form.Text = "PelmeNia";
            form.ClientSize = new Size(720, 440);
            Chart chart = new Chart();
            chart.Dock = DockStyle.Fill;
            form.Controls.Add(chart);

            chart.SetData(rows, 2);
            string strType = args.Length > 0 ? args[0] : "Chart_Pillar";
            if (strType == "Poly")
            {
                PolyChart poly = new PolyChart();
                poly.SetData(rows, 2);
                chart.SetChart(poly);
            }
            else if (strType == "Chart_Pie")
            {
                chart.SetChartType(ChartType.Chart_Pie);
            }
            else
            {
                chart.SetChartType(ChartType.Chart_Pillar);
            }
            Application.Run(form);
        }
    }
}
