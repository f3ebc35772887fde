/*
 * Rebuilds the audio part of both profile lists from each video source's media association
 * property. It first detaches audio configurations from the profiles, decrementing UseCount on
 * each. Then, for each fixed profile whose video source token matches a video source key, it reads
 * "<key>.mediaassociation" as a comma-separated list and attaches the audio source, encoder,
 * output and decoder named there, incrementing UseCount on each. m_Profiles is matched against
 * m_VideoSources and keeps output and decoder under Extension. m_MediaProfiles is matched against
 * m_VideoSources2 and keeps everything under Configurations.
 */
namespace Ion.Services.Web
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Ion.Framework;
    using Ion.Framework.Core;
    using Ion.Framework.Helpers;
    using Ion.Framework.Service;
    using Ion.Framework.Logging;

    using Ion.Services.Web.OnVif.Common;

    /// <summary>
    /// Manage onvif service
    /// </summary>
    public partial class OnVifService : BaseService, IOnVifService, IOnVifServiceMedia, IOnVifServicePtz, IOnVifServiceRecording, IOnVifServiceIo, IOnVifServiceAnalytic
    {

        /// <summary>
        /// UseCount on each audio configuration follows the profile references to it. Every removal
        /// here is paired with a decrement and every attachment with an increment, so when editing,
        /// the pairs must stay together or counts drift.
        /// </summary>
        private void RefreshAudioProfiles()
        {
            // Returns at once when IsRenderUselessActive reports true, leaving every profile as it
            // is.
            if (ServiceManager.GetInstance().IsRenderUselessActive())
                return;

            var psMgr = ServiceManager.GetInstance().ResolveServiceName(PortServicesServiceName) as IOnVifServicePorts;
            // If the port service cannot be resolved as IOnVifServicePorts, an error is logged and
            // the method returns before any profile is changed.
            if (psMgr == null)
            {
                m_Logger.Log(TraceModule.OnVif, TraceLevel.Error, "Fail to lookup port service");
                return;
            }

            IServiceManager sm = ServiceManager.GetInstance();

            // Remove audio stuff from all the media profiles (they will be added back later)
            foreach (var prof in m_Profiles)
            {
                // This pass covers every legacy profile, fixed or not, but only fixed profiles get
                // audio back below, so a non-fixed profile ends with no audio at all.
                if (prof.AudioSourceConfiguration != null)
                {
                    prof.AudioSourceConfiguration.UseCount--;
                    prof.AudioSourceConfiguration = null;
                }

                if (prof.AudioEncoderConfiguration != null)
                {
                    prof.AudioEncoderConfiguration.UseCount--;
                    prof.AudioEncoderConfiguration = null;
                }

                // Extension may be null on a legacy profile, so both output checks test it first;
                // the extension object is only created later, when an output entry needs it.
                if (prof.Extension != null && prof.Extension.AudioOutputConfiguration != null)
                {
                    prof.Extension.AudioOutputConfiguration.UseCount--;
                    prof.Extension.AudioOutputConfiguration = null;
                }

                if (prof.Extension != null && prof.Extension.AudioDecoderConfiguration != null)
                {
                    prof.Extension.AudioDecoderConfiguration.UseCount--;
                    prof.Extension.AudioDecoderConfiguration = null;
                }

            }

            // For media profiles only the audio source and encoder are detached here. AudioOutput
            // and AudioDecoder stay until the per-profile pass below replaces them or clears them
            // through audioOutAdded.
            foreach (var prof in m_MediaProfiles)
            {
                if (prof.Configurations.AudioSource != null)
                {
                    prof.Configurations.AudioSource.UseCount--;
                    prof.Configurations.AudioSource = null;
                }

                if (prof.Configurations.AudioEncoder != null)
                {
                    prof.Configurations.AudioEncoder.UseCount--;
                    prof.Configurations.AudioEncoder = null;
                }
            }

            // Install the audio stuff in the profiles
            foreach (var viName in m_VideoSources.Keys)
            {
                // The property name is the video source key followed by ".mediaassociation". A
                // source without that property is skipped, so its legacy profiles keep no audio
                // after the pass above.
                PropertyDescription pd = sm.GetPropertyDescription(string.Format("{0}.mediaassociation", viName));
                if (pd == null)
                    continue;

                string mediaAssociation = Convert.ToString(pd.Value);

                // Splitting on commas drops empty entries, so "audioinput_0,,audiooutput_1" yields
                // two entries; a value with no entries attaches nothing.
                var currentAssocList = new List<string>(mediaAssociation.Split(new char[] { ',' },StringSplitOptions.RemoveEmptyEntries));

                // Only fixed profiles take part; ToList copies the filtered set before ForEach
                // runs over it.
                m_Profiles.Where(prof => prof.@fixed).ToList().ForEach(
                    prof =>
                    {
                        // The token comparison ignores case, so a profile is updated only when its
                        // video source token equals the current key apart from letter case.
                        if (prof.VideoSourceConfiguration != null && 
                            string.Compare(prof.VideoSourceConfiguration.token, viName, true) == 0)
                        {
                            // The text after the last ':' in the token must parse as an integer,
                            // otherwise Convert.ToInt32 throws and the refresh stops partway.
                            var viIndex = Convert.ToInt32(prof.VideoSourceConfiguration.token.Substring(prof.VideoSourceConfiguration.token.LastIndexOf(':') + 1));
                            
                            currentAssocList.ForEach(
                                mediaAss =>
                                {
                                    // Only an entry with exactly two ':' parts supplies an index;
                                    // otherwise index 0 is used with the first part. For example
                                    // "audiooutput_1" gives output key "audiooutput_1:0" and
                                    // decoder key "audiooutput_1:0.codec". A non-numeric second
                                    // part makes Convert.ToInt32 throw.
                                    var indexIndexArray = mediaAss.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                                    var indexToUse = 0;
                                    if (indexIndexArray.Length == 2)
                                    {
                                        indexToUse = Convert.ToInt32(indexIndexArray[1]);
                                    }

                                    // Entries are told apart by prefix only, and one starting with
                                    // neither "audioinput_" nor "audiooutput_" is ignored. Because
                                    // each input entry releases the current source and encoder
                                    // first, when several are listed the last one wins.
                                    if (mediaAss.StartsWith("audioinput_"))
                                    {
                                        // The current pair is released before the lookups, so an
                                        // entry whose keys are not found leaves the profile with
                                        // no source or encoder instead of the old ones.
                                        if (prof.AudioSourceConfiguration != null)
                                        {
                                            prof.AudioSourceConfiguration.UseCount--;
                                            prof.AudioSourceConfiguration = null;
                                        }

                                        if (prof.AudioEncoderConfiguration != null)
                                        {
                                            prof.AudioEncoderConfiguration.UseCount--;
                                            prof.AudioEncoderConfiguration = null;
                                        }

                                        AudioSourceConfiguration ascAddTo;
                                        // Keys are "entry:index", e.g. "audioinput_0:2"; the key
                                        // is built from the entry name without its ':' part.
                                        if (m_AudioSources.TryGetValue(string.Format("{0}:{1}", indexIndexArray[0],indexToUse), out ascAddTo))
                                        {
                                            prof.AudioSourceConfiguration = ascAddTo;
                                            prof.AudioSourceConfiguration.UseCount++;
                                        }

                                        AudioEncoderConfiguration aecAddTo;
                                        // Encoders are keyed with a ".codec" suffix, e.g.
                                        // "audioinput_0:0.codec"; a missing key leaves the
                                        // profile without an encoder.
                                        if (m_AudioEncoders.TryGetValue(string.Format("{0}:{1}.codec", indexIndexArray[0],indexToUse), out aecAddTo))
                                        {
                                            prof.AudioEncoderConfiguration = aecAddTo;
                                            prof.AudioEncoderConfiguration.UseCount++;
                                        }

                                    }
                                    else if (mediaAss.StartsWith("audiooutput_"))
                                    {
                                        // As with inputs, the previous output and decoder are
                                        // released first, so repeated output entries leave only
                                        // the last one attached.
                                        if (prof.Extension != null && prof.Extension.AudioOutputConfiguration != null)
                                        {
                                            prof.Extension.AudioOutputConfiguration.UseCount--;
                                            prof.Extension.AudioOutputConfiguration = null;
                                        }

                                        if (prof.Extension != null && prof.Extension.AudioDecoderConfiguration != null)
                                        {
                                            prof.Extension.AudioDecoderConfiguration.UseCount--;
                                            prof.Extension.AudioDecoderConfiguration = null;
                                        }
                                        
                                        // The extension is created here only when an output entry
                                        // is processed, giving the output and decoder a place to
                                        // be stored.
                                        if (prof.Extension == null)
                                            prof.Extension = new ProfileExtension();

                                        AudioOutputConfiguration aocAddTo;
                                        // Output and decoder are looked up independently; either
                                        // may be missing while the other is attached.
                                        if (m_AudioOutputs.TryGetValue(string.Format("{0}:{1}", indexIndexArray[0],indexToUse), out aocAddTo))
                                        {
                                            prof.Extension.AudioOutputConfiguration = aocAddTo;
                                            prof.Extension.AudioOutputConfiguration.UseCount++;
                                        }

                                        AudioDecoderConfiguration adcAddTo;
                                        if (m_AudioDecoders.TryGetValue(string.Format("{0}:{1}.codec", indexIndexArray[0],indexToUse), out adcAddTo))
                                        {
                                            prof.Extension.AudioDecoderConfiguration = adcAddTo;
                                            prof.Extension.AudioDecoderConfiguration.UseCount++;
                                        }
                                    }
                                }
                                );


                        }
                    }
                    );
            }

            // Same procedure for media profiles, which hold every audio configuration under
            // Configurations and take their encoders from m_AudioEncoders2.
            foreach (var viName in m_VideoSources2.Keys)
            {
                PropertyDescription pd = sm.GetPropertyDescription(string.Format("{0}.mediaassociation", viName));
                if (pd == null)
                    continue;

                string mediaAssociation = Convert.ToString(pd.Value);

                var currentAssocList = new List<string>(mediaAssociation.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));

                m_MediaProfiles.Where(prof => prof.@fixed).ToList().ForEach(
                    prof =>
                    {
                        if (prof.Configurations.VideoSource != null && 
                            string.Compare(prof.Configurations.VideoSource.token, viName, true) == 0)
                        {
                            var viIndex = Convert.ToInt32(prof.Configurations.VideoSource.token.Substring(prof.Configurations.VideoSource.token.LastIndexOf(':') + 1));
                            // These flags record whether any input or output entry was seen for
                            // this profile, even one whose keys were not found; after the entries
                            // are processed they decide which leftover configurations to release.
                            bool audioinAdded = false;
                            bool audioOutAdded = false;
                            currentAssocList.ForEach(
                                mediaAss =>
                                {
                                    var indexIndexArray = mediaAss.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                                    var indexToUse = 0;
                                    if (indexIndexArray.Length == 2)
                                    {
                                        indexToUse = Convert.ToInt32(indexIndexArray[1]);
                                    }

                                    if (mediaAss.StartsWith("audioinput_"))
                                    {
                                        if (prof.Configurations.AudioSource != null)
                                        {
                                            prof.Configurations.AudioSource.UseCount--;
                                            prof.Configurations.AudioSource = null;
                                        }

                                        if (prof.Configurations.AudioEncoder != null)
                                        {
                                            prof.Configurations.AudioEncoder.UseCount--;
                                            prof.Configurations.AudioEncoder = null;
                                        }

                                        AudioSourceConfiguration ascAddTo;
                                        if (m_AudioSources.TryGetValue(string.Format("{0}:{1}", indexIndexArray[0],indexToUse), out ascAddTo))
                                        {
                                            prof.Configurations.AudioSource = ascAddTo;
                                            prof.Configurations.AudioSource.UseCount++;
                                        }

                                        AudioEncoder2Configuration aecAddTo;
                                        // Encoders for media profiles use the same ".codec" key
                                        // form as the legacy path but come from a separate
                                        // dictionary.
                                        if (m_AudioEncoders2.TryGetValue(string.Format("{0}:{1}.codec", indexIndexArray[0],indexToUse), out aecAddTo))
                                        {
                                            prof.Configurations.AudioEncoder = aecAddTo;
                                            prof.Configurations.AudioEncoder.UseCount++;
                                        }
                                        // Set even when neither lookup succeeded, since the
                                        // previous source and encoder were already released just
                                        // above.
                                        audioinAdded = true;
                                    }
                                    else if (mediaAss.StartsWith("audiooutput_"))
                                    {
                                        // Output and decoder were not detached in the first pass
                                        // for media profiles, so this release is what drops the
                                        // previous ones when an output entry is present.
                                        if (prof.Configurations.AudioOutput != null)
                                        {
                                            prof.Configurations.AudioOutput.UseCount--;
                                            prof.Configurations.AudioOutput = null;
                                        }

                                        if (prof.Configurations.AudioDecoder != null)
                                        {
                                            prof.Configurations.AudioDecoder.UseCount--;
                                            prof.Configurations.AudioDecoder = null;
                                        }

                                        AudioOutputConfiguration aocAddTo;
                                        if (m_AudioOutputs.TryGetValue(string.Format("{0}:{1}", indexIndexArray[0],indexToUse), out aocAddTo))
                                        {
                                            prof.Configurations.AudioOutput = aocAddTo;
                                            prof.Configurations.AudioOutput.UseCount++;
                                        }

                                        AudioDecoderConfiguration adcAddTo;
                                        if (m_AudioDecoders.TryGetValue(string.Format("{0}:{1}.codec", indexIndexArray[0],indexToUse), out adcAddTo))
                                        {
                                            prof.Configurations.AudioDecoder = adcAddTo;
                                            prof.Configurations.AudioDecoder.UseCount++;
                                        }
                                        // Marks that an output entry was handled, so the clean-up
                                        // after the loop leaves this profile's output and decoder
                                        // alone.
                                        audioOutAdded = true;
                                    }
                                }
                            );

                            if (!audioinAdded) // If we did not add audio, remove unused audio configs from xxxview
                            {
                                if (prof.Configurations.AudioSource != null)
                                {
                                    prof.Configurations.AudioSource.UseCount--;
                                    prof.Configurations.AudioSource = null;
                                }
                                
                                if (prof.Configurations.AudioEncoder != null)
                                {
                                    prof.Configurations.AudioEncoder.UseCount--;
                                    prof.Configurations.AudioEncoder = null;
                                }
                            }

                            // Without an output entry, the output and decoder kept through the
                            // first pass are released here, so a profile whose association no
                            // longer lists an output loses it.
                            if (!audioOutAdded) // If we did not add audio, remove unused audio configs from xxxview
                            {
                                if (prof.Configurations.AudioOutput != null)
                                {
                                    prof.Configurations.AudioOutput.UseCount--;
                                    prof.Configurations.AudioOutput = null;
                                }
                                
                                if (prof.Configurations.AudioDecoder != null)
                                {
                                    prof.Configurations.AudioDecoder.UseCount--;
                                    prof.Configurations.AudioDecoder = null;
                                }
                            }
                        }
                    }
                    );
            }
        }
    }
}
