using System;

namespace RailuinoGUI
{
    //*************************************************************
    /// <summary>
    /// settings.xml に保存する設定
    /// </summary>
    //*************************************************************
    public class AppSetting
    {
        // シリアルポート名
        public String mPortName;

        // 通信速度
        public int mBaudrate;
    }
}
