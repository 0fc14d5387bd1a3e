/*
 * Runs the main window of a controller that sends plain-text commands over a serial port, one per
 * line, such as setLocoSpeed(3,500). Form1_Load reads the port settings from settings.xml and the
 * loco list from LocDB.dat, and Form1_FormClosing writes both back. The power button opens the
 * port, resets and powers the track, and enables the controls. After that, timerDraw turns the
 * lever notch into Module1.gCurrentLocSpeed every 250 ms, and timerSpeed sends that value every 2
 * s when it changed. Almost every handler indexes gLocList with cBox_LocChange.SelectedIndex, so
 * the list and the combo box must stay in the same order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.IO.Ports;
using System.IO;
using System.Xml.Serialization;
using Microsoft.VisualBasic.FileIO;

namespace RailuinoGUI
{
    public class Form1 : Form
    {
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton SButton_Close;
        private System.Windows.Forms.ToolStripButton SButton_Power;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.IO.Ports.SerialPort serialPort;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton SButton_Loc;
        private System.Windows.Forms.ToolStripButton SButton_Acc;
        private System.Windows.Forms.ToolStripButton SButton_CfgSerial;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.Timer timerSpeed;
        private System.Windows.Forms.Timer timerDraw;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.Button button_SpeedReset;
        private System.Windows.Forms.Panel panelMessage;
        private System.Windows.Forms.Label label_Message;
        private System.Windows.Forms.Button button_AnyLocs;
        private System.Windows.Forms.Button button_F10;
        private System.Windows.Forms.Button button_F11;
        private System.Windows.Forms.Button button_F12;
        private System.Windows.Forms.Button button_F14;
        private System.Windows.Forms.Button button_F8;
        private System.Windows.Forms.Button button_F9;
        private System.Windows.Forms.Button button_F3;
        private System.Windows.Forms.Button button_F4;
        private System.Windows.Forms.Button button_F5;
        private System.Windows.Forms.Button button_F6;
        private System.Windows.Forms.Button button_F7;
        private System.Windows.Forms.Button button_F13;
        private System.Windows.Forms.Button button_F2;
        private System.Windows.Forms.Button button_REV;
        private System.Windows.Forms.Button button_FWD;
        private System.Windows.Forms.Button button_F1;
        private System.Windows.Forms.PictureBox MeterBox;
        private System.Windows.Forms.ImageList checkimgList;
        private System.Windows.Forms.ComboBox cBox_LocChange;
        private System.Windows.Forms.Button button_NewLoc;
        private System.Windows.Forms.Button button_DelLoc;
        private System.Windows.Forms.ToolStripButton SButton_KPAD;
        private System.Windows.Forms.Panel panel6021;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button6021_REV;
        private System.Windows.Forms.Button button6021_FWD;
        private System.Windows.Forms.Button button6021_F4;
        private System.Windows.Forms.Button button6021_F3;
        private System.Windows.Forms.Button button6021_F2;
        private System.Windows.Forms.Button button6021_F1;
        private System.Windows.Forms.TrackBar AccBar_6021;
        private System.Windows.Forms.Label label_Addr;
        private System.Windows.Forms.Button button6021_0;
        private System.Windows.Forms.Button button6021_9;
        private System.Windows.Forms.Button button6021_8;
        private System.Windows.Forms.Button button6021_7;
        private System.Windows.Forms.Button button6021_6;
        private System.Windows.Forms.Button button6021_5;
        private System.Windows.Forms.Button button6021_4;
        private System.Windows.Forms.Button button6021_3;
        private System.Windows.Forms.Button button6021_2;
        private System.Windows.Forms.Button button6021_1;
        private System.Windows.Forms.PictureBox LeverBox;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// ReadXMLSetting creates or replaces this object. Form1_FormClosing copies the live port
        /// name and baud rate into it before WriteXMLSetting serializes it.
        /// </summary>
        private AppSetting gAppSettings;

        /// <summary>
        /// Holds the loco records in the same order as the entries UpdateLocDisplay puts in
        /// cBox_LocChange. ReadLocDB always adds at least one record, and deletion stops at one, so
        /// index 0 stays valid.
        /// </summary>
        private List<LocData> gLocList;

        /// <summary>
        /// Name of the selected loco, copied when the selection changes and drawn under the speed
        /// meter.
        /// </summary>
        private String gLocName;

        /// <summary>
        /// Two-digit address built by the keypad buttons. Keypad function, direction and speed
        /// commands send it unmasked, and it starts at 0.
        /// </summary>
        private int gTypedAddr;

        /// <summary>
        /// Lever notch: positive values are power notches up to mSpeedAccGears, negative values are
        /// brake notches down to minus mSpeedRedGears, and 0 is neutral. timerDraw_Tick turns it
        /// into a speed change.
        /// </summary>
        private int LeverValue;

        public Form1()
        {
            InitializeComponent();
            gTypedAddr = 0;
            LeverValue = 0;
            // The list must exist before Form1_Load calls ReadLocDB, which appends to it rather
            // than assigning it.
            gLocList = new List<LocData>();
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="inDisposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose( bool inDisposing )
        {
            // components owns the serial port, both timers and the image list created with it in
            // InitializeComponent, so disposing it releases them.
            if ( inDisposing )
            {
                if ( components != null )
                {
                    components.Dispose();
                }
            }
            base.Dispose( inDisposing );
        }

        /// <summary>
        /// Builds the designer layout. The Tag strings hold the numbers the shared click handlers
        /// parse: function index 0–13 for F1–F14, 0 or 1 for forward or reverse, page id 1–3 on the
        /// tool buttons, 1–4 on keypad functions and the digit on keypad keys. timerSpeed ticks
        /// every 2000 ms, timerDraw every 250 ms, and the keypad trackbar runs 0–16.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( Form1 ) );
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.SButton_Close = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.SButton_Power = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.SButton_Loc = new System.Windows.Forms.ToolStripButton();
            this.SButton_Acc = new System.Windows.Forms.ToolStripButton();
            this.SButton_KPAD = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.SButton_CfgSerial = new System.Windows.Forms.ToolStripButton();
            this.serialPort = new System.IO.Ports.SerialPort( this.components );
            this.timerSpeed = new System.Windows.Forms.Timer( this.components );
            this.timerDraw = new System.Windows.Forms.Timer( this.components );
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.button_SpeedReset = new System.Windows.Forms.Button();
            this.checkimgList = new System.Windows.Forms.ImageList( this.components );
            this.panelMessage = new System.Windows.Forms.Panel();
            this.label_Message = new System.Windows.Forms.Label();
            this.button_AnyLocs = new System.Windows.Forms.Button();
            this.button_F10 = new System.Windows.Forms.Button();
            this.button_F11 = new System.Windows.Forms.Button();
            this.button_F12 = new System.Windows.Forms.Button();
            this.button_F14 = new System.Windows.Forms.Button();
            this.button_F8 = new System.Windows.Forms.Button();
            this.button_F9 = new System.Windows.Forms.Button();
            this.button_F3 = new System.Windows.Forms.Button();
            this.button_F4 = new System.Windows.Forms.Button();
            this.button_F5 = new System.Windows.Forms.Button();
            this.button_F6 = new System.Windows.Forms.Button();
            this.button_F7 = new System.Windows.Forms.Button();
            this.button_F13 = new System.Windows.Forms.Button();
            this.button_F2 = new System.Windows.Forms.Button();
            this.button_REV = new System.Windows.Forms.Button();
            this.button_FWD = new System.Windows.Forms.Button();
            this.button_F1 = new System.Windows.Forms.Button();
            this.MeterBox = new System.Windows.Forms.PictureBox();
            this.cBox_LocChange = new System.Windows.Forms.ComboBox();
            this.button_NewLoc = new System.Windows.Forms.Button();
            this.button_DelLoc = new System.Windows.Forms.Button();
            this.panel6021 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.button6021_REV = new System.Windows.Forms.Button();
            this.button6021_FWD = new System.Windows.Forms.Button();
            this.button6021_F4 = new System.Windows.Forms.Button();
            this.button6021_F3 = new System.Windows.Forms.Button();
            this.button6021_F2 = new System.Windows.Forms.Button();
            this.button6021_F1 = new System.Windows.Forms.Button();
            this.AccBar_6021 = new System.Windows.Forms.TrackBar();
            this.label_Addr = new System.Windows.Forms.Label();
            this.button6021_0 = new System.Windows.Forms.Button();
            this.button6021_9 = new System.Windows.Forms.Button();
            this.button6021_8 = new System.Windows.Forms.Button();
            this.button6021_7 = new System.Windows.Forms.Button();
            this.button6021_6 = new System.Windows.Forms.Button();
            this.button6021_5 = new System.Windows.Forms.Button();
            this.button6021_4 = new System.Windows.Forms.Button();
            this.button6021_3 = new System.Windows.Forms.Button();
            this.button6021_2 = new System.Windows.Forms.Button();
            this.button6021_1 = new System.Windows.Forms.Button();
            this.LeverBox = new System.Windows.Forms.PictureBox();
            this.toolStrip.SuspendLayout();
            this.panelMessage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)( this.MeterBox )).BeginInit();
            this.panel6021.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)( this.AccBar_6021 )).BeginInit();
            ((System.ComponentModel.ISupportInitialize)( this.LeverBox )).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            resources.ApplyResources( this.toolStrip, "toolStrip" );
            this.toolStrip.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.SButton_Close,
            this.toolStripSeparator1,
            this.SButton_Power,
            this.toolStripSeparator2,
            this.SButton_Loc,
            this.SButton_Acc,
            this.SButton_KPAD,
            this.toolStripSeparator3,
            this.SButton_CfgSerial} );
            this.toolStrip.Name = "toolStrip";
            // 
            // SButton_Close
            // 
            this.SButton_Close.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources( this.SButton_Close, "SButton_Close" );
            this.SButton_Close.Name = "SButton_Close";
            this.SButton_Close.Click += new System.EventHandler( this.SButton_Close_Click );
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources( this.toolStripSeparator1, "toolStripSeparator1" );
            // 
            // SButton_Power
            // 
            resources.ApplyResources( this.SButton_Power, "SButton_Power" );
            this.SButton_Power.Name = "SButton_Power";
            this.SButton_Power.Click += new System.EventHandler( this.SButton_Power_Click );
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources( this.toolStripSeparator2, "toolStripSeparator2" );
            // 
            // SButton_Loc
            // 
            this.SButton_Loc.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources( this.SButton_Loc, "SButton_Loc" );
            this.SButton_Loc.Name = "SButton_Loc";
            this.SButton_Loc.Tag = "1";
            this.SButton_Loc.Click += new System.EventHandler( this.SButton_Page_Click );
            // 
            // SButton_Acc
            // 
            this.SButton_Acc.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources( this.SButton_Acc, "SButton_Acc" );
            this.SButton_Acc.Name = "SButton_Acc";
            this.SButton_Acc.Tag = "2";
            this.SButton_Acc.Click += new System.EventHandler( this.SButton_Page_Click );
            // 
            // SButton_KPAD
            // 
            this.SButton_KPAD.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources( this.SButton_KPAD, "SButton_KPAD" );
            this.SButton_KPAD.Name = "SButton_KPAD";
            this.SButton_KPAD.Tag = "3";
            this.SButton_KPAD.Click += new System.EventHandler( this.SButton_Page_Click );
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources( this.toolStripSeparator3, "toolStripSeparator3" );
            // 
            // SButton_CfgSerial
            // 
            this.SButton_CfgSerial.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources( this.SButton_CfgSerial, "SButton_CfgSerial" );
            this.SButton_CfgSerial.Name = "SButton_CfgSerial";
            this.SButton_CfgSerial.Click += new System.EventHandler( this.SButton_CfgSerial_Click );
            // 
            // serialPort
            // 
            this.serialPort.BaudRate = 115200;
            // 
            // timerSpeed
            // 
            this.timerSpeed.Interval = 2000;
            this.timerSpeed.Tick += new System.EventHandler( this.timerSpeed_Tick );
            // 
            // timerDraw
            // 
            this.timerDraw.Interval = 250;
            this.timerDraw.Tick += new System.EventHandler( this.timerDraw_Tick );
            // 
            // listView1
            // 
            this.listView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listView1.CheckBoxes = true;
            this.listView1.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1} );
            resources.ApplyResources( this.listView1, "listView1" );
            this.listView1.Items.AddRange( new System.Windows.Forms.ListViewItem[] {
            ((System.Windows.Forms.ListViewItem)( resources.GetObject( "listView1.Items" ) )),
            ((System.Windows.Forms.ListViewItem)( resources.GetObject( "listView1.Items1" ) )),
            ((System.Windows.Forms.ListViewItem)( resources.GetObject( "listView1.Items2" ) ))} );
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.OwnerDraw = true;
            this.listView1.TabStop = false;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.List;
            this.listView1.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler( this.listView1_ItemChecked );
            this.listView1.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler( this.listView1_DrawItem );
            // 
            // columnHeader1
            // 
            resources.ApplyResources( this.columnHeader1, "columnHeader1" );
            // 
            // button_SpeedReset
            // 
            resources.ApplyResources( this.button_SpeedReset, "button_SpeedReset" );
            this.button_SpeedReset.ImageList = this.checkimgList;
            this.button_SpeedReset.Name = "button_SpeedReset";
            this.button_SpeedReset.TabStop = false;
            this.button_SpeedReset.Tag = "0";
            this.button_SpeedReset.UseVisualStyleBackColor = true;
            this.button_SpeedReset.Click += new System.EventHandler( this.button_SpeedReset_Click );
            // 
            // checkimgList
            // 
            this.checkimgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)( resources.GetObject( "checkimgList.ImageStream" ) ));
            this.checkimgList.TransparentColor = System.Drawing.Color.Lime;
            this.checkimgList.Images.SetKeyName( 0, "mark017.bmp" );
            this.checkimgList.Images.SetKeyName( 1, "mark007.bmp" );
            this.checkimgList.Images.SetKeyName( 2, "PICS_3dots.bmp" );
            this.checkimgList.Images.SetKeyName( 3, "PICS_SIGNALRED.bmp" );
            this.checkimgList.Images.SetKeyName( 4, "PICS_DEL.bmp" );
            this.checkimgList.Images.SetKeyName( 5, "PICS_NEW.bmp" );
            // 
            // panelMessage
            // 
            this.panelMessage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelMessage.Controls.Add( this.label_Message );
            resources.ApplyResources( this.panelMessage, "panelMessage" );
            this.panelMessage.Name = "panelMessage";
            // 
            // label_Message
            // 
            resources.ApplyResources( this.label_Message, "label_Message" );
            this.label_Message.Name = "label_Message";
            // 
            // button_AnyLocs
            // 
            resources.ApplyResources( this.button_AnyLocs, "button_AnyLocs" );
            this.button_AnyLocs.ImageList = this.checkimgList;
            this.button_AnyLocs.Name = "button_AnyLocs";
            this.button_AnyLocs.TabStop = false;
            this.button_AnyLocs.UseVisualStyleBackColor = true;
            this.button_AnyLocs.Click += new System.EventHandler( this.button_AnyLocs_Click );
            // 
            // button_F10
            // 
            resources.ApplyResources( this.button_F10, "button_F10" );
            this.button_F10.Name = "button_F10";
            this.button_F10.TabStop = false;
            this.button_F10.Tag = "9";
            this.button_F10.UseVisualStyleBackColor = true;
            this.button_F10.Click += new System.EventHandler( this.button_Function_Click );
            // 
            // button_F11
            // 
            resources.ApplyResources( this.button_F11, "button_F11" );
            this.button_F11.Name = "button_F11";
            this.button_F11.TabStop = false;
            this.button_F11.Tag = "10";
            this.button_F11.UseVisualStyleBackColor = true;
            this.button_F11.Click += new System.EventHandler( this.button_Function_Click );
            // 
            // button_F12
            // 
            resources.ApplyResources( this.button_F12, "button_F12" );
            this.button_F12.Name = "button_F12";
            this.button_F12.TabStop = false;
            this.button_F12.Tag = "11";
            this.button_F12.UseVisualStyleBackColor = true;
            this.button_F12.Click += new System.EventHandler( this.button_Function_Click );
            // 
            // button_F14
            // 
            resources.ApplyResources( this.button_F14, "button_F14" );
            this.button_F14.Name = "button_F14";
            this.button_F14.TabStop = false;
            this.button_F14.Tag = "13";
            this.button_F14.UseVisualStyleBackColor = true;
            this.button_F14.Click += new System.EventHandler( this.button_Function_Click );
            // 
            // button_F8
            // 
            resources.ApplyResources( this.button_F8, "button_F8" );
            this.button_F8.Name = "button_F8";
            this.button_F8.TabStop = false;
            this.button_F8.Tag = "7";
            this.button_F8.UseVisualStyleBackColor = true;
            this.button_F8.Click += new System.EventHandler( this.button_Function_Click );
            // 
            // button_F9
            // 
            resources.ApplyResources( this.button_F9, "button_F9" );
            this.button_F9.Name = "button_F9";
            this.button_F9.TabStop = false;
            this.button_F9.Tag = "8";
            this.button_F9.UseVisualStyleBackColor = true;
            this.button_F9.Click += new System.EventHandler( this.button_Function_Click );
            // 
            // button_F3
            // 
            resources.ApplyResources( this.button_F3, "button_F3" );
            this.button_F3.Name = "button_F3";
            this.button_F3.TabStop = false;
            this.button_F3.Tag = "2";
            this.button_F3.UseVisualStyleBackColor = true;
            this.button_F3.Click += new System.EventHandler( this.button_Function_Click );
            // 
            // button_F4
            // 
            resources.ApplyResources( this.button_F4, "button_F4" );
            this.button_F4.Name = "button_F4";
            this.button_F4.TabStop = false;
            this.button_F4.Tag = "3";
            this.button_F4.UseVisualStyleBackColor = true;
            this.button_F4.Click += new System.EventHandler( this.button_Function_Click );
            // 
            // button_F5
            // 
            resources.ApplyResources( this.button_F5, "button_F5" );
            this.button_F5.Name = "button_F5";
            this.button_F5.TabStop = false;
            this.button_F5.Tag = "4";
            this.button_F5.UseVisualStyleBackColor = true;
            this.button_F5.Click += new System.EventHandler( this.button_Function_Click );
            // 
            // button_F6
            // 
            resources.ApplyResources( this.button_F6, "button_F6" );
            this.button_F6.Name = "button_F6";
            this.button_F6.TabStop = false;
            this.button_F6.Tag = "5";
            this.button_F6.UseVisualStyleBackColor = true;
            this.button_F6.Click += new System.EventHandler( this.button_Function_Click );
            // 
            // button_F7
            // 
            resources.ApplyResources( this.button_F7, "button_F7" );
            this.button_F7.Name = "button_F7";
            this.button_F7.TabStop = false;
            this.button_F7.Tag = "6";
            this.button_F7.UseVisualStyleBackColor = true;
            this.button_F7.Click += new System.EventHandler( this.button_Function_Click );
            // 
            // button_F13
            // 
            resources.ApplyResources( this.button_F13, "button_F13" );
            this.button_F13.Name = "button_F13";
            this.button_F13.TabStop = false;
            this.button_F13.Tag = "12";
            this.button_F13.UseVisualStyleBackColor = true;
            this.button_F13.Click += new System.EventHandler( this.button_Function_Click );
            // 
            // button_F2
            // 
            resources.ApplyResources( this.button_F2, "button_F2" );
            this.button_F2.Name = "button_F2";
            this.button_F2.TabStop = false;
            this.button_F2.Tag = "1";
            this.button_F2.UseVisualStyleBackColor = true;
            this.button_F2.Click += new System.EventHandler( this.button_Function_Click );
            // 
            // button_REV
            // 
            resources.ApplyResources( this.button_REV, "button_REV" );
            this.button_REV.Name = "button_REV";
            this.button_REV.TabStop = false;
            this.button_REV.Tag = "1";
            this.button_REV.UseVisualStyleBackColor = true;
            this.button_REV.Click += new System.EventHandler( this.button_Direction_Click );
            // 
            // button_FWD
            // 
            resources.ApplyResources( this.button_FWD, "button_FWD" );
            this.button_FWD.Name = "button_FWD";
            this.button_FWD.TabStop = false;
            this.button_FWD.Tag = "0";
            this.button_FWD.UseVisualStyleBackColor = true;
            this.button_FWD.Click += new System.EventHandler( this.button_Direction_Click );
            // 
            // button_F1
            // 
            resources.ApplyResources( this.button_F1, "button_F1" );
            this.button_F1.Name = "button_F1";
            this.button_F1.TabStop = false;
            this.button_F1.Tag = "0";
            this.button_F1.UseVisualStyleBackColor = true;
            this.button_F1.Click += new System.EventHandler( this.button_Function_Click );
            // 
            // MeterBox
            // 
            resources.ApplyResources( this.MeterBox, "MeterBox" );
            this.MeterBox.Name = "MeterBox";
            this.MeterBox.TabStop = false;
            this.MeterBox.Paint += new System.Windows.Forms.PaintEventHandler( this.MeterBox_Paint );
            // 
            // cBox_LocChange
            // 
            this.cBox_LocChange.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources( this.cBox_LocChange, "cBox_LocChange" );
            this.cBox_LocChange.FormattingEnabled = true;
            this.cBox_LocChange.Items.AddRange( new object[] {
            resources.GetString( "cBox_LocChange.Items" ),
            resources.GetString( "cBox_LocChange.Items1" )} );
            this.cBox_LocChange.Name = "cBox_LocChange";
            this.cBox_LocChange.TabStop = false;
            this.cBox_LocChange.SelectedIndexChanged += new System.EventHandler( this.cBox_LocChange_SelectedIndexChanged );
            // 
            // button_NewLoc
            // 
            resources.ApplyResources( this.button_NewLoc, "button_NewLoc" );
            this.button_NewLoc.ImageList = this.checkimgList;
            this.button_NewLoc.Name = "button_NewLoc";
            this.button_NewLoc.TabStop = false;
            this.button_NewLoc.UseVisualStyleBackColor = true;
            this.button_NewLoc.Click += new System.EventHandler( this.button_NewLoc_Click );
            // 
            // button_DelLoc
            // 
            resources.ApplyResources( this.button_DelLoc, "button_DelLoc" );
            this.button_DelLoc.ImageList = this.checkimgList;
            this.button_DelLoc.Name = "button_DelLoc";
            this.button_DelLoc.TabStop = false;
            this.button_DelLoc.UseVisualStyleBackColor = true;
            this.button_DelLoc.Click += new System.EventHandler( this.button_DelLoc_Click );
            // 
            // panel6021
            // 
            this.panel6021.Controls.Add( this.label2 );
            this.panel6021.Controls.Add( this.label1 );
            this.panel6021.Controls.Add( this.button6021_REV );
            this.panel6021.Controls.Add( this.button6021_FWD );
            this.panel6021.Controls.Add( this.button6021_F4 );
            this.panel6021.Controls.Add( this.button6021_F3 );
            this.panel6021.Controls.Add( this.button6021_F2 );
            this.panel6021.Controls.Add( this.button6021_F1 );
            this.panel6021.Controls.Add( this.AccBar_6021 );
            this.panel6021.Controls.Add( this.label_Addr );
            this.panel6021.Controls.Add( this.button6021_0 );
            this.panel6021.Controls.Add( this.button6021_9 );
            this.panel6021.Controls.Add( this.button6021_8 );
            this.panel6021.Controls.Add( this.button6021_7 );
            this.panel6021.Controls.Add( this.button6021_6 );
            this.panel6021.Controls.Add( this.button6021_5 );
            this.panel6021.Controls.Add( this.button6021_4 );
            this.panel6021.Controls.Add( this.button6021_3 );
            this.panel6021.Controls.Add( this.button6021_2 );
            this.panel6021.Controls.Add( this.button6021_1 );
            resources.ApplyResources( this.panel6021, "panel6021" );
            this.panel6021.Name = "panel6021";
            // 
            // label2
            // 
            resources.ApplyResources( this.label2, "label2" );
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources( this.label1, "label1" );
            this.label1.Name = "label1";
            // 
            // button6021_REV
            // 
            this.button6021_REV.BackColor = System.Drawing.Color.FromArgb( 0, 192, 0 );
            resources.ApplyResources( this.button6021_REV, "button6021_REV" );
            this.button6021_REV.Name = "button6021_REV";
            this.button6021_REV.TabStop = false;
            this.button6021_REV.Tag = "1";
            this.button6021_REV.UseVisualStyleBackColor = false;
            this.button6021_REV.Click += new System.EventHandler( this.button6021_Direction_Click );
            // 
            // button6021_FWD
            // 
            this.button6021_FWD.BackColor = System.Drawing.Color.FromArgb( 0, 192, 0 );
            resources.ApplyResources( this.button6021_FWD, "button6021_FWD" );
            this.button6021_FWD.Name = "button6021_FWD";
            this.button6021_FWD.TabStop = false;
            this.button6021_FWD.Tag = "0";
            this.button6021_FWD.UseVisualStyleBackColor = false;
            this.button6021_FWD.Click += new System.EventHandler( this.button6021_Direction_Click );
            // 
            // button6021_F4
            // 
            this.button6021_F4.BackColor = System.Drawing.Color.FromArgb( 0, 192, 0 );
            resources.ApplyResources( this.button6021_F4, "button6021_F4" );
            this.button6021_F4.Name = "button6021_F4";
            this.button6021_F4.TabStop = false;
            this.button6021_F4.Tag = "4";
            this.button6021_F4.UseVisualStyleBackColor = false;
            this.button6021_F4.Click += new System.EventHandler( this.button6021_Function_Click );
            // 
            // button6021_F3
            // 
            this.button6021_F3.BackColor = System.Drawing.Color.FromArgb( 0, 192, 0 );
            resources.ApplyResources( this.button6021_F3, "button6021_F3" );
            this.button6021_F3.Name = "button6021_F3";
            this.button6021_F3.TabStop = false;
            this.button6021_F3.Tag = "3";
            this.button6021_F3.UseVisualStyleBackColor = false;
            this.button6021_F3.Click += new System.EventHandler( this.button6021_Function_Click );
            // 
            // button6021_F2
            // 
            this.button6021_F2.BackColor = System.Drawing.Color.FromArgb( 0, 192, 0 );
            resources.ApplyResources( this.button6021_F2, "button6021_F2" );
            this.button6021_F2.Name = "button6021_F2";
            this.button6021_F2.TabStop = false;
            this.button6021_F2.Tag = "2";
            this.button6021_F2.UseVisualStyleBackColor = false;
            this.button6021_F2.Click += new System.EventHandler( this.button6021_Function_Click );
            // 
            // button6021_F1
            // 
            this.button6021_F1.BackColor = System.Drawing.Color.FromArgb( 0, 192, 0 );
            resources.ApplyResources( this.button6021_F1, "button6021_F1" );
            this.button6021_F1.Name = "button6021_F1";
            this.button6021_F1.TabStop = false;
            this.button6021_F1.Tag = "1";
            this.button6021_F1.UseVisualStyleBackColor = false;
            this.button6021_F1.Click += new System.EventHandler( this.button6021_Function_Click );
            // 
            // AccBar_6021
            // 
            this.AccBar_6021.LargeChange = 1;
            resources.ApplyResources( this.AccBar_6021, "AccBar_6021" );
            this.AccBar_6021.Maximum = 16;
            this.AccBar_6021.Name = "AccBar_6021";
            this.AccBar_6021.Scroll += new System.EventHandler( this.AccBar_6021_Scroll );
            // 
            // label_Addr
            // 
            this.label_Addr.BackColor = System.Drawing.Color.Black;
            this.label_Addr.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources( this.label_Addr, "label_Addr" );
            this.label_Addr.ForeColor = System.Drawing.Color.Red;
            this.label_Addr.Name = "label_Addr";
            // 
            // button6021_0
            // 
            this.button6021_0.BackColor = System.Drawing.Color.FromArgb( 0, 192, 0 );
            resources.ApplyResources( this.button6021_0, "button6021_0" );
            this.button6021_0.Name = "button6021_0";
            this.button6021_0.TabStop = false;
            this.button6021_0.Tag = "0";
            this.button6021_0.UseVisualStyleBackColor = false;
            this.button6021_0.Click += new System.EventHandler( this.button6021_Digit_Click );
            // 
            // button6021_9
            // 
            this.button6021_9.BackColor = System.Drawing.Color.FromArgb( 0, 192, 0 );
            resources.ApplyResources( this.button6021_9, "button6021_9" );
            this.button6021_9.Name = "button6021_9";
            this.button6021_9.TabStop = false;
            this.button6021_9.Tag = "9";
            this.button6021_9.UseVisualStyleBackColor = false;
            this.button6021_9.Click += new System.EventHandler( this.button6021_Digit_Click );
            // 
            // button6021_8
            // 
            this.button6021_8.BackColor = System.Drawing.Color.FromArgb( 0, 192, 0 );
            resources.ApplyResources( this.button6021_8, "button6021_8" );
            this.button6021_8.Name = "button6021_8";
            this.button6021_8.TabStop = false;
            this.button6021_8.Tag = "8";
            this.button6021_8.UseVisualStyleBackColor = false;
            this.button6021_8.Click += new System.EventHandler( this.button6021_Digit_Click );
            // 
            // button6021_7
            // 
            this.button6021_7.BackColor = System.Drawing.Color.FromArgb( 0, 192, 0 );
            resources.ApplyResources( this.button6021_7, "button6021_7" );
            this.button6021_7.Name = "button6021_7";
            this.button6021_7.TabStop = false;
            this.button6021_7.Tag = "7";
            this.button6021_7.UseVisualStyleBackColor = false;
            this.button6021_7.Click += new System.EventHandler( this.button6021_Digit_Click );
            // 
            // button6021_6
            // 
            this.button6021_6.BackColor = System.Drawing.Color.FromArgb( 0, 192, 0 );
            resources.ApplyResources( this.button6021_6, "button6021_6" );
            this.button6021_6.Name = "button6021_6";
            this.button6021_6.TabStop = false;
            this.button6021_6.Tag = "6";
            this.button6021_6.UseVisualStyleBackColor = false;
            this.button6021_6.Click += new System.EventHandler( this.button6021_Digit_Click );
            // 
            // button6021_5
            // 
            this.button6021_5.BackColor = System.Drawing.Color.FromArgb( 0, 192, 0 );
            resources.ApplyResources( this.button6021_5, "button6021_5" );
            this.button6021_5.Name = "button6021_5";
            this.button6021_5.TabStop = false;
            this.button6021_5.Tag = "5";
            this.button6021_5.UseVisualStyleBackColor = false;
            this.button6021_5.Click += new System.EventHandler( this.button6021_Digit_Click );
            // 
            // button6021_4
            // 
            this.button6021_4.BackColor = System.Drawing.Color.FromArgb( 0, 192, 0 );
            resources.ApplyResources( this.button6021_4, "button6021_4" );
            this.button6021_4.Name = "button6021_4";
            this.button6021_4.TabStop = false;
            this.button6021_4.Tag = "4";
            this.button6021_4.UseVisualStyleBackColor = false;
            this.button6021_4.Click += new System.EventHandler( this.button6021_Digit_Click );
            // 
            // button6021_3
            // 
            this.button6021_3.BackColor = System.Drawing.Color.FromArgb( 0, 192, 0 );
            resources.ApplyResources( this.button6021_3, "button6021_3" );
            this.button6021_3.Name = "button6021_3";
            this.button6021_3.TabStop = false;
            this.button6021_3.Tag = "3";
            this.button6021_3.UseVisualStyleBackColor = false;
            this.button6021_3.Click += new System.EventHandler( this.button6021_Digit_Click );
            // 
            // button6021_2
            // 
            this.button6021_2.BackColor = System.Drawing.Color.FromArgb( 0, 192, 0 );
            resources.ApplyResources( this.button6021_2, "button6021_2" );
            this.button6021_2.Name = "button6021_2";
            this.button6021_2.TabStop = false;
            this.button6021_2.Tag = "2";
            this.button6021_2.UseVisualStyleBackColor = false;
            this.button6021_2.Click += new System.EventHandler( this.button6021_Digit_Click );
            // 
            // button6021_1
            // 
            this.button6021_1.BackColor = System.Drawing.Color.FromArgb( 0, 192, 0 );
            resources.ApplyResources( this.button6021_1, "button6021_1" );
            this.button6021_1.Name = "button6021_1";
            this.button6021_1.TabStop = false;
            this.button6021_1.Tag = "1";
            this.button6021_1.UseVisualStyleBackColor = false;
            this.button6021_1.Click += new System.EventHandler( this.button6021_Digit_Click );
            // 
            // LeverBox
            // 
            resources.ApplyResources( this.LeverBox, "LeverBox" );
            this.LeverBox.Name = "LeverBox";
            this.LeverBox.TabStop = false;
            this.LeverBox.MouseDown += new System.Windows.Forms.MouseEventHandler( this.LeverBox_MouseDown );
            this.LeverBox.Paint += new System.Windows.Forms.PaintEventHandler( this.LeverBox_Paint );
            // 
            // Form1
            // 
            resources.ApplyResources( this, "$this" );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.panel6021 );
            this.Controls.Add( this.listView1 );
            this.Controls.Add( this.button_DelLoc );
            this.Controls.Add( this.button_NewLoc );
            this.Controls.Add( this.cBox_LocChange );
            this.Controls.Add( this.button_SpeedReset );
            this.Controls.Add( this.panelMessage );
            this.Controls.Add( this.button_AnyLocs );
            this.Controls.Add( this.button_F10 );
            this.Controls.Add( this.button_F11 );
            this.Controls.Add( this.button_F12 );
            this.Controls.Add( this.button_F14 );
            this.Controls.Add( this.button_F8 );
            this.Controls.Add( this.button_F9 );
            this.Controls.Add( this.button_F3 );
            this.Controls.Add( this.button_F4 );
            this.Controls.Add( this.button_F5 );
            this.Controls.Add( this.button_F6 );
            this.Controls.Add( this.button_F7 );
            this.Controls.Add( this.button_F13 );
            this.Controls.Add( this.button_F2 );
            this.Controls.Add( this.button_REV );
            this.Controls.Add( this.button_FWD );
            this.Controls.Add( this.button_F1 );
            this.Controls.Add( this.MeterBox );
            this.Controls.Add( this.toolStrip );
            this.Controls.Add( this.LeverBox );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler( this.Form1_Load );
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.Form1_FormClosing );
            this.KeyDown += new System.Windows.Forms.KeyEventHandler( this.Form1_KeyDown );
            this.toolStrip.ResumeLayout( false );
            this.toolStrip.PerformLayout();
            this.panelMessage.ResumeLayout( false );
            this.panelMessage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)( this.MeterBox )).EndInit();
            this.panel6021.ResumeLayout( false );
            this.panel6021.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)( this.AccBar_6021 )).EndInit();
            ((System.ComponentModel.ISupportInitialize)( this.LeverBox )).EndInit();
            this.ResumeLayout( false );
        }

        //*************************************************************
        /// <summary>
        /// コマンドを文字列に変換しシリアルを通じて送信
        /// </summary>
        //*************************************************************
        private void SendCommand( String inCommandText )
        {
            // Writes only while the port is open; WriteLine appends the port's NewLine, so the
            // controller receives one command per line. With the port closed, an error is shown
            // only in control mode 1; in mode 0 the command is dropped silently, which lets
            // power-off and closing run without a port.
            if ( serialPort.IsOpen )
            {
                serialPort.WriteLine( inCommandText );
                label_Message.Text = "SEND: " + inCommandText;
            }
            else if ( Module1.gControlMode == 1 )
            {
                label_Message.Text = "Error of serial port occured. Cannot send command.";
            }
        }

        //*************************************************************
        /// <summary>
        /// 機関車の速度設定
        /// </summary>
        /// <param name="inAddress">機関車経路</param>
        /// <param name="inSpeed">0-1024</param>
        //*************************************************************
        private void RAILUINO_setLocoSpeed( int inAddress, int inSpeed )
        {
            String _sendText = null;
            // Format Example: setLocoSpeed( 3, 500 )

            _sendText = "setLocoSpeed(" + inAddress.ToString() + "," + inSpeed.ToString() + ")";
            // Example: address 3 and speed 500 produce "setLocoSpeed(3,500)". inSpeed is sent as
            // given, so callers keep it within 0–1024, as timerDraw_Tick and AccBar_6021_Scroll do
            // by clamping.
            SendCommand( _sendText );
        }

        //*************************************************************
        /// <summary>
        /// 機関車の速度を1段階アップ
        /// </summary>
        //*************************************************************
        private void RAILUINO_accelerateLoco( int inAddress )
        {
            String _sendText = null;
            // Format Example: accelerateLoco(3)

            _sendText = "accelerateLoco(" + inAddress.ToString() + ")";
            // Produces e.g. "accelerateLoco(3)" with no spaces.
            SendCommand( _sendText );
        }

        //*************************************************************
        /// <summary>
        /// 機関車の速度を1段階ダウン
        /// </summary>
        //*************************************************************
        private void RAILUINO_decelerateLoco( int inAddress )
        {
            String _sendText = null;
            // Format Example: decelerateLoco(3)

            _sendText = "decelerateLoco(" + inAddress.ToString() + ")";
            // Produces e.g. "decelerateLoco(3)".
            SendCommand( _sendText );
        }

        //*************************************************************
        /// <summary>
        /// 機関車の進行方向を逆転
        /// </summary>
        //*************************************************************
        private void RAILUINO_toggleLocoDirection( int inAddress )
        {
            String _sendText = null;
            // Format Example: toggleLocoDirection(3)

            _sendText = "toggleLocoDirection(" + inAddress.ToString() + ")";
            // Produces e.g. "toggleLocoDirection(3)"; the controller, not this form, keeps track
            // of the resulting direction.
            SendCommand( _sendText );
        }

        //*************************************************************
        /// <summary>
        /// 機関車ファンクション機能切替
        /// </summary>
        //*************************************************************
        private void RAILUINO_toggleLocoFunction( int inAddress, int inFunction )
        {
            String _sendText = null;
            // Format Example: toggleLocoFunction(3, 128)

            _sendText = "toggleLocoFunction(" + inAddress.ToString() + "," + inFunction.ToString() + ")";
            // The generated text has no space after the comma, e.g. "toggleLocoFunction(3,128)".
            SendCommand( _sendText );
        }

        //*************************************************************
        /// <summary>
        /// 機関車ファンクション機能ON/OFF
        /// </summary>
        //*************************************************************
        private void RAILUINO_setLocoFunction( int inAddress, int inFunction, int inPower )
        {
            String _sendText = null;
            // Format Example: setLocoFunction(3,128,1)

            _sendText = "setLocoFunction(" + inAddress.ToString() + "," + inFunction.ToString() + "," + inPower.ToString() + ")";
            // inPower is 1 or 0. The momentary paths in button_Function_Click and
            // button6021_Function_Click send 1 and then 0 one second later.
            SendCommand( _sendText );
        }

        //*************************************************************
        /// <summary>
        /// 機関車の進行方向を指定
        /// </summary>
        /// <param name="inDirection">1=正方向 2=逆方向</param>
        //*************************************************************
        private void RAILUINO_setLocoDirection( int inAddress, int inDirection )
        {
            String _sendText = null;
            // Format Example setLocoDirection(3,0)

            _sendText = "setLocoDirection(" + inAddress.ToString() + "," + inDirection.ToString() + ")";
            // Callers pass 1 from forward buttons (Tag 0) and 2 from reverse buttons (Tag 1), e.g.
            // "setLocoDirection(3,2)".
            SendCommand( _sendText );
        }

        //*************************************************************
        /// <summary>
        /// 転轍器の通過進路を指定
        /// </summary>
        /// <param name="inAddress">転轍器番号</param>
        /// <param name="inDirection">0=直進 or 1=カーブ</param>
        //*************************************************************
        private void RAILUINO_setTurnout( int inAddress, int inDirection )
        {
            String _sendText = null;
            int _RealAddress;

            // Worked example: list item 3 gives 3 + 12287 = 12290, the value in the format example
            // below; item 1 gives 12288.
            _RealAddress = inAddress + 12287;
            // Format Example setTurnout(12290,0)

            _sendText = "setTurnout(" + _RealAddress.ToString() + "," + inDirection.ToString() + ")";
            SendCommand( _sendText );
        }

        //*************************************************************
        /// <summary>
        /// 軌道の給電
        /// </summary>
        /// <param name="inPower">0=無給電 or 1=給電</param>
        //*************************************************************
        private void RAILUINO_setPower( int inPower )
        {
            String _sendText = null;
            // Format Example setPower(1)

            _sendText = "setPower(" + inPower.ToString() + ")";
            // The command is sent only if the port is open, but the next line always sets the
            // mode.
            SendCommand( _sendText );
            // Setting Module1.gControlMode to the same value is what switches the whole form
            // between idle (0) and running (1). The paint handlers, key handler and SendCommand
            // all read this mode.
            Module1.gControlMode = inPower;
        }

        //*************************************************************
        /// <summary>
        /// 設定ファイル保存
        /// </summary>
        //*************************************************************
        public void WriteXMLSetting()
        {
            FileStream _stream = null;
            XmlSerializer _serializer = null;

            // gAppSettings must be non-null here; Form1_FormClosing creates it if needed before
            // calling.
            _serializer = new XmlSerializer( typeof( AppSetting ) );
            // FileMode.Create replaces any existing settings.xml in the program folder.
            _stream = new FileStream( Application.StartupPath + "\\settings.xml", FileMode.Create );

            _serializer.Serialize( _stream, gAppSettings );
            _stream.Close();
        }

        //*************************************************************
        /// <summary>
        /// 設定ファイル読込
        /// </summary>
        //*************************************************************
        public bool ReadXMLSetting()
        {
            // Returns true only when settings.xml existed and was deserialized. Otherwise
            // gAppSettings keeps the defaults COM1 and 115200. Form1_Load ignores the return
            // value.
            FileStream _stream = null;
            Boolean _Loaded = false;
            XmlSerializer _serializer = null;

            // Ensures an object exists for the defaults branch; the load branch replaces it
            // anyway.
            if ( gAppSettings == null )
            {
                gAppSettings = new AppSetting();
            }

            if ( File.Exists( Application.StartupPath + "\\settings.xml" ) )
            {
                _serializer = new XmlSerializer( typeof( AppSetting ) );
                _stream = new FileStream( Application.StartupPath + "\\settings.xml", FileMode.Open );

                gAppSettings = (AppSetting) _serializer.Deserialize( _stream );
                _stream.Close();
                _Loaded = true;
            }
            else
            { // set default values
                gAppSettings.mPortName = "COM1";
                gAppSettings.mBaudrate = 115200;
            }

            return _Loaded;
        }

        //*************************************************************
        /// <summary>
        /// ローカルDB書き込み
        /// </summary>
        //*************************************************************
        private void WriteLocDB()
        {
            int _i;
            int _funcid;
            String _functionform;
            StreamWriter _sw = null;

            _functionform = null;
            // The append flag is false, so LocDB.dat is rewritten completely from gLocList each
            // time.
            _sw = new StreamWriter( Application.StartupPath + "\\LocDB.dat", false );
            for ( _i = 0; _i < gLocList.Count; _i++ )
            { // 個数分繰り返し

                _functionform = "";
                // Builds a 16-character function field: '2' for a function marked momentary in the
                // editor, '0' otherwise. A latched state of 1 is saved as '0', so only the marking
                // survives a restart. Example: F1 and F3 marked gives "2020000000000000".
                for ( _funcid = 0; _funcid < 16; _funcid++ )
                {
                    if ( gLocList[_i].mFunctionTable[_funcid] == 2 )
                    {
                        _functionform = _functionform + "2";
                    }
                    else
                    {
                        _functionform = _functionform + "0";
                    }
                }
                // Field order is address, second address, quoted name, item number, quoted maker,
                // function string, max speed, acc ratio, reduce ratio, acc gears, reduce gears.
                // Quotes inside names are doubled so TextFieldParser in ReadLocDB reads each back
                // as one field.
                _sw.WriteLine( String.Format( "{0},{1},\"{2}\",{3},\"{4}\",{5},{6},{7},{8},{9},{10}",
                        gLocList[_i].mLocAddr,
                        gLocList[_i].mLocAddr_dbl,
                        gLocList[_i].mLocName.Replace( "\"", "\"\"" ),
                        gLocList[_i].mLocItemNo,
                        gLocList[_i].mLocManufacture.Replace( "\"", "\"\"" ),
                        _functionform,
                        gLocList[_i].mMaxSpeed,
                        gLocList[_i].mSpeedAccRatio,
                        gLocList[_i].mSpeedRedRatio,
                        gLocList[_i].mSpeedAccGears,
                        gLocList[_i].mSpeedRedGears ) );
            }

            _sw.Close();

        }

        //*************************************************************
        /// <summary>
        /// ローカルDB読み込み
        /// </summary>
        //*************************************************************
        private void ReadLocDB()
        {
            // Appends one LocData per CSV line of LocDB.dat to gLocList. It then makes sure the
            // list holds at least one record, so selection index 0 is always valid.
            LocData _local;
            String[] _fields;
            String _functionform;
            int _funcid;
            TextFieldParser _parser = null;

            _local = null;
            _fields = null;
            _functionform = null;

            if ( File.Exists( Application.StartupPath + "\\LocDB.dat" ) )
            {
                _parser = new TextFieldParser( Application.StartupPath + "\\LocDB.dat" );

                // Delimited mode with comma separators matches WriteLocDB. ReadFields also removes
                // the enclosing quotes and undoubles inner quotes.
                _parser.TextFieldType = FieldType.Delimited;
                _parser.SetDelimiters( "," );
                while ( _parser.EndOfData == false )
                {
                    _local = new LocData();

                    _fields = _parser.ReadFields();
                    // ParseStrToInt turns an empty or non-numeric field into 0 instead of failing.
                    _local.mLocAddr = ParseStrToInt( _fields[0] );
                    _local.mLocAddr_dbl = ParseStrToInt( _fields[1] );
                    _local.mLocName = _fields[2];
                    _local.mLocItemNo = ParseStrToInt( _fields[3] );
                    _local.mLocManufacture = _fields[4];
                    _functionform = _fields[5];
                    _local.mMaxSpeed = ParseStrToInt( _fields[6] );
                    _local.mSpeedAccRatio = ParseStrToInt( _fields[7] );
                    _local.mSpeedRedRatio = ParseStrToInt( _fields[8] );
                    _local.mSpeedAccGears = ParseStrToInt( _fields[9] );
                    _local.mSpeedRedGears = ParseStrToInt( _fields[10] );

                    _local.mFunctionTable = new int[16];

                    // An empty function field leaves all 16 entries at 0. Otherwise each of the
                    // first 16 characters sets 2 (momentary) or 0.
                    if ( _functionform != "" )
                    {
                        for ( _funcid = 0; _funcid < 16; _funcid++ )
                        {
                            if ( _functionform.Substring( _funcid, 1 ) == "2" )
                            {
                                _local.mFunctionTable[_funcid] = 2;
                            }
                            else
                            {
                                _local.mFunctionTable[_funcid] = 0;
                            }
                        }
                    }
                    // Records keep their file order, which is also the order of the combo box
                    // entries.
                    gLocList.Add( _local ); // データを入れてListに詰める場合
                }
                _parser.Close();
            }

            // Only when the file was missing or had no lines is a single default record at address
            // 3 added, with all functions at 0.
            if ( gLocList.Count == 0 )
            { // default value
                _local = new LocData();

                _local.mLocAddr = 3;
                _local.mLocName = "DB ICE3";
                _local.mLocItemNo = 57305;
                _local.mLocManufacture = "PIKO";
                _local.mMaxSpeed = 240;
                _local.mSpeedAccRatio = 3;
                _local.mSpeedRedRatio = 3;
                _local.mSpeedAccGears = 5;
                _local.mSpeedRedGears = 8;

                _local.mFunctionTable = new int[16];

                gLocList.Add( _local );
            }
        }

        //*************************************************************
        /// <summary>
        /// LocDBのロケ一覧表示
        /// </summary>
        //*************************************************************
        private void UpdateLocDisplay()
        {
            // Rebuilds the combo box from gLocList and restores the previous selection, clamped
            // into range. Each entry reads "addr: name", or "addr/addr2: name" when a second
            // address is set, with bit 0x4000 masked off by GetAddress.
            int _i;
            int _oldsel;
            int _tempaddr;
            int _tempaddrdbl;

            _oldsel = cBox_LocChange.SelectedIndex;
            cBox_LocChange.Items.Clear();
            for ( _i = 0; _i < gLocList.Count; _i++ )
            {
                _tempaddr = GetAddress( gLocList[_i].mLocAddr );
                _tempaddrdbl = GetAddress( gLocList[_i].mLocAddr_dbl );
                // A masked second address of 0 means a single loco, so only one number is shown.
                if ( _tempaddrdbl == 0 )
                {
                    cBox_LocChange.Items.Add( _tempaddr.ToString() + ": " + gLocList[_i].mLocName );
                }
                else
                {
                    cBox_LocChange.Items.Add( _tempaddr.ToString() + "/" + _tempaddrdbl.ToString() + ": " + gLocList[_i].mLocName );
                }
            }
            // -1, as on the first call from the power button, becomes 0.
            if ( _oldsel < 0 )
            {
                _oldsel = 0;
            }
            // Example: deleting the last of three entries leaves old index 2 with two items, so
            // the selection becomes 1.
            if ( _oldsel >= cBox_LocChange.Items.Count )
            {
                _oldsel = cBox_LocChange.Items.Count - 1;
            }
            // When the index changes, setting it raises cBox_LocChange_SelectedIndexChanged, which
            // loads that loco's name and saved speed.
            cBox_LocChange.SelectedIndex = _oldsel;
        }

        //*************************************************************
        /// <summary>
        /// コントロールの有効無効設定
        /// </summary>
        //*************************************************************
        private void ControlAvailability( Boolean inAvailable )
        {
            // Enables or disables all driving controls together, both timers included. The power,
            // close and serial-config buttons are never changed, so they stay usable in both
            // modes.
            button_F1.Enabled = inAvailable;
            button_F2.Enabled = inAvailable;
            button_F3.Enabled = inAvailable;
            button_F4.Enabled = inAvailable;
            button_F5.Enabled = inAvailable;
            button_F6.Enabled = inAvailable;
            button_F7.Enabled = inAvailable;
            button_F8.Enabled = inAvailable;
            button_F9.Enabled = inAvailable;
            button_F10.Enabled = inAvailable;
            button_F11.Enabled = inAvailable;
            button_F12.Enabled = inAvailable;
            button_F13.Enabled = inAvailable;
            button_F14.Enabled = inAvailable;
            button_FWD.Enabled = inAvailable;
            button_REV.Enabled = inAvailable;
            button_SpeedReset.Enabled = inAvailable;
            cBox_LocChange.Enabled = inAvailable;
            listView1.Enabled = inAvailable;
            button_AnyLocs.Enabled = inAvailable;
            // The timers start here, but their first tick can only come after the power click
            // handler returns. By then UpdateLocDisplay has selected an entry, so their
            // SelectedIndex lookups are valid.
            timerSpeed.Enabled = inAvailable;
            timerDraw.Enabled = inAvailable;

            button_NewLoc.Enabled = inAvailable;
            button_DelLoc.Enabled = inAvailable;

            SButton_Loc.Enabled = inAvailable;
            SButton_Acc.Enabled = inAvailable;
            SButton_KPAD.Enabled = inAvailable;

            button6021_0.Enabled = inAvailable;
            button6021_1.Enabled = inAvailable;
            button6021_2.Enabled = inAvailable;
            button6021_3.Enabled = inAvailable;
            button6021_4.Enabled = inAvailable;
            button6021_5.Enabled = inAvailable;
            button6021_6.Enabled = inAvailable;
            button6021_7.Enabled = inAvailable;
            button6021_8.Enabled = inAvailable;
            button6021_9.Enabled = inAvailable;
            button6021_F1.Enabled = inAvailable;
            button6021_F2.Enabled = inAvailable;
            button6021_F3.Enabled = inAvailable;
            button6021_F4.Enabled = inAvailable;
            button6021_FWD.Enabled = inAvailable;
            button6021_REV.Enabled = inAvailable;
            AccBar_6021.Enabled = inAvailable;

        }

        //*************************************************************
        /// <summary>
        /// アドレスフィールドから上位ビットを削り下位ビットで操作
        /// </summary>
        //*************************************************************
        private int GetAddress( int inAddress )
        {
            int _address;
            // Keeps the low 14 bits, dropping bit 0x4000: 16387 gives 3. Used for display and for
            // the editor fields.
            _address = inAddress & 0x3FFF;
            return _address;
        }

        private int GetAddressSpeed( int inAddress )
        {
            int _address;
            // Keeps the low 15 bits, so bit 0x4000 stays in: 16387 stays 16387. This is the form
            // used in speed, direction and function commands.
            _address = inAddress & 0x7FFF;
            return _address;
        }

        //*************************************************************
        /// <summary>
        /// アドレスフィールドから上位ビットを取得し、mfxロケか否かを調べる
        /// </summary>
        //*************************************************************
        private Boolean GetAddressMFX( int inAddress )
        {
            Boolean _returnvalue;
            int _mfxbit;
            // Tests the same 16384 bit that the loco editor adds when its MFX box is checked.
            _mfxbit = inAddress & 0x4000; // 16384
            if ( _mfxbit == 0 )
            {
                _returnvalue = false;
            }
            else
            {
                _returnvalue = true;
            }
            return _returnvalue;
        }

        //*************************************************************
        /// <summary>
        /// 文字列を整数に変換
        /// </summary>
        //*************************************************************
        private int ParseStrToInt( String aText )
        {
            int _parsedvalue;
            // TryParse leaves the out value at 0 on failure, so empty, blank or out-of-range text
            // returns 0. The success flag is ignored.
            Int32.TryParse( aText, out _parsedvalue );
            return _parsedvalue;
        }

        //********************************************************************
        // コントロールレバーの増し減し操作を一行で書くため
        //********************************************************************
        private void IncrementLever()
        {
            // Moves one notch toward power but never past mSpeedAccGears of the selected loco;
            // from B2 it goes to B1. Refresh redraws the lever at once.
            if ( LeverValue < gLocList[cBox_LocChange.SelectedIndex].mSpeedAccGears )
            {
                LeverValue = LeverValue + 1;
            }
            LeverBox.Refresh();
        }
        private void DecrementLever()
        {
            // The lower limit is minus mSpeedRedGears: with 8 brake notches the lever stops at -8,
            // shown as B8.
            if ( LeverValue > gLocList[cBox_LocChange.SelectedIndex].mSpeedRedGears *-1 )
            {
                LeverValue = LeverValue - 1;
            }
            LeverBox.Refresh();
        }
        private void UpdateLever( int inValue )
        {
            // Sets the lever with no range check. Callers pass 0 or a notch already derived from
            // the loco's gear counts.
            LeverValue = inValue;
            LeverBox.Refresh();
        }

        //********************************************************************
        // コントロールモニター起動停止。serialPortのオープン・クローズ設定
        //********************************************************************
        private void SButton_Power_Click( object sender, EventArgs e )
        {
            String[] _serial;

            // Works as a toggle keyed on Module1.gControlMode. It needs at least one port on the
            // system, opens the configured port if it is closed, and then either resets and powers
            // the track or turns power off.
            _serial = SerialPort.GetPortNames();
            if ( _serial.Length > 0 )
            {
                if ( !serialPort.IsOpen )
                { // シリアルポートが開いていないときは試みる

                    try
                    {
                        // Bad names, missing ports and ports in use land in the catch. The message
                        // is shown and the mode stays unchanged.
                        serialPort.Open();
                    }
                    catch ( Exception _e ) when ( _e is ArgumentException || _e is IOException || _e is UnauthorizedAccessException )
                    { // エラー発生はここでキャッチします
                        label_Message.Text = _e.Message;
                        return;
                    }
                }
                if ( serialPort.IsOpen )
                {
                    // Mode 0 sends setPower(0), waits 100 ms and sends setPower(1); the second
                    // call sets gControlMode to 1.
                    if ( Module1.gControlMode == 0 )
                    {
                        /* 念のためリセットをかける */
                        RAILUINO_setPower( 0 );
                        // Blocks the UI thread for 100 ms between the two commands.
                        Thread.Sleep( 100 );

                        RAILUINO_setPower( 1 );

                        SButton_Power.Text = "STOP";
                        ControlAvailability( true );
                        // Fills the combo box and selects an entry, giving the timers and paint
                        // handlers a valid SelectedIndex.
                        UpdateLocDisplay();
                    }
                    else
                    {
                        // Sets gControlMode to 0, so the meter and lever repaint in their idle
                        // form and the key handler ignores keys.
                        RAILUINO_setPower( 0 );

                        SButton_Power.Text = "START";
                        ControlAvailability( false );
                    }
                }
                else
                {
                    label_Message.Text = "Serial Port is not available.";
                }
            }
            else
            {
                // GetPortNames returned nothing, so no open is attempted.
                label_Message.Text = "Not found Serial Port.";
            }
        }

        //********************************************************************
        // アプリケーションクローズ
        //********************************************************************
        private void SButton_Close_Click( object sender, EventArgs e )
        {
            Close();
        }

        //********************************************************************
        // 起動時の初期化
        //********************************************************************
        private void Form1_Load( object sender, EventArgs e )
        {
            int i;
            ListViewItem item = null;

            // Adds items 1 to 255, one per turnout number. listView1_ItemChecked parses the item
            // text back as the address.
            listView1.BeginUpdate();
            listView1.Items.Clear();
            for ( i = 1; i < 256; i++ )
            {
                item = new ListViewItem( i.ToString() );
                listView1.Items.Add( item );
            }
            listView1.EndUpdate();

            // Settings must load before the port is configured below. ReadLocDB must run before
            // any handler indexes gLocList.
            ReadXMLSetting();
            ReadLocDB();

            // Applied to the closed port; only the power button or the serial dialog opens it.
            serialPort.BaudRate = gAppSettings.mBaudrate;
            serialPort.PortName = gAppSettings.mPortName;

            // The width and the 0×0 list reproduce page 1 (lever and meter), the same state as
            // SButton_Page_Click case 1.
            this.Width = 734;
            listView1.Visible = true;
            listView1.Size = new Size( 0, 0 );

            panel6021.Visible = false;
            panel6021.Left = 14;
            panel6021.Top = 40;

            // Starts idle. ControlAvailability(false) keeps the driving controls and timers off
            // until power-on succeeds.
            Module1.gControlMode = 0;

            ControlAvailability( false );
        }

        //********************************************************************
        // serial cble 設定ダイアログ表示
        //********************************************************************
        private void SButton_CfgSerial_Click( object sender, EventArgs e )
        {
            Config_Serial _dlg = null;

            // Preloads the dialog with the available port names and the current settings. On OK
            // the port is closed, reconfigured from the combo text and reopened.
            _dlg = new Config_Serial();

            _dlg.cBox_SerialPort.Items.Clear();
            _dlg.cBox_SerialPort.Items.AddRange( SerialPort.GetPortNames() );
            _dlg.cBox_SerialPort.Text = serialPort.PortName;
            _dlg.cBox_Baudrate.Text = serialPort.BaudRate.ToString();

            _dlg.ShowDialog( this );

            if ( _dlg.DialogResult == DialogResult.OK )
            {
                // Closing first is needed because SerialPort refuses a PortName change while open.
                // The port is left closed if any later step throws.
                serialPort.Close();
                try
                {
                    serialPort.PortName = _dlg.cBox_SerialPort.Text;
                    // int.Parse throws FormatException or OverflowException for text such as
                    // "96OO". These are caught and shown, like open failures.
                    serialPort.BaudRate = int.Parse( _dlg.cBox_Baudrate.Text );
                    serialPort.Open();
                }
                catch ( Exception _e ) when ( _e is ArgumentException || _e is FormatException || _e is OverflowException || _e is IOException || _e is UnauthorizedAccessException )
                {
                    label_Message.Text = _e.Message;
                }
            }

            _dlg.Dispose();
        }

        //********************************************************************
        // 機関車ファンクションON/OFFボタン
        //********************************************************************
        private void button_Function_Click( object sender, EventArgs e )
        {
            int _actiontype;
            int _funcid;
            int _address;
            Button _btn = null;

            // Tag gives the function index 0–13 (F1 has Tag 0). The selected loco's table entry
            // chooses the action: 0 or 1 is a latched state that is flipped and sent, and 2 is
            // momentary, sent as on and then off.
            _btn = (Button) sender;

            _address = gLocList[cBox_LocChange.SelectedIndex].mLocAddr;

            _funcid = int.Parse( _btn.Tag.ToString() );

            _actiontype = gLocList[cBox_LocChange.SelectedIndex].mFunctionTable[_funcid];

            if ( _actiontype < 2 )
            {
                // Math.Abs(x - 1) maps 0 to 1 and 1 to 0. Storing the result makes the next click
                // send the opposite state.
                _actiontype = Math.Abs( _actiontype - 1 );

                // Only the first address gets the function, with bit 0x4000 kept by
                // GetAddressSpeed; mLocAddr_dbl is not sent.
                RAILUINO_setLocoFunction( GetAddressSpeed( _address ), _funcid, _actiontype );
                gLocList[cBox_LocChange.SelectedIndex].mFunctionTable[_funcid] = _actiontype;
            }
            else
            {
                RAILUINO_setLocoFunction( GetAddressSpeed( _address ), _funcid, 1 );
                // Blocks the UI thread for one second, so the form neither repaints nor responds
                // until the off command is sent.
                Thread.Sleep( 1000 );
                RAILUINO_setLocoFunction( GetAddressSpeed( _address ), _funcid, 0 );
            }

        }

        //********************************************************************
        // ポイント操作
        //********************************************************************
        private void listView1_ItemChecked( object sender, ItemCheckedEventArgs e )
        {
            ListViewItem _item = null;
            int _tempaddr;

            _item = e.Item;
            // Item text is the turnout number 1–255. Checked sends direction 1 and unchecked sends
            // 0, through setTurnout, which adds 12287.
            _tempaddr = int.Parse( _item.Text );
            if ( _item.Checked )
            { // カーブ
                RAILUINO_setTurnout( _tempaddr, 1 );
            }
            else
            { // 直進
                RAILUINO_setTurnout( _tempaddr, 0 );
            }
        }

        //********************************************************************
        // アプリケーションを閉じる
        //********************************************************************
        private void Form1_FormClosing( object sender, FormClosingEventArgs e )
        {
            // Saves the current port settings and the loco list. If the port is open, it then
            // powers the track off and waits 100 ms before closing.
            if ( gAppSettings == null )
            {
                gAppSettings = new AppSetting();
            }

            // Takes the values from the live port, so changes made in the serial dialog persist
            // even if the open failed.
            gAppSettings.mBaudrate = serialPort.BaudRate;
            gAppSettings.mPortName = serialPort.PortName;

            WriteXMLSetting();

            // Runs even if power was never switched on. In that case the default record is written
            // when the file was missing.
            WriteLocDB();

            if ( serialPort.IsOpen )
            { // シリアルポートが開いているときRailuinoを停止させる
              /* 念のためリセットをかける */
                RAILUINO_setPower( 0 );
                Thread.Sleep( 100 );
            }
            serialPort.Close();
        }

        //********************************************************************
        // 機関車の移動方向を変えるボタン
        //********************************************************************
        private void button_Direction_Click( object sender, EventArgs e )
        {
            // Tag 0 (FWD) sends direction 1 and Tag 1 (REV) sends 2. The same direction also goes
            // to the second loco of a double header when mLocAddr_dbl is above 0.
            int _addrtype;
            int _addr;
            int _addr_dbl;
            Button _btn = null;

            _btn = (Button) sender;

            _addrtype = int.Parse( _btn.Tag.ToString() );
            _addr = GetAddressSpeed( gLocList[cBox_LocChange.SelectedIndex].mLocAddr );
            _addr_dbl = GetAddressSpeed( gLocList[cBox_LocChange.SelectedIndex].mLocAddr_dbl );

            switch ( _addrtype )
            {
            case 0:
                RAILUINO_setLocoDirection( _addr, 1 );
                break;
            case 1:
                RAILUINO_setLocoDirection( _addr, 2 );
                break;
            }

            // A second address of 0 means a single loco. Because GetAddressSpeed keeps bit 0x4000,
            // a second address of 0 with only that bit set still counts as present.
            if ( _addr_dbl > 0 )
            {
                switch ( _addrtype )
                {
                case 0:
                    RAILUINO_setLocoDirection( _addr_dbl, 1 );
                    break;
                case 1:
                    RAILUINO_setLocoDirection( _addr_dbl, 2 );
                    break;
                }
            }
        }

        //********************************************************************
        // メーター描画
        //********************************************************************
        private void MeterBox_Paint( object sender, PaintEventArgs e )
        {
            Graphics g = null;
            int angle;
            int radx;
            RectangleF rect;
            Pen pen = null;
            Pen pen2 = null;
            Font font = null;
            Font font2 = null;
            StringFormat sf = null;
            String LeverValueTxt = null;
            int MaxSpeed;
            int cx;
            int cy;
            LinearGradientBrush brushB1 = null;
            LinearGradientBrush brushB2 = null;
            LinearGradientBrush brushB3 = null;
            LinearGradientBrush brushB4 = null;
            LinearGradientBrush brushB5 = null;

            // Draws a speedometer centred at (160,160) with a radius of 150: stacked gradient
            // rings, ticks over a 240° arc, scale labels from 0 to the maximum speed, the lever
            // text, and a red needle whose angle comes from Module1.gCurrentLocSpeed.
            angle = 0;
            cy = 160;
            cx = 160;
            radx = 150;

            g = e.Graphics;           // グラフィックスオブジェクト作成
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            { // メーター円
                rect = new Rectangle( 0, 0, cx * 2 - 1, cy * 2 - 1);
                brushB1 = new System.Drawing.Drawing2D.LinearGradientBrush( rect,
                    Color.Gray, Color.Black, System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal );
                g.FillEllipse(brushB1,rect);
                // Each Inflate shrinks the rectangle on all sides, so every ellipse sits inside
                // the previous one. The ring rectangle ends 6 px in from the 319 px outer circle.
                rect.Inflate(-1,-1);
                brushB2 = new System.Drawing.Drawing2D.LinearGradientBrush( rect,
                    Color.LightGray, Color.Gray, System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal );
                g.FillEllipse(brushB2,rect);
                rect.Inflate(-3,-3);
                brushB3 = new System.Drawing.Drawing2D.LinearGradientBrush( rect,
                    Color.DarkGray, Color.White, System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal );
                g.FillEllipse(brushB3,rect);
                rect.Inflate(-2,-2);
                brushB4 = new System.Drawing.Drawing2D.LinearGradientBrush( rect,
                    Color.FromArgb(60, 60, 60), Color.FromArgb(20,20,20), System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal );
                g.FillEllipse(brushB4,rect);

                pen = new Pen(Color.White);
                pen.Width = 4;
                pen2 = new Pen(Color.Red);
                pen.Width = 2;
                // 31 minor ticks every 8° from 60° to 300°. Subtracting 270 before converting to
                // radians puts 60° at lower left, 180° straight up and 300° at lower right, since
                // screen y grows downward.
                for ( int i = 0; i <= 30; ++i )
                {
                    angle = i * 8 + 60;
                    int pxa = cx + Convert.ToInt32( ( radx )* Math.Cos( ( angle - 270 )*2*Math.PI / 360 ) );
                    int pya = cy + Convert.ToInt32( ( radx ) * Math.Sin( ( angle - 270 ) * 2 * Math.PI/ 360 ) );
                    int pxb = cx + Convert.ToInt32( ( radx -12 ) * Math.Cos( ( angle - 270 ) * 2 * Math.PI/ 360 ) );
                    int pyb = cy + Convert.ToInt32( ( radx -12 ) * Math.Sin( ( angle - 270 ) * 2 * Math.PI/ 360 ) );
                    g.DrawLine( pen, pxa, pya, pxb, pyb );
                }
                pen.Width = 4;
                // 7 longer major ticks every 40°, one for each of the seven scale labels drawn
                // below.
                for ( int i = 0; i <= 6; ++i )
                {
                    angle = i * 10 * 4 +  60;
                    int pxa = cx + Convert.ToInt32( ( radx )* Math.Cos( ( angle - 270 )*2*Math.PI/360 ) );
                    int pya = cy + Convert.ToInt32( ( radx ) * Math.Sin( ( angle - 270 ) * 2 * Math.PI/ 360 ) );
                    int pxb = cx + Convert.ToInt32( ( radx -24 ) * Math.Cos( ( angle - 270 ) * 2 * Math.PI/ 360 ) );
                    int pyb = cy + Convert.ToInt32( ( radx -24 ) * Math.Sin( ( angle - 270 ) * 2 * Math.PI/ 360 ) );
                    g.DrawLine( pen, pxa, pya, pxb, pyb );
                }

                font = new Font( "Arial", 12 );
                sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                g.DrawString( "km/h", font, System.Drawing.Brushes.White, 160, 200, sf );
                // Idle mode shows a greeting. Running mode shows the selected loco's masked
                // addresses and name.
                if ( Module1.gControlMode == 0 )
                {
                    g.DrawString( "Welcome to on board!", font, System.Drawing.Brushes.Red, 160, 260, sf );
                }
                else
                {
                    int _localadr;
                    int _localadrdbl;
                    _localadrdbl = GetAddress( gLocList[cBox_LocChange.SelectedIndex].mLocAddr_dbl );
                    _localadr = GetAddress( gLocList[cBox_LocChange.SelectedIndex].mLocAddr );
                    if ( _localadrdbl == 0 )
                    {
                        g.DrawString( "Adr:" + _localadr.ToString() + " - " + gLocName, font, System.Drawing.Brushes.Red, 160, 260, sf );
                    }
                    else
                    {
                        g.DrawString( "Adr:" + _localadr.ToString() + "/" + _localadrdbl.ToString() + " - " + gLocName, font, System.Drawing.Brushes.Red, 160, 260, sf );
                    }
                }

                // Example: notch 0 shows N, 3 shows P3 and -2 shows B2.
                if ( LeverValue == 0 )
                { // コントロール0の表示
                    LeverValueTxt = "N";
                }
                else if ( LeverValue > 0 )
                { // 加速段の表示
                    LeverValueTxt = "P" + LeverValue.ToString();
                }
                else if ( LeverValue < 0 )
                { // 減速段の表示
                    LeverValueTxt = "B" + ( LeverValue * -1 ).ToString();
                }
                else
                { // 不明な値の表示
                    LeverValueTxt = "U";
                }
                g.DrawString( LeverValueTxt, font, System.Drawing.Brushes.LightGray, 160, 230, sf );

                // The idle scale runs to 300; running mode uses the loco's mMaxSpeed. Labels use
                // integer division: a maximum of 240 gives 0, 40, 80, 120, 160, 200, 240.
                if ( Module1.gControlMode == 0 )
                {
                    MaxSpeed = 300;

                }
                else
                {
                    MaxSpeed = gLocList[cBox_LocChange.SelectedIndex].mMaxSpeed;
                }
                font2 = new Font( "Arial", 15 );
                g.DrawString( "0", font2, System.Drawing.Brushes.White, 60, 210 );
                g.DrawString( ( MaxSpeed / 6 ).ToString(), font2, System.Drawing.Brushes.White, 40, 130 );
                g.DrawString( ( MaxSpeed * 2 / 6 ).ToString(), font2, System.Drawing.Brushes.White, 80, 65 );
                g.DrawString( ( MaxSpeed * 3 / 6 ).ToString(), font2, System.Drawing.Brushes.White, 140, 40 );
                g.DrawString( ( MaxSpeed * 4 / 6 ).ToString(), font2, System.Drawing.Brushes.White, 200, 65 );
                g.DrawString( ( MaxSpeed * 5 / 6 ).ToString(), font2, System.Drawing.Brushes.White, 240, 130 );
                g.DrawString( ( MaxSpeed ).ToString(), font2, System.Drawing.Brushes.White, 220, 210 );

                // The angle here is in tenths of a degree: speed 0 gives 600 (60°), 512 gives 1800
                // (straight up) and 1024 gives 3000 (300°). That is why the needle math below uses
                // 2700 and 3600 instead of 270 and 360.
                angle = ( Module1.gCurrentLocSpeed * 2400 / 1024 ) + 600;         // 速度
            }
            int _x = cx + Convert.ToInt32( (radx ) * Math.Cos( ( angle - 2700 ) * 2 * Math.PI/ 3600 ) );
            int _y = cy + Convert.ToInt32( (radx ) * Math.Sin( ( angle - 2700 ) * 2 * Math.PI/ 3600 ) );
            pen2.Width = 2;
            g.DrawLine( pen2, cx, cy, _x, _y );

            {
                // Shrinks the 307 px ring rectangle by 147 px per side, leaving a hub about 13 px
                // wide over the base of the needle.
                rect.Inflate(-radx + 3, -radx + 3);
                brushB5 = new System.Drawing.Drawing2D.LinearGradientBrush( rect,
                    Color.FromArgb( 100, 0, 0 ), Color.FromArgb( 230, 20, 20 ), System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal );
                g.FillEllipse(brushB5,rect);
            }

            // The objects are disposed explicitly because this handler runs on every refresh, at
            // least four times a second from timerDraw.
            if ( pen != null )
            {
                pen.Dispose();
            }
            if ( pen2 != null )
            {
                pen2.Dispose();
            }
            if ( font != null )
            {
                font.Dispose();
            }
            if ( font2 != null )
            {
                font2.Dispose();
            }
            if ( sf != null )
            {
                sf.Dispose();
            }
            if ( brushB1 != null )
            {
                brushB1.Dispose();
            }
            if ( brushB2 != null )
            {
                brushB2.Dispose();
            }
            if ( brushB3 != null )
            {
                brushB3.Dispose();
            }
            if ( brushB4 != null )
            {
                brushB4.Dispose();
            }
            if ( brushB5 != null )
            {
                brushB5.Dispose();
            }
        }

        //********************************************************************
        // タイマーによる機関車速度更新処理
        //********************************************************************
        private void timerSpeed_Tick( object sender, EventArgs e )
        {
            int _addr;
            int _addr_dbl;
            // Every 2 s, sends the current speed to the loco, and to its second address, only when
            // it differs from the previous tick. It also stores the speed in the record, so
            // reselecting the loco restores it.
            _addr = GetAddressSpeed( gLocList[cBox_LocChange.SelectedIndex].mLocAddr );
            _addr_dbl = GetAddressSpeed( gLocList[cBox_LocChange.SelectedIndex].mLocAddr_dbl );

            if ( Module1.gLastSpeed != Module1.gCurrentLocSpeed )
            {
                gLocList[cBox_LocChange.SelectedIndex].mCurrentSpeed = Module1.gCurrentLocSpeed;
                RAILUINO_setLocoSpeed( _addr, Module1.gCurrentLocSpeed );

                if ( _addr_dbl > 0 )
                { // ダブルヘッダの場合
                    RAILUINO_setLocoSpeed( _addr_dbl, Module1.gCurrentLocSpeed );
                }
            }
            // Updated on every tick, so a speed that changes and returns within one interval sends
            // nothing.
            Module1.gLastSpeed = Module1.gCurrentLocSpeed;
        }

        //********************************************************************
        // 非常スピードリセット機能使用
        //********************************************************************
        private void button_SpeedReset_Click( object sender, EventArgs e )
        {
            int _addr;
            int _addr_dbl;

            // Emergency stop: the lever goes to N and speed 0 is stored and sent at once to both
            // addresses, without waiting for timerSpeed.
            _addr = GetAddressSpeed( gLocList[cBox_LocChange.SelectedIndex].mLocAddr );
            _addr_dbl = GetAddressSpeed( gLocList[cBox_LocChange.SelectedIndex].mLocAddr_dbl );

            UpdateLever( 0 );
            // gLastSpeed keeps its old value, so if it was not 0 the next timerSpeed tick sends 0
            // once more.
            Module1.gCurrentLocSpeed = 0;
            gLocList[cBox_LocChange.SelectedIndex].mCurrentSpeed = Module1.gCurrentLocSpeed;
            RAILUINO_setLocoSpeed( _addr, Module1.gCurrentLocSpeed );
            if ( _addr_dbl > 0 )
            { // ダブルヘッダの場合
                RAILUINO_setLocoSpeed( _addr_dbl, Module1.gCurrentLocSpeed );
            }

            MeterBox.Refresh();
        }

        //********************************************************************
        // 定期的に画面を更新する処理
        //********************************************************************
        private void timerDraw_Tick( object sender, EventArgs e )
        {
            // 加速減速段から現在速度を算出
            if ( LeverValue < 0 )
            {
                // Every 250 ms the notch times a ratio is added to the speed: brake notches use
                // mSpeedRedRatio and power notches mSpeedAccRatio. Example: P3 with ratio 3 adds 9
                // per tick (36 per second), and B8 with ratio 3 removes 24 per tick.
                Module1.gCurrentLocSpeed = Module1.gCurrentLocSpeed + LeverValue * gLocList[cBox_LocChange.SelectedIndex].mSpeedRedRatio;
            }
            else
            {
                Module1.gCurrentLocSpeed = Module1.gCurrentLocSpeed + LeverValue * gLocList[cBox_LocChange.SelectedIndex].mSpeedAccRatio;
            }
            // Clamped to 0–1024, the range the needle arc and setLocoSpeed expect.
            if ( Module1.gCurrentLocSpeed > 1024 )
            {
                Module1.gCurrentLocSpeed = 1024;
            }
            else if ( Module1.gCurrentLocSpeed < 0 )
            {
                Module1.gCurrentLocSpeed = 0;
            }
            MeterBox.Refresh();
        }

        //********************************************************************
        // ポイント操作一覧を書く
        //********************************************************************
        private void listView1_DrawItem( object sender, DrawListViewItemEventArgs e )
        {
            Graphics g = null;
            int offset;
            RectangleF rec;

            // Owner-draws each turnout item: image 1 at the item corner when checked, image 0
            // otherwise, and then the number shifted 16 px to the right of the image.
            g = e.Graphics;

            if ( e.Item.Checked )
            {
                checkimgList.Draw( g, e.Bounds.Location, 1 );
            }
            else
            {
                checkimgList.Draw( g, e.Bounds.Location, 0 );
            }
            offset = 16;
            rec = e.Bounds;
            rec.Offset( offset, 0 );
            rec.Width = rec.Width - offset;

            e.Graphics.DrawString( e.Item.Text, e.Item.Font, Brushes.Black, rec );
        }

        //********************************************************************
        // 機関車の選択項目が変わったときの挙動
        //********************************************************************
        private void cBox_LocChange_SelectedIndexChanged( object sender, EventArgs e )
        {
            // Loads the new loco's name and its saved speed into the shared current speed. The
            // lever keeps its notch, and timerSpeed sends the loaded speed on its next tick if it
            // differs from the last one sent.
            gLocName = gLocList[cBox_LocChange.SelectedIndex].mLocName;
            Module1.gCurrentLocSpeed = gLocList[cBox_LocChange.SelectedIndex].mCurrentSpeed;
            MeterBox.Refresh();
            LeverBox.Refresh();
        }

        //********************************************************************
        // 機関車情報編集ボタン処理
        //********************************************************************
        private void button_AnyLocs_Click( object sender, EventArgs e )
        {
            int i;
            int _addr;
            int _addr_dbl;
            LocDBList _dlg = null;
            Boolean _mfxloco;
            Boolean _mfxlocodbl;

            // Edits the selected record in a LocDBList dialog. The addresses are shown masked,
            // with the 0x4000 bit split out into two checkboxes.
            _addr = GetAddress( gLocList[cBox_LocChange.SelectedIndex].mLocAddr );
            _addr_dbl = GetAddress( gLocList[cBox_LocChange.SelectedIndex].mLocAddr_dbl );
            _mfxloco = GetAddressMFX( gLocList[cBox_LocChange.SelectedIndex].mLocAddr );
            _mfxlocodbl = GetAddressMFX( gLocList[cBox_LocChange.SelectedIndex].mLocAddr_dbl );

            _dlg = new LocDBList();
            _dlg.cBox_LocName.Text = gLocList[cBox_LocChange.SelectedIndex].mLocName;
            _dlg.tBox_ArtNo.Text = gLocList[cBox_LocChange.SelectedIndex].mLocItemNo.ToString();
            _dlg.cBox_Manufacture.Text = gLocList[cBox_LocChange.SelectedIndex].mLocManufacture;
            _dlg.tBox_Addr.Text = _addr.ToString();
            _dlg.tBox_AddrHigh.Text = _addr_dbl.ToString();
            _dlg.cBox_MFXLoco1.Checked = _mfxloco;
            _dlg.cBox_MFXLoco2.Checked = _mfxlocodbl;
            _dlg.numUpDown_MaxSpeed.Value = gLocList[cBox_LocChange.SelectedIndex].mMaxSpeed;
            _dlg.numUpDown_AccRatio.Value = gLocList[cBox_LocChange.SelectedIndex].mSpeedAccRatio;
            _dlg.numUpDown_ReduceRatio.Value = gLocList[cBox_LocChange.SelectedIndex].mSpeedRedRatio;
            _dlg.numUpDown_AccGears.Value = gLocList[cBox_LocChange.SelectedIndex].mSpeedAccGears;
            _dlg.numUpDown_ReductGears.Value = gLocList[cBox_LocChange.SelectedIndex].mSpeedRedGears;

            // Fills the first 14 function rows. Only 2 shows as checked, so a latched-on state of
            // 1 appears unchecked.
            for ( i = 0; i < 14; i++ )
            {
                if ( gLocList[cBox_LocChange.SelectedIndex].mFunctionTable[i] == 2 )
                {
                    _dlg.listViewFunctions.Items[i].Checked = true;
                }
                else
                {
                    _dlg.listViewFunctions.Items[i].Checked = false;
                }
            }

            _dlg.ShowDialog( this );

            if ( _dlg.DialogResult == DialogResult.OK )
            {
                gLocList[cBox_LocChange.SelectedIndex].mLocName = _dlg.cBox_LocName.Text;
                gLocList[cBox_LocChange.SelectedIndex].mLocItemNo = ParseStrToInt( _dlg.tBox_ArtNo.Text );
                gLocList[cBox_LocChange.SelectedIndex].mLocManufacture = _dlg.cBox_Manufacture.Text;

                // Recombines the addresses on OK. Example: address 5 with its MFX box checked is
                // stored as 16389, which GetAddress shows as 5 and GetAddressSpeed sends as 16389.
                _addr = ParseStrToInt( _dlg.tBox_Addr.Text );
                _addr_dbl = ParseStrToInt( _dlg.tBox_AddrHigh.Text );
                if ( _dlg.cBox_MFXLoco1.Checked == true )
                {
                    _addr = _addr + 16384;
                }
                if ( _dlg.cBox_MFXLoco2.Checked == true )
                {
                    _addr_dbl = _addr_dbl + 16384;
                }
                gLocList[cBox_LocChange.SelectedIndex].mLocAddr = _addr;
                gLocList[cBox_LocChange.SelectedIndex].mLocAddr_dbl = _addr_dbl;

                gLocList[cBox_LocChange.SelectedIndex].mMaxSpeed = Decimal.ToInt32( _dlg.numUpDown_MaxSpeed.Value );
                gLocList[cBox_LocChange.SelectedIndex].mSpeedAccRatio = Decimal.ToInt32( _dlg.numUpDown_AccRatio.Value );
                gLocList[cBox_LocChange.SelectedIndex].mSpeedRedRatio = Decimal.ToInt32( _dlg.numUpDown_ReduceRatio.Value );
                gLocList[cBox_LocChange.SelectedIndex].mSpeedAccGears = Decimal.ToInt32( _dlg.numUpDown_AccGears.Value );
                gLocList[cBox_LocChange.SelectedIndex].mSpeedRedGears = Decimal.ToInt32( _dlg.numUpDown_ReductGears.Value );

                // Every row is written back as 2 or 0, so any latched-on state of a listed
                // function is reset to 0 by saving.
                for ( i = 0; i < _dlg.listViewFunctions.Items.Count; i++ )
                {
                    if ( _dlg.listViewFunctions.Items[i].Checked == true )
                    {
                        gLocList[cBox_LocChange.SelectedIndex].mFunctionTable[i] = 2;
                    }
                    else
                    {
                        gLocList[cBox_LocChange.SelectedIndex].mFunctionTable[i] = 0;
                    }
                }

            }
            // Runs on Cancel too, refreshing the combo entries from gLocList.
            UpdateLocDisplay();

            _dlg.Dispose();
        }

        //********************************************************************
        // 機関車情報のの新規作成
        //********************************************************************
        private void button_NewLoc_Click( object sender, EventArgs e )
        {
            // 新規のデフォルト最大速度
            int _DefaultMaxSpeed = 300;

            // 新規のデフォルト加速比率
            int _DefaultAccScale = 3;

            // 新規のデフォルト減速比率
            int _DefaultReduceScale = 3;

            // 新規のデフォルト加速段数
            int _DefaultAccLevel = 5;

            // 新規のデフォルト減速段数
            int _DefaultReduceLevel = 8;


            LocDBList _dlg = null;
            LocData _newloco = null;
            int _tempaddr;
            int _tempaddrdbl;

            // Opens the same editor with empty text, address 0 and the defaults above. On OK it
            // appends a record with a 16-slot function table of zeros.
            _dlg = new LocDBList();
            _dlg.cBox_LocName.Text = "";
            _dlg.tBox_ArtNo.Text = "";
            _dlg.cBox_Manufacture.Text = "";
            _dlg.tBox_Addr.Text = "0";
            _dlg.tBox_AddrHigh.Text = "0";
            _dlg.numUpDown_MaxSpeed.Value = _DefaultMaxSpeed;
            _dlg.numUpDown_AccRatio.Value = _DefaultAccScale;
            _dlg.numUpDown_ReduceRatio.Value = _DefaultReduceScale;
            _dlg.numUpDown_AccGears.Value = _DefaultAccLevel;
            _dlg.numUpDown_ReductGears.Value = _DefaultReduceLevel;

            _dlg.ShowDialog( this );

            if ( _dlg.DialogResult == DialogResult.OK )
            {
                _newloco = new LocData();

                _newloco.mLocName = _dlg.cBox_LocName.Text;
                _newloco.mLocItemNo = ParseStrToInt( _dlg.tBox_ArtNo.Text );
                _newloco.mLocManufacture = _dlg.cBox_Manufacture.Text;
                _newloco.mFunctionTable = new int[16];

                _tempaddr = ParseStrToInt( _dlg.tBox_Addr.Text );
                _tempaddrdbl = ParseStrToInt( _dlg.tBox_AddrHigh.Text );
                // Same encoding as the editor: a checked MFX box adds 16384 to that address.
                if ( _dlg.cBox_MFXLoco1.Checked == true )
                {
                    _tempaddr = _tempaddr + 16384;
                }
                if ( _dlg.cBox_MFXLoco2.Checked == true )
                {
                    _tempaddrdbl = _tempaddrdbl + 16384;
                }
                _newloco.mLocAddr = _tempaddr;
                _newloco.mLocAddr_dbl = _tempaddrdbl;

                _newloco.mMaxSpeed = Decimal.ToInt32( _dlg.numUpDown_MaxSpeed.Value );
                _newloco.mSpeedAccRatio = Decimal.ToInt32( _dlg.numUpDown_AccRatio.Value );
                _newloco.mSpeedRedRatio = Decimal.ToInt32( _dlg.numUpDown_ReduceRatio.Value );
                _newloco.mSpeedAccGears = Decimal.ToInt32( _dlg.numUpDown_AccGears.Value );
                _newloco.mSpeedRedGears = Decimal.ToInt32( _dlg.numUpDown_ReductGears.Value );

                // The new record is appended last. UpdateLocDisplay keeps the current selection,
                // so the new loco must be picked from the list.
                gLocList.Add( _newloco );

            }
            UpdateLocDisplay();
            _dlg.Dispose();
        }

        //********************************************************************
        // 機関車情報の削除
        //********************************************************************
        private void button_DelLoc_Click( object sender, EventArgs e )
        {

            // Refuses to delete the only remaining entry, keeping gLocList non-empty for every
            // SelectedIndex lookup.
            if ( cBox_LocChange.Items.Count <= 1 )
            {
                MessageBox.Show( "Can't delete current loc. Need more than one loc data on this list.",
                        "Attention", MessageBoxButtons.OK );
            }
            else if ( MessageBox.Show( "Would you accept to delete current loc data?",
                        "Attention", MessageBoxButtons.YesNo ) == System.Windows.Forms.DialogResult.Yes )
            {
                // Removes the selected record after a Yes. UpdateLocDisplay then clamps the
                // selection, so deleting the last entry selects the new last one.
                gLocList.RemoveAt( cBox_LocChange.SelectedIndex );
                UpdateLocDisplay();
            }
        }

        //********************************************************************
        // キーボードからコントロールレバーの操作を可能にする
        //********************************************************************
        private void Form1_KeyDown( object sender, KeyEventArgs e )
        {
            //*********************
            // キーボード操作の受付
            //*********************
            if ( e.KeyCode == Keys.Z )
            { // zキーを押していたとき
                // Keys act only in mode 1. Z moves up one notch from N or the power side, and does
                // nothing while braking.
                if ( Module1.gControlMode == 1
                        && LeverValue >= 0 )
                {
                    IncrementLever();
                }
            }
            if ( e.KeyCode == Keys.A )
            { // aキーを押していたとき
                // A acts only on the power side, so repeated presses stop at N rather than
                // entering the brake notches.
                if ( Module1.gControlMode == 1
                        && LeverValue > 0 )
                {
                    DecrementLever();
                }
            }
            if ( e.KeyCode == Keys.X )
            { // xキーを押していたとき
                if ( Module1.gControlMode == 1 )
                {
                    // X returns the lever straight to N; the speed then stays constant.
                    UpdateLever( 0 );
                }
            }
            if ( e.KeyCode == Keys.Oemcomma )
            { // カンマキーを押していたとき
                // Comma releases the brake one notch and stops at N, since it acts only below 0.
                if ( Module1.gControlMode == 1
                        && LeverValue < 0 )
                {
                    IncrementLever();
                }
            }
            if ( e.KeyCode == Keys.OemPeriod )
            { // ピリオドキーを押していたとき
                // Period brakes one notch from N or below, down to minus mSpeedRedGears.
                if ( Module1.gControlMode == 1
                        && LeverValue <= 0 )
                {
                    DecrementLever();
                }
            }
            if ( e.KeyCode == Keys.OemQuestion )
            { // スラッシュキーを押していたとき
                if ( Module1.gControlMode == 1 )
                {
                    // Reuses the emergency stop handler, which ignores its arguments.
                    button_SpeedReset_Click( sender, e );
                }
            }
        }

        //********************************************************************
        // 数字入力パッド1
        //********************************************************************
        private void button6021_Digit_Click( object sender, EventArgs e )
        {
            Button _btn = null;
            int _left;

            _btn = (Button) sender;
            // Tag is the digit 0–9 pressed on the keypad.
            _left = int.Parse( _btn.Tag.ToString() );

            // gTypedAddr - (gTypedAddr/10)*10 is the last digit, so the address always keeps two
            // digits. Typing 1, 2, 3 gives 01, 12, 23.
            gTypedAddr = ( gTypedAddr - ( ( gTypedAddr / 10 ) * 10 ) ) * 10 + _left;
            label_Addr.Text = gTypedAddr.ToString( "D2" );
        }

        //********************************************************************
        // ファンクション切り替えスイッチ ON-OFF
        //********************************************************************
        private void button6021_Function_Click( object sender, EventArgs e )
        {
            int _funcnumber;
            Button _btn = null;

            _btn = (Button) sender;
            // Keypad functions are always momentary: on, one second of blocked UI, then off, sent
            // to the typed address. Tags here run 1–4, unlike the main buttons, where F1 is 0.
            _funcnumber = int.Parse( _btn.Tag.ToString() );

            RAILUINO_setLocoFunction( gTypedAddr, _funcnumber, 1 );
            Thread.Sleep( 1000 );
            RAILUINO_setLocoFunction( gTypedAddr, _funcnumber, 0 );
        }

        //********************************************************************
        // 方向切替
        //********************************************************************
        private void button6021_Direction_Click( object sender, EventArgs e )
        {
            int _addrtype;
            Button _btn = null;

            _btn = (Button) sender;

            // Same direction codes as the main buttons: Tag 0 sends 1 and Tag 1 sends 2, to the
            // typed address only.
            _addrtype = int.Parse( _btn.Tag.ToString() );

            switch ( _addrtype )
            {
            case 0:
                RAILUINO_setLocoDirection( gTypedAddr, 1 );
                break;
            case 1:
                RAILUINO_setLocoDirection( gTypedAddr, 2 );
                break;
            }

        }

        //********************************************************************
        // 速度変更
        //********************************************************************
        private void AccBar_6021_Scroll( object sender, EventArgs e )
        {
            int _sp;

            // Each of the 16 trackbar steps adds 64: step 8 sends 512 and step 16 sends 1024. The
            // speed is sent immediately, not through timerSpeed, and Module1.gCurrentLocSpeed is
            // left unchanged.
            _sp = AccBar_6021.Value * 16*4;
            if ( _sp > 1024 )
            {
                _sp = 1024;
            }
            else if ( _sp < 0 )
            {
                _sp = 0;
            }
            RAILUINO_setLocoSpeed( gTypedAddr, _sp );
        }

        //********************************************************************
        // 表示ページ変更
        //********************************************************************
        private void SButton_Page_Click( object sender, EventArgs e )
        {
            int _pageid;

            ToolStripButton _btn = null;

            _btn = (ToolStripButton) sender;
            // Tag picks the page: 1 shows the lever and meter, 2 enlarges the turnout list across
            // the form, and 3 shows the keypad panel.
            _pageid = int.Parse( _btn.Tag.ToString() );

            switch ( _pageid )
            {
            case 1:
                panel6021.Visible = false;
                listView1.Visible = true;
                // The list is hidden by shrinking it to 0×0 while staying Visible. Case 2 moves
                // and resizes it, and Form1_Load starts in the same state as this case.
                listView1.Size = new Size( 0, 0 );
                break;
            case 2:
                panel6021.Visible = false;
                listView1.Location = new Point( 12, 32 );
                listView1.Size = new Size( 704, 347 );
                listView1.Visible = true;
                break;
            case 3:
                panel6021.Visible = true;
                listView1.Visible = true;
                listView1.Size = new Size( 0, 0 );
                break;
            }
        }

        //********************************************************************
        // 描画
        //********************************************************************
        private void LeverBox_Paint( object sender, PaintEventArgs e )
        {
            Graphics g = null;
            int i;
            RectangleF rect;
            int mylevel;
            Pen pen = null;
            int MaxGear;
            String leverdata;
            int CoX;
            int TempTop;
            int _iLevelValue;
            Font font = null;
            StringFormat sf = null;
            int wkMinLevel;
            int wkMaxLevel;
            LinearGradientBrush brushB3 = null;
            LinearGradientBrush brushB4 = null;

            leverdata = null;

            // Draws one tick and label per notch, from maximum power at the top down to maximum
            // brake, with the current notch label in red. It then draws a slot and the handle at
            // the current notch.
            g = e.Graphics;           // グラフィックスオブジェクト作成
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            // Idle mode draws a fixed -5..5 lever without touching gLocList.
            if ( Module1.gControlMode == 0 )
            {
                wkMinLevel = -5;
                wkMaxLevel = 5;
            }
            else
            {
                wkMinLevel = gLocList[cBox_LocChange.SelectedIndex].mSpeedRedGears*-1;
                wkMaxLevel = gLocList[cBox_LocChange.SelectedIndex].mSpeedAccGears;
            }
            // Notch count including N: 5 power and 8 brake notches give 14.
            MaxGear = wkMaxLevel - wkMinLevel+1;

            pen = new Pen( Color.DarkGray );
            pen.Width = 2;

            font = new Font( "Arial", 8, FontStyle.Bold );
            sf = new StringFormat();
            sf.Alignment = StringAlignment.Near;
            for ( i = 0; i < MaxGear; i++ )            // 水平線描画
            {
                CoX = 20;

                // Notches are spread over 220 px from y=10. With 14 notches, i=0 (P5) is at 10,
                // i=5 (N) at 88 and i=13 (B8) at 214.
                TempTop = i * 220 / MaxGear + 10;
                int pyb = TempTop;
                int pxb = CoX + 10;

                // Row i shows notch wkMaxLevel - i, so the labels run P5 … P1, N, B1 … B8.
                mylevel = wkMaxLevel - i;
                if ( mylevel > 0 )
                {
                    leverdata = "P" + Math.Abs( mylevel ).ToString();
                }
                else if ( mylevel == 0 )
                {
                    leverdata = "N";
                }
                else if ( mylevel < 0 )
                {
                    leverdata = "B" + Math.Abs( mylevel ).ToString();
                }
                g.DrawLine( pen, CoX, TempTop, pxb, pyb );
                if ( mylevel == LeverValue )
                {
                    g.DrawString( leverdata, font, Brushes.Red, 0, TempTop - 8, sf );
                }
                else
                {
                    g.DrawString( leverdata, font, Brushes.Black, 0, TempTop - 8, sf );
                }
            }

            CoX = 40;

            TempTop = 10;
            Pen _pen = null;
            _pen = new Pen( Color.DarkGray );

            _pen.Width = 1;
            g.DrawRectangle( _pen, CoX, TempTop , 3, 205 );

            // Distance of the current notch from the top row, the same i used above: N with 5
            // power notches gives 5.
            _iLevelValue = Math.Abs( LeverValue-wkMaxLevel);

            CoX = 25;
            // Using +3 instead of +10 centres the 14 px handle on its tick: N starts at 78+3 = 81,
            // centred on 88.
            TempTop = _iLevelValue * 220 / MaxGear + 3;
            int Width = 32;
            int Height = 14;
            _pen.Width = 20;
            rect = new RectangleF( CoX, TempTop, Width, Height );

            brushB4 = new System.Drawing.Drawing2D.LinearGradientBrush( rect,
                    Color.LightGray, Color.DarkGray, System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal );
            g.FillRectangle(brushB4,rect);
            rect.Inflate(-1,-1);
            brushB3 = new System.Drawing.Drawing2D.LinearGradientBrush( rect,
                    Color.DarkGray, Color.White, System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal );
            g.FillRectangle(brushB3,rect);
            rect.Inflate(-2,-2);

            // brushB4 is reused for the inner fill, so the first brush is disposed here and the
            // second one at the end.
            brushB4.Dispose();
            brushB4 = new System.Drawing.Drawing2D.LinearGradientBrush( rect,
                    Color.FromArgb(60, 60, 60), Color.FromArgb(20,20,20), System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal );
            g.FillRectangle(brushB4,rect);

            pen.Dispose();
            _pen.Dispose();
            font.Dispose();
            sf.Dispose();
            brushB3.Dispose();
            brushB4.Dispose();
        }

        //********************************************************************
        // マウスでコントロールレバーを操作
        //********************************************************************
        private void LeverBox_MouseDown( object sender, MouseEventArgs e )
        {
            int MaxGear;
            int wkMinLevel;
            int wkMaxLevel;

            // Ignores clicks in idle mode and left of x=25, where the notch labels are drawn.
            if ( Module1.gControlMode == 0 )
            {
                return;
            }

            if ( e.X < 25)
            {
               return;
            }

            wkMaxLevel = gLocList[cBox_LocChange.SelectedIndex].mSpeedAccGears;
            wkMinLevel = gLocList[cBox_LocChange.SelectedIndex].mSpeedRedGears * -1;

            MaxGear = wkMaxLevel - wkMinLevel+1;

            int inMousePosY;
            int _level;
            int _mousealign;
            inMousePosY = e.Y;
            // Splits the box height into one band per notch. For a 240 px box with 14 notches,
            // y=100 gives band 5, so the notch is 5-5 = N. Because e.Y is below Height, the band
            // is at most MaxGear-1 and the notch stays within the loco's range.
            _level = inMousePosY * ( MaxGear ) / LeverBox.Height;
            _mousealign = wkMaxLevel - _level;

            UpdateLever( _mousealign );
            // Redraws the meter as well, since the lever text under the needle changed.
            MeterBox.Refresh();
        }

    }
}
