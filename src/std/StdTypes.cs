using System.Runtime.InteropServices;

namespace std
{
    internal struct CopyHolder
    {
        public static unsafe void CopyAssign(CopyHolder* target, CopyHolder* source)
        {
            Module1.AssignIteratorValue(target, source);
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 28)]
    public struct ElementRecord
    {
        public static unsafe void CopyAssign(ElementRecord* target, ElementRecord* source)
        {
            Module1.AssignString(target, source);
        }

        public static unsafe void Destroy(ElementRecord* target)
        {
            Module1.DisposeString(target);
        }
    }

    internal struct StringHolder
    {
        public static unsafe void CopyAssign(StringHolder* target, StringHolder* source)
        {
            Module1.AssignStringHolder(target, source);
        }
    }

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

    internal struct IndexHolder
    {
        public static unsafe void CopyAssign(IndexHolder* target, IndexHolder* source)
        {
            Module1.AssignIndexHolder(target, source);
        }
    }
}
