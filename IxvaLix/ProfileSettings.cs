using MainProgram;

namespace IxvaLix {
    /// <summary>本機設定檔 PellaNia.spk 的 main.cfg（與啟動程式共用 Frenzy）</summary>
    public class ProfileSettings : Frenzy {
        public Para ProfileSetting5, A, Share;

        public ProfileSettings() {
            ProfileSetting5 = new Para("直連主機", this);
            A = new Para("撰題協定", this);
            Share = new Para("共享目錄", this);
        }
    }

    /// <summary>一道試題的設定</summary>
    public class AppSettings : XFG {
        public Para Setting01, Setting02, Setting38, Setting39, Setting40, Setting41, Setting42, 題目內容;

        public AppSettings() {
            Setting01 = new Para("題目名稱", this);
            Setting02 = new Para("題目說明", this);
            Setting38 = new Para("學生開始", this);
            Setting39 = new Para("學生結束", this);
            Setting40 = new Para("考試開始", this);
            Setting41 = new Para("考試結束", this);
            Setting42 = new Para("限制網段", this);
            題目內容 = new Para("題目內容", this);
        }
    }
}
