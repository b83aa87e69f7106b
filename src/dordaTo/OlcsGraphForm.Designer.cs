namespace dordaTo
{
    partial class OlcsGraphForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeManaged();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }


        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        public void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series3 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series4 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Title title1 = new System.Windows.Forms.DataVisualization.Charting.Title();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.graph_tabPage = new System.Windows.Forms.TabPage();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.graph1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.tableLayoutPanel_bottom = new System.Windows.Forms.TableLayoutPanel();
            this.data_source_comboBox = new System.Windows.Forms.ComboBox();
            this.win_explore_button = new System.Windows.Forms.Button();
            this.raw_data_textbox = new System.Windows.Forms.TextBox();
            this.serial_port_button = new System.Windows.Forms.Button();
            this.status_log_button = new System.Windows.Forms.Button();
            this.run_stop_button = new System.Windows.Forms.Button();
            this.comment_textBox = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.progressbar = new System.Windows.Forms.ProgressBar();
            this.spring_position_label = new System.Windows.Forms.Label();
            this.panel_right = new System.Windows.Forms.Panel();
            this.tableLayoutPanel_right = new System.Windows.Forms.TableLayoutPanel();
            this.defaults_button = new System.Windows.Forms.Button();
            this.trip_graph_y_textBox = new System.Windows.Forms.RichTextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.trip_time_textBox = new System.Windows.Forms.RichTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.trip_level_textBox = new System.Windows.Forms.RichTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.filter_parameter1_textBox = new System.Windows.Forms.RichTextBox();
            this.filter_parameter2_label = new System.Windows.Forms.Label();
            this.filter_parameter1_label = new System.Windows.Forms.Label();
            this.filter_type_comboBox = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.input_channel_comboBox = new System.Windows.Forms.ComboBox();
            this.filter_parameter2_textBox = new System.Windows.Forms.RichTextBox();
            this.filter_enable_checkBox = new System.Windows.Forms.CheckBox();
            this.tools_tabPage = new System.Windows.Forms.TabPage();
            this.tools_tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.svn_linkLabel = new System.Windows.Forms.LinkLabel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tabControl1.SuspendLayout();
            this.graph_tabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.graph1)).BeginInit();
            this.tableLayoutPanel_bottom.SuspendLayout();
            this.panel_right.SuspendLayout();
            this.tableLayoutPanel_right.SuspendLayout();
            this.tools_tabPage.SuspendLayout();
            this.tools_tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.graph_tabPage);
            this.tabControl1.Controls.Add(this.tools_tabPage);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(4, 4);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1130, 614);
            this.tabControl1.TabIndex = 3;
            // 
            // graph_tabPage
            // 
            this.graph_tabPage.Controls.Add(this.splitContainer2);
            this.graph_tabPage.Location = new System.Drawing.Point(4, 23);
            this.graph_tabPage.Name = "graph_tabPage";
            this.graph_tabPage.Padding = new System.Windows.Forms.Padding(3);
            this.graph_tabPage.Size = new System.Drawing.Size(1122, 587);
            this.graph_tabPage.TabIndex = 0;
            this.graph_tabPage.Text = "Graph";
            this.graph_tabPage.UseVisualStyleBackColor = true;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer2.IsSplitterFixed = true;
            this.splitContainer2.Location = new System.Drawing.Point(3, 3);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.splitContainer1);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.panel_right);
            this.splitContainer2.Size = new System.Drawing.Size(1116, 581);
            this.splitContainer2.SplitterDistance = 960;
            this.splitContainer2.TabIndex = 6;
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.Color.White;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.graph1);
            this.splitContainer1.Panel1MinSize = 40;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.AutoScroll = true;
            this.splitContainer1.Panel2.Controls.Add(this.tableLayoutPanel_bottom);
            this.splitContainer1.Panel2MinSize = 65;
            this.splitContainer1.Size = new System.Drawing.Size(960, 581);
            this.splitContainer1.SplitterDistance = 515;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 5;
            // 
            // graph1
            // 
            chartArea1.AxisX.Interval = 100D;
            chartArea1.AxisX.IsReversed = true;
            chartArea1.AxisX.MajorGrid.Interval = 0D;
            chartArea1.AxisX.MajorGrid.IntervalOffset = 0D;
            chartArea1.AxisX.MajorGrid.IntervalOffsetType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Auto;
            chartArea1.AxisX.MajorGrid.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Milliseconds;
            chartArea1.AxisX.MajorTickMark.Interval = 0D;
            chartArea1.AxisX.MajorTickMark.IntervalOffset = 0D;
            chartArea1.AxisX.MajorTickMark.IntervalOffsetType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Auto;
            chartArea1.AxisX.MajorTickMark.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Milliseconds;
            chartArea1.AxisX.Maximum = 500D;
            chartArea1.AxisX.Minimum = 0D;
            chartArea1.AxisX.MinorGrid.Enabled = true;
            chartArea1.AxisX.MinorGrid.Interval = 20D;
            chartArea1.AxisX.MinorGrid.LineColor = System.Drawing.Color.Gainsboro;
            chartArea1.AxisX.MinorTickMark.Enabled = true;
            chartArea1.AxisX.MinorTickMark.Interval = 20D;
            chartArea1.AxisX.ScaleView.Zoomable = false;
            chartArea1.AxisX2.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.False;
            chartArea1.AxisY.Crossing = -500D;
            chartArea1.AxisY.Interval = 500D;
            chartArea1.AxisY.IsStartedFromZero = false;
            chartArea1.AxisY.MajorGrid.Interval = 500D;
            chartArea1.AxisY.MajorGrid.IntervalOffset = 0D;
            chartArea1.AxisY.MajorGrid.LineColor = System.Drawing.Color.DimGray;
            chartArea1.AxisY.MajorTickMark.Interval = 500D;
            chartArea1.AxisY.MajorTickMark.IntervalOffset = 0D;
            chartArea1.AxisY.Maximum = 2000D;
            chartArea1.AxisY.Minimum = -500D;
            chartArea1.AxisY.MinorGrid.Enabled = true;
            chartArea1.AxisY.MinorGrid.Interval = 100D;
            chartArea1.AxisY.MinorGrid.LineColor = System.Drawing.Color.Silver;
            chartArea1.AxisY.MinorTickMark.Enabled = true;
            chartArea1.AxisY.MinorTickMark.Interval = 100D;
            chartArea1.AxisY2.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.False;
            chartArea1.CursorX.IsUserEnabled = true;
            chartArea1.CursorX.IsUserSelectionEnabled = true;
            chartArea1.CursorX.LineColor = System.Drawing.Color.Lime;
            chartArea1.CursorX.SelectionColor = System.Drawing.Color.Lime;
            chartArea1.Name = "ChartArea1";
            this.graph1.ChartAreas.Add(chartArea1);
            this.graph1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.graph1.IsSoftShadows = false;
            legend1.Alignment = System.Drawing.StringAlignment.Center;
            legend1.DockedToChartArea = "ChartArea1";
            legend1.Docking = System.Windows.Forms.DataVisualization.Charting.Docking.Top;
            legend1.IsDockedInsideChartArea = false;
            legend1.IsEquallySpacedItems = true;
            legend1.LegendStyle = System.Windows.Forms.DataVisualization.Charting.LegendStyle.Row;
            legend1.Name = "Legend1";
            legend1.TableStyle = System.Windows.Forms.DataVisualization.Charting.LegendTableStyle.Wide;
            this.graph1.Legends.Add(legend1);
            this.graph1.Location = new System.Drawing.Point(0, 0);
            this.graph1.Name = "graph1";
            series1.ChartArea = "ChartArea1";
            series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series1.Color = System.Drawing.Color.Green;
            series1.Legend = "Legend1";
            series1.LegendText = "Input";
            series1.Name = "input";
            series2.ChartArea = "ChartArea1";
            series2.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series2.Color = System.Drawing.Color.DarkViolet;
            series2.Legend = "Legend1";
            series2.LegendText = "Filtered";
            series2.Name = "filtered";
            series3.BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
            series3.ChartArea = "ChartArea1";
            series3.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series3.Color = System.Drawing.Color.Violet;
            series3.Legend = "Legend1";
            series3.LegendText = "Trip Level";
            series3.Name = "trip_level";
            series4.ChartArea = "ChartArea1";
            series4.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series4.Color = System.Drawing.Color.Red;
            series4.Legend = "Legend1";
            series4.LegendText = "Trip";
            series4.Name = "tripped";
            this.graph1.Series.Add(series1);
            this.graph1.Series.Add(series2);
            this.graph1.Series.Add(series3);
            this.graph1.Series.Add(series4);
            this.graph1.Size = new System.Drawing.Size(960, 515);
            this.graph1.TabIndex = 0;
            this.graph1.Text = "graph1";
            this.graph1.TextAntiAliasingQuality = System.Windows.Forms.DataVisualization.Charting.TextAntiAliasingQuality.Normal;
            title1.DockedToChartArea = "ChartArea1";
            title1.Docking = System.Windows.Forms.DataVisualization.Charting.Docking.Bottom;
            title1.DockingOffset = -2;
            title1.IsDockedInsideChartArea = false;
            title1.Name = "X Axis Title";
            title1.Text = "20ms Samples";
            this.graph1.Titles.Add(title1);
            this.graph1.CursorPositionChanged += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.CursorEventArgs>(this.graph1_CursorPositionChanged);
            this.graph1.SelectionRangeChanging += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.CursorEventArgs>(this.graph1_SelectionRangeChanging);
            // 
            // tableLayoutPanel_bottom
            // 
            this.tableLayoutPanel_bottom.ColumnCount = 43;
            this.tableLayoutPanel_bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 168F));
            this.tableLayoutPanel_bottom.Controls.Add(this.data_source_comboBox, 0, 3);
            this.tableLayoutPanel_bottom.Controls.Add(this.win_explore_button, 31, 3);
            this.tableLayoutPanel_bottom.Controls.Add(this.raw_data_textbox, 7, 1);
            this.tableLayoutPanel_bottom.Controls.Add(this.serial_port_button, 34, 1);
            this.tableLayoutPanel_bottom.Controls.Add(this.status_log_button, 34, 3);
            this.tableLayoutPanel_bottom.Controls.Add(this.run_stop_button, 0, 1);
            this.tableLayoutPanel_bottom.Controls.Add(this.comment_textBox, 7, 3);
            this.tableLayoutPanel_bottom.Controls.Add(this.label12, 5, 1);
            this.tableLayoutPanel_bottom.Controls.Add(this.progressbar, 3, 1);
            this.tableLayoutPanel_bottom.Controls.Add(this.spring_position_label, 27, 1);
            this.tableLayoutPanel_bottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel_bottom.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel_bottom.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel_bottom.Name = "tableLayoutPanel_bottom";
            this.tableLayoutPanel_bottom.RowCount = 5;
            this.tableLayoutPanel_bottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel_bottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel_bottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel_bottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel_bottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel_bottom.Size = new System.Drawing.Size(960, 65);
            this.tableLayoutPanel_bottom.TabIndex = 1;
            // 
            // data_source_comboBox
            // 
            this.tableLayoutPanel_bottom.SetColumnSpan(this.data_source_comboBox, 6);
            this.data_source_comboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.data_source_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.data_source_comboBox.FormattingEnabled = true;
            this.data_source_comboBox.Items.AddRange(new object[] {
            "Source : Serial Port",
            "Source : File"});
            this.data_source_comboBox.Location = new System.Drawing.Point(0, 39);
            this.data_source_comboBox.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.data_source_comboBox.Name = "data_source_comboBox";
            this.data_source_comboBox.Size = new System.Drawing.Size(141, 22);
            this.data_source_comboBox.TabIndex = 144;
            this.data_source_comboBox.SelectedIndexChanged += new System.EventHandler(this.data_source_comboBox_SelectedIndexChanged);
            // 
            // win_explore_button
            // 
            this.win_explore_button.AllowDrop = true;
            this.tableLayoutPanel_bottom.SetColumnSpan(this.win_explore_button, 2);
            this.win_explore_button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.win_explore_button.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.win_explore_button.Location = new System.Drawing.Point(747, 38);
            this.win_explore_button.Margin = new System.Windows.Forms.Padding(3, 2, 3, 1);
            this.win_explore_button.Name = "win_explore_button";
            this.win_explore_button.Size = new System.Drawing.Size(42, 23);
            this.win_explore_button.TabIndex = 143;
            this.win_explore_button.Text = "...";
            this.toolTip.SetToolTip(this.win_explore_button, "View captured files in Explorer");
            this.win_explore_button.UseVisualStyleBackColor = true;
            this.win_explore_button.Click += new System.EventHandler(this.win_explore_button_Click);
            // 
            // raw_data_textbox
            // 
            this.tableLayoutPanel_bottom.SetColumnSpan(this.raw_data_textbox, 18);
            this.raw_data_textbox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.raw_data_textbox.Enabled = false;
            this.raw_data_textbox.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.raw_data_textbox.Location = new System.Drawing.Point(168, 5);
            this.raw_data_textbox.Margin = new System.Windows.Forms.Padding(0);
            this.raw_data_textbox.Name = "raw_data_textbox";
            this.raw_data_textbox.Size = new System.Drawing.Size(432, 24);
            this.raw_data_textbox.TabIndex = 141;
            this.raw_data_textbox.Text = "0000 1111 2222 3333 4444 5555 6666 7777 8888 9999";
            // 
            // serial_port_button
            // 
            this.serial_port_button.AllowDrop = true;
            this.tableLayoutPanel_bottom.SetColumnSpan(this.serial_port_button, 4);
            this.serial_port_button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.serial_port_button.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.serial_port_button.Location = new System.Drawing.Point(816, 7);
            this.serial_port_button.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.serial_port_button.Name = "serial_port_button";
            this.serial_port_button.Size = new System.Drawing.Size(96, 24);
            this.serial_port_button.TabIndex = 140;
            this.serial_port_button.Text = "Serial Port";
            this.serial_port_button.UseVisualStyleBackColor = true;
            this.serial_port_button.Click += new System.EventHandler(this.serial_port_button_Click);
            // 
            // status_log_button
            // 
            this.status_log_button.AllowDrop = true;
            this.tableLayoutPanel_bottom.SetColumnSpan(this.status_log_button, 4);
            this.status_log_button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.status_log_button.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.status_log_button.Location = new System.Drawing.Point(816, 38);
            this.status_log_button.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.status_log_button.Name = "status_log_button";
            this.status_log_button.Size = new System.Drawing.Size(96, 24);
            this.status_log_button.TabIndex = 139;
            this.status_log_button.Text = "Status Log";
            this.status_log_button.UseVisualStyleBackColor = true;
            this.status_log_button.Click += new System.EventHandler(this.status_log_button_Click_1);
            // 
            // run_stop_button
            // 
            this.run_stop_button.AllowDrop = true;
            this.tableLayoutPanel_bottom.SetColumnSpan(this.run_stop_button, 3);
            this.run_stop_button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.run_stop_button.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.run_stop_button.Location = new System.Drawing.Point(0, 7);
            this.run_stop_button.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.run_stop_button.Name = "run_stop_button";
            this.run_stop_button.Size = new System.Drawing.Size(72, 24);
            this.run_stop_button.TabIndex = 138;
            this.run_stop_button.Text = "RunStop";
            this.run_stop_button.UseVisualStyleBackColor = true;
            this.run_stop_button.Click += new System.EventHandler(this.run_stop_button_Click_1);
            // 
            // comment_textBox
            // 
            this.tableLayoutPanel_bottom.SetColumnSpan(this.comment_textBox, 24);
            this.comment_textBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comment_textBox.Location = new System.Drawing.Point(168, 39);
            this.comment_textBox.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.comment_textBox.MaxLength = 70;
            this.comment_textBox.Name = "comment_textBox";
            this.comment_textBox.Size = new System.Drawing.Size(573, 22);
            this.comment_textBox.TabIndex = 135;
            this.comment_textBox.Text = "This text is included as part of the image and csv capture filename";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.tableLayoutPanel_bottom.SetColumnSpan(this.label12, 2);
            this.label12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label12.Location = new System.Drawing.Point(123, 8);
            this.label12.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(45, 20);
            this.label12.TabIndex = 3;
            this.label12.Text = "Data:";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // progressbar
            // 
            this.tableLayoutPanel_bottom.SetColumnSpan(this.progressbar, 2);
            this.progressbar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.progressbar.Location = new System.Drawing.Point(74, 8);
            this.progressbar.Margin = new System.Windows.Forms.Padding(2, 3, 2, 1);
            this.progressbar.Name = "progressbar";
            this.progressbar.Size = new System.Drawing.Size(44, 22);
            this.progressbar.Step = 1;
            this.progressbar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressbar.TabIndex = 142;
            // 
            // spring_position_label
            // 
            this.spring_position_label.AutoSize = true;
            this.tableLayoutPanel_bottom.SetColumnSpan(this.spring_position_label, 7);
            this.spring_position_label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spring_position_label.Location = new System.Drawing.Point(651, 5);
            this.spring_position_label.Name = "spring_position_label";
            this.spring_position_label.Size = new System.Drawing.Size(162, 26);
            this.spring_position_label.TabIndex = 145;
            this.spring_position_label.Text = "Spring position : xxxxx mm";
            this.spring_position_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel_right
            // 
            this.panel_right.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel_right.Controls.Add(this.tableLayoutPanel_right);
            this.panel_right.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_right.Location = new System.Drawing.Point(0, 0);
            this.panel_right.Name = "panel_right";
            this.panel_right.Size = new System.Drawing.Size(152, 581);
            this.panel_right.TabIndex = 1;
            // 
            // tableLayoutPanel_right
            // 
            this.tableLayoutPanel_right.ColumnCount = 10;
            this.tableLayoutPanel_right.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_right.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_right.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_right.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_right.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_right.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_right.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_right.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_right.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_right.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_right.Controls.Add(this.defaults_button, 0, 20);
            this.tableLayoutPanel_right.Controls.Add(this.trip_graph_y_textBox, 0, 17);
            this.tableLayoutPanel_right.Controls.Add(this.label6, 0, 16);
            this.tableLayoutPanel_right.Controls.Add(this.trip_time_textBox, 0, 15);
            this.tableLayoutPanel_right.Controls.Add(this.label5, 0, 14);
            this.tableLayoutPanel_right.Controls.Add(this.trip_level_textBox, 0, 13);
            this.tableLayoutPanel_right.Controls.Add(this.label4, 0, 12);
            this.tableLayoutPanel_right.Controls.Add(this.filter_parameter1_textBox, 0, 8);
            this.tableLayoutPanel_right.Controls.Add(this.filter_parameter2_label, 0, 9);
            this.tableLayoutPanel_right.Controls.Add(this.filter_parameter1_label, 0, 7);
            this.tableLayoutPanel_right.Controls.Add(this.filter_type_comboBox, 0, 6);
            this.tableLayoutPanel_right.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel_right.Controls.Add(this.input_channel_comboBox, 0, 2);
            this.tableLayoutPanel_right.Controls.Add(this.filter_parameter2_textBox, 0, 10);
            this.tableLayoutPanel_right.Controls.Add(this.filter_enable_checkBox, 0, 5);
            this.tableLayoutPanel_right.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel_right.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel_right.Name = "tableLayoutPanel_right";
            this.tableLayoutPanel_right.RowCount = 32;
            this.tableLayoutPanel_right.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel_right.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel_right.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel_right.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel_right.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel_right.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel_right.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel_right.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel_right.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel_right.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel_right.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel_right.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel_right.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel_right.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel_right.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel_right.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel_right.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel_right.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel_right.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this.tableLayoutPanel_right.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel_right.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel_right.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel_right.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel_right.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel_right.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel_right.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel_right.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel_right.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel_right.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel_right.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel_right.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel_right.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel_right.Size = new System.Drawing.Size(152, 581);
            this.tableLayoutPanel_right.TabIndex = 0;
            // 
            // defaults_button
            // 
            this.defaults_button.AllowDrop = true;
            this.tableLayoutPanel_right.SetColumnSpan(this.defaults_button, 5);
            this.defaults_button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.defaults_button.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.defaults_button.Location = new System.Drawing.Point(0, 493);
            this.defaults_button.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.defaults_button.Name = "defaults_button";
            this.defaults_button.Size = new System.Drawing.Size(120, 24);
            this.defaults_button.TabIndex = 141;
            this.defaults_button.Text = "Force Defaults";
            this.defaults_button.UseVisualStyleBackColor = true;
            this.defaults_button.Click += new System.EventHandler(this.defaults_button_Click);
            // 
            // trip_graph_y_textBox
            // 
            this.tableLayoutPanel_right.SetColumnSpan(this.trip_graph_y_textBox, 2);
            this.trip_graph_y_textBox.DetectUrls = false;
            this.trip_graph_y_textBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trip_graph_y_textBox.Location = new System.Drawing.Point(3, 424);
            this.trip_graph_y_textBox.MaxLength = 4;
            this.trip_graph_y_textBox.Multiline = false;
            this.trip_graph_y_textBox.Name = "trip_graph_y_textBox";
            this.trip_graph_y_textBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.trip_graph_y_textBox.Size = new System.Drawing.Size(42, 20);
            this.trip_graph_y_textBox.TabIndex = 18;
            this.trip_graph_y_textBox.Text = "";
            this.trip_graph_y_textBox.WordWrap = false;
            this.trip_graph_y_textBox.TextChanged += new System.EventHandler(this.trip_graph_y_textBox_TextChanged);
            this.trip_graph_y_textBox.Leave += new System.EventHandler(this.trip_graph_y_textBox_Leave);
            this.trip_graph_y_textBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.trip_graph_y_textBox_KeyDown);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.tableLayoutPanel_right.SetColumnSpan(this.label6, 5);
            this.label6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label6.Location = new System.Drawing.Point(3, 398);
            this.label6.Margin = new System.Windows.Forms.Padding(3);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(114, 20);
            this.label6.TabIndex = 17;
            this.label6.Text = "Trip graph Y base";
            this.label6.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // trip_time_textBox
            // 
            this.tableLayoutPanel_right.SetColumnSpan(this.trip_time_textBox, 2);
            this.trip_time_textBox.DetectUrls = false;
            this.trip_time_textBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trip_time_textBox.Location = new System.Drawing.Point(3, 372);
            this.trip_time_textBox.MaxLength = 2;
            this.trip_time_textBox.Multiline = false;
            this.trip_time_textBox.Name = "trip_time_textBox";
            this.trip_time_textBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.trip_time_textBox.Size = new System.Drawing.Size(42, 20);
            this.trip_time_textBox.TabIndex = 16;
            this.trip_time_textBox.Text = "";
            this.trip_time_textBox.WordWrap = false;
            this.trip_time_textBox.TextChanged += new System.EventHandler(this.trip_time_textBox_TextChanged);
            this.trip_time_textBox.Leave += new System.EventHandler(this.trip_time_textBox_Leave);
            this.trip_time_textBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.trip_time_textBox_KeyDown);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.tableLayoutPanel_right.SetColumnSpan(this.label5, 5);
            this.label5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label5.Location = new System.Drawing.Point(3, 346);
            this.label5.Margin = new System.Windows.Forms.Padding(3);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(114, 20);
            this.label5.TabIndex = 15;
            this.label5.Text = "Trip time (samples)";
            this.label5.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // trip_level_textBox
            // 
            this.tableLayoutPanel_right.SetColumnSpan(this.trip_level_textBox, 2);
            this.trip_level_textBox.DetectUrls = false;
            this.trip_level_textBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trip_level_textBox.Location = new System.Drawing.Point(3, 320);
            this.trip_level_textBox.MaxLength = 4;
            this.trip_level_textBox.Multiline = false;
            this.trip_level_textBox.Name = "trip_level_textBox";
            this.trip_level_textBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.trip_level_textBox.Size = new System.Drawing.Size(42, 20);
            this.trip_level_textBox.TabIndex = 14;
            this.trip_level_textBox.Text = "";
            this.trip_level_textBox.WordWrap = false;
            this.trip_level_textBox.TextChanged += new System.EventHandler(this.trip_level_textBox_TextChanged);
            this.trip_level_textBox.Leave += new System.EventHandler(this.trip_level_textBox_Leave);
            this.trip_level_textBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.trip_level_textBox_KeyDown);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.tableLayoutPanel_right.SetColumnSpan(this.label4, 5);
            this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label4.Location = new System.Drawing.Point(3, 294);
            this.label4.Margin = new System.Windows.Forms.Padding(3);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(114, 20);
            this.label4.TabIndex = 13;
            this.label4.Text = "Trip level";
            this.label4.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // filter_parameter1_textBox
            // 
            this.tableLayoutPanel_right.SetColumnSpan(this.filter_parameter1_textBox, 2);
            this.filter_parameter1_textBox.DetectUrls = false;
            this.filter_parameter1_textBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filter_parameter1_textBox.Location = new System.Drawing.Point(3, 190);
            this.filter_parameter1_textBox.MaxLength = 3;
            this.filter_parameter1_textBox.Multiline = false;
            this.filter_parameter1_textBox.Name = "filter_parameter1_textBox";
            this.filter_parameter1_textBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.filter_parameter1_textBox.Size = new System.Drawing.Size(42, 20);
            this.filter_parameter1_textBox.TabIndex = 12;
            this.filter_parameter1_textBox.Text = "";
            this.filter_parameter1_textBox.WordWrap = false;
            this.filter_parameter1_textBox.TextChanged += new System.EventHandler(this.filter_parameter1_textBox_TextChanged);
            this.filter_parameter1_textBox.Leave += new System.EventHandler(this.filter_parameter1_textBox_Leave);
            this.filter_parameter1_textBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.filter_parameter1_textBox_KeyDown);
            // 
            // filter_parameter2_label
            // 
            this.filter_parameter2_label.AutoSize = true;
            this.tableLayoutPanel_right.SetColumnSpan(this.filter_parameter2_label, 5);
            this.filter_parameter2_label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filter_parameter2_label.Location = new System.Drawing.Point(3, 216);
            this.filter_parameter2_label.Margin = new System.Windows.Forms.Padding(3);
            this.filter_parameter2_label.Name = "filter_parameter2_label";
            this.filter_parameter2_label.Size = new System.Drawing.Size(114, 20);
            this.filter_parameter2_label.TabIndex = 9;
            this.filter_parameter2_label.Text = "Filter parameter 2";
            this.filter_parameter2_label.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // filter_parameter1_label
            // 
            this.filter_parameter1_label.AutoSize = true;
            this.tableLayoutPanel_right.SetColumnSpan(this.filter_parameter1_label, 5);
            this.filter_parameter1_label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filter_parameter1_label.Location = new System.Drawing.Point(3, 164);
            this.filter_parameter1_label.Margin = new System.Windows.Forms.Padding(3);
            this.filter_parameter1_label.Name = "filter_parameter1_label";
            this.filter_parameter1_label.Size = new System.Drawing.Size(114, 20);
            this.filter_parameter1_label.TabIndex = 8;
            this.filter_parameter1_label.Text = "Filter parameter 1";
            this.filter_parameter1_label.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // filter_type_comboBox
            // 
            this.tableLayoutPanel_right.SetColumnSpan(this.filter_type_comboBox, 6);
            this.filter_type_comboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filter_type_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.filter_type_comboBox.FormattingEnabled = true;
            this.filter_type_comboBox.Items.AddRange(new object[] {
            "EMA - Band Pass 1",
            "HP + Window Ave 1"});
            this.filter_type_comboBox.Location = new System.Drawing.Point(3, 138);
            this.filter_type_comboBox.Name = "filter_type_comboBox";
            this.filter_type_comboBox.Size = new System.Drawing.Size(138, 22);
            this.filter_type_comboBox.TabIndex = 7;
            this.filter_type_comboBox.SelectedIndexChanged += new System.EventHandler(this.filter_type_comboBox_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.tableLayoutPanel_right.SetColumnSpan(this.label2, 5);
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Location = new System.Drawing.Point(3, 8);
            this.label2.Margin = new System.Windows.Forms.Padding(3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(114, 20);
            this.label2.TabIndex = 4;
            this.label2.Text = "Input channel";
            this.label2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // input_channel_comboBox
            // 
            this.tableLayoutPanel_right.SetColumnSpan(this.input_channel_comboBox, 6);
            this.input_channel_comboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.input_channel_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.input_channel_comboBox.FormattingEnabled = true;
            this.input_channel_comboBox.Items.AddRange(new object[] {
            "Left hand Ratio",
            "Right hand Ratio"});
            this.input_channel_comboBox.Location = new System.Drawing.Point(3, 34);
            this.input_channel_comboBox.Name = "input_channel_comboBox";
            this.input_channel_comboBox.Size = new System.Drawing.Size(138, 22);
            this.input_channel_comboBox.TabIndex = 5;
            this.input_channel_comboBox.Tag = "";
            this.input_channel_comboBox.SelectedIndexChanged += new System.EventHandler(this.input_channel_comboBox_SelectedIndexChanged);
            // 
            // filter_parameter2_textBox
            // 
            this.tableLayoutPanel_right.SetColumnSpan(this.filter_parameter2_textBox, 2);
            this.filter_parameter2_textBox.DetectUrls = false;
            this.filter_parameter2_textBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filter_parameter2_textBox.Location = new System.Drawing.Point(3, 242);
            this.filter_parameter2_textBox.MaxLength = 3;
            this.filter_parameter2_textBox.Multiline = false;
            this.filter_parameter2_textBox.Name = "filter_parameter2_textBox";
            this.filter_parameter2_textBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.filter_parameter2_textBox.Size = new System.Drawing.Size(42, 20);
            this.filter_parameter2_textBox.TabIndex = 11;
            this.filter_parameter2_textBox.Text = "";
            this.filter_parameter2_textBox.WordWrap = false;
            this.filter_parameter2_textBox.TextChanged += new System.EventHandler(this.filter_parameter2_textBox_TextChanged);
            this.filter_parameter2_textBox.Leave += new System.EventHandler(this.filter_parameter2_textBox_Leave);
            this.filter_parameter2_textBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.filter_parameter2_textBox_KeyDown);
            // 
            // filter_enable_checkBox
            // 
            this.filter_enable_checkBox.AutoSize = true;
            this.tableLayoutPanel_right.SetColumnSpan(this.filter_enable_checkBox, 5);
            this.filter_enable_checkBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filter_enable_checkBox.Location = new System.Drawing.Point(3, 112);
            this.filter_enable_checkBox.Name = "filter_enable_checkBox";
            this.filter_enable_checkBox.Size = new System.Drawing.Size(114, 20);
            this.filter_enable_checkBox.TabIndex = 19;
            this.filter_enable_checkBox.Text = "Filter enable";
            this.filter_enable_checkBox.UseVisualStyleBackColor = true;
            this.filter_enable_checkBox.CheckedChanged += new System.EventHandler(this.filter_enable_checkBox_CheckedChanged);
            // 
            // tools_tabPage
            // 
            this.tools_tabPage.Controls.Add(this.tools_tableLayoutPanel);
            this.tools_tabPage.Location = new System.Drawing.Point(4, 22);
            this.tools_tabPage.Name = "tools_tabPage";
            this.tools_tabPage.Padding = new System.Windows.Forms.Padding(3);
            this.tools_tabPage.Size = new System.Drawing.Size(1122, 588);
            this.tools_tabPage.TabIndex = 1;
            this.tools_tabPage.Text = "Tools";
            this.tools_tabPage.UseVisualStyleBackColor = true;
            // 
            // tools_tableLayoutPanel
            // 
            this.tools_tableLayoutPanel.ColumnCount = 43;
            this.tools_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tools_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tools_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tools_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tools_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tools_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tools_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tools_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tools_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tools_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tools_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tools_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tools_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tools_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tools_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tools_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tools_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tools_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tools_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tools_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tools_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tools_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tools_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tools_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tools_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tools_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tools_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tools_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tools_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tools_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tools_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tools_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tools_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tools_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tools_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tools_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tools_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tools_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tools_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tools_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tools_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tools_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tools_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 108F));
            this.tools_tableLayoutPanel.Controls.Add(this.label1, 1, 1);
            this.tools_tableLayoutPanel.Controls.Add(this.svn_linkLabel, 1, 2);
            this.tools_tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tools_tableLayoutPanel.Location = new System.Drawing.Point(3, 3);
            this.tools_tableLayoutPanel.Name = "tools_tableLayoutPanel";
            this.tools_tableLayoutPanel.RowCount = 22;
            this.tools_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 11F));
            this.tools_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tools_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tools_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tools_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tools_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tools_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tools_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tools_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tools_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tools_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tools_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tools_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tools_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tools_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tools_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tools_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tools_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tools_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tools_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tools_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tools_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tools_tableLayoutPanel.Size = new System.Drawing.Size(1116, 582);
            this.tools_tableLayoutPanel.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.tools_tableLayoutPanel.SetColumnSpan(this.label1, 20);
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label1.Location = new System.Drawing.Point(27, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(474, 27);
            this.label1.TabIndex = 0;
            this.label1.Text = "You are pretty nosy. Go back to the graph page. Nothing to see here";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // svn_linkLabel
            // 
            this.svn_linkLabel.AutoSize = true;
            this.tools_tableLayoutPanel.SetColumnSpan(this.svn_linkLabel, 41);
            this.svn_linkLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.svn_linkLabel.Location = new System.Drawing.Point(27, 38);
            this.svn_linkLabel.Name = "svn_linkLabel";
            this.svn_linkLabel.Size = new System.Drawing.Size(978, 27);
            this.svn_linkLabel.TabIndex = 2;
            this.svn_linkLabel.TabStop = true;
            this.svn_linkLabel.Text = "http://svn.example/repo/prototype-tests/";
            this.svn_linkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 5000;
            this.toolTip.InitialDelay = 100;
            this.toolTip.IsBalloon = true;
            this.toolTip.ReshowDelay = 100;
            // 
            // OlcsGraphForm
            // 
            this.AllowDrop = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(1138, 622);
            this.Controls.Add(this.tabControl1);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MinimumSize = new System.Drawing.Size(1154, 661);
            this.Name = "OlcsGraphForm";
            this.Padding = new System.Windows.Forms.Padding(4);
            this.Text = "OlcsGraphForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OlcsGraphForm_FormClosing);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.OlcsGraphForm_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.OlcsGraphForm_DragEnter);
            this.tabControl1.ResumeLayout(false);
            this.graph_tabPage.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.graph1)).EndInit();
            this.tableLayoutPanel_bottom.ResumeLayout(false);
            this.tableLayoutPanel_bottom.PerformLayout();
            this.panel_right.ResumeLayout(false);
            this.tableLayoutPanel_right.ResumeLayout(false);
            this.tableLayoutPanel_right.PerformLayout();
            this.tools_tabPage.ResumeLayout(false);
            this.tools_tableLayoutPanel.ResumeLayout(false);
            this.tools_tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage graph_tabPage;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.DataVisualization.Charting.Chart graph1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_bottom;
        private System.Windows.Forms.Button run_stop_button;
        private System.Windows.Forms.TextBox comment_textBox;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Button status_log_button;
        private System.Windows.Forms.TextBox raw_data_textbox;
        private System.Windows.Forms.Button serial_port_button;
        private System.Windows.Forms.ProgressBar progressbar;
        private System.Windows.Forms.Button win_explore_button;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.TabPage tools_tabPage;
        private System.Windows.Forms.TableLayoutPanel tools_tableLayoutPanel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.Panel panel_right;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_right;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox input_channel_comboBox;
        private System.Windows.Forms.ComboBox filter_type_comboBox;
        private System.Windows.Forms.Label filter_parameter2_label;
        private System.Windows.Forms.Label filter_parameter1_label;
        private System.Windows.Forms.RichTextBox filter_parameter2_textBox;
        private System.Windows.Forms.RichTextBox filter_parameter1_textBox;
        private System.Windows.Forms.RichTextBox trip_level_textBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.RichTextBox trip_time_textBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox data_source_comboBox;
        private System.Windows.Forms.RichTextBox trip_graph_y_textBox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckBox filter_enable_checkBox;
        private System.Windows.Forms.Label spring_position_label;
        private System.Windows.Forms.Button defaults_button;
        private System.Windows.Forms.LinkLabel svn_linkLabel;
    }
}
