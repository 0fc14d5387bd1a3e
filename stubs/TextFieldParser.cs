//*************************************************************
// STAND-IN: a small replacement for Microsoft.VisualBasic.FileIO.TextFieldParser,
// which Debian's Mono and the served NuGet packages do not have for net48.
// Only the members that Form1.ReadLocDB calls; reads delimited lines of a text file,
// where a field may be enclosed in quotes ("" inside stands for one quote).
//*************************************************************
using System;
using System.Collections.Generic;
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

        /// <summary>
        /// This stub never reads the field and always parses delimited text, while the library's
        /// TextFieldType can also select fixed-width fields.
        /// </summary>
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
            String[] _parts;
            String _field;
            List<String> _fields;

            if ( EndOfData )
            {
                return null;
            }
            _line = mReader.ReadLine();
            _parts = _line.Split( mDelimiters, StringSplitOptions.None );
            _fields = new List<String>();
            for ( int _i = 0; _i < _parts.Length; _i++ )
            {
                _field = _parts[_i];
                if ( _field.StartsWith( "\"" ) )
                { // 引用符で囲まれたフィールドは閉じる引用符までつなぎ、"" を " に戻す
                    while ( !IsClosed( _field ) && _i + 1 < _parts.Length )
                    {
                        _i++;
                        _field = _field + mDelimiters[0] + _parts[_i];
                    }
                    // An unclosed quote stays as read here, while the library reads on into the
                    // next lines and throws MalformedLineException.
                    if ( IsClosed( _field ) )
                    {
                        _field = _field.Substring( 1, _field.Length - 2 ).Replace( "\"\"", "\"" );
                    }
                }
                // Fields are kept untrimmed here, while the library trims whitespace by default.
                _fields.Add( _field );
            }
            return _fields.ToArray();
        }

        // 先頭の引用符のあと、末尾に続く引用符が奇数個なら閉じている
        private static bool IsClosed( String inField )
        {
            return ( inField.Length - 1 - inField.Substring( 1 ).TrimEnd( '"' ).Length ) % 2 == 1;
        }

        public void Close()
        {
            mReader.Close();
        }
    }
}
