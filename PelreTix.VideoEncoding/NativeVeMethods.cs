/*
 * Declares the encoder's option values: codec type, quality level, input buffer format, frame
 * format and per-frame encode flags.
 */
namespace PelreTix.VideoEncoding
{
    public enum ve_video_codec_quality
    {
        REALTIME,
        GOOD,
        BEST
    }

    public enum ve_frame_format
    {
        VPX_IMG_FMT_I420 = 0x102
    }

    public enum ve_buffer_format
    {
        RGBA,
        BGRA,
        YUV_I420
    }

    public enum ve_video_codec_type
    {
        VP8,
        VP9
    }

    /// <summary>
    /// NONE is zero and each other value is a separate bit, so flags can be combined with bitwise
    /// OR.
    /// </summary>
    public enum ve_encode_video_flags
    {
        NONE = 0x0,
        FORCE_KEY_FRAME = 0x1,
        BILINEAR_DOWNSCALE = 0x2
    }
}
