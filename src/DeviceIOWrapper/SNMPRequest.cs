/*
 * Owns one native SNMPWrapper for the life of the object and forwards the timeout, retry and
 * status calls to Module1 functions with that pointer. The block is obtained in the constructor
 * and released only through Dispose, because no finalizer is declared.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DeviceIOWrapper
{
    public sealed class SNMPRequest : IDisposable
    {
        private unsafe SNMPWrapper* m_pSNMPWrapper;

        public unsafe SNMPRequest()
        {
            this.m_pSNMPWrapper = (SNMPWrapper*)Module1.@new((uint)sizeof(SNMPWrapper));
        }

        private unsafe void ReleaseNative()
        {
            SNMPWrapper* ptr = m_pSNMPWrapper;
            if (ptr != null)
            {
                Module1.DeleteSnmpWrapper(ptr, 1u);
                // Clearing the pointer makes a second Dispose skip the delete call.
                m_pSNMPWrapper = null;
            }

        }
        /// <summary>
        /// Set Timeout
        /// </summary>
        public unsafe void SetTimeout(int nTimeOut)
        {
            Module1.SetTimeout(this.m_pSNMPWrapper, nTimeOut);
        }

        /// <summary>
        /// Set retry count
        /// </summary>
        public unsafe void SetRetries(int nRetries)
        {
            Module1.SetRetries(this.m_pSNMPWrapper, nRetries);
        }
        public unsafe int GetResponseStatus()
        {
            return Module1.GetStatus(this.m_pSNMPWrapper);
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
