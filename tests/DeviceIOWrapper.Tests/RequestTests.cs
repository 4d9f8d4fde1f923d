/*
 * Checks the request wrappers from outside their managed interface. SNMP settings are read
 * straight from the wrapped native object at fixed byte offsets. USB control requests must
 * initialize only on ports listed in the file named by DEVICEIO_USB_PORTS. Each wrapper is also
 * disposed twice to show a second Dispose is harmless.
 */
using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using DeviceIOWrapper;
using Xunit;

public class RequestTests
{
    // Reads the request's private native pointer (Mono's FieldInfo.GetValue fails on pointers).
    private static unsafe int* NativeField(object request, string name, int offset)
    {
        // The field's pointer value is loaded by a DynamicMethod owned by the request's type, with
        // visibility checks skipped. The value is returned as an IntPtr and the byte offset is
        // added to it.
        FieldInfo field = request.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
        DynamicMethod read = new DynamicMethod("read", typeof(IntPtr), new[] { typeof(object) }, request.GetType(), true);
        ILGenerator il = read.GetILGenerator();
        il.Emit(OpCodes.Ldarg_0);
        il.Emit(OpCodes.Ldfld, field);
        il.Emit(OpCodes.Ret);
        IntPtr native = (IntPtr)read.Invoke(null, new[] { request });
        return (int*)((byte*)native + offset);
    }

    [Fact]
    public unsafe void SNMPRequestKeepsItsSettingsInItsNativeObject()
    {
        SNMPRequest request = new SNMPRequest();
        request.SetTimeout(3000);
        request.SetRetries(2);
        // Timeout and retries sit as ints at offsets 56 and 60 of the native object, and the
        // response status at 64.
        Assert.Equal(3000, *NativeField(request, "m_pSNMPWrapper", 56));
        Assert.Equal(2, *NativeField(request, "m_pSNMPWrapper", 60));
        *NativeField(request, "m_pSNMPWrapper", 64) = 5;
        Assert.Equal(5, request.GetResponseStatus());
        request.Dispose();
        request.Dispose();
    }

    [Fact]
    public void USBRequestGivesItsPortNameAndMayBeDisposedTwice()
    {
        using (USBRequest control = new USBRequest("USB001", CommunicationType.CommunicationType_EP0, BULK_USB_INTERFACE.QUAVILOR_FRAMEWORK))
        using (USBRequest bulk = new USBRequest("USB002", CommunicationType.CommunicationType_Bulk, BULK_USB_INTERFACE.DEVICE_MONITOR))
        {
            Assert.Equal("USB001", control.GetPortName());
            Assert.Equal("USB002", bulk.GetPortName());
            // Disposing inside the using blocks means each request is disposed twice.
            control.Dispose();
            bulk.Dispose();
        }
        USBBulkRequest bulkRequest = new USBBulkRequest(BULK_USB_INTERFACE.QUAVILOR_FRAMEWORK);
        bulkRequest.Dispose();
        bulkRequest.Dispose();
    }

    [Fact]
    public unsafe void USBControlRequestInitializesOnAnAttachedPortOnly()
    {
        string ports = Path.GetTempFileName();
        // USBPort.Open matches whole trimmed lines, so USB003 opens and USB002, absent from the
        // file, does not.
        File.WriteAllText(ports, "USB001\nUSB003\n");
        Environment.SetEnvironmentVariable("DEVICEIO_USB_PORTS", ports);
        try
        {
            using (USBControlRequest attached = new USBControlRequest("USB003"))
            using (USBControlRequest unknown = new USBControlRequest("USB002"))
            {
                Assert.True(attached.Initialize());
                Assert.False(unknown.Initialize());
                attached.Dispose();
                // Dispose must clear the native control pointer to null.
                Assert.True(NativeField(attached, "m_pUSBControlIO", 0) == null);
            }
        }
        finally
        {
            // Clearing the variable in finally leaves other tests with no attached ports even when
            // an assertion fails.
            Environment.SetEnvironmentVariable("DEVICEIO_USB_PORTS", null);
            File.Delete(ports);
        }
    }
}
