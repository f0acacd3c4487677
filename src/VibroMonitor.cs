/*
 * Main window of a device monitor, driving a UnitControl created on Load. Connect hands the port
 * name to the unit, sends the byte 'I' and starts a 20 ms timer. Each tick redraws the chart,
 * shows the latest and maximal value of three channels, and copies any thresholds or EUIs the unit
 * has received into the edit boxes. The set buttons turn box text into byte commands for the unit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Data;
using System.Drawing;

namespace VibroMonitor
{
	public class VibroMonitor : Form
	{
		private UnitControl unit;
		private Chart vibroChart;
		private TextBox appEuiBox;
		private TextBox devEuiBox;
		private TextBox appKeyBox;
		private Label AppEuiLbl;
		private Label DevEuiLbl;
		private Label AppKeyLbl;
		private Button setAppKeyBtn;
		private GroupBox credentialGroup;
		private GroupBox thresholdGroup;
		private Button setThresholdBtn;
		private Label thresholdZlabel;
		private Label thresholdYlabel;
		private Label thresholdXlabel;
		private TextBox thresholdZbox;
		private TextBox thresholdYbox;
		private TextBox thresholdXbox;
		private Timer timer;
		private Label xLbl;
		private Label yLbl;
		private Label zLbl;
		private Label xLblData;
		private Label yLblData;
		private Label zLblData;
		private Label MaxXCaptionLbl;
		private Label MaxYCaptionLbl;
		private Label MaxZCaptionLbl;
		private Label MaxXLbl;
		private Label MaxYLbl;
		private Label MaxZLbl;
		private GroupBox InfoBoxGroup;
		private Label comPortLbl;
		private GroupBox communicationGroup;
		private Button ConnectBtn;
		private TextBox comTextBox;
		private Button ClearChartBtn;
		private Button SetAppEuiBTN;
		private Button setDevEuiBtn;
		private bool initFlag = false;
		private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Запуск монитора
        /// </summary>
        public VibroMonitor()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Записывает пороговые знчаения в датчик
		/// </summary>
		private void SetThresholdBtn_Click(object sender, EventArgs e)
		{
			// Nothing is sent while a box is empty or holds no number, as at startup.
			if (!double.TryParse(thresholdXbox.Text, out double threshold_x) || !double.TryParse(thresholdYbox.Text, out double threshold_y) ||
				!double.TryParse(thresholdZbox.Text, out double threshold_z))
			{
				return;
			}

			List<byte> cmd = new List<byte>();

			// Scales by 2^24/1.2 and rounds; Convert.ToInt32 throws outside int range. Example:
			// 0.6 × 16777216 / 1.2 = 8388608, written by BitConverter as 00 00 80 00 on a
			// little-endian machine.
			int threshold_x_LSB = Convert.ToInt32(Math.Round(threshold_x * Math.Pow(2, 24) / 1.2));
            cmd.AddRange(BitConverter.GetBytes(threshold_x_LSB));

			int threshold_y_LSB = Convert.ToInt32(Math.Round(threshold_y * Math.Pow(2, 24) / 1.2));
			cmd.AddRange(BitConverter.GetBytes(threshold_y_LSB));

			int threshold_z_LSB = Convert.ToInt32(Math.Round(threshold_z * Math.Pow(2, 24) / 1.2));
			cmd.AddRange(BitConverter.GetBytes(threshold_z_LSB));

			// Each removal drops one value's top byte: after index 3 goes, y's top byte sits at 6,
			// then z's at 9, leaving the low three bytes of x, y and z.
			cmd.RemoveAt(3);
			cmd.RemoveAt(6);
			cmd.RemoveAt(9);

			cmd.Add(Convert.ToByte('T'));

			// Reversal puts 'T' first, then z, y, x, each most significant byte first; for x = 0.6
			// the last three bytes are 80 00 00.
			cmd.Reverse();

			unit.SendCmd(cmd.ToArray());
		}

		/// <summary>
		/// Отсылка данных в графический интерфейс по таймеру
		/// </summary>
		private void timer_Tick(object sender, EventArgs e)
		{
			unit.ChartUpdate(vibroChart);

            xLblData.Text = unit.Channel_0.LastOrDefault().ToString();
			MaxXLbl.Text = unit.GetMax('0').ToString();
			yLblData.Text = unit.Channel_1.LastOrDefault().ToString();
			MaxYLbl.Text = unit.GetMax('1').ToString();
			zLblData.Text = unit.Channel_2.LastOrDefault().ToString();
			MaxZLbl.Text = unit.GetMax('2').ToString();

			// A nonzero x marks newly read thresholds; they are copied once and zeroed so later
			// ticks keep what the user types. Readings with x equal to zero are not shown.
			if (unit.threshold_x != 0)
			{
				thresholdXbox.Text = unit.threshold_x.ToString();
				thresholdYbox.Text = unit.threshold_y.ToString();
				thresholdZbox.Text = unit.threshold_z.ToString();
				unit.threshold_x = 0;
				unit.threshold_y = 0;
				unit.threshold_z = 0;
            }

			// Null means nothing new; clearing after copying keeps user edits, as with thresholds.
			if (unit.AppEUI != null)
			{
				appEuiBox.Text = unit.AppEUI;
				unit.AppEUI = null;
			}

			if (unit.DevEUI != null)
			{
				devEuiBox.Text = unit.DevEUI;
				unit.DevEUI = null;
			}
		}

		/// <summary>
		/// Создание контроллера устройства и заполнение AppKey
		/// </summary>
		private void VibroMonitor_Load(object sender, EventArgs e)
		{
			unit = new UnitControl();

			appKeyBox.Text = "<APP_KEY>";
		}

		/// <summary>
		/// Установка связи с устройство через COM порт
		/// </summary>
		private void ConnectBtn_Click(object sender, EventArgs e)
		{
			// The caption holds the connection state. Disconnect only stops the timer; nothing
			// here closes the port.
			if (ConnectBtn.Text == "Connect")
			{
				unit.SetPort = comTextBox.Text;

				List<byte> cmd = new List<byte>();
				cmd.Add(Convert.ToByte('I'));

				unit.SendCmd(cmd.ToArray());
				timer.Start();
				ConnectBtn.Text = "Disconnect";
			}
			else
			{
				timer.Stop();
				ConnectBtn.Text = "Connect";
			}
		}

		private void ClearChartBtn_Click(object sender, EventArgs e)
		{
			// Names must match the series built in InitializeComponent; an unknown name throws.
			vibroChart.Series["AccX"].Points.Clear();
			vibroChart.Series["AccY"].Points.Clear();
			vibroChart.Series["AccZ"].Points.Clear();
		}

		private void setDevEuiBtn_Click(object sender, EventArgs e)
		{

			// Commands are a prefix letter, the box text and a '-' terminator, one byte per char:
			// "01" becomes 68 48 49 45. Convert.ToByte throws on chars above 255.
			var devStr = new List<char>();
			devStr.Add('D');
			devStr.AddRange(devEuiBox.Text);
			devStr.Add('-');

			List<byte> cmd = new List<byte>();
			foreach (var i in devStr)
			{
				cmd.Add(Convert.ToByte(i));
			}

			unit.SendCmd(cmd.ToArray());
		}

		private void SetAppEuiBTN_Click(object sender, EventArgs e)
		{
			var appEuiStr = new List<char>();
			appEuiStr.Add('A');
            appEuiStr.AddRange(appEuiBox.Text);
			appEuiStr.Add('-');

			List<byte> cmd = new List<byte>();
			foreach (var i in appEuiStr)
			{
				cmd.Add(Convert.ToByte(i));
			}

			unit.SendCmd(cmd.ToArray());
		}

		private void SetAppKeyBtn_Click(object sender, EventArgs e)
		{
			var appKeyStr = new List<char>();
			appKeyStr.Add('K');
			appKeyStr.AddRange(appKeyBox.Text);
			appKeyStr.Add('-');

			List<byte> cmd = new List<byte>();
			foreach (var i in appKeyStr)
			{
				cmd.Add(Convert.ToByte(i));
			}

			unit.SendCmd(cmd.ToArray());
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				// The container owns the timer, so this releases it; controls go with the base
				// form.
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Each of the three chart areas carries one spline series of the same name.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			ChartArea chartAreaX = new ChartArea();
			ChartArea chartAreaY = new ChartArea();
			ChartArea chartAreaZ = new ChartArea();
			Legend legend = new Legend();
			Series seriesX = new Series();
			Series seriesZ = new Series();
			Series seriesY = new Series();
			vibroChart = new Chart();
			appEuiBox = new TextBox();
			devEuiBox = new TextBox();
			appKeyBox = new TextBox();
			AppEuiLbl = new Label();
			DevEuiLbl = new Label();
			AppKeyLbl = new Label();
			setAppKeyBtn = new Button();
			credentialGroup = new GroupBox();
			SetAppEuiBTN = new Button();
			setDevEuiBtn = new Button();
			thresholdGroup = new GroupBox();
			setThresholdBtn = new Button();
			thresholdZlabel = new Label();
			thresholdYlabel = new Label();
			thresholdXlabel = new Label();
			thresholdZbox = new TextBox();
			thresholdYbox = new TextBox();
			thresholdXbox = new TextBox();
			timer = new Timer(components);
			xLbl = new Label();
			yLbl = new Label();
			zLbl = new Label();
			xLblData = new Label();
			yLblData = new Label();
			zLblData = new Label();
			MaxXCaptionLbl = new Label();
			MaxYCaptionLbl = new Label();
			MaxZCaptionLbl = new Label();
			MaxXLbl = new Label();
			MaxYLbl = new Label();
			MaxZLbl = new Label();
			InfoBoxGroup = new GroupBox();
			comPortLbl = new Label();
			communicationGroup = new GroupBox();
			comTextBox = new TextBox();
			ConnectBtn = new Button();
			ClearChartBtn = new Button();
			((System.ComponentModel.ISupportInitialize)vibroChart).BeginInit();
			credentialGroup.SuspendLayout();
			thresholdGroup.SuspendLayout();
			InfoBoxGroup.SuspendLayout();
			communicationGroup.SuspendLayout();
			SuspendLayout();

			// vibroChart
			chartAreaX.Name = "AccX";
			chartAreaY.Name = "AccY";
			chartAreaZ.Name = "AccZ";
			vibroChart.ChartAreas.Add(chartAreaX);
			vibroChart.ChartAreas.Add(chartAreaY);
			vibroChart.ChartAreas.Add(chartAreaZ);
			legend.Docking = Docking.Bottom;
			legend.Name = "Legend1";
			vibroChart.Legends.Add(legend);
			vibroChart.Location = new Point(0, 0);
			vibroChart.Name = "vibroChart";
			seriesX.ChartArea = "AccX";
			seriesX.ChartType = SeriesChartType.Spline;
			seriesX.Legend = "Legend1";
			seriesX.Name = "AccX";
			seriesZ.ChartArea = "AccZ";
			seriesZ.ChartType = SeriesChartType.Spline;
			seriesZ.Legend = "Legend1";
			seriesZ.Name = "AccZ";
			seriesY.ChartArea = "AccY";
			seriesY.ChartType = SeriesChartType.Spline;
			seriesY.Legend = "Legend1";
			seriesY.Name = "AccY";
			vibroChart.Series.Add(seriesX);
			vibroChart.Series.Add(seriesZ);
			vibroChart.Series.Add(seriesY);
			vibroChart.Size = new Size(1009, 669);
			vibroChart.TabIndex = 0;
			vibroChart.Text = "Vibration";

			// appEuiBox
			appEuiBox.Location = new Point(72, 15);
			appEuiBox.Name = "appEuiBox";
			appEuiBox.Size = new Size(175, 22);
			appEuiBox.TabIndex = 1;

			// devEuiBox
			devEuiBox.Location = new Point(72, 43);
			devEuiBox.Name = "devEuiBox";
			devEuiBox.Size = new Size(175, 22);
			devEuiBox.TabIndex = 2;

			// appKeyBox
			appKeyBox.Location = new Point(72, 71);
			appKeyBox.Name = "appKeyBox";
			appKeyBox.Size = new Size(175, 22);
			appKeyBox.TabIndex = 3;

			// AppEuiLbl
			AppEuiLbl.AutoSize = true;
			AppEuiLbl.Location = new Point(9, 18);
			AppEuiLbl.Name = "AppEuiLbl";
			AppEuiLbl.Size = new Size(55, 17);
			AppEuiLbl.TabIndex = 4;
			AppEuiLbl.Text = "AppEUI";

			// DevEuiLbl
			DevEuiLbl.AutoSize = true;
			DevEuiLbl.Location = new Point(9, 46);
			DevEuiLbl.Name = "DevEuiLbl";
			DevEuiLbl.Size = new Size(55, 17);
			DevEuiLbl.TabIndex = 5;
			DevEuiLbl.Text = "DevEUI";

			// AppKeyLbl
			AppKeyLbl.AutoSize = true;
			AppKeyLbl.Location = new Point(9, 74);
			AppKeyLbl.Name = "AppKeyLbl";
			AppKeyLbl.Size = new Size(57, 17);
			AppKeyLbl.TabIndex = 6;
			AppKeyLbl.Text = "AppKey";

			// setAppKeyBtn
			setAppKeyBtn.Location = new Point(253, 71);
			setAppKeyBtn.Name = "setAppKeyBtn";
			setAppKeyBtn.Size = new Size(175, 24);
			setAppKeyBtn.TabIndex = 7;
			setAppKeyBtn.Text = "Set AppKey";
			setAppKeyBtn.UseVisualStyleBackColor = true;
			setAppKeyBtn.Click += new EventHandler(SetAppKeyBtn_Click);

			// credentialGroup
			credentialGroup.Controls.Add(SetAppEuiBTN);
			credentialGroup.Controls.Add(setDevEuiBtn);
			credentialGroup.Controls.Add(DevEuiLbl);
			credentialGroup.Controls.Add(setAppKeyBtn);
			credentialGroup.Controls.Add(appEuiBox);
			credentialGroup.Controls.Add(AppKeyLbl);
			credentialGroup.Controls.Add(devEuiBox);
			credentialGroup.Controls.Add(appKeyBox);
			credentialGroup.Controls.Add(AppEuiLbl);
			credentialGroup.Location = new Point(561, 747);
			credentialGroup.Name = "credentialGroup";
			credentialGroup.Size = new Size(436, 103);
			credentialGroup.TabIndex = 8;
			credentialGroup.TabStop = false;

			// SetAppEuiBTN
			SetAppEuiBTN.Location = new Point(253, 15);
			SetAppEuiBTN.Name = "SetAppEuiBTN";
			SetAppEuiBTN.Size = new Size(175, 24);
			SetAppEuiBTN.TabIndex = 9;
			SetAppEuiBTN.Text = "Set AppEUI";
			SetAppEuiBTN.UseVisualStyleBackColor = true;
			SetAppEuiBTN.Click += new EventHandler(SetAppEuiBTN_Click);

			// setDevEuiBtn
			setDevEuiBtn.Location = new Point(253, 43);
			setDevEuiBtn.Name = "setDevEuiBtn";
			setDevEuiBtn.Size = new Size(175, 24);
			setDevEuiBtn.TabIndex = 8;
			setDevEuiBtn.Text = "Set DevEUI";
			setDevEuiBtn.UseVisualStyleBackColor = true;
			setDevEuiBtn.Click += new EventHandler(setDevEuiBtn_Click);

			// thresholdGroup
			thresholdGroup.Controls.Add(setThresholdBtn);
			thresholdGroup.Controls.Add(thresholdZlabel);
			thresholdGroup.Controls.Add(thresholdYlabel);
			thresholdGroup.Controls.Add(thresholdXlabel);
			thresholdGroup.Controls.Add(thresholdZbox);
			thresholdGroup.Controls.Add(thresholdYbox);
			thresholdGroup.Controls.Add(thresholdXbox);
			thresholdGroup.Location = new Point(561, 675);
			thresholdGroup.Name = "thresholdGroup";
			thresholdGroup.Size = new Size(436, 66);
			thresholdGroup.TabIndex = 9;
			thresholdGroup.TabStop = false;

			// setThresholdBtn
			setThresholdBtn.Location = new Point(253, 23);
			setThresholdBtn.Name = "setThresholdBtn";
			setThresholdBtn.Size = new Size(175, 24);
			setThresholdBtn.TabIndex = 13;
			setThresholdBtn.Text = "Set threshold";
			setThresholdBtn.UseVisualStyleBackColor = true;
			setThresholdBtn.Click += new EventHandler(SetThresholdBtn_Click);

			// thresholdZlabel
			thresholdZlabel.AutoSize = true;
			thresholdZlabel.Location = new Point(171, 27);
			thresholdZlabel.Name = "thresholdZlabel";
			thresholdZlabel.Size = new Size(19, 17);
			thresholdZlabel.TabIndex = 12;
			thresholdZlabel.Text = "z:";

			// thresholdYlabel
			thresholdYlabel.AutoSize = true;
			thresholdYlabel.Location = new Point(87, 27);
			thresholdYlabel.Name = "thresholdYlabel";
			thresholdYlabel.Size = new Size(19, 17);
			thresholdYlabel.TabIndex = 10;
			thresholdYlabel.Text = "y:";

			// thresholdXlabel
			thresholdXlabel.AutoSize = true;
			thresholdXlabel.Location = new Point(6, 27);
			thresholdXlabel.Name = "thresholdXlabel";
			thresholdXlabel.Size = new Size(18, 17);
			thresholdXlabel.TabIndex = 11;
			thresholdXlabel.Text = "x:";

			// thresholdZbox
			thresholdZbox.Location = new Point(196, 24);
			thresholdZbox.Name = "thresholdZbox";
			thresholdZbox.Size = new Size(40, 22);
			thresholdZbox.TabIndex = 2;

			// thresholdYbox
			thresholdYbox.Location = new Point(112, 24);
			thresholdYbox.Name = "thresholdYbox";
			thresholdYbox.Size = new Size(42, 22);
			thresholdYbox.TabIndex = 1;

			// thresholdXbox
			thresholdXbox.Location = new Point(30, 24);
			thresholdXbox.Name = "thresholdXbox";
			thresholdXbox.Size = new Size(42, 22);
			thresholdXbox.TabIndex = 0;

			// timer
			timer.Interval = 20;
			timer.Tick += new EventHandler(timer_Tick);

			// xLbl
			xLbl.AutoSize = true;
			xLbl.Location = new Point(5, 9);
			xLbl.Name = "xLbl";
			xLbl.Size = new Size(18, 17);
			xLbl.TabIndex = 10;
			xLbl.Text = "x:";

			// yLbl
			yLbl.AutoSize = true;
			yLbl.Location = new Point(5, 27);
			yLbl.Name = "yLbl";
			yLbl.Size = new Size(19, 17);
			yLbl.TabIndex = 11;
			yLbl.Text = "y:";

			// zLbl
			zLbl.AutoSize = true;
			zLbl.Location = new Point(5, 44);
			zLbl.Name = "zLbl";
			zLbl.Size = new Size(19, 17);
			zLbl.TabIndex = 12;
			zLbl.Text = "z:";

			// xLblData
			xLblData.AutoSize = true;
			xLblData.Location = new Point(29, 9);
			xLblData.Name = "xLblData";
			xLblData.Size = new Size(46, 17);
			xLblData.TabIndex = 13;
			xLblData.Text = "label2";

			// yLblData
			yLblData.AutoSize = true;
			yLblData.Location = new Point(29, 27);
			yLblData.Name = "yLblData";
			yLblData.Size = new Size(46, 17);
			yLblData.TabIndex = 14;
			yLblData.Text = "label2";

			// zLblData
			zLblData.AutoSize = true;
			zLblData.Location = new Point(30, 44);
			zLblData.Name = "zLblData";
			zLblData.Size = new Size(46, 17);
			zLblData.TabIndex = 15;
			zLblData.Text = "label2";

			// MaxXCaptionLbl
			MaxXCaptionLbl.AutoSize = true;
			MaxXCaptionLbl.Location = new Point(221, 9);
			MaxXCaptionLbl.Name = "MaxXCaptionLbl";
			MaxXCaptionLbl.Size = new Size(100, 17);
			MaxXCaptionLbl.TabIndex = 16;
			MaxXCaptionLbl.Text = "Maximal value:";

			// MaxYCaptionLbl
			MaxYCaptionLbl.AutoSize = true;
			MaxYCaptionLbl.Location = new Point(221, 27);
			MaxYCaptionLbl.Name = "MaxYCaptionLbl";
			MaxYCaptionLbl.Size = new Size(100, 17);
			MaxYCaptionLbl.TabIndex = 17;
			MaxYCaptionLbl.Text = "Maximal value:";

			// MaxZCaptionLbl
			MaxZCaptionLbl.AutoSize = true;
			MaxZCaptionLbl.Location = new Point(221, 44);
			MaxZCaptionLbl.Name = "MaxZCaptionLbl";
			MaxZCaptionLbl.Size = new Size(100, 17);
			MaxZCaptionLbl.TabIndex = 18;
			MaxZCaptionLbl.Text = "Maximal value:";

			// MaxXLbl
			MaxXLbl.AutoSize = true;
			MaxXLbl.Location = new Point(328, 9);
			MaxXLbl.Name = "MaxXLbl";
			MaxXLbl.Size = new Size(16, 17);
			MaxXLbl.TabIndex = 19;
			MaxXLbl.Text = "0";

			// MaxYLbl
			MaxYLbl.AutoSize = true;
			MaxYLbl.Location = new Point(328, 27);
			MaxYLbl.Name = "MaxYLbl";
			MaxYLbl.Size = new Size(16, 17);
			MaxYLbl.TabIndex = 20;
			MaxYLbl.Text = "0";

			// MaxZLbl
			MaxZLbl.AutoSize = true;
			MaxZLbl.Location = new Point(328, 44);
			MaxZLbl.Name = "MaxZLbl";
			MaxZLbl.Size = new Size(16, 17);
			MaxZLbl.TabIndex = 21;
			MaxZLbl.Text = "0";

			// InfoBoxGroup
			InfoBoxGroup.Controls.Add(xLbl);
			InfoBoxGroup.Controls.Add(MaxZLbl);
			InfoBoxGroup.Controls.Add(yLbl);
			InfoBoxGroup.Controls.Add(MaxYLbl);
			InfoBoxGroup.Controls.Add(zLbl);
			InfoBoxGroup.Controls.Add(MaxXLbl);
			InfoBoxGroup.Controls.Add(xLblData);
			InfoBoxGroup.Controls.Add(MaxZCaptionLbl);
			InfoBoxGroup.Controls.Add(yLblData);
			InfoBoxGroup.Controls.Add(MaxYCaptionLbl);
			InfoBoxGroup.Controls.Add(zLblData);
			InfoBoxGroup.Controls.Add(MaxXCaptionLbl);
			InfoBoxGroup.Location = new Point(12, 675);
			InfoBoxGroup.Name = "InfoBoxGroup";
			InfoBoxGroup.Size = new Size(543, 66);
			InfoBoxGroup.TabIndex = 22;
			InfoBoxGroup.TabStop = false;

			// comPortLbl
			comPortLbl.AutoSize = true;
			comPortLbl.Location = new Point(6, 18);
			comPortLbl.Name = "comPortLbl";
			comPortLbl.Size = new Size(46, 17);
			comPortLbl.TabIndex = 25;
			comPortLbl.Text = "Port:  ";

			// communicationGroup
			communicationGroup.Controls.Add(comTextBox);
			communicationGroup.Controls.Add(ConnectBtn);
			communicationGroup.Controls.Add(comPortLbl);
			communicationGroup.Location = new Point(12, 747);
			communicationGroup.Name = "communicationGroup";
			communicationGroup.Size = new Size(344, 100);
			communicationGroup.TabIndex = 27;
			communicationGroup.TabStop = false;

			// comTextBox
			comTextBox.Location = new Point(58, 14);
			comTextBox.Name = "comTextBox";
			comTextBox.Size = new Size(100, 22);
			comTextBox.TabIndex = 27;
			comTextBox.Text = "COM10";

			// ConnectBtn
			ConnectBtn.Location = new Point(224, 14);
			ConnectBtn.Name = "ConnectBtn";
			ConnectBtn.Size = new Size(113, 25);
			ConnectBtn.TabIndex = 26;
			ConnectBtn.Text = "Connect";
			ConnectBtn.UseVisualStyleBackColor = true;
			ConnectBtn.Click += new EventHandler(ConnectBtn_Click);

			// ClearChartBtn
			ClearChartBtn.Location = new Point(362, 761);
			ClearChartBtn.Name = "ClearChartBtn";
			ClearChartBtn.Size = new Size(193, 25);
			ClearChartBtn.TabIndex = 28;
			ClearChartBtn.Text = "Clear Chart";
			ClearChartBtn.UseVisualStyleBackColor = true;
			ClearChartBtn.Click += new EventHandler(ClearChartBtn_Click);

			// VibroMonitor
			AutoScaleDimensions = new SizeF(8f, 16f);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(1009, 859);
			Controls.Add(ClearChartBtn);
			Controls.Add(communicationGroup);
			Controls.Add(InfoBoxGroup);
			Controls.Add(thresholdGroup);
			Controls.Add(credentialGroup);
			Controls.Add(vibroChart);
			Name = "VibroMonitor";
			Text = "VibroMonitor";
			Load += new EventHandler(VibroMonitor_Load);
			((System.ComponentModel.ISupportInitialize)vibroChart).EndInit();
			credentialGroup.ResumeLayout(false);
			credentialGroup.PerformLayout();
			thresholdGroup.ResumeLayout(false);
			thresholdGroup.PerformLayout();
			InfoBoxGroup.ResumeLayout(false);
			InfoBoxGroup.PerformLayout();
			communicationGroup.ResumeLayout(false);
			communicationGroup.PerformLayout();
			ResumeLayout(false);
		}
	}
}
