//*************************************************************
// STAND-IN: a small replacement for Microsoft.VisualBasic.FileIO.TextFieldParser,
// which Debian's Mono and the served NuGet packages do not have for net48.
// Only the members that Form1.ReadLocDB calls; reads delimited lines of a text file.
//*************************************************************
using System;
using System.IO;

namespace Microsoft.VisualBasic.FileIO
{
    //*************************************************************
    /// <summary>
    /// 読み込むファイルの形式
    /// </summary>
    //*************************************************************
    public enum FieldType
    {
        Delimited
    }

    //*************************************************************
    /// <summary>
    /// 区切り文字で分けられたテキストファイルを1行ずつ読む
    /// </summary>
    //*************************************************************
    public class TextFieldParser
    {
        private StreamReader mReader;

        private String[] mDelimiters;

        public FieldType TextFieldType;

        public TextFieldParser( String inPath )
        {
            mReader = new StreamReader( inPath );
            mDelimiters = new String[0];
        }

        public void SetDelimiters( params String[] inDelimiters )
        {
            mDelimiters = inDelimiters;
        }

        public bool EndOfData
        {
            get
            {
                // 空行は読み飛ばす
                while ( mReader.Peek() == '\r' || mReader.Peek() == '\n' )
                {
                    mReader.ReadLine();
                }
                return mReader.Peek() < 0;
            }
        }

        public String[] ReadFields()
        {
            String _line;

            if ( EndOfData )
            {
                return null;
            }
            _line = mReader.ReadLine();
            return _line.Split( mDelimiters, StringSplitOptions.None );
        }

        public void Close()
        {
            mReader.Close();
        }
    }
}
