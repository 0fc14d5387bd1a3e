/*
 * Holds one locomotive's record as public fields with no constructor or checks, so every field
 * starts at 0 or null, including mFunctionTable, which must be allocated before it is indexed.
 */
using System;

namespace RailuinoGUI
{
    //*************************************************************
    /// <summary>
    /// 機関車1両分のデータ
    /// </summary>
    //*************************************************************
    public class LocData
    {
        // アドレス (mfxロケは +16384)
        public int mLocAddr;

        // ダブルヘッダのアドレス 0=なし
        public int mLocAddr_dbl;

        public String mLocName;

        public int mLocItemNo;

        public String mLocManufacture;

        // ファンクション 0=OFF 1=ON 2=モーメンタリ
        public int[] mFunctionTable;

        public int mMaxSpeed;

        public int mSpeedAccRatio;

        public int mSpeedRedRatio;

        public int mSpeedAccGears;

        public int mSpeedRedGears;

        // 現在速度 0-1024
        public int mCurrentSpeed;
    }
}
