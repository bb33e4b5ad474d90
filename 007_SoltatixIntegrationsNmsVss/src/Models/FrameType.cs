/*
 * Frame kinds held by DataPackage.FrameType, in four numbered blocks: video from 0, audio from
 * 128, events from 192 and controls from 225. Video codecs that use I, P and B frames get a
 * separate code for each frame kind. Code that sorts frames by block has to use these block
 * starts.
 */
namespace Soltatix.Integrations.NmsVss.Models;

public enum FrameType
{
    Unknown = 0, 
    VideoUnknown = 1, 
    VideoMJPEG = 2, 
    VideoMPEG4_I = 3, 
    VideoMPEG4_P = 4, 
    VideoMPEG4_B = 5, 
    VideoMPEG2_I = 6, 
    VideoMPEG2_P = 7, 
    VideoMPEG2_B = 8, 
    VideoH263_I = 9, 
    VideoH263_P = 10, 
    VideoBITMAP = 11, 
    VideoYV12 = 12, 
    VideoYUY2 = 13, 
    VideoMPEG_ES_HDR = 14, 
    VideoMP2_PES_STREAM = 15, 
    VideoMP4_ASP5L_I = 16, 
    VideoMP4_ASP5L_P = 17, 
    VideoMP4_ASP5L_B = 18, 
    VideoH264_I = 19, 
    VideoH264_P = 20, 
    VideoH264_B = 21, 
    VideoH265_I = 22,
    VideoH265_P = 23,
    VideoH265_B = 24,

    /// <summary>
    /// The audio block starts at 128, so values 25 to 127 belong to no member.
    /// </summary>
    AudioUnknown = 128, 
    AudioG711_ULaw = 129, 
    AudioG711_ALaw = 130, 
    AudioIMA_ADPCM = 131, 
    AudioMP1 = 132, 
    AudioMP2 = 133, 
    AudioMP3 = 134, 
    AudioAAC = 135, 
    AudioGSM610 = 136, 
    AudioPCM = 137, 
    AudioG723 = 138, 
    AudioMS_ADPCM = 139, 
    AudioG726_ADPCM = 140,

    EventUnknown = 192, 
    EventDigitalInput = 193, 
    EventPropertyChanged = 194, 
    EventConnection = 195, 
    EventMotionDetected = 196, 
    EventSerialDataReceived = 197, 
    EventVideoStatus = 198, 
    EventUnstableConnection = 199, 
    EventCameraPlayStop = 200, 
    EventAuthorizationFailed = 201, 
    /// <summary>
    /// Event numbering skips 202 to 207 and goes on at 208.
    /// </summary>
    EventVCA = 208, 
    EventConnectionLimitExceeded = 209,

    ControlSetNoVideo = 225, 
    ControlOverDrawString = 226, 
    ControlClearVideoBuffer = 227
}
