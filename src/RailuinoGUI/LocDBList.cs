/*
 * Builds a fixed-size dialog whose public controls the caller fills before showing it and reads
 * back after it closes. The form holds no data and handles no events: OK and Cancel only set
 * DialogResult, which ends a modal ShowDialog, and Enter and Escape press them as AcceptButton and
 * CancelButton.
 */
using System;
using System.Windows.Forms;

namespace RailuinoGUI
{
    //*************************************************************
    /// <summary>
    /// 機関車情報の編集ダイアログ
    /// </summary>
    //*************************************************************
    public class LocDBList : Form
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        public System.Windows.Forms.ComboBox cBox_LocName;
        public System.Windows.Forms.ComboBox cBox_Manufacture;
        public System.Windows.Forms.TextBox tBox_ArtNo;
        public System.Windows.Forms.TextBox tBox_Addr;
        public System.Windows.Forms.TextBox tBox_AddrHigh;
        public System.Windows.Forms.CheckBox cBox_MFXLoco1;
        public System.Windows.Forms.CheckBox cBox_MFXLoco2;
        /// <summary>
        /// Only MaxSpeed has its Maximum raised, to 999; the other four keep the NumericUpDown
        /// default range of 0 to 100, and assigning a Value outside the range throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public System.Windows.Forms.NumericUpDown numUpDown_MaxSpeed;
        public System.Windows.Forms.NumericUpDown numUpDown_AccRatio;
        public System.Windows.Forms.NumericUpDown numUpDown_ReduceRatio;
        public System.Windows.Forms.NumericUpDown numUpDown_AccGears;
        public System.Windows.Forms.NumericUpDown numUpDown_ReductGears;
        /// <summary>
        /// Items are added in order F1 to F14, so item index i stands for function i+1, with its
        /// state in Checked.
        /// </summary>
        public System.Windows.Forms.ListView listViewFunctions;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Cancel;

        public LocDBList()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.cBox_LocName = new System.Windows.Forms.ComboBox();
            this.cBox_Manufacture = new System.Windows.Forms.ComboBox();
            this.tBox_ArtNo = new System.Windows.Forms.TextBox();
            this.tBox_Addr = new System.Windows.Forms.TextBox();
            this.tBox_AddrHigh = new System.Windows.Forms.TextBox();
            this.cBox_MFXLoco1 = new System.Windows.Forms.CheckBox();
            this.cBox_MFXLoco2 = new System.Windows.Forms.CheckBox();
            this.numUpDown_MaxSpeed = new System.Windows.Forms.NumericUpDown();
            this.numUpDown_AccRatio = new System.Windows.Forms.NumericUpDown();
            this.numUpDown_ReduceRatio = new System.Windows.Forms.NumericUpDown();
            this.numUpDown_AccGears = new System.Windows.Forms.NumericUpDown();
            this.numUpDown_ReductGears = new System.Windows.Forms.NumericUpDown();
            this.listViewFunctions = new System.Windows.Forms.ListView();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)( this.numUpDown_MaxSpeed )).BeginInit();
            ((System.ComponentModel.ISupportInitialize)( this.numUpDown_AccRatio )).BeginInit();
            ((System.ComponentModel.ISupportInitialize)( this.numUpDown_ReduceRatio )).BeginInit();
            ((System.ComponentModel.ISupportInitialize)( this.numUpDown_AccGears )).BeginInit();
            ((System.ComponentModel.ISupportInitialize)( this.numUpDown_ReductGears )).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point( 12, 15 );
            this.label1.Name = "label1";
            this.label1.Text = "Name";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point( 12, 42 );
            this.label2.Name = "label2";
            this.label2.Text = "Manufacturer";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point( 12, 69 );
            this.label3.Name = "label3";
            this.label3.Text = "Art. No.";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point( 12, 96 );
            this.label4.Name = "label4";
            this.label4.Text = "Address";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point( 12, 123 );
            this.label5.Name = "label5";
            this.label5.Text = "2nd Address";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point( 12, 150 );
            this.label6.Name = "label6";
            this.label6.Text = "Max Speed";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point( 12, 177 );
            this.label7.Name = "label7";
            this.label7.Text = "Acc. Ratio";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point( 12, 204 );
            this.label8.Name = "label8";
            this.label8.Text = "Reduce Ratio";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point( 12, 231 );
            this.label9.Name = "label9";
            this.label9.Text = "Acc. Gears";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point( 12, 258 );
            this.label10.Name = "label10";
            this.label10.Text = "Reduce Gears";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point( 280, 15 );
            this.label11.Name = "label11";
            this.label11.Text = "Momentary Functions";
            // 
            // cBox_LocName
            // 
            this.cBox_LocName.FormattingEnabled = true;
            this.cBox_LocName.Location = new System.Drawing.Point( 100, 12 );
            this.cBox_LocName.Name = "cBox_LocName";
            this.cBox_LocName.Size = new System.Drawing.Size( 160, 21 );
            this.cBox_LocName.TabIndex = 0;
            // 
            // cBox_Manufacture
            // 
            this.cBox_Manufacture.FormattingEnabled = true;
            this.cBox_Manufacture.Location = new System.Drawing.Point( 100, 39 );
            this.cBox_Manufacture.Name = "cBox_Manufacture";
            this.cBox_Manufacture.Size = new System.Drawing.Size( 160, 21 );
            this.cBox_Manufacture.TabIndex = 1;
            // 
            // tBox_ArtNo
            // 
            this.tBox_ArtNo.Location = new System.Drawing.Point( 100, 66 );
            this.tBox_ArtNo.Name = "tBox_ArtNo";
            this.tBox_ArtNo.Size = new System.Drawing.Size( 80, 20 );
            this.tBox_ArtNo.TabIndex = 2;
            // 
            // tBox_Addr
            // 
            this.tBox_Addr.Location = new System.Drawing.Point( 100, 93 );
            this.tBox_Addr.Name = "tBox_Addr";
            this.tBox_Addr.Size = new System.Drawing.Size( 80, 20 );
            this.tBox_Addr.TabIndex = 3;
            // 
            // tBox_AddrHigh
            // 
            this.tBox_AddrHigh.Location = new System.Drawing.Point( 100, 120 );
            this.tBox_AddrHigh.Name = "tBox_AddrHigh";
            this.tBox_AddrHigh.Size = new System.Drawing.Size( 80, 20 );
            this.tBox_AddrHigh.TabIndex = 4;
            // 
            // cBox_MFXLoco1
            // 
            this.cBox_MFXLoco1.AutoSize = true;
            this.cBox_MFXLoco1.Text = "mfx";
            this.cBox_MFXLoco1.UseVisualStyleBackColor = true;
            this.cBox_MFXLoco1.Location = new System.Drawing.Point( 190, 95 );
            this.cBox_MFXLoco1.Name = "cBox_MFXLoco1";
            this.cBox_MFXLoco1.TabIndex = 5;
            // 
            // cBox_MFXLoco2
            // 
            this.cBox_MFXLoco2.AutoSize = true;
            this.cBox_MFXLoco2.Text = "mfx";
            this.cBox_MFXLoco2.UseVisualStyleBackColor = true;
            this.cBox_MFXLoco2.Location = new System.Drawing.Point( 190, 122 );
            this.cBox_MFXLoco2.Name = "cBox_MFXLoco2";
            this.cBox_MFXLoco2.TabIndex = 6;
            // 
            // numUpDown_MaxSpeed
            // 
            this.numUpDown_MaxSpeed.Maximum = new decimal( new int[] {
            999,
            0,
            0,
            0} );
            this.numUpDown_MaxSpeed.Location = new System.Drawing.Point( 100, 147 );
            this.numUpDown_MaxSpeed.Name = "numUpDown_MaxSpeed";
            this.numUpDown_MaxSpeed.Size = new System.Drawing.Size( 80, 20 );
            this.numUpDown_MaxSpeed.TabIndex = 7;
            // 
            // numUpDown_AccRatio
            // 
            this.numUpDown_AccRatio.Location = new System.Drawing.Point( 100, 174 );
            this.numUpDown_AccRatio.Name = "numUpDown_AccRatio";
            this.numUpDown_AccRatio.Size = new System.Drawing.Size( 80, 20 );
            this.numUpDown_AccRatio.TabIndex = 8;
            // 
            // numUpDown_ReduceRatio
            // 
            this.numUpDown_ReduceRatio.Location = new System.Drawing.Point( 100, 201 );
            this.numUpDown_ReduceRatio.Name = "numUpDown_ReduceRatio";
            this.numUpDown_ReduceRatio.Size = new System.Drawing.Size( 80, 20 );
            this.numUpDown_ReduceRatio.TabIndex = 9;
            // 
            // numUpDown_AccGears
            // 
            this.numUpDown_AccGears.Location = new System.Drawing.Point( 100, 228 );
            this.numUpDown_AccGears.Name = "numUpDown_AccGears";
            this.numUpDown_AccGears.Size = new System.Drawing.Size( 80, 20 );
            this.numUpDown_AccGears.TabIndex = 10;
            // 
            // numUpDown_ReductGears
            // 
            this.numUpDown_ReductGears.Location = new System.Drawing.Point( 100, 255 );
            this.numUpDown_ReductGears.Name = "numUpDown_ReductGears";
            this.numUpDown_ReductGears.Size = new System.Drawing.Size( 80, 20 );
            this.numUpDown_ReductGears.TabIndex = 11;
            // 
            // listViewFunctions
            // 
            this.listViewFunctions.CheckBoxes = true;
            this.listViewFunctions.Items.AddRange( new System.Windows.Forms.ListViewItem[] {
            new System.Windows.Forms.ListViewItem( "F1" ),
            new System.Windows.Forms.ListViewItem( "F2" ),
            new System.Windows.Forms.ListViewItem( "F3" ),
            new System.Windows.Forms.ListViewItem( "F4" ),
            new System.Windows.Forms.ListViewItem( "F5" ),
            new System.Windows.Forms.ListViewItem( "F6" ),
            new System.Windows.Forms.ListViewItem( "F7" ),
            new System.Windows.Forms.ListViewItem( "F8" ),
            new System.Windows.Forms.ListViewItem( "F9" ),
            new System.Windows.Forms.ListViewItem( "F10" ),
            new System.Windows.Forms.ListViewItem( "F11" ),
            new System.Windows.Forms.ListViewItem( "F12" ),
            new System.Windows.Forms.ListViewItem( "F13" ),
            new System.Windows.Forms.ListViewItem( "F14" )} );
            this.listViewFunctions.UseCompatibleStateImageBehavior = false;
            this.listViewFunctions.View = System.Windows.Forms.View.List;
            this.listViewFunctions.Location = new System.Drawing.Point( 283, 39 );
            this.listViewFunctions.Name = "listViewFunctions";
            this.listViewFunctions.Size = new System.Drawing.Size( 180, 236 );
            this.listViewFunctions.TabIndex = 12;
            // 
            // button_OK
            // 
            this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_OK.Location = new System.Drawing.Point( 307, 290 );
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size( 75, 25 );
            this.button_OK.TabIndex = 13;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            // 
            // button_Cancel
            // 
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point( 388, 290 );
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size( 75, 25 );
            this.button_Cancel.TabIndex = 14;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            // 
            // LocDBList
            // 
            this.AcceptButton = this.button_OK;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size( 475, 327 );
            this.Controls.Add( this.label1 );
            this.Controls.Add( this.label2 );
            this.Controls.Add( this.label3 );
            this.Controls.Add( this.label4 );
            this.Controls.Add( this.label5 );
            this.Controls.Add( this.label6 );
            this.Controls.Add( this.label7 );
            this.Controls.Add( this.label8 );
            this.Controls.Add( this.label9 );
            this.Controls.Add( this.label10 );
            this.Controls.Add( this.label11 );
            this.Controls.Add( this.cBox_LocName );
            this.Controls.Add( this.cBox_Manufacture );
            this.Controls.Add( this.tBox_ArtNo );
            this.Controls.Add( this.tBox_Addr );
            this.Controls.Add( this.tBox_AddrHigh );
            this.Controls.Add( this.cBox_MFXLoco1 );
            this.Controls.Add( this.cBox_MFXLoco2 );
            this.Controls.Add( this.numUpDown_MaxSpeed );
            this.Controls.Add( this.numUpDown_AccRatio );
            this.Controls.Add( this.numUpDown_ReduceRatio );
            this.Controls.Add( this.numUpDown_AccGears );
            this.Controls.Add( this.numUpDown_ReductGears );
            this.Controls.Add( this.listViewFunctions );
            this.Controls.Add( this.button_OK );
            this.Controls.Add( this.button_Cancel );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LocDBList";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Loc Data";
            ((System.ComponentModel.ISupportInitialize)( this.numUpDown_MaxSpeed )).EndInit();
            ((System.ComponentModel.ISupportInitialize)( this.numUpDown_AccRatio )).EndInit();
            ((System.ComponentModel.ISupportInitialize)( this.numUpDown_ReduceRatio )).EndInit();
            ((System.ComponentModel.ISupportInitialize)( this.numUpDown_AccGears )).EndInit();
            ((System.ComponentModel.ISupportInitialize)( this.numUpDown_ReductGears )).EndInit();
            this.ResumeLayout( false );
            this.PerformLayout();
        }
    }
}
