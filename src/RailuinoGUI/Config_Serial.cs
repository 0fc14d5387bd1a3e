/*
 * Shows a modal serial-port dialog. The caller fills the two public combo boxes and reads them
 * back after ShowDialog. OK and Cancel set DialogResult. The baud list offers fixed rates from
 * 9600 to 115200, and the user can still type any text, so the caller parses the value.
 */
using System;
using System.Windows.Forms;

namespace RailuinoGUI
{
    //*************************************************************
    /// <summary>
    /// シリアルポート設定ダイアログ
    /// </summary>
    //*************************************************************
    public class Config_Serial : Form
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.ComboBox cBox_SerialPort;
        public System.Windows.Forms.ComboBox cBox_Baudrate;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Cancel;

        public Config_Serial()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cBox_SerialPort = new System.Windows.Forms.ComboBox();
            this.cBox_Baudrate = new System.Windows.Forms.ComboBox();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point( 12, 15 );
            this.label1.Name = "label1";
            this.label1.Text = "Serial Port";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point( 12, 45 );
            this.label2.Name = "label2";
            this.label2.Text = "Baudrate";
            // 
            // cBox_SerialPort
            // 
            this.cBox_SerialPort.FormattingEnabled = true;
            this.cBox_SerialPort.Location = new System.Drawing.Point( 100, 12 );
            this.cBox_SerialPort.Name = "cBox_SerialPort";
            this.cBox_SerialPort.Size = new System.Drawing.Size( 160, 21 );
            this.cBox_SerialPort.TabIndex = 0;
            // 
            // cBox_Baudrate
            // 
            this.cBox_Baudrate.FormattingEnabled = true;
            this.cBox_Baudrate.Items.AddRange( new object[] {
            "9600",
            "19200",
            "38400",
            "57600",
            "115200"} );
            this.cBox_Baudrate.Location = new System.Drawing.Point( 100, 42 );
            this.cBox_Baudrate.Name = "cBox_Baudrate";
            this.cBox_Baudrate.Size = new System.Drawing.Size( 160, 21 );
            this.cBox_Baudrate.TabIndex = 1;
            // 
            // button_OK
            // 
            this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_OK.Location = new System.Drawing.Point( 104, 78 );
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size( 75, 25 );
            this.button_OK.TabIndex = 2;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            // 
            // button_Cancel
            // 
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point( 185, 78 );
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size( 75, 25 );
            this.button_Cancel.TabIndex = 3;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            // 
            // Config_Serial
            // 
            this.AcceptButton = this.button_OK;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size( 272, 115 );
            this.Controls.Add( this.label1 );
            this.Controls.Add( this.label2 );
            this.Controls.Add( this.cBox_SerialPort );
            this.Controls.Add( this.cBox_Baudrate );
            this.Controls.Add( this.button_OK );
            this.Controls.Add( this.button_Cancel );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Config_Serial";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Serial Port";
            this.ResumeLayout( false );
            this.PerformLayout();
        }
    }
}
