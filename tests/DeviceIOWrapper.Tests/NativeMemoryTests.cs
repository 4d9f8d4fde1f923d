/*
 * Tests two native-memory helpers of the library by calling its nonpublic members directly. The
 * helpers are the shared-reference counting in Module1 and the disposal of UnmanagedUnicodeString.
 * Each call goes through Call, which builds a DynamicMethod with pointer parameters retyped as
 * IntPtr, so pointers built with stackalloc can be handed in as boxed IntPtr values.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using DeviceIOWrapper;
using Xunit;

public class NativeMemoryTests
{
    private static readonly Assembly Library = typeof(SNMPRequest).Assembly;

    // Calls a method or constructor of the library that takes pointers (Mono's reflection passes none).
    private static object Call(MethodBase target, params object[] arguments)
    {
        // Pointer parameters become IntPtr so Invoke can take them as boxed values; IL loads both
        // as the same native-sized value when it passes them on.
        Type[] types = Array.ConvertAll(target.GetParameters(), p => p.ParameterType.IsPointer ? typeof(IntPtr) : p.ParameterType);
        // Owning the method by the library's module and skipping visibility lets the IL reach
        // internal types and nonpublic members.
        DynamicMethod call = new DynamicMethod("call", typeof(object), types, Library.ManifestModule, true);
        ILGenerator il = call.GetILGenerator();
        for (short i = 0; i < types.Length; i++)
        {
            il.Emit(OpCodes.Ldarg, i);
        }
        if (target is ConstructorInfo constructor)
        {
            il.Emit(OpCodes.Newobj, constructor);
        }
        else
        {
            il.Emit(OpCodes.Call, (MethodInfo)target);
            // A method's result is dropped and null pushed instead, so Call returns null for
            // methods and the new object only for constructors.
            if (((MethodInfo)target).ReturnType != typeof(void))
            {
                il.Emit(OpCodes.Pop);
            }
            il.Emit(OpCodes.Ldnull);
        }
        il.Emit(OpCodes.Ret);
        return call.Invoke(null, arguments);
    }

    private static MethodInfo Module1(string name)
    {
        return Library.GetType("Module1").GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static);
    }

    [Fact]
    public unsafe void SharedRefCountsUpOnAssignAndDownOnRelease()
    {
        // The counted block keeps its count at offset 4, starting at 1; both 12-byte refs hold a
        // pointer to that block at offset 4.
        byte* counted = stackalloc byte[8];
        *(int*)(counted + 4) = 1;
        byte* other = stackalloc byte[12];
        *(int*)other = 0;
        *(byte**)(other + 4) = counted;
        byte* copy = stackalloc byte[12];
        *(int*)copy = 0;
        *(byte**)(copy + 4) = counted;

        Call(Module1("AssignSharedRef"), (IntPtr)copy, (IntPtr)other);
        Assert.Equal(2, *(int*)(counted + 4));
        // After the assign the count is 2, so each of the two releases takes one off: 2 to 1 to 0.
        Call(Module1("ReleaseSharedRef"), (IntPtr)copy);
        Call(Module1("ReleaseSharedRef"), (IntPtr)other);
        Assert.Equal(0, *(int*)(counted + 4));
    }

    [Fact]
    public unsafe void UnmanagedUnicodeStringMayBeDisposedTwice()
    {
        char* text = null;
        ConstructorInfo constructor = Library.GetType("msclr.interop.UnmanagedUnicodeString").GetConstructors()[0];
        // The constructor writes the address of its unmanaged copy of the string into text through
        // the pointer passed first.
        IDisposable unmanaged = (IDisposable)Call(constructor, (IntPtr)(&text), "USB001");
        Assert.Equal("USB001", new string(text));
        unmanaged.Dispose();
        unmanaged.Dispose();
        // Disposing a second time must not fail, and afterwards the private handle _ip reads as
        // zero.
        Assert.Equal(IntPtr.Zero, constructor.DeclaringType.GetField("_ip", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(unmanaged));
    }
}
