/*
 * Tests the VibroMonitor window, with a pseudo-terminal pair standing between the window and a
 * fake sensor. StartTests runs the assembly's entry point on its own STA thread and reads the
 * window's layout through Invoke. JobTests starts socat, shows a form and points it at one end,
 * then fetches the private timer. Each test clicks buttons, fires single ticks by reflection while
 * a background task feeds frames, and reads the bytes the window wrote. Parallel runs are disabled
 * because one test swaps Console.Out and StartTests searches Application.OpenForms, where a
 * JobTests form could also show up.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;
using Timer = System.Windows.Forms.Timer;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VibroMonitor.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainOpensTheWindow()
        {
            // Windows Forms needs a single-threaded apartment, so the entry point runs on a thread
            // set to STA before Start.
            var main = new Thread(() => typeof(VibroMonitor).Assembly.EntryPoint.Invoke(null, null));
            main.SetApartmentState(ApartmentState.STA);
            main.Start();
            // The window counts as open once its Load handler has made the unit.
            FieldInfo unit = typeof(VibroMonitor).GetField("unit", BindingFlags.NonPublic | BindingFlags.Instance);
            Form form = null;
            // Polls about 10 s at most (100 × 100 ms); the unit field is read through Invoke
            // because the form belongs to the other thread.
            for (int i = 0; i < 100 && !(form != null && (bool)form.Invoke(new Func<bool>(() => unit.GetValue(form) != null))); i++)
            {
                Thread.Sleep(100);
                form = Application.OpenForms.OfType<VibroMonitor>().FirstOrDefault();
            }
            Assert.NotNull(form);

            // The expected string below lists the areas AccX, AccY and AccZ, then the series in
            // the order AccX, AccZ, AccY, each in its own area.
            var seen = (string)form.Invoke(new Func<string>(() =>
            {
                var chart = (Chart)form.Controls.Find("vibroChart", true)[0];
                string Text(string name) => form.Controls.Find(name, true)[0].Text;
                return string.Join("|", chart.ChartAreas.Select(a => a.Name)) + " " +
                    string.Join("|", chart.Series.Select(s => s.Name + ":" + s.ChartArea)) + " " +
                    chart.Legends[0].Docking + " " + Text("appKeyBox") + " " + Text("comTextBox") + " " +
                    Text("ConnectBtn") + " " + Text("setThresholdBtn") + " " + Text("ClearChartBtn");
            }));
            form.Invoke(new Action(form.Close));

            // Closing the form has to let the entry point return; the test waits up to 5 s for
            // that thread.
            Assert.True(main.Join(5000));
            Assert.Equal("AccX|AccY|AccZ AccX:AccX|AccZ:AccZ|AccY:AccY Bottom <APP_KEY> COM10 Connect Set threshold Clear Chart", seen);
        }
    }

    /// <summary>
    /// The window as Program shows it, its port at one end of a socat pair and the test at the
    /// other, writing the sensor's frames and reading what the window sends.
    /// </summary>
    public class JobTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own directory, so the socat links of different tests never
        /// share a path.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "vibro-" + Guid.NewGuid().ToString("N"));
        private readonly Process socat;
        private readonly SerialPort sensor;
        private readonly VibroMonitor form = new VibroMonitor();
        private readonly Timer timer;
        private readonly Chart chart;

        public JobTests()
        {
            Directory.CreateDirectory(dir);
            // The raw, echo-free pseudo-terminals pass bytes through unchanged; the window gets
            // the "program" end and the test keeps the "sensor" end.
            socat = Process.Start("socat", $"pty,raw,echo=0,link={dir}/program pty,raw,echo=0,link={dir}/sensor");
            // Waits up to 5 s (50 × 100 ms) for socat to create both links.
            for (int i = 0; i < 50 && !(File.Exists(dir + "/program") && File.Exists(dir + "/sensor")); i++)
            {
                Thread.Sleep(100);
            }
            // With ReadTimeout at 5000, Sent throws instead of hanging when the window writes
            // fewer bytes than expected.
            sensor = new SerialPort(dir + "/sensor", 115200) { ReadTimeout = 5000 };
            sensor.Open();

            form.Show();
            timer = (Timer)typeof(VibroMonitor).GetField("timer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            chart = Find<Chart>("vibroChart");
            // The port path must be set before any test clicks Connect.
            Find<TextBox>("comTextBox").Text = dir + "/program";
        }

        public void Dispose()
        {
            form.Dispose();
            sensor.Close();
            socat.Kill();
            // The directory is deleted only after socat is killed, and the links go with it.
            Directory.Delete(dir, true);
        }

        private T Find<T>(string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        private void Click(string name)
        {
            Find<Button>(name).PerformClick();
        }

        /// <summary>
        /// Reads exactly count bytes one at a time; each read can wait up to the 5 s timeout.
        /// </summary>
        private byte[] Sent(int count)
        {
            var bytes = new byte[count];
            for (int i = 0; i < count; i++)
            {
                bytes[i] = (byte)sensor.ReadByte();
            }
            return bytes;
        }

        private void Connect()
        {
            Click("ConnectBtn");
            // Taking the 'I' here leaves later Sent calls to see only the bytes their own test
            // causes.
            Assert.Equal(new[] { (byte)'I' }, Sent(1));
        }

        // One tick of the window's timer. The tick first discards unread input, so the frame is
        // written again and again until the tick has read it.
        private void Tick(params byte[] frame)
        {
            // Cancelling tells the writer that the tick has returned; the writer also stops on its
            // own after 500 writes (about 10 s).
            var taken = new CancellationTokenSource();
            Task writer = Task.Run(() =>
            {
                for (int i = 0; i < 500 && !taken.IsCancellationRequested; i++)
                {
                    sensor.Write(frame, 0, frame.Length);
                    Thread.Sleep(20);
                }
            });
            // OnTick is protected, so it is invoked by reflection; it raises Tick on this thread
            // and returns when the handler does.
            typeof(Timer).GetMethod("OnTick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(timer, new object[] { EventArgs.Empty });
            taken.Cancel();
            // Waiting here keeps this writer from overlapping the writer of the next Tick.
            writer.Wait();
        }

        private static byte[] Line(string text)
        {
            return Encoding.ASCII.GetBytes(text + "\r\n");
        }

        private string Readouts()
        {
            // The order is latest x, maximum x, latest y, maximum y, latest z, maximum z.
            return string.Join(" ", new[] { "xLblData", "MaxXLbl", "yLblData", "MaxYLbl", "zLblData", "MaxZLbl" }.Select(n => Find<Label>(n).Text));
        }

        [Fact]
        public void ConnectSendsIAndStartsTheTimerDisconnectStopsIt()
        {
            Connect();
            Assert.True(timer.Enabled);
            Assert.Equal(20, timer.Interval);
            Assert.Equal("Disconnect", Find<Button>("ConnectBtn").Text);

            Click("ConnectBtn");
            Assert.False(timer.Enabled);
            Assert.Equal("Connect", Find<Button>("ConnectBtn").Text);
        }

        [Fact]
        public void SampleShowsLatestAndMaximalValuesAndAddsOnePointPerSeries()
        {
            Connect();
            // x = 0x400000 is 0.3; y = 0xC00000 folds to -0.3; z = 0x200000 is 0.15.
            Tick((byte)'S', 0x40, 0, 0, 0xC0, 0, 0, 0x20, 0, 0, 10);

            // The y maximum stays 0 while the only y value is negative.
            Assert.Equal("0.3 0.3 -0.3 0 0.15 0.15", Readouts());
            // Rounding to 9 places absorbs the floating error of count × 1.2 / 2^24.
            Assert.Equal(new[] { 0.3, -0.3, 0.15 }, new[] { "AccX", "AccY", "AccZ" }.Select(s => Math.Round(chart.Series[s].Points.Single(), 9)));
        }

        [Fact]
        public void TickWithoutAWholeFrameAddsNoValueButTheChartStillGainsAPoint()
        {
            Connect();
            // z has only two bytes before the line feed, so this frame is one byte short.
            Tick((byte)'S', 0x40, 0, 0, 0x40, 0, 0, 0x40, 0, 10);
            // The tail of a cut frame, led by the threshold tag, is dropped as well.
            Tick((byte)'I', 0x40, 0, 10);
            // A silent sensor: the tick ends by itself, before a line feed sent after 5 s would.
            var watch = Stopwatch.StartNew();
            // The one-shot timer writes a line feed after 5 s, and Tick() with no frame writes
            // nothing; a tick that waited for a line would take 5 s and fail the range check.
            using (new System.Threading.Timer(_ => sensor.Write(new byte[] { 10 }, 0, 1), null, 5000, Timeout.Infinite))
            {
                Tick();
            }
            Assert.InRange(watch.ElapsedMilliseconds, 0, 4999);

            Assert.Equal("0 0 0 0 0 0", Readouts());
            Assert.Equal("", Find<TextBox>("thresholdXbox").Text);
            // Three ticks give three points, even though none of them carried a whole frame.
            Assert.Equal(3, chart.Series["AccX"].Points.Count);
        }

        [Fact]
        public void ValuesAndPointsAreCappedAtAHundred()
        {
            Connect();
            Tick((byte)'S', 0x40, 0, 0, 0x40, 0, 0, 0x40, 0, 0, 10);
            // One sample at 0.3 and then 100 at 0.15 make 101 in all, one more than the cap.
            for (int i = 0; i < 100; i++)
            {
                Tick((byte)'S', 0x20, 0, 0, 0x20, 0, 0, 0x20, 0, 0, 10);
            }

            // The first sample's 0.3 has left the last hundred values.
            Assert.Equal("0.15 0.15 0.15 0.15 0.15 0.15", Readouts());
            Assert.All(chart.Series, s => Assert.Equal(100, s.Points.Count));
        }

        [Fact]
        public void ReportFillsTheBoxesOnceAndPrintsTheLog()
        {
            Connect();
            // The counts 0x400000, 0x200000 and 0x100000 are 2^22, 2^21 and 2^20, so × 1.2 / 2^24
            // they give 0.3, 0.15 and 0.075; the frame ends with CR LF.
            Tick((byte)'I', 0x40, 0, 0, 0x20, 0, 0, 0x10, 0, 0, 13, 10);
            Tick(Line("A0011223344556677"));
            Tick(Line("D8899AABBCCDDEEFF"));
            var console = new StringWriter();
            TextWriter stdout = Console.Out;
            // Only the line tagged '[' is expected on the console during this tick.
            Console.SetOut(console);
            try
            {
                Tick(Line("[thresholds set"));
            }
            finally
            {
                Console.SetOut(stdout);
            }

            Assert.Equal("0.3 0.15 0.075", string.Join(" ", Find<TextBox>("thresholdXbox").Text, Find<TextBox>("thresholdYbox").Text, Find<TextBox>("thresholdZbox").Text));
            Assert.Equal("0011223344556677", Find<TextBox>("appEuiBox").Text);
            Assert.Equal("8899AABBCCDDEEFF", Find<TextBox>("devEuiBox").Text);
            Assert.Equal("[thresholds set" + Environment.NewLine, console.ToString());

            // Later edits are kept.
            Find<TextBox>("thresholdXbox").Text = "0.5";
            Find<TextBox>("appEuiBox").Text = "edited";
            Tick((byte)'S', 0x40, 0, 0, 0x40, 0, 0, 0x40, 0, 0, 10);
            Assert.Equal("0.5", Find<TextBox>("thresholdXbox").Text);
            Assert.Equal("edited", Find<TextBox>("appEuiBox").Text);
        }

        [Fact]
        public void SetThresholdSendsTThenZYXAsBigEndianCounts()
        {
            Connect();
            Find<TextBox>("thresholdXbox").Text = "0.3";
            Find<TextBox>("thresholdYbox").Text = "0.15";
            Find<TextBox>("thresholdZbox").Text = "0.4";
            Click("setThresholdBtn");

            // 0.4 × 2^24 / 1.2 = 2^24 / 3 ≈ 5592405.33, which rounds to 0x555555; z goes first,
            // then y (0x200000), then x (0x400000).
            Assert.Equal(new byte[] { (byte)'T', 0x55, 0x55, 0x55, 0x20, 0, 0, 0x40, 0, 0 }, Sent(10));
        }

        [Fact]
        public void SetCredentialsSendLetterTextAndDash()
        {
            Connect();
            Find<TextBox>("appEuiBox").Text = "0011223344556677";
            Find<TextBox>("devEuiBox").Text = "8899AABBCCDDEEFF";
            Click("SetAppEuiBTN");
            Click("setDevEuiBtn");
            // The AppKey box still holds its initial text, the one that StartTests checks.
            Click("setAppKeyBtn");

            // 47 bytes = 3 letters + 16 + 16 + 9 characters of text + 3 dashes.
            Assert.Equal("A0011223344556677-D8899AABBCCDDEEFF-K<APP_KEY>-", Encoding.ASCII.GetString(Sent(47)));
        }

        [Fact]
        public void ClearChartEmptiesTheSeries()
        {
            Connect();
            Tick((byte)'S', 0x40, 0, 0, 0x40, 0, 0, 0x40, 0, 0, 10);
            Click("ClearChartBtn");

            // A sample is ticked in first, so the series have points that the clear must remove.
            Assert.All(chart.Series, s => Assert.Empty(s.Points));
        }
    }
}
