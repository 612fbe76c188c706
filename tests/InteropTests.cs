using System;
using System.Runtime.InteropServices;
using PelreTix.VideoEncoding;
using Steamworks;
using Xunit;

namespace Tests
{
    public class InteropTests
    {
        [Fact]
        public void TypesKeepTheirNativeLayoutAndValues()
        {
            IntPtr memory = Marshal.AllocHGlobal(Marshal.SizeOf<CallbackMsg_t>());
            Marshal.WriteInt32(memory, 0, 7);
            Marshal.WriteInt32(memory, 4, 1101);
            Marshal.WriteIntPtr(memory, 8, new IntPtr(0x1234));
            // The size follows the pointer, so it sits at 16 in a 64-bit process and 12 in a
            // 32-bit one.
            Marshal.WriteInt32(memory, 8 + IntPtr.Size, 32);
            CallbackMsg_t msg = Marshal.PtrToStructure<CallbackMsg_t>(memory);
            // The structure was copied out, so the memory can be freed before the asserts.
            Marshal.FreeHGlobal(memory);

            Assert.Equal(7, msg.m_hSteamUser);
            Assert.Equal(1101, msg.m_iCallback);
            Assert.Equal(new IntPtr(0x1234), msg.m_pubParam);
            Assert.Equal(32, msg.m_cubParam);
            Assert.Equal(0x000A, (int)(EChatMemberStateChange.k_EChatMemberStateChangeLeft | EChatMemberStateChange.k_EChatMemberStateChangeKicked));
            Assert.Equal(0x3, (int)(ve_encode_video_flags.FORCE_KEY_FRAME | ve_encode_video_flags.BILINEAR_DOWNSCALE));
            Assert.Equal(0x102, (int)ve_frame_format.VPX_IMG_FMT_I420);
        }
    }
}
