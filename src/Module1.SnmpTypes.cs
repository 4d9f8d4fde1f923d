/*
 * Provides the low-level helpers behind the SNMP wrapper, string, byte-buffer, shared-reference
 * and string-map types, all working on raw native memory through fixed byte offsets. Field
 * accessors return pointers into structs, such as the wrapper's timeout at offset 56 or an OID
 * value's integer at offset 44, so callers read and write that memory directly. The byte vector
 * and shared-reference vector keep three pointers at offsets 12, 16 and 20 (first element, one
 * past the last element, end of storage) next to an allocator at offset 8; allocate, begin, end,
 * size and tidy all depend on that layout. The string map is a red-black tree whose head sentinel
 * at offset 24 has its nil flag set and uses its left, parent and right links for the leftmost
 * node, the root and the rightmost node, so InitTree must run before the other tree helpers.
 * Helpers taking a flag argument destroy an object in place and free its memory only when bit 0 of
 * that flag is set.
 */
using System;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    /// <summary>
    /// Destroys the helper in place, then frees its memory only when bit 0 of p is set; with p = 0
    /// the storage stays allocated for the caller. The same pointer is returned either way, so
    /// after a free it must not be dereferenced.
    /// </summary>
    internal static void* DeletePortNameHelper(PortNameHelper* a, uint p)
    {
        DestroyPortNameHelper(a);
        if ((p & 1u) != 0)
        {
            delete((void*)a);
        }
        return a;
    }

    /// <summary>
    /// Nothing needs setting up, so the argument is returned unchanged to allow chaining like a
    /// constructor.
    /// </summary>
    internal static PortNameHelper* InitPortNameHelper(PortNameHelper* a)
    {
        return a;
    }

    internal static void DestroyPortNameHelper(PortNameHelper* a)
    {
    }

    /// <summary>
    /// Writes _C into _N consecutive 2-byte chars starting at _S and returns the original _S. For
    /// _N = 3 the loop stores at byte offsets 0, 2 and 4, then stops; _N = 0 writes nothing. No
    /// terminator is added.
    /// </summary>
    internal static char* wmemset(char* _S, [MarshalAs(UnmanagedType.U2)] char _C, uint _N)
    {
        char* a = _S;
        while (0u < _N)
        {
            *a = _C;
            // The pointer advances by 2 bytes because each char is a UTF-16 code unit.
            a = (char*)((nint)a + 2);
            _N--;
        }
        return _S;
    }

    /// <summary>
    /// GrowString uses this to pad newly gained capacity with a chosen char.
    /// </summary>
    internal static char* FillWideChars(char* a, [MarshalAs(UnmanagedType.U2)] char ch, uint count)
    {
        return wmemset(a, ch, count);
    }

    /// <summary>
    /// The var-bind list is embedded 8 bytes into the PDU, so the result points inside the PDU and
    /// is valid only while the PDU is.
    /// </summary>
    internal static QuavilorFramework.SNMPSDK2.SSNMPVarBindList* GetVarBindList(QuavilorFramework.SNMPSDK2.SnmpPdu* a)
    {
        return (QuavilorFramework.SNMPSDK2.SSNMPVarBindList*)((nint)a + 8);
    }

    /// <summary>
    /// The description text sits at offset 0, so the struct pointer itself serves as the text
    /// pointer; DestroyOidDesc relies on the same layout.
    /// </summary>
    internal static QuavilorFramework.ObjectRef* GetOidDescText(QuavilorFramework.SNMPSDK.SSNMPOidDesc* a)
    {
        return (QuavilorFramework.ObjectRef*)a;
    }

    /// <summary>
    /// Reads the 32-bit value at offset 8 and casts it to the enum with no check that it names a
    /// defined member.
    /// </summary>
    internal static QuavilorFramework.SNMPSDK.SSNMPOidDesc.OidValueType GetOidDescValueType(QuavilorFramework.SNMPSDK.SSNMPOidDesc* a)
    {
        return (QuavilorFramework.SNMPSDK.SSNMPOidDesc.OidValueType)(*(int*)((nint)a + 8));
    }

    /// <summary>
    /// The text, byte and integer forms of the value live at offsets 12, 20 and 44 of the same
    /// struct; the text and byte getters return interior pointers that callers can write through.
    /// </summary>
    internal static QuavilorFramework.ObjectRef* GetOidValueText(QuavilorFramework.SNMPSDK.SSNMPOidValue* a)
    {
        return (QuavilorFramework.ObjectRef*)((nint)a + 12);
    }

    internal static QuavilorFramework.Common.ByteBuffer* GetOidValueBytes(QuavilorFramework.SNMPSDK.SSNMPOidValue* a)
    {
        return (QuavilorFramework.Common.ByteBuffer*)((nint)a + 20);
    }

    /// <summary>
    /// Unlike the neighbouring getters this returns a copy, so changing the result does not change
    /// the struct.
    /// </summary>
    internal static int GetOidValueInt(QuavilorFramework.SNMPSDK.SSNMPOidValue* a)
    {
        return *(int*)((nint)a + 44);
    }

    /// <summary>
    /// Only the text at offset 0 is cleared; the value-type field at offset 8 is a plain integer
    /// with nothing to release.
    /// </summary>
    internal static void DestroyOidDesc(QuavilorFramework.SNMPSDK.SSNMPOidDesc* a)
    {
        ClearString((QuavilorFramework.ObjectRef*)a);
    }

    /// <summary>
    /// A byte buffer has the layout of a byte vector, so teardown is delegated by reinterpreting
    /// the pointer.
    /// </summary>
    internal static void DestroyByteBuffer(QuavilorFramework.Common.ByteBuffer* a)
    {
        DestroyByteVector((std.ByteVector*)a);
    }

    /// <summary>
    /// Constructs a in place as a copy of p's bytes through the byte-vector copy constructor and
    /// returns a; a is treated as raw storage, not as a live buffer.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static QuavilorFramework.Common.ByteBuffer* CopyByteBuffer(QuavilorFramework.Common.ByteBuffer* a, QuavilorFramework.Common.ByteBuffer* p)
    {
        ConstructByteVector((std.ByteVector*)a, (std.ByteVector*)p);
        return a;
    }

    /// <summary>
    /// The host keeps three strings at offsets 4, 12 and 20, each 8 bytes wide: a buffer pointer
    /// followed by a capacity, as GrowString reads them.
    /// </summary>
    internal static QuavilorFramework.ObjectRef* GetHostFirstString(QuavilorFramework.SNMPSDK.SSNMPHost* a)
    {
        return (QuavilorFramework.ObjectRef*)((nint)a + 4);
    }

    internal static QuavilorFramework.ObjectRef* GetHostSecondString(QuavilorFramework.SNMPSDK.SSNMPHost* a)
    {
        return (QuavilorFramework.ObjectRef*)((nint)a + 12);
    }

    internal static QuavilorFramework.ObjectRef* GetHostThirdString(QuavilorFramework.SNMPSDK.SSNMPHost* a)
    {
        return (QuavilorFramework.ObjectRef*)((nint)a + 20);
    }

    /// <summary>
    /// Map storage is a string tree, so destruction goes through DestroyStringTree.
    /// </summary>
    internal static void DestroyMap(std.StringMap* a)
    {
        DestroyStringTree((std.StringTree*)a);
    }

    /// <summary>
    /// Assigns p's contents into a, which must already be a constructed map, and returns a for
    /// chaining.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static std.StringMap* CopyMap(std.StringMap* a, std.StringMap* p)
    {
        AssignStringTree((std.StringTree*)a, (std.StringTree*)p);
        return a;
    }

    /// <summary>
    /// Stores the value at offset 56 with no range check; SetRetries and GetStatus use the adjacent
    /// offsets 60 and 64.
    /// </summary>
    internal static void SetTimeout(SNMPWrapper* a, int nTimeOut)
    {
        *(int*)((nint)a + 56) = nTimeOut;
    }

    internal static void SetRetries(SNMPWrapper* a, int nRetries)
    {
        *(int*)((nint)a + 60) = nRetries;
    }

    /// <summary>
    /// Decodes the bytes as UTF-16 little-endian, two bytes per char; for example {0x41, 0x00,
    /// 0x42, 0x00} gives "AB".
    /// </summary>
    internal static string BytesToUnicodeString(byte[] bytes)
    {
        return System.Text.Encoding.Unicode.GetString(bytes);
    }

    /// <summary>
    /// Same destroy-then-maybe-free pattern as DeletePortNameHelper: bit 0 of p decides whether the
    /// wrapper's memory is released.
    /// </summary>
    internal static void* DeleteSnmpWrapper(SNMPWrapper* a, uint p)
    {
        DestroySnmpWrapper(a);
        if ((p & 1u) != 0)
        {
            delete((void*)a);
        }
        return a;
    }

    /// <summary>
    /// The buffer pointer at offset 0 and capacity at offset 4 are zeroed first so
    /// TrySetStringChars sees an empty string instead of leftover memory.
    /// </summary>
    internal static QuavilorFramework.ObjectRef* InitString(QuavilorFramework.ObjectRef* a)
    {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        TrySetStringChars(a, null);
        return a;
    }

    /// <summary>
    /// Grows capacity to at least newSize chars, padding new slots with ch, then returns the buffer
    /// at offset 0. If GrowString cannot allocate, the returned buffer is the existing one with its
    /// existing capacity.
    /// </summary>
    internal static char* GetStringBuffer(QuavilorFramework.ObjectRef* a, uint newSize, [MarshalAs(UnmanagedType.U2)] char ch)
    {
        GrowString(a, newSize, ch);
        return *(char**)a;
    }

    /// <summary>
    /// Counts chars in the buffer through GetWideStringLength, which is independent of the capacity
    /// kept at offset 4.
    /// </summary>
    internal static uint GetStringLength(QuavilorFramework.ObjectRef* a)
    {
        return GetWideStringLength(*(char**)a);
    }

    /// <summary>
    /// Copies both 4-byte words from other, the value at offset 0 and the counter pointer at offset
    /// 4, then adds a reference when the counter pointer is non-zero so that both refs hold a
    /// count. An empty ref, with a zero counter, is copied without touching any count.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static QuavilorFramework.SharedRef* AssignSharedRef(QuavilorFramework.SharedRef* a, QuavilorFramework.SharedRef* other)
    {
        *(int*)a = *(int*)other;
        *(int*)((nint)a + 4) = *(int*)((nint)other + 4);
        if (*(int*)((nint)a + 4) != 0)
        {
            AddRefCounted(*(QuavilorFramework.SSPCountedBase**)((nint)a + 4));
        }
        return a;
    }

    /// <summary>
    /// Drops one reference through the counter at offset 4 and leaves an empty ref alone; the
    /// fields keep their values afterwards.
    /// </summary>
    internal static void ReleaseSharedRef(QuavilorFramework.SharedRef* a)
    {
        if (*(int*)((nint)a + 4) != 0)
        {
            ReleaseCounted(*(QuavilorFramework.SSPCountedBase**)((nint)a + 4));
        }
    }

    /// <summary>
    /// Constructs the underlying byte vector empty; this must precede the other byte-buffer
    /// helpers.
    /// </summary>
    internal static QuavilorFramework.Common.ByteBuffer* InitByteBuffer(QuavilorFramework.Common.ByteBuffer* a)
    {
        ConstructByteVector((std.ByteVector*)a);
        return a;
    }

    /// <summary>
    /// default_value is dereferenced before resizing, so it must point at a readable byte even when
    /// the buffer only shrinks.
    /// </summary>
    internal static void ResizeByteBuffer(QuavilorFramework.Common.ByteBuffer* a, uint size, byte* default_value)
    {
        ResizeByteVector((std.ByteVector*)a, size, *default_value);
    }

    /// <summary>
    /// Reports the number of stored bytes, not the allocated capacity.
    /// </summary>
    internal static uint GetByteBufferSize(QuavilorFramework.Common.ByteBuffer* a)
    {
        return ByteVectorSize((std.ByteVector*)a);
    }

    /// <summary>
    /// End is the head sentinel at offset 24, which is where the successor walk from the last
    /// element lands.
    /// </summary>
    internal static std.StringTree.iterator* TreeEnd(std.StringTree* a, std.StringTree.iterator* p)
    {
        InitTreeIterator(p, *(std.StringTreeNodes._Node**)((nint)a + 24), a);
        return p;
    }

    /// <summary>
    /// Frees every node below the root, then points root, leftmost and rightmost back at the head
    /// and sets the size at offset 28 to 0, the same state InitTree produces. The head itself is
    /// kept for reuse.
    /// </summary>
    internal static void ClearTree(std.StringTree* a)
    {
        EraseSubtree(a, *TreeRoot(a));
        *(int*)TreeRoot(a) = *(int*)((nint)a + 24);
        *(int*)((nint)a + 28) = 0;
        *(int*)TreeLeftmost(a) = *(int*)((nint)a + 24);
        *(int*)TreeRightmost(a) = *(int*)((nint)a + 24);
    }

    /// <summary>
    /// Moves to the in-order successor and returns the same iterator so calls can be chained.
    /// </summary>
    internal static std.StringTree.const_iterator* IteratorIncrement(std.StringTree.const_iterator* a)
    {
        TreeIteratorIncrement(a);
        return a;
    }

    /// <summary>
    /// Negates TreeIteratorEquals, so it inherits the same validity and same-container checks.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IteratorNotEquals(std.StringTree.const_iterator* a, std.StringTree.const_iterator* _Right)
    {
        return !TreeIteratorEquals(a, _Right);
    }

    /// <summary>
    /// Resets the checked-iterator base and clears the element pointer at offset 4, giving an
    /// iterator bound to no container and pointing nowhere.
    /// </summary>
    internal static std.ByteIterator* InitVectorIterator(std.ByteIterator* a)
    {
        InitByteIteratorBase((std.ByteConstIterator*)a);
        return a;
    }

    internal static void DestroyVectorHolder(std.VectorHolder* a)
    {
        DestroyVectorHolderBase((std.VectorHolderBase*)a);
    }

    internal static void DestroyListHolder(std.ListHolder* a)
    {
        DestroyListHolderBase((std.ListHolderBase*)a);
    }

    /// <summary>
    /// Each step in this chain reinterprets the pointer as the next base layout and forwards,
    /// ending in DestroyStringTreeTraits; none of these steps frees nodes.
    /// </summary>
    internal static void DestroyMapBase(std.StringMapBase* a)
    {
        DestroyTreeBase((std.StringTreeBase*)a);
    }

    internal static void DestroyTreeBase(std.StringTreeBase* a)
    {
        DestroyTreeNodes((std.StringTreeNodes*)a);
    }

    internal static void DestroyTreeNodes(std.StringTreeNodes* a)
    {
        DestroyTreeValues((std.StringTreeValues*)a);
    }

    internal static void DestroyTreeValues(std.StringTreeValues* a)
    {
        DestroyStringTreeTraits((std.StringTreeTraits*)a);
    }

    /// <summary>
    /// Ensures room for at least newSize chars and reports success. Example: capacity 4 and newSize
    /// 10 allocates 10 chars, copies the 4 existing chars, fills the remaining 6 with ch, releases
    /// the old buffer and stores the new pointer with capacity 10. Capacity never shrinks here.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool GrowString(QuavilorFramework.ObjectRef* a, uint newSize, [MarshalAs(UnmanagedType.U2)] char ch)
    {
        char* p;
        bool s;
        // The capacity at offset 4 already covers newSize, so the string is left as is and the
        // call counts as success.
        if (newSize <= (uint)*(int*)((nint)a + 4))
        {
            s = true;
        }
        else
        {
            p = AllocWideBuffer(newSize);
            // On allocation failure the old buffer and capacity are untouched and false is
            // returned.
            if (p == null)
            {
                s = false;
            }
            else
            {
                // A zero capacity means there are no old chars to carry over.
                if (*(int*)((nint)a + 4) != 0)
                {
                    CopyWideString(p, *(char**)a, (uint)*(int*)((nint)a + 4));
                }
                // With capacity 4 and newSize 10, t is 6 and filling starts at byte offset 8 of
                // the new buffer, 4 chars of 2 bytes each.
                uint t = newSize - (uint)*(int*)((nint)a + 4);
                if (t != 0u)
                {
                    FillWideChars((char*)((nint)p + *(int*)((nint)a + 4) * 2), ch, t);
                }
                // The old buffer is released before the new pointer and capacity are stored, so
                // once this returns a never refers to freed memory.
                ReleaseObjectRef(a);
                *(char**)a = p;
                *(int*)((nint)a + 4) = (int)newSize;
                s = true;
            }
        }
        return s;
    }

    /// <summary>
    /// Begin uses the first-element pointer at offset 12 and VectorEnd the one-past-last pointer at
    /// offset 16; both iterators are bound to the vector for range checks.
    /// </summary>
    internal static std.ByteConstIterator* VectorBegin(std.ByteVector* a, std.ByteConstIterator* p)
    {
        InitByteIterator(p, *(byte**)((nint)a + 12), (std._Container_base_aux*)a);
        return p;
    }

    internal static std.ByteConstIterator* VectorEnd(std.ByteVector* a, std.ByteConstIterator* p)
    {
        InitByteIterator(p, *(byte**)((nint)a + 16), (std._Container_base_aux*)a);
        return p;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsVectorEmpty(std.ByteVector* a)
    {
        // A vector whose first pointer is null also reports empty, since its size is zero.
        return ByteVectorSize(a) == 0u;
    }

    /// <summary>
    /// Positions at or past the size call the invalid-parameter handler; if that handler returns,
    /// the address first + _Pos is still computed and returned.
    /// </summary>
    internal static byte* VectorAt(std.ByteVector* a, uint _Pos)
    {
        if (_Pos >= ByteVectorSize(a))
        {
            _invalid_parameter_noinfo();
        }
        return *(byte**)((nint)a + 12) + _Pos;
    }

    /// <summary>
    /// Resets the three pointers, then for a non-zero capacity allocates that many bytes and sets
    /// first = last = start and end-of-storage = start + capacity, giving an empty vector with
    /// room. Zero capacity returns false with all pointers null; capacities above ByteVectorMaxSize
    /// go to ThrowByteVectorLengthError.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool VectorAllocate(std.ByteVector* a, uint _Capacity)
    {
        *(int*)((nint)a + 12) = 0;
        *(int*)((nint)a + 16) = 0;
        *(int*)((nint)a + 20) = 0;
        bool p;
        if (_Capacity == 0u)
        {
            p = false;
        }
        else
        {
            if (ByteVectorMaxSize(a) < _Capacity)
            {
                ThrowByteVectorLengthError();
            }
            else
            {
                *(byte**)((nint)a + 12) = AllocateChain((std.ChainHolder*)((nint)a + 8), _Capacity);
                *(int*)((nint)a + 16) = *(int*)((nint)a + 12);
                *(int*)((nint)a + 20) = *(int*)((nint)a + 12) + (int)_Capacity;
            }
            p = true;
        }
        return p;
    }

    /// <summary>
    /// If storage exists, destroys the bytes in [first, last) and frees the whole capacity,
    /// end-of-storage minus first bytes, then nulls all three pointers so a second tidy does
    /// nothing.
    /// </summary>
    internal static void VectorTidy(std.ByteVector* a)
    {
        if (*(int*)((nint)a + 12) != 0)
        {
            ByteVectorDestroyRange(a, *(byte**)((nint)a + 12), *(byte**)((nint)a + 16));
            DeallocateChain((std.ChainHolder*)((nint)a + 8), *(byte**)((nint)a + 12), (uint)(*(int*)((nint)a + 20) - *(int*)((nint)a + 12)));
        }
        *(int*)((nint)a + 12) = 0;
        *(int*)((nint)a + 16) = 0;
        *(int*)((nint)a + 20) = 0;
    }

    /// <summary>
    /// These allocator and holder types carry no state here, so construction and copying only
    /// return a.
    /// </summary>
    internal static std.ChainHolder* ConstructChainHolder(std.ChainHolder* a)
    {
        return a;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static std.ChainHolder* ConstructChainHolder(std.ChainHolder* a, std.ChainHolder* p)
    {
        return a;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static std.NativeValueHolder* CopyValueHolder(std.NativeValueHolder* a, std.NativeValueHolder* p)
    {
        return a;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static std.NativeRefCounter* CopyRefCounter(std.NativeRefCounter* a, std.NativeRefCounter* p)
    {
        return a;
    }

    /// <summary>
    /// Same scheme as the byte vector, but elements are 8-byte SharedRef values, and the iterator
    /// checks that the pointer lies within the vector.
    /// </summary>
    internal static std.RefVectorIterator* RefVectorBegin(std.RefVector* a, std.RefVectorIterator* p)
    {
        InitRefVectorIterator(p, *(QuavilorFramework.SharedRef**)((nint)a + 12), (std._Container_base_aux*)a);
        return p;
    }

    internal static std.RefVectorIterator* RefVectorEnd(std.RefVector* a, std.RefVectorIterator* p)
    {
        InitRefVectorIterator(p, *(QuavilorFramework.SharedRef**)((nint)a + 16), (std._Container_base_aux*)a);
        return p;
    }

    /// <summary>
    /// Divides the byte distance by 8 through the shift; for example first at 0x1000 and last at
    /// 0x1018 gives 24 &gt;&gt; 3 = 3 refs.
    /// </summary>
    internal static uint RefVectorSize(std.RefVector* a)
    {
        return (uint)((*(int*)((nint)a + 16) - *(int*)((nint)a + 12)) >> 3);
    }

    /// <summary>
    /// Capacity counts refs, so end-of-storage is start plus capacity × 8 bytes; otherwise the
    /// rules match VectorAllocate, with RefVectorMaxSize as the limit.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool RefVectorAllocate(std.RefVector* a, uint _Capacity)
    {
        *(int*)((nint)a + 12) = 0;
        *(int*)((nint)a + 16) = 0;
        *(int*)((nint)a + 20) = 0;
        bool p;
        if (_Capacity == 0u)
        {
            p = false;
        }
        else
        {
            if (RefVectorMaxSize(a) < _Capacity)
            {
                ThrowRefVectorLengthError();
            }
            else
            {
                *(QuavilorFramework.SharedRef**)((nint)a + 12) = AllocateRefs((std.NativeStringBuffer*)((nint)a + 8), _Capacity);
                *(int*)((nint)a + 16) = *(int*)((nint)a + 12);
                *(int*)((nint)a + 20) = *(int*)((nint)a + 12) + (int)_Capacity * 8;
            }
            p = true;
        }
        return p;
    }

    /// <summary>
    /// Releases the count held by each live ref in [first, last), then frees the storage, whose
    /// element count is (end - first) &gt;&gt; 3, and nulls the pointers.
    /// </summary>
    internal static void RefVectorTidy(std.RefVector* a)
    {
        if (*(int*)((nint)a + 12) != 0)
        {
            RefVectorDestroyRange(a, *(QuavilorFramework.SharedRef**)((nint)a + 12), *(QuavilorFramework.SharedRef**)((nint)a + 16));
            DeallocateRefs((std.NativeStringBuffer*)((nint)a + 8), *(QuavilorFramework.SharedRef**)((nint)a + 12), (uint)((*(int*)((nint)a + 20) - *(int*)((nint)a + 12)) >> 3));
        }
        *(int*)((nint)a + 12) = 0;
        *(int*)((nint)a + 16) = 0;
        *(int*)((nint)a + 20) = 0;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static std.NativeStringBuffer* CopyStringBuffer(std.NativeStringBuffer* a, std.NativeStringBuffer* p)
    {
        return a;
    }

    /// <summary>
    /// Node layout: left child at offset 0, parent at 4, right child at 8, key/value pair at 12,
    /// color byte at 68 and nil flag byte at 69. InitTree sets the flag on the head sentinel, and
    /// every traversal here stops at a node whose flag is non-zero.
    /// </summary>
    internal static sbyte* IsNil(std.StringTreeNodes._Node* _Pnode)
    {
        return (sbyte*)((nint)_Pnode + 69);
    }

    internal static std.StringTreeNodes._Node** LeftOf(std.StringTreeNodes._Node* _Pnode)
    {
        return (std.StringTreeNodes._Node**)_Pnode;
    }

    internal static std.StringTreeNodes._Node** RightOf(std.StringTreeNodes._Node* _Pnode)
    {
        return (std.StringTreeNodes._Node**)((nint)_Pnode + 8);
    }

    /// <summary>
    /// Begin is the leftmost node cached in the head's left link, so in an empty tree it equals
    /// TreeEnd.
    /// </summary>
    internal static std.StringTree.iterator* TreeBegin(std.StringTree* a, std.StringTree.iterator* p)
    {
        InitTreeIterator(p, *TreeLeftmost(a), a);
        return p;
    }

    /// <summary>
    /// Fills p from the allocator stored at offset 20 and returns p.
    /// </summary>
    internal static std.NativeVectorBase* GetTreeAllocator(std.StringTree* a, std.NativeVectorBase* p)
    {
        CopyVectorBase(p, (std.NativeVectorBase*)((nint)a + 20));
        return p;
    }

    /// <summary>
    /// The comparator carries no state, so p is returned as is.
    /// </summary>
    internal static std.StringKeyCompare* GetKeyCompare(std.StringTree* a, std.StringKeyCompare* p)
    {
        return p;
    }

    /// <summary>
    /// Clones _Right's nodes under a's head, copies the size at offset 28, and recomputes leftmost
    /// and rightmost from the new root, or points them at the head when the copy is empty. a's old
    /// root link is overwritten, so a should hold no nodes beforehand.
    /// </summary>
    internal static void CopyTree(std.StringTree* a, std.StringTree* _Right)
    {
        *TreeRoot(a) = CopySubtree(a, *TreeRoot(_Right), *(std.StringTreeNodes._Node**)((nint)a + 24));
        *(int*)((nint)a + 28) = (int)TreeSize(_Right);
        if (*IsNil(*TreeRoot(a)) == 0)
        {
            *TreeLeftmost(a) = TreeMin(*TreeRoot(a));
            *TreeRightmost(a) = TreeMax(*TreeRoot(a));
        }
        else
        {
            *(int*)TreeLeftmost(a) = *(int*)((nint)a + 24);
            *(int*)TreeRightmost(a) = *(int*)((nint)a + 24);
        }
    }

    /// <summary>
    /// Recurses into each right subtree but loops down left children, so recursion depth follows
    /// right links only. The left child is read before the node is destroyed and freed, because its
    /// links are unusable afterwards.
    /// </summary>
    internal static void EraseSubtree(std.StringTree* a, std.StringTreeNodes._Node* _Rootnode)
    {
        std.StringTreeNodes._Node* p = _Rootnode;
        while (*IsNil(p) == 0)
        {
            EraseSubtree(a, *RightOf(p));
            p = *LeftOf(p);
            DestroyNode((std.StringNodeAllocator*)((nint)a + 12), _Rootnode);
            DeallocateNode((std.StringNodeAllocator*)((nint)a + 12), _Rootnode, 1u);
            _Rootnode = p;
        }
    }

    /// <summary>
    /// Allocates the head sentinel, marks it nil, and points root, leftmost and rightmost at it
    /// with size 0; every other tree helper expects to start from this state.
    /// </summary>
    internal static void InitTree(std.StringTree* a)
    {
        *(std.StringTreeNodes._Node**)((nint)a + 24) = NewHeadNode(a);
        *IsNil(*(std.StringTreeNodes._Node**)((nint)a + 24)) = 1;
        *(int*)TreeRoot(a) = *(int*)((nint)a + 24);
        *(int*)TreeLeftmost(a) = *(int*)((nint)a + 24);
        *(int*)TreeRightmost(a) = *(int*)((nint)a + 24);
        *(int*)((nint)a + 28) = 0;
    }

    /// <summary>
    /// The head's links double as cached tree data: left holds the leftmost node, right the
    /// rightmost, parent the root.
    /// </summary>
    internal static std.StringTreeNodes._Node** TreeLeftmost(std.StringTree* a)
    {
        return LeftOf(*(std.StringTreeNodes._Node**)((nint)a + 24));
    }

    internal static std.StringTreeNodes._Node** TreeRightmost(std.StringTree* a)
    {
        return RightOf(*(std.StringTreeNodes._Node**)((nint)a + 24));
    }

    internal static std.StringTreeNodes._Node** TreeRoot(std.StringTree* a)
    {
        return ParentOf(*(std.StringTreeNodes._Node**)((nint)a + 24));
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static std.NativeVectorBase* CopyVectorBase(std.NativeVectorBase* a, std.NativeVectorBase* p)
    {
        return a;
    }

    internal static std.StringTree.iterator* InitTreeIterator(std.StringTree.iterator* a, std.StringTreeNodes._Node* _Pnode, std.StringTree* _Plist)
    {
        InitTreeConstIterator((std.StringTree.const_iterator*)a, _Pnode, _Plist);
        return a;
    }

    /// <summary>
    /// Stores the node at offset 4 and binds the iterator to _Plist for later checks; a null
    /// container is reported to the invalid-parameter handler.
    /// </summary>
    internal static std.StringTree.const_iterator* InitTreeConstIterator(std.StringTree.const_iterator* a, std.StringTreeNodes._Node* _Pnode, std.StringTree* _Plist)
    {
        InitTreeIteratorBase((std.TreeIteratorBase*)a);
        *(std.StringTreeNodes._Node**)((nint)a + 4) = _Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }
        BindIteratorToContainer((std._Iterator_base_aux*)a, (std._Container_base_aux*)_Plist);
        return a;
    }

    /// <summary>
    /// Both iterators must be valid and belong to the same container, or the invalid-parameter
    /// handler runs; equality then compares the node pointers at offset 4.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TreeIteratorEquals(std.StringTree.const_iterator* a, std.StringTree.const_iterator* _Right)
    {
        if (!IsIteratorValid((std._Iterator_base_aux*)a) || !IsSameIterator((std._Iterator_base_aux*)a, (std._Iterator_base_aux*)_Right))
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((nint)a + 4) == *(int*)((nint)_Right + 4);
    }

    /// <summary>
    /// Advances to the in-order successor. Advancing from the head, which represents end, is
    /// reported to the invalid-parameter handler.
    /// </summary>
    internal static void TreeIteratorIncrement(std.StringTree.const_iterator* a)
    {
        if (!IsIteratorValid((std._Iterator_base_aux*)a))
        {
            _invalid_parameter_noinfo();
        }
        // With a real right subtree, the successor is that subtree's minimum.
        if (*IsNil(*(std.StringTreeNodes._Node**)((nint)a + 4)) != 0)
        {
            _invalid_parameter_noinfo();
        }
        else if (*IsNil(*RightOf(*(std.StringTreeNodes._Node**)((nint)a + 4))) == 0)
        {
            *(std.StringTreeNodes._Node**)((nint)a + 4) = TreeMin(*RightOf(*(std.StringTreeNodes._Node**)((nint)a + 4)));
        }
        else
        {
            std.StringTreeNodes._Node* p;
            // With no right subtree, climbs while the current node is its parent's right child;
            // the first parent reached from a left child is the successor. From the maximum node
            // the climb reaches the head, whose nil flag stops the loop and yields end.
            while (true)
            {
                p = *ParentOf(*(std.StringTreeNodes._Node**)((nint)a + 4));
                if (*IsNil(p) != 0 || *(int*)((nint)a + 4) != *(int*)RightOf(p))
                {
                    break;
                }
                *(std.StringTreeNodes._Node**)((nint)a + 4) = p;
            }
            *(std.StringTreeNodes._Node**)((nint)a + 4) = p;
        }
    }

    /// <summary>
    /// Returns the raw node with no validity check.
    /// </summary>
    internal static std.StringTreeNodes._Node* GetIteratorNode(std.StringTree.const_iterator* a)
    {
        return *(std.StringTreeNodes._Node**)((nint)a + 4);
    }

    internal static std.ByteConstIterator* InitByteIteratorBase(std.ByteConstIterator* a)
    {
        ResetByteIteratorBase((std.ByteIteratorBase*)a);
        *(int*)((nint)a + 4) = 0;
        return a;
    }

    internal static std.TreeIteratorBase* InitTreeIteratorBase(std.TreeIteratorBase* a)
    {
        InitIteratorBase((std.TreeIteratorCore*)a);
        return a;
    }

    internal static std.TreeIteratorCore* InitIteratorBase(std.TreeIteratorCore* a)
    {
        ResetIteratorBase((std._Iterator_base_aux*)a);
        return a;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static std.NativeMapNode* CopyMapNode(std.NativeMapNode* a, std.NativeMapNode* p)
    {
        return a;
    }

    /// <summary>
    /// Delegates to the allocator at offset 8, which reports a fixed limit.
    /// </summary>
    internal static uint RefVectorMaxSize(std.RefVector* a)
    {
        return RefAllocatorMaxSize((std.NativeStringBuffer*)((nint)a + 8));
    }

    internal static void RefVectorDestroyRange(std.RefVector* a, QuavilorFramework.SharedRef* _First, QuavilorFramework.SharedRef* _Last)
    {
        DestroySharedRefRange(_First, _Last, (std.NativeStringBuffer*)((nint)a + 8));
    }

    /// <summary>
    /// The element count is not used; the array is released with a single delete.
    /// </summary>
    internal static void DeallocateRefs(std.NativeStringBuffer* a, QuavilorFramework.SharedRef* _Ptr, uint __unnamed001)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// Allocates _Count refs with a null placement hint.
    /// </summary>
    internal static QuavilorFramework.SharedRef* AllocateRefs(std.NativeStringBuffer* a, uint _Count)
    {
        return AllocateSharedRefArray(_Count, null);
    }

    internal static sbyte* ColorOf(std.StringTreeNodes._Node* _Pnode)
    {
        return (sbyte*)((nint)_Pnode + 68);
    }

    internal static std.StringTreeNodes._Node** ParentOf(std.StringTreeNodes._Node* _Pnode)
    {
        return (std.StringTreeNodes._Node**)((nint)_Pnode + 4);
    }

    internal static std.StringPair* ValueOf(std.StringTreeNodes._Node* _Pnode)
    {
        return (std.StringPair*)((nint)_Pnode + 12);
    }

    /// <summary>
    /// The element count at offset 28 is kept by InitTree, ClearTree and CopyTree here.
    /// </summary>
    internal static uint TreeSize(std.StringTree* a)
    {
        return (uint)(*(int*)((nint)a + 28));
    }

    /// <summary>
    /// Example: with x as _Wherenode and y its right child, y's left subtree becomes x's right
    /// subtree, y takes x's place under x's parent or as the root, and x becomes y's left child.
    /// Node colors are not changed.
    /// </summary>
    internal static void RotateLeft(std.StringTree* a, std.StringTreeNodes._Node* _Wherenode)
    {
        std.StringTreeNodes._Node* p = *RightOf(_Wherenode);
        *(int*)RightOf(_Wherenode) = *(int*)LeftOf(p);
        if (*IsNil(*LeftOf(p)) == 0)
        {
            *ParentOf(*LeftOf(p)) = _Wherenode;
        }
        *(int*)ParentOf(p) = *(int*)ParentOf(_Wherenode);
        // Whichever link pointed at _Wherenode, the root or the parent's left or right child, is
        // redirected to p.
        if (!((nint)_Wherenode != *(int*)TreeRoot(a)))
        {
            *TreeRoot(a) = p;
        }
        else if (!((nint)_Wherenode != *(int*)LeftOf(*ParentOf(_Wherenode))))
        {
            *LeftOf(*ParentOf(_Wherenode)) = p;
        }
        else
        {
            *RightOf(*ParentOf(_Wherenode)) = p;
        }
        *LeftOf(p) = _Wherenode;
        *ParentOf(_Wherenode) = p;
    }

    /// <summary>
    /// Follows right links until the next one is nil, so a node without a right child is its own
    /// maximum; TreeMin does the same on left links.
    /// </summary>
    internal static std.StringTreeNodes._Node* TreeMax(std.StringTreeNodes._Node* _Pnode)
    {
        while (*IsNil(*RightOf(_Pnode)) == 0)
        {
            _Pnode = *RightOf(_Pnode);
        }
        return _Pnode;
    }

    internal static std.StringTreeNodes._Node* TreeMin(std.StringTreeNodes._Node* _Pnode)
    {
        while (*IsNil(*LeftOf(_Pnode)) == 0)
        {
            _Pnode = *LeftOf(_Pnode);
        }
        return _Pnode;
    }

    /// <summary>
    /// Mirror of RotateLeft: the left child rises, its right subtree moves under _Wherenode as the
    /// left subtree, and _Wherenode becomes its right child.
    /// </summary>
    internal static void RotateRight(std.StringTree* a, std.StringTreeNodes._Node* _Wherenode)
    {
        std.StringTreeNodes._Node* p = *LeftOf(_Wherenode);
        *(int*)LeftOf(_Wherenode) = *(int*)RightOf(p);
        if (*IsNil(*RightOf(p)) == 0)
        {
            *ParentOf(*RightOf(p)) = _Wherenode;
        }
        *(int*)ParentOf(p) = *(int*)ParentOf(_Wherenode);
        if (!((nint)_Wherenode != *(int*)TreeRoot(a)))
        {
            *TreeRoot(a) = p;
        }
        else if (!((nint)_Wherenode != *(int*)RightOf(*ParentOf(_Wherenode))))
        {
            *RightOf(*ParentOf(_Wherenode)) = p;
        }
        else
        {
            *LeftOf(*ParentOf(_Wherenode)) = p;
        }
        *RightOf(p) = _Wherenode;
        *ParentOf(_Wherenode) = p;
    }

    /// <summary>
    /// The count is not used; the node is released with delete.
    /// </summary>
    internal static void DeallocateNode(std.StringNodeAllocator* a, std.StringTreeNodes._Node* _Ptr, uint __unnamed001)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// Destroys only the node's key/value pair; DeallocateNode frees the memory afterwards, as
    /// EraseSubtree calls them in that order.
    /// </summary>
    internal static void DestroyNode(std.StringNodeAllocator* a, std.StringTreeNodes._Node* _Ptr)
    {
        DestroyNodeValue(_Ptr);
    }

    internal static void DestroyNodePointer(std.StringNodePointerAllocator* a, std.StringTreeNodes._Node** _Ptr)
    {
        DestroyPointer(_Ptr);
    }

    /// <summary>
    /// Requires a non-null container and a pointer within [first, last] of it, read at offsets 12
    /// and 16, with last itself allowed as end; otherwise the invalid-parameter handler runs. The
    /// pointer is stored at offset 4 after binding.
    /// </summary>
    internal static std.RefVectorIterator* InitRefVectorIterator(std.RefVectorIterator* a, QuavilorFramework.SharedRef* _Ptr, std._Container_base_aux* _Pvector)
    {
        InitRefIteratorBase((std.RefIteratorBase*)a);
        if (_Pvector == null || (uint)*(int*)((nint)_Pvector + 12) > (nuint)(nint)_Ptr || !((nuint)(nint)_Ptr <= (uint)*(int*)((nint)_Pvector + 16)))
        {
            _invalid_parameter_noinfo();
        }
        BindIteratorToContainer((std._Iterator_base_aux*)a, _Pvector);
        *(QuavilorFramework.SharedRef**)((nint)a + 4) = _Ptr;
        return a;
    }

    internal static std.RefIteratorBase* InitRefIteratorBase(std.RefIteratorBase* a)
    {
        InitRefIteratorCore((std.RefIteratorCore*)a);
        return a;
    }

    internal static std.RefIteratorCore* InitRefIteratorCore(std.RefIteratorCore* a)
    {
        ResetIteratorBase((std._Iterator_base_aux*)a);
        return a;
    }

    /// <summary>
    /// Returns the fixed limit 536870911, which RefVectorAllocate compares requested counts
    /// against.
    /// </summary>
    internal static uint RefAllocatorMaxSize(std.NativeStringBuffer* a)
    {
        uint p = 536870911u;
        uint t;
        if (0u < p)
        {
            t = p;
        }
        else
        {
            t = 1u;
        }
        return t;
    }

    /// <summary>
    /// Allocates _Count nodes with a null placement hint.
    /// </summary>
    internal static std.StringTreeNodes._Node* AllocateNodes(std.StringNodeAllocator* a, uint _Count)
    {
        return AllocateStringNodeArray(_Count, null);
    }

    internal static void ConstructNodePointer(std.StringNodePointerAllocator* a, std.StringTreeNodes._Node** _Ptr, std.StringTreeNodes._Node** _Val)
    {
        ConstructPointer(_Ptr, _Val);
    }

    /// <summary>
    /// Copies the range into uninitialised storage at _Ptr using the vector's allocator at offset 8
    /// and returns the position after the last byte written.
    /// </summary>
    internal static byte* CopyBytesUnchecked(std.ByteVector* a, std.ByteConstIterator _First, std.ByteConstIterator _Last, byte* _Ptr)
    {
        return UninitCopyBytes(_First, _Last, _Ptr, (std.ChainHolder*)((nint)a + 8));
    }

    internal static QuavilorFramework.SharedRef* CopyRefsUnchecked(std.RefVector* a, std.RefVectorIterator _First, std.RefVectorIterator _Last, QuavilorFramework.SharedRef* _Ptr)
    {
        return UninitCopySharedRefs(_First, _Last, _Ptr, (std.NativeStringBuffer*)((nint)a + 8));
    }

    internal static std.RebindAllocator* ConvertAllocator(std.RebindAllocator* a, std.ChainHolder* p)
    {
        return a;
    }

    internal static std.RebindAllocator* ConvertAllocator(std.RebindAllocator* a, std.NativeStringBuffer* p)
    {
        return a;
    }

    internal static std.StringNodePointerAllocator* ConstructNodePointerAllocator(std.StringNodePointerAllocator* a, std.NativeVectorBase* p)
    {
        return a;
    }

    /// <summary>
    /// Passing 0 to DeleteNode destroys the key/value pair without freeing the node itself.
    /// </summary>
    internal static void DestroyNodeValue(std.StringTreeNodes._Node* _Ptr)
    {
        DeleteNode(_Ptr, 0u);
    }

    internal static void DestroyPointer(std.StringTreeNodes._Node** _Ptr)
    {
    }

    internal static std.StringNodeAllocator* ConstructNodeAllocator(std.StringNodeAllocator* a, std.NativeVectorBase* p)
    {
        return a;
    }

    /// <summary>
    /// Gets placement storage at the slot _Ptr and, when that is non-null, copies the node pointer
    /// from _Val into it as a 4-byte word.
    /// </summary>
    internal static void ConstructPointer(std.StringTreeNodes._Node** _Ptr, std.StringTreeNodes._Node** _Val)
    {
        std.StringTreeNodes._Node** a;
        void* s = (void*)_Ptr;
        a = (std.StringTreeNodes._Node**)AllocatePlacement(4u, s);
        if (a != null)
        {
            *(int*)a = *(int*)_Val;
        }
    }

    internal static std.RebindAllocator* ConvertAllocator(std.RebindAllocator* a, std.NativeVectorBase* p)
    {
        return a;
    }

    /// <summary>
    /// Same destroy-then-maybe-free pattern; a node's only owned field is the pair at offset 12.
    /// </summary>
    internal static void* DeleteNode(std.StringTreeNodes._Node* a, uint p)
    {
        DestroyNodeFields(a);
        if ((p & 1u) != 0)
        {
            delete((void*)a);
        }
        return a;
    }

    internal static void DestroyNodeFields(std.StringTreeNodes._Node* a)
    {
        DestroyStringPair((std.StringPair*)((nint)a + 12));
    }

    /// <summary>
    /// Converts the native record to a managed string through ToManagedString.
    /// </summary>
    internal static string ElementRecordToString(std.ElementRecord* @string)
    {
        return ToManagedString(@string);
    }

    /// <summary>
    /// Copies last - first bytes to _Dest with memmove_s, which handles overlapping ranges, and
    /// returns the position just past the copy. Example: a 5-byte range returns _Dest + 5; a
    /// zero-length range copies nothing and returns _Dest.
    /// </summary>
    internal static byte* CopyBytesRange(byte* _First, byte* _Last, byte* _Dest, std.random_access_iterator_tag __unnamed003, std._Scalar_ptr_iterator_tag __unnamed004, std._Range_checked_iterator_tag __unnamed005)
    {
        int a = (int)((nint)_Last - (nint)_First);
        byte* p;
        byte* s = (byte*)((nint)_Dest + a);
        if (a > 0)
        {
            memmove_s((void*)_Dest, (uint)a, (void*)_First, (uint)a);
        }
        p = s;
        return p;
    }

    internal static std._Nonscalar_ptr_iterator_tag GetRefPointerCategory(QuavilorFramework.SharedRef** a, QuavilorFramework.SharedRef** p)
    {
        std._Nonscalar_ptr_iterator_tag s, t;
        s = t;
        return s;
    }

    /// <summary>
    /// Walks the range 8 bytes at a time, releasing the count held by each SharedRef in [_First,
    /// _Last) without freeing the storage.
    /// </summary>
    internal static void DestroyRefRange(QuavilorFramework.SharedRef* _First, QuavilorFramework.SharedRef* _Last, std.NativeStringBuffer* _Al, std._Nonscalar_ptr_iterator_tag __unnamed003)
    {
        while ((nint)_First != (nint)_Last)
        {
            DestroyRef(_Al, _First);
            _First = (QuavilorFramework.SharedRef*)((nint)_First + 8);
        }
    }

    internal static void DestroyRef(std.NativeStringBuffer* a, QuavilorFramework.SharedRef* _Ptr)
    {
        DestroyRefValue(_Ptr);
    }

    /// <summary>
    /// Unwraps a checked byte iterator to the raw pointer it holds at offset 4.
    /// </summary>
    internal static byte* UncheckedBytePointer(std.ByteConstIterator* _It)
    {
        byte* a;
        std._Different_checked_iterator_base_type_tag p;
        a = CheckedBytePointer(_It, p);
        return a;
    }

    internal static std._Scalar_ptr_iterator_tag GetByteIteratorCategory(std.ByteConstIterator* a, byte** p)
    {
        std._Scalar_ptr_iterator_tag s, t;
        s = t;
        return s;
    }

    /// <summary>
    /// Same copy as CopyBytesRange, with the byte count held unsigned and memmove_s given that
    /// count as the destination size.
    /// </summary>
    internal static byte* CopyBytes(byte* _First, byte* _Last, byte* _Dest, std.ChainHolder* __unnamed003, std._Scalar_ptr_iterator_tag __unnamed004, std._Range_checked_iterator_tag __unnamed005)
    {
        uint a = (uint)((int)((nint)_Last - (nint)_First));
        byte* p;
        byte* s = (byte*)((nint)_Dest + (int)a);
        if (a > 0)
        {
            memmove_s((void*)_Dest, a, (void*)_First, a);
        }
        p = s;
        return p;
    }

    /// <summary>
    /// Unwraps a ref-vector iterator to the raw SharedRef pointer it holds at offset 4.
    /// </summary>
    internal static QuavilorFramework.SharedRef* UncheckedRefPointer(std.RefVectorIterator* _It)
    {
        QuavilorFramework.SharedRef* a;
        std._Different_checked_iterator_base_type_tag p;
        a = CheckedRefPointer(_It, p);
        return a;
    }

    internal static std._Nonscalar_ptr_iterator_tag GetRefVectorIteratorCategory(std.RefVectorIterator* a, QuavilorFramework.SharedRef** p)
    {
        std._Nonscalar_ptr_iterator_tag s, t;
        s = t;
        return s;
    }

    internal static void DestroyRefValue(QuavilorFramework.SharedRef* _Ptr)
    {
        // Passing 0 releases the reference without freeing the slot, which belongs to the vector's
        // storage.
        DeleteRef(_Ptr, 0u);
    }

    /// <summary>
    /// Releases the reference, then frees the ref's own memory only when bit 0 of p is set.
    /// </summary>
    internal static void* DeleteRef(QuavilorFramework.SharedRef* a, uint p)
    {
        ReleaseSharedRef(a);
        if ((p & 1u) != 0)
        {
            delete((void*)a);
        }
        return a;
    }

    /// <summary>
    /// Copy-constructs a ref in place at _Ptr from _Val; the allocator argument is not needed.
    /// </summary>
    internal static void ConstructRef(std.NativeStringBuffer* a, QuavilorFramework.SharedRef* _Ptr, QuavilorFramework.SharedRef* _Val)
    {
        ConstructSharedRef(_Ptr, _Val);
    }

    internal static byte* CheckedBytePointer(std.ByteConstIterator* _It, std._Different_checked_iterator_base_type_tag __unnamed001)
    {
        return GetByteIteratorPointer(_It);
    }

    internal static QuavilorFramework.SharedRef* CheckedRefPointer(std.RefVectorIterator* _It, std._Different_checked_iterator_base_type_tag __unnamed001)
    {
        return GetRefIteratorPointer(_It);
    }

    internal static byte* GetByteIteratorPointer(std.ByteConstIterator* a)
    {
        return *(byte**)((nint)a + 4);
    }

    internal static QuavilorFramework.SharedRef* GetRefIteratorPointer(std.RefVectorIterator* a)
    {
        return *(QuavilorFramework.SharedRef**)((nint)a + 4);
    }

    /// <summary>
    /// Returns the status word stored at offset 64 of the wrapper.
    /// </summary>
    internal static int GetStatus(SNMPWrapper* a)
    {
        return *(int*)((nint)a + 64);
    }

    /// <summary>
    /// Same destroy-then-maybe-free pattern as the other Delete helpers: bit 0 of p decides whether
    /// the object's memory is released.
    /// </summary>
    internal static void* DeleteUsbControlIO(USBControlIO* a, uint p)
    {
        DestroyUsbControlIO(a);
        if ((p & 1u) != 0)
        {
            delete((void*)a);
        }
        return a;
    }
}
