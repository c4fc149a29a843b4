#pragma warning disable 1591

namespace MobileClientXT.Domain.External.Generated
{
    using System;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.Xml.Serialization.XmlRootAttribute("ClientStatisticsDummy", Namespace="http://www.galsania.de/schemas", IsNullable=false)]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galsania.de/schemas")]
    [Serializable()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class clientStatisticsType {
        
        private string oSVersionField;
        
        private System.DateTime lastSynchronizationField;
        
        private string screenResolutionField;
        
        private string screenTypeField;
        
        private string processorField;
        
        private string memoryField;
        
        private string graphicsAdapterField;
        
        private string mobilVersionField;
        
        private string mobilFeaturesField;
        
        private string hWFingerprintField;
        
        private string installLocationField;
        
        private string netVersionsField;
        
        private string deviceField;
        
        private LiveUpdateType liveUpdateField;
        
        public string OSVersion {
            get {
                return this.oSVersionField;
            }
            set {
                this.oSVersionField = value;
            }
        }
        
        public System.DateTime LastSynchronization {
            get {
                return this.lastSynchronizationField;
            }
            set {
                this.lastSynchronizationField = value;
            }
        }
        
        public string ScreenResolution {
            get {
                return this.screenResolutionField;
            }
            set {
                this.screenResolutionField = value;
            }
        }
        
        public string ScreenType {
            get {
                return this.screenTypeField;
            }
            set {
                this.screenTypeField = value;
            }
        }
        
        public string Processor {
            get {
                return this.processorField;
            }
            set {
                this.processorField = value;
            }
        }
        
        public string Memory {
            get {
                return this.memoryField;
            }
            set {
                this.memoryField = value;
            }
        }
        
        public string GraphicsAdapter {
            get {
                return this.graphicsAdapterField;
            }
            set {
                this.graphicsAdapterField = value;
            }
        }
        
        public string MobilVersion {
            get {
                return this.mobilVersionField;
            }
            set {
                this.mobilVersionField = value;
            }
        }
        
        public string MobilFeatures {
            get {
                return this.mobilFeaturesField;
            }
            set {
                this.mobilFeaturesField = value;
            }
        }
        
        public string HWFingerprint {
            get {
                return this.hWFingerprintField;
            }
            set {
                this.hWFingerprintField = value;
            }
        }
        
        public string InstallLocation {
            get {
                return this.installLocationField;
            }
            set {
                this.installLocationField = value;
            }
        }
        
        public string NetVersions {
            get {
                return this.netVersionsField;
            }
            set {
                this.netVersionsField = value;
            }
        }
        
        public string Device {
            get {
                return this.deviceField;
            }
            set {
                this.deviceField = value;
            }
        }
        
        public LiveUpdateType LiveUpdate {
            get {
                return this.liveUpdateField;
            }
            set {
                this.liveUpdateField = value;
            }
        }
    }
}
