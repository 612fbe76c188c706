using System;
using System.Runtime.InteropServices;

namespace Steamworks
{
    /// <summary>
    /// Field order and Pack = 8 define the native memory layout; keep them as declared.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct CallbackMsg_t
    {
        public int m_hSteamUser;
        public int m_iCallback;
        public IntPtr m_pubParam;
        public int m_cubParam;
    }
}
