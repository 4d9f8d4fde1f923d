/*
 * Connects a native module's lifetime to the managed runtime and gives raw-offset access to native
 * device and string records. Load and unload state lives in shared static fields, including reason
 * codes, progress states, flags and ModuleRefCount. InitializeNativeModule increments the
 * reference count inside a GCHandle-tracked stage message. The unload and failure paths decrement
 * it and call ReleaseNativeModule on the last reference. A counted lock object guards setup of the
 * at-exit lists, and a singly linked facet list is emptied by a routine registered for module
 * exit. The remaining methods read and write fields of native structs at fixed byte offsets, and
 * copy wide-character strings into ObjectRef buffers.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.SymbolStore;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Permissions;
using System.Threading;
using QuavilorFramework;
using QuavilorFramework.Common;
using QuavilorFramework.Common.Net;
using QuavilorFramework.Common.USB;

internal partial class Module1
{
	/// <summary>
	/// uint.MaxValue is the "no reason recorded" sentinel. Any other value, 0 and 1 included,
	/// counts as a recorded reason.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool HasDllMainReason()
	{
		return __native_dllmain_reason != uint.MaxValue;
	}

	/// <summary>
	/// This method and IsDllMainProcessDetach test for 1 and 0, the only two reason values
	/// NeedsNativeCleanup treats as handled.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsDllMainProcessAttach()
	{
		return __native_dllmain_reason == 1;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsDllMainProcessDetach()
	{
		return __native_dllmain_reason == 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool HasVcclritReason()
	{
		return __native_vcclrit_reason != uint.MaxValue;
	}

	/// <summary>
	/// Returns false only when a DllMain reason is recorded, no vcclrit reason is recorded, and the
	/// DllMain reason is 0 or 1. For example, dllmain=1 with vcclrit=MaxValue gives false, while
	/// dllmain=2 or vcclrit=5 gives true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NeedsNativeCleanup()
	{
		if (__native_dllmain_reason == uint.MaxValue)
		{
			return true;
		}
		if (__native_vcclrit_reason != uint.MaxValue)
		{
			return true;
		}
		return __native_dllmain_reason != 1 && __native_dllmain_reason != 0;
	}

	/// <summary>
	/// The cookie is ignored and the result is 0 on every call.
	/// </summary>
	internal unsafe static int KeepAliveCallback(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool ShouldExitNativeModule()
	{
		// True in two cases. In the first, a native exit is pending and the exit callback is not
		// running. In the second, startup is pending, no process exit is running, and native
		// startup is still uninitialized.
		return (IsNativeExitPending() && !IsExitCallbackActive) || (IsNativeStartupPending() && !IsProcessExitActive && __native_startup_state == __enative_startup_state.uninitialized);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsNativeExitRequested()
	{
		return IsExitRequested;
	}

	/// <summary>
	/// These reset helpers put single shared fields back to their starting values (0, false or
	/// Unprimed) without taking any lock, so callers must order them with the handlers that read
	/// those fields.
	/// </summary>
	internal static void ClearUnloadArmed()
	{
		UnloadArmed = 0;
	}

	internal static void ClearUnloadGuard()
	{
		UnloadGuard = 0;
	}

	internal static void ClearDomainUnloadFlag()
	{
		IsInitialized = false;
	}

	internal static void ResetRegistrationState()
	{
		RegistrationState = CrtImplementationDetails.Progress.State.Unprimed;
	}

	internal static void ResetUnloadState()
	{
		UnloadState = CrtImplementationDetails.Progress.State.Unprimed;
	}

	internal static void ResetExitState()
	{
		ExitState = CrtImplementationDetails.Progress.State.Unprimed;
	}

	internal static void ResetStartupState()
	{
		StartupState = CrtImplementationDetails.Progress.State.Unprimed;
	}

	internal unsafe static void ReportDefaultAppDomainFailure(CrtImplementationDetails.LanguageSupport* languageSupport)
	{
		// The message is stored before the risky call. If InitializeDefaultAppDomain throws, the
		// handle still holds this text, and that text is what InitializeNativeModule's catch
		// passes to LogMessageWithException.
		SetGCHandleTarget((NativeHandle*)languageSupport, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		InitializeDefaultAppDomain();
	}

	[DebuggerStepThrough]
	internal unsafe static void RegisterUnloadEvents(CrtImplementationDetails.LanguageSupport* languageSupport)
	{
		// The text is updated first for the same reason, so a failure while registering
		// OnAppDomainUnload is reported with this stage's message.
		SetGCHandleTarget((NativeHandle*)languageSupport, "The C++ module failed to load during registration for the unload events.\n");
		RegisterHandler(OnAppDomainUnload);
	}

	internal static void RunAppExitCallback()
	{
		_app_exit_callback();
	}

	/// <summary>
	/// The order matters. The exit callback runs first, then IsExitCallbackActive is cleared.
	/// _cexit runs only while NeedsRuntimeExit is set, and that flag is cleared afterwards so a
	/// repeat call cannot run _cexit twice. The result is 0 in every case.
	/// </summary>
	internal unsafe static int OnProcessExit(void* cookie)
	{
		_exit_callback();
		IsExitCallbackActive = false;
		if (NeedsRuntimeExit)
		{
			_cexit();
			__native_startup_state = __enative_startup_state.uninitialized;
			NeedsRuntimeExit = false;
		}
		IsProcessExitActive = false;
		return 0;
	}

	[PrePrepareMethod]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static void OnAppDomainUnload(object source, EventArgs arguments)
	{
		// Unloading must be armed, and Interlocked.Exchange lets only the first caller that finds
		// UnloadGuard at 0 go on. The body therefore runs at most once until ClearUnloadGuard
		// resets the guard.
		if (UnloadArmed != 0 && Interlocked.Exchange(ref UnloadGuard, 1) == 0)
		{
			// The decrement happens before the app exit callback, but only the caller that takes
			// the count to zero calls ReleaseNativeModule, and it does so after the callback has
			// run.
			bool isLastReference = Interlocked.Decrement(ref ModuleRefCount) == 0;
			_app_exit_callback();
			if (isLastReference)
			{
				ReleaseNativeModule();
			}
		}
	}

	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal unsafe static void HandleUnloadFailure(CrtImplementationDetails.LanguageSupport* languageSupport, Exception innerException)
	{
		// Undoes the reference taken in InitializeNativeModule. Any exception thrown by the
		// cleanup is handed to ChainExceptions together with the original exception (null for
		// non-Exception throws) instead of escaping.
		try
		{
			bool isLastReference = Interlocked.Decrement(ref ModuleRefCount) == 0;
			RunAppExitCallback();
			if (isLastReference)
			{
				ReleaseNativeModule();
			}
		}
		catch (Exception e)
		{
			ChainExceptions(innerException, e);
		}
		catch
		{
			ChainExceptions(innerException, null);
		}
	}

	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	internal unsafe static void InitializeNativeModule(CrtImplementationDetails.LanguageSupport* languageSupport)
	{
		// Records whether the reference count was incremented, so the catch blocks undo the
		// increment only if it really happened.
		bool flag = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			SetGCHandleTarget((NativeHandle*)languageSupport, "The C++ module failed to load.\n");
			RuntimeHelpers.PrepareConstrainedRegions();
			// The increment and the flag are set inside the finally of an empty try in a
			// constrained region, so an asynchronous abort cannot land between them and leave the
			// count and the flag out of step.
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref ModuleRefCount);
				flag = true;
			}
			InitializeModuleCore(languageSupport);
		}
		catch (Exception ex)
		{
			// A failure after the increment first rolls the reference back, then logs whatever
			// stage text the handle holds at that moment.
			if (flag)
			{
				HandleUnloadFailure(languageSupport, ex);
			}
			LogMessageWithException(GetGCHandleTarget((NativeHandle*)languageSupport), ex);
		}
		catch
		{
			if (flag)
			{
				HandleUnloadFailure(languageSupport, null);
			}
			LogMessageWithException(GetGCHandleTarget((NativeHandle*)languageSupport), null);
		}
	}

	/// <summary>
	/// Puts a fresh GCHandle with a null target into the first word of languageSupport; the message
	/// setters rely on that handle existing.
	/// </summary>
	internal unsafe static CrtImplementationDetails.LanguageSupport* CreateNativeHandle(CrtImplementationDetails.LanguageSupport* languageSupport)
	{
		AllocGCHandle((NativeHandle*)languageSupport);
		return languageSupport;
	}

	internal unsafe static void ReleaseNativeHandle(CrtImplementationDetails.LanguageSupport* languageSupport)
	{
		FreeGCHandle((NativeHandle*)languageSupport);
	}

	[DebuggerStepThrough]
	internal unsafe static NativeHandle* AllocGCHandle(NativeHandle* handle)
	{
		// The handle value is kept as a 32-bit int in the first four bytes of the given block.
		// FreeGCHandle, SetGCHandleTarget and GetGCHandleTarget all rebuild the GCHandle from that
		// same slot.
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(int*)(void*)handle = (int)intPtr.ToPointer();
		return handle;
	}

	[DebuggerStepThrough]
	internal unsafe static void FreeGCHandle(NativeHandle* handle)
	{
		// After the handle is freed the slot is zeroed, so the stored value no longer names a live
		// handle.
		IntPtr ptr = new IntPtr(*(int*)(void*)handle);
		GCHandle gCHandle = (GCHandle)ptr;
		gCHandle.Free();
		*(int*)(void*)handle = 0;
	}

	[DebuggerStepThrough]
	internal unsafe static NativeHandle* SetGCHandleTarget(NativeHandle* handle, string value)
	{
		IntPtr ptr = new IntPtr(*(int*)(void*)handle);
		GCHandle gCHandle = (GCHandle)ptr;
		// Each call replaces the previous stage message; only the latest one can be read back.
		gCHandle.Target = value;
		return handle;
	}

	internal unsafe static string GetGCHandleTarget(NativeHandle* handle)
	{
		IntPtr ptr = new IntPtr(*(int*)(void*)handle);
		GCHandle gCHandle = (GCHandle)ptr;
		// The cast requires the target to be a string or null, which holds as long as only
		// SetGCHandleTarget and AllocGCHandle write the target.
		return (string)gCHandle.Target;
	}

	/// <summary>
	/// Returns target unchanged without copying anything from source.
	/// </summary>
	[SpecialName]
	internal unsafe static std._Container_base_aux* AssignContainerBase(std._Container_base_aux* target, std._Container_base_aux* source)
	{
		return target;
	}

	internal unsafe static sbyte* GetLogicErrorWhat(std.logic_error* error)
	{
		// The message record sits 12 bytes into the error object; GetRuntimeErrorWhat reads it at
		// the same offset.
		return GetErrorMessage((std.ErrorMessageBase*)((int)error + 12));
	}

	internal unsafe static sbyte* GetRuntimeErrorWhat(std.runtime_error* error)
	{
		return GetErrorMessage((std.ErrorMessageBase*)((int)error + 12));
	}

	internal unsafe static void _AtModuleExit_m(delegate*<void> pf)
	{
		// A nonzero result from the app-domain at-exit registration ends the process through
		// abort.
		if (_atexit_m_appdomain(pf) != 0)
		{
			abort();
		}
	}

	/// <summary>
	/// Node layout: the next pointer is at offset 0 and the facet pointer at offset 4, the same
	/// 8-byte shape that AddFacetNode allocates.
	/// </summary>
	internal unsafe static std._Fac_node* InitFacetNode(std._Fac_node* node, std._Fac_node* _Nextarg, std.locale.facet* _Facptrarg)
	{
		*(int*)node = (int)_Nextarg;
		*(int*)((int)node + 4) = (int)_Facptrarg;
		return node;
	}

	/// <summary>
	/// Pops and destroys every facet node while holding the module lock. The lock is taken in the
	/// finally of an empty try, and it is released only when flag shows it was acquired.
	/// </summary>
	internal unsafe static void _Fac_tidy_m()
	{
		std._Fac_node* ptr = null;
		int num = 0;
		bool flag = false;
		num = 0;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				EnterModuleLock(num);
				flag = true;
			}
			while (FacetListHead != null)
			{
				ptr = FacetListHead;
				// The head moves to the node's next pointer before the node is destroyed, because
				// DestroyFacetNode with flag 1 also frees the node.
				FacetListHead = (std._Fac_node*)(*(int*)(void*)FacetListHead);
				DestroyFacetNode(ptr, 1u);
			}
		}
		finally
		{
			if (flag)
			{
				ExitModuleLock(num);
			}
		}
	}

	/// <summary>
	/// Bit 0 of flags decides whether the node's memory is freed after its contents are destroyed.
	/// For example, 1u frees it and 0u keeps it. The node pointer is returned in both cases.
	/// </summary>
	internal unsafe static void* DestroyFacetNode(std._Fac_node* node, uint flags)
	{
		DestroyFacetNodeContents(node);
		if ((flags & 1) != 0)
		{
			delete(node);
		}
		return node;
	}

	/// <summary>
	/// Pushes the facet onto the front of the list. Whenever the list is empty at the time of a
	/// push, _Fac_tidy_m is registered for module exit, so any list that later builds up has a
	/// cleanup routine.
	/// </summary>
	internal unsafe static void AddFacetNode(std.locale.facet* facet)
	{
		if (FacetListHead == null)
		{
			_AtModuleExit_m(&_Fac_tidy_m);
		}
		// Eight bytes hold the two 4-byte pointers: next at offset 0 and facet at offset 4.
		std._Fac_node* ptr = (std._Fac_node*)@new(8u);
		bool flag = false;
		std._Fac_node* ptr2;
		try
		{
			if (ptr != null)
			{
				*(int*)ptr = (int)FacetListHead;
				*(int*)((int)ptr + 4) = (int)facet;
				ptr2 = ptr;
			}
			else
			{
				ptr2 = null;
			}
			// flag becomes true only once the node is filled in. If anything throws before that,
			// the finally deletes the allocation so it does not leak.
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				delete(ptr);
			}
		}
		FacetListHead = ptr2;
	}

	[SpecialName]
	internal unsafe static std.CopyHolder* AssignIteratorValue(std.CopyHolder* target, std.CopyHolder* source)
	{
		return target;
	}

	[DebuggerStepThrough]
	internal unsafe static ValueType GetStoredObject()
	{
		// Returns null while no handle is stored. Otherwise it rebuilds the GCHandle from the
		// stored pointer and returns it boxed as a ValueType.
		if (StoredObjectHandle != null)
		{
			IntPtr value = new IntPtr(StoredObjectHandle);
			return (ValueType)GCHandle.FromIntPtr(value);
		}
		return null;
	}

	[DebuggerStepThrough]
	internal unsafe static void SetStoredObject(object value)
	{
		// Clears the stored handle pointer before passing the value to SetLockObject.
		StoredObjectHandle = null;
		SetLockObject(value);
	}

	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsLockObjectCreated()
	{
		return GetLockObject() != null;
	}

	/// <summary>
	/// Reference-counted lock: the first acquisition creates the lock object and resets LockCount
	/// to 0, and every call then adds one. For example, two AcquireLock calls give 2, and two
	/// releases bring it back to 0 and clear the object.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void AcquireLock()
	{
		if (!IsLockObjectCreated())
		{
			object o = new object();
			StoredObjectHandle = null;
			SetLockObject(o);
			LockCount = 0;
		}
		LockCount = LockCount + 1;
	}

	[DebuggerStepThrough]
	internal static void ReleaseLock()
	{
		// When the count reaches zero the lock object is cleared, so the next AcquireLock creates
		// a new one.
		LockCount = LockCount - 1;
		if (LockCount == 0)
		{
			ClearLockObject();
		}
	}

	[DebuggerStepThrough]
	internal static void EnterLockMonitor()
	{
		// Requires that the lock object exists; unlike TryEnterLock, this method does not check
		// first.
		Monitor.Enter(GetLockObject());
	}

	[DebuggerStepThrough]
	internal static void ExitLockMonitor()
	{
		Monitor.Exit(GetLockObject());
	}

	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryEnterLock()
	{
		// Enters the monitor only when the lock object exists and reports whether it did. A true
		// result must be matched by TryExitLock or ExitLockMonitor on the same object.
		bool result = false;
		if (IsLockObjectCreated())
		{
			Monitor.Enter(GetLockObject());
			result = true;
		}
		return result;
	}

	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryExitLock()
	{
		bool result = false;
		if (IsLockObjectCreated())
		{
			Monitor.Exit(GetLockObject());
			result = true;
		}
		return result;
	}

	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool EnsureLockInitialized()
	{
		// Adds a reference, creating the object if needed, and reports whether the object exists
		// afterwards.
		AcquireLock();
		return IsLockObjectCreated();
	}

	[DebuggerStepThrough]
	internal static void ReleaseLockCount()
	{
		LockCount = LockCount - 1;
		if (LockCount == 0)
		{
			ClearLockObject();
		}
	}

	[DebuggerStepThrough]
	internal unsafe static int _initatexit_m()
	{
		// Allocates 128 bytes, room for 32 entries of 4 bytes, and stores the pointer in encoded
		// form. Begin and end start out equal, meaning the list is empty. The result is 1 on
		// success and 0 if the lock was not ready.
		bool flag = true;
		int num = 0;
		if (EnsureLockInitialized() == flag)
		{
			IntPtr intPtr = Marshal.AllocHGlobal(128);
			// The list pointers are kept encoded, so any code that walks them has to decode them
			// first.
			AtExitListBegin = (delegate*<void>*)_encode_pointer(intPtr.ToPointer());
			AtExitListEnd = AtExitListBegin;
			AtExitListSize = 32u;
			num = 1;
		}
		return num;
	}

	[DebuggerStepThrough]
	internal unsafe static int _initatexit_app_domain()
	{
		bool flag = true;
		// This variant returns 1 even when the lock is not ready, leaving the app-domain list
		// pointers untouched in that case.
		if (EnsureLockInitialized() == flag)
		{
			IntPtr intPtr = Marshal.AllocHGlobal(128);
			__onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(intPtr.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32u;
		}
		return 1;
	}

	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		// Refers to the module that contains ThisModule, so tokens are resolved against this
		// assembly's module.
		return typeof(CrtImplementationDetails.ThisModule).Module.ModuleHandle;
	}

	[DebuggerStepThrough]
	internal unsafe static delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
	{
		IntPtr intPtr = default(IntPtr);
		RuntimeMethodHandle runtimeMethodHandle = default(RuntimeMethodHandle);
		ModuleHandle moduleHandle = GetThisModuleHandle();
		// The argument's value is treated as a method metadata token. The token is resolved in
		// this module, and the method's native entry point is returned as the pointer.
		runtimeMethodHandle = moduleHandle.ResolveMethodHandle((int)methodToken);
		intPtr = runtimeMethodHandle.GetFunctionPointer();
		return (delegate*<void*>)intPtr.ToPointer();
	}

	/// <summary>
	/// An aux container record holds just the container pointer at offset 0.
	/// </summary>
	internal unsafe static std._Aux_cont* SetContainerPointer(std._Aux_cont* aux, std._Container_base_aux* _Pcont)
	{
		*(int*)aux = (int)_Pcont;
		return aux;
	}

	internal unsafe static std._Container_base_aux* GetContainerPointer(std._Aux_cont* aux)
	{
		return (std._Container_base_aux*)(*(int*)aux);
	}

	internal unsafe static std._Container_base_aux* GetContainerBaseSelf(std._Container_base_aux* container)
	{
		return container;
	}

	internal unsafe static void DestroyContainerBase(std._Container_base_aux* container)
	{
	}

	/// <summary>
	/// A zero first word marks an iterator as unbound; IsIteratorValid tests exactly this word.
	/// </summary>
	internal unsafe static std._Iterator_base_aux* ResetIteratorBase(std._Iterator_base_aux* iterator)
	{
		*(int*)iterator = 0;
		return iterator;
	}

	/// <summary>
	/// Binding copies the container's first word rather than the container's address.
	/// IsSameIterator later compares those copied words to decide whether two iterators share a
	/// container.
	/// </summary>
	internal unsafe static void BindIteratorToContainer(std._Iterator_base_aux* iterator, std._Container_base_aux* _Pcont)
	{
		*(int*)iterator = *(int*)_Pcont;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsSameIterator(std._Iterator_base_aux* iterator, std._Iterator_base_aux* _Other)
	{
		return *(int*)(void*)iterator == *(int*)_Other;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsIteratorValid(std._Iterator_base_aux* iterator)
	{
		return *(int*)(void*)iterator != 0;
	}

	/// <summary>
	/// Placement allocation hands back the given storage unchanged, and the matching placement
	/// delete does nothing.
	/// </summary>
	internal unsafe static void* AllocatePlacement(uint size, void* place)
	{
		return place;
	}

	internal unsafe static void delete(void* ptr, void* place)
	{
	}

	/// <summary>
	/// Each GetDeviceInfoValueN method reads the 32-bit field at byte offset N and returns it
	/// reinterpreted as uint, so negative stored ints come back as large values.
	/// </summary>
	internal unsafe static uint GetDeviceInfoValue4(ISDeviceInfo* info)
	{
		return (uint)(*(int*)((int)info + 4));
	}

	internal unsafe static uint GetDeviceInfoValue8(ISDeviceInfo* info)
	{
		return (uint)(*(int*)((int)info + 8));
	}

	internal unsafe static uint GetDeviceInfoValue12(ISDeviceInfo* info)
	{
		return (uint)(*(int*)((int)info + 12));
	}

	internal unsafe static uint GetDeviceInfoValue16(ISDeviceInfo* info)
	{
		return (uint)(*(int*)((int)info + 16));
	}

	internal unsafe static uint GetDeviceInfoValue20(ISDeviceInfo* info)
	{
		return (uint)(*(int*)((int)info + 20));
	}

	internal unsafe static uint GetDeviceInfoValue24(ISDeviceInfo* info)
	{
		return (uint)(*(int*)((int)info + 24));
	}

	internal unsafe static uint GetDeviceInfoValue28(ISDeviceInfo* info)
	{
		return (uint)(*(int*)((int)info + 28));
	}

	internal unsafe static uint GetDeviceInfoValue32(ISDeviceInfo* info)
	{
		return (uint)(*(int*)((int)info + 32));
	}

	/// <summary>
	/// Always returns null, whatever info is passed.
	/// </summary>
	internal unsafe static ISDeviceInfo* GetDefaultDeviceInfo(ISDeviceInfo* info)
	{
		return null;
	}

	/// <summary>
	/// Walks to the zero terminator and halves the byte distance to get a character count. For
	/// example, "ab" advances 4 bytes, so the result is 2, and an empty string gives 0.
	/// </summary>
	internal unsafe static uint GetStringLength(char* str)
	{
		char* ptr = str;
		while (*ptr != 0)
		{
			ptr++;
		}
		return (uint)(((int)ptr - (int)str) >> 1);
	}

	internal unsafe static char* CopyWideChars(char* dest, char* src, uint count)
	{
		return wmemcpy(dest, src, count);
	}

	internal unsafe static uint GetWideStringLength(char* str)
	{
		return GetStringLength(str);
	}

	internal unsafe static void CopyWideString(char* dest, char* src, uint count)
	{
		CopyWideChars(dest, src, count);
	}

	/// <summary>
	/// The count is in characters and is doubled to bytes for AllocateBuffer.
	/// </summary>
	internal unsafe static char* AllocWideBuffer(uint count)
	{
		return (char*)AllocateBuffer(count * 2);
	}

	internal unsafe static void FreeWideBuffer(char* buffer)
	{
		ReleaseBuffer((void*)buffer);
	}

	/// <summary>
	/// These accessors return pointers into the record, not copies, so callers can write through
	/// them. The string slots are 8 bytes apart, matching the two words AssignString clears.
	/// </summary>
	internal unsafe static ObjectRef* GetSNetDeviceString36(SNetDeviceInfo* info)
	{
		return (ObjectRef*)((int)info + 36);
	}

	internal unsafe static ObjectRef* GetSNetDeviceString44(SNetDeviceInfo* info)
	{
		return (ObjectRef*)((int)info + 44);
	}

	internal unsafe static ObjectRef* GetSNetDeviceString52(SNetDeviceInfo* info)
	{
		return (ObjectRef*)((int)info + 52);
	}

	internal unsafe static ObjectRef* GetSNetDeviceString60(SNetDeviceInfo* info)
	{
		return (ObjectRef*)((int)info + 60);
	}

	/// <summary>
	/// The non-string fields are a ushort at 68 and an int at 128, placed between the string slots.
	/// </summary>
	internal unsafe static ushort GetSNetDeviceUShort68(SNetDeviceInfo* info)
	{
		return *(ushort*)((int)info + 68);
	}

	internal unsafe static ObjectRef* GetSNetDeviceString72(SNetDeviceInfo* info)
	{
		return (ObjectRef*)((int)info + 72);
	}

	internal unsafe static ObjectRef* GetSNetDeviceString80(SNetDeviceInfo* info)
	{
		return (ObjectRef*)((int)info + 80);
	}

	internal unsafe static ObjectRef* GetSNetDeviceString88(SNetDeviceInfo* info)
	{
		return (ObjectRef*)((int)info + 88);
	}

	internal unsafe static ObjectRef* GetSNetDeviceString96(SNetDeviceInfo* info)
	{
		return (ObjectRef*)((int)info + 96);
	}

	internal unsafe static ObjectRef* GetSNetDeviceString104(SNetDeviceInfo* info)
	{
		return (ObjectRef*)((int)info + 104);
	}

	internal unsafe static ObjectRef* GetSNetDeviceString112(SNetDeviceInfo* info)
	{
		return (ObjectRef*)((int)info + 112);
	}

	internal unsafe static ObjectRef* GetSNetDeviceString120(SNetDeviceInfo* info)
	{
		return (ObjectRef*)((int)info + 120);
	}

	internal unsafe static int GetSNetDeviceInt128(SNetDeviceInfo* info)
	{
		return *(int*)((int)info + 128);
	}

	internal unsafe static ObjectRef* GetSNetDeviceString132(SNetDeviceInfo* info)
	{
		return (ObjectRef*)((int)info + 132);
	}

	internal unsafe static ObjectRef* GetSNetDeviceString140(SNetDeviceInfo* info)
	{
		return (ObjectRef*)((int)info + 140);
	}

	/// <summary>
	/// No port is stored: the getter returns null and SetDevicePort discards its argument.
	/// </summary>
	internal unsafe static ISDevicePort* GetDefaultDevicePort(SNetDeviceInfo* info)
	{
		return null;
	}

	internal unsafe static void SetDevicePort(SNetDeviceInfo* info, ISDevicePort* port)
	{
	}

	/// <summary>
	/// ISIdDeviceInfo layout: vendor id at 36, product id at 38, and the model-name ObjectRef at
	/// 40.
	/// </summary>
	internal unsafe static ObjectRef* GetModelNameString(ISIdDeviceInfo* info)
	{
		return (ObjectRef*)((int)info + 40);
	}

	internal unsafe static void SetModelName(ISIdDeviceInfo* info, ObjectRef* model_name)
	{
		SetString((ObjectRef*)((int)info + 40), model_name);
	}

	internal unsafe static void SetModelNameChars(ISIdDeviceInfo* info, char* model_name)
	{
		SetStringChars((ObjectRef*)((int)info + 40), model_name);
	}

	internal unsafe static ushort GetVendorId(ISIdDeviceInfo* info)
	{
		return *(ushort*)((int)info + 36);
	}

	internal unsafe static void SetVendorId(ISIdDeviceInfo* info, ushort vendor_id)
	{
		*(ushort*)((int)info + 36) = vendor_id;
	}

	internal unsafe static ushort GetProductId(ISIdDeviceInfo* info)
	{
		return *(ushort*)((int)info + 38);
	}

	internal unsafe static void SetProductId(ISIdDeviceInfo* info, ushort product_id)
	{
		*(ushort*)((int)info + 38) = product_id;
	}

	/// <summary>
	/// The USB SDK record is embedded at byte offset 88 of SUSBDeviceInfo; the returned pointer is
	/// an interior pointer to it.
	/// </summary>
	internal unsafe static QuavilorFramework.USBSDK.SUSBDeviceInfo* GetUsbSdkDeviceInfo(SUSBDeviceInfo* info)
	{
		return (QuavilorFramework.USBSDK.SUSBDeviceInfo*)((int)info + 88);
	}

	internal unsafe static ObjectRef* GetUsbString56(SUSBDeviceInfo* info)
	{
		return (ObjectRef*)((int)info + 56);
	}

	internal unsafe static ObjectRef* GetUsbString64(SUSBDeviceInfo* info)
	{
		return (ObjectRef*)((int)info + 64);
	}

	internal unsafe static ObjectRef* GetUsbString48(SUSBDeviceInfo* info)
	{
		return (ObjectRef*)((int)info + 48);
	}

	internal unsafe static SUSBDeviceInfo.PortType GetPortType(SUSBDeviceInfo* info)
	{
		return (SUSBDeviceInfo.PortType)(*(int*)((int)info + 72));
	}

	internal unsafe static SUSBDeviceInfo.IOType GetIoType(SUSBDeviceInfo* info)
	{
		return (SUSBDeviceInfo.IOType)(*(int*)((int)info + 76));
	}

	internal unsafe static ObjectRef* GetUsbString80(SUSBDeviceInfo* info)
	{
		return (ObjectRef*)((int)info + 80);
	}

	internal unsafe static ObjectRef* GetUsbString104(SUSBDeviceInfo* info)
	{
		return (ObjectRef*)((int)info + 104);
	}

	/// <summary>
	/// Each USB setter first calls OpenUsbDeviceInfo on the embedded block at 88. It then writes
	/// through the ISIdDeviceInfo accessors, so SUSBDeviceInfo shares that type's offsets 36, 38
	/// and 40.
	/// </summary>
	internal unsafe static void SetUsbModelName(SUSBDeviceInfo* info, ObjectRef* model_name)
	{
		OpenUsbDeviceInfo((QuavilorFramework.USBSDK.SUSBDeviceInfo*)((int)info + 88));
		SetModelName((ISIdDeviceInfo*)info, model_name);
	}

	internal unsafe static void SetUsbModelNameChars(SUSBDeviceInfo* info, char* model_name)
	{
		OpenUsbDeviceInfo((QuavilorFramework.USBSDK.SUSBDeviceInfo*)((int)info + 88));
		SetModelNameChars((ISIdDeviceInfo*)info, model_name);
	}

	internal unsafe static void SetUsbVendorId(SUSBDeviceInfo* info, ushort vendor_id)
	{
		OpenUsbDeviceInfo((QuavilorFramework.USBSDK.SUSBDeviceInfo*)((int)info + 88));
		SetVendorId((ISIdDeviceInfo*)info, vendor_id);
	}

	internal unsafe static void SetUsbProductId(SUSBDeviceInfo* info, ushort product_id)
	{
		OpenUsbDeviceInfo((QuavilorFramework.USBSDK.SUSBDeviceInfo*)((int)info + 88));
		SetProductId((ISIdDeviceInfo*)info, product_id);
	}

	[SpecialName]
	internal unsafe static QuavilorFramework.DiscoverySDK.SWhatDiscover* AssignWhatDiscover(QuavilorFramework.DiscoverySDK.SWhatDiscover* target, QuavilorFramework.DiscoverySDK.SWhatDiscover* what_discover)
	{
		*(int*)target = *(int*)what_discover;
		return target;
	}

	internal unsafe static void DisposeEndpointDescriptor(QuavilorFramework.USBSDK.SUSBEndpointDescriptor* descriptor)
	{
	}

	internal unsafe static void DisposeInterfaceDescriptor(QuavilorFramework.USBSDK.SUSBInterfaceDescriptor* descriptor)
	{
		// Interface descriptors own an element at offset 4 that must be destroyed; endpoint
		// descriptors have nothing to release.
		DestroyElementBase((std.ElementBase*)((int)descriptor + 4));
	}

	[SpecialName]
	internal unsafe static std.ValueHolder* AssignValueHolder(std.ValueHolder* target, std.ValueHolder* source)
	{
		AssignValueHolderBase((std.ValueHolderBase*)target, (std.ValueHolderBase*)source);
		return target;
	}

	/// <summary>
	/// Copies five 28-byte string records at offsets 0, 28, 56, 84 and 112, then the two ushorts at
	/// 140 and 142. This is a 144-byte record, the same stride the entry containers use.
	/// </summary>
	internal unsafe static DeviceInfo* CopyDeviceInfo(DeviceInfo* info, DeviceInfo* rhs)
	{
		AppendString((std.ElementRecord*)info, (std.ElementRecord*)rhs);
		AppendString((std.ElementRecord*)((int)info + 28), (std.ElementRecord*)((int)rhs + 28));
		AppendString((std.ElementRecord*)((int)info + 56), (std.ElementRecord*)((int)rhs + 56));
		AppendString((std.ElementRecord*)((int)info + 84), (std.ElementRecord*)((int)rhs + 84));
		AppendString((std.ElementRecord*)((int)info + 112), (std.ElementRecord*)((int)rhs + 112));
		*(ushort*)((int)info + 140) = *(ushort*)((int)rhs + 140);
		*(ushort*)((int)info + 142) = *(ushort*)((int)rhs + 142);
		return info;
	}

	[SpecialName]
	internal unsafe static ObjectRef* AssignString(ObjectRef* target, ObjectRef* str)
	{
		*(int*)target = 0;
		*(int*)((int)target + 4) = 0;
		TrySetStringFrom(target, str, 0u);
		return target;
	}

	internal unsafe static void ClearString(ObjectRef* target)
	{
		ReleaseObjectRef(target);
	}

	internal unsafe static ObjectRef* SetString(ObjectRef* target, ObjectRef* str)
	{
		TrySetStringFrom(target, str, 0u);
		return target;
	}

	internal unsafe static ObjectRef* SetStringChars(ObjectRef* target, char* str)
	{
		TrySetStringChars(target, str);
		return target;
	}

	internal unsafe static char* GetStringCharAt(ObjectRef* target, uint index)
	{
		// The buffer pointer at offset 0 plus two bytes per character gives the address. For
		// example, index 3 is buffer + 6.
		return (char*)(*(int*)target + (int)(index * 2));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool TrySetStringFrom(ObjectRef* target, ObjectRef* str, uint str_offset)
	{
		bool result;
		// An offset past the source's count at +4 fails without touching target. An offset equal
		// to the count is accepted and points at the last position.
		if (str_offset > (uint)(*(int*)((int)str + 4)))
		{
			result = false;
		}
		else
		{
			result = TrySetStringChars(target, GetStringCharAt(str, str_offset));
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool TrySetStringChars(ObjectRef* target, char* str)
	{
		bool result;
		// A null or empty source releases the target and counts as success.
		if (IsNullOrEmpty(str))
		{
			ReleaseObjectRef(target);
			result = true;
		}
		else
		{
			// One is added so the terminator is copied too. If ResizeObjectRef fails, nothing is
			// copied and the method reports false.
			uint sz = GetWideStringLength(str) + 1;
			if (ResizeObjectRef(target, sz))
			{
				CopyWideString((char*)(*(int*)target), str, sz);
				result = true;
			}
			else
			{
				result = false;
			}
		}
		return result;
	}

	/// <summary>
	/// Copies the object word at 0 and the counted block at 4. When the block is non-null its count
	/// is raised, and ReleaseRefCounted lowers it again.
	/// </summary>
	[SpecialName]
	internal unsafe static SRefCounted* AssignRefCounted(SRefCounted* target, SRefCounted* other)
	{
		*(int*)target = *(int*)other;
		*(int*)((int)target + 4) = *(int*)((int)other + 4);
		if (*(int*)((int)target + 4) != 0)
		{
			AddRefCounted((SSPCountedBase*)(*(int*)((int)target + 4)));
		}
		return target;
	}

	internal unsafe static void ReleaseRefCounted(SRefCounted* target)
	{
		if (*(int*)((int)target + 4) != 0)
		{
			ReleaseCounted((SSPCountedBase*)(*(int*)((int)target + 4)));
		}
	}

	internal unsafe static std.IteratorNode* InitIteratorFromBegin(std.ContainerIteratorBase* entries, std.IteratorNode* iterator)
	{
		// Begin comes from the container word at +12; InitIteratorFromEnd uses +16.
		InitIteratorNode(iterator, (DeviceInfo*)(*(int*)((int)entries + 12)), (std._Container_base_aux*)entries);
		return iterator;
	}

	internal unsafe static std.IteratorNode* InitIteratorFromEnd(std.ContainerIteratorBase* entries, std.IteratorNode* iterator)
	{
		InitIteratorNode(iterator, (DeviceInfo*)(*(int*)((int)entries + 16)), (std._Container_base_aux*)entries);
		return iterator;
	}

	internal unsafe static std.IteratorNode* InitIteratorNode(std.IteratorNode* iterator)
	{
		ClearDeviceInfoIterator((std.IteratorNodeBase*)iterator);
		return iterator;
	}

	internal unsafe static DeviceInfo* GetIteratorValue(std.IteratorNode* iterator)
	{
		return DerefDeviceInfoIterator((std.IteratorNodeBase*)iterator);
	}

	internal unsafe static DeviceInfo* GetIteratorValueCopy(std.IteratorNode* iterator)
	{
		return GetIteratorValue(iterator);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsIteratorNotEqual(std.IteratorNodeBase* iterator, std.IteratorNodeBase* _Right)
	{
		// Inequality is the negation of DeviceInfoIteratorEquals, so it inherits any checks that
		// method makes.
		return !DeviceInfoIteratorEquals(iterator, _Right);
	}
}
