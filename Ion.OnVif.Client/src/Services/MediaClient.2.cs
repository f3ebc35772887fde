namespace Ion.OnVif.Client.Services
{
    using System;
    using System.Diagnostics;
    using System.ServiceModel;
    using System.Xml.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class MediaClient : System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>, Ion.OnVif.Client.Services.Media {
        
        public void RemoveVideoEncoderConfigurationAsync(string ProfileToken, object userState) {
            if ((this.onBeginRemoveVideoEncoderConfigurationDelegate == null)) {
                this.onBeginRemoveVideoEncoderConfigurationDelegate = new System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.BeginOperationDelegate(this.OnBeginRemoveVideoEncoderConfiguration);
            }
            if ((this.onEndRemoveVideoEncoderConfigurationDelegate == null)) {
                this.onEndRemoveVideoEncoderConfigurationDelegate = new System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.EndOperationDelegate(this.OnEndRemoveVideoEncoderConfiguration);
            }
            if ((this.onRemoveVideoEncoderConfigurationCompletedDelegate == null)) {
                this.onRemoveVideoEncoderConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveVideoEncoderConfigurationCompleted);
            }
            this.InvokeAsync(this.onBeginRemoveVideoEncoderConfigurationDelegate, new object[] {
                        ProfileToken}, this.onEndRemoveVideoEncoderConfigurationDelegate, this.onRemoveVideoEncoderConfigurationCompletedDelegate, userState);
        }
        
        public void AddVideoSourceConfiguration(string ProfileToken, string ConfigurationToken) {
            base.Channel.AddVideoSourceConfiguration(ProfileToken, ConfigurationToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddVideoSourceConfiguration(string ProfileToken, string ConfigurationToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddVideoSourceConfiguration(ProfileToken, ConfigurationToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndAddVideoSourceConfiguration(System.IAsyncResult result) {
            base.Channel.EndAddVideoSourceConfiguration(result);
        }
        
        private System.IAsyncResult OnBeginAddVideoSourceConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string ProfileToken = ((string)(inValues[0]));
            string ConfigurationToken = ((string)(inValues[1]));
            return this.BeginAddVideoSourceConfiguration(ProfileToken, ConfigurationToken, callback, asyncState);
        }
        
        private object[] OnEndAddVideoSourceConfiguration(System.IAsyncResult result) {
            this.EndAddVideoSourceConfiguration(result);
            return null;
        }
        
        private void OnAddVideoSourceConfigurationCompleted(object state) {
            if ((this.AddVideoSourceConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs)(state));
                this.AddVideoSourceConfigurationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddVideoSourceConfigurationAsync(string ProfileToken, string ConfigurationToken) {
            this.AddVideoSourceConfigurationAsync(ProfileToken, ConfigurationToken, null);
        }
        
        public void AddVideoSourceConfigurationAsync(string ProfileToken, string ConfigurationToken, object userState) {
            if ((this.onBeginAddVideoSourceConfigurationDelegate == null)) {
                this.onBeginAddVideoSourceConfigurationDelegate = new System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.BeginOperationDelegate(this.OnBeginAddVideoSourceConfiguration);
            }
            if ((this.onEndAddVideoSourceConfigurationDelegate == null)) {
                this.onEndAddVideoSourceConfigurationDelegate = new System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.EndOperationDelegate(this.OnEndAddVideoSourceConfiguration);
            }
            if ((this.onAddVideoSourceConfigurationCompletedDelegate == null)) {
                this.onAddVideoSourceConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddVideoSourceConfigurationCompleted);
            }
            this.InvokeAsync(this.onBeginAddVideoSourceConfigurationDelegate, new object[] {
                        ProfileToken,
                        ConfigurationToken}, this.onEndAddVideoSourceConfigurationDelegate, this.onAddVideoSourceConfigurationCompletedDelegate, userState);
        }
        
        public void RemoveVideoSourceConfiguration(string ProfileToken) {
            base.Channel.RemoveVideoSourceConfiguration(ProfileToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRemoveVideoSourceConfiguration(string ProfileToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveVideoSourceConfiguration(ProfileToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndRemoveVideoSourceConfiguration(System.IAsyncResult result) {
            base.Channel.EndRemoveVideoSourceConfiguration(result);
        }
        
        private System.IAsyncResult OnBeginRemoveVideoSourceConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string ProfileToken = ((string)(inValues[0]));
            return this.BeginRemoveVideoSourceConfiguration(ProfileToken, callback, asyncState);
        }
        
        private object[] OnEndRemoveVideoSourceConfiguration(System.IAsyncResult result) {
            this.EndRemoveVideoSourceConfiguration(result);
            return null;
        }
        
        private void OnRemoveVideoSourceConfigurationCompleted(object state) {
            if ((this.RemoveVideoSourceConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs)(state));
                this.RemoveVideoSourceConfigurationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RemoveVideoSourceConfigurationAsync(string ProfileToken) {
            this.RemoveVideoSourceConfigurationAsync(ProfileToken, null);
        }
        
        public void RemoveVideoSourceConfigurationAsync(string ProfileToken, object userState) {
            if ((this.onBeginRemoveVideoSourceConfigurationDelegate == null)) {
                this.onBeginRemoveVideoSourceConfigurationDelegate = new System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.BeginOperationDelegate(this.OnBeginRemoveVideoSourceConfiguration);
            }
            if ((this.onEndRemoveVideoSourceConfigurationDelegate == null)) {
                this.onEndRemoveVideoSourceConfigurationDelegate = new System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.EndOperationDelegate(this.OnEndRemoveVideoSourceConfiguration);
            }
            if ((this.onRemoveVideoSourceConfigurationCompletedDelegate == null)) {
                this.onRemoveVideoSourceConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveVideoSourceConfigurationCompleted);
            }
            this.InvokeAsync(this.onBeginRemoveVideoSourceConfigurationDelegate, new object[] {
                        ProfileToken}, this.onEndRemoveVideoSourceConfigurationDelegate, this.onRemoveVideoSourceConfigurationCompletedDelegate, userState);
        }
        
        public void AddAudioEncoderConfiguration(string ProfileToken, string ConfigurationToken) {
            base.Channel.AddAudioEncoderConfiguration(ProfileToken, ConfigurationToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddAudioEncoderConfiguration(string ProfileToken, string ConfigurationToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddAudioEncoderConfiguration(ProfileToken, ConfigurationToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndAddAudioEncoderConfiguration(System.IAsyncResult result) {
            base.Channel.EndAddAudioEncoderConfiguration(result);
        }
        
        private System.IAsyncResult OnBeginAddAudioEncoderConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string ProfileToken = ((string)(inValues[0]));
            string ConfigurationToken = ((string)(inValues[1]));
            return this.BeginAddAudioEncoderConfiguration(ProfileToken, ConfigurationToken, callback, asyncState);
        }
        
        private object[] OnEndAddAudioEncoderConfiguration(System.IAsyncResult result) {
            this.EndAddAudioEncoderConfiguration(result);
            return null;
        }
        
        private void OnAddAudioEncoderConfigurationCompleted(object state) {
            if ((this.AddAudioEncoderConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs)(state));
                this.AddAudioEncoderConfigurationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddAudioEncoderConfigurationAsync(string ProfileToken, string ConfigurationToken) {
            this.AddAudioEncoderConfigurationAsync(ProfileToken, ConfigurationToken, null);
        }
        
        public void AddAudioEncoderConfigurationAsync(string ProfileToken, string ConfigurationToken, object userState) {
            if ((this.onBeginAddAudioEncoderConfigurationDelegate == null)) {
                this.onBeginAddAudioEncoderConfigurationDelegate = new System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.BeginOperationDelegate(this.OnBeginAddAudioEncoderConfiguration);
            }
            if ((this.onEndAddAudioEncoderConfigurationDelegate == null)) {
                this.onEndAddAudioEncoderConfigurationDelegate = new System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.EndOperationDelegate(this.OnEndAddAudioEncoderConfiguration);
            }
            if ((this.onAddAudioEncoderConfigurationCompletedDelegate == null)) {
                this.onAddAudioEncoderConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddAudioEncoderConfigurationCompleted);
            }
            this.InvokeAsync(this.onBeginAddAudioEncoderConfigurationDelegate, new object[] {
                        ProfileToken,
                        ConfigurationToken}, this.onEndAddAudioEncoderConfigurationDelegate, this.onAddAudioEncoderConfigurationCompletedDelegate, userState);
        }
        
        public void RemoveAudioEncoderConfiguration(string ProfileToken) {
            base.Channel.RemoveAudioEncoderConfiguration(ProfileToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRemoveAudioEncoderConfiguration(string ProfileToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveAudioEncoderConfiguration(ProfileToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndRemoveAudioEncoderConfiguration(System.IAsyncResult result) {
            base.Channel.EndRemoveAudioEncoderConfiguration(result);
        }
        
        private System.IAsyncResult OnBeginRemoveAudioEncoderConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string ProfileToken = ((string)(inValues[0]));
            return this.BeginRemoveAudioEncoderConfiguration(ProfileToken, callback, asyncState);
        }
        
        private object[] OnEndRemoveAudioEncoderConfiguration(System.IAsyncResult result) {
            this.EndRemoveAudioEncoderConfiguration(result);
            return null;
        }
        
        private void OnRemoveAudioEncoderConfigurationCompleted(object state) {
            if ((this.RemoveAudioEncoderConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs)(state));
                this.RemoveAudioEncoderConfigurationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RemoveAudioEncoderConfigurationAsync(string ProfileToken) {
            this.RemoveAudioEncoderConfigurationAsync(ProfileToken, null);
        }
        
        public void RemoveAudioEncoderConfigurationAsync(string ProfileToken, object userState) {
            if ((this.onBeginRemoveAudioEncoderConfigurationDelegate == null)) {
                this.onBeginRemoveAudioEncoderConfigurationDelegate = new System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.BeginOperationDelegate(this.OnBeginRemoveAudioEncoderConfiguration);
            }
            if ((this.onEndRemoveAudioEncoderConfigurationDelegate == null)) {
                this.onEndRemoveAudioEncoderConfigurationDelegate = new System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.EndOperationDelegate(this.OnEndRemoveAudioEncoderConfiguration);
            }
            if ((this.onRemoveAudioEncoderConfigurationCompletedDelegate == null)) {
                this.onRemoveAudioEncoderConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveAudioEncoderConfigurationCompleted);
            }
            this.InvokeAsync(this.onBeginRemoveAudioEncoderConfigurationDelegate, new object[] {
                        ProfileToken}, this.onEndRemoveAudioEncoderConfigurationDelegate, this.onRemoveAudioEncoderConfigurationCompletedDelegate, userState);
        }
        
        public void AddAudioSourceConfiguration(string ProfileToken, string ConfigurationToken) {
            base.Channel.AddAudioSourceConfiguration(ProfileToken, ConfigurationToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddAudioSourceConfiguration(string ProfileToken, string ConfigurationToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddAudioSourceConfiguration(ProfileToken, ConfigurationToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndAddAudioSourceConfiguration(System.IAsyncResult result) {
            base.Channel.EndAddAudioSourceConfiguration(result);
        }
        
        private System.IAsyncResult OnBeginAddAudioSourceConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string ProfileToken = ((string)(inValues[0]));
            string ConfigurationToken = ((string)(inValues[1]));
            return this.BeginAddAudioSourceConfiguration(ProfileToken, ConfigurationToken, callback, asyncState);
        }
        
        private object[] OnEndAddAudioSourceConfiguration(System.IAsyncResult result) {
            this.EndAddAudioSourceConfiguration(result);
            return null;
        }
        
        private void OnAddAudioSourceConfigurationCompleted(object state) {
            if ((this.AddAudioSourceConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs)(state));
                this.AddAudioSourceConfigurationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddAudioSourceConfigurationAsync(string ProfileToken, string ConfigurationToken) {
            this.AddAudioSourceConfigurationAsync(ProfileToken, ConfigurationToken, null);
        }
        
        public void AddAudioSourceConfigurationAsync(string ProfileToken, string ConfigurationToken, object userState) {
            if ((this.onBeginAddAudioSourceConfigurationDelegate == null)) {
                this.onBeginAddAudioSourceConfigurationDelegate = new System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.BeginOperationDelegate(this.OnBeginAddAudioSourceConfiguration);
            }
            if ((this.onEndAddAudioSourceConfigurationDelegate == null)) {
                this.onEndAddAudioSourceConfigurationDelegate = new System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.EndOperationDelegate(this.OnEndAddAudioSourceConfiguration);
            }
            if ((this.onAddAudioSourceConfigurationCompletedDelegate == null)) {
                this.onAddAudioSourceConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddAudioSourceConfigurationCompleted);
            }
            this.InvokeAsync(this.onBeginAddAudioSourceConfigurationDelegate, new object[] {
                        ProfileToken,
                        ConfigurationToken}, this.onEndAddAudioSourceConfigurationDelegate, this.onAddAudioSourceConfigurationCompletedDelegate, userState);
        }
        
        public void RemoveAudioSourceConfiguration(string ProfileToken) {
            base.Channel.RemoveAudioSourceConfiguration(ProfileToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRemoveAudioSourceConfiguration(string ProfileToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveAudioSourceConfiguration(ProfileToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndRemoveAudioSourceConfiguration(System.IAsyncResult result) {
            base.Channel.EndRemoveAudioSourceConfiguration(result);
        }
        
        private System.IAsyncResult OnBeginRemoveAudioSourceConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string ProfileToken = ((string)(inValues[0]));
            return this.BeginRemoveAudioSourceConfiguration(ProfileToken, callback, asyncState);
        }
        
        private object[] OnEndRemoveAudioSourceConfiguration(System.IAsyncResult result) {
            this.EndRemoveAudioSourceConfiguration(result);
            return null;
        }
        
        private void OnRemoveAudioSourceConfigurationCompleted(object state) {
            if ((this.RemoveAudioSourceConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs)(state));
                this.RemoveAudioSourceConfigurationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RemoveAudioSourceConfigurationAsync(string ProfileToken) {
            this.RemoveAudioSourceConfigurationAsync(ProfileToken, null);
        }
        
        public void RemoveAudioSourceConfigurationAsync(string ProfileToken, object userState) {
            if ((this.onBeginRemoveAudioSourceConfigurationDelegate == null)) {
                this.onBeginRemoveAudioSourceConfigurationDelegate = new System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.BeginOperationDelegate(this.OnBeginRemoveAudioSourceConfiguration);
            }
            if ((this.onEndRemoveAudioSourceConfigurationDelegate == null)) {
                this.onEndRemoveAudioSourceConfigurationDelegate = new System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.EndOperationDelegate(this.OnEndRemoveAudioSourceConfiguration);
            }
            if ((this.onRemoveAudioSourceConfigurationCompletedDelegate == null)) {
                this.onRemoveAudioSourceConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveAudioSourceConfigurationCompleted);
            }
            this.InvokeAsync(this.onBeginRemoveAudioSourceConfigurationDelegate, new object[] {
                        ProfileToken}, this.onEndRemoveAudioSourceConfigurationDelegate, this.onRemoveAudioSourceConfigurationCompletedDelegate, userState);
        }
        
        public void AddPTZConfiguration(string ProfileToken, string ConfigurationToken) {
            base.Channel.AddPTZConfiguration(ProfileToken, ConfigurationToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddPTZConfiguration(string ProfileToken, string ConfigurationToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddPTZConfiguration(ProfileToken, ConfigurationToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndAddPTZConfiguration(System.IAsyncResult result) {
            base.Channel.EndAddPTZConfiguration(result);
        }
        
        private System.IAsyncResult OnBeginAddPTZConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string ProfileToken = ((string)(inValues[0]));
            string ConfigurationToken = ((string)(inValues[1]));
            return this.BeginAddPTZConfiguration(ProfileToken, ConfigurationToken, callback, asyncState);
        }
        
        private object[] OnEndAddPTZConfiguration(System.IAsyncResult result) {
            this.EndAddPTZConfiguration(result);
            return null;
        }
        
        private void OnAddPTZConfigurationCompleted(object state) {
            if ((this.AddPTZConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs)(state));
                this.AddPTZConfigurationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddPTZConfigurationAsync(string ProfileToken, string ConfigurationToken) {
            this.AddPTZConfigurationAsync(ProfileToken, ConfigurationToken, null);
        }
        
        public void AddPTZConfigurationAsync(string ProfileToken, string ConfigurationToken, object userState) {
            if ((this.onBeginAddPTZConfigurationDelegate == null)) {
                this.onBeginAddPTZConfigurationDelegate = new System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.BeginOperationDelegate(this.OnBeginAddPTZConfiguration);
            }
            if ((this.onEndAddPTZConfigurationDelegate == null)) {
                this.onEndAddPTZConfigurationDelegate = new System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.EndOperationDelegate(this.OnEndAddPTZConfiguration);
            }
            if ((this.onAddPTZConfigurationCompletedDelegate == null)) {
                this.onAddPTZConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddPTZConfigurationCompleted);
            }
            this.InvokeAsync(this.onBeginAddPTZConfigurationDelegate, new object[] {
                        ProfileToken,
                        ConfigurationToken}, this.onEndAddPTZConfigurationDelegate, this.onAddPTZConfigurationCompletedDelegate, userState);
        }
        
        public void RemovePTZConfiguration(string ProfileToken) {
            base.Channel.RemovePTZConfiguration(ProfileToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRemovePTZConfiguration(string ProfileToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemovePTZConfiguration(ProfileToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndRemovePTZConfiguration(System.IAsyncResult result) {
            base.Channel.EndRemovePTZConfiguration(result);
        }
        
        private System.IAsyncResult OnBeginRemovePTZConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string ProfileToken = ((string)(inValues[0]));
            return this.BeginRemovePTZConfiguration(ProfileToken, callback, asyncState);
        }
        
        private object[] OnEndRemovePTZConfiguration(System.IAsyncResult result) {
            this.EndRemovePTZConfiguration(result);
            return null;
        }
        
        private void OnRemovePTZConfigurationCompleted(object state) {
            if ((this.RemovePTZConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs)(state));
                this.RemovePTZConfigurationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RemovePTZConfigurationAsync(string ProfileToken) {
            this.RemovePTZConfigurationAsync(ProfileToken, null);
        }
        
        public void RemovePTZConfigurationAsync(string ProfileToken, object userState) {
            if ((this.onBeginRemovePTZConfigurationDelegate == null)) {
                this.onBeginRemovePTZConfigurationDelegate = new System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.BeginOperationDelegate(this.OnBeginRemovePTZConfiguration);
            }
            if ((this.onEndRemovePTZConfigurationDelegate == null)) {
                this.onEndRemovePTZConfigurationDelegate = new System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.EndOperationDelegate(this.OnEndRemovePTZConfiguration);
            }
            if ((this.onRemovePTZConfigurationCompletedDelegate == null)) {
                this.onRemovePTZConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemovePTZConfigurationCompleted);
            }
            this.InvokeAsync(this.onBeginRemovePTZConfigurationDelegate, new object[] {
                        ProfileToken}, this.onEndRemovePTZConfigurationDelegate, this.onRemovePTZConfigurationCompletedDelegate, userState);
        }
        
        public void AddVideoAnalyticsConfiguration(string ProfileToken, string ConfigurationToken) {
            base.Channel.AddVideoAnalyticsConfiguration(ProfileToken, ConfigurationToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddVideoAnalyticsConfiguration(string ProfileToken, string ConfigurationToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddVideoAnalyticsConfiguration(ProfileToken, ConfigurationToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndAddVideoAnalyticsConfiguration(System.IAsyncResult result) {
            base.Channel.EndAddVideoAnalyticsConfiguration(result);
        }
        
        private System.IAsyncResult OnBeginAddVideoAnalyticsConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string ProfileToken = ((string)(inValues[0]));
            string ConfigurationToken = ((string)(inValues[1]));
            return this.BeginAddVideoAnalyticsConfiguration(ProfileToken, ConfigurationToken, callback, asyncState);
        }
        
        private object[] OnEndAddVideoAnalyticsConfiguration(System.IAsyncResult result) {
            this.EndAddVideoAnalyticsConfiguration(result);
            return null;
        }
        
        private void OnAddVideoAnalyticsConfigurationCompleted(object state) {
            if ((this.AddVideoAnalyticsConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs)(state));
                this.AddVideoAnalyticsConfigurationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddVideoAnalyticsConfigurationAsync(string ProfileToken, string ConfigurationToken) {
            this.AddVideoAnalyticsConfigurationAsync(ProfileToken, ConfigurationToken, null);
        }
        
        public void AddVideoAnalyticsConfigurationAsync(string ProfileToken, string ConfigurationToken, object userState) {
            if ((this.onBeginAddVideoAnalyticsConfigurationDelegate == null)) {
                this.onBeginAddVideoAnalyticsConfigurationDelegate = new System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.BeginOperationDelegate(this.OnBeginAddVideoAnalyticsConfiguration);
            }
            if ((this.onEndAddVideoAnalyticsConfigurationDelegate == null)) {
                this.onEndAddVideoAnalyticsConfigurationDelegate = new System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.EndOperationDelegate(this.OnEndAddVideoAnalyticsConfiguration);
            }
            if ((this.onAddVideoAnalyticsConfigurationCompletedDelegate == null)) {
                this.onAddVideoAnalyticsConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddVideoAnalyticsConfigurationCompleted);
            }
            this.InvokeAsync(this.onBeginAddVideoAnalyticsConfigurationDelegate, new object[] {
                        ProfileToken,
                        ConfigurationToken}, this.onEndAddVideoAnalyticsConfigurationDelegate, this.onAddVideoAnalyticsConfigurationCompletedDelegate, userState);
        }
        
        public void RemoveVideoAnalyticsConfiguration(string ProfileToken) {
            base.Channel.RemoveVideoAnalyticsConfiguration(ProfileToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRemoveVideoAnalyticsConfiguration(string ProfileToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveVideoAnalyticsConfiguration(ProfileToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndRemoveVideoAnalyticsConfiguration(System.IAsyncResult result) {
            base.Channel.EndRemoveVideoAnalyticsConfiguration(result);
        }
        
        private System.IAsyncResult OnBeginRemoveVideoAnalyticsConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string ProfileToken = ((string)(inValues[0]));
            return this.BeginRemoveVideoAnalyticsConfiguration(ProfileToken, callback, asyncState);
        }
        
        private object[] OnEndRemoveVideoAnalyticsConfiguration(System.IAsyncResult result) {
            this.EndRemoveVideoAnalyticsConfiguration(result);
            return null;
        }
        
        private void OnRemoveVideoAnalyticsConfigurationCompleted(object state) {
            if ((this.RemoveVideoAnalyticsConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs)(state));
                this.RemoveVideoAnalyticsConfigurationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RemoveVideoAnalyticsConfigurationAsync(string ProfileToken) {
            this.RemoveVideoAnalyticsConfigurationAsync(ProfileToken, null);
        }
        
        public void RemoveVideoAnalyticsConfigurationAsync(string ProfileToken, object userState) {
            if ((this.onBeginRemoveVideoAnalyticsConfigurationDelegate == null)) {
                this.onBeginRemoveVideoAnalyticsConfigurationDelegate = new System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.BeginOperationDelegate(this.OnBeginRemoveVideoAnalyticsConfiguration);
            }
            if ((this.onEndRemoveVideoAnalyticsConfigurationDelegate == null)) {
                this.onEndRemoveVideoAnalyticsConfigurationDelegate = new System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.EndOperationDelegate(this.OnEndRemoveVideoAnalyticsConfiguration);
            }
            if ((this.onRemoveVideoAnalyticsConfigurationCompletedDelegate == null)) {
                this.onRemoveVideoAnalyticsConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveVideoAnalyticsConfigurationCompleted);
            }
            this.InvokeAsync(this.onBeginRemoveVideoAnalyticsConfigurationDelegate, new object[] {
                        ProfileToken}, this.onEndRemoveVideoAnalyticsConfigurationDelegate, this.onRemoveVideoAnalyticsConfigurationCompletedDelegate, userState);
        }
        
        public void AddMetadataConfiguration(string ProfileToken, string ConfigurationToken) {
            base.Channel.AddMetadataConfiguration(ProfileToken, ConfigurationToken);
        }
    }
}
