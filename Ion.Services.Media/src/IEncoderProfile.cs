/*
 * Encoder profile contract split into read-only identity and format fields and four writable
 * tuning values: profile, quality, bit rate and intra interval.
 */
namespace Ion.Services.Media
{
    public interface IEncoderProfile
    {
        // ReadOnly propeties
        string Name { get; }
        string Description { get; }
        bool FixedCodec { get; }
        string Codec { get; }
        string Resolution { get; }
        int SkipRate { get; }

        // Read/Write properties
        string Profile { get; set; }
        int Quality { get; set; }
        int BitRate { get; set; }
        int IntraInterval { get; set; }
    }
}
