// Stand-in for the three-axis vibration sensor, which can't be had here. It opens the other end
// of the socat pair from VibroMonitor, streams samples of a simulated vibration, answers the
// commands that VibroMonitor sends and keeps what they set. Usage: Sensor.exe PORT
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;

namespace Sensor
{
    internal static class Program
    {
        // One line at a time, no more than one every 50 ms: each tick of VibroMonitor discards
        // what came before and then reads one line.
        private const int SlotMs = 50;
        private const int ReplyDelayMs = 100;

        private static readonly object sync = new object();
        private static readonly Queue<byte[]> replies = new Queue<byte[]>();
        private static DateTime replyAfter;

        // Thresholds of x, y and z.
        private static readonly double[] thresholds = { 0.3, 0.3, 0.3 };
        // AppEUI, DevEUI and AppKey, by the letter of their command.
        private static readonly Dictionary<char, string> names = new Dictionary<char, string>
        {
            { 'A', "AppEUI" }, { 'D', "DevEUI" }, { 'K', "AppKey" }
        };
        private static readonly Dictionary<char, string> credentials = new Dictionary<char, string>
        {
            { 'A', "70B3D57ED0000001" }, { 'D', "0004A30B00000001" }, { 'K', "" }
        };

        private static void Main(string[] args)
        {
            var port = new SerialPort(args[0], 115200);
            port.Open();
            new Thread(() => Listen(port)) { IsBackground = true }.Start();

            var random = new Random();
            DateTime start = DateTime.Now;
            while (true)
            {
                byte[] line = null;
                lock (sync)
                {
                    if (replies.Count > 0 && DateTime.Now >= replyAfter)
                    {
                        line = replies.Dequeue();
                    }
                }
                if (line == null)
                {
                    // Each axis vibrates at its own frequency, with some noise.
                    double t = (DateTime.Now - start).TotalSeconds;
                    line = Frame('S', Counts(
                        0.25 * Math.Sin(2 * Math.PI * 1.3 * t) + 0.02 * (random.NextDouble() - 0.5),
                        0.15 * Math.Sin(2 * Math.PI * 0.7 * t + 1) + 0.02 * (random.NextDouble() - 0.5),
                        0.05 + 0.08 * Math.Sin(2 * Math.PI * 2.1 * t) + 0.02 * (random.NextDouble() - 0.5)), "\n");
                }
                port.Write(line, 0, line.Length);
                Thread.Sleep(SlotMs);
            }
        }

        /// <summary>
        /// Takes the commands: I asks for the report, T sets the thresholds, A, D and K the
        /// AppEUI, DevEUI and AppKey.
        /// </summary>
        private static void Listen(SerialPort port)
        {
            while (true)
            {
                char command = (char)port.ReadByte();
                switch (command)
                {
                    case 'I':
                        Console.WriteLine("received I");
                        Reply(Frame('I', Counts(thresholds), "\r\n"), Text('A', credentials['A']), Text('D', credentials['D']));
                        break;

                    case 'T':
                        // z, y, x, each a 24-bit count, most significant byte first.
                        for (int axis = 2; axis >= 0; axis--)
                        {
                            int count = (port.ReadByte() << 16) + (port.ReadByte() << 8) + port.ReadByte();
                            thresholds[axis] = count * 1.2 / (1 << 24);
                        }
                        string set = string.Format("thresholds x={0} y={1} z={2}", thresholds[0], thresholds[1], thresholds[2]);
                        Console.WriteLine("received T: " + set);
                        Reply(Text('[', set + " set"));
                        break;

                    case 'A':
                    case 'D':
                    case 'K':
                        credentials[command] = ReadText(port);
                        string credential = names[command] + " " + credentials[command];
                        Console.WriteLine("received " + credential);
                        Reply(Text('[', credential + " set"));
                        break;

                    default:
                        Console.WriteLine("received unknown byte " + (int)command);
                        break;
                }
            }
        }

        // The text of a credential runs up to '-'.
        private static string ReadText(SerialPort port)
        {
            var text = new StringBuilder();
            for (int b = port.ReadByte(); b != '-'; b = port.ReadByte())
            {
                text.Append((char)b);
            }
            return text.ToString();
        }

        // The reply's lines take the next slots, the first no sooner than 100 ms from now.
        private static void Reply(params byte[][] lines)
        {
            lock (sync)
            {
                replyAfter = DateTime.Now.AddMilliseconds(ReplyDelayMs);
                foreach (byte[] line in lines)
                {
                    replies.Enqueue(line);
                }
            }
        }

        // Each value as a 24-bit count of 1.2 / 2^24, a negative one taken modulo 2^24.
        private static int[] Counts(params double[] values)
        {
            return values.Select(v => (int)Math.Round(v * (1 << 24) / 1.2) & 0xFFFFFF).ToArray();
        }

        private static byte[] Frame(char tag, int[] counts, string end)
        {
            var frame = new List<byte> { (byte)tag };
            foreach (int count in counts)
            {
                frame.AddRange(new[] { (byte)(count >> 16), (byte)(count >> 8), (byte)count });
            }
            frame.AddRange(Encoding.ASCII.GetBytes(end));
            return frame.ToArray();
        }

        private static byte[] Text(char tag, string text)
        {
            return Encoding.ASCII.GetBytes(tag + text + "\r\n");
        }
    }
}
