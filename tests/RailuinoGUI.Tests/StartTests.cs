/*
 * Checks the state the form loads into before Start is pressed: the turnout list, the serial port
 * taken from saved settings, the idle controls and the window width.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using Xunit;

namespace RailuinoGUI
{
    //*************************************************************
    /// <summary>
    /// 起動: Form1_Load の初期化
    /// </summary>
    //*************************************************************
    public class StartTests
    {
        [Fact]
        public void Load_ListsTurnouts_ReadsSettings_WaitsForStart()
        {
            using ( Cab _cab = new Cab() )
            {
                ListView _list = _cab.Get<ListView>( "listView1" );

                // The list has 255 turnout rows, numbered 1 to 255. Function buttons and
                // timerSpeed stay off, and the power button reads START, until Start is pressed.
                Assert.Equal( 255, _list.Items.Count );
                Assert.Equal( "1", _list.Items[0].Text );
                Assert.Equal( "255", _list.Items[254].Text );
                Assert.Equal( _cab.mPort, _cab.Get<SerialPort>( "serialPort" ).PortName );
                Assert.False( _cab.Get<Button>( "button_F1" ).Enabled );
                Assert.False( _cab.Get<Timer>( "timerSpeed" ).Enabled );
                Assert.Equal( "START", _cab.Get<ToolStripButton>( "SButton_Power" ).Text );
                Assert.Equal( 734, _cab.mForm.Width );
            }
        }
    }
}
