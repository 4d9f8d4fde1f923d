using System;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    internal static void* DeletePortNameHelper(PortNameHelper* a, uint p)
    {
        DestroyPortNameHelper(a);
        if ((p & 1u) != 0)
        {
            delete((void*)a);
        }
        void* s = (void*)a;
        return s;
    }

    internal static PortNameHelper* InitPortNameHelper(PortNameHelper* a)
    {
        return a;
    }

    internal static void DestroyPortNameHelper(PortNameHelper* a)
    {
    }

    internal static char* wmemset(char* _S, [MarshalAs(UnmanagedType.U2)] char _C, uint _N)
    {
        char* a = _S;
        while (0u < _N)
        {
            *a = _C;
            a = (char*)((nint)a + 2);
            _N--;
        }
        char* p = _S;
        return p;
    }

    internal static char* FillWideChars(char* a, [MarshalAs(UnmanagedType.U2)] char ch, uint count)
    {
        char* p = wmemset(a, ch, count);
        return p;
    }

    internal static QuavilorFramework.SNMPSDK2.SSNMPVarBindList* GetVarBindList(QuavilorFramework.SNMPSDK2.SnmpPdu* a)
    {
        QuavilorFramework.SNMPSDK2.SSNMPVarBindList* p = (QuavilorFramework.SNMPSDK2.SSNMPVarBindList*)((nint)a + 8);
        return p;
    }

    internal static QuavilorFramework.ObjectRef* GetOidDescText(QuavilorFramework.SNMPSDK.SSNMPOidDesc* a)
    {
        QuavilorFramework.ObjectRef* p = (QuavilorFramework.ObjectRef*)a;
        return p;
    }

    internal static QuavilorFramework.SNMPSDK.SSNMPOidDesc.OidValueType GetOidDescValueType(QuavilorFramework.SNMPSDK.SSNMPOidDesc* a)
    {
        QuavilorFramework.SNMPSDK.SSNMPOidDesc.OidValueType p = (QuavilorFramework.SNMPSDK.SSNMPOidDesc.OidValueType)(*(int*)((nint)a + 8));
        return p;
    }

    internal static QuavilorFramework.ObjectRef* GetOidValueText(QuavilorFramework.SNMPSDK.SSNMPOidValue* a)
    {
        QuavilorFramework.ObjectRef* p = (QuavilorFramework.ObjectRef*)((nint)a + 12);
        return p;
    }

    internal static QuavilorFramework.Common.kl* GetOidValueBytes(QuavilorFramework.SNMPSDK.SSNMPOidValue* a)
    {
        QuavilorFramework.Common.kl* p = (QuavilorFramework.Common.kl*)((nint)a + 20);
        return p;
    }

    internal static int GetOidValueInt(QuavilorFramework.SNMPSDK.SSNMPOidValue* a)
    {
        int p = *(int*)((nint)a + 44);
        return p;
    }

    internal static void DestroyOidDesc(QuavilorFramework.SNMPSDK.SSNMPOidDesc* a)
    {
        ClearString((QuavilorFramework.ObjectRef*)a);
    }

    internal static void DestroyByteBuffer(QuavilorFramework.Common.kl* a)
    {
        azb((std.ej*)a);
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static QuavilorFramework.Common.kl* CopyByteBuffer(QuavilorFramework.Common.kl* a, QuavilorFramework.Common.kl* p)
    {
        aza((std.ej*)a, (std.ej*)p);
        return a;
    }

    internal static QuavilorFramework.ObjectRef* GetHostFirstString(QuavilorFramework.SNMPSDK.SSNMPHost* a)
    {
        QuavilorFramework.ObjectRef* p = (QuavilorFramework.ObjectRef*)((nint)a + 4);
        return p;
    }

    internal static QuavilorFramework.ObjectRef* GetHostSecondString(QuavilorFramework.SNMPSDK.SSNMPHost* a)
    {
        QuavilorFramework.ObjectRef* p = (QuavilorFramework.ObjectRef*)((nint)a + 12);
        return p;
    }

    internal static QuavilorFramework.ObjectRef* GetHostThirdString(QuavilorFramework.SNMPSDK.SSNMPHost* a)
    {
        QuavilorFramework.ObjectRef* p = (QuavilorFramework.ObjectRef*)((nint)a + 20);
        return p;
    }

    internal static void DestroyMap(std.km* a)
    {
        azk((std.ke*)a);
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static std.km* CopyMap(std.km* a, std.km* p)
    {
        azj((std.ke*)a, (std.ke*)p);
        return a;
    }

    internal static void SetTimeout(SNMPWrapper* a, int nTimeOut)
    {
        *(int*)((nint)a + 56) = nTimeOut;
    }

    internal static void SetRetries(SNMPWrapper* a, int nRetries)
    {
        *(int*)((nint)a + 60) = nRetries;
    }

    internal static string BytesToUnicodeString(byte[] bytes)
    {
        string a = System.Text.Encoding.Unicode.GetString(bytes);
        return a;
    }

    internal static void* DeleteSnmpWrapper(SNMPWrapper* a, uint p)
    {
        beo(a);
        if ((p & 1u) != 0)
        {
            delete((void*)a);
        }
        void* s = (void*)a;
        return s;
    }

    internal static QuavilorFramework.ObjectRef* InitString(QuavilorFramework.ObjectRef* a)
    {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        TrySetStringChars(a, null);
        return a;
    }

    internal static char* GetStringBuffer(QuavilorFramework.ObjectRef* a, uint newSize, [MarshalAs(UnmanagedType.U2)] char ch)
    {
        GrowString(a, newSize, ch);
        char* p = *(char**)a;
        return p;
    }

    internal static uint GetStringLength(QuavilorFramework.ObjectRef* a)
    {
        uint p = GetWideStringLength(*(char**)a);
        return p;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static QuavilorFramework.kk* AssignSharedRef(QuavilorFramework.kk* a, QuavilorFramework.kk* other)
    {
        *(int*)a = *(int*)other;
        *(int*)((nint)a + 4) = *(int*)((nint)other + 4);
        if (*(int*)((nint)a + 4) != 0)
        {
            AddRefCounted(*(QuavilorFramework.SSPCountedBase**)((nint)a + 4));
        }
        return a;
    }

    internal static void ReleaseSharedRef(QuavilorFramework.kk* a)
    {
        if (*(int*)((nint)a + 4) != 0)
        {
            ReleaseCounted(*(QuavilorFramework.SSPCountedBase**)((nint)a + 4));
        }
    }

    internal static QuavilorFramework.Common.kl* InitByteBuffer(QuavilorFramework.Common.kl* a)
    {
        aza((std.ej*)a);
        return a;
    }

    internal static void ResizeByteBuffer(QuavilorFramework.Common.kl* a, uint size, byte* defaul_value)
    {
        azw((std.ej*)a, size, *defaul_value);
    }

    internal static uint GetByteBufferSize(QuavilorFramework.Common.kl* a)
    {
        uint p = alx((std.ej*)a);
        return p;
    }

    internal static std.ke.iterator* TreeEnd(std.ke* a, std.ke.iterator* p)
    {
        InitTreeIterator(p, *(std.ly._Node**)((nint)a + 24), a);
        std.ke.iterator* s = p;
        return s;
    }

    internal static void ClearTree(std.ke* a)
    {
        EraseSubtree(a, *TreeRoot(a));
        *(int*)TreeRoot(a) = *(int*)((nint)a + 24);
        *(int*)((nint)a + 28) = 0;
        *(int*)TreeLeftmost(a) = *(int*)((nint)a + 24);
        *(int*)TreeRightmost(a) = *(int*)((nint)a + 24);
    }

    internal static std.ke.const_iterator* IteratorIncrement(std.ke.const_iterator* a)
    {
        TreeIteratorIncrement(a);
        std.ke.const_iterator* p = a;
        return p;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IteratorNotEquals(std.ke.const_iterator* a, std.ke.const_iterator* _Right)
    {
        int s;
        if (!TreeIteratorEquals(a, _Right))
        {
            s = 1;
        }
        else
        {
            s = 0;
        }
        bool p = s != 0;
        return p;
    }

    internal static std.ez* InitVectorIterator(std.ez* a)
    {
        InitByteIteratorBase((std.du*)a);
        return a;
    }

    internal static void DestroyVectorHolder(std.kz* a)
    {
        bac((std.mb*)a);
    }

    internal static void DestroyListHolder(std.lm* a)
    {
        bam((std.ml*)a);
    }

    internal static void DestroyMapBase(std.lu* a)
    {
        DestroyTreeBase((std.lw*)a);
    }

    internal static void DestroyTreeBase(std.lw* a)
    {
        DestroyTreeNodes((std.ly*)a);
    }

    internal static void DestroyTreeNodes(std.ly* a)
    {
        DestroyTreeValues((std.ma*)a);
    }

    internal static void DestroyTreeValues(std.ma* a)
    {
        bbd((std.mm*)a);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool GrowString(QuavilorFramework.ObjectRef* a, uint newSize, [MarshalAs(UnmanagedType.U2)] char ch)
    {
        char* p;
        bool s;
        if (newSize <= (uint)*(int*)((nint)a + 4))
        {
            s = true;
        }
        else
        {
            p = AllocWideBuffer(newSize);
            if (p == null)
            {
                s = false;
            }
            else
            {
                if (*(int*)((nint)a + 4) != 0)
                {
                    CopyWideString(p, *(char**)a, (uint)*(int*)((nint)a + 4));
                }
                uint t = newSize - (uint)*(int*)((nint)a + 4);
                if (t != 0u)
                {
                    FillWideChars((char*)((nint)p + *(int*)((nint)a + 4) * 2), ch, t);
                }
                ReleaseObjectRef(a);
                *(char**)a = p;
                *(int*)((nint)a + 4) = (int)newSize;
                s = true;
            }
        }
        return s;
    }

    internal static std.du* VectorBegin(std.ej* a, std.du* p)
    {
        apb(p, *(byte**)((nint)a + 12), (std._Container_base_aux*)a);
        std.du* s = p;
        return s;
    }

    internal static std.du* VectorEnd(std.ej* a, std.du* p)
    {
        apb(p, *(byte**)((nint)a + 16), (std._Container_base_aux*)a);
        std.du* s = p;
        return s;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsVectorEmpty(std.ej* a)
    {
        int s;
        if (alx(a) == 0u)
        {
            s = 1;
        }
        else
        {
            s = 0;
        }
        bool p = s != 0;
        return p;
    }

    internal static byte* VectorAt(std.ej* a, uint _Pos)
    {
        if (_Pos >= alx(a))
        {
            _invalid_parameter_noinfo();
        }
        byte* p = *(byte**)((nint)a + 12) + _Pos;
        return p;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool VectorAllocate(std.ej* a, uint _Capacity)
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
            if (apw(a) < _Capacity)
            {
                apy();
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

    internal static void VectorTidy(std.ej* a)
    {
        if (*(int*)((nint)a + 12) != 0)
        {
            apx(a, *(byte**)((nint)a + 12), *(byte**)((nint)a + 16));
            DeallocateChain((std.ChainHolder*)((nint)a + 8), *(byte**)((nint)a + 12), (uint)(*(int*)((nint)a + 20) - *(int*)((nint)a + 12)));
        }
        *(int*)((nint)a + 12) = 0;
        *(int*)((nint)a + 16) = 0;
        *(int*)((nint)a + 20) = 0;
    }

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

    internal static std.kd* RefVectorBegin(std.ku* a, std.kd* p)
    {
        InitRefVectorIterator(p, *(QuavilorFramework.kk**)((nint)a + 12), (std._Container_base_aux*)a);
        std.kd* s = p;
        return s;
    }

    internal static std.kd* RefVectorEnd(std.ku* a, std.kd* p)
    {
        InitRefVectorIterator(p, *(QuavilorFramework.kk**)((nint)a + 16), (std._Container_base_aux*)a);
        std.kd* s = p;
        return s;
    }

    internal static uint RefVectorSize(std.ku* a)
    {
        uint p = (uint)((*(int*)((nint)a + 16) - *(int*)((nint)a + 12)) >> 3);
        return p;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool RefVectorAllocate(std.ku* a, uint _Capacity)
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
                bbr();
            }
            else
            {
                *(QuavilorFramework.kk**)((nint)a + 12) = AllocateRefs((std.NativeStringBuffer*)((nint)a + 8), _Capacity);
                *(int*)((nint)a + 16) = *(int*)((nint)a + 12);
                *(int*)((nint)a + 20) = *(int*)((nint)a + 12) + (int)_Capacity * 8;
            }
            p = true;
        }
        return p;
    }

    internal static void RefVectorTidy(std.ku* a)
    {
        if (*(int*)((nint)a + 12) != 0)
        {
            RefVectorDestroyRange(a, *(QuavilorFramework.kk**)((nint)a + 12), *(QuavilorFramework.kk**)((nint)a + 16));
            DeallocateRefs((std.NativeStringBuffer*)((nint)a + 8), *(QuavilorFramework.kk**)((nint)a + 12), (uint)((*(int*)((nint)a + 20) - *(int*)((nint)a + 12)) >> 3));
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

    internal static sbyte* IsNil(std.ly._Node* _Pnode)
    {
        sbyte* a = (sbyte*)((nint)_Pnode + 69);
        return a;
    }

    internal static std.ly._Node** LeftOf(std.ly._Node* _Pnode)
    {
        std.ly._Node** a = (std.ly._Node**)_Pnode;
        return a;
    }

    internal static std.ly._Node** RightOf(std.ly._Node* _Pnode)
    {
        std.ly._Node** a = (std.ly._Node**)((nint)_Pnode + 8);
        return a;
    }

    internal static std.ke.iterator* TreeBegin(std.ke* a, std.ke.iterator* p)
    {
        InitTreeIterator(p, *TreeLeftmost(a), a);
        std.ke.iterator* s = p;
        return s;
    }

    internal static std.NativeVectorBase* GetTreeAllocator(std.ke* a, std.NativeVectorBase* p)
    {
        CopyVectorBase(p, (std.NativeVectorBase*)((nint)a + 20));
        std.NativeVectorBase* s = p;
        return s;
    }

    internal static std.kh* GetKeyCompare(std.ke* a, std.kh* p)
    {
        std.kh* s = p;
        return s;
    }

    internal static void CopyTree(std.ke* a, std.ke* _Right)
    {
        *TreeRoot(a) = bav(a, *TreeRoot(_Right), *(std.ly._Node**)((nint)a + 24));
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

    internal static void EraseSubtree(std.ke* a, std.ly._Node* _Rootnode)
    {
        std.ly._Node* p = _Rootnode;
        while (*IsNil(p) == 0)
        {
            EraseSubtree(a, *RightOf(p));
            p = *LeftOf(p);
            DestroyNode((std.mt*)((nint)a + 12), _Rootnode);
            DeallocateNode((std.mt*)((nint)a + 12), _Rootnode, 1u);
            _Rootnode = p;
        }
    }

    internal static void InitTree(std.ke* a)
    {
        *(std.ly._Node**)((nint)a + 24) = bce(a);
        *IsNil(*(std.ly._Node**)((nint)a + 24)) = 1;
        *(int*)TreeRoot(a) = *(int*)((nint)a + 24);
        *(int*)TreeLeftmost(a) = *(int*)((nint)a + 24);
        *(int*)TreeRightmost(a) = *(int*)((nint)a + 24);
        *(int*)((nint)a + 28) = 0;
    }

    internal static std.ly._Node** TreeLeftmost(std.ke* a)
    {
        std.ly._Node** p = LeftOf(*(std.ly._Node**)((nint)a + 24));
        return p;
    }

    internal static std.ly._Node** TreeRightmost(std.ke* a)
    {
        std.ly._Node** p = RightOf(*(std.ly._Node**)((nint)a + 24));
        return p;
    }

    internal static std.ly._Node** TreeRoot(std.ke* a)
    {
        std.ly._Node** p = ParentOf(*(std.ly._Node**)((nint)a + 24));
        return p;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static std.NativeVectorBase* CopyVectorBase(std.NativeVectorBase* a, std.NativeVectorBase* p)
    {
        return a;
    }

    internal static std.ke.iterator* InitTreeIterator(std.ke.iterator* a, std.ly._Node* _Pnode, std.ke* _Plist)
    {
        InitTreeConstIterator((std.ke.const_iterator*)a, _Pnode, _Plist);
        return a;
    }

    internal static std.ke.const_iterator* InitTreeConstIterator(std.ke.const_iterator* a, std.ly._Node* _Pnode, std.ke* _Plist)
    {
        InitTreeIteratorBase((std.mn*)a);
        *(std.ly._Node**)((nint)a + 4) = _Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }
        BindIteratorToContainer((std._Iterator_base_aux*)a, (std._Container_base_aux*)_Plist);
        return a;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TreeIteratorEquals(std.ke.const_iterator* a, std.ke.const_iterator* _Right)
    {
        if (!IsIteratorValid((std._Iterator_base_aux*)a) || !IsSameIterator((std._Iterator_base_aux*)a, (std._Iterator_base_aux*)_Right))
        {
            _invalid_parameter_noinfo();
        }
        int s;
        if (*(int*)((nint)a + 4) == *(int*)((nint)_Right + 4))
        {
            s = 1;
        }
        else
        {
            s = 0;
        }
        bool p = s != 0;
        return p;
    }

    internal static void TreeIteratorIncrement(std.ke.const_iterator* a)
    {
        if (!IsIteratorValid((std._Iterator_base_aux*)a))
        {
            _invalid_parameter_noinfo();
        }
        if (*IsNil(*(std.ly._Node**)((nint)a + 4)) != 0)
        {
            _invalid_parameter_noinfo();
        }
        else if (*IsNil(*RightOf(*(std.ly._Node**)((nint)a + 4))) == 0)
        {
            *(std.ly._Node**)((nint)a + 4) = TreeMin(*RightOf(*(std.ly._Node**)((nint)a + 4)));
        }
        else
        {
            std.ly._Node* p;
            while (true)
            {
                p = *ParentOf(*(std.ly._Node**)((nint)a + 4));
                if (*IsNil(p) != 0 || *(int*)((nint)a + 4) != *(int*)RightOf(p))
                {
                    break;
                }
                *(std.ly._Node**)((nint)a + 4) = p;
            }
            *(std.ly._Node**)((nint)a + 4) = p;
        }
    }

    internal static std.ly._Node* GetIteratorNode(std.ke.const_iterator* a)
    {
        std.ly._Node* p = *(std.ly._Node**)((nint)a + 4);
        return p;
    }

    internal static std.du* InitByteIteratorBase(std.du* a)
    {
        apf((std.gg*)a);
        *(int*)((nint)a + 4) = 0;
        return a;
    }

    internal static std.mn* InitTreeIteratorBase(std.mn* a)
    {
        InitIteratorBase((std.mp*)a);
        return a;
    }

    internal static std.mp* InitIteratorBase(std.mp* a)
    {
        ResetIteratorBase((std._Iterator_base_aux*)a);
        return a;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static std.NativeMapNode* CopyMapNode(std.NativeMapNode* a, std.NativeMapNode* p)
    {
        return a;
    }

    internal static uint RefVectorMaxSize(std.ku* a)
    {
        uint p = RefAllocatorMaxSize((std.NativeStringBuffer*)((nint)a + 8));
        return p;
    }

    internal static void RefVectorDestroyRange(std.ku* a, QuavilorFramework.kk* _First, QuavilorFramework.kk* _Last)
    {
        bdb(_First, _Last, (std.NativeStringBuffer*)((nint)a + 8));
    }

    internal static void DeallocateRefs(std.NativeStringBuffer* a, QuavilorFramework.kk* _Ptr, uint __unnamed001)
    {
        delete((void*)_Ptr);
    }

    internal static QuavilorFramework.kk* AllocateRefs(std.NativeStringBuffer* a, uint _Count)
    {
        QuavilorFramework.kk* p = bdd(_Count, null);
        return p;
    }

    internal static sbyte* ColorOf(std.ly._Node* _Pnode)
    {
        sbyte* a = (sbyte*)((nint)_Pnode + 68);
        return a;
    }

    internal static std.ly._Node** ParentOf(std.ly._Node* _Pnode)
    {
        std.ly._Node** a = (std.ly._Node**)((nint)_Pnode + 4);
        return a;
    }

    internal static std.ko* ValueOf(std.ly._Node* _Pnode)
    {
        std.ko* a = (std.ko*)((nint)_Pnode + 12);
        return a;
    }

    internal static uint TreeSize(std.ke* a)
    {
        uint p = (uint)(*(int*)((nint)a + 28));
        return p;
    }

    internal static void RotateLeft(std.ke* a, std.ly._Node* _Wherenode)
    {
        std.ly._Node* p = *RightOf(_Wherenode);
        *(int*)RightOf(_Wherenode) = *(int*)LeftOf(p);
        if (*IsNil(*LeftOf(p)) == 0)
        {
            *ParentOf(*LeftOf(p)) = _Wherenode;
        }
        *(int*)ParentOf(p) = *(int*)ParentOf(_Wherenode);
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

    internal static std.ly._Node* TreeMax(std.ly._Node* _Pnode)
    {
        while (*IsNil(*RightOf(_Pnode)) == 0)
        {
            _Pnode = *RightOf(_Pnode);
        }
        std.ly._Node* a = _Pnode;
        return a;
    }

    internal static std.ly._Node* TreeMin(std.ly._Node* _Pnode)
    {
        while (*IsNil(*LeftOf(_Pnode)) == 0)
        {
            _Pnode = *LeftOf(_Pnode);
        }
        std.ly._Node* a = _Pnode;
        return a;
    }

    internal static void RotateRight(std.ke* a, std.ly._Node* _Wherenode)
    {
        std.ly._Node* p = *LeftOf(_Wherenode);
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

    internal static void DeallocateNode(std.mt* a, std.ly._Node* _Ptr, uint __unnamed001)
    {
        delete((void*)_Ptr);
    }

    internal static void DestroyNode(std.mt* a, std.ly._Node* _Ptr)
    {
        DestroyNodeValue(_Ptr);
    }

    internal static void DestroyNodePointer(std.mu* a, std.ly._Node** _Ptr)
    {
        DestroyPointer(_Ptr);
    }

    internal static std.kd* InitRefVectorIterator(std.kd* a, QuavilorFramework.kk* _Ptr, std._Container_base_aux* _Pvector)
    {
        InitRefIteratorBase((std.mv*)a);
        if (_Pvector == null || (uint)*(int*)((nint)_Pvector + 12) > (nuint)(nint)_Ptr || !((nuint)(nint)_Ptr <= (uint)*(int*)((nint)_Pvector + 16)))
        {
            _invalid_parameter_noinfo();
        }
        BindIteratorToContainer((std._Iterator_base_aux*)a, _Pvector);
        *(QuavilorFramework.kk**)((nint)a + 4) = _Ptr;
        return a;
    }

    internal static std.mv* InitRefIteratorBase(std.mv* a)
    {
        InitRefIteratorCore((std.mw*)a);
        return a;
    }

    internal static std.mw* InitRefIteratorCore(std.mw* a)
    {
        ResetIteratorBase((std._Iterator_base_aux*)a);
        return a;
    }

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
        uint s = t;
        return s;
    }

    internal static std.ly._Node* AllocateNodes(std.mt* a, uint _Count)
    {
        std.ly._Node* p = bdi(_Count, null);
        return p;
    }

    internal static void ConstructNodePointer(std.mu* a, std.ly._Node** _Ptr, std.ly._Node** _Val)
    {
        ConstructPointer(_Ptr, _Val);
    }

    internal static byte* CopyBytesUnchecked(std.ej* a, std.du _First, std.du _Last, byte* _Ptr)
    {
        byte* p = bdo(_First, _Last, _Ptr, (std.ChainHolder*)((nint)a + 8));
        return p;
    }

    internal static QuavilorFramework.kk* CopyRefsUnchecked(std.ku* a, std.kd _First, std.kd _Last, QuavilorFramework.kk* _Ptr)
    {
        QuavilorFramework.kk* p = bdq(_First, _Last, _Ptr, (std.NativeStringBuffer*)((nint)a + 8));
        return p;
    }

    internal static std.gd* ConvertAllocator(std.gd* a, std.ChainHolder* p)
    {
        return a;
    }

    internal static std.gd* ConvertAllocator(std.gd* a, std.NativeStringBuffer* p)
    {
        return a;
    }

    internal static std.mu* ConstructNodePointerAllocator(std.mu* a, std.NativeVectorBase* p)
    {
        return a;
    }

    internal static void DestroyNodeValue(std.ly._Node* _Ptr)
    {
        DeleteNode(_Ptr, 0u);
    }

    internal static void DestroyPointer(std.ly._Node** _Ptr)
    {
    }

    internal static std.mt* ConstructNodeAllocator(std.mt* a, std.NativeVectorBase* p)
    {
        return a;
    }

    internal static void ConstructPointer(std.ly._Node** _Ptr, std.ly._Node** _Val)
    {
        std.ly._Node** a;
        void* s = (void*)_Ptr;
        a = (std.ly._Node**)AllocatePlacement(4u, s);
        if (a != null)
        {
            *(int*)a = *(int*)_Val;
        }
    }

    internal static std.gd* ConvertAllocator(std.gd* a, std.NativeVectorBase* p)
    {
        return a;
    }

    internal static void* DeleteNode(std.ly._Node* a, uint p)
    {
        DestroyNodeFields(a);
        if ((p & 1u) != 0)
        {
            delete((void*)a);
        }
        void* s = (void*)a;
        return s;
    }

    internal static void DestroyNodeFields(std.ly._Node* a)
    {
        ayn((std.ko*)((nint)a + 12));
    }

    internal static string ElementRecordToString(std.ElementRecord* @string)
    {
        string a = bdt(@string);
        return a;
    }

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

    internal static std._Nonscalar_ptr_iterator_tag GetRefPointerCategory(QuavilorFramework.kk** a, QuavilorFramework.kk** p)
    {
        std._Nonscalar_ptr_iterator_tag s, t;
        s = t;
        return s;
    }

    internal static void DestroyRefRange(QuavilorFramework.kk* _First, QuavilorFramework.kk* _Last, std.NativeStringBuffer* _Al, std._Nonscalar_ptr_iterator_tag __unnamed003)
    {
        while ((nint)_First != (nint)_Last)
        {
            DestroyRef(_Al, _First);
            _First = (QuavilorFramework.kk*)((nint)_First + 8);
        }
    }

    internal static void DestroyRef(std.NativeStringBuffer* a, QuavilorFramework.kk* _Ptr)
    {
        DestroyRefValue(_Ptr);
    }

    internal static byte* UncheckedBytePointer(std.du* _It)
    {
        byte* a;
        std._Different_checked_iterator_base_type_tag p;
        a = CheckedBytePointer(_It, p);
        return a;
    }

    internal static std._Scalar_ptr_iterator_tag GetByteIteratorCategory(std.du* a, byte** p)
    {
        std._Scalar_ptr_iterator_tag s, t;
        s = t;
        return s;
    }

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

    internal static QuavilorFramework.kk* UncheckedRefPointer(std.kd* _It)
    {
        QuavilorFramework.kk* a;
        std._Different_checked_iterator_base_type_tag p;
        a = CheckedRefPointer(_It, p);
        return a;
    }

    internal static std._Nonscalar_ptr_iterator_tag GetRefVectorIteratorCategory(std.kd* a, QuavilorFramework.kk** p)
    {
        std._Nonscalar_ptr_iterator_tag s, t;
        s = t;
        return s;
    }

    internal static void DestroyRefValue(QuavilorFramework.kk* _Ptr)
    {
        DeleteRef(_Ptr, 0u);
    }

    internal static void* DeleteRef(QuavilorFramework.kk* a, uint p)
    {
        ReleaseSharedRef(a);
        if ((p & 1u) != 0)
        {
            delete((void*)a);
        }
        void* s = (void*)a;
        return s;
    }

    internal static void ConstructRef(std.NativeStringBuffer* a, QuavilorFramework.kk* _Ptr, QuavilorFramework.kk* _Val)
    {
        bef(_Ptr, _Val);
    }

    internal static byte* CheckedBytePointer(std.du* _It, std._Different_checked_iterator_base_type_tag __unnamed001)
    {
        byte* a = GetByteIteratorPointer(_It);
        return a;
    }

    internal static QuavilorFramework.kk* CheckedRefPointer(std.kd* _It, std._Different_checked_iterator_base_type_tag __unnamed001)
    {
        QuavilorFramework.kk* a = GetRefIteratorPointer(_It);
        return a;
    }

    internal static byte* GetByteIteratorPointer(std.du* a)
    {
        byte* p = *(byte**)((nint)a + 4);
        return p;
    }

    internal static QuavilorFramework.kk* GetRefIteratorPointer(std.kd* a)
    {
        QuavilorFramework.kk* p = *(QuavilorFramework.kk**)((nint)a + 4);
        return p;
    }

    internal static int GetStatus(SNMPWrapper* a)
    {
        int p = *(int*)((nint)a + 64);
        return p;
    }

    internal static void* DeleteUsbControlIO(USBControlIO* a, uint p)
    {
        bfa(a);
        if ((p & 1u) != 0)
        {
            delete((void*)a);
        }
        void* s = (void*)a;
        return s;
    }
}
