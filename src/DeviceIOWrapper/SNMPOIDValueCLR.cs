/*
 * Holds the value of one SNMP OID as a string, a byte list or an integer, and records which kind
 * it is through the base class's value type. Each typed constructor and setter stores one value
 * and sets the matching type, so a reader should check the type before choosing a getter. The two
 * constructors that take no value leave all three fields at null or zero.
 */
using System.Collections.Generic;

namespace DeviceIOWrapper
{
    /// <summary>
    /// summary of one OID
    /// </summary>
    public class SNMPOIDValueCLR : SNMPOIDDescCLR
    {
        private string m_str_val;
        private List<byte> m_byte_val;
        private int m_int_val;
        public SNMPOIDValueCLR(string oid_name, int value)
            : base(oid_name, OIDValueTypeCLR.INTEGER)
        {
            this.m_str_val = null;
            this.m_byte_val = null;
            this.m_int_val = value;
            
        }
        public SNMPOIDValueCLR(int value)
            : base(OIDValueTypeCLR.INTEGER)
        {
            this.m_str_val = null;
            this.m_byte_val = null;
            this.m_int_val = value;
        }
        public SNMPOIDValueCLR(string oid_name, List<byte> value)
            : base(oid_name, OIDValueTypeCLR.BYTE_BUF)
        {
            this.m_str_val = null;
            this.m_int_val = 0;
            // The list is copied, so later changes to the caller's list don't reach this object; a
            // null list makes the List constructor throw ArgumentNullException.
            this.m_byte_val = new List<byte>(value);
        }
        public SNMPOIDValueCLR(List<byte> value)
            : base(OIDValueTypeCLR.BYTE_BUF)
        {
            this.m_str_val = null;
            this.m_int_val = 0;
            this.m_byte_val = new List<byte>(value);
        }

        public SNMPOIDValueCLR(string oid_name, string value)
            : base(oid_name, OIDValueTypeCLR.STRING)
        {
            this.m_byte_val = null;
            this.m_int_val = 0;
            this.m_str_val = value;
        }

        public SNMPOIDValueCLR(string value)
            : base(OIDValueTypeCLR.STRING)
        {
            this.m_byte_val = null;
            this.m_int_val = 0;
            this.m_str_val = value;
        }

        /// <summary>
        /// Sets only the name and type; all three value fields stay at null or zero until a setter
        /// runs.
        /// </summary>
        public SNMPOIDValueCLR(string oid_name, OIDValueTypeCLR type) : base(oid_name, type)
        {
            this.m_str_val = null;
            this.m_byte_val = null;
            this.m_int_val = 0;
        }

        public SNMPOIDValueCLR()
        {
            this.m_str_val = null;
            this.m_byte_val = null;
            this.m_int_val = 0;
        }

        public string getStrVal()
        {
            return this.m_str_val;
        }

        public void setStrVal(string value)
        {
            // Only the integer is reset here and an earlier byte list is kept, so the type set
            // below is what tells which value counts.
            this.m_str_val = value;
            this.m_int_val = 0;
            setType(OIDValueTypeCLR.STRING);
        }

        /// <summary>
        /// Returns the stored list itself rather than a copy, so changes made through it alter this
        /// value.
        /// </summary>
        public List<byte> getByteVal()
        {
            return this.m_byte_val;
        }

        public void setByteVal(List<byte> value)
        {
            this.m_byte_val = new List<byte>(value);
            this.m_int_val = 0;
            setType(OIDValueTypeCLR.BYTE_BUF);
        }
        public void setIntVal(int value)
        {
            this.m_int_val = value;
            setType(OIDValueTypeCLR.INTEGER);
        }
        public int getIntVal()
        {
            return this.m_int_val;
        }
    }
}
