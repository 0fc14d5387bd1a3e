using System;

namespace RailuinoGUI
{
    //*************************************************************
    /// <summary>
    /// アプリケーション全体で共有する値
    /// </summary>
    //*************************************************************
    static class Module1
    {
        // 0=停止中 1=運転中
        public static int gControlMode;

        // 現在の機関車速度 0-1024
        public static int gCurrentLocSpeed;

        // 最後に送信した機関車速度
        public static int gLastSpeed;
    }
}
