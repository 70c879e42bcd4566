using MainProgram;

namespace IxvaLix {
    /// <summary>本機設定檔 PellaNia.spk 的 main.cfg（與啟動程式共用 Frenzy）</summary>
    public class ProfileSettings : Frenzy {
        public Para p_直連主機, p_撰題協定, p_共享目錄;

        public ProfileSettings() {
            p_直連主機 = new Para("直連主機", this);
            p_撰題協定 = new Para("撰題協定", this);
            p_共享目錄 = new Para("共享目錄", this);
        }
    }

    /// <summary>一道試題的設定</summary>
    public class AppSettings : XFG {
        public Para p_題目名稱, p_題目說明, p_學生開始, p_學生結束, p_考試開始, p_考試結束, p_限制網段, p_題目內容;

        public AppSettings() {
            p_題目名稱 = new Para("題目名稱", this);
            p_題目說明 = new Para("題目說明", this);
            p_學生開始 = new Para("學生開始", this);
            p_學生結束 = new Para("學生結束", this);
            p_考試開始 = new Para("考試開始", this);
            p_考試結束 = new Para("考試結束", this);
            p_限制網段 = new Para("限制網段", this);
            p_題目內容 = new Para("題目內容", this);
        }
    }
}
