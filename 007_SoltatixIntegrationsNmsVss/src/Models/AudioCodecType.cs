/*
 * Audio codec codes held by StreamDescribe.AudioCodec; None is zero.
 */
namespace Soltatix.Integrations.NmsVss.Models;

public enum AudioCodecType
{
    None = 0,
    PCM = 1,
    ALAW = 2,
    ULAW = 3,
    MP3 = 4,
    G723 = 5,
    G726 = 6,
    IMA_ADPCM = 7,
    MS_ADPCM = 8,
    AAC = 9
}
