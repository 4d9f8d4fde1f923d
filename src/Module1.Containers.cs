/*
 * Manages several growable containers, a checked iterator family, a resizable wide-character
 * buffer and a balanced binary tree, all through raw offsets. The containers share one layout: the
 * allocator sits at offset 8, and the first, last and end-of-storage pointers sit at offsets 12,
 * 16 and 20. Buy methods set up that storage, Tidy methods destroy and free it, and Begin, End and
 * Size read it. Each checked iterator keeps its container binding at offset 0 and its position at
 * offset 4, and it validates that binding before it reads or moves. The tree keeps a head node
 * pointer at offset 24 and the element count at offset 28; the head's parent, left and right links
 * hold the root, the leftmost node and the rightmost node. Clearing, copying, rotating and
 * stepping all update these links together.
 */
using QuavilorFramework;
using QuavilorFramework.USBSDK;
using std;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>
	/// Builds a checked iterator at the buffer's first pointer (offset 12). InitRawBufferIterator
	/// checks that the position lies inside the buffer and binds it, then p is returned filled in.
	/// </summary>
	internal unsafe static RawBufferIterator* RawBufferBegin(RawBuffer* a, RawBufferIterator* p)
	{
		InitRawBufferIterator(p, (byte*)*(int*)((byte*)a + 12), (_Container_base_aux*)a);
		return p;
	}

	/// <summary>
	/// Works like RawBufferBegin but uses the last pointer (offset 16), so the iterator may sit
	/// there but can never be dereferenced.
	/// </summary>
	internal unsafe static RawBufferIterator* RawBufferEnd(RawBuffer* a, RawBufferIterator* p)
	{
		InitRawBufferIterator(p, (byte*)*(int*)((byte*)a + 16), (_Container_base_aux*)a);
		return p;
	}

	/// <summary>
	/// The byte count in use is last minus first. A buffer that was never allocated has both
	/// pointers zero, so its size is 0.
	/// </summary>
	internal unsafe static uint RawBufferSize(RawBuffer* a)
	{
		return (uint)(*(int*)((byte*)a + 16) - *(int*)((byte*)a + 12));
	}

	/// <summary>
	/// Delegates to DerefRawCursor, which rejects an unbound iterator or one at or past the last
	/// pointer.
	/// </summary>
	internal unsafe static byte* RawBufferIteratorDeref(RawBufferIterator* a)
	{
		return DerefRawCursor((RawCursor*)a);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool RawCursorNotEqual(RawCursor* a, RawCursor* _Right)
	{
		return !RawCursorEquals(a, _Right);
	}

	/// <summary>
	/// The DisposeAllocator methods each cast to another base and forward the call. For example, D
	/// goes to A, then to NodeTree, then to B, and ends in DisposeAllocatorH, so disposing at any of these levels
	/// runs the same final step.
	/// </summary>
	internal unsafe static void DisposeAllocatorG(NodeAllocatorBaseG* a)
	{
		DisposeAllocatorC((NodeAllocatorBaseC*)a);
	}

	internal unsafe static void DisposeAllocatorD(NodeAllocatorBaseD* a)
	{
		DisposeAllocatorA((NodeAllocatorBaseA*)a);
	}

	internal unsafe static void DisposeAllocatorE(NodeAllocatorBaseE* a)
	{
		DisposeAllocatorF((NodeAllocatorBaseF*)a);
	}

	internal unsafe static void DisposeAllocatorA(NodeAllocatorBaseA* a)
	{
		DisposeNodeTree((NodeTree*)a);
	}

	internal unsafe static void DisposeNodeTree(NodeTree* a)
	{
		DisposeAllocatorB((NodeAllocatorBaseB*)a);
	}

	internal unsafe static void DisposeAllocatorB(NodeAllocatorBaseB* a)
	{
		DisposeAllocatorH((NodeAllocatorBaseH*)a);
	}

	/// <summary>
	/// Frees the wide buffer only when the data pointer is nonzero and differs from the inline
	/// address a+4. It then zeroes the size at offset 4 and points the data back at a+4, so a
	/// second call frees nothing.
	/// </summary>
	internal unsafe static void ReleaseObjectRef(ObjectRef* a)
	{
		if (!IsInlineStorage(a) && *(int*)a != 0)
		{
			FreeWideBuffer((char*)*(int*)a);
		}
		*(int*)((byte*)a + 4) = 0;
		ResetToInlineStorage(a);
	}

	/// <summary>
	/// Reallocates only when newSize differs from the size stored at offset 4. The old buffer is
	/// released first, which sets the size to 0, and then a new one is requested. If
	/// AllocWideBuffer returns null, the object stays released with size 0 and the method returns
	/// false. For example, asking for 32 while holding 16 returns true on success, and asking for 0
	/// while holding 0 returns false without allocating.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ResizeObjectRef(ObjectRef* a, uint newSize)
	{
		if ((int)newSize != *(int*)((byte*)a + 4))
		{
			ReleaseObjectRef(a);
			char* buffer = AllocWideBuffer(newSize);
			if (buffer != null)
			{
				*(int*)((byte*)a + 4) = (int)newSize;
				*(int*)a = (int)buffer;
			}
		}
		return *(int*)((byte*)a + 4) != 0;
	}

	/// <summary>
	/// Treats a null pointer and a string whose first UTF-16 unit is zero the same way, so callers
	/// need no separate null check.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsNullOrEmpty(char* str)
	{
		return str == null || *(ushort*)str == 0;
	}

	/// <summary>
	/// Begin and End bind an iterator to this list at the first (offset 12) or last (offset 16)
	/// pointer; the bounds check in InitObjectCursor accepts both positions.
	/// </summary>
	internal unsafe static ObjectCursor* ElementsBegin(ElementBase* a, ObjectCursor* p)
	{
		InitObjectCursor(p, (SUSBEndpointDescriptor*)*(int*)((byte*)a + 12), (_Container_base_aux*)a);
		return p;
	}

	internal unsafe static ObjectCursor* ElementsEnd(ElementBase* a, ObjectCursor* p)
	{
		InitObjectCursor(p, (SUSBEndpointDescriptor*)*(int*)((byte*)a + 16), (_Container_base_aux*)a);
		return p;
	}

	/// <summary>
	/// Returns the plain integer difference between the last and first pointers.
	/// </summary>
	internal unsafe static uint ElementsSize(ElementBase* a)
	{
		return (uint)(*(int*)((byte*)a + 16) - *(int*)((byte*)a + 12));
	}

	/// <summary>
	/// Zeroes all three pointers before anything else, so every exit leaves the list in a state
	/// that Tidy handles. Any nonzero capacity returns true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ElementsBuy(ElementBase* a, uint _Capacity)
	{
		*(int*)((byte*)a + 12) = 0;
		*(int*)((byte*)a + 16) = 0;
		*(int*)((byte*)a + 20) = 0;
		// A zero capacity leaves the list empty and returns false.
		if (_Capacity == 0U)
		{
			return false;
		}
		// A request above ElementsMaxSize goes to ThrowElementsLengthError instead of allocating, and the pointers stay
		// zero.
		if (ElementsMaxSize(a) < _Capacity)
		{
			ThrowElementsLengthError();
		}
		else
		{
			*(int*)((byte*)a + 12) = (int)AllocateElements((MemoryHolder*)((byte*)a + 8), _Capacity);
			*(int*)((byte*)a + 16) = *(int*)((byte*)a + 12);
			*(int*)((byte*)a + 20) = *(int*)((byte*)a + 12) + (int)_Capacity;
		}
		return true;
	}

	/// <summary>
	/// Destroys the live range [first, last) before returning the whole block to the allocator. It
	/// then zeroes all three pointers, so a repeated Tidy or a later Buy starts from empty. An
	/// empty list skips straight to the zeroing.
	/// </summary>
	internal unsafe static void ElementsTidy(ElementBase* a)
	{
		if (*(int*)((byte*)a + 12) != 0)
		{
			DestroyElements(a, (SUSBEndpointDescriptor*)*(int*)((byte*)a + 12), (SUSBEndpointDescriptor*)*(int*)((byte*)a + 16));
			DeallocateElements((MemoryHolder*)((byte*)a + 8), (SUSBEndpointDescriptor*)*(int*)((byte*)a + 12), (uint)(*(int*)((byte*)a + 20) - *(int*)((byte*)a + 12)));
		}
		*(int*)((byte*)a + 12) = 0;
		*(int*)((byte*)a + 16) = 0;
		*(int*)((byte*)a + 20) = 0;
	}

	/// <summary>
	/// Assigning this allocator copies no state; the method just returns the target.
	/// AssignArrayHolder, AssignEntryAllocator and AssignRangeHolder behave the same way.
	/// </summary>
	[SpecialName]
	internal unsafe static MemoryHolder* AssignMemoryHolder(MemoryHolder* a, MemoryHolder* p)
	{
		return a;
	}

	/// <summary>
	/// Fills p by assigning from the holder stored at offset 20 of the tree owner.
	/// </summary>
	internal unsafe static ArrayHolder* GetArrayHolder(ValueHolderBase* a, ArrayHolder* p)
	{
		AssignArrayHolder(p, (ArrayHolder*)((byte*)a + 20));
		return p;
	}

	/// <summary>
	/// Returns p unchanged; nothing is read from the owner.
	/// </summary>
	internal unsafe static NodeListReference* GetNodeListReference(ValueHolderBase* a, NodeListReference* p)
	{
		return p;
	}

	/// <summary>
	/// Copies the source's nodes under this tree's head with CopySubtree and adopts the source's count. The
	/// head must already exist, because RootRef reads through it.
	/// </summary>
	internal unsafe static void CopyTree(ValueHolderBase* a, ValueHolderBase* _Right)
	{
		*RootRef(a) = CopySubtree(a, *RootRef(_Right), (NodeTree._Node*)*(int*)((byte*)a + 24));
		*(int*)((byte*)a + 28) = (int)TreeSize(_Right);
		// When the copied root is the nil head, leftmost and rightmost must point back at the
		// head. MinNode and MaxNode are used only on a real root.
		if (*IsNilFlag(*RootRef(a)) == 0)
		{
			*LeftmostRef(a) = MinNode(*RootRef(a));
			*RightmostRef(a) = MaxNode(*RootRef(a));
		}
		else
		{
			*LeftmostRef(a) = (NodeTree._Node*)*(int*)((byte*)a + 24);
			*RightmostRef(a) = (NodeTree._Node*)*(int*)((byte*)a + 24);
		}
	}

	/// <summary>
	/// Stores the node from NewHeadNode as the head and marks it nil. It then points root, leftmost and
	/// rightmost at the head and sets the count to 0. The head is written first because all three
	/// references are read through it.
	/// </summary>
	internal unsafe static void InitTree(ValueHolderBase* a)
	{
		*(int*)((byte*)a + 24) = (int)NewHeadNode(a);
		*IsNilFlag((NodeTree._Node*)*(int*)((byte*)a + 24)) = 1;
		*RootRef(a) = (NodeTree._Node*)*(int*)((byte*)a + 24);
		*LeftmostRef(a) = (NodeTree._Node*)*(int*)((byte*)a + 24);
		*RightmostRef(a) = (NodeTree._Node*)*(int*)((byte*)a + 24);
		*(int*)((byte*)a + 28) = 0;
	}

	[SpecialName]
	internal unsafe static ArrayHolder* AssignArrayHolder(ArrayHolder* a, ArrayHolder* p)
	{
		return a;
	}

	/// <summary>
	/// Follows ElementsBuy but treats each record as 144 bytes, so end-of-storage is first plus
	/// capacity times 144. For example, a capacity of 3 puts it 432 bytes past first.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool DeviceInfosBuy(ContainerIteratorBase* a, uint _Capacity)
	{
		*(int*)((byte*)a + 12) = 0;
		*(int*)((byte*)a + 16) = 0;
		*(int*)((byte*)a + 20) = 0;
		if (_Capacity == 0U)
		{
			return false;
		}
		// A capacity above DeviceInfosMaxSize calls ThrowDeviceInfosLengthError and allocates nothing.
		if (DeviceInfosMaxSize(a) < _Capacity)
		{
			ThrowDeviceInfosLengthError();
		}
		else
		{
			*(int*)((byte*)a + 12) = (int)AllocateDeviceInfos((EntryAllocator*)((byte*)a + 8), _Capacity);
			*(int*)((byte*)a + 16) = *(int*)((byte*)a + 12);
			*(int*)((byte*)a + 20) = *(int*)((byte*)a + 12) + (int)_Capacity * 144;
		}
		return true;
	}

	/// <summary>
	/// Passes DeallocateDeviceInfos a record count equal to the byte span divided by 144. For
	/// example, 288 bytes of storage gives a count of 2.
	/// </summary>
	internal unsafe static void DeviceInfosTidy(ContainerIteratorBase* a)
	{
		if (*(int*)((byte*)a + 12) != 0)
		{
			DestroyDeviceInfos(a, (DeviceInfo*)*(int*)((byte*)a + 12), (DeviceInfo*)*(int*)((byte*)a + 16));
			DeallocateDeviceInfos((EntryAllocator*)((byte*)a + 8), (DeviceInfo*)*(int*)((byte*)a + 12), (uint)((*(int*)((byte*)a + 20) - *(int*)((byte*)a + 12)) / 144));
		}
		*(int*)((byte*)a + 12) = 0;
		*(int*)((byte*)a + 16) = 0;
		*(int*)((byte*)a + 20) = 0;
	}

	internal unsafe static EntryAllocator* InitEntryAllocator(EntryAllocator* a)
	{
		return a;
	}

	[SpecialName]
	internal unsafe static EntryAllocator* AssignEntryAllocator(EntryAllocator* a, EntryAllocator* p)
	{
		return a;
	}

	/// <summary>
	/// Initialises by delegating to InitDeviceInfoIterator, which checks the range and binds.
	/// </summary>
	internal unsafe static IteratorNode* InitIteratorNode(IteratorNode* a, DeviceInfo* _Ptr, _Container_base_aux* _Pvector)
	{
		InitDeviceInfoIterator((IteratorNodeBase*)a, _Ptr, _Pvector);
		return a;
	}

	/// <summary>
	/// Advances by one 144-byte record through IncrementDeviceInfoIterator.
	/// </summary>
	internal unsafe static IteratorNode* AdvanceIteratorNode(IteratorNode* a)
	{
		IncrementDeviceInfoIterator((IteratorNodeBase*)a);
		return a;
	}

	/// <summary>
	/// Unbinds the iterator and zeroes its position, leaving it attached to no container.
	/// </summary>
	internal unsafe static IteratorNodeBase* ClearDeviceInfoIterator(IteratorNodeBase* a)
	{
		ResetObjectIteratorBase((ObjectIteratorBase*)a);
		*(int*)((byte*)a + 4) = 0;
		return a;
	}

	/// <summary>
	/// Requires a bound iterator whose position is strictly below the container's last pointer,
	/// which is offset 16 of the container returned by GetIteratorContainer. The end position fails here.
	/// </summary>
	internal unsafe static DeviceInfo* DerefDeviceInfoIterator(IteratorNodeBase* a)
	{
		if (!IsIteratorValid((_Iterator_base_aux*)a))
		{
			_invalid_parameter_noinfo();
		}
		if ((uint)*(int*)((byte*)a + 4) >= (uint)*(int*)((byte*)GetIteratorContainer((_Iterator_base_aux*)a) + 16))
		{
			_invalid_parameter_noinfo();
		}
		return (DeviceInfo*)*(int*)((byte*)a + 4);
	}

	/// <summary>
	/// Both iterators must belong to the same container. Equality then compares only the stored
	/// positions at offset 4.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool DeviceInfoIteratorEquals(IteratorNodeBase* a, IteratorNodeBase* _Right)
	{
		if (!IsIteratorValid((_Iterator_base_aux*)a) || !IsSameIterator((_Iterator_base_aux*)a, (_Iterator_base_aux*)_Right))
		{
			_invalid_parameter_noinfo();
		}
		return *(int*)((byte*)a + 4) == *(int*)((byte*)_Right + 4);
	}

	/// <summary>
	/// Returns 0 when no storage exists (first is null); otherwise returns end minus first.
	/// </summary>
	internal unsafe static uint RawBufferCapacity(RawBuffer* a)
	{
		return (uint)((*(int*)((byte*)a + 12) != 0) ? (*(int*)((byte*)a + 20) - *(int*)((byte*)a + 12)) : 0);
	}

	/// <summary>
	/// Hands UninitFillBytes the count, the fill value and the allocator at offset 8, then returns the address
	/// just past the filled range. For example, a count of 4 returns _Ptr+4.
	/// </summary>
	internal unsafe static byte* FillRawBuffer(RawBuffer* a, byte* _Ptr, uint _Count, byte* _Val)
	{
		UninitFillBytes(_Ptr, _Count, _Val, (ChainHolder*)((byte*)a + 8));
		return _Ptr + _Count;
	}

	internal unsafe static RawBufferIterator* InitRawBufferIterator(RawBufferIterator* a, byte* _Ptr, _Container_base_aux* _Pvector)
	{
		InitRawCursor((RawCursor*)a, _Ptr, _Pvector);
		return a;
	}

	internal unsafe static RawBufferIterator* AdvanceRawBufferIterator(RawBufferIterator* a)
	{
		IncrementRawCursor((RawCursor*)a);
		return a;
	}

	/// <summary>
	/// Uses the same two checks as DerefDeviceInfoIterator, but on a byte buffer.
	/// </summary>
	internal unsafe static byte* DerefRawCursor(RawCursor* a)
	{
		if (!IsIteratorValid((_Iterator_base_aux*)a))
		{
			_invalid_parameter_noinfo();
		}
		if ((uint)*(int*)((byte*)a + 4) >= (uint)*(int*)((byte*)GetIteratorContainer((_Iterator_base_aux*)a) + 16))
		{
			_invalid_parameter_noinfo();
		}
		return (byte*)*(int*)((byte*)a + 4);
	}

	/// <summary>
	/// Uses the same container check as DeviceInfoIteratorEquals before comparing positions.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool RawCursorEquals(RawCursor* a, RawCursor* _Right)
	{
		if (!IsIteratorValid((_Iterator_base_aux*)a) || !IsSameIterator((_Iterator_base_aux*)a, (_Iterator_base_aux*)_Right))
		{
			_invalid_parameter_noinfo();
		}
		return *(int*)((byte*)a + 4) == *(int*)((byte*)_Right + 4);
	}

	internal unsafe static ObjectIteratorBase* ResetObjectIteratorBase(ObjectIteratorBase* a)
	{
		ResetObjectIteratorBaseA((ObjectIteratorBaseA*)a);
		return a;
	}

	internal unsafe static ObjectIteratorBaseA* ResetObjectIteratorBaseA(ObjectIteratorBaseA* a)
	{
		ResetIteratorBase((_Iterator_base_aux*)a);
		return a;
	}

	/// <summary>
	/// Reports inline storage when the data pointer equals the address a+4 itself.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsInlineStorage(ObjectRef* a)
	{
		return *(int*)a == (int)((byte*)a + 4);
	}

	internal unsafe static void ResetToInlineStorage(ObjectRef* a)
	{
		*(int*)a = (int)((byte*)a + 4);
	}

	/// <summary>
	/// The maximum element count comes from the allocator held at offset 8.
	/// </summary>
	internal unsafe static uint ElementsMaxSize(ElementBase* a)
	{
		return MemoryHolderMaxSize((MemoryHolder*)((byte*)a + 8));
	}

	internal unsafe static void DestroyElements(ElementBase* a, SUSBEndpointDescriptor* _First, SUSBEndpointDescriptor* _Last)
	{
		DestroyEndpointRange(_First, _Last, (MemoryHolder*)((byte*)a + 8));
	}

	/// <summary>
	/// The count is unused, and the whole block is released with delete.
	/// </summary>
	internal unsafe static void DeallocateElements(MemoryHolder* a, SUSBEndpointDescriptor* _Ptr, uint _Unnamed_parameter2)
	{
		delete(_Ptr);
	}

	internal unsafe static SUSBEndpointDescriptor* AllocateElements(MemoryHolder* a, uint _Count)
	{
		return AllocateEndpointArray(_Count, 0);
	}

	internal unsafe static void DeallocateAux(AuxAllocator* a, _Aux_cont* _Ptr, uint _Unnamed_parameter2)
	{
		delete(_Ptr);
	}

	/// <summary>
	/// Nodes are laid out as follows: the left link at 0, the parent link at 4, the right link at
	/// 8, the value at 12, the color byte at 40 and the nil byte at 41. A nonzero nil byte marks
	/// the head sentinel.
	/// </summary>
	internal unsafe static sbyte* IsNilFlag(NodeTree._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 41);
	}

	internal unsafe static NodeTree._Node** LeftRef(NodeTree._Node* _Pnode)
	{
		return (NodeTree._Node**)_Pnode;
	}

	internal unsafe static NodeTree._Node** ParentRef(NodeTree._Node* _Pnode)
	{
		return (NodeTree._Node**)((byte*)_Pnode + 4);
	}

	internal unsafe static NodeTree._Node** RightRef(NodeTree._Node* _Pnode)
	{
		return (NodeTree._Node**)((byte*)_Pnode + 8);
	}

	/// <summary>
	/// Begin starts at the leftmost node. End uses the head itself, which is why stepping past the
	/// last node lands on the head.
	/// </summary>
	internal unsafe static ValueHolderBase.iterator* TreeBegin(ValueHolderBase* a, ValueHolderBase.iterator* p)
	{
		InitTreeIterator(p, *LeftmostRef(a), a);
		return p;
	}

	internal unsafe static ValueHolderBase.iterator* TreeEnd(ValueHolderBase* a, ValueHolderBase.iterator* p)
	{
		InitTreeIterator(p, (NodeTree._Node*)*(int*)((byte*)a + 24), a);
		return p;
	}

	/// <summary>
	/// Reads the element count kept at offset 28; ClearTree, InitTree and CopyTree keep it current.
	/// </summary>
	internal unsafe static uint TreeSize(ValueHolderBase* a)
	{
		return (uint)*(int*)((byte*)a + 28);
	}

	/// <summary>
	/// The leftmost node is stored in the head's left link.
	/// </summary>
	internal unsafe static NodeTree._Node** LeftmostRef(ValueHolderBase* a)
	{
		return LeftRef((NodeTree._Node*)*(int*)((byte*)a + 24));
	}

	/// <summary>
	/// Follows right links until the next one is nil. The argument must be a real node, because a
	/// nil start would read the head's own links.
	/// </summary>
	internal unsafe static NodeTree._Node* MaxNode(NodeTree._Node* _Pnode)
	{
		while (*IsNilFlag(*RightRef(_Pnode)) == 0)
		{
			_Pnode = *RightRef(_Pnode);
		}
		return _Pnode;
	}

	/// <summary>
	/// Works like MaxNode but follows left links to find the smallest node.
	/// </summary>
	internal unsafe static NodeTree._Node* MinNode(NodeTree._Node* _Pnode)
	{
		while (*IsNilFlag(*LeftRef(_Pnode)) == 0)
		{
			_Pnode = *LeftRef(_Pnode);
		}
		return _Pnode;
	}

	/// <summary>
	/// The rightmost node is stored in the head's right link.
	/// </summary>
	internal unsafe static NodeTree._Node** RightmostRef(ValueHolderBase* a)
	{
		return RightRef((NodeTree._Node*)*(int*)((byte*)a + 24));
	}

	/// <summary>
	/// The root is stored in the head's parent link.
	/// </summary>
	internal unsafe static NodeTree._Node** RootRef(ValueHolderBase* a)
	{
		return ParentRef((NodeTree._Node*)*(int*)((byte*)a + 24));
	}

	internal unsafe static void DeallocateNode(NodeAllocator* a, NodeTree._Node* _Ptr, uint _Unnamed_parameter2)
	{
		delete(_Ptr);
	}

	internal unsafe static void DestroyNodePointer(NodePointerAllocator* a, NodeTree._Node** _Ptr)
	{
		DestroyPointer(_Ptr);
	}

	internal unsafe static uint DeviceInfosMaxSize(ContainerIteratorBase* a)
	{
		return EntryAllocatorMaxSize((EntryAllocator*)((byte*)a + 8));
	}

	internal unsafe static void DestroyDeviceInfos(ContainerIteratorBase* a, DeviceInfo* _First, DeviceInfo* _Last)
	{
		DestroyDeviceInfoRange(_First, _Last, (EntryAllocator*)((byte*)a + 8));
	}

	internal unsafe static void DeallocateDeviceInfos(EntryAllocator* a, DeviceInfo* _Ptr, uint _Unnamed_parameter2)
	{
		delete(_Ptr);
	}

	internal unsafe static DeviceInfo* AllocateDeviceInfos(EntryAllocator* a, uint _Count)
	{
		return AllocateDeviceInfoArray(_Count, 0);
	}

	/// <summary>
	/// Accepts positions from first up to and including last, so the one-past-end position is
	/// valid. A null container fails before any binding happens.
	/// </summary>
	internal unsafe static IteratorNodeBase* InitDeviceInfoIterator(IteratorNodeBase* a, DeviceInfo* _Ptr, _Container_base_aux* _Pvector)
	{
		ResetObjectIteratorBase((ObjectIteratorBase*)a);
		if (_Pvector == null || (uint)*(int*)((byte*)_Pvector + 12) > (uint)_Ptr || (uint)_Ptr > (uint)*(int*)((byte*)_Pvector + 16))
		{
			_invalid_parameter_noinfo();
		}
		BindIteratorToContainer((_Iterator_base_aux*)a, _Pvector);
		*(int*)((byte*)a + 4) = (int)_Ptr;
		return a;
	}

	/// <summary>
	/// Refuses to step from the last pointer or beyond, then moves the position forward by one
	/// 144-byte record.
	/// </summary>
	internal unsafe static IteratorNodeBase* IncrementDeviceInfoIterator(IteratorNodeBase* a)
	{
		if (!IsIteratorValid((_Iterator_base_aux*)a))
		{
			_invalid_parameter_noinfo();
		}
		if ((uint)*(int*)((byte*)a + 4) >= (uint)*(int*)((byte*)GetIteratorContainer((_Iterator_base_aux*)a) + 16))
		{
			_invalid_parameter_noinfo();
		}
		*(int*)((byte*)a + 4) = *(int*)((byte*)a + 4) + 144;
		return a;
	}

	/// <summary>
	/// Performs the same range check as InitDeviceInfoIterator, with byte positions.
	/// </summary>
	internal unsafe static RawCursor* InitRawCursor(RawCursor* a, byte* _Ptr, _Container_base_aux* _Pvector)
	{
		ResetRawCursorBase((RawCursorBase*)a);
		if (_Pvector == null || (uint)*(int*)((byte*)_Pvector + 12) > (uint)_Ptr || (uint)_Ptr > (uint)*(int*)((byte*)_Pvector + 16))
		{
			_invalid_parameter_noinfo();
		}
		BindIteratorToContainer((_Iterator_base_aux*)a, _Pvector);
		*(int*)((byte*)a + 4) = (int)_Ptr;
		return a;
	}

	/// <summary>
	/// Refuses to step from the last pointer, then advances one byte.
	/// </summary>
	internal unsafe static RawCursor* IncrementRawCursor(RawCursor* a)
	{
		if (!IsIteratorValid((_Iterator_base_aux*)a))
		{
			_invalid_parameter_noinfo();
		}
		if ((uint)*(int*)((byte*)a + 4) >= (uint)*(int*)((byte*)GetIteratorContainer((_Iterator_base_aux*)a) + 16))
		{
			_invalid_parameter_noinfo();
		}
		*(int*)((byte*)a + 4) = *(int*)((byte*)a + 4) + 1;
		return a;
	}

	/// <summary>
	/// Returns a's position minus _Right's position in bytes. For example, a at first+10 and _Right
	/// at first+4 gives 6, and swapping them gives -6.
	/// </summary>
	internal unsafe static int RawCursorDistance(RawCursor* a, RawCursor* _Right)
	{
		if (!IsIteratorValid((_Iterator_base_aux*)a) || !IsSameIterator((_Iterator_base_aux*)a, (_Iterator_base_aux*)_Right))
		{
			_invalid_parameter_noinfo();
		}
		return *(int*)((byte*)a + 4) - *(int*)((byte*)_Right + 4);
	}

	/// <summary>
	/// Performs the same bounds check and binding as InitRawCursor, for the element list.
	/// </summary>
	internal unsafe static ObjectCursor* InitObjectCursor(ObjectCursor* a, SUSBEndpointDescriptor* _Ptr, _Container_base_aux* _Pvector)
	{
		ResetObjectCursorBase((ObjectCursorBase*)a);
		if (_Pvector == null || (uint)*(int*)((byte*)_Pvector + 12) > (uint)_Ptr || (uint)_Ptr > (uint)*(int*)((byte*)_Pvector + 16))
		{
			_invalid_parameter_noinfo();
		}
		BindIteratorToContainer((_Iterator_base_aux*)a, _Pvector);
		*(int*)((byte*)a + 4) = (int)_Ptr;
		return a;
	}

	/// <summary>
	/// The Reset methods each forward through their base casts to ResetIteratorBase, which clears
	/// the container binding.
	/// </summary>
	internal unsafe static RawCursorBase* ResetRawCursorBase(RawCursorBase* a)
	{
		ResetRawCursorBaseA((RawCursorBaseA*)a);
		return a;
	}

	internal unsafe static ObjectCursorBase* ResetObjectCursorBase(ObjectCursorBase* a)
	{
		ResetObjectCursorBaseA((ObjectCursorBaseA*)a);
		return a;
	}

	internal unsafe static RawCursorBaseA* ResetRawCursorBaseA(RawCursorBaseA* a)
	{
		ResetIteratorBase((_Iterator_base_aux*)a);
		return a;
	}

	internal unsafe static ObjectCursorBaseA* ResetObjectCursorBaseA(ObjectCursorBaseA* a)
	{
		ResetIteratorBase((_Iterator_base_aux*)a);
		return a;
	}

	/// <summary>
	/// The constant is nonzero, so the fallback to 1 is never taken and the method always returns
	/// uint.MaxValue.
	/// </summary>
	internal unsafe static uint MemoryHolderMaxSize(MemoryHolder* a)
	{
		uint num = uint.MaxValue;
		return (0U < num) ? num : 1U;
	}

	internal unsafe static _Aux_cont* AllocateAux(AuxAllocator* a, uint _Count)
	{
		return AllocateAuxArray(_Count, 0);
	}

	/// <summary>
	/// The color byte sits at offset 40, next to the nil byte at 41.
	/// </summary>
	internal unsafe static sbyte* ColorFlag(NodeTree._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 40);
	}

	/// <summary>
	/// The stored value starts at offset 12, after the three links.
	/// </summary>
	internal unsafe static NodeValueRef* NodeValue(NodeTree._Node* _Pnode)
	{
		return (NodeValueRef*)((byte*)_Pnode + 12);
	}

	/// <summary>
	/// Frees every node from the root down, then points root, leftmost and rightmost back at the
	/// head and zeroes the count. This leaves the same state that InitTree produces.
	/// </summary>
	internal unsafe static void ClearTree(ValueHolderBase* a)
	{
		EraseSubtree(a, *RootRef(a));
		*RootRef(a) = (NodeTree._Node*)*(int*)((byte*)a + 24);
		*(int*)((byte*)a + 28) = 0;
		*LeftmostRef(a) = (NodeTree._Node*)*(int*)((byte*)a + 24);
		*RightmostRef(a) = (NodeTree._Node*)*(int*)((byte*)a + 24);
	}

	/// <summary>
	/// Recurses only down right links and loops down left links, so stack depth follows the
	/// right-hand paths. Each node's left child is saved before the node is freed. The loop stops
	/// at the first nil node, so passing the head frees nothing.
	/// </summary>
	internal unsafe static void EraseSubtree(ValueHolderBase* a, NodeTree._Node* _Rootnode)
	{
		for (NodeTree._Node* ptr = _Rootnode; *IsNilFlag(ptr) == 0; _Rootnode = ptr)
		{
			EraseSubtree(a, *RightRef(ptr));
			// The left link must be read here, before DestroyNode and DeallocateNode release the
			// node.
			ptr = *LeftRef(ptr);
			DestroyNode((NodeAllocator*)((byte*)a + 12), _Rootnode);
			DeallocateNode((NodeAllocator*)((byte*)a + 12), _Rootnode, 1U);
		}
	}

	internal unsafe static NodeTree._Node* AllocateNodes(NodeAllocator* a, uint _Count)
	{
		return AllocateNodeArray(_Count, 0);
	}

	internal unsafe static void ConstructNodePointer(NodePointerAllocator* a, NodeTree._Node** _Ptr, NodeTree._Node** _Val)
	{
		ConstructPointer(_Ptr, _Val);
	}

	internal unsafe static void DeallocateChain(ChainHolder* a, byte* _Ptr, uint _Unnamed_parameter2)
	{
		delete(_Ptr);
	}

	internal unsafe static byte* AllocateChain(ChainHolder* a, uint _Count)
	{
		return AllocateByteArray(_Count, 0);
	}

	/// <summary>
	/// Returns a fixed cap. DeviceInfosBuy compares requested capacities against it.
	/// </summary>
	internal unsafe static uint EntryAllocatorMaxSize(EntryAllocator* a)
	{
		uint num = 29826161U;
		return (0U < num) ? num : 1U;
	}

	internal unsafe static uint RawBufferMaxSize(RawBuffer* a)
	{
		return ChainHolderMaxSize((ChainHolder*)((byte*)a + 8));
	}

	internal unsafe static void DestroyRawRange(RawBuffer* a, byte* _First, byte* _Last)
	{
		DestroyByteRange(_First, _Last, (ChainHolder*)((byte*)a + 8));
	}

	/// <summary>
	/// Delegates the offset move to AddToRawCursor, which checks the bounds.
	/// </summary>
	internal unsafe static RawBufferIterator* AdvanceRawBufferIteratorBy(RawBufferIterator* a, int _Off)
	{
		AddToRawCursor((RawCursor*)a, _Off);
		return a;
	}

	internal unsafe static ValueHolderBase.iterator* InitTreeIterator(ValueHolderBase.iterator* a, NodeTree._Node* _Pnode, ValueHolderBase* _Plist)
	{
		InitTreeConstIterator((ValueHolderBase.const_iterator*)a, _Pnode, _Plist);
		return a;
	}

	/// <summary>
	/// Both iterators must be bound to the same tree; equality then compares node pointers.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool TreeIteratorEquals(ValueHolderBase.const_iterator* a, ValueHolderBase.const_iterator* _Right)
	{
		if (!IsIteratorValid((_Iterator_base_aux*)a) || !IsSameIterator((_Iterator_base_aux*)a, (_Iterator_base_aux*)_Right))
		{
			_invalid_parameter_noinfo();
		}
		return *(int*)((byte*)a + 4) == *(int*)((byte*)_Right + 4);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool TreeIteratorNotEqual(ValueHolderBase.const_iterator* a, ValueHolderBase.const_iterator* _Right)
	{
		return !TreeIteratorEquals(a, _Right);
	}

	/// <summary>
	/// Lifts the right child, ptr, into _Wherenode's place. Ptr's left subtree becomes _Wherenode's
	/// right subtree, the parent's link (or the root stored in the head) is redirected to ptr, and
	/// _Wherenode becomes ptr's left child. For example, if X has right child Y and Y has left
	/// child B, then afterwards Y's left is X and X's right is B. _Wherenode must have a real right
	/// child.
	/// </summary>
	internal unsafe static void RotateLeft(ValueHolderBase* a, NodeTree._Node* _Wherenode)
	{
		NodeTree._Node* ptr = *RightRef(_Wherenode);
		*RightRef(_Wherenode) = *LeftRef(ptr);
		// Only a real moved subtree gets its parent relinked; a nil child is the head, and writing
		// its parent link would overwrite the root.
		if (*IsNilFlag(*LeftRef(ptr)) == 0)
		{
			*ParentRef(*LeftRef(ptr)) = _Wherenode;
		}
		*ParentRef(ptr) = *ParentRef(_Wherenode);
		// The root case is tested first so that the head's parent link, which holds the root,
		// follows the rotation.
		if (_Wherenode == *RootRef(a))
		{
			*RootRef(a) = ptr;
		}
		else if (_Wherenode == *LeftRef(*ParentRef(_Wherenode)))
		{
			*LeftRef(*ParentRef(_Wherenode)) = ptr;
		}
		else
		{
			*RightRef(*ParentRef(_Wherenode)) = ptr;
		}
		*LeftRef(ptr) = _Wherenode;
		*ParentRef(_Wherenode) = ptr;
	}

	/// <summary>
	/// Mirrors RotateLeft: the left child rises, its right subtree moves under _Wherenode, and
	/// _Wherenode becomes its right child.
	/// </summary>
	internal unsafe static void RotateRight(ValueHolderBase* a, NodeTree._Node* _Wherenode)
	{
		NodeTree._Node* ptr = *LeftRef(_Wherenode);
		*LeftRef(_Wherenode) = *RightRef(ptr);
		if (*IsNilFlag(*RightRef(ptr)) == 0)
		{
			*ParentRef(*RightRef(ptr)) = _Wherenode;
		}
		*ParentRef(ptr) = *ParentRef(_Wherenode);
		if (_Wherenode == *RootRef(a))
		{
			*RootRef(a) = ptr;
		}
		else if (_Wherenode == *RightRef(*ParentRef(_Wherenode)))
		{
			*RightRef(*ParentRef(_Wherenode)) = ptr;
		}
		else
		{
			*LeftRef(*ParentRef(_Wherenode)) = ptr;
		}
		*RightRef(ptr) = _Wherenode;
		*ParentRef(_Wherenode) = ptr;
	}

	internal unsafe static void DestroyNode(NodeAllocator* a, NodeTree._Node* _Ptr)
	{
		DestroyNodeValue(_Ptr);
	}

	internal unsafe static uint ChainHolderMaxSize(ChainHolder* a)
	{
		uint num = uint.MaxValue;
		return (0U < num) ? num : 1U;
	}

	/// <summary>
	/// The new position must stay within first through last of the bound container, both inclusive.
	/// For example, in a 16-byte buffer, a cursor at first+12 may add 4 to reach last but not 5.
	/// </summary>
	internal unsafe static RawCursor* AddToRawCursor(RawCursor* a, int _Off)
	{
		if (!IsIteratorValid((_Iterator_base_aux*)a))
		{
			_invalid_parameter_noinfo();
		}
		if ((uint)(*(int*)((byte*)a + 4) + _Off) > (uint)*(int*)((byte*)GetIteratorContainer((_Iterator_base_aux*)a) + 16) || (uint)(*(int*)((byte*)a + 4) + _Off) < (uint)*(int*)((byte*)GetIteratorContainer((_Iterator_base_aux*)a) + 12))
		{
			_invalid_parameter_noinfo();
		}
		*(int*)((byte*)a + 4) = *(int*)((byte*)a + 4) + _Off;
		return a;
	}

	/// <summary>
	/// Stores the node before checking the container. A null tree fails, and a non-null tree is
	/// bound so that the later validity checks pass.
	/// </summary>
	internal unsafe static ValueHolderBase.const_iterator* InitTreeConstIterator(ValueHolderBase.const_iterator* a, NodeTree._Node* _Pnode, ValueHolderBase* _Plist)
	{
		ResetConstIteratorBase((ConstIteratorBase*)a);
		*(int*)((byte*)a + 4) = (int)_Pnode;
		if (_Plist == null)
		{
			_invalid_parameter_noinfo();
		}
		BindIteratorToContainer((_Iterator_base_aux*)a, (_Container_base_aux*)_Plist);
		return a;
	}

	internal unsafe static ValueHolderBase.const_iterator* IncrementTreeIterator(ValueHolderBase.const_iterator* a)
	{
		StepTreeIterator(a);
		return a;
	}

	internal unsafe static NodeTree._Node* TreeIteratorNode(ValueHolderBase.const_iterator* a)
	{
		return (NodeTree._Node*)*(int*)((byte*)a + 4);
	}

	internal unsafe static ConstIteratorBase* ResetConstIteratorBase(ConstIteratorBase* a)
	{
		ResetConstIteratorBaseA((ConstIteratorBaseA*)a);
		return a;
	}

	/// <summary>
	/// Copies the leading byte, then uses AssignRecordList to assign the RecordList at offset 4.
	/// </summary>
	[SpecialName]
	internal unsafe static NodeValueRef* AssignNodeValue(NodeValueRef* a, NodeValueRef* p)
	{
		*(byte*)a = *(byte*)p;
		AssignRecordList((RecordList*)((byte*)a + 4), (RecordList*)((byte*)p + 4));
		return a;
	}

	internal unsafe static void DisposeNodeValue(NodeValueRef* a)
	{
		DestroyRecordList((RecordList*)((byte*)a + 4));
	}

	internal unsafe static ConstIteratorBaseA* ResetConstIteratorBaseA(ConstIteratorBaseA* a)
	{
		ResetIteratorBase((_Iterator_base_aux*)a);
		return a;
	}

	/// <summary>
	/// Moves to the in-order successor. A stored nil node means the iterator is at end, and
	/// stepping from there fails. If the node has a right subtree, the successor is that subtree's
	/// minimum.
	/// </summary>
	internal unsafe static void StepTreeIterator(ValueHolderBase.const_iterator* a)
	{
		if (!IsIteratorValid((_Iterator_base_aux*)a))
		{
			_invalid_parameter_noinfo();
		}
		if (*IsNilFlag(TreeIteratorNode(a)) != 0)
		{
			_invalid_parameter_noinfo();
		}
		else if (*IsNilFlag(*RightRef(TreeIteratorNode(a))) == 0)
		{
			*(int*)((byte*)a + 4) = (int)MinNode(*RightRef(TreeIteratorNode(a)));
		}
		else
		{
			// With no right subtree, the iterator climbs while its node is its parent's right
			// child, then takes that parent. Climbing past the root reaches the nil head, which is
			// End.
			NodeTree._Node* ptr;
			while (true)
			{
				ptr = *ParentRef(TreeIteratorNode(a));
				if (*IsNilFlag(ptr) != 0 || TreeIteratorNode(a) != *RightRef(ptr))
				{
					break;
				}
				*(int*)((byte*)a + 4) = (int)ptr;
			}
			*(int*)((byte*)a + 4) = (int)ptr;
		}
	}

	internal unsafe static void DisposeRecordListBase(RecordListBase* a)
	{
		DisposeRecordListBaseA((RecordListBaseA*)a);
	}

	/// <summary>
	/// Begin and End bind a record iterator at the first or last pointer through InitRecordCursor.
	/// </summary>
	internal unsafe static RecordCursor* RecordsBegin(RecordList* a, RecordCursor* p)
	{
		InitRecordCursor(p, (SUSBInterfaceDescriptor*)*(int*)((byte*)a + 12), (_Container_base_aux*)a);
		return p;
	}

	internal unsafe static RecordCursor* RecordsEnd(RecordList* a, RecordCursor* p)
	{
		InitRecordCursor(p, (SUSBInterfaceDescriptor*)*(int*)((byte*)a + 16), (_Container_base_aux*)a);
		return p;
	}

	/// <summary>
	/// Converts the byte span to a record count by dividing by 28. For example, 84 bytes gives 3
	/// records.
	/// </summary>
	internal unsafe static uint RecordsSize(RecordList* a)
	{
		return (uint)((*(int*)((byte*)a + 16) - *(int*)((byte*)a + 12)) / 28);
	}

	/// <summary>
	/// Follows ElementsBuy with 28-byte records: end-of-storage is first plus capacity times 28, so
	/// a capacity of 2 puts it 56 bytes past first.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool RecordsBuy(RecordList* a, uint _Capacity)
	{
		*(int*)((byte*)a + 12) = 0;
		*(int*)((byte*)a + 16) = 0;
		*(int*)((byte*)a + 20) = 0;
		if (_Capacity == 0U)
		{
			return false;
		}
		// A capacity above RecordsMaxSize calls ThrowRecordsLengthError and leaves the pointers zero.
		if (RecordsMaxSize(a) < _Capacity)
		{
			ThrowRecordsLengthError();
		}
		else
		{
			*(int*)((byte*)a + 12) = (int)AllocateInterfaceArray((RangeHolder*)((byte*)a + 8), _Capacity);
			*(int*)((byte*)a + 16) = *(int*)((byte*)a + 12);
			*(int*)((byte*)a + 20) = *(int*)((byte*)a + 12) + (int)_Capacity * 28;
		}
		return true;
	}

	/// <summary>
	/// Destroys the live records, then frees the block with a count of the byte span divided by 28.
	/// It zeroes all three pointers either way.
	/// </summary>
	internal unsafe static void RecordsTidy(RecordList* a)
	{
		if (*(int*)((byte*)a + 12) != 0)
		{
			DestroyRecords(a, (SUSBInterfaceDescriptor*)*(int*)((byte*)a + 12), (SUSBInterfaceDescriptor*)*(int*)((byte*)a + 16));
			DeallocateRecords((RangeHolder*)((byte*)a + 8), (SUSBInterfaceDescriptor*)*(int*)((byte*)a + 12), (uint)((*(int*)((byte*)a + 20) - *(int*)((byte*)a + 12)) / 28));
		}
		*(int*)((byte*)a + 12) = 0;
		*(int*)((byte*)a + 16) = 0;
		*(int*)((byte*)a + 20) = 0;
	}

	[SpecialName]
	internal unsafe static RangeHolder* AssignRangeHolder(RangeHolder* a, RangeHolder* p)
	{
		return a;
	}

	internal unsafe static uint RecordsMaxSize(RecordList* a)
	{
		return RangeHolderMaxSize((RangeHolder*)((byte*)a + 8));
	}

	internal unsafe static void DestroyRecords(RecordList* a, SUSBInterfaceDescriptor* _First, SUSBInterfaceDescriptor* _Last)
	{
		DestroyInterfaceRange(_First, _Last, (RangeHolder*)((byte*)a + 8));
	}

	internal unsafe static void DeallocateRecords(RangeHolder* a, SUSBInterfaceDescriptor* _Ptr, uint _Unnamed_parameter2)
	{
		delete(_Ptr);
	}
}
