/*
 * Opens an OpenEEG interface when the form loads and, each time it raises DataBlockReady, copies
 * the latest block into plotData and invalidates the form. Paint then draws two frames and plots
 * channel 0 in the upper frame and channel 1 in the lower one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using OpenEEG;

namespace eeg_test_cs
{
    public partial class Form1 : Form
    {
        OpenEEGInterface eeg;
        DataFrame[] plotData;

        public Form1()
        {
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            this.Width = 420;
            this.Height = 310;
            eeg = new OpenEEGInterface("COM1", 128);
            eeg.DataBlockReady += new EventHandler(OnData);
        }

        private void OnData(object sender, EventArgs e)
        {
            eeg.GetBlock(out plotData);
            this.Invalidate();
        }

        private void Form1_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawRectangle(Pens.Black, 10, 10, 384, 100);
            e.Graphics.DrawRectangle(Pens.Black, 10, 160, 384, 100);
            // Until the first block arrives, only the empty frames are drawn.
            if (plotData == null) return;
            System.Drawing.Drawing2D.GraphicsPath traces = new System.Drawing.Drawing2D.GraphicsPath();
            for (int i = 0; i < 2; i++)
            {
                traces.StartFigure();
                for (int j = 0; j < plotData.Length - 1; j++)
                {
                    // Frames are spaced 3 pixels apart from x=10, and each sample is scaled by
                    // 1/20 around baseline 60 or 210; a channel 1 sample of 400 plots at y=230.
                    traces.AddLine(10 + j * 3, 150 * i + 60 + plotData[j].samples[i] / 20, 10 + (j + 1) * 3, 150 * i + 60 + plotData[j + 1].samples[i] / 20);
                }
            }
            using (traces)
            using (Pen pen = new Pen(Color.FromArgb(255, 0, 180, 100), 2))
                e.Graphics.DrawPath(pen, traces);
        }

    }
}
