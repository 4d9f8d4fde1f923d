/*
 * Tracks unmanaged string buffers so they are freed together or by their own finalizers.
 * marshal_context keeps objects in a list, and its Dispose disposes each IDisposable among them in
 * list order. The string classes free their buffers either on Dispose or from the finalizer. Each
 * clears its pointer after freeing, so a buffer is released only once.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace msclr.interop
{
    internal class context_node_base
    {
        public context_node_base()
        {
        }

        public static bool _Needs_Context = true;
    }

    internal class marshal_context : IDisposable
    {
        internal readonly LinkedList<object> _clean_up_list = new LinkedList<object>();

        public marshal_context()
        {
        }

        private void CleanUp()
        {
            // Entries stay in the list after disposal, so disposing the context again calls
            // Dispose on them again; the string classes handle this because their free steps check
            // for a null pointer.
            foreach (object o in _clean_up_list)
            {
                IDisposable disposable = o as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                CleanUp();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    internal class UnmanagedAnsiString : context_node_base, IDisposable
    {
        private unsafe sbyte* _ptr;

        ~UnmanagedAnsiString()
        {
            Dispose(false);
        }

        private void OnDispose()
        {
            FreeBuffer();
        }

        private unsafe void FreeBuffer()
        {
            if (_ptr != null)
            {
                Module1.FreeBlock(_ptr);
                _ptr = null;
            }
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                OnDispose();
            }
            else
            {
                FreeBuffer();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    internal class UnmanagedUnicodeString : context_node_base, IDisposable
    {
        private IntPtr _ip;

        /// <summary>
        /// The pointer written to the caller stays valid only until this object is disposed or
        /// finalized.
        /// </summary>
        public unsafe UnmanagedUnicodeString(char** _to_object, string _from_object)
        {
            // StringToHGlobalUni copies the string, with a terminating null, into unmanaged
            // memory; a null string yields IntPtr.Zero, which writes a null pointer and makes
            // FreeBuffer do nothing.
            _ip = Marshal.StringToHGlobalUni(_from_object);
            *_to_object = (char*)_ip.ToPointer();
        }

        ~UnmanagedUnicodeString()
        {
            Dispose(false);
        }

        private void OnDispose()
        {
            FreeBuffer();
        }

        private void FreeBuffer()
        {
            if (_ip != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(_ip);
                _ip = IntPtr.Zero;
            }
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                OnDispose();
            }
            else
            {
                FreeBuffer();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
