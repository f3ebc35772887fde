/*
 * Supplies fallback values for a recorder input's settings when the root node has elements. It
 * migrates RecordAlarmModeOnContinuousRecording over successive loads, from null to empty and then
 * from empty to RecordMode.NotRecorded. Each explicit write calls Enlist(true) first and throws an
 * Exception if it returns false, and each of the two mode writes runs in its own required
 * TransactionScope. BoardId and AssociatedMetadata take their fallbacks from the Board and
 * Metadata keys.
 */
namespace Ion.Services.Media.Data
{
    using System;
    using System.Transactions;
    using Ion.Framework.Service;
    using Ion.Services.Media.Common;
    using Ion.Framework;

	[XmlDataProvider("RecorderInputConfiguration.xml", "configuration.xsd")]
	public class RecorderInputConfiguration : Configuration
	{
		public RecorderInputConfiguration(ConfigurationCreateInfo info) : base(info)
		{
            if (info.RootNode.HasElements)
		    {
		        this.GenericConfigurationGuard<string>("EncoderRecorded", VideoSourceTypeLegacy.Local.ToString());
		        this.GenericConfigurationGuard<int>("RetentionTime", 30);
		        this.GenericConfigurationGuard<bool>("StrictRetentionTime", false);
		        this.GenericConfigurationGuard<string>("IOInputSource", string.Empty);
		        this.GenericConfigurationGuard<string>("IOInputState", "On");
		        this.GenericConfigurationGuard<bool>("MuteAudio", false);
		        this.GenericConfigurationGuard<int>("EventRecordingPostDuration", 15);
		        // BoardId defaults to the current Board value.
		        this.GenericConfigurationGuard<object>("BoardId", this["Board"]);
		        this.GenericConfigurationGuard<bool>("UseGlobalRetentionTime", true);

		        // A missing value is first stored as empty. Only on a later load does an empty
		        // value become RecordMode.NotRecorded.
		        if (this["RecordAlarmModeOnContinuousRecording"] == null)
		        {
		            using (var scope = new TransactionScope(TransactionScopeOption.Required))
		            {
		                // On failure the exception leaves the using block without Complete, so
		                // disposing the scope rolls the transaction back.
		                if (!Enlist(true))
		                {
		                    throw new Exception("Unable to enroll RecordAlarmModeOnContinuousRecording");
		                }
		                this["RecordAlarmModeOnContinuousRecording"] = string.Empty;
		                scope.Complete();
		            }
		        }
		        else
		        {
		            // The cast throws if the stored value is not a string.
		            if (string.IsNullOrEmpty((string) this["RecordAlarmModeOnContinuousRecording"]))
		            {
		                using (var scope = new TransactionScope(TransactionScopeOption.Required))
		                {
		                    if (!Enlist(true))
		                    {
		                        throw new Exception("Unable to enroll RecordAlarmModeOnContinuousRecording");
		                    }
		                    // Trace: a first load with no value stores empty, and a second load
		                    // sees empty and stores NotRecorded. A third load finds a non-empty
		                    // value and writes nothing here.
		                    this["RecordAlarmModeOnContinuousRecording"] = RecordMode.NotRecorded;
		                    scope.Complete();
		                }
		            }

		            // Written without its own scope, so it joins the ambient transaction if one
		            // exists.
		            if (this["VideoSourceIndex"] == null)
		            {
		                // Only the else branch reaches this, so a load that found the alarm mode
		                // null leaves VideoSourceIndex unset until a later load.
		                if (!Enlist(true))
		                {
		                    throw new Exception("Unable to enroll VideoSourceIndex");
		                }
		                this["VideoSourceIndex"] = 1;
		            }
		        }

		        this.GenericConfigurationGuard<int>("EventRecordingPreDuration", 15);
		        this.GenericConfigurationGuard<bool>("EventRecordingPreDurationEnabled", false);
		        this.GenericConfigurationGuard<bool>("EventRecordingPostDurationEnabled", true);
		        this.GenericConfigurationGuard<int>("EventRecordingPreVideoSourceIndex", 1);
                string metadata;
		        // AssociatedMetadata defaults to the existing Metadata value, or empty when there
		        // is none.
		        if ((this["Metadata"] != null))
		        {
		            // Convert.ToString turns any non-string stored value into text, so the guard
		            // always receives a string; for example, a stored 5 becomes "5".
		            metadata = Convert.ToString(this["Metadata"]);
		        }
		        else
		        {
		            metadata = string.Empty;
		        }

		        this.GenericConfigurationGuard<string>("AssociatedMetadata", metadata);
		    }
		}
	}
}
