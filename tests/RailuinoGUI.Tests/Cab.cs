/*
 * Starts a bash script from the nearest stubs folder and waits for it to create a port file, then
 * writes settings.xml and LocDB.dat beside the application, resets Module1's speeds and shows a
 * Form1. Lines the script prints are queued as they arrive, and Expect and Quiet take them off
 * oldest first. Form1's private members are reached by reflection through their names as strings.
 * Dispose ends the script and deletes all three files, and tests run one at a time because every
 * instance shares the two file paths.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace RailuinoGUI
{
    //*************************************************************
    /// <summary>
    /// Railuino の代役 (stubs/railuino.sh) を起動し、Program と同じく Form1 を作って表示する。
    /// 代役が受け取ったコマンド行を読み、Form1 の非公開メンバーを呼ぶ。
    /// </summary>
    //*************************************************************
    public class Cab : IDisposable
    {
        public static readonly String mSettingsPath = Application.StartupPath + "\\settings.xml";

        public static readonly String mLocDBPath = Application.StartupPath + "\\LocDB.dat";

        public String mPort;

        public Form1 mForm;

        private Process mDevice;

        private BlockingCollection<String> mLines;

        /// <summary>
        /// A static constructor runs before the first Cab creates a Form1, and the mode can only be
        /// set before the process has its first window; after that the call throws.
        /// </summary>
        static Cab()
        {
            // ハンドラ内の例外をテストへ返す
            Application.SetUnhandledExceptionMode( UnhandledExceptionMode.ThrowException );
        }

        //*************************************************************
        /// <summary>
        /// inPointed: settings.xml が代役のポートを指す。inLocDB: LocDB.dat の中身 (null=なし)
        /// </summary>
        //*************************************************************
        public Cab( bool inPointed = true, String inLocDB = null )
        {
            String _root;

            _root = AppDomain.CurrentDomain.BaseDirectory;
            // Trimming the slash makes GetDirectoryName drop a whole segment, e.g. /r/bin/Debug/
            // gives /r/bin, then /r.
            while ( !Directory.Exists( Path.Combine( _root, "stubs" ) ) )
            {
                _root = Path.GetDirectoryName( _root.TrimEnd( '/' ) );
            }
            mPort = "/dev/ttyACMtest" + Process.GetCurrentProcess().Id;
            mLines = new BlockingCollection<String>();
            mDevice = new Process();
            mDevice.StartInfo = new ProcessStartInfo( "bash", Path.Combine( _root, "stubs", "railuino.sh" ) + " " + mPort );
            mDevice.StartInfo.UseShellExecute = false;
            mDevice.StartInfo.RedirectStandardOutput = true;
            // The handler runs on a thread-pool thread, hence the BlockingCollection; null Data
            // marks the end of output and is dropped.
            mDevice.OutputDataReceived += ( s, e ) => { if ( e.Data != null ) mLines.Add( e.Data ); };
            mDevice.Start();
            mDevice.BeginOutputReadLine();
            // Polls every 20 ms, with no time limit, until the script has made the port file.
            while ( !File.Exists( mPort ) )
            {
                System.Threading.Thread.Sleep( 20 );
            }

            File.Delete( mSettingsPath );
            File.Delete( mLocDBPath );
            if ( inPointed )
            {
                File.WriteAllText( mSettingsPath, "<AppSetting><mPortName>" + mPort + "</mPortName><mBaudrate>115200</mBaudrate></AppSetting>" );
            }
            if ( inLocDB != null )
            {
                File.WriteAllText( mLocDBPath, inLocDB );
            }
            // These statics outlive any Form1, so without this a previous test's speed would carry
            // over.
            Module1.gCurrentLocSpeed = 0;
            Module1.gLastSpeed = 0;
            Restart();
        }

        // Program と同じく Form1 を作って表示する
        public void Restart()
        {
            // Show returns at once, so the test keeps driving the form on its own thread; an
            // earlier mForm is replaced without being closed.
            mForm = new Form1();
            mForm.Show();
        }

        public T Get<T>( String inName )
        {
            return (T) typeof( Form1 ).GetField( inName, BindingFlags.Instance | BindingFlags.NonPublic ).GetValue( mForm );
        }

        public object Call( String inName, params object[] inArgs )
        {
            return typeof( Form1 ).GetMethod( inName, BindingFlags.Instance | BindingFlags.NonPublic ).Invoke( mForm, inArgs );
        }

        public void Click( String inButton )
        {
            Get<Button>( inButton ).PerformClick();
        }

        public void Key( Keys inKey )
        {
            Call( "Form1_KeyDown", mForm, new KeyEventArgs( inKey ) );
        }

        public LocData Loco
        {
            get
            {
                // Assumes cBox_LocChange lists locomotives in gLocList order; with nothing
                // selected the index is -1 and the indexer throws.
                return Get<System.Collections.Generic.List<LocData>>( "gLocList" )[Get<ComboBox>( "cBox_LocChange" ).SelectedIndex];
            }
        }

        // 電源投入
        public void Start()
        {
            Get<ToolStripButton>( "SButton_Power" ).PerformClick();
            Expect( "setPower(0)", "setPower(1)" );
        }

        // 代役が次に受け取る行
        public void Expect( params String[] inLines )
        {
            String _line;

            foreach ( String _expected in inLines )
            {
                // Waits up to 5 s per line and compares it with the oldest queued line, so one
                // unexpected earlier line fails the match.
                Assert.True( mLines.TryTake( out _line, 5000 ), "nothing arrived, expected " + _expected );
                Assert.Equal( _expected, _line );
            }
        }

        // 何も届かない
        public void Quiet()
        {
            String _line;

            Assert.False( mLines.TryTake( out _line, 300 ), "unexpected " + _line );
        }

        //*************************************************************
        /// <summary>
        /// 次に開くダイアログ (Form1 以外の T) を操作する。モーダル表示の前に呼ぶ
        /// </summary>
        //*************************************************************
        public void OnDialog<T>( Action<T> inAction ) where T : Form
        {
            Timer _timer;

            // A Windows Forms timer ticks only while this thread pumps messages, as the modal loop
            // of the next ShowDialog does; it checks every 100 ms and is disposed before inAction,
            // so the action runs once. If no such dialog appears, it keeps ticking.
            _timer = new Timer();
            _timer.Interval = 100;
            _timer.Tick += ( s, e ) =>
            {
                foreach ( Form _form in Application.OpenForms )
                {
                    if ( _form is T && _form != mForm && _form.Visible )
                    {
                        _timer.Dispose();
                        inAction( (T) _form );
                        return;
                    }
                }
            };
            _timer.Start();
        }

        public void Dispose()
        {
            if ( !mForm.IsDisposed )
            {
                mForm.Close();
            }
            // WaitForExit makes sure the script has ended before its port file is deleted.
            mDevice.Kill();
            mDevice.WaitForExit();
            File.Delete( mPort );
            File.Delete( mSettingsPath );
            File.Delete( mLocDBPath );
        }
    }
}
