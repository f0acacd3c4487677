/*
 * Reads one line of integer codes from the serial link on each call and sorts it by its first
 * code. The line becomes thresholds, an identifier string, console text or a three-axis sample,
 * and the last hundred samples per axis are kept for charting. ChartUpdate is what calls
 * DataUpdate, so new data is taken in only when the chart is refreshed. SendCmd writes through the
 * same SerialControl, which is also the one IsConnected reads from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Ports;
using System.Windows.Forms.DataVisualization.Charting;

namespace VibroMonitor
{
    public class UnitControl
    {
        /// <summary>
        /// Shared by reading, writing and IsConnected; it is created with a null argument and only
        /// receives a port name through SetPort.
        /// </summary>
        private SerialControl sc;

        public List<double> Channel_0 { get; set; }

        public List<double> Channel_1 { get; set; }

        public List<double> Channel_2 { get; set; }

        public double threshold_x { get; set; }

        public double threshold_y { get; set; }

        public double threshold_z { get; set; }

        public string AppEUI { get; set; }

        public string DevEUI { get; set; }

        public Boolean IsConnected
        {
            get { return sc.com.IsOpen; }
        }

        public string SetPort
        {
            set
            {
                this.sc.Port = value;
            }
        }
         
        public UnitControl()
        {
            // Each channel is seeded with one 0, so Max and LastOrDefault have a value before any
            // sample arrives. The three lists always grow and shrink together.
            this.Channel_0 = new List<double> { 0 };
            this.Channel_1 = new List<double> { 0 };
            this.Channel_2 = new List<double> { 0 };

            sc = new SerialControl(null);
        }


        /// <summary>
        /// Only the characters '0', '1' and '2' select a channel; any other character returns 0.
        /// Until a hundred samples have arrived, the seeded 0 is still in the list, so the result
        /// is at least 0.
        /// </summary>
        public double GetMax(char channel)
        {
            switch(channel)
            {
                case '0':
                    return this.Channel_0.Max();

                case '1':
                    return this.Channel_1.Max();

                case '2':
                    return this.Channel_2.Max();

                default:
                    return 0;
            }
            
        }

        public void ChartUpdate(Chart chart)
        {

            DataUpdate();

            // Only the newest value of each channel is plotted. If the call brought no new sample,
            // the previous last value is plotted again.
            chart.Series["AccX"].Points.AddY(this.Channel_0.LastOrDefault());
            chart.Series["AccY"].Points.AddY(this.Channel_1.LastOrDefault());
            chart.Series["AccZ"].Points.AddY(this.Channel_2.LastOrDefault());

            // The AccY count stands for all three series because points are added and removed in
            // step. The 101st point removes the oldest, so about a hundred points stay visible.
            if (chart.Series["AccY"].Points.Count > 100)
            {
                chart.Series["AccX"].Points.RemoveAt(0);
                chart.Series["AccY"].Points.RemoveAt(0);
                chart.Series["AccZ"].Points.RemoveAt(0);
            }

            chart.Update();

            // The chart needs at least three chart areas. Rescaling follows the point removal so
            // the axes track the current window.
            chart.ChartAreas[0].RecalculateAxesScale();
            chart.ChartAreas[1].RecalculateAxesScale();
            chart.ChartAreas[2].RecalculateAxesScale();
            
        }

        private void DataUpdate()
        {
            int[] ch_dat = this.sc.GetData();

            // Shared buffer used only by the text cases.
            List<char> str = new List<char>();
            
            if (ch_dat != null)
            {
                switch (ch_dat[0])
                {
                    case 'I' when ch_dat.Length >= 10:
                        // Thresholds are three big-endian 24-bit words at bytes 1-3, 4-6 and 7-9,
                        // scaled to 0..1.2 with no sign folding, unlike samples. Example: 0x400000
                        // gives 4194304 * 1.2 / 16777216 = 0.3. A shorter line, such as the tail
                        // of a frame cut by the discard, goes to the default case and is dropped.
                        this.threshold_x = ((ch_dat[1] << 16) + (ch_dat[2] << 8) + ch_dat[3]) *
                        (1.2 / Math.Pow(2, 24));

                        this.threshold_y = ((ch_dat[4] << 16) + (ch_dat[5] << 8) + ch_dat[6]) *
                            (1.2 / Math.Pow(2, 24));

                        this.threshold_z = ((ch_dat[7] << 16) + (ch_dat[8] << 8) + ch_dat[9]) *
                            (1.2 / Math.Pow(2, 24));

                        break;

                    case 'A':
                        // Copies codes 1 through Length-3, skipping the leading tag and the last
                        // two codes. For example, a line of length 10 yields the characters at
                        // indices 1 to 7.
                        for (int i = 1; i < ch_dat.Length - 2; i++)
                        {
                            str.Add((char)ch_dat[i]);
                        }

                        this.AppEUI = new string(str.ToArray());
                        break;

                    case 'D':
                        for (int i = 1; i < ch_dat.Length - 2; i++)
                        {
                            str.Add((char)ch_dat[i]);
                        }

                        this.DevEUI = new string(str.ToArray());
                        break;

                    case '[':
                        // Starts at index 0, so the leading '[' stays in the printed text.
                        for (int i = 0; i < ch_dat.Length - 2; i++)
                        {
                            str.Add((char)ch_dat[i]);
                        }
                        Console.WriteLine(new string(str.ToArray()));
                        break;

                    default:
                        
                        // A sample line must be exactly 11 codes: a tag, three 3-byte big-endian
                        // words at bytes 1-3, 4-6 and 7-9, and one more code.
                        if ( ch_dat != null && ch_dat.Length == 11)
                        {
                            long data = (ch_dat[1] << 16) + (ch_dat[2] << 8) + ch_dat[3];
                            this.Channel_0.Add(this.ConvertAdcData(data)); 

                            data = (ch_dat[4] << 16) + (ch_dat[5] << 8) + ch_dat[6];
                            this.Channel_1.Add(this.ConvertAdcData(data));

                            data = (ch_dat[7] << 16) + (ch_dat[8] << 8) + ch_dat[9];
                            this.Channel_2.Add(this.ConvertAdcData(data));

                            // Checking only Channel_0 is enough because all three lists receive
                            // one value per sample.
                            if (this.Channel_0.Count > 100)
                            {
                                this.Channel_0.RemoveAt(0);
                                this.Channel_1.RemoveAt(0);
                                this.Channel_2.RemoveAt(0);
                            }
                        }
                       

                        break;
                }

             }  
        }

        
        /// <summary>
        /// Scales a 24-bit word to the range 0..1.2, then moves the upper half below zero. For
        /// example, 0xC00000 gives 0.9, which becomes -0.3, while 0x200000 gives 0.15 and is kept.
        /// </summary>
        private double ConvertAdcData(long valInt)
        {
            double val = valInt * (1.2 / Math.Pow(2, 24));
            if(val > 0.6)
            {
                val -= 1.2;
            }

            return val;
        }


        
        /// <summary>
        /// If the port is closed, it is opened first and the write then goes ahead.
        /// </summary>
        public void SendCmd(byte[] data)
        {
            if (this.sc.com.IsOpen)
            {
                this.sc.com.Write(data, 0, data.Length);
            }
            else
            {
                this.sc.OpenPort();

                this.sc.com.Write(data, 0, data.Length);

            }
           
        }

        
    }
}
