using System.Collections.Generic;
using Ion.Framework.Helpers;
using Xunit;

namespace Ion.Framework.Tests
{
    /// <summary>
    /// The SPS parsers on sequence parameter sets written here field by field, as a camera
    /// sends them (one NAL unit with its header, no start code).
    /// </summary>
    public class SpsParserTests
    {
        [Fact]
        public void H264_ProgressiveCropRightCountsTwoPixelsPerUnit()
        {
            // 1296x720 coded in 81x45 macroblocks, cropped by 8 units on the right to 1280.
            byte[] sps = H264Sps(66, widthInMbs: 81, heightInMapUnits: 45, frameMbsOnly: true, cropRight: 8, cropBottom: 0);

            SpsH264 parsed = SpsParserH264.Parse(sps);

            Assert.Equal(1280, parsed.Width);
            Assert.Equal(720, parsed.Height);
        }

        [Fact]
        public void H264_InterlacedCropBottomCountsFourLinesPerUnit()
        {
            // 1920x1088 coded as two fields of 34 map units, cropped by 2 units at the bottom to 1080.
            byte[] sps = H264Sps(66, widthInMbs: 120, heightInMapUnits: 34, frameMbsOnly: false, cropRight: 0, cropBottom: 2);

            SpsH264 parsed = SpsParserH264.Parse(sps);

            Assert.Equal(1920, parsed.Width);
            Assert.Equal(1080, parsed.Height);
        }

        [Fact]
        public void H264_ScalingListEndingOnNegativeDeltaLeavesLaterFieldsInPlace()
        {
            var w = new BitWriter();
            w.Bits(0x67, 8);            // NAL header
            w.Bits(100, 8);             // profile_idc: High
            w.Bits(0, 8);               // constraint flags, reserved bits
            w.Bits(31, 8);              // level_idc
            w.Ue(0);                    // seq_parameter_set_id
            w.Ue(1);                    // chroma_format_idc: 4:2:0
            w.Ue(0);                    // bit_depth_luma_minus8
            w.Ue(0);                    // bit_depth_chroma_minus8
            w.Bits(0, 1);               // qpprime_y_zero_transform_bypass_flag
            w.Bits(1, 1);               // seq_scaling_matrix_present_flag
            w.Bits(1, 1);               // seq_scaling_list_present_flag[0]
            w.Se(-8);                   // delta_scale: next scale 0, the default list
            for (int i = 1; i < 8; i++)
            {
                w.Bits(0, 1);           // seq_scaling_list_present_flag[i]
            }
            H264Tail(w, widthInMbs: 80, heightInMapUnits: 45, frameMbsOnly: true, cropRight: 0, cropBottom: 0);

            SpsH264 parsed = SpsParserH264.Parse(w.ToNalUnit());

            Assert.Equal(1280, parsed.Width);
            Assert.Equal(720, parsed.Height);
        }

        [Fact]
        public void H265_SetPredictedFromPredictedSetReadsAllItsFlags()
        {
            var w = new BitWriter();
            w.Bits(0x4201, 16);         // NAL header
            w.Bits(0, 4);               // sps_video_parameter_set_id
            w.Bits(0, 3);               // sps_max_sub_layers_minus1
            w.Bits(1, 1);               // sps_temporal_id_nesting_flag
            w.Bits(0, 2);               // general_profile_space
            w.Bits(0, 1);               // general_tier_flag
            w.Bits(1, 5);               // general_profile_idc: Main
            w.Bits(0x60000000, 32);     // general_profile_compatibility_flags
            w.Bits(0x9, 4);             // progressive, interlaced, non-packed, frame-only
            w.Bits(0, 32);              // reserved zero 44 bits
            w.Bits(0, 12);
            w.Bits(120, 8);             // general_level_idc
            w.Ue(0);                    // sps_seq_parameter_set_id
            w.Ue(1);                    // chroma_format_idc
            w.Ue(1920);                 // pic_width_in_luma_samples
            w.Ue(1080);                 // pic_height_in_luma_samples
            w.Bits(0, 1);               // conformance_window_flag
            w.Ue(0);                    // bit_depth_luma_minus8
            w.Ue(0);                    // bit_depth_chroma_minus8
            w.Ue(4);                    // log2_max_pic_order_cnt_lsb_minus4
            w.Bits(1, 1);               // sps_sub_layer_ordering_info_present_flag
            w.Ue(4);                    // sps_max_dec_pic_buffering_minus1
            w.Ue(0);                    // sps_max_num_reorder_pics
            w.Ue(0);                    // sps_max_latency_increase_plus1
            w.Ue(0);                    // log2_min_luma_coding_block_size_minus3
            w.Ue(3);                    // log2_diff_max_min_luma_coding_block_size
            w.Ue(0);                    // log2_min_luma_transform_block_size_minus2
            w.Ue(3);                    // log2_diff_max_min_luma_transform_block_size
            w.Ue(0);                    // max_transform_hierarchy_depth_inter
            w.Ue(0);                    // max_transform_hierarchy_depth_intra
            w.Bits(0, 1);               // scaling_list_enabled_flag
            w.Bits(0, 1);               // amp_enabled_flag
            w.Bits(1, 1);               // sample_adaptive_offset_enabled_flag
            w.Bits(0, 1);               // pcm_enabled_flag
            w.Ue(3);                    // num_short_term_ref_pic_sets
            // Set 0, explicit: one picture before, POC -1.
            w.Ue(1);                    // num_negative_pics
            w.Ue(0);                    // num_positive_pics
            w.Ue(0);                    // delta_poc_s0_minus1
            w.Bits(1, 1);               // used_by_curr_pic_s0_flag
            // Set 1, predicted from set 0 with delta -1: POC -2 and -1.
            w.Bits(1, 1);               // inter_ref_pic_set_prediction_flag
            w.Bits(1, 1);               // delta_rps_sign
            w.Ue(0);                    // abs_delta_rps_minus1
            w.Bits(1, 1);               // used_by_curr_pic_flag[0]
            w.Bits(1, 1);               // used_by_curr_pic_flag[1]
            // Set 2, predicted from set 1 with delta -1: one flag pair per picture of set 1, plus one.
            w.Bits(1, 1);               // inter_ref_pic_set_prediction_flag
            w.Bits(1, 1);               // delta_rps_sign
            w.Ue(0);                    // abs_delta_rps_minus1
            w.Bits(1, 1);               // used_by_curr_pic_flag[0]
            w.Bits(0, 1);               // used_by_curr_pic_flag[1]
            w.Bits(0, 1);               // use_delta_flag[1]
            w.Bits(1, 1);               // used_by_curr_pic_flag[2]
            w.Bits(0, 1);               // long_term_ref_pics_present_flag
            w.Bits(1, 1);               // sps_temporal_mvp_enabled_flag
            w.Bits(1, 1);               // strong_intra_smoothing_enabled_flag
            w.Bits(1, 1);               // vui_parameters_present_flag
            w.Bits(0, 8);               // aspect ratio .. default display window flags
            w.Bits(1, 1);               // vui_timing_info_present_flag
            w.Bits(1001, 32);           // vui_num_units_in_tick
            w.Bits(30000, 32);          // vui_time_scale
            w.Bits(0, 1);               // vui_poc_proportional_to_timing_flag
            w.Bits(0, 1);               // vui_hrd_parameters_present_flag
            w.Bits(0, 1);               // bitstream_restriction_flag
            w.Bits(0, 1);               // sps_extension_present_flag

            SpsH265 parsed = SpsParserH265.Parse(w.ToNalUnit());

            Assert.Equal(3, parsed.RpsParams[2].UseDeltaFlag.Length);
            Assert.True(parsed.SpsTemporalMvpEnabledFlag);
            Assert.True(parsed.StrongIntraSmoothingEnabledFlag);
            Assert.Equal(1001u, parsed.VuiParams.NumUnitsInTick);
            Assert.Equal(30000u, parsed.VuiParams.TimeScale);
        }

        private static byte[] H264Sps(uint profile, uint widthInMbs, uint heightInMapUnits, bool frameMbsOnly, uint cropRight, uint cropBottom)
        {
            var w = new BitWriter();
            w.Bits(0x67, 8);            // NAL header
            w.Bits(profile, 8);         // profile_idc
            w.Bits(0, 8);               // constraint flags, reserved bits
            w.Bits(40, 8);              // level_idc
            w.Ue(0);                    // seq_parameter_set_id
            H264Tail(w, widthInMbs, heightInMapUnits, frameMbsOnly, cropRight, cropBottom);
            return w.ToNalUnit();
        }

        /// <summary>
        /// The SPS fields from log2_max_frame_num_minus4 to the end.
        /// </summary>
        private static void H264Tail(BitWriter w, uint widthInMbs, uint heightInMapUnits, bool frameMbsOnly, uint cropRight, uint cropBottom)
        {
            w.Ue(0);                    // log2_max_frame_num_minus4
            w.Ue(0);                    // pic_order_cnt_type
            w.Ue(2);                    // log2_max_pic_order_cnt_lsb_minus4
            w.Ue(1);                    // max_num_ref_frames
            w.Bits(0, 1);               // gaps_in_frame_num_value_allowed_flag
            w.Ue(widthInMbs - 1);       // pic_width_in_mbs_minus1
            w.Ue(heightInMapUnits - 1); // pic_height_in_map_units_minus1
            w.Bits(frameMbsOnly ? 1u : 0u, 1);
            if (!frameMbsOnly)
            {
                w.Bits(0, 1);           // mb_adaptive_frame_field_flag
            }
            w.Bits(1, 1);               // direct_8x8_inference_flag
            bool crop = cropRight != 0 || cropBottom != 0;
            w.Bits(crop ? 1u : 0u, 1);  // frame_cropping_flag
            if (crop)
            {
                w.Ue(0);
                w.Ue(cropRight);
                w.Ue(0);
                w.Ue(cropBottom);
            }
            w.Bits(0, 1);               // vui_parameters_present_flag
        }

        private class BitWriter
        {
            private readonly List<bool> m_Bits = new List<bool>();

            public void Bits(uint value, int count)
            {
                for (int i = count - 1; i >= 0; i--)
                {
                    m_Bits.Add(((value >> i) & 1) == 1);
                }
            }

            public void Ue(uint value)
            {
                int length = 0;
                while ((value + 1) >> (length + 1) != 0)
                {
                    length++;
                }
                Bits(0, length);
                Bits(value + 1, length + 1);
            }

            public void Se(int value)
            {
                Ue(value > 0 ? (uint)(2 * value - 1) : (uint)(-2 * value));
            }

            /// <summary>
            /// Adds the stop bit and alignment, then the emulation prevention bytes.
            /// </summary>
            public byte[] ToNalUnit()
            {
                Bits(1, 1);
                while (m_Bits.Count % 8 != 0)
                {
                    m_Bits.Add(false);
                }
                var bytes = new List<byte>();
                int zeros = 0;
                for (int i = 0; i < m_Bits.Count; i += 8)
                {
                    byte b = 0;
                    for (int j = 0; j < 8; j++)
                    {
                        b = (byte)((b << 1) | (m_Bits[i + j] ? 1 : 0));
                    }
                    if (zeros == 2 && b <= 3)
                    {
                        bytes.Add(3);
                        zeros = 0;
                    }
                    bytes.Add(b);
                    zeros = b == 0 ? zeros + 1 : 0;
                }
                return bytes.ToArray();
            }
        }
    }
}
