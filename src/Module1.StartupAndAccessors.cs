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
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool HasDllMainReason()
	{
		return __native_dllmain_reason != uint.MaxValue;
	}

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

	internal unsafe static int KeepAliveCallback(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool ShouldExitNativeModule()
	{
		return (IsNativeExitPending() && !IsExitCallbackActive) || (IsNativeStartupPending() && !IsProcessExitActive && __native_startup_state == __enative_startup_state.uninitialized);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsNativeExitRequested()
	{
		return IsExitRequested;
	}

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

	internal unsafe static void ReportDefaultAppDomainFailure(CrtImplementationDetails.LanguageSupport* A_0)
	{
		SetGCHandleTarget((NativeHandle*)A_0, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		InitializeDefaultAppDomain();
	}

	[DebuggerStepThrough]
	internal unsafe static void RegisterUnloadEvents(CrtImplementationDetails.LanguageSupport* A_0)
	{
		SetGCHandleTarget((NativeHandle*)A_0, "The C++ module failed to load during registration for the unload events.\n");
		RegisterHandler(OnAppDomainUnload);
	}

	internal static void RunAppExitCallback()
	{
		_app_exit_callback();
	}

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
		if (UnloadArmed != 0 && Interlocked.Exchange(ref UnloadGuard, 1) == 0)
		{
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
	internal unsafe static void HandleUnloadFailure(CrtImplementationDetails.LanguageSupport* A_0, Exception innerException)
	{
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
	internal unsafe static void InitializeNativeModule(CrtImplementationDetails.LanguageSupport* A_0)
	{
		bool flag = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			SetGCHandleTarget((NativeHandle*)A_0, "The C++ module failed to load.\n");
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref ModuleRefCount);
				flag = true;
			}
			InitializeModuleCore(A_0);
		}
		catch (Exception ex)
		{
			if (flag)
			{
				HandleUnloadFailure(A_0, ex);
			}
			LogMessageWithException(GetGCHandleTarget((NativeHandle*)A_0), ex);
		}
		catch
		{
			if (flag)
			{
				HandleUnloadFailure(A_0, null);
			}
			LogMessageWithException(GetGCHandleTarget((NativeHandle*)A_0), null);
		}
	}

	internal unsafe static CrtImplementationDetails.LanguageSupport* CreateNativeHandle(CrtImplementationDetails.LanguageSupport* A_0)
	{
		AllocGCHandle((NativeHandle*)A_0);
		return A_0;
	}

	internal unsafe static void ReleaseNativeHandle(CrtImplementationDetails.LanguageSupport* A_0)
	{
		FreeGCHandle((NativeHandle*)A_0);
	}

	[DebuggerStepThrough]
	internal unsafe static NativeHandle* AllocGCHandle(NativeHandle* A_0)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(int*)(void*)A_0 = (int)intPtr.ToPointer();
		return A_0;
	}

	[DebuggerStepThrough]
	internal unsafe static void FreeGCHandle(NativeHandle* A_0)
	{
		IntPtr ptr = new IntPtr(*(int*)(void*)A_0);
		GCHandle gCHandle = (GCHandle)ptr;
		gCHandle.Free();
		*(int*)(void*)A_0 = 0;
	}

	[DebuggerStepThrough]
	internal unsafe static NativeHandle* SetGCHandleTarget(NativeHandle* A_0, string value)
	{
		IntPtr ptr = new IntPtr(*(int*)(void*)A_0);
		GCHandle gCHandle = (GCHandle)ptr;
		gCHandle.Target = value;
		return A_0;
	}

	internal unsafe static string GetGCHandleTarget(NativeHandle* A_0)
	{
		IntPtr ptr = new IntPtr(*(int*)(void*)A_0);
		GCHandle gCHandle = (GCHandle)ptr;
		return (string)gCHandle.Target;
	}

	[SpecialName]
	internal unsafe static std._Container_base_aux* AssignContainerBase(std._Container_base_aux* A_0, std._Container_base_aux* A_1)
	{
		return A_0;
	}

	internal unsafe static sbyte* GetLogicErrorWhat(std.logic_error* A_0)
	{
		return GetErrorMessage((std.ErrorMessageBase*)((int)A_0 + 12));
	}

	internal unsafe static sbyte* GetRuntimeErrorWhat(std.runtime_error* A_0)
	{
		return GetErrorMessage((std.ErrorMessageBase*)((int)A_0 + 12));
	}

	internal unsafe static void _AtModuleExit_m(delegate*<void> pf)
	{
		if (_atexit_m_appdomain(pf) != 0)
		{
			abort();
		}
	}

	internal unsafe static std._Fac_node* InitFacetNode(std._Fac_node* A_0, std._Fac_node* _Nextarg, std.locale.facet* _Facptrarg)
	{
		*(int*)A_0 = (int)_Nextarg;
		*(int*)((int)A_0 + 4) = (int)_Facptrarg;
		return A_0;
	}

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

	internal unsafe static void* DestroyFacetNode(std._Fac_node* A_0, uint A_1)
	{
		DestroyFacetNodeContents(A_0);
		if ((A_1 & 1) != 0)
		{
			delete(A_0);
		}
		return A_0;
	}

	internal unsafe static void AddFacetNode(std.locale.facet* A_0)
	{
		if (FacetListHead == null)
		{
			_AtModuleExit_m(&_Fac_tidy_m);
		}
		std._Fac_node* ptr = (std._Fac_node*)@new(8u);
		bool flag = false;
		std._Fac_node* ptr2;
		try
		{
			if (ptr != null)
			{
				*(int*)ptr = (int)FacetListHead;
				*(int*)((int)ptr + 4) = (int)A_0;
				ptr2 = ptr;
			}
			else
			{
				ptr2 = null;
			}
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
	internal unsafe static std.CopyHolder* AssignIteratorValue(std.CopyHolder* A_0, std.CopyHolder* A_1)
	{
		return A_0;
	}

	[DebuggerStepThrough]
	internal unsafe static ValueType GetStoredObject()
	{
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
		StoredObjectHandle = null;
		SetLockObject(value);
	}

	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsLockObjectCreated()
	{
		return GetLockObject() != null;
	}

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
		LockCount = LockCount - 1;
		if (LockCount == 0)
		{
			ClearLockObject();
		}
	}

	[DebuggerStepThrough]
	internal static void EnterLockMonitor()
	{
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
		bool flag = true;
		int num = 0;
		if (EnsureLockInitialized() == flag)
		{
			IntPtr intPtr = Marshal.AllocHGlobal(128);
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
		return typeof(CrtImplementationDetails.ThisModule).Module.ModuleHandle;
	}

	[DebuggerStepThrough]
	internal unsafe static delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
	{
		IntPtr intPtr = default(IntPtr);
		RuntimeMethodHandle runtimeMethodHandle = default(RuntimeMethodHandle);
		ModuleHandle moduleHandle = GetThisModuleHandle();
		runtimeMethodHandle = moduleHandle.ResolveMethodHandle((int)methodToken);
		intPtr = runtimeMethodHandle.GetFunctionPointer();
		return (delegate*<void*>)intPtr.ToPointer();
	}

	internal unsafe static std._Aux_cont* SetContainerPointer(std._Aux_cont* A_0, std._Container_base_aux* _Pcont)
	{
		*(int*)A_0 = (int)_Pcont;
		return A_0;
	}

	internal unsafe static std._Container_base_aux* GetContainerPointer(std._Aux_cont* A_0)
	{
		return (std._Container_base_aux*)(*(int*)A_0);
	}

	internal unsafe static std._Container_base_aux* GetContainerBaseSelf(std._Container_base_aux* A_0)
	{
		return A_0;
	}

	internal unsafe static void DestroyContainerBase(std._Container_base_aux* A_0)
	{
	}

	internal unsafe static std._Iterator_base_aux* ResetIteratorBase(std._Iterator_base_aux* A_0)
	{
		*(int*)A_0 = 0;
		return A_0;
	}

	internal unsafe static void BindIteratorToContainer(std._Iterator_base_aux* A_0, std._Container_base_aux* _Pcont)
	{
		*(int*)A_0 = *(int*)_Pcont;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsSameIterator(std._Iterator_base_aux* A_0, std._Iterator_base_aux* _Other)
	{
		return *(int*)(void*)A_0 == *(int*)_Other;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsIteratorValid(std._Iterator_base_aux* A_0)
	{
		return *(int*)(void*)A_0 != 0;
	}

	internal unsafe static void* AllocatePlacement(uint A_0, void* A_1)
	{
		return A_1;
	}

	internal unsafe static void delete(void* A_0, void* A_1)
	{
	}

	internal unsafe static uint GetDeviceInfoValue4(ISDeviceInfo* A_0)
	{
		return (uint)(*(int*)((int)A_0 + 4));
	}

	internal unsafe static uint GetDeviceInfoValue8(ISDeviceInfo* A_0)
	{
		return (uint)(*(int*)((int)A_0 + 8));
	}

	internal unsafe static uint GetDeviceInfoValue12(ISDeviceInfo* A_0)
	{
		return (uint)(*(int*)((int)A_0 + 12));
	}

	internal unsafe static uint GetDeviceInfoValue16(ISDeviceInfo* A_0)
	{
		return (uint)(*(int*)((int)A_0 + 16));
	}

	internal unsafe static uint GetDeviceInfoValue20(ISDeviceInfo* A_0)
	{
		return (uint)(*(int*)((int)A_0 + 20));
	}

	internal unsafe static uint GetDeviceInfoValue24(ISDeviceInfo* A_0)
	{
		return (uint)(*(int*)((int)A_0 + 24));
	}

	internal unsafe static uint GetDeviceInfoValue28(ISDeviceInfo* A_0)
	{
		return (uint)(*(int*)((int)A_0 + 28));
	}

	internal unsafe static uint GetDeviceInfoValue32(ISDeviceInfo* A_0)
	{
		return (uint)(*(int*)((int)A_0 + 32));
	}

	internal unsafe static ISDeviceInfo* GetDefaultDeviceInfo(ISDeviceInfo* A_0)
	{
		return null;
	}

	internal unsafe static uint GetStringLength(char* A_0)
	{
		char* ptr = A_0;
		while (*ptr != 0)
		{
			ptr++;
		}
		return (uint)(((int)ptr - (int)A_0) >> 1);
	}

	internal unsafe static char* CopyWideChars(char* A_0, char* A_1, uint A_2)
	{
		return wmemcpy(A_0, A_1, A_2);
	}

	internal unsafe static uint GetWideStringLength(char* A_0)
	{
		return GetStringLength(A_0);
	}

	internal unsafe static void CopyWideString(char* A_0, char* A_1, uint A_2)
	{
		CopyWideChars(A_0, A_1, A_2);
	}

	internal unsafe static char* AllocWideBuffer(uint A_0)
	{
		return (char*)AllocateBuffer(A_0 * 2);
	}

	internal unsafe static void FreeWideBuffer(char* A_0)
	{
		ReleaseBuffer((void*)A_0);
	}

	internal unsafe static ObjectRef* GetSNetDeviceString36(SNetDeviceInfo* A_0)
	{
		return (ObjectRef*)((int)A_0 + 36);
	}

	internal unsafe static ObjectRef* GetSNetDeviceString44(SNetDeviceInfo* A_0)
	{
		return (ObjectRef*)((int)A_0 + 44);
	}

	internal unsafe static ObjectRef* GetSNetDeviceString52(SNetDeviceInfo* A_0)
	{
		return (ObjectRef*)((int)A_0 + 52);
	}

	internal unsafe static ObjectRef* GetSNetDeviceString60(SNetDeviceInfo* A_0)
	{
		return (ObjectRef*)((int)A_0 + 60);
	}

	internal unsafe static ushort GetSNetDeviceUShort68(SNetDeviceInfo* A_0)
	{
		return *(ushort*)((int)A_0 + 68);
	}

	internal unsafe static ObjectRef* GetSNetDeviceString72(SNetDeviceInfo* A_0)
	{
		return (ObjectRef*)((int)A_0 + 72);
	}

	internal unsafe static ObjectRef* GetSNetDeviceString80(SNetDeviceInfo* A_0)
	{
		return (ObjectRef*)((int)A_0 + 80);
	}

	internal unsafe static ObjectRef* GetSNetDeviceString88(SNetDeviceInfo* A_0)
	{
		return (ObjectRef*)((int)A_0 + 88);
	}

	internal unsafe static ObjectRef* GetSNetDeviceString96(SNetDeviceInfo* A_0)
	{
		return (ObjectRef*)((int)A_0 + 96);
	}

	internal unsafe static ObjectRef* GetSNetDeviceString104(SNetDeviceInfo* A_0)
	{
		return (ObjectRef*)((int)A_0 + 104);
	}

	internal unsafe static ObjectRef* GetSNetDeviceString112(SNetDeviceInfo* A_0)
	{
		return (ObjectRef*)((int)A_0 + 112);
	}

	internal unsafe static ObjectRef* GetSNetDeviceString120(SNetDeviceInfo* A_0)
	{
		return (ObjectRef*)((int)A_0 + 120);
	}

	internal unsafe static int GetSNetDeviceInt128(SNetDeviceInfo* A_0)
	{
		return *(int*)((int)A_0 + 128);
	}

	internal unsafe static ObjectRef* GetSNetDeviceString132(SNetDeviceInfo* A_0)
	{
		return (ObjectRef*)((int)A_0 + 132);
	}

	internal unsafe static ObjectRef* GetSNetDeviceString140(SNetDeviceInfo* A_0)
	{
		return (ObjectRef*)((int)A_0 + 140);
	}

	internal unsafe static ISDevicePort* GetDefaultDevicePort(SNetDeviceInfo* A_0)
	{
		return null;
	}

	internal unsafe static void SetDevicePort(SNetDeviceInfo* A_0, ISDevicePort* port)
	{
	}

	internal unsafe static ObjectRef* GetModelNameString(ISIdDeviceInfo* A_0)
	{
		return (ObjectRef*)((int)A_0 + 40);
	}

	internal unsafe static void SetModelName(ISIdDeviceInfo* A_0, ObjectRef* model_name)
	{
		SetString((ObjectRef*)((int)A_0 + 40), model_name);
	}

	internal unsafe static void SetModelNameChars(ISIdDeviceInfo* A_0, char* model_name)
	{
		SetStringChars((ObjectRef*)((int)A_0 + 40), model_name);
	}

	internal unsafe static ushort GetVendorId(ISIdDeviceInfo* A_0)
	{
		return *(ushort*)((int)A_0 + 36);
	}

	internal unsafe static void SetVendorId(ISIdDeviceInfo* A_0, ushort vendor_id)
	{
		*(ushort*)((int)A_0 + 36) = vendor_id;
	}

	internal unsafe static ushort GetProductId(ISIdDeviceInfo* A_0)
	{
		return *(ushort*)((int)A_0 + 38);
	}

	internal unsafe static void SetProductId(ISIdDeviceInfo* A_0, ushort product_id)
	{
		*(ushort*)((int)A_0 + 38) = product_id;
	}

	internal unsafe static QuavilorFramework.USBSDK.SUSBDeviceInfo* GetUsbSdkDeviceInfo(SUSBDeviceInfo* A_0)
	{
		return (QuavilorFramework.USBSDK.SUSBDeviceInfo*)((int)A_0 + 88);
	}

	internal unsafe static ObjectRef* GetUsbString56(SUSBDeviceInfo* A_0)
	{
		return (ObjectRef*)((int)A_0 + 56);
	}

	internal unsafe static ObjectRef* GetUsbString64(SUSBDeviceInfo* A_0)
	{
		return (ObjectRef*)((int)A_0 + 64);
	}

	internal unsafe static ObjectRef* GetUsbString48(SUSBDeviceInfo* A_0)
	{
		return (ObjectRef*)((int)A_0 + 48);
	}

	internal unsafe static SUSBDeviceInfo.PortType GetPortType(SUSBDeviceInfo* A_0)
	{
		return (SUSBDeviceInfo.PortType)(*(int*)((int)A_0 + 72));
	}

	internal unsafe static SUSBDeviceInfo.IOType GetIoType(SUSBDeviceInfo* A_0)
	{
		return (SUSBDeviceInfo.IOType)(*(int*)((int)A_0 + 76));
	}

	internal unsafe static ObjectRef* GetUsbString80(SUSBDeviceInfo* A_0)
	{
		return (ObjectRef*)((int)A_0 + 80);
	}

	internal unsafe static ObjectRef* GetUsbString104(SUSBDeviceInfo* A_0)
	{
		return (ObjectRef*)((int)A_0 + 104);
	}

	internal unsafe static void SetUsbModelName(SUSBDeviceInfo* A_0, ObjectRef* model_name)
	{
		OpenUsbDeviceInfo((QuavilorFramework.USBSDK.SUSBDeviceInfo*)((int)A_0 + 88));
		SetModelName((ISIdDeviceInfo*)A_0, model_name);
	}

	internal unsafe static void SetUsbModelNameChars(SUSBDeviceInfo* A_0, char* model_name)
	{
		OpenUsbDeviceInfo((QuavilorFramework.USBSDK.SUSBDeviceInfo*)((int)A_0 + 88));
		SetModelNameChars((ISIdDeviceInfo*)A_0, model_name);
	}

	internal unsafe static void SetUsbVendorId(SUSBDeviceInfo* A_0, ushort vendor_id)
	{
		OpenUsbDeviceInfo((QuavilorFramework.USBSDK.SUSBDeviceInfo*)((int)A_0 + 88));
		SetVendorId((ISIdDeviceInfo*)A_0, vendor_id);
	}

	internal unsafe static void SetUsbProductId(SUSBDeviceInfo* A_0, ushort product_id)
	{
		OpenUsbDeviceInfo((QuavilorFramework.USBSDK.SUSBDeviceInfo*)((int)A_0 + 88));
		SetProductId((ISIdDeviceInfo*)A_0, product_id);
	}

	[SpecialName]
	internal unsafe static QuavilorFramework.DiscoverySDK.SWhatDiscover* AssignWhatDiscover(QuavilorFramework.DiscoverySDK.SWhatDiscover* A_0, QuavilorFramework.DiscoverySDK.SWhatDiscover* what_discover)
	{
		*(int*)A_0 = *(int*)what_discover;
		return A_0;
	}

	internal unsafe static void DisposeEndpointDescriptor(QuavilorFramework.USBSDK.SUSBEndpointDescriptor* A_0)
	{
	}

	internal unsafe static void DisposeInterfaceDescriptor(QuavilorFramework.USBSDK.SUSBInterfaceDescriptor* A_0)
	{
		DestroyElementBase((std.ElementBase*)((int)A_0 + 4));
	}

	[SpecialName]
	internal unsafe static std.ValueHolder* AssignValueHolder(std.ValueHolder* A_0, std.ValueHolder* A_1)
	{
		AssignValueHolderBase((std.ValueHolderBase*)A_0, (std.ValueHolderBase*)A_1);
		return A_0;
	}

	internal unsafe static DeviceInfo* CopyDeviceInfo(DeviceInfo* A_0, DeviceInfo* rhs)
	{
		AppendString((std.ElementRecord*)A_0, (std.ElementRecord*)rhs);
		AppendString((std.ElementRecord*)((int)A_0 + 28), (std.ElementRecord*)((int)rhs + 28));
		AppendString((std.ElementRecord*)((int)A_0 + 56), (std.ElementRecord*)((int)rhs + 56));
		AppendString((std.ElementRecord*)((int)A_0 + 84), (std.ElementRecord*)((int)rhs + 84));
		AppendString((std.ElementRecord*)((int)A_0 + 112), (std.ElementRecord*)((int)rhs + 112));
		*(ushort*)((int)A_0 + 140) = *(ushort*)((int)rhs + 140);
		*(ushort*)((int)A_0 + 142) = *(ushort*)((int)rhs + 142);
		return A_0;
	}

	[SpecialName]
	internal unsafe static ObjectRef* AssignString(ObjectRef* A_0, ObjectRef* str)
	{
		*(int*)A_0 = 0;
		*(int*)((int)A_0 + 4) = 0;
		TrySetStringFrom(A_0, str, 0u);
		return A_0;
	}

	internal unsafe static void ClearString(ObjectRef* A_0)
	{
		ReleaseObjectRef(A_0);
	}

	internal unsafe static ObjectRef* SetString(ObjectRef* A_0, ObjectRef* str)
	{
		TrySetStringFrom(A_0, str, 0u);
		return A_0;
	}

	internal unsafe static ObjectRef* SetStringChars(ObjectRef* A_0, char* str)
	{
		TrySetStringChars(A_0, str);
		return A_0;
	}

	internal unsafe static char* GetStringCharAt(ObjectRef* A_0, uint A_1)
	{
		return (char*)(*(int*)A_0 + (int)(A_1 * 2));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool TrySetStringFrom(ObjectRef* A_0, ObjectRef* str, uint str_offset)
	{
		bool result;
		if (str_offset > (uint)(*(int*)((int)str + 4)))
		{
			result = false;
		}
		else
		{
			result = TrySetStringChars(A_0, GetStringCharAt(str, str_offset));
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool TrySetStringChars(ObjectRef* A_0, char* str)
	{
		bool result;
		if (IsNullOrEmpty(str))
		{
			ReleaseObjectRef(A_0);
			result = true;
		}
		else
		{
			uint sz = GetWideStringLength(str) + 1;
			if (ResizeObjectRef(A_0, sz))
			{
				CopyWideString((char*)(*(int*)A_0), str, sz);
				result = true;
			}
			else
			{
				result = false;
			}
		}
		return result;
	}

	[SpecialName]
	internal unsafe static SRefCounted* AssignRefCounted(SRefCounted* A_0, SRefCounted* other)
	{
		*(int*)A_0 = *(int*)other;
		*(int*)((int)A_0 + 4) = *(int*)((int)other + 4);
		if (*(int*)((int)A_0 + 4) != 0)
		{
			AddRefCounted((SSPCountedBase*)(*(int*)((int)A_0 + 4)));
		}
		return A_0;
	}

	internal unsafe static void ReleaseRefCounted(SRefCounted* A_0)
	{
		if (*(int*)((int)A_0 + 4) != 0)
		{
			ReleaseCounted((SSPCountedBase*)(*(int*)((int)A_0 + 4)));
		}
	}

	internal unsafe static std.IteratorNode* InitIteratorFromBegin(std.ContainerIteratorBase* A_0, std.IteratorNode* A_1)
	{
		InitIteratorNode(A_1, (DeviceInfo*)(*(int*)((int)A_0 + 12)), (std._Container_base_aux*)A_0);
		return A_1;
	}

	internal unsafe static std.IteratorNode* InitIteratorFromEnd(std.ContainerIteratorBase* A_0, std.IteratorNode* A_1)
	{
		InitIteratorNode(A_1, (DeviceInfo*)(*(int*)((int)A_0 + 16)), (std._Container_base_aux*)A_0);
		return A_1;
	}

	internal unsafe static std.IteratorNode* InitIteratorNode(std.IteratorNode* A_0)
	{
		ClearDeviceInfoIterator((std.IteratorNodeBase*)A_0);
		return A_0;
	}

	internal unsafe static DeviceInfo* GetIteratorValue(std.IteratorNode* A_0)
	{
		return DerefDeviceInfoIterator((std.IteratorNodeBase*)A_0);
	}

	internal unsafe static DeviceInfo* GetIteratorValueCopy(std.IteratorNode* A_0)
	{
		return GetIteratorValue(A_0);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsIteratorNotEqual(std.IteratorNodeBase* A_0, std.IteratorNodeBase* _Right)
	{
		return !DeviceInfoIteratorEquals(A_0, _Right);
	}
}
