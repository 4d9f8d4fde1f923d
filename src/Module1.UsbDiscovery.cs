/*
 * Manages native vectors of fixed-size records through a pointer triple at offsets 12, 16 and 20,
 * with the allocator at offset 8. Records come in three strides: USB device records of 112 bytes,
 * key records of 28, and device-info entries of 144. Reserve methods allocate storage and set the
 * triple so the +12 to +16 span starts empty and +20 marks the end of the allocation. Free methods
 * destroy the used span, release the block and zero the triple. Checked iterators keep the
 * container's bound word at offset 0 and an element pointer at offset 4. Every construction, move
 * or dereference checks those against the container's +12 and +16 bounds and calls
 * _invalid_parameter_noinfo on a violation.
 */
using Microsoft.VisualC;
using std;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
    /// <summary>
    /// The timeout is stored at byte offset 60 of the control block.
    /// </summary>
    internal static unsafe void SetUsbTimeout(USBControlIO* control, int ntimeOut)
    {
        *(int*)((nint)control + 60L) = ntimeOut;
        return;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasValue(_Iterator_base_secure* iterator)
    {
        return *(int*)iterator != 0;
    }

    /// <summary>
    /// The vendor id is the descriptor's first ushort and the product id is the ushort at offset 2.
    /// </summary>
    internal static unsafe ushort ReadVendorId(QuavilorFramework.USBSDK.SUSBDeviceDescriptor* descriptor)
    {
        return *(ushort*)descriptor;
    }

    internal static unsafe ushort ReadProductId(QuavilorFramework.USBSDK.SUSBDeviceDescriptor* descriptor)
    {
        return *(ushort*)((nint)descriptor + 2L);
    }

    /// <summary>
    /// Writes the value 31 into the first word of the request.
    /// </summary>
    internal static unsafe QuavilorFramework.DiscoverySDK.SWhatDiscover* SetDiscoverAll(QuavilorFramework.DiscoverySDK.SWhatDiscover* whatDiscover)
    {
        *(int*)whatDiscover = 31;
        return whatDiscover;
    }

    internal static unsafe QuavilorFramework.DiscoverySDK.SUSBDiscovery* InitDiscovery(QuavilorFramework.DiscoverySDK.SUSBDiscovery* discovery, QuavilorFramework.DiscoverySDK.SWhatDiscover* what_discover)
    {
        // The discovery object begins with the what-to-discover word, so copying into its start
        // sets the request.
        Module1.AssignWhatDiscover((QuavilorFramework.DiscoverySDK.SWhatDiscover*)discovery, what_discover);
        return discovery;
    }

    internal static unsafe void ReleaseFacet(locale.facet* facet)
    {
        // Hands the facet to the module's facet list, which is torn down by the routine
        // AddFacetNode registers for module exit.
        Module1.AddFacetNode(facet);
        return;
    }

    internal static unsafe WrapperUSB* CastToWrapper(WrapperUSB* wrapper)
    {
        return wrapper;
    }

    internal static unsafe void ResetWrapper(WrapperUSB* wrapper)
    {
        return;
    }

    internal static unsafe DeviceConstIterator* ConstructFirstRange(DiscoveryResult* devices, DeviceConstIterator* iterator)
    {
        // The first range starts at the pointer at +12; ConstructLastRange uses +16. Both are
        // bounds-checked by InitDeviceIter.
        Module1.InitDeviceRange(iterator, (QuavilorFramework.Common.USB.SUSBDeviceInfo*)*(int*)((nint)devices + 12L), (_Container_base_aux*)devices);
        return iterator;
    }

    internal static unsafe DeviceConstIterator* ConstructLastRange(DiscoveryResult* devices, DeviceConstIterator* iterator)
    {
        Module1.InitDeviceRange(iterator, (QuavilorFramework.Common.USB.SUSBDeviceInfo*)*(int*)((nint)devices + 16L), (_Container_base_aux*)devices);
        return iterator;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsVectorEmpty(DiscoveryResult* devices)
    {
        return Module1.GetDeviceCount(devices) == 0u;
    }

    internal static unsafe QuavilorFramework.Common.USB.SUSBDeviceInfo* GetCurrentDevice(DeviceIterator* iterator)
    {
        if (!Module1.IsIteratorValid((_Iterator_base_aux*)iterator))
        {
            Module1._invalid_parameter_noinfo();
        }
        // The element pointer must be below the container's +16 pointer, so an end iterator cannot
        // be dereferenced.
        if ((uint)(*(int*)((nint)iterator + 4L)) >= (uint)(*(int*)((nint)Module1.GetIteratorContainer((_Iterator_base_aux*)iterator) + 16L)))
        {
            Module1._invalid_parameter_noinfo();
        }
        return (QuavilorFramework.Common.USB.SUSBDeviceInfo*)*(int*)((nint)iterator + 4L);
    }

    internal static unsafe QuavilorFramework.Common.USB.SUSBDeviceInfo* DereferenceDevice(DeviceIterator* iterator)
    {
        return Module1.GetCurrentDevice(iterator);
    }

    internal static unsafe DeviceIterator* AdvanceDevice(DeviceIterator* iterator)
    {
        if (!Module1.IsIteratorValid((_Iterator_base_aux*)iterator))
        {
            Module1._invalid_parameter_noinfo();
        }
        // The check runs before the step, so an iterator already at the end is rejected. Otherwise
        // it moves forward one 112-byte record.
        if ((uint)(*(int*)((nint)iterator + 4L)) >= (uint)(*(int*)((nint)Module1.GetIteratorContainer((_Iterator_base_aux*)iterator) + 16L)))
        {
            Module1._invalid_parameter_noinfo();
        }
        *(int*)((nint)iterator + 4L) += 112;
        return iterator;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool NotEqualDeviceIter(DeviceIterator* iterator, DeviceIterator* _Right)
    {
        return !Module1.EqualDeviceIter(iterator, _Right);
    }

    internal static unsafe void DestroyRootNode(RootNode* node)
    {
        Module1.DestroyRootNodeBase((RootNodeBase*)node);
        return;
    }

    internal static unsafe void DestroyPairNode(PairNode* node)
    {
        Module1.DestroyPairNodeBase((PairNodeBase*)node);
        return;
    }

    internal static unsafe uint GetDeviceCount(DiscoveryResult* devices)
    {
        // Counts whole records between +12 and +16. For example, a 336-byte span gives 3, and an
        // empty vector gives 0.
        return (uint)((*(int*)((nint)devices + 16L) - *(int*)((nint)devices + 12L)) / 112);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ReserveDevices(DiscoveryResult* devices, uint _Capacity)
    {
        *(int*)((nint)devices + 12L) = 0;
        *(int*)((nint)devices + 16L) = 0;
        *(int*)((nint)devices + 20L) = 0;
        bool result;
        // A zero capacity leaves the vector empty and returns false. A request above
        // GetDeviceCapacity goes to ThrowDeviceLengthError.
        if (_Capacity == 0u)
        {
            result = false;
        }
        else
        {
            if (Module1.GetDeviceCapacity(devices) < _Capacity)
            {
                Module1.ThrowDeviceLengthError();
            }
            else
            {
                *(int*)((nint)devices + 12L) = (int)Module1.AllocateDevices((NativeListIterator*)((nint)devices + 8L), _Capacity);
                *(int*)((nint)devices + 16L) = *(int*)((nint)devices + 12L);
                *(int*)((nint)devices + 20L) = *(int*)((nint)devices + 12L) + (int)_Capacity * 112;
            }
            result = true;
        }
        return result;
    }

    internal static unsafe void FreeDevices(DiscoveryResult* devices)
    {
        // Destroys only the used span from +12 to +16, but frees the whole block sized from +12 to
        // +20. The triple is zeroed even when nothing was allocated, so a second call does
        // nothing.
        if (*(int*)((nint)devices + 12L) != 0)
        {
            Module1.DestroyDeviceRange(devices, (QuavilorFramework.Common.USB.SUSBDeviceInfo*)*(int*)((nint)devices + 12L), (QuavilorFramework.Common.USB.SUSBDeviceInfo*)*(int*)((nint)devices + 16L));
            Module1.FreeDeviceBlock((NativeListIterator*)((nint)devices + 8L), (QuavilorFramework.Common.USB.SUSBDeviceInfo*)*(int*)((nint)devices + 12L), (uint)((*(int*)((nint)devices + 20L) - *(int*)((nint)devices + 12L)) / 112));
        }
        *(int*)((nint)devices + 12L) = 0;
        *(int*)((nint)devices + 16L) = 0;
        *(int*)((nint)devices + 20L) = 0;
        return;
    }

    internal static unsafe NativeListIterator* GetAllocator(NativeListIterator* allocator)
    {
        return allocator;
    }

    internal static unsafe NativeListIterator* AssignAllocator(NativeListIterator* allocator, NativeListIterator* other)
    {
        return allocator;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool EqualDeviceIter(DeviceIterator* iterator, DeviceIterator* _Right)
    {
        // Both iterators must be bound and carry the same container word; only then are the
        // element pointers compared.
        if (!Module1.IsIteratorValid((_Iterator_base_aux*)iterator) || !Module1.IsSameIterator((_Iterator_base_aux*)iterator, (_Iterator_base_aux*)_Right))
        {
            Module1._invalid_parameter_noinfo();
        }
        return *(int*)((nint)iterator + 4L) == *(int*)((nint)_Right + 4L);
    }

    internal static unsafe DeviceConstIterator* InitDeviceRange(DeviceConstIterator* iterator, QuavilorFramework.Common.USB.SUSBDeviceInfo* _Ptr, _Container_base_aux* _Pvector)
    {
        Module1.InitDeviceIter((DeviceIterator*)iterator, _Ptr, _Pvector);
        return iterator;
    }

    internal static unsafe uint GetKeyCount(KeyVector* keys)
    {
        int result;
        // With storage present, this divides the span from +12 to +20, the whole allocation set by
        // ReserveKeys, by 28. Without storage it returns 0.
        if (*(int*)((nint)keys + 12L) != 0)
        {
            result = (*(int*)((nint)keys + 20L) - *(int*)((nint)keys + 12L)) / 28;
        }
        else
        {
            result = 0;
        }
        return (uint)result;
    }

    internal static unsafe KeyConstIterator* ConstructKeyBegin(KeyVector* keys, KeyConstIterator* iterator)
    {
        Module1.InitKeyIter(iterator, (ElementRecord*)*(int*)((nint)keys + 16L), (_Container_base_aux*)keys);
        return iterator;
    }

    internal static unsafe uint GetKeyCapacity(KeyVector* keys)
    {
        // Divides the +12 to +16 span by 28, the part ReserveKeys leaves empty at first.
        return (uint)((*(int*)((nint)keys + 16L) - *(int*)((nint)keys + 12L)) / 28);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ReserveKeys(KeyVector* keys, uint _Capacity)
    {
        *(int*)((nint)keys + 12L) = 0;
        *(int*)((nint)keys + 16L) = 0;
        *(int*)((nint)keys + 20L) = 0;
        bool result;
        // Works like ReserveDevices with a 28-byte stride: zero yields false, and an excess
        // request goes to ThrowKeyLengthError.
        if (_Capacity == 0u)
        {
            result = false;
        }
        else
        {
            if (Module1.GetKeyAllocCapacity(keys) < _Capacity)
            {
                Module1.ThrowKeyLengthError();
            }
            else
            {
                *(int*)((nint)keys + 12L) = (int)Module1.AllocateKeys((NativeSetNode*)((nint)keys + 8L), _Capacity);
                *(int*)((nint)keys + 16L) = *(int*)((nint)keys + 12L);
                *(int*)((nint)keys + 20L) = *(int*)((nint)keys + 12L) + (int)_Capacity * 28;
            }
            result = true;
        }
        return result;
    }

    internal static unsafe void FreeKeys(KeyVector* keys)
    {
        if (*(int*)((nint)keys + 12L) != 0)
        {
            // Destroys the used key span and then frees the allocation sized from +12 to +20,
            // before zeroing the triple.
            Module1.DestroyKeyRange(keys, (ElementRecord*)*(int*)((nint)keys + 12L), (ElementRecord*)*(int*)((nint)keys + 16L));
            Module1.FreeKeyBlock((NativeSetNode*)((nint)keys + 8L), (ElementRecord*)*(int*)((nint)keys + 12L), (uint)((*(int*)((nint)keys + 20L) - *(int*)((nint)keys + 12L)) / 28));
        }
        *(int*)((nint)keys + 12L) = 0;
        *(int*)((nint)keys + 16L) = 0;
        *(int*)((nint)keys + 20L) = 0;
        return;
    }

    internal static unsafe ElementRecord* FillKeys(KeyVector* keys, ElementRecord* _Ptr, uint _Count, ElementRecord* _Val)
    {
        Module1.UninitFillKeys(_Ptr, _Count, _Val, (NativeSetNode*)((nint)keys + 8L));
        // Returns the position just past the filled records. For example, filling 3 records from p
        // gives p + 84.
        return (ElementRecord*)((nint)_Ptr + (int)(_Count * 28u));
    }

    internal static unsafe NativeSetNode* GetKeyAllocator(NativeSetNode* allocator)
    {
        return allocator;
    }

    internal static unsafe NativeSetNode* AssignKeyAllocator(NativeSetNode* allocator, NativeSetNode* other)
    {
        return allocator;
    }

    internal static unsafe uint GetEntryCount(ContainerIteratorBase* entries)
    {
        int result;
        // Works like GetKeyCount with the 144-byte entry stride, measuring from +12 to +20.
        if (*(int*)((nint)entries + 12L) != 0)
        {
            result = (*(int*)((nint)entries + 20L) - *(int*)((nint)entries + 12L)) / 144;
        }
        else
        {
            result = 0;
        }
        return (uint)result;
    }

    internal static unsafe uint GetEntryCapacity(ContainerIteratorBase* entries)
    {
        return (uint)((*(int*)((nint)entries + 16L) - *(int*)((nint)entries + 12L)) / 144);
    }

    internal static unsafe DeviceInfo* FillEntries(ContainerIteratorBase* entries, DeviceInfo* _Ptr, uint _Count, DeviceInfo* _Val)
    {
        Module1.UninitFillEntries(_Ptr, _Count, _Val, (EntryAllocator*)((nint)entries + 8L));
        // Returns the first position after the filled entries, which is _Count times 144 bytes
        // beyond _Ptr.
        return (DeviceInfo*)((nint)_Ptr + (int)(_Count * 144u));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsSentryOpen(StreamBuffer.sentry* sentry)
    {
        // The sentry's state flag is the byte at offset 4; any nonzero value counts as open.
        return *(byte*)((nint)sentry + 4L) != 0;
    }

    internal static unsafe uint GetDeviceCapacity(DiscoveryResult* devices)
    {
        // The ceiling comes from the allocator's fixed maximum, whatever the vector holds.
        return Module1.GetMaxDeviceCount((NativeListIterator*)((nint)devices + 8L));
    }

    internal static unsafe void DestroyDeviceRange(DiscoveryResult* devices, QuavilorFramework.Common.USB.SUSBDeviceInfo* _First, QuavilorFramework.Common.USB.SUSBDeviceInfo* _Last)
    {
        // The tag from ChooseDeviceTag only picks this overload; every record is destroyed one by
        // one.
        Module1.DestroyDeviceRangeImpl(_First, _Last, (NativeListIterator*)((nint)devices + 8L), Module1.ChooseDeviceTag(&_First, &_Last));
        return;
    }

    internal static unsafe void FreeDeviceBlock(NativeListIterator* allocator, QuavilorFramework.Common.USB.SUSBDeviceInfo* _Ptr, uint count)
    {
        // The count and allocator are not used; the whole block goes to delete.
        Module1.delete((void*)_Ptr);
        return;
    }

    internal static unsafe QuavilorFramework.Common.USB.SUSBDeviceInfo* AllocateDevices(NativeListIterator* allocator, uint _Count)
    {
        return Module1.AllocateDeviceArray(_Count, 0);
    }

    internal static unsafe DeviceIterator* InitDeviceIter(DeviceIterator* iterator, QuavilorFramework.Common.USB.SUSBDeviceInfo* _Ptr, _Container_base_aux* _Pvector)
    {
        Module1.ResetPairHolder((PairHolder*)iterator);
        // The pointer must lie between the container's +12 and +16 pointers, the one-past-end
        // position included. A null container also counts as a violation.
        if (_Pvector == null || (uint)(*(int*)((nint)_Pvector + 12L)) > (nuint)(nint)_Ptr || !((nuint)(nint)_Ptr <= (uint)(*(int*)((nint)_Pvector + 16L))))
        {
            Module1._invalid_parameter_noinfo();
        }
        Module1.BindIteratorToContainer((_Iterator_base_aux*)iterator, _Pvector);
        *(int*)((nint)iterator + 4L) = (int)_Ptr;
        return iterator;
    }

    internal static unsafe KeyConstIterator* ConstructKeyIter(KeyVector* keys, KeyConstIterator* iterator)
    {
        // ConstructKeyIter starts at +12, while ConstructKeyBegin starts at +16.
        Module1.InitKeyIter(iterator, (ElementRecord*)*(int*)((nint)keys + 12L), (_Container_base_aux*)keys);
        return iterator;
    }

    internal static unsafe uint GetKeyAllocCapacity(KeyVector* keys)
    {
        return Module1.GetMaxKeyCount((NativeSetNode*)((nint)keys + 8L));
    }

    internal static unsafe void DestroyKeyRange(KeyVector* keys, ElementRecord* _First, ElementRecord* _Last)
    {
        Module1.DestroyKeyRangeImpl(_First, _Last, (NativeSetNode*)((nint)keys + 8L), Module1.ChooseKeyTag(&_First, &_Last));
        return;
    }

    internal static unsafe void FreeKeyBlock(NativeSetNode* allocator, ElementRecord* _Ptr, uint count)
    {
        Module1.delete((void*)_Ptr);
        return;
    }

    internal static unsafe ElementRecord* AllocateKeys(NativeSetNode* allocator, uint _Count)
    {
        return Module1.AllocateKeyArray(_Count, 0);
    }

    internal static unsafe KeyConstIterator* InitKeyIter(KeyConstIterator* iterator, ElementRecord* _Ptr, _Container_base_aux* _Pvector)
    {
        Module1.InitKeyIterPtr((KeyIterator*)iterator, _Ptr, _Pvector);
        return iterator;
    }

    internal static unsafe int DiffKeyIter(KeyIterator* iterator, KeyIterator* _Right)
    {
        if (!Module1.IsIteratorValid((_Iterator_base_aux*)iterator) || !Module1.IsSameIterator((_Iterator_base_aux*)iterator, (_Iterator_base_aux*)_Right))
        {
            Module1._invalid_parameter_noinfo();
        }
        // Divides the byte distance by the 28-byte stride. For example, positions 84 bytes apart
        // give 3, and the sign follows argument order.
        return (*(int*)((nint)iterator + 4L) - *(int*)((nint)_Right + 4L)) / 28;
    }

    internal static unsafe int DiffEntryIter(IteratorNodeBase* iterator, IteratorNodeBase* _Right)
    {
        if (!Module1.IsIteratorValid((_Iterator_base_aux*)iterator) || !Module1.IsSameIterator((_Iterator_base_aux*)iterator, (_Iterator_base_aux*)_Right))
        {
            Module1._invalid_parameter_noinfo();
        }
        return (*(int*)((nint)iterator + 4L) - *(int*)((nint)_Right + 4L)) / 144;
    }

    internal static unsafe PairHolder* ResetPairHolder(PairHolder* holder)
    {
        Module1.ResetPairBase((PairBase*)holder);
        return holder;
    }

    internal static unsafe PairBase* ResetPairBase(PairBase* pairBase)
    {
        Module1.ResetIteratorBase((_Iterator_base_aux*)pairBase);
        return pairBase;
    }

    internal static unsafe uint GetMaxDeviceCount(NativeListIterator* allocator)
    {
        // A fixed ceiling that ReserveDevices enforces. Because the constant is positive, the
        // fallback to 1 is never taken.
        uint maxCount = 38347922u;
        uint count;
        if (0u < maxCount)
        {
            count = maxCount;
        }
        else
        {
            count = 1u;
        }
        return count;
    }

    internal static unsafe uint GetMaxKeyCount(NativeSetNode* allocator)
    {
        // The same ceiling pattern for key records, enforced by ReserveKeys.
        uint maxCount = 153391689u;
        uint count;
        if (0u < maxCount)
        {
            count = maxCount;
        }
        else
        {
            count = 1u;
        }
        return count;
    }

    internal static unsafe KeyConstIterator* OffsetKeyIter(KeyConstIterator* iterator, int _Off)
    {
        Module1.AdvanceKeyIter((KeyIterator*)iterator, _Off);
        return iterator;
    }

    internal static unsafe KeyIterator* InitKeyIterPtr(KeyIterator* iterator, ElementRecord* _Ptr, _Container_base_aux* _Pvector)
    {
        Module1.ResetKeyIteratorHolder((KeyIteratorHolder*)iterator);
        if (_Pvector == null || (uint)(*(int*)((nint)_Pvector + 12L)) > (nuint)(nint)_Ptr || !((nuint)(nint)_Ptr <= (uint)(*(int*)((nint)_Pvector + 16L))))
        {
            Module1._invalid_parameter_noinfo();
        }
        Module1.BindIteratorToContainer((_Iterator_base_aux*)iterator, _Pvector);
        *(int*)((nint)iterator + 4L) = (int)_Ptr;
        return iterator;
    }

    internal static unsafe IteratorNode* OffsetEntryIter(IteratorNode* iterator, int _Off)
    {
        Module1.AdvanceEntryIter((IteratorNodeBase*)iterator, _Off);
        return iterator;
    }

    internal static unsafe KeyIteratorHolder* ResetKeyIteratorHolder(KeyIteratorHolder* holder)
    {
        Module1.ResetKeyIteratorHolderBase((KeyIteratorHolderBase*)holder);
        return holder;
    }

    internal static unsafe KeyIteratorHolderBase* ResetKeyIteratorHolderBase(KeyIteratorHolderBase* holderBase)
    {
        Module1.ResetIteratorBase((_Iterator_base_aux*)holderBase);
        return holderBase;
    }

    internal static unsafe KeyIterator* AdvanceKeyIter(KeyIterator* iterator, int _Off)
    {
        if (!Module1.IsIteratorValid((_Iterator_base_aux*)iterator))
        {
            Module1._invalid_parameter_noinfo();
        }
        // The target position must stay within the container's +12 and +16 bounds, end included.
        // For example, from +12 with _Off 2 the iterator moves 56 bytes, allowed only if +16 is at
        // least that far.
        if ((uint)(*(int*)((nint)iterator + 4L) + _Off * 28) > (uint)(*(int*)((nint)Module1.GetIteratorContainer((_Iterator_base_aux*)iterator) + 16L)) || (uint)(*(int*)((nint)iterator + 4L) + _Off * 28) < (uint)(*(int*)((nint)Module1.GetIteratorContainer((_Iterator_base_aux*)iterator) + 12L)))
        {
            Module1._invalid_parameter_noinfo();
        }
        *(int*)((nint)iterator + 4L) += _Off * 28;
        return iterator;
    }

    internal static unsafe IteratorNodeBase* AdvanceEntryIter(IteratorNodeBase* iterator, int _Off)
    {
        if (!Module1.IsIteratorValid((_Iterator_base_aux*)iterator))
        {
            Module1._invalid_parameter_noinfo();
        }
        // The same range rule as AdvanceKeyIter, scaled by 144 bytes per entry.
        if ((uint)(*(int*)((nint)iterator + 4L) + _Off * 144) > (uint)(*(int*)((nint)Module1.GetIteratorContainer((_Iterator_base_aux*)iterator) + 16L)) || (uint)(*(int*)((nint)iterator + 4L) + _Off * 144) < (uint)(*(int*)((nint)Module1.GetIteratorContainer((_Iterator_base_aux*)iterator) + 12L)))
        {
            Module1._invalid_parameter_noinfo();
        }
        *(int*)((nint)iterator + 4L) += _Off * 144;
        return iterator;
    }

    internal static unsafe int CopyToBuffer512(NativeBuffers.WideBuffer512* _Dest, char* _Source)
    {
        // Capacities are in characters: 512 here and 256 in CopyToBuffer256. The wcscpy_s result
        // is passed straight back.
        return Module1.wcscpy_s((char*)_Dest, 512u, _Source);
    }

    internal static unsafe int CopyToBuffer256(NativeBuffers.WideBuffer256* _Dest, char* _Source)
    {
        return Module1.wcscpy_s((char*)_Dest, 256u, _Source);
    }

    internal static unsafe GenericAllocator* ConvertDeviceAllocator(GenericAllocator* allocator, NativeListIterator* other)
    {
        return allocator;
    }

    internal static unsafe ElementRecord* UninitCopyKeys(KeyVector* keys, ElementRecord* _First, ElementRecord* _Last, ElementRecord* _Ptr)
    {
        return Module1.UninitCopyKeyRange(_First, _Last, _Ptr, (NativeSetNode*)((nint)keys + 8L));
    }

    internal static unsafe GenericAllocator* ConvertKeyAllocator(GenericAllocator* allocator, NativeSetNode* other)
    {
        return allocator;
    }

    internal static unsafe DeviceInfo* UninitCopyEntries(ContainerIteratorBase* entries, DeviceInfo* _First, DeviceInfo* _Last, DeviceInfo* _Ptr)
    {
        return Module1.UninitCopyEntryRange(_First, _Last, _Ptr, (EntryAllocator*)((nint)entries + 8L));
    }

    internal static unsafe char* GetCharIterBase(StringResult* _It)
    {
        _Different_checked_iterator_base_type_tag tag = default(_Different_checked_iterator_base_type_tag);
        // The tag only selects the overload that reads the character pointer at offset 4.
        return Module1.UnwrapCharIter(_It, tag);
    }

    internal static unsafe random_access_iterator_tag* MakeCharIterTag(random_access_iterator_tag* tag, StringResult* first, StringResult* second)
    {
        return tag;
    }

    internal static unsafe _Nonscalar_ptr_iterator_tag ChooseKeyTag(ElementRecord** first, ElementRecord** second)
    {
        return default(_Nonscalar_ptr_iterator_tag);
    }

    internal static unsafe _Nonscalar_ptr_iterator_tag ChooseDeviceTag(QuavilorFramework.Common.USB.SUSBDeviceInfo** first, QuavilorFramework.Common.USB.SUSBDeviceInfo** second)
    {
        return default(_Nonscalar_ptr_iterator_tag);
    }

    internal static unsafe void DestroyDeviceRangeImpl(QuavilorFramework.Common.USB.SUSBDeviceInfo* _First, QuavilorFramework.Common.USB.SUSBDeviceInfo* _Last, NativeListIterator* _Al, _Nonscalar_ptr_iterator_tag tag)
    {
        // Walks one 112-byte record at a time up to, but not including, _Last.
        while ((nint)_First != (nint)_Last)
        {
            Module1.DestroyDevice(_Al, _First);
            _First = (QuavilorFramework.Common.USB.SUSBDeviceInfo*)((nint)_First + 112L);
        }
    }

    internal static unsafe void DestroyKeyRangeImpl(ElementRecord* _First, ElementRecord* _Last, NativeSetNode* _Al, _Nonscalar_ptr_iterator_tag tag)
    {
        // Destroys each 28-byte key record from _First up to _Last.
        while ((nint)_First != (nint)_Last)
        {
            Module1.DestroyKey(_Al, _First);
            _First = (ElementRecord*)((nint)_First + 28L);
        }
    }

    internal static unsafe ElementRecord* UnwrapKeyIter(ElementRecord** _It)
    {
        _Unchanged_checked_iterator_base_type_tag tag = default(_Unchanged_checked_iterator_base_type_tag);
        return Module1.UnwrapKeyIter(_It, tag);
    }

    internal static unsafe void FillKeyRange(ElementRecord* _First, ElementRecord* _Last, ElementRecord* _Val)
    {
        // Calls AppendString with the same _Val for every 28-byte slot in the range.
        while ((nint)_First != (nint)_Last)
        {
            Module1.AppendString(_First, _Val);
            _First = (ElementRecord*)((nint)_First + 28L);
        }
    }

    internal static unsafe random_access_iterator_tag* MakeKeyIterTag(random_access_iterator_tag* tag, ElementRecord** first, ElementRecord** second)
    {
        return tag;
    }

    internal static unsafe _Swap_move_tag SwapKeyTag(ElementRecord** first)
    {
        return default(_Swap_move_tag);
    }

    internal static unsafe DeviceInfo* UnwrapEntryIter(DeviceInfo** _It)
    {
        _Unchanged_checked_iterator_base_type_tag tag = default(_Unchanged_checked_iterator_base_type_tag);
        return Module1.UnwrapEntryIter(_It, tag);
    }

    internal static unsafe void FillEntryRange(DeviceInfo* _First, DeviceInfo* _Last, DeviceInfo* _Val)
    {
        // Copies _Val into every 144-byte entry through CopyDeviceInfo.
        while ((nint)_First != (nint)_Last)
        {
            Module1.CopyDeviceInfo(_First, _Val);
            _First = (DeviceInfo*)((nint)_First + 144L);
        }
    }

    internal static unsafe random_access_iterator_tag* MakeEntryIterTag(random_access_iterator_tag* tag, DeviceInfo** first, DeviceInfo** second)
    {
        return tag;
    }

    internal static unsafe _Undefined_move_tag SwapEntryTag(DeviceInfo** first)
    {
        return default(_Undefined_move_tag);
    }

    internal static unsafe void DestroyDevice(NativeListIterator* allocator, QuavilorFramework.Common.USB.SUSBDeviceInfo* _Ptr)
    {
        Module1.DestroyDeviceElement(_Ptr);
        return;
    }

    internal static unsafe void ConstructKey(NativeSetNode* allocator, ElementRecord* _Ptr, ElementRecord* _Val)
    {
        Module1.ConstructKeyElement(_Ptr, _Val);
        return;
    }

    internal static unsafe void DestroyKey(NativeSetNode* allocator, ElementRecord* _Ptr)
    {
        Module1.DestroyKeyElement(_Ptr);
        return;
    }

    internal static unsafe void ConstructEntry(EntryAllocator* allocator, DeviceInfo* _Ptr, DeviceInfo* _Val)
    {
        Module1.ConstructEntryElement(_Ptr, _Val);
        return;
    }

    internal static unsafe StringResult* OffsetCharIter(StringResult* iterator, int _Off)
    {
        Module1.OffsetCharIterBase((CharIteratorBase*)iterator, _Off);
        return iterator;
    }

    internal static unsafe char* UnwrapCharIter(StringResult* _It, _Different_checked_iterator_base_type_tag tag)
    {
        return Module1.GetCharPointer(_It);
    }

    internal static unsafe ElementRecord* UnwrapKeyIter(ElementRecord** _It, _Unchanged_checked_iterator_base_type_tag tag)
    {
        // Returns the raw pointer the checked iterator wraps, with no bounds check.
        return (ElementRecord*)*(int*)_It;
    }

    internal static unsafe ElementRecord* MoveBackwardKeys(ElementRecord* _First, ElementRecord* _Last, ElementRecord* _Dest, forward_iterator_tag iteratorTag, _Swap_move_tag moveTag, _Range_checked_iterator_tag rangeTag)
    {
        // Walks backwards, so a destination that overlaps above the source still works. For
        // example, with First=A, Last=A+56 and Dest=A+84, the slots swapped are A+56 with A+28,
        // then A+28 with A. The result is A+28.
        while ((nint)_First != (nint)_Last)
        {
            _Last = (ElementRecord*)((nint)_Last - 28L);
            _Dest = (ElementRecord*)((nint)_Dest - 28L);
            Module1.SwapKeys(_Dest, _Last);
        }
        return _Dest;
    }

    internal static unsafe DeviceInfo* MoveBackwardDevices(DeviceInfo* _First, DeviceInfo* _Last, DeviceInfo* _Dest, EntryAllocator* _Al, _Undefined_move_tag moveTag, _Range_checked_iterator_tag rangeTag)
    {
        // The move tag sends entry moves to UninitMoveEntries instead of the element-by-element
        // loop.
        return Module1.UninitMoveEntries(_First, _Last, _Dest, _Al);
    }

    internal static unsafe DeviceInfo* UnwrapEntryIter(DeviceInfo** _It, _Unchanged_checked_iterator_base_type_tag tag)
    {
        return (DeviceInfo*)*(int*)_It;
    }

    internal static unsafe void DestroyKeyElement(ElementRecord* _Ptr)
    {
        Module1.DeallocateKey(_Ptr, 0u);
        return;
    }

    internal static unsafe void* DeallocateKey(ElementRecord* element, uint flags)
    {
        Module1.DisposeString(element);
        // Bit 0 of flags decides whether the record's memory is freed; DestroyKeyElement passes 0,
        // so only the string is disposed.
        if ((flags & 1u) != 0u)
        {
            Module1.delete((void*)element);
        }
        return element;
    }

    internal static unsafe char* GetCharPointer(StringResult* iterator)
    {
        return (char*)*(int*)((nint)iterator + 4L);
    }

    internal static unsafe void SwapKeys(ElementRecord* _Left, ElementRecord* _Right)
    {
        Module1.SwapKeyValues(_Left, _Right);
        return;
    }

    internal static unsafe DeviceInfo* MoveBackwardEntries(DeviceInfo* _First, DeviceInfo* _Last, DeviceInfo* _Dest, forward_iterator_tag iteratorTag, _Nonscalar_ptr_iterator_tag pointerTag, _Range_checked_iterator_tag rangeTag)
    {
        // Copies whole 144-byte entries from the back, returning the new start of the destination
        // range.
        while ((nint)_First != (nint)_Last)
        {
            _Last = (DeviceInfo*)((nint)_Last - 144L);
            _Dest = (DeviceInfo*)((nint)_Dest - 144L);
            Module1.CopyDeviceInfo(_Dest, _Last);
        }
        return _Dest;
    }

    internal static unsafe void SwapKeyValues(ElementRecord* _Left, ElementRecord* _Right)
    {
        Module1.SwapStrings(_Left, _Right);
        return;
    }

    internal static unsafe StringPointerHolder* SetStringPtr(StringPointerHolder* holder, sbyte* _Ptr)
    {
        *(int*)holder = (int)_Ptr;
        return holder;
    }

    internal static unsafe void FreeStringPtr(StringPointerHolder* holder)
    {
        // Deletes whatever pointer the holder currently contains.
        Module1.delete((void*)*(int*)holder);
        return;
    }

    internal static unsafe sbyte* GetStringPtr(StringPointerHolder* holder)
    {
        return (sbyte*)*(int*)holder;
    }

    internal static unsafe sbyte* ReleaseStringPtr(StringPointerHolder* holder)
    {
        sbyte* result;
        sbyte* current = (sbyte*)*(int*)holder;
        *(int*)holder = 0;
        result = current;
        return result;
    }
}
