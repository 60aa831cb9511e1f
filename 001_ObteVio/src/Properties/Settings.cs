/*
 * Typed access to user-scoped .NET settings: each property reads or writes the entry of the same
 * name in ApplicationSettingsBase. That entry gives its DefaultSettingValue until a value is set,
 * and a set value outlasts the session only once Save is called. All callers share the Default
 * instance.
 */
using System.Configuration;

namespace ObteVio.Properties
{
    /// <summary>
    /// The dialog's user settings, kept from one session to the next.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that reads and writes from several threads are
        /// serialized.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        /// <summary>The wanted string length sent to the solver.</summary>
        [UserScopedSetting, DefaultSettingValue("20")]
        public int PanelsInSequence
        {
            // The key must match the property's name, or ApplicationSettingsBase throws
            // SettingsPropertyNotFoundException; the cast unboxes, so the stored value must be an
            // int.
            get { return (int)this["PanelsInSequence"]; }
            set { this["PanelsInSequence"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("3")]
        public double StringWidth
        {
            // The default text "3" is converted to the double 3.0 because the property is typed
            // double.
            get { return (double)this["StringWidth"]; }
            set { this["StringWidth"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("5")]
        public double TagHeight
        {
            get { return (double)this["TagHeight"]; }
            set { this["TagHeight"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("1")]
        public int JobNumber
        {
            get { return (int)this["JobNumber"]; }
            set { this["JobNumber"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("1")]
        public int InvertorNumber
        {
            get { return (int)this["InvertorNumber"]; }
            set { this["InvertorNumber"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("2")]
        public int StringPerMppt
        {
            get { return (int)this["StringPerMppt"]; }
            set { this["StringPerMppt"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("2")]
        public int NumMppt
        {
            get { return (int)this["NumMppt"]; }
            set { this["NumMppt"] = value; }
        }

        /// <summary>The MPPT letter as an offset from 'a'.</summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int MPPTLetter
        {
            // The letter is 'a' plus this value, so 0 gives 'a' and 2 gives 'c'.
            get { return (int)this["MPPTLetter"]; }
            set { this["MPPTLetter"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0")]
        public string StringLayer
        {
            // The default "0" is kept as text, the name of the layer every drawing has.
            get { return (string)this["StringLayer"]; }
            set { this["StringLayer"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("4")]
        public int ModifyPlus
        {
            get { return (int)this["ModifyPlus"]; }
            set { this["ModifyPlus"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("15")]
        public int ModifyMinus
        {
            get { return (int)this["ModifyMinus"]; }
            set { this["ModifyMinus"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string StringColor
        {
            get { return (string)this["StringColor"]; }
            set { this["StringColor"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("450")]
        public int BranchDialogWidth
        {
            get { return (int)this["BranchDialogWidth"]; }
            set { this["BranchDialogWidth"] = value; }
        }
    }
}
