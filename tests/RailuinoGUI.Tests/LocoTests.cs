/*
 * Exercises the loco list behind cBox_LocChange. It edits and adds locos through the LocDBList
 * dialog, deletes them after a confirmation box, switches the current loco, and writes the list to
 * Cab.mLocDBPath on close. Each test either seeds the list through the Cab constructor or uses the
 * default single loco "3: DB ICE3". It then checks the combo text, the current Loco fields and the
 * commands that follow. The combo shows "address: name", or "address/second address: name" when a
 * second address is set.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace RailuinoGUI
{
    //*************************************************************
    /// <summary>
    /// 機関車の編集・追加・削除・選択・保存
    /// </summary>
    //*************************************************************
    public class LocoTests
    {
        /// <summary>
        /// Each record holds the first address, the second address, the name, a number, the maker,
        /// a 16-character function string, and then max speed, acceleration ratio, reduction ratio,
        /// acceleration gears and reduction gears. The dialog shows 16389 as address 5 with the MFX
        /// box checked, and a 2 in the function string marks a momentary function.
        /// </summary>
        private const String TwoLocos = "16389,0,BR 218,37000,Marklin,0020000000000000,160,2,5,4,6\n"
                + "7,0,V 200,37800,Marklin,0000000000000000,140,3,3,5,8\n";

        [Fact]
        public void EditLoco_ShowsCurrentLoco_OkStoresEdits_CancelChangesNothing()
        {
            using ( Cab _cab = new Cab( true, TwoLocos ) )
            {
                object[] _shown = null;

                _cab.Start();
                _cab.OnDialog<LocDBList>( _dlg =>
                {
                    _shown = new object[] { _dlg.tBox_Addr.Text, _dlg.cBox_MFXLoco1.Checked, _dlg.numUpDown_MaxSpeed.Value,
                            _dlg.numUpDown_ReduceRatio.Value, _dlg.numUpDown_ReductGears.Value,
                            _dlg.listViewFunctions.Items[2].Checked, _dlg.listViewFunctions.Items[0].Checked };
                    _dlg.cBox_LocName.Text = "BR 218 x2";
                    _dlg.tBox_AddrHigh.Text = "6";
                    _dlg.listViewFunctions.Items[0].Checked = true;
                    _dlg.AcceptButton.PerformClick();
                } );
                _cab.Click( "button_AnyLocs" );
                // The record's 16389 appears as address 5 with MFX checked. The 2 at position 2 of
                // the function string checks row 2, and row 0 starts unchecked.
                Assert.Equal( new object[] { "5", true, 160m, 5m, 6m, true, false }, _shown );
                Assert.Equal( "5/6: BR 218 x2", _cab.Get<ComboBox>( "cBox_LocChange" ).Text );
                // Checking function row 0 stores 2 in mFunctionTable[0], the same value the file
                // uses for a momentary function. FWD then reaches both 16389 and the new second
                // address 6.
                Assert.Equal( 2, _cab.Loco.mFunctionTable[0] );
                _cab.Click( "button_FWD" );
                _cab.Expect( "setLocoDirection(16389,1)", "setLocoDirection(6,1)" );

                _cab.OnDialog<LocDBList>( _dlg =>
                {
                    _dlg.cBox_LocName.Text = "changed";
                    _dlg.CancelButton.PerformClick();
                } );
                // Cancel discards the typed name, so the name from the first OK stays.
                _cab.Click( "button_AnyLocs" );
                Assert.Equal( "BR 218 x2", _cab.Loco.mLocName );
            }
        }

        [Fact]
        public void NewLoco_OpensWithDefaults_OkAppendsToList()
        {
            using ( Cab _cab = new Cab() )
            {
                ComboBox _combo = _cab.Get<ComboBox>( "cBox_LocChange" );
                object[] _shown = null;

                _cab.Start();
                Assert.Equal( new object[] { "3: DB ICE3" }, new System.Collections.ArrayList( _combo.Items ).ToArray() );
                _cab.OnDialog<LocDBList>( _dlg =>
                {
                    _shown = new object[] { _dlg.numUpDown_MaxSpeed.Value, _dlg.numUpDown_AccRatio.Value,
                            _dlg.numUpDown_ReduceRatio.Value, _dlg.numUpDown_AccGears.Value, _dlg.numUpDown_ReductGears.Value };
                    _dlg.cBox_LocName.Text = "V 200";
                    _dlg.tBox_Addr.Text = "7";
                    _dlg.tBox_AddrHigh.Text = "8";
                    _dlg.cBox_MFXLoco2.Checked = true;
                    _dlg.AcceptButton.PerformClick();
                } );
                _cab.Click( "button_NewLoc" );
                // A new loco opens with these defaults: max speed 300, both ratios 3, 5
                // acceleration gears and 8 reduction gears.
                Assert.Equal( new object[] { 300m, 3m, 3m, 5m, 8m }, _shown );
                Assert.Equal( 2, _combo.Items.Count );
                Assert.Equal( "7/8: V 200", _combo.Items[1] );

                _combo.SelectedIndex = 1;
                _cab.Click( "button_REV" );
                // With MFXLoco2 checked, the second address 8 is sent as 16392, which is 8 plus
                // 16384, while the first address 7 goes out unchanged.
                _cab.Expect( "setLocoDirection(7,2)", "setLocoDirection(16392,2)" );
            }
        }

        [Fact]
        public void DeleteLoco_RefusesLastOne_AsksAndRemovesOnYes()
        {
            using ( Cab _cab = new Cab() )
            {
                ComboBox _combo = _cab.Get<ComboBox>( "cBox_LocChange" );

                _cab.Start();
                // The answer is already Yes, yet the only remaining loco must stay in the list.
                _cab.OnDialog<Form>( _box => _box.DialogResult = DialogResult.Yes );
                _cab.Click( "button_DelLoc" );
                Assert.Single( _combo.Items );
            }
            using ( Cab _cab = new Cab( true, TwoLocos ) )
            {
                ComboBox _combo = _cab.Get<ComboBox>( "cBox_LocChange" );

                _cab.Start();
                _combo.SelectedIndex = 1;
                // No keeps both locos. Yes then removes the selected second loco, and the combo
                // falls back to BR 218.
                _cab.OnDialog<Form>( _box => _box.DialogResult = DialogResult.No );
                _cab.Click( "button_DelLoc" );
                Assert.Equal( 2, _combo.Items.Count );

                _cab.OnDialog<Form>( _box => _box.DialogResult = DialogResult.Yes );
                _cab.Click( "button_DelLoc" );
                Assert.Single( _combo.Items );
                Assert.Equal( "5: BR 218", _combo.Text );
            }
        }

        [Fact]
        public void SelectLoco_MakesItCurrent_WithItsNameAndLastSpeed()
        {
            using ( Cab _cab = new Cab( true, TwoLocos ) )
            {
                ComboBox _combo = _cab.Get<ComboBox>( "cBox_LocChange" );

                _cab.Start();
                // One Z press and one draw tick at BR 218's acceleration ratio 2 give speed 2,
                // which timerSpeed sends to 16389.
                _cab.Key( Keys.Z );
                _cab.Call( "timerDraw_Tick", null, EventArgs.Empty );
                _cab.Call( "timerSpeed_Tick", null, EventArgs.Empty );
                _cab.Expect( "setLocoSpeed(16389,2)" );

                // Selecting a loco loads its name and its own speed, which is 0 for V 200.
                // Switching back restores BR 218's speed of 2, so each loco keeps its speed apart.
                _combo.SelectedIndex = 1;
                Assert.Equal( "V 200", _cab.Get<String>( "gLocName" ) );
                Assert.Equal( 0, Module1.gCurrentLocSpeed );
                _cab.Click( "button_FWD" );
                _cab.Expect( "setLocoDirection(7,1)" );

                _combo.SelectedIndex = 0;
                Assert.Equal( "BR 218", _cab.Get<String>( "gLocName" ) );
                Assert.Equal( 2, Module1.gCurrentLocSpeed );
            }
        }

        [Fact]
        public void KeepLocos_CloseWritesLocDB_NextStartReadsItBack()
        {
            // The extra newline leaves an empty last line in the seeded data, yet the saved file
            // below holds only the two loco records.
            using ( Cab _cab = new Cab( true, TwoLocos + "\n" ) )
            {
                _cab.Start();
                _cab.Get<ToolStripButton>( "SButton_Close" ).PerformClick();
                _cab.Expect( "setPower(0)" );
                // 名前とメーカーは引用符で囲む
                Assert.Equal( "16389,0,\"BR 218\",37000,\"Marklin\",0020000000000000,160,2,5,4,6" + Environment.NewLine
                    + "7,0,\"V 200\",37800,\"Marklin\",0000000000000000,140,3,3,5,8" + Environment.NewLine, File.ReadAllText( Cab.mLocDBPath ) );

                // Restart and a second Start must read the written file back, giving two locos
                // with F3 still momentary.
                _cab.Restart();
                _cab.Start();
                Assert.Equal( 2, _cab.Get<ComboBox>( "cBox_LocChange" ).Items.Count );
                // F3 はモーメンタリのまま
                _cab.Click( "button_F3" );
                _cab.Expect( "setLocoFunction(16389,2,1)", "setLocoFunction(16389,2,0)" );
            }
        }
    }
}
