/*
 * Declares native-layout value types that stand for standard library objects; the structs with
 * methods hand each copy or destroy request to Module1 through raw pointers. Only ElementRecord
 * has a fixed size, and every other struct is empty. Callers reach all of these only through
 * pointers into native memory, so the structs never hold managed data themselves.
 */
using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// Being empty, sizeof(CopyHolder) is 1 byte, so pointer arithmetic on CopyHolder* moves one
    /// byte per step, not one whole native object.
    /// </summary>
    internal struct CopyHolder
    {
        /// <summary>
        /// Both pointers must refer to live native objects; no null or overlap check happens here
        /// before the call goes to Module1.AssignIteratorValue.
        /// </summary>
        public static unsafe void CopyAssign(CopyHolder* target, CopyHolder* source)
        {
            Module1.AssignIteratorValue(target, source);
        }
    }

    /// <summary>
    /// Size = 28 with sequential layout gives this struct 28 bytes even with no fields, so
    /// sizeof(ElementRecord) is 28; for example, p + 2 lands 56 bytes past p, which lets callers
    /// step through native arrays of these records.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 28)]
    public struct ElementRecord
    {
        /// <summary>
        /// Target comes first and source second, and both are passed unchanged to
        /// Module1.AssignString, so swapping them at a call site would overwrite the source.
        /// </summary>
        public static unsafe void CopyAssign(ElementRecord* target, ElementRecord* source)
        {
            Module1.AssignString(target, source);
        }

        /// <summary>
        /// ElementRecord is the only struct in this namespace with a destroy step, and it goes to
        /// Module1.DisposeString.
        /// </summary>
        public static unsafe void Destroy(ElementRecord* target)
        {
            Module1.DisposeString(target);
        }
    }

    /// <summary>
    /// StringHolder through IndexHolder follow the CopyHolder pattern: an empty struct whose single
    /// static method forwards target and source to its own Module1 assign routine.
    /// </summary>
    internal struct StringHolder
    {
        public static unsafe void CopyAssign(StringHolder* target, StringHolder* source)
        {
            Module1.AssignStringHolder(target, source);
        }
    }

    /// <summary>
    /// Like the other holders, it offers a copy method but no destroy method.
    /// </summary>
    internal struct MemoryHolder
    {
        public static unsafe void CopyAssign(MemoryHolder* target, MemoryHolder* source)
        {
            Module1.AssignMemoryHolder(target, source);
        }
    }

    internal struct ArrayHolder
    {
        public static unsafe void CopyAssign(ArrayHolder* target, ArrayHolder* source)
        {
            Module1.AssignArrayHolder(target, source);
        }
    }

    /// <summary>
    /// Although named as an allocator, it is handled like the holders: CopyAssign only forwards to
    /// Module1.AssignEntryAllocator.
    /// </summary>
    internal struct EntryAllocator
    {
        public static unsafe void CopyAssign(EntryAllocator* target, EntryAllocator* source)
        {
            Module1.AssignEntryAllocator(target, source);
        }
    }

    internal struct ChainHolder
    {
        public static unsafe void CopyAssign(ChainHolder* target, ChainHolder* source)
        {
            Module1.AssignChainHolder(target, source);
        }
    }

    internal struct RangeHolder
    {
        public static unsafe void CopyAssign(RangeHolder* target, RangeHolder* source)
        {
            Module1.AssignRangeHolder(target, source);
        }
    }

    /// <summary>
    /// This is the last copyable holder; like the others it declares no fields, so its CopyAssign
    /// reads or writes nothing on the C# side.
    /// </summary>
    internal struct IndexHolder
    {
        public static unsafe void CopyAssign(IndexHolder* target, IndexHolder* source)
        {
            Module1.AssignIndexHolder(target, source);
        }
    }

    // The standard library's containers, iterators, allocators and tags that Module1 works on.
    // Module1 reads and writes them by offset, so they declare no fields.
    internal struct _Aux_cont { }
    internal struct _Container_base_aux { }
    internal struct _Different_checked_iterator_base_type_tag { }
    internal struct _Fac_node { }
    internal struct _Iterator_base_aux { }
    internal struct _Iterator_base_secure { }
    internal struct _Nonscalar_ptr_iterator_tag { }
    internal struct _Range_checked_iterator_tag { }
    internal struct _Scalar_ptr_iterator_tag { }
    internal struct _Swap_move_tag { }
    internal struct _Unchanged_checked_iterator_base_type_tag { }
    internal struct _Undefined_move_tag { }
    internal struct forward_iterator_tag { }
    internal struct random_access_iterator_tag { }
    /// <summary>
    /// logic_error and runtime_error are structs here, not exceptions, so they cannot be thrown or
    /// caught in C#; they only name native objects.
    /// </summary>
    internal struct logic_error { }
    internal struct runtime_error { }
    internal struct ErrorMessageBase { }
    internal struct ContainerIteratorBase { }
    internal struct IteratorNode { }
    internal struct IteratorNodeBase { }
    internal struct ElementBase { }
    internal struct ValueHolder { }
    internal struct NativeMapNode { }
    internal struct NativeRefCounter { }
    internal struct NativeStringBuffer { }
    internal struct NativeValueHolder { }
    internal struct NativeVectorBase { }
    internal struct ByteConstIterator { }
    internal struct ByteVector { }
    internal struct ByteIterator { }
    internal struct RebindAllocator { }
    internal struct ByteIteratorBase { }
    internal struct RefVectorIterator { }
    internal struct StringKeyCompare { }
    internal struct StringMap { }
    internal struct StringPair { }
    internal struct RefVector { }
    internal struct VectorHolder { }
    internal struct ListHolder { }
    internal struct StringMapBase { }
    internal struct StringTreeBase { }
    internal struct StringTreeValues { }
    internal struct VectorHolderBase { }
    internal struct ListHolderBase { }
    internal struct StringTreeTraits { }
    internal struct TreeIteratorBase { }
    internal struct TreeIteratorCore { }
    internal struct StringNodeAllocator { }
    internal struct StringNodePointerAllocator { }
    internal struct RefIteratorBase { }
    internal struct RefIteratorCore { }
    internal struct AuxAllocator { }
    internal struct ConstIteratorBase { }
    internal struct ConstIteratorBaseA { }
    internal struct DeviceConstIterator { }
    internal struct DeviceIterator { }
    internal struct DiscoveryResult { }
    internal struct GenericAllocator { }
    internal struct KeyConstIterator { }
    internal struct KeyIterator { }
    internal struct KeyIteratorHolder { }
    internal struct KeyIteratorHolderBase { }
    internal struct KeyVector { }
    internal struct NativeListIterator { }
    internal struct NativeSetNode { }
    internal struct NodeAllocator { }
    internal struct NodeAllocatorBaseA { }
    internal struct NodeAllocatorBaseB { }
    internal struct NodeAllocatorBaseC { }
    internal struct NodeAllocatorBaseD { }
    internal struct NodeAllocatorBaseE { }
    internal struct NodeAllocatorBaseF { }
    internal struct NodeAllocatorBaseG { }
    internal struct NodeAllocatorBaseH { }
    internal struct NodeListReference { }
    internal struct NodePointerAllocator { }
    internal struct NodeValueRef { }
    internal struct ObjectCursor { }
    internal struct ObjectCursorBase { }
    internal struct ObjectCursorBaseA { }
    internal struct ObjectIteratorBase { }
    internal struct ObjectIteratorBaseA { }
    internal struct PairBase { }
    internal struct PairHolder { }
    internal struct PairNode { }
    internal struct PairNodeBase { }
    internal struct RawBuffer { }
    internal struct RawBufferIterator { }
    internal struct RawCursor { }
    internal struct RawCursorBase { }
    internal struct RawCursorBaseA { }
    internal struct RecordCursor { }
    internal struct RecordList { }
    internal struct RecordListBase { }
    internal struct RecordListBaseA { }
    internal struct RootNode { }
    internal struct RootNodeBase { }
    internal struct StringPointerHolder { }
    internal struct StringResult { }
    internal struct CharIteratorBase { }
    /// <summary>
    /// Nested types give pointer types names such as StringTree.iterator and StringTreeNodes._Node,
    /// and each is empty like the rest.
    /// </summary>
    internal struct StringTree { internal struct iterator { } internal struct const_iterator { } }
    internal struct StringTreeNodes { internal struct _Node { } }
    internal struct ValueHolderBase { internal struct iterator { } internal struct const_iterator { } }
    internal struct NodeTree { internal struct _Node { } }
    /// <summary>
    /// locale.facet and StreamBuffer.sentry use the same nesting, and each reports a size of 1 byte
    /// under sizeof.
    /// </summary>
    internal struct locale { internal struct facet { } }
    internal struct StreamBuffer { internal struct sentry { } }
}
