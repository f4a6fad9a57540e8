namespace DalroVik.Properties {
    using System.Configuration;
    
    
    // このクラスでは設定クラスでの特定のイベントを処理することができます:
    //  SettingsSaving イベントは、設定値が保存される前に発生します。
    internal sealed partial class Settings {
        
        public Settings() {
            this.SettingsSaving += this.SettingsSavingEventHandler;
        }
        
        // Mono の設定プロバイダーは、変更していない設定を空の値で保存するため、
        // 文字列の設定が既定値ではなく "" で読み戻される。保存前にすべての値を設定し直す。
        private void SettingsSavingEventHandler(object sender, System.ComponentModel.CancelEventArgs e) {
            foreach (SettingsProperty property in this.Properties) {
                this[property.Name] = this[property.Name];
            }
        }
        
        // Mono の設定プロバイダーは Reset で保存済みの値を戻さないため、既定値を設定して保存する。
        public new void Reset() {
            base.Reset();
            foreach (SettingsProperty property in this.Properties) {
                this[property.Name] = new SettingsPropertyValue(property).PropertyValue;
            }
            this.Save();
        }
    }
}
