/*
 * The rest of Module1: module start-up state, memory on the process heap, the 28-byte wide
 * strings (std.ElementRecord: characters inline at offset 4 while the capacity at offset 24 is
 * below 8, else a heap pointer there; the length at offset 20), and the container helpers that
 * the other parts of Module1 call.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using QuavilorFramework;
using std;

internal unsafe partial class Module1
{
    /// <summary>
    /// Startup moves to initialized in InitializeModuleCore and back to uninitialized in
    /// ReleaseNativeModule; IsNativeStartupPending treats both of the other states as pending.
    /// </summary>
    internal enum __enative_startup_state { uninitialized, initializing, initialized }

    internal static uint __native_dllmain_reason = uint.MaxValue;
    internal static uint __native_vcclrit_reason = uint.MaxValue;
    internal static __enative_startup_state __native_startup_state;
    internal static int UnloadArmed, UnloadGuard, ModuleRefCount, LockCount;
    internal static bool IsInitialized, IsExitCallbackActive, IsProcessExitActive, NeedsRuntimeExit, IsExitRequested;
    internal static CrtImplementationDetails.Progress.State StartupState, UnloadState, RegistrationState, ExitState;
    internal static std._Fac_node* FacetListHead;
    internal static void* StoredObjectHandle;
    /// <summary>
    /// The module pair bounds the list that _exit_callback runs, and the app-domain pair bounds the
    /// list that _atexit_m_appdomain grows and _app_exit_callback runs; running a list frees its
    /// block and sets both of its pointers to null.
    /// </summary>
    internal static delegate*<void>* AtExitListBegin, AtExitListEnd, __onexitbegin_app_domain, __onexitend_app_domain;
    /// <summary>
    /// __exit_list_size_app_domain counts 4-byte units, not entries, and is doubled each time the
    /// app-domain block is grown.
    /// </summary>
    internal static uint AtExitListSize, __exit_list_size_app_domain;
    /// <summary>
    /// LockObject is only stored, read and cleared through the three accessors below; nothing here
    /// takes a lock on it.
    /// </summary>
    private static object LockObject;

    internal static object GetLockObject() => LockObject;

    internal static void SetLockObject(object value) => LockObject = value;

    internal static void ClearLockObject() => LockObject = null;

    /// <summary>
    /// _Fac_tidy_m holds the module lock between EnterModuleLock and ExitModuleLock.
    /// </summary>
    internal static void EnterModuleLock(int level)
    {
        // The lock is set up before the monitor is entered, and ExitModuleLock undoes the two
        // steps in reverse, so every EnterModuleLock needs a matching ExitModuleLock.
        EnsureLockInitialized();
        EnterLockMonitor();
    }

    internal static void ExitModuleLock(int level)
    {
        // The monitor is left before the lock count is released, the reverse of the order in
        // EnterModuleLock.
        ExitLockMonitor();
        ReleaseLockCount();
    }

    // Exit callbacks registered and not yet run.
    internal static bool IsNativeExitPending() => AtExitListBegin != AtExitListEnd;

    /// <summary>
    /// Both uninitialized and initializing count as pending; only initialized returns false.
    /// </summary>
    internal static bool IsNativeStartupPending() => __native_startup_state != __enative_startup_state.initialized;

    internal static void InitializeDefaultAppDomain()
    {
        // The app-domain exit list is set up before IsInitialized is raised, so later
        // registrations find a block to append to.
        _initatexit_app_domain();
        IsInitialized = true;
    }

    internal static void InitializeModuleCore(CrtImplementationDetails.LanguageSupport* languageSupport)
    {
        // The order is fixed: the module exit list exists and the state reads initialized before
        // the unload events are registered, and UnloadArmed is set to 1 only after that
        // registration.
        _initatexit_m();
        __native_startup_state = __enative_startup_state.initialized;
        RegisterUnloadEvents(languageSupport);
        UnloadArmed = 1;
    }

    internal static void ReleaseNativeModule()
    {
        // The module's exit functions run while the state still reads initialized; only after they
        // return is it reset to uninitialized.
        _exit_callback();
        __native_startup_state = __enative_startup_state.uninitialized;
    }

    internal static void RegisterHandler(EventHandler handler) => AppDomain.CurrentDomain.DomainUnload += handler;

    internal static void ChainExceptions(Exception innerException, Exception nestedException)
    {
        // This always throws, and never returns to the caller; nestedException becomes the inner
        // exception, and innerException is used only when nestedException is null.
        throw new InvalidOperationException("The C++ module failed to unload.", nestedException ?? innerException);
    }

    internal static void LogMessageWithException(string message, Exception exception)
    {
        // The message and the exception text are joined with no separator, so a caller that wants
        // one must end the message with it.
        Debug.WriteLine(string.Format("{0}{1}", message, exception));
    }

    // A managed process has no pointer cookie to mix in, so pointers are kept as they are.
    internal static void* _encode_pointer(void* ptr) => ptr;

    internal static void _exit_callback() => RunExitList(ref AtExitListBegin, ref AtExitListEnd);

    internal static void _app_exit_callback() => RunExitList(ref __onexitbegin_app_domain, ref __onexitend_app_domain);

    // Runs the registered functions last first, then frees the list.
    private static void RunExitList(ref delegate*<void>* begin, ref delegate*<void>* end)
    {
        // A null begin means the list was never set up or has already been run and freed, so there
        // is nothing to call or free.
        if (begin == null)
        {
            return;
        }
        // Walking from end down to begin calls the functions in reverse order of registration: f,
        // g, h registered in that order run as h, g, f. Null slots are skipped.
        while (end > begin)
        {
            end--;
            if (*end != null)
            {
                (*end)();
            }
        }
        // Once the block is freed, both pointers are nulled through the ref parameters, so a
        // second run returns at the null check.
        Marshal.FreeHGlobal((IntPtr)begin);
        begin = end = null;
    }

    /// <summary>
    /// Appends pf to the app domain's exit list. The list's size counts 4-byte slots, as the
    /// 128-byte block of _initatexit_app_domain does; the block doubles when it is full.
    /// </summary>
    internal static int _atexit_m_appdomain(delegate*<void> pf)
    {
        // The list is created on first use, so registration works even before
        // InitializeDefaultAppDomain has run.
        if (__onexitbegin_app_domain == null)
        {
            _initatexit_app_domain();
        }
        // used is a byte count, the distance from the block's start to the next free slot.
        nint used = (nint)__onexitend_app_domain - (nint)__onexitbegin_app_domain;
        // The block grows when one more pointer would not fit in size times 4 bytes. With a size
        // of 32 (128 bytes) and 8-byte pointers, the 17th entry gives 128 + 8 > 128, so the size
        // becomes 64 and the block 256 bytes.
        if (used + sizeof(nint) > __exit_list_size_app_domain * 4)
        {
            __exit_list_size_app_domain *= 2;
            __onexitbegin_app_domain = (delegate*<void>*)Marshal.ReAllocHGlobal((IntPtr)__onexitbegin_app_domain, (IntPtr)(__exit_list_size_app_domain * 4)).ToPointer();
            // ReAllocHGlobal may move the block, so end is rebuilt from the new start plus the
            // saved byte offset rather than kept.
            __onexitend_app_domain = (delegate*<void>*)((nint)__onexitbegin_app_domain + used);
        }
        *__onexitend_app_domain = pf;
        __onexitend_app_domain++;
        // Every call that returns reports 0 for success.
        return 0;
    }

    internal static void _cexit()
    {
        // Only the console writers are flushed here; neither exit list is run.
        Console.Out.Flush();
        Console.Error.Flush();
    }

    /// <summary>
    /// Environment.FailFast ends the process at once, so no exit list and no finally block runs
    /// afterwards.
    /// </summary>
    internal static void abort() => Environment.FailFast("abort() was called.");

    internal static void _invalid_parameter_noinfo()
    {
        throw new ArgumentException("An invalid parameter was passed to a C runtime function.");
    }

    /// <summary>
    /// Every container's length-error helper below forwards here, so all of them throw the same
    /// exception with the same message.
    /// </summary>
    internal static void ThrowDeviceLengthError() => throw new InvalidOperationException("vector<T> too long");

    internal static void ThrowKeyLengthError() => ThrowDeviceLengthError();

    internal static void ThrowElementsLengthError() => ThrowDeviceLengthError();

    internal static void ThrowDeviceInfosLengthError() => ThrowDeviceLengthError();

    internal static void ThrowRecordsLengthError() => ThrowDeviceLengthError();

    internal static void ThrowByteVectorLengthError() => ThrowDeviceLengthError();

    internal static void ThrowRefVectorLengthError() => ThrowDeviceLengthError();

    // Unlike the C++ operator, the block comes back zeroed, so a new native object starts empty.
    internal static void* @new(uint size)
    {
        // AllocHGlobal throws OutOfMemoryException instead of returning null, so the loop that
        // follows never writes through a null pointer.
        byte* p = (byte*)Marshal.AllocHGlobal((IntPtr)size).ToPointer();
        for (uint i = 0u; i < size; i++)
        {
            p[i] = 0;
        }
        return p;
    }

    internal static void delete(void* ptr)
    {
        // A null pointer is ignored, as delete of null is in C++.
        if (ptr != null)
        {
            Marshal.FreeHGlobal((IntPtr)ptr);
        }
    }

    internal static void* AllocateBuffer(uint size) => @new(size);

    internal static void ReleaseBuffer(void* ptr) => delete(ptr);

    internal static void FreeBlock(void* ptr) => delete(ptr);

    /// <summary>
    /// The codes follow the C runtime's errno values: 22 is EINVAL for a null pointer and 34 is
    /// ERANGE for a destination that is too small. On either error nothing is copied.
    /// </summary>
    internal static int memmove_s(void* dest, uint destSize, void* src, uint count)
    {
        // A zero count succeeds before any pointer is checked, so null pointers are accepted when
        // there is nothing to copy.
        if (count == 0u)
        {
            return 0;
        }
        if (dest == null || src == null)
        {
            return 22;
        }
        if (destSize < count)
        {
            return 34;
        }
        Buffer.MemoryCopy(src, dest, destSize, count);
        return 0;
    }

    /// <summary>
    /// count is in characters; the byte count, count times 2, is computed as a long so it cannot
    /// wrap in uint. For example, 5 characters copy 10 bytes. No pointer or size is checked here.
    /// </summary>
    internal static char* wmemcpy(char* dest, char* src, uint count)
    {
        Buffer.MemoryCopy(src, dest, count * 2L, count * 2L);
        return dest;
    }

    /// <summary>
    /// size is in characters and must leave room for the terminator. With size 5, "abcd" (length 4)
    /// is copied with its terminator, but "abcde" returns 34.
    /// </summary>
    internal static int wcscpy_s(char* dest, uint size, char* src)
    {
        if (dest == null || size == 0u)
        {
            return 22;
        }
        *dest = '\0';
        if (src == null)
        {
            return 22;
        }
        uint length = GetStringLength(src);
        if (length >= size)
        {
            return 34;
        }
        // length + 1 copies the terminating null along with the characters.
        wmemcpy(dest, src, length + 1);
        return 0;
    }

    /// <summary>
    /// The use count is the int at offset 4 of the counted block, and it is changed atomically so
    /// that threads can share the block.
    /// </summary>
    internal static void AddRefCounted(SSPCountedBase* a) => Interlocked.Increment(ref *(int*)((nint)a + 4));

    internal static void ReleaseCounted(SSPCountedBase* a) => Interlocked.Decrement(ref *(int*)((nint)a + 4));

    /// <summary>
    /// Constructing a shared reference takes the same path as assigning one into the target slot.
    /// </summary>
    internal static void ConstructSharedRef(SharedRef* _Ptr, SharedRef* _Val) => AssignSharedRef(_Ptr, _Val);

    internal static _Container_base_aux* GetIteratorContainer(_Iterator_base_aux* a)
    {
        // The first int of the iterator holds the address of its container proxy as 32 bits; zero
        // means the iterator belongs to no container, and then null is returned.
        return *(int*)a == 0 ? null : GetContainerPointer((_Aux_cont*)(nint)(*(int*)a));
    }

    // The what() text of a logic_error or runtime_error: a narrow string, inline below 16 bytes.
    internal static sbyte* GetErrorMessage(ErrorMessageBase* a)
    {
        // The capacity at offset 24 picks the layout: below 16, the characters sit in the 16-byte
        // inline buffer at offset 4; otherwise offset 4 holds a pointer to them.
        return *(uint*)((nint)a + 24) < 16u ? (sbyte*)((nint)a + 4) : *(sbyte**)((nint)a + 4);
    }

    /// <summary>
    /// The facet object whose address is the int at offset 4 of the node is freed; the node itself
    /// is not.
    /// </summary>
    internal static void DestroyFacetNodeContents(_Fac_node* a) => delete((void*)(nint)(*(int*)((nint)a + 4)));

    // The SDK's device record is an empty stand-in here: there is nothing to open.
    internal static void OpenUsbDeviceInfo(QuavilorFramework.USBSDK.SUSBDeviceInfo* a)
    {
    }

    private static char* ElementChars(ElementRecord* a)
    {
        // With a capacity below 8, the 8 inline chars (7 characters plus the terminator) hold the
        // text; from 8 up, offset 4 holds the heap pointer.
        return *(uint*)((nint)a + 24) < 8u ? (char*)((nint)a + 4) : *(char**)((nint)a + 4);
    }

    /// <summary>
    /// For example, a holds "abc" (length 3, capacity 7) and str holds "defgh" (length 5). Since 8
    /// &gt; 7, a new buffer of capacity 8 (18 bytes) gets "abcdefgh", the length becomes 8, and
    /// index 8 takes the terminator.
    /// </summary>
    internal static void AppendString(ElementRecord* a, ElementRecord* str)
    {
        uint size = *(uint*)((nint)a + 20);
        uint count = *(uint*)((nint)str + 20);
        // A combined length equal to the capacity still fits, because each buffer has one char
        // more than its capacity for the terminator.
        if (size + count > *(uint*)((nint)a + 24))
        {
            // A capacity of at least 8 puts the grown string in the heap layout, which
            // ElementChars and DisposeString recognise by capacity alone.
            uint capacity = Math.Max(size + count, 8u);
            char* p = (char*)@new((capacity + 1) * 2);
            wmemcpy(p, ElementChars(a), size);
            wmemcpy(p + size, ElementChars(str), count);
            // a is disposed only after both copies, because its old characters are read from its
            // current buffer. DisposeString frees a heap buffer and resets a to an empty inline
            // string before the new pointer is stored.
            DisposeString(a);
            *(char**)((nint)a + 4) = p;
            *(uint*)((nint)a + 24) = capacity;
        }
        else
        {
            wmemcpy(ElementChars(a) + size, ElementChars(str), count);
        }
        *(uint*)((nint)a + 20) = size + count;
        // ElementChars is called again here, so it follows the capacity just written and finds the
        // new buffer.
        ElementChars(a)[size + count] = '\0';
    }

    internal static ElementRecord* AssignString(ElementRecord* a, ElementRecord* str)
    {
        // Self-assignment is skipped, which keeps a's characters from being read after its length
        // has been zeroed.
        if (a != str)
        {
            *(uint*)((nint)a + 20) = 0u;
            // With the length zeroed, AppendString keeps a's current buffer when str fits in its
            // capacity and allocates only when it does not.
            AppendString(a, str);
        }
        return a;
    }

    internal static void DisposeString(ElementRecord* a)
    {
        // Only the heap layout owns memory. After the reset a is an empty inline string, so a
        // second call frees nothing.
        if (*(uint*)((nint)a + 24) >= 8u)
        {
            delete(*(char**)((nint)a + 4));
        }
        *(uint*)((nint)a + 24) = 7u;
        *(uint*)((nint)a + 20) = 0u;
        *(char*)((nint)a + 4) = '\0';
    }

    internal static void SwapStrings(ElementRecord* a, ElementRecord* b)
    {
        // The six ints at offsets 4 to 24 cover the inline buffer or heap pointer, the length and
        // the capacity. Heap buffers change owners without being copied, and the int at offset 0
        // stays with each record.
        for (nint offset = 4; offset < 28; offset += 4)
        {
            int t = *(int*)((nint)a + offset);
            *(int*)((nint)a + offset) = *(int*)((nint)b + offset);
            *(int*)((nint)b + offset) = t;
        }
    }

    /// <summary>
    /// The length at offset 20 sets how many characters are copied, so the terminator is not part
    /// of the managed string.
    /// </summary>
    internal static string ToManagedString(ElementRecord* a) => new string(ElementChars(a), 0, *(int*)((nint)a + 20));

    // Constructs an empty string in raw memory, then copies _Val into it.
    internal static void ConstructKeyElement(ElementRecord* _Ptr, ElementRecord* _Val)
    {
        *(uint*)((nint)_Ptr + 24) = 7u;
        *(uint*)((nint)_Ptr + 20) = 0u;
        // Capacity 7 and length 0 make ElementChars use the inline buffer, and AppendString writes
        // the terminator, so the uninitialised inline characters are never read.
        AppendString(_Ptr, _Val);
    }

    // A DeviceInfo is five strings (offsets 0 to 112) and two ushorts at 140 and 142.
    internal static void ConstructEntryElement(DeviceInfo* _Ptr, DeviceInfo* _Val)
    {
        // The offsets 0, 28, 56, 84 and 112 give five 28-byte strings, each copied into its own
        // buffer.
        for (nint offset = 0; offset < 140; offset += 28)
        {
            ConstructKeyElement((ElementRecord*)((nint)_Ptr + offset), (ElementRecord*)((nint)_Val + offset));
        }
        *(int*)((nint)_Ptr + 140) = *(int*)((nint)_Val + 140);
    }

    internal static void DestroyDeviceInfoRange(DeviceInfo* _First, DeviceInfo* _Last, EntryAllocator* _Al)
    {
        // Each DeviceInfo is 144 bytes; the five strings in each are disposed, and the two ushorts
        // need nothing.
        for (; _First != _Last; _First = (DeviceInfo*)((nint)_First + 144))
        {
            for (nint offset = 0; offset < 140; offset += 28)
            {
                DisposeString((ElementRecord*)((nint)_First + offset));
            }
        }
    }

    internal static void DestroyStringPair(StringPair* a)
    {
        // A StringPair is two strings, one at offset 0 and one at offset 28, and both are
        // disposed.
        DisposeString((ElementRecord*)a);
        DisposeString((ElementRecord*)((nint)a + 28));
    }

    /// <summary>
    /// The return value is the end of the constructed range: for 3 entries it is _Dest + 432 bytes.
    /// </summary>
    internal static DeviceInfo* UninitCopyEntryRange(DeviceInfo* _First, DeviceInfo* _Last, DeviceInfo* _Dest, EntryAllocator* _Al)
    {
        for (; _First != _Last; _First = (DeviceInfo*)((nint)_First + 144), _Dest = (DeviceInfo*)((nint)_Dest + 144))
        {
            ConstructEntry(_Al, _Dest, _First);
        }
        return _Dest;
    }

    internal static DeviceInfo* UninitMoveEntries(DeviceInfo* _First, DeviceInfo* _Last, DeviceInfo* _Dest, EntryAllocator* _Al)
    {
        // Entries are copied, not moved, so the source entries keep their own strings.
        return UninitCopyEntryRange(_First, _Last, _Dest, _Al);
    }

    internal static ElementRecord* UninitCopyKeyRange(ElementRecord* _First, ElementRecord* _Last, ElementRecord* _Dest, NativeSetNode* _Al)
    {
        // Each key string is 28 bytes; the return value is the end of the constructed keys.
        for (; _First != _Last; _First = (ElementRecord*)((nint)_First + 28), _Dest = (ElementRecord*)((nint)_Dest + 28))
        {
            ConstructKey(_Al, _Dest, _First);
        }
        return _Dest;
    }

    internal static void UninitFillEntries(DeviceInfo* _Ptr, uint _Count, DeviceInfo* _Val, EntryAllocator* _Al)
    {
        for (uint i = 0u; i < _Count; i++)
        {
            // Every slot gets its own copy of the same _Val, at _Ptr plus i times 144 bytes.
            ConstructEntry(_Al, (DeviceInfo*)((nint)_Ptr + i * 144), _Val);
        }
    }

    internal static void UninitFillKeys(ElementRecord* _Ptr, uint _Count, ElementRecord* _Val, NativeSetNode* _Al)
    {
        for (uint i = 0u; i < _Count; i++)
        {
            ConstructKey(_Al, (ElementRecord*)((nint)_Ptr + i * 28), _Val);
        }
    }

    // A USB device record holds the SDK's strings at these offsets.
    internal static void DestroyDeviceElement(QuavilorFramework.Common.USB.SUSBDeviceInfo* _Ptr)
    {
        // These six offsets lie within the 112-byte record that AllocateDeviceArray sizes.
        foreach (nint offset in new nint[] { 40, 48, 56, 64, 80, 104 })
        {
            ClearString((ObjectRef*)((nint)_Ptr + offset));
        }
    }

    internal static QuavilorFramework.Common.USB.SUSBDeviceInfo* AllocateDeviceArray(uint _Count, int hint) => (QuavilorFramework.Common.USB.SUSBDeviceInfo*)@new(_Count * 112u);

    internal static ElementRecord* AllocateKeyArray(uint _Count, int hint) => (ElementRecord*)@new(_Count * 28u);

    internal static DeviceInfo* AllocateDeviceInfoArray(uint _Count, int hint) => (DeviceInfo*)@new(_Count * 144u);

    internal static QuavilorFramework.USBSDK.SUSBInterfaceDescriptor* AllocateInterfaceArray(RangeHolder* a, uint _Count) => (QuavilorFramework.USBSDK.SUSBInterfaceDescriptor*)@new(_Count * 28u);

    /// <summary>
    /// The count alone is the size, so each endpoint descriptor takes one byte, as the 1-byte
    /// stride in DestroyEndpointRange expects.
    /// </summary>
    internal static QuavilorFramework.USBSDK.SUSBEndpointDescriptor* AllocateEndpointArray(uint _Count, int hint) => (QuavilorFramework.USBSDK.SUSBEndpointDescriptor*)@new(_Count);

    internal static _Aux_cont* AllocateAuxArray(uint _Count, int hint) => (_Aux_cont*)@new(_Count * 4u);

    internal static NodeTree._Node* AllocateNodeArray(uint _Count, int hint) => (NodeTree._Node*)@new(_Count * 44u);

    internal static byte* AllocateByteArray(uint _Count, int hint) => (byte*)@new(_Count);

    internal static SharedRef* AllocateSharedRefArray(uint _Count, SharedRef* hint) => (SharedRef*)@new(_Count * 8u);

    internal static StringTreeNodes._Node* AllocateStringNodeArray(uint _Count, StringTreeNodes._Node* hint) => (StringTreeNodes._Node*)@new(_Count * 72u);

    /// <summary>
    /// uint.MaxValue / 28 caps the count so that the 28-byte elements fit in 32 bits: 153391689
    /// elements take 4294967292 bytes.
    /// </summary>
    internal static uint RangeHolderMaxSize(RangeHolder* a) => uint.MaxValue / 28u;

    /// <summary>
    /// The byte vector's allocator sits at offset 8, and it sets the limit.
    /// </summary>
    internal static uint ByteVectorMaxSize(ByteVector* a) => ChainHolderMaxSize((ChainHolder*)((nint)a + 8));

    // Allocators and the bases of the containers hold no state of their own.
    internal static void DisposeAllocatorH(NodeAllocatorBaseH* a)
    {
    }

    /// <summary>
    /// The C and F allocator bases hold nothing of their own and forward to the H version.
    /// </summary>
    internal static void DisposeAllocatorC(NodeAllocatorBaseC* a) => DisposeAllocatorH((NodeAllocatorBaseH*)a);

    internal static void DisposeAllocatorF(NodeAllocatorBaseF* a) => DisposeAllocatorH((NodeAllocatorBaseH*)a);

    internal static void DisposeRecordListBaseA(RecordListBaseA* a)
    {
    }

    internal static void DestroyVectorHolderBase(VectorHolderBase* a)
    {
    }

    internal static void DestroyListHolderBase(ListHolderBase* a)
    {
    }

    internal static void DestroyStringTreeTraits(StringTreeTraits* a)
    {
    }

    internal static void DestroyPairNodeBase(PairNodeBase* node)
    {
    }

    internal static void DestroyRootNodeBase(RootNodeBase* node)
    {
    }

    /// <summary>
    /// Holders carry no state, so assignment changes nothing and returns the target.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static ChainHolder* AssignChainHolder(ChainHolder* a, ChainHolder* p) => a;

    [System.Runtime.CompilerServices.SpecialName]
    internal static IndexHolder* AssignIndexHolder(IndexHolder* a, IndexHolder* p) => a;

    [System.Runtime.CompilerServices.SpecialName]
    internal static StringHolder* AssignStringHolder(StringHolder* a, StringHolder* p) => a;

    // Pointers, bytes and endpoint descriptors need no destruction.
    internal static void DestroyPointer(NodeTree._Node** _Ptr)
    {
    }

    internal static void DestroyByteRange(byte* _First, byte* _Last, ChainHolder* _Al)
    {
    }

    /// <summary>
    /// The vector's allocator at offset 8 is passed on; destroying bytes does nothing.
    /// </summary>
    internal static void ByteVectorDestroyRange(ByteVector* a, byte* _First, byte* _Last) => DestroyByteRange(_First, _Last, (ChainHolder*)((nint)a + 8));

    internal static void DestroyEndpointRange(QuavilorFramework.USBSDK.SUSBEndpointDescriptor* _First, QuavilorFramework.USBSDK.SUSBEndpointDescriptor* _Last, MemoryHolder* _Al)
    {
        // Descriptors are one byte apart here, so each byte address in the range is disposed.
        for (; _First != _Last; _First = (QuavilorFramework.USBSDK.SUSBEndpointDescriptor*)((nint)_First + 1))
        {
            DisposeEndpointDescriptor(_First);
        }
    }

    internal static void DestroyInterfaceRange(QuavilorFramework.USBSDK.SUSBInterfaceDescriptor* _First, QuavilorFramework.USBSDK.SUSBInterfaceDescriptor* _Last, RangeHolder* _Al)
    {
        // Interface descriptors are 28 bytes apart, matching AllocateInterfaceArray.
        for (; _First != _Last; _First = (QuavilorFramework.USBSDK.SUSBInterfaceDescriptor*)((nint)_First + 28))
        {
            DisposeInterfaceDescriptor(_First);
        }
    }

    internal static void UninitFillBytes(byte* _Ptr, uint _Count, byte* _Val, ChainHolder* _Al)
    {
        for (uint i = 0u; i < _Count; i++)
        {
            // All _Count bytes take the single value at _Val.
            _Ptr[i] = *_Val;
        }
    }

    internal static void ConstructPointer(NodeTree._Node** _Ptr, NodeTree._Node** _Val) => *_Ptr = *_Val;

    internal static void DestroyNodeValue(NodeTree._Node* _Ptr) => DisposeNodeValue(NodeValue(_Ptr));

    internal static void DestroyElementBase(ElementBase* a) => ElementsTidy(a);

    internal static RecordCursor* InitRecordCursor(RecordCursor* a, QuavilorFramework.USBSDK.SUSBInterfaceDescriptor* _Ptr, _Container_base_aux* _Pvector)
    {
        InitRawCursor((RawCursor*)a, (byte*)_Ptr, _Pvector);
        return a;
    }

    internal static ByteConstIterator* InitByteIterator(ByteConstIterator* a, byte* _Ptr, _Container_base_aux* _Pvector)
    {
        InitRawCursor((RawCursor*)a, _Ptr, _Pvector);
        return a;
    }

    internal static ByteIteratorBase* ResetByteIteratorBase(ByteIteratorBase* a)
    {
        ResetIteratorBase((_Iterator_base_aux*)a);
        return a;
    }

    /// <summary>
    /// _invalid_parameter_noinfo throws, so the offset is never applied to an invalid iterator. The
    /// position at offset 4 moves by two bytes per char: _Off 3 adds 6.
    /// </summary>
    internal static CharIteratorBase* OffsetCharIterBase(CharIteratorBase* a, int _Off)
    {
        if (!IsIteratorValid((_Iterator_base_aux*)a))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)((nint)a + 4) += _Off * 2;
        return a;
    }

    internal static void DestroyRecordList(RecordList* a) => RecordsTidy(a);

    /// <summary>
    /// Assigns a list of 28-byte interface descriptors: a leading int, then the list of endpoint
    /// bytes (ElementBase) at offset 4, which is copied deep.
    /// </summary>
    internal static RecordList* AssignRecordList(RecordList* a, RecordList* p)
    {
        // Self-assignment returns at once; otherwise tidying a first would destroy the source.
        if (a == p)
        {
            return a;
        }
        RecordsTidy(a);
        uint count = RecordsSize(p);
        // When RecordsBuy fails, a stays empty after the tidy.
        if (RecordsBuy(a, count))
        {
            for (uint i = 0u; i < count; i++)
            {
                // The record arrays start at the 32-bit pointer stored at offset 12, and record i
                // lies i times 28 bytes in.
                nint dst = (nint)(*(int*)((nint)a + 12)) + (nint)(i * 28), src = (nint)(*(int*)((nint)p + 12)) + (nint)(i * 28);
                *(int*)dst = *(int*)src;
                // The endpoint list starts at offset 4 of each record, and its first and last
                // pointers are at offsets 16 and 20, which is where the copied bytes and new end
                // are written.
                uint size = ElementsSize((ElementBase*)(src + 4));
                if (ElementsBuy((ElementBase*)(dst + 4), size))
                {
                    memmove_s((void*)(nint)(*(int*)(dst + 16)), size, (void*)(nint)(*(int*)(src + 16)), size);
                    *(int*)(dst + 20) = *(int*)(dst + 16) + (int)size;
                }
            }
            *(int*)((nint)a + 16) = *(int*)((nint)a + 12) + (int)count * 28;
        }
        return a;
    }

    // The head node links to itself and is black (1).
    internal static NodeTree._Node* NewHeadNode(ValueHolderBase* a)
    {
        // The head comes from the allocator at offset 12. Its left, parent and right links all
        // point to itself, so an empty tree starts and ends at the head.
        NodeTree._Node* p = AllocateNodes((NodeAllocator*)((nint)a + 12), 1u);
        *LeftRef(p) = p;
        *ParentRef(p) = p;
        *RightRef(p) = p;
        *ColorFlag(p) = 1;
        *IsNilFlag(p) = 0;
        return p;
    }

    /// <summary>
    /// Copies the subtree at _Rootnode under _Wherenode and returns the copy's root, or the head
    /// when _Rootnode is nil.
    /// </summary>
    internal static NodeTree._Node* CopySubtree(ValueHolderBase* a, NodeTree._Node* _Rootnode, NodeTree._Node* _Wherenode)
    {
        // The head, whose 32-bit address is at offset 24, serves as the nil that the copied leaves
        // point to.
        NodeTree._Node* head = (NodeTree._Node*)(nint)(*(int*)((nint)a + 24));
        if (*IsNilFlag(_Rootnode) != 0)
        {
            return head;
        }
        NodeTree._Node* p = AllocateNodes((NodeAllocator*)((nint)a + 12), 1u);
        *ParentRef(p) = _Wherenode;
        *ColorFlag(p) = *ColorFlag(_Rootnode);
        *IsNilFlag(p) = 0;
        // The 28-byte value is zeroed so that AssignNodeValue starts from an empty string with
        // capacity 0, which ElementChars reads as inline.
        for (nint offset = 0; offset < 28; offset += 4)
        {
            *(int*)((nint)NodeValue(p) + offset) = 0;
        }
        AssignNodeValue(NodeValue(p), NodeValue(_Rootnode));
        *LeftRef(p) = CopySubtree(a, *LeftRef(_Rootnode), p);
        *RightRef(p) = CopySubtree(a, *RightRef(_Rootnode), p);
        return p;
    }

    internal static void AssignValueHolderBase(ValueHolderBase* a, ValueHolderBase* p)
    {
        if (a != p)
        {
            // The old nodes are cleared before the copy, and self-assignment is skipped, because
            // clearing would otherwise empty the source.
            ClearTree(a);
            CopyTree(a, p);
        }
    }

    internal static StringTreeNodes._Node* NewHeadNode(StringTree* a)
    {
        StringTreeNodes._Node* p = AllocateNodes((StringNodeAllocator*)((nint)a + 12), 1u);
        *LeftOf(p) = p;
        *ParentOf(p) = p;
        *RightOf(p) = p;
        *ColorOf(p) = 1;
        *IsNil(p) = 0;
        return p;
    }

    // Copies a subtree of the string map: each value is a key string and a value string.
    internal static StringTreeNodes._Node* CopySubtree(StringTree* a, StringTreeNodes._Node* _Rootnode, StringTreeNodes._Node* _Wherenode)
    {
        // Here the head is read as a full pointer at offset 24.
        StringTreeNodes._Node* head = *(StringTreeNodes._Node**)((nint)a + 24);
        if (*IsNil(_Rootnode) != 0)
        {
            return head;
        }
        StringTreeNodes._Node* p = AllocateNodes((StringNodeAllocator*)((nint)a + 12), 1u);
        *ParentOf(p) = _Wherenode;
        *ColorOf(p) = *ColorOf(_Rootnode);
        *IsNil(p) = 0;
        // The key string at offset 0 of the value and the mapped string at offset 28 are each
        // constructed with their own buffer.
        ConstructKeyElement((ElementRecord*)ValueOf(p), (ElementRecord*)ValueOf(_Rootnode));
        ConstructKeyElement((ElementRecord*)((nint)ValueOf(p) + 28), (ElementRecord*)((nint)ValueOf(_Rootnode) + 28));
        *LeftOf(p) = CopySubtree(a, *LeftOf(_Rootnode), p);
        *RightOf(p) = CopySubtree(a, *RightOf(_Rootnode), p);
        return p;
    }

    internal static void AssignStringTree(StringTree* a, StringTree* p)
    {
        if (a != p)
        {
            ClearTree(a);
            CopyTree(a, p);
        }
    }

    internal static void DestroyStringTree(StringTree* a)
    {
        ClearTree(a);
        // After the nodes are cleared, the head is freed with the allocator at offset 12, so the
        // tree must not be used again.
        DeallocateNode((StringNodeAllocator*)((nint)a + 12), *(StringTreeNodes._Node**)((nint)a + 24), 1u);
    }

    /// <summary>
    /// The size is the last pointer minus the first pointer, 32-bit values at offsets 16 and 12:
    /// first 0x1000 and last 0x1010 give 16 bytes.
    /// </summary>
    internal static uint ByteVectorSize(ByteVector* a) => (uint)(*(int*)((nint)a + 16) - *(int*)((nint)a + 12));

    internal static void DestroyByteVector(ByteVector* a) => VectorTidy(a);

    internal static void ConstructByteVector(ByteVector* a)
    {
        *(int*)((nint)a + 12) = 0;
        *(int*)((nint)a + 16) = 0;
        *(int*)((nint)a + 20) = 0;
    }

    internal static void ConstructByteVector(ByteVector* a, ByteVector* p)
    {
        uint size = ByteVectorSize(p);
        // When the allocation fails, a is left unchanged and no bytes are copied.
        if (VectorAllocate(a, size))
        {
            memmove_s((void*)(nint)(*(int*)((nint)a + 12)), size, (void*)(nint)(*(int*)((nint)p + 12)), size);
            *(int*)((nint)a + 16) = *(int*)((nint)a + 12) + (int)size;
        }
    }

    /// <summary>
    /// Resizes the byte vector to size: it shrinks by moving the last pointer, and grows by
    /// filling with val, into a new block when the capacity is short.
    /// </summary>
    internal static void ResizeByteVector(ByteVector* a, uint size, byte val)
    {
        uint used = ByteVectorSize(a);
        // The capacity is the end pointer at offset 20 minus the first. For example, with used 4,
        // capacity 4 and size 10, a 10-byte block gets the 4 old bytes and the old block is freed.
        if (size > (uint)(*(int*)((nint)a + 20) - *(int*)((nint)a + 12)))
        {
            byte* p = AllocateChain((ChainHolder*)((nint)a + 8), size);
            memmove_s(p, size, (void*)(nint)(*(int*)((nint)a + 12)), used);
            VectorTidy(a);
            *(int*)((nint)a + 12) = (int)p;
            *(int*)((nint)a + 20) = (int)p + (int)size;
        }
        // Only the bytes from the old size up to the new one take val. When shrinking, i starts
        // above size, so the loop does nothing and only the last pointer moves.
        for (uint i = used; i < size; i++)
        {
            *(byte*)((nint)(*(int*)((nint)a + 12)) + i) = val;
        }
        *(int*)((nint)a + 16) = *(int*)((nint)a + 12) + (int)size;
    }

    internal static byte* UninitCopyBytes(ByteConstIterator _First, ByteConstIterator _Last, byte* _Dest, ChainHolder* _Al)
    {
        // The checked iterators are unwrapped to raw pointers, and the copy strategy is chosen by
        // iterator category.
        return CopyBytes(UncheckedBytePointer(&_First), UncheckedBytePointer(&_Last), _Dest, _Al, GetByteIteratorCategory(&_First, &_Dest), default(_Range_checked_iterator_tag));
    }

    internal static SharedRef* UninitCopySharedRefs(RefVectorIterator _First, RefVectorIterator _Last, SharedRef* _Dest, NativeStringBuffer* _Al)
    {
        // Shared references are 8 bytes each. Each one is copy-constructed through ConstructRef,
        // and the end of the new range is returned.
        for (SharedRef* p = UncheckedRefPointer(&_First); p != UncheckedRefPointer(&_Last); p = (SharedRef*)((nint)p + 8), _Dest = (SharedRef*)((nint)_Dest + 8))
        {
            ConstructRef(_Al, _Dest, p);
        }
        return _Dest;
    }

    internal static void DestroySharedRefRange(SharedRef* _First, SharedRef* _Last, NativeStringBuffer* _Al)
    {
        DestroyRefRange(_First, _Last, _Al, GetRefPointerCategory(&_First, &_Last));
    }

    // An SNMPWrapper holds only its settings (timeout, retries, status): nothing to release.
    internal static void DestroySnmpWrapper(SNMPWrapper* a)
    {
    }

    // A USBControlIO owns the wide port name at offset 0.
    internal static void DestroyUsbControlIO(USBControlIO* a)
    {
        // The pointer is nulled once the buffer is freed, so the object no longer refers to the
        // freed name.
        FreeWideBuffer(*(char**)a);
        *(char**)a = null;
    }

    internal static USBControlIO* NewUsbControlIO(string portName)
    {
        // The zeroed block is given a copy of the port name in unmanaged memory; a null portName
        // stores a null pointer.
        USBControlIO* a = (USBControlIO*)@new((uint)sizeof(USBControlIO));
        *(char**)a = (char*)Marshal.StringToHGlobalUni(portName).ToPointer();
        return a;
    }

    // An IBulkUSBComm records which bulk interface it speaks through.
    internal static IBulkUSBComm* NewBulkUSBComm(BULK_USB_INTERFACE bulkInterface)
    {
        IBulkUSBComm* a = (IBulkUSBComm*)@new((uint)sizeof(IBulkUSBComm));
        *(int*)a = (int)bulkInterface;
        return a;
    }
}
