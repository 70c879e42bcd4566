namespace IxvaLix {
    /// <summary>由設定值開關的功能（是／否）</summary>
    public class FeatureFlags {
        public static FeatureFlags LinkEditing = new FeatureFlags("連結編輯");
        private string 鍵;

        public FeatureFlags(string 鍵) {
            this.鍵 = 鍵;
        }

        public bool IsOn() {
            return Globals.GetSetting(鍵) == "是";
        }
    }
}
