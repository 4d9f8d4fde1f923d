/*
 * Checks that SNMPOIDValueCLR keeps its type in step with the last constructor or setter used. It
 * also checks that the value reads back as set.
 */
using System.Collections.Generic;
using DeviceIOWrapper;
using Xunit;

public class SNMPOIDValueTests
{
    [Fact]
    public void ConstructorsSetNameAndType()
    {
        // A description built from a name alone defaults to BYTE_BUF.
        Assert.Equal(OIDValueTypeCLR.BYTE_BUF, new SNMPOIDDescCLR("1.3.6.1.2.1.1.5.0").getType());
        SNMPOIDValueCLR value = new SNMPOIDValueCLR("1.3.6.1.2.1.1.5.0", 7);
        Assert.Equal("1.3.6.1.2.1.1.5.0", value.getName());
        Assert.Equal(OIDValueTypeCLR.INTEGER, value.getType());
        Assert.Equal(7, value.getIntVal());
        Assert.Equal(OIDValueTypeCLR.STRING, new SNMPOIDValueCLR("1.3", "printer").getType());
    }

    [Fact]
    public void EachSetterSwitchesTheType()
    {
        SNMPOIDValueCLR value = new SNMPOIDValueCLR("1.3.6.1.2.1.25.3.2.1.3.1", 5);
        value.setStrVal("Office printer");
        Assert.Equal(OIDValueTypeCLR.STRING, value.getType());
        Assert.Equal("Office printer", value.getStrVal());
        // Once the value holds a string, reading it as an int gives 0.
        Assert.Equal(0, value.getIntVal());

        List<byte> bytes = new List<byte> { 1, 2, 3 };
        value.setByteVal(bytes);
        // The caller's list grows after the set, yet the stored bytes must stay 1, 2, 3, so
        // setByteVal has to keep a copy of its own.
        bytes.Add(4);
        Assert.Equal(OIDValueTypeCLR.BYTE_BUF, value.getType());
        Assert.Equal(new List<byte> { 1, 2, 3 }, value.getByteVal());

        value.setIntVal(42);
        Assert.Equal(OIDValueTypeCLR.INTEGER, value.getType());
        Assert.Equal(42, value.getIntVal());
    }
}
