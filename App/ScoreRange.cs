using System;
using System.Collections.Generic;
using System.Windows.Forms;


namespace App {
    public class ScoreRange {
        public bool Enabled;
        public Int32 Upper;
        public Int32 Lower;
        public Int32 Max;
        public Int32 Current;
        public Int32 Extra;
        private bool wasInRange = false;
        public bool Flagged = false;


        public ScoreRange() {
            Flagged = false;
            Upper = Lower = Current = Extra = 0;
            Max = Int32.MaxValue;
        }

        public String DescribeRange() {
            String 分數範圍 = "";
            if (Lower > 0) {
                分數範圍 += "𝛥≥" + Lower + "分";
            }

            if (Max != 9999) {
                分數範圍 += "𝛥≤" + Max + "分";
            }

            if (Lower == Max) {
                分數範圍 = "" + Lower + "分";
            }

            if (Lower == 0 && Max == 0) {
                分數範圍 = "不給分";
            }

            return 分數範圍;
        }

        public bool IsInRange() {
            if (Lower > Current || Current > Max) {
                return false;
            }

            if (Current > Upper) {
                return false;
            }

            wasInRange = true;
            return true;
        }

        public bool WasMatchedOutside() {
            return !IsInRange() && wasInRange;
        }
        public String GetRangeLabel() {
            if (IsInRange()) {
                return "通過";
            }

            return "未通過";
        }

        public String FormatUpper() {//檢定通過值
            if (Upper > 1000) {
                return "??";
            }

            return "" + Upper;
        }

        public String FormatLower() {// 最低分數
            return "" + Lower;
        }

        public String FormatCurrent() {//我得分
            return "" + Current;
        }

        public String FormatMax() {//最高分數
            if (Max > 1000) {
                return "??";
            }

            return "" + Max;
        }

        public String RangeStatus() {
            if (Upper < Lower) {
                return "檢定通過值低於最低得分";
            }
            if (Current > Upper) {
                return "我得分大於檢定通過值";
            }
            return "通過";
        }

        public String LowerStatus() {
            if (Current < Lower) {
                return "我得分小於最低得分";
            }
            return "通過";
        }

        public String UpperStatus() {
            if (Current > Max) {
                return "我得分大於最高得分";
            }
            return "通過";
        }

        public bool IsAtMostUpper() {
            if (!(Current <= Upper)) {
                return false;
            }
            return true;
        }

        public bool IsWithinRange() {
            if (!(Current <= Upper)) {
                return false;
            }
            if (Current < Lower) {
                return false;
            }
            if (Current > Max) {
                return false;
            }
            return true;
        }

        public bool IsAtLeastLower() {
            if (Current < Lower) {
                return false;
            }
            if (Current > Max) {
                return false;
            }
            return true;
        }
    }
    public class RangeMap : Dictionary<string, ScoreRange> {
    }

}
