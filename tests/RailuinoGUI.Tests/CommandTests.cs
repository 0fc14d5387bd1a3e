/*
 * Drives the main form through the Cab helper as a user would: it clicks buttons, presses keys,
 * fills dialogs and calls timer and mouse handlers directly, then checks the Railuino command
 * strings that follow with Expect or Quiet. Each test opens its own Cab in a using block and calls
 * Start before sending anything, because function buttons and timerSpeed stay off until then.
 * Serial settings and loco data survive Restart, so one Cab can show that closing saves what the
 * next start reads. Module1.gCurrentLocSpeed is a shared static that the timer handlers update and
 * the tests read and set directly.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace RailuinoGUI
{
    //*************************************************************
    /// <summary>
    /// シリアル設定と、Railuino へ送る各コマンド
    /// </summary>
    //*************************************************************
    public class CommandTests
    {
        /// <summary>
        /// This is one loco with two addresses, 3 and 4, so speed and direction commands are
        /// checked for both. The last five columns give max speed 240, acceleration ratio 3,
        /// reduction ratio 4, 5 acceleration gears and 8 reduction gears. The 2 at position 1 of
        /// the function string makes F2 momentary.
        /// </summary>
        private const String DoubleHeader = "3,4,DB ICE3,57305,PIKO,0200000000000000,240,3,4,5,8\n";

        [Fact]
        public void SerialSettings_OkReopens_CancelKeeps_CloseSavesForNextStart()
        {
            // With this Cab the port still reads COM1. Only an accepted dialog with a valid port
            // and baud rate opens it.
            using ( Cab _cab = new Cab( false ) )
            {
                SerialPort _port = _cab.Get<SerialPort>( "serialPort" );
                object[] _listed = null;

                Assert.Equal( "COM1", _port.PortName );
                // 数字でない速度、ない port: 開かずに知らせる
                foreach ( String[] _bad in new[] { new[] { _cab.mPort, "fast" }, new[] { "/dev/ttyACMnone", "57600" } } )
                {
                    // The label is cleared first, so the NotEqual check below proves that a new
                    // message was written and not an old one.
                    _cab.Get<Label>( "label_Message" ).Text = "";
                    // The dialog script is registered first. It runs when the SButton_CfgSerial
                    // click below opens Config_Serial.
                    _cab.OnDialog<Config_Serial>( _dlg =>
                    {
                        _dlg.cBox_SerialPort.Text = _bad[0];
                        _dlg.cBox_Baudrate.Text = _bad[1];
                        _dlg.AcceptButton.PerformClick();
                    } );
                    _cab.Get<ToolStripButton>( "SButton_CfgSerial" ).PerformClick();
                    Assert.False( _port.IsOpen );
                    Assert.NotEqual( "", _cab.Get<Label>( "label_Message" ).Text );
                }

                _cab.OnDialog<Config_Serial>( _dlg =>
                {
                    // This saves the ports the dialog offers, so the test can check that mPort is
                    // among the choices.
                    _listed = _dlg.cBox_SerialPort.Items.Cast<object>().ToArray();
                    _dlg.cBox_SerialPort.Text = _cab.mPort;
                    _dlg.cBox_Baudrate.Text = "57600";
                    _dlg.AcceptButton.PerformClick();
                } );
                _cab.Get<ToolStripButton>( "SButton_CfgSerial" ).PerformClick();
                Assert.Contains( _cab.mPort, _listed );
                Assert.True( _port.IsOpen );
                Assert.Equal( 57600, _port.BaudRate );

                // Cancel must throw away the 9600 typed here, so the port stays open at 57600.
                _cab.OnDialog<Config_Serial>( _dlg =>
                {
                    _dlg.cBox_Baudrate.Text = "9600";
                    _dlg.CancelButton.PerformClick();
                } );
                _cab.Get<ToolStripButton>( "SButton_CfgSerial" ).PerformClick();
                Assert.True( _port.IsOpen );
                Assert.Equal( 57600, _port.BaudRate );

                // After Start, SButton_Close must send setPower(0) and also close the port.
                _cab.Start();
                _cab.Get<ToolStripButton>( "SButton_Close" ).PerformClick();
                _cab.Expect( "setPower(0)" );
                Assert.False( _port.IsOpen );

                // After Restart the new serial port must already carry the port name and 57600
                // that were saved on close.
                _cab.Restart();
                Assert.Equal( _cab.mPort, _cab.Get<SerialPort>( "serialPort" ).PortName );
                Assert.Equal( 57600, _cab.Get<SerialPort>( "serialPort" ).BaudRate );
            }
        }

        [Fact]
        public void Power_StartEnablesAndShowsStop_StopSendsPowerOffAndDisables()
        {
            using ( Cab _cab = new Cab() )
            {
                ToolStripButton _power = _cab.Get<ToolStripButton>( "SButton_Power" );

                // Start changes the power button to STOP and enables the function buttons. The
                // next click is the stop path.
                _cab.Start();
                Assert.Equal( "STOP", _power.Text );
                Assert.True( _cab.Get<Button>( "button_F1" ).Enabled );

                _power.PerformClick();
                _cab.Expect( "setPower(0)" );
                Assert.Equal( "START", _power.Text );
                Assert.False( _cab.Get<Button>( "button_F1" ).Enabled );

                // ない port: 開けないことを知らせ、START のまま
                _cab.Get<SerialPort>( "serialPort" ).Close();
                // The port is closed first and then renamed, so the next START must try to open a
                // port that does not exist. The button still reading START shows the failure left
                // power off.
                _cab.Get<SerialPort>( "serialPort" ).PortName = "/dev/ttyACMnone";
                _cab.Get<Label>( "label_Message" ).Text = "";
                _power.PerformClick();
                Assert.Equal( "START", _power.Text );
                Assert.NotEqual( "", _cab.Get<Label>( "label_Message" ).Text );
            }
        }

        [Fact]
        public void Drive_LeverSetsNotchWithinGears_TimersTurnItIntoSpeedForBothAddresses()
        {
            using ( Cab _cab = new Cab( true, DoubleHeader ) )
            {
                _cab.Start();
                // 5 加速段 + N + 8 減速段 = 14 段を 220px に描く: P2 は上から 3 段目
                _cab.Call( "LeverBox_MouseDown", null, new MouseEventArgs( MouseButtons.Left, 1, 40, 3 * 220 / 14 + 10, 0 ) );
                Assert.Equal( 2, _cab.Get<int>( "LeverValue" ) );
                // Z raises the lever one notch and A lowers it one, so 2 + 1 - 1 - 1 leaves notch
                // 1.
                _cab.Key( Keys.Z );
                _cab.Key( Keys.A );
                _cab.Key( Keys.A );
                Assert.Equal( 1, _cab.Get<int>( "LeverValue" ) );

                // At notch 1 each draw tick adds the acceleration ratio 3, so two ticks give 0 + 3
                // + 3 = 6.
                _cab.Call( "timerDraw_Tick", null, EventArgs.Empty );
                _cab.Call( "timerDraw_Tick", null, EventArgs.Empty );
                Assert.Equal( 6, Module1.gCurrentLocSpeed );
                // timerSpeed sends the current speed to both addresses. The second tick, with the
                // speed still 6, is followed by Quiet and not by Expect.
                _cab.Call( "timerSpeed_Tick", null, EventArgs.Empty );
                _cab.Expect( "setLocoSpeed(3,6)", "setLocoSpeed(4,6)" );
                _cab.Call( "timerSpeed_Tick", null, EventArgs.Empty );
                _cab.Quiet();

                // B1 は減速比率 4 で減速し、0 で止まる
                _cab.Key( Keys.X );
                _cab.Key( Keys.OemPeriod );
                Assert.Equal( -1, _cab.Get<int>( "LeverValue" ) );
                _cab.Call( "timerDraw_Tick", null, EventArgs.Empty );
                Assert.Equal( 2, Module1.gCurrentLocSpeed );
                _cab.Call( "timerDraw_Tick", null, EventArgs.Empty );
                Assert.Equal( 0, Module1.gCurrentLocSpeed );
                // The speed of 0 is sent once, again to both addresses.
                _cab.Call( "timerSpeed_Tick", null, EventArgs.Empty );
                _cab.Expect( "setLocoSpeed(3,0)", "setLocoSpeed(4,0)" );

                // Ten presses from -1 would reach -11, but the lever stops at -8, the loco's 8
                // reduction gears.
                for ( int _i = 0; _i < 10; _i++ )
                {
                    _cab.Key( Keys.OemPeriod );
                }
                Assert.Equal( -8, _cab.Get<int>( "LeverValue" ) );
                _cab.Key( Keys.Oemcomma );
                _cab.Key( Keys.Z );
                Assert.Equal( -7, _cab.Get<int>( "LeverValue" ) );
                // Ten Z presses from -7 would give 3, so the asserted 5 shows two things: X first
                // reset the lever to N, and the lever then stopped at the 5 acceleration gears.
                _cab.Key( Keys.X );
                for ( int _i = 0; _i < 10; _i++ )
                {
                    _cab.Key( Keys.Z );
                }
                Assert.Equal( 5, _cab.Get<int>( "LeverValue" ) );

                // 1024 を超えない
                Module1.gCurrentLocSpeed = 1020;
                // The lever is at P5 here, so one tick would push 1020 past the limit. The result
                // is clamped to exactly 1024.
                _cab.Call( "timerDraw_Tick", null, EventArgs.Empty );
                Assert.Equal( 1024, Module1.gCurrentLocSpeed );
            }
        }

        [Fact]
        public void EmergencyStop_ButtonAndSlashSendSpeedZeroAndSetLeverToN()
        {
            using ( Cab _cab = new Cab() )
            {
                _cab.Start();
                _cab.Key( Keys.Z );
                _cab.Call( "timerDraw_Tick", null, EventArgs.Empty );
                // button_SpeedReset sends speed 0 at once, without waiting for timerSpeed, and
                // sets both the lever and gCurrentLocSpeed back to 0.
                _cab.Click( "button_SpeedReset" );
                _cab.Expect( "setLocoSpeed(3,0)" );
                Assert.Equal( 0, _cab.Get<int>( "LeverValue" ) );
                Assert.Equal( 0, Module1.gCurrentLocSpeed );

                _cab.Key( Keys.Z );
                // OemQuestion does the same from notch 1.
                _cab.Key( Keys.OemQuestion );
                _cab.Expect( "setLocoSpeed(3,0)" );
                Assert.Equal( 0, _cab.Get<int>( "LeverValue" ) );
            }
        }

        [Fact]
        public void Direction_FwdAndRevGoToBothAddresses()
        {
            using ( Cab _cab = new Cab( true, DoubleHeader ) )
            {
                _cab.Start();
                // Forward goes out as 1 and reverse as 2, each to both addresses of DoubleHeader.
                _cab.Click( "button_FWD" );
                _cab.Expect( "setLocoDirection(3,1)", "setLocoDirection(4,1)" );
                _cab.Click( "button_REV" );
                _cab.Expect( "setLocoDirection(3,2)", "setLocoDirection(4,2)" );
            }
        }

        [Fact]
        public void Functions_ToggleOnAndOff_MomentaryOneThenZero()
        {
            using ( Cab _cab = new Cab( true, DoubleHeader ) )
            {
                _cab.Start();
                // button_F1 is function index 0, so F14 is index 13. A normal function toggles,
                // sending 1 and then 0 on later clicks. The expected commands name only address 3.
                _cab.Click( "button_F1" );
                _cab.Expect( "setLocoFunction(3,0,1)" );
                _cab.Click( "button_F1" );
                _cab.Expect( "setLocoFunction(3,0,0)" );
                _cab.Click( "button_F14" );
                _cab.Expect( "setLocoFunction(3,13,1)" );
                // F2 はモーメンタリ
                _cab.Click( "button_F2" );
                // One click of a momentary function sends 1 and then 0, and mFunctionTable[1]
                // keeps the 2 read from the function string.
                _cab.Expect( "setLocoFunction(3,1,1)", "setLocoFunction(3,1,0)" );
                Assert.Equal( 2, _cab.Loco.mFunctionTable[1] );
            }
        }

        [Fact]
        public void Turnouts_CheckSendsCurve_UncheckSendsStraight()
        {
            using ( Cab _cab = new Cab() )
            {
                ListView _list = _cab.Get<ListView>( "listView1" );

                _cab.Start();
                // SButton_Acc resizes the turnout list to 704 by 347. Rows are numbered from 1, so
                // row 4 is turnout 5.
                _cab.Get<ToolStripButton>( "SButton_Acc" ).PerformClick();
                Assert.Equal( new System.Drawing.Size( 704, 347 ), _list.Size );
                // Checking the row sends 1 and unchecking it sends 0, both for the same turnout
                // address.
                _list.Items[4].Checked = true;
                _cab.Expect( "setTurnout(12292,1)" );
                _list.Items[4].Checked = false;
                _cab.Expect( "setTurnout(12292,0)" );
            }
        }

        [Fact]
        public void Keypad_TypesTwoDigitAddress_SendsFunctionDirectionAndSpeed()
        {
            using ( Cab _cab = new Cab() )
            {
                _cab.Start();
                _cab.Get<ToolStripButton>( "SButton_KPAD" ).PerformClick();
                Assert.True( _cab.Get<Panel>( "panel6021" ).Visible );
                // After three digit presses only the last two, 23, remain as the address.
                _cab.Click( "button6021_1" );
                _cab.Click( "button6021_2" );
                _cab.Click( "button6021_3" );
                Assert.Equal( "23", _cab.Get<Label>( "label_Addr" ).Text );

                // Keypad F1 is function index 1, unlike button_F1, which is index 0. Each keypad
                // click sends 1 and then 0.
                _cab.Click( "button6021_F1" );
                _cab.Expect( "setLocoFunction(23,1,1)", "setLocoFunction(23,1,0)" );
                _cab.Click( "button6021_FWD" );
                _cab.Click( "button6021_REV" );
                _cab.Expect( "setLocoDirection(23,1)", "setLocoDirection(23,2)" );
                // Setting Value raises ValueChanged but not Scroll, so the handler is called
                // directly. A value of 16 must send 1024.
                _cab.Get<TrackBar>( "AccBar_6021" ).Value = 16;
                _cab.Call( "AccBar_6021_Scroll", null, EventArgs.Empty );
                _cab.Expect( "setLocoSpeed(23,1024)" );
            }
        }
    }
}
