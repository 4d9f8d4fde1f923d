using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DeviceIOWrapper
{
    public sealed class SNMPRequest : IDisposable
    {
        private unsafe SNMPWrapper* m_pSNMPWrapper;

        private unsafe void ReleaseNative()
        {
            SNMPWrapper* ptr = m_pSNMPWrapper;
            if (ptr != null)
            {
                Module1.DeleteSNMPWrapper(ptr, 1u);
            }

        }
        /// <summary>
        /// Set Timeout
        /// </summary>
        public unsafe void SetTimeout(int nTimeOut)
        {
            SNMPWrapper.SetTimeOut(this.m_pSNMPWrapper, nTimeOut);
        }

        /// <summary>
        /// Set retry count
        /// </summary>
        public unsafe void SetRetries(int nRetries)
        {
            SNMPWrapper.SetRetries(this.m_pSNMPWrapper, nRetries);
        }
        public unsafe int GetResponseStatus()
        {
            return SNMPWrapper.GetResponseStatus(this.m_pSNMPWrapper);
        }

        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.ReleaseNative();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
